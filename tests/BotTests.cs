/*
 * Puts bots through a built game scene: spawning around the player, walking a path, fleeing,
 * biting once hurt, hunting, a boss's leash, and cars that drive between points and crash. Each
 * test builds its scene with Play or Wild, adds bots with Spawn or Car, and moves time on with
 * Host.Step or Host.Run. It then checks positions, health and ability flags against ranges wide
 * enough for frame-by-frame movement. Every test also asserts that Host.exceptions is empty, so an
 * exception thrown inside any update fails it.
 */
using Example;
using UnityEngine;
using Xunit;

public class BotTests : SceneTest
{
	/// The scene without the ally BotManager puts near the player.
	static GameScene Wild()
	{
		GameScene scene = Play();
		// The ally is reached through the AllyAbility's animal, and destroying its object leaves
		// the player without that companion.
		Object.Destroy(Object.FindObjectOfType<AllyAbility>().animal.gameObject);
		return scene;
	}

	/// <summary>
	/// Steps the host once before returning, so the bot has had a frame in the scene before the
	/// caller reads its abilities.
	/// </summary>
	static Bot Spawn(GameObject prefab, Vector3 position)
	{
		Bot bot = Object.Instantiate(prefab, position, Quaternion.identity).GetComponent<Bot>();
		Host.Step();
		return bot;
	}

	static float Distance(Component a, Vector3 b)
	{
		return Vector3.Distance(a.transform.position.XZ(), b.XZ());
	}

