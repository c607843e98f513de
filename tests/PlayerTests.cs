/*
 * Tests of the player in the full game scene: walking, attacking, eating, drinking, stat drift,
 * death, jumping and button cooldowns. Most tests start the scene with Play, add wolves or a deer
 * from its prefabs, and set stats directly. They then press buttons and advance time through Host
 * before reading stats, UI text and flags.
 */
using Example;
using LANRIDOR;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : SceneTest
{
	static Animal Wolf(GameScene scene, Vector3 position)
	{
		return Object.Instantiate(scene.wolfPrefab, position, Quaternion.identity).GetComponent<Animal>();
	}

	[Fact]
	public void WalksAndTurns()
	{
		GameScene scene = Play();
		Transform player = scene.player.transform;
		Host.SetAxis("Vertical", 1);
		Host.Run(0.5f);
		// Half a second at full axis covers 2.3 to 2.6 units, about 5 per second. Turning about 90
		// degrees then leaves z unchanged.
		Assert.InRange(player.position.z, 2.3f, 2.6f);
		Host.SetAxis("Vertical", 0);
		Host.SetAxis("Horizontal", 1);
		Host.Run(1);
		Assert.InRange(player.eulerAngles.y, 85, 95);
		Assert.InRange(player.position.z, 2.3f, 2.6f);
		// Backwards goes at maxMoveBackSpeed (0.3) of the speed.
		Host.SetAxis("Horizontal", 0);
		Host.SetAxis("Vertical", -1);
		float x = player.position.x;
		Host.Run(1);
		// The body now faces +x, and 0.3 × 5 = 1.5 units per second backwards, so x drops by 1.4
		// to 1.6.
		Assert.InRange(player.position.x - x, -1.6f, -1.4f);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void AttacksAndSuperAttacksWhatIsInReach()
	{
		GameScene scene = Play(true);
		Animal a = Wolf(scene, new Vector3(1.2f, 0.5f, 0)), b = Wolf(scene, new Vector3(-1.2f, 0.5f, 0));
		Endurance endurance = scene.player.GetAbility<Endurance>();
		// With endurance 3, the first attack hits only a, taking it to 30. With 100, the second
		// attack hits both a and b.
		endurance.Value = 3;
		Host.Step();
		Make.Press(scene.buttons["Attack"]);
		Host.Run(0.3f);
		Assert.Equal(30, a.GetAbility<Health>().Value);
		Assert.InRange(endurance.Value, 3, 4);
		endurance.Value = 100;
		Make.Press(scene.buttons["Attack"]);
		Host.Run(0.3f);
		Assert.Equal(20, a.GetAbility<Health>().Value);
		Assert.Equal(20, b.GetAbility<Health>().Value);
		Make.Press(scene.buttons["SuperAttack"]);
		Host.Step();
		// The super attack finishes both wolves and turns b into food. It records two kills worth
		// 3 reward, leaves endurance at 70 to 71, and puts the button on cooldown.
		Assert.Equal(0, a.GetAbility<Health>().Value);
		Assert.Equal("food", b.tag);
		Assert.Equal(2, RecordsCounter.Instance.killedAnimals);
		Assert.Equal(3, RecordsCounter.Instance.killedReward);
		Assert.InRange(scene.player.GetAbility<Endurance>().Value, 70, 71);
		Assert.False(scene.buttons["SuperAttack"].interactable);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void EatsFoodThatComesBack()
	{
		GameScene scene = Play();
		// Index 1 picks the second Food found, and the player is placed 1.2 units in front of it.
		Food meat = Object.FindObjectsOfType<Food>()[1];
		Vector3 place = meat.transform.position;
		scene.player.transform.position = place + new Vector3(0, 0.25f, -1.2f);
		scene.player.GetAbility<Health>().Value = 50;
		scene.player.GetAbility<Satiety>().Value = 50;
		Host.Step();
		Assert.True(scene.buttons["Eat"].interactable);
		Make.Press(scene.buttons["Eat"]);
		Host.Run(0.2f);
		// Within 0.2 s, eating raises health and satiety from 50 to about 65, pays 5 money and
		// fills the eat bar.
		Assert.InRange(scene.player.GetAbility<Health>().Value, 64, 66);
		Assert.InRange(scene.player.GetAbility<Satiety>().Value, 64, 66);
		Assert.Equal("5", scene.ui.moneyCounters[0].text);
		StatBar bar = System.Array.Find(Object.FindObjectsOfType<StatBar>(), b => b.icon.sprite == scene.eatSprite);
		Assert.Equal(1, bar.fillAmount);
		Assert.False(scene.buttons["Eat"].gameObject.activeSelf);
		Host.Run(1.5f);
		Food[] food = Object.FindObjectsOfType<Food>();
		Assert.Equal(2, food.Length);
		// 1.5 s later there are two Food again, but none stands where the eaten one was.
		Assert.DoesNotContain(food, f => f.transform.position == place);
		// A group on all its points puts the replacement on the freed one.
		GamePrefabs.GameItem full = new GamePrefabs.GameItem { name = "Full", tag = "food", items = new[] { scene.meatPrefab }, keepCount = true };
		full.pointsContainer = Make.Object("FullPoints").transform;
		Make.Object("FullPoint", full.pointsContainer, new Vector3(30, 0.25f, 30));
		full.Spawn();
		scene.prefabs.items.Add(full);
		// Destroying the spawned meat frees the group's only point, and within 0.1 s a replacement
		// stands there.
		Object.Destroy(full.container.GetChild(0).gameObject);
		Host.Run(0.1f);
		Assert.Equal(1, full.container.childCount);
		Assert.Equal(new Vector3(30, 0.25f, 30), full.container.GetChild(0).position);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void DrinksWater()
	{
		GameScene scene = Play();
		WaterStat water = scene.player.GetAbility<WaterStat>();
		water.Value = 50;
		scene.player.transform.position = new Vector3(-5, 0.5f, 0);
		Host.Step();
		Make.Press(scene.buttons["Drink"]);
		Assert.DoesNotContain(scene.player.gameObject, scene.player.GetComponentInChildren<PlayerTriggerCollider>().collidedObjects);
		// Drinking at x -5 raises water from 50 to 69 or 70. At x 5 the drink button hides.
		Assert.InRange(water.Value, 69, 70);
		scene.player.transform.position = new Vector3(5, 0.5f, 0);
		Host.Step();
		Assert.False(scene.buttons["Drink"].gameObject.activeSelf);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void StatsChangeOverTimeOnTheirBars()
	{
		GameScene scene = Play();
		Health health = scene.player.GetAbility<Health>();
		Endurance endurance = scene.player.GetAbility<Endurance>();
		health.ApplyDamage(50, false, false);
		endurance.Change(-50);
		Host.Run(2);
		// Over 2 s, satiety and water fall to about 99, endurance ends near 54 and health near 51.
		Assert.InRange(scene.player.GetAbility<Satiety>().Value, 98.9f, 99.1f);
		Assert.InRange(scene.player.GetAbility<WaterStat>().Value, 98.9f, 99.1f);
		Assert.InRange(endurance.Value, 53.9f, 54.1f);
		// The bar follows the value: 54 reads as fill 0.54 and a bar width of 53 to 56.
		Assert.InRange(scene.bars["Endurance"].fillAmount, 0.539f, 0.541f);
		Assert.InRange(scene.bars["Endurance"].bar.rectTransform.sizeDelta.x, 53, 56);
		Assert.InRange(health.Value, 50.9f, 51.1f);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void DiesAtZeroHealth()
	{
		GameScene scene = Play();
		Health health = scene.player.GetAbility<Health>();
		health.regeneration = 1;
		// 99 damage leaves the player alive with the fader shown, and 5 more kills it. ApplyDamage
		// returns true only for the killing hit.
		Assert.False(health.ApplyDamage(99, true, true));
		Assert.True(scene.ui.damageFader.gameObject.activeSelf);
		Assert.True(health.ApplyDamage(5, false, false));
		// A dead body is not killed twice and does not heal.
		Assert.False(health.ApplyDamage(5, false, false));
		// A second later, health is still 0 despite regeneration 1, the game is lost, the body is
		// tagged food, and attacking and walking are off.
		Host.Run(1);
		Assert.Equal(0, health.Value);
		Assert.False(scene.ui.damageFader.gameObject.activeSelf);
		Assert.Equal(GameManager.GameState.Lose, scene.gameManager.state);
		Assert.Equal("food", scene.player.tag);
		Assert.False(scene.buttons["Attack"].gameObject.activeSelf);
		Assert.False(scene.player.GetAbility<MoveAbility>().active);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void Jumps()
	{
		GameScene scene = Play();
		Transform player = scene.player.transform;
		Make.Press(scene.buttons["Jump"]);
		Host.Run(0.5f);
		// Half a second after the press, the body is 1.5 to 2 high with 90 to 91.1 endurance; a
		// second later it is back near 0.5.
		Assert.InRange(player.position.y, 1.5f, 2);
		Assert.InRange(scene.player.GetAbility<Endurance>().Value, 90, 91.1f);
		Assert.Equal(true, scene.player.animator.parameters["jump"]);
		Host.Run(1);
		Assert.InRange(player.position.y, 0.45f, 0.55f);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void AttackWaitsItsDelaySparesItsSideAndStopsAtTheFirstKill()
	{
		GameScene scene = Play();
		Animal a = Wolf(scene, new Vector3(1.2f, 0.5f, 0)), b = Wolf(scene, new Vector3(0.9f, 0.5f, 0.9f));
		Animal deer = Object.Instantiate(scene.deerPrefab, new Vector3(-1.3f, 0.5f, 0), Quaternion.identity).GetComponent<Animal>();
		Host.Step();
		a.GetAbility<Health>().Value = 5;
		b.GetAbility<Health>().Value = 5;
		scene.player.GetAbility<AttackAbility>().enduranceCost = 20;
		Make.Press(scene.buttons["Attack"]);
		Assert.Equal(80, scene.player.GetAbility<Endurance>().Value);
		Host.Run(0.1f);
		// No damage lands in the first 0.1 s. By 0.3 s exactly one of the two 5-health wolves has
		// lost its 5, and the deer keeps 40.
		Assert.Equal(10, a.GetAbility<Health>().Value + b.GetAbility<Health>().Value);
		Host.Run(0.2f);
		Assert.Equal(5, a.GetAbility<Health>().Value + b.GetAbility<Health>().Value);
		Assert.Equal(40, deer.GetAbility<Health>().Value);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void EatsABodyKilledInReach()
	{
		GameScene scene = Play();
		Animal wolf = Wolf(scene, new Vector3(1.2f, 0.5f, 0));
		Host.Step();
		// A living wolf in reach does not show the eat button. Once killed, its body is eaten for
		// 5 money and is gone within 1.2 s.
		Assert.False(scene.buttons["Eat"].gameObject.activeSelf);
		wolf.GetAbility<Health>().ApplyDamage(100, false, false);
		Make.Press(scene.buttons["Eat"]);
		Host.Run(0.2f);
		Assert.Equal("5", scene.ui.moneyCounters[0].text);
		Host.Run(1);
		Assert.True(wolf == null);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void CooldownBlocksTheButton()
	{
		Button button = Make.Button("B", null, null, 2);
		button.GetComponentInChildren<btnCd>().CD_multiplier = 1.5f;
		Image overlay = button.transform.GetChild(0).GetComponent<Image>();
		Host.Step();
		Make.Press(button);
		Assert.False(button.interactable);
		Assert.Equal(1, overlay.fillAmount);
		Host.Run(1.5f);
		// The overlay is full at the press and half full at 1.5 s, so the cooldown lasts about 3
		// s; by 3.02 s the button is usable again.
		Assert.InRange(overlay.fillAmount, 0.49f, 0.51f);
		Host.Run(1.52f);
		Assert.True(button.interactable);
		Assert.Equal(0, overlay.fillAmount);
	}
}