	[Fact]
	public void BotsSpawnAroundThePlayerWalkTheirPathAndLeaveWhenFar()
	{
		GameScene scene = Play();
		BotManager.BotArea area = scene.botManager.botAreas[0];
		Assert.Equal(2, area.spawnedBots.Count);
		Assert.NotSame(area.spawnedBots[0].spawnPoint, area.spawnedBots[1].spawnPoint);
		foreach (Bot bot in area.spawnedBots)
			Assert.InRange(Distance(bot, scene.player.transform.position), 10, 60);

		Bot wolf = area.spawnedBots[0];
		// The goal lies 8 farther from x = 0 than the wolf and 4 ahead in z. That puts it about
		// 8.9 away (the root of 8² + 4²), which the wolf must close to within 1.6 in 6.
		Transform goal = Make.Object("Goal", null, wolf.transform.position + new Vector3(wolf.transform.position.x > 0 ? 8 : -8, 0, 4)).transform;
		wolf.GetAbility<PathFindAbility>().target = goal;
		Host.Run(6);
		Assert.InRange(Distance(wolf, goal.position), 0, 1.6f);

		Bot deer = Object.FindObjectOfType<AllyAbility>().animal as Bot;
		Assert.Same(scene.gameManager.mapMarksContainer, deer.mapMark.transform.parent);
		Assert.Equal(Color.yellow, deer.mapMark.GetComponentInChildren<Renderer>().sharedMaterial.color);

		// At z 150 the player is far from the area, so within 0.2 its bots must be gone and both
		// lists emptied. The check is wolf == null because a destroyed object compares equal to
		// null through the engine's overloaded ==.
		scene.player.transform.position = new Vector3(0, 0.5f, 150);
		Host.Run(0.2f);
		Assert.True(wolf == null);
		Assert.Empty(area.spawnedBots);
		Assert.Empty(area.spawnedTransforms);
		scene.player.transform.position = new Vector3(0, 0.5f, 0);
		Host.Run(0.5f);
		Assert.Equal(2, area.spawnedBots.Count);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void APeacefulAnimalFleesWhenHurt()
	{
		GameScene scene = Play();
		BotManager.BotArea area = scene.botManager.botAreas[0];
		Bot deer = Spawn(scene.deerPrefab, new Vector3(-10, 0.5f, -10));
		PathFindAbility path = deer.GetAbility<PathFindAbility>();
		// One step after 5 damage the fleeing deer's target must be an area point, and 3 later its
		// ground distance to that point must be at least 3 shorter.
		deer.GetAbility<Health>().ApplyDamage(5, false, false);
		Host.Step();
		Transform point = path.target;
		Assert.Contains(point, area.points);
		float start = Distance(deer, point.position);
		Host.Run(3);
		Assert.InRange(Distance(deer, point.position), 0, start - 3);
		// Standing on the point, the deer must pick another point of the area within 0.5.
		deer.transform.position = point.position;
		Host.Run(0.5f);
		Assert.NotSame(point, path.target);
		Assert.Contains(path.target, area.points);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void ANeutralAnimalBitesOnlyOnceHurt()
	{
		GameScene scene = Wild();
		GameObject boar = Make.Prefab("Boar", go => {
			GameScene.Wolf(go);
			Make.Ability<PeacefulAbility>(go).type = PassiveAbility.RefreshType.TimedDelay;
			Make.Ability<NeutralAbility>(go);
		});
		Bot bot = Spawn(boar, new Vector3(4, 0.5f, 0));
		Health health = scene.player.GetAbility<Health>();
		Host.Run(3);
		Assert.Equal(health.maxValue, health.Value);
		Assert.False(bot.GetAbility<AgressiveAbility>().activated);
		bot.GetAbility<Health>().ApplyDamage(5, false, false);
		Host.Run(4);
		Assert.True(bot.GetAbility<AgressiveAbility>().activated);
		Assert.False(bot.GetAbility<PeacefulAbility>().active);
		Assert.True(health.Value < health.maxValue - 4);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void AWolfHuntsTheNearestLivingPreyInRange()
	{
		GameScene scene = Wild();
		Bot wolf = Spawn(scene.wolfPrefab, new Vector3(10, 0.5f, 0));
		AgressiveAbility hunt = wolf.GetAbility<AgressiveAbility>();
		Health health = scene.player.GetAbility<Health>();
		Host.Run(6);
		Assert.Same(scene.player.transform, wolf.GetAbility<PathFindAbility>().target);
		Assert.InRange(Distance(wolf, scene.player.transform.position), 0, 2);
		Assert.InRange(health.Value, 80, 95);
		// At z -30 the player is out of the wolf's range, so one step stops the hunt and clears
		// the path target.
		scene.player.transform.position = new Vector3(0, 0.5f, -30);
		Host.Step();
		Assert.False(hunt.activated);
		Assert.Null(wolf.GetAbility<PathFindAbility>().target);
		Bot deer = Spawn(scene.deerPrefab, wolf.transform.position + Vector3.right * 4);
		// A deer 4 away, killed with 100 damage, must not start a hunt.
		deer.GetAbility<Health>().ApplyDamage(100, false, false);
		Host.Run(1);
		Assert.False(hunt.activated);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void AChasingBossTurnsBackFarFromItsStart()
	{
		Play();
		GameObject prefab = Make.Prefab("Bear", go => {
			GameScene.Wolf(go);
			Make.Ability<BossAbility>(go);
		});
		Vector3 start = new Vector3(30, 0.5f, 0);
		Bot boss = Spawn(prefab, start);
		Assert.Equal(Color.red, boss.mapMark.GetComponentInChildren<Renderer>().sharedMaterial.color);
		// The player, 12 units away, is chased no farther than 20 units from the start.
		boss.transform.position = new Vector3(12, 0.5f, 0);
		Host.Run(6);
		// The band 18 to 21 sits around the 20-unit limit, so the chase turned back there.
		Assert.InRange(Distance(boss, start), 18, 21);
		Assert.Empty(Host.exceptions);
	}

	/// <summary>
	/// All parts, including the Bot and its side, are added while the object is inactive, so they
	/// are in place before SetActive(true) wakes them. The 90° turn about y faces the car along +x.
	/// </summary>
	static Bot Car(Vector3 position)
	{
		GameObject go = Make.Object("Car", null, position);
		go.transform.rotation = Quaternion.Euler(0, 90, 0);
		go.SetActive(false);
		GameScene.Body(go, GameScene.WildSide);
		GameScene.Walker(go, 8);
		Make.Ability<Health>(go);
		Make.Ability<CarAbility>(go);
		Bot car = go.AddComponent<Bot>();
		car.side = GameScene.WildSide;
		go.SetActive(true);
		return car;
	}

	[Fact]
	public void ACarDrivesBetweenItsPointsAndCrashesIntoAnAnimal()
	{
		PlayerPrefs.SetInt("tutorialShown", 1);
		GameScene scene = GameScene.Build();
		Make.Object("Car2", scene.prefabs.transform.GetChild(1), new Vector3(50, 0, 40));
		Host.Step();
		Bot car = Car(new Vector3(30, 0.5f, 20));
		bool[] seen = new bool[2];
		// seen keeps each flag once set, so across 1000 steps the car only has to come within 1.6
		// of each car point once.
		for (int i = 0; i < 1000; i++)
		{
			Host.Step();
			for (int k = 0; k < 2; k++)
				seen[k] |= Distance(car, scene.prefabs.carPoints[k].position) <= 1.6f;
		}
		Assert.True(seen[0] && seen[1]);
		Transform target = car.GetAbility<PathFindAbility>().target;
		// This puts the player halfway to the car's current target, in its path. After 4 the crash
		// must leave the player 50 to 53 health and the car at 0 and frozen.
		scene.player.transform.position = Vector3.Lerp(car.transform.position, target.position, 0.5f).XZ(car.transform.position);
		Host.Run(4);
		Assert.InRange(scene.player.GetAbility<Health>().Value, 50, 53);
		Assert.Equal(0, car.GetAbility<Health>().Value);
		Assert.Equal(RigidbodyConstraints.FreezeAll, car.rb.constraints);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void OnlyAnAnimalOfAnotherSideWrecksACarAndTheWreckGoesAfter120Seconds()
	{
		GameScene scene = Wild();
		Bot car = Car(new Vector3(30, 0.5f, 0));
		Bot wolf = Spawn(scene.wolfPrefab, new Vector3(40, 0.5f, 0));
		Host.Run(3);
		// The wolf, 10 away for 3, leaves the car active and unhurt; by the test's name it counts
		// as the car's own side.
		Assert.True(car.GetAbility<CarAbility>().active);
		Assert.Equal(wolf.GetAbility<Health>().maxValue, wolf.GetAbility<Health>().Value);
		Object.Destroy(wolf.gameObject);
		// Once the player is 15 from the car, the car must be wrecked: CarAbility goes inactive
		// and its collision checkers are cleared.
		scene.player.transform.position = new Vector3(45, 0.5f, 0);
		Host.Run(3);
		Assert.False(car.GetAbility<CarAbility>().active);
		Assert.Empty(car.collisionCheckers);
		Assert.Empty(Host.exceptions);
		Host.Run(121);
		Assert.True(car == null);
	}
}
