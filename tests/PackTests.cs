/*
 * Tests of the player's group: allies that join from reach, children made with an ally, and dens
 * that hatch allies. Scene loads the game scene and removes each animal whose AllyAbility is not
 * yet an ally. Deer places a fresh deer. The tests press the scene's GetAllys, MakeChild and Grab
 * buttons, then check isAlly flags, the saved alliesCount and childsCount preferences, and what
 * spawns or is destroyed over time.
 */
using Example;
using UnityEngine;
using Xunit;

public class PackTests : SceneTest
{
	/// The scene without the wild deer BotManager puts near the player.
	static GameScene Scene()
	{
		GameScene scene = Play();
		foreach (AllyAbility ally in Object.FindObjectsOfType<AllyAbility>())
			if (!ally.isAlly)
				Object.Destroy(ally.animal.gameObject);
		return scene;
	}

	/// A deer that has started before it comes into the player's reach.
	static AllyAbility Deer(GameScene scene, Vector3 position)
	{
		// The deer spawns 30 units to the right and is stepped there, then moved into place; 0.1 s
		// lets the reach register it.
		AllyAbility deer = Object.Instantiate(scene.deerPrefab, position + Vector3.right * 30, Quaternion.identity).GetComponent<Bot>().GetAbility<AllyAbility>();
		Host.Step();
		deer.animal.transform.position = position;
		Host.Run(0.1f);
		return deer;
	}

	[Fact]
	public void AnAnimalInReachJoinsTheGroupAndFollows()
	{
		GameScene scene = Scene();
		AllyAbility deer = Deer(scene, new Vector3(1.2f, 0.5f, 0));
		Make.Press(scene.buttons["GetAllys"]);
		Assert.True(deer.isAlly);
		Assert.Equal(1, PlayerPrefs.GetInt("alliesCount"));
		// The player jumps 20 units ahead, and 12 s later the new ally must be within 2.5 units of
		// it.
		scene.player.transform.position = new Vector3(0, 0.5f, 20);
		Host.Run(12);
		Assert.InRange(Vector3.Distance(deer.animal.transform.position, scene.player.transform.position), 0, 2.5f);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void OnlyFreeAnimalsOfTheSideJoinAndNoMoreThanTheGroupHolds()
	{
		GameScene scene = Scene();
		GetAllysAbility group = scene.player.GetAbility<GetAllysAbility>();
		AllyAbility stranger = Deer(scene, new Vector3(30, 0.5f, 30));
		// The stranger is switched to the wild side while far away, then moved into reach; it
		// alone does not make the group ability active.
		stranger.animal.side = GameScene.WildSide;
		stranger.animal.transform.position = new Vector3(1.2f, 0.5f, 0);
		Host.Run(0.1f);
		Assert.False(group.active);
		AllyAbility first = Deer(scene, new Vector3(-1.2f, 0.5f, 0));
		AllyAbility second = Deer(scene, new Vector3(0, 0.5f, 1.2f));
		Make.Press(scene.buttons["GetAllys"]);
		// At level 0, two presses take only one deer and show the upgrade text. Level 1 takes the
		// second deer but not the wild stranger.
		Make.Press(scene.buttons["GetAllys"]);
		Assert.Single(group.allies);
		Assert.Equal("Upgrade your group ability in shop to get more animals!", scene.gameManager.infoText.text);
		group.level = 1;
		Make.Press(scene.buttons["GetAllys"]);
		Assert.True(first.isAlly && second.isAlly);
		Assert.False(stranger.isAlly);
		Assert.Equal(2, PlayerPrefs.GetInt("alliesCount"));
		// A grown child joins a group that can't have children as well.
		Make.Set(group, "makeChildAbility", null);
		ChildAbility cub = Object.Instantiate(scene.prefabs.childBot, new Vector3(30, 0.5f, 0), Quaternion.identity).GetComponent<Bot>().GetAbility<ChildAbility>();
		cub.parent = scene.player.GetAbility<MakeChildAbility>();
		cub.home = cub.transform;
		Host.Step();
		// The cub is spawned away, given the player's MakeChildAbility as parent, stepped once and
		// grown before it enters reach.
		cub.GrowUp();
		cub.animal.transform.position = new Vector3(1.2f, 0.5f, 0);
		Host.Run(0.1f);
		group.level = 2;
		Make.Press(scene.buttons["GetAllys"]);
		Assert.True(cub.GetAbility<AllyAbility>().isAlly);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void TheSavedGroupComesBackWithoutItsChildren()
	{
		PlayerPrefs.SetInt("alliesCount", 3);
		PlayerPrefs.SetInt("childsCount", 1);
		GameScene scene = Scene();
		GetAllysAbility group = scene.player.GetAbility<GetAllysAbility>();
		// Three saved allies with one saved child bring back 3 - 1 = 2 deer near the player, while
		// alliesCount still reads 3.
		Assert.Equal(2, group.allies.Count);
		foreach (AllyAbility ally in group.allies)
			Assert.True(ally.isAlly && Vector3.Distance(ally.animal.transform.position, scene.player.transform.position) < 3);
		Assert.Equal(3, group.alliesCount);
		scene.shop.gameObject.SetActive(true);
		Host.Step();
		// Opening the shop and stepping adds no further AllyAbility.
		Assert.Equal(2, Object.FindObjectsOfType<AllyAbility>().Length);
		Assert.Empty(Host.exceptions);
	}

	/// An animal that puts dens down; its inspector keeps the ability object on, so Update watches the charge.
	static SpawnAlliesAbility Hatcher(Vector3 position)
	{
		GameObject go = Make.Object("Hatcher", null, position);
		go.SetActive(false);
		GameScene.Body(go, GameScene.PlayerSide);
		// The charge regenerates at 100, so after 2 s the ability is active; Act then spends the
		// charge to 0.
		Make.Ability<SpawnAllies>(go).regeneration = 100;
		SpawnAlliesAbility hatch = Make.Ability<SpawnAlliesAbility>(go);
		hatch.disableAbilityItself = false;
		hatch.buttonSprite = new Sprite();
		hatch.spawnerPrefab = Make.Prefab("Den", den => { Make.Box(den, Vector3.one, true); den.AddComponent<AlliesSpawner>(); }).GetComponent<AlliesSpawner>();
		hatch.allyPrefab = Make.Prefab("Pup", pup => {
			GameScene.Wolf(pup);
			Make.Ability<AllyAbility>(pup);
			// One model only, the player's own index: the pup takes it.
			Make.Ability<CustomizeModelAbility>(pup).animators = new[] { pup.GetComponentInChildren<Animator>(true) };
		}).GetComponent<Bot>();
		Make.Ability<SizeOfPackAbility>(go);
		// These levels are the ones the hatched pup's checked values follow: damage 12 and max
		// health 140.
		Make.Ability<AllyAttackAbility>(go).level = 1;
		Make.Ability<AllyHealthAbility>(go).level = 2;
		go.AddComponent<Animal>().side = GameScene.PlayerSide;
		go.SetActive(true);
		return hatch;
	}

	[Fact]
	public void StandingOnTheDenHatchesAnAlly()
	{
		GameScene scene = Scene();
		SpawnAlliesAbility hatch = Hatcher(new Vector3(10, 0.5f, 0));
		Host.Run(2);
		Assert.True(hatch.active);
		hatch.Act();
		Assert.Equal(0, hatch.GetAbility<SpawnAllies>().Value);
		// Standing on the den for 11 s hatches one pup on the player's side, sets spawned to 1 and
		// destroys the den.
		Host.Run(11);
		AllyAbility pup = null;
		foreach (AllyAbility ally in Object.FindObjectsOfType<AllyAbility>())
			if (ally.isAlly)
				pup = ally;
		Assert.NotNull(pup);
		Assert.Equal(GameScene.PlayerSide, pup.animal.side);
		Assert.Equal(140, pup.GetAbility<Health>().maxValue);
		Assert.Equal(12, pup.GetAbility<AttackAbility>().damage);
		Assert.Equal(1, hatch.GetAbility<SizeOfPackAbility>().spawned);
		Assert.Equal(scene.player.GetAbility<CustomizeAbillity>().selected, pup.GetAbility<CustomizeModelAbility>().selected);
		Assert.Null(Object.FindObjectOfType<AlliesSpawner>());
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void TheDenNeedsItsOwnOwnerStandingUnbrokenAndRoomInThePack()
	{
		Scene();
		SpawnAlliesAbility hatch = Hatcher(new Vector3(10, 0.5f, 0));
		Host.Run(0.1f);
		hatch.Act();
		AlliesSpawner den = Object.FindObjectOfType<AlliesSpawner>();
		Host.Run(2);
		Assert.True(den.currentProgress > 0);
		// Stepping 5 units off the den resets progress to 0. A den with a null parentAnimal makes
		// no progress even with its owner on it.
		hatch.animal.transform.position += Vector3.forward * 5;
		Host.Run(0.1f);
		Assert.Equal(0, den.currentProgress);
		hatch.animal.transform.position = den.transform.position;
		den.parentAnimal = null;
		Host.Run(1);
		Assert.Equal(0, den.currentProgress);
		den.parentAnimal = hatch.animal;
		SizeOfPackAbility pack = hatch.GetAbility<SizeOfPackAbility>();
		// One below MaxAllies still leaves room. Reaching MaxAllies turns the ability off and
		// freezes progress, and raising the pack level to 1 turns it back on.
		pack.spawned = pack.MaxAllies - 1;
		Host.Run(1);
		Assert.True(hatch.active && den.currentProgress > 0);
		pack.spawned++;
		float progress = den.currentProgress;
		Host.Run(1);
		Assert.False(hatch.active);
		Assert.Equal(progress, den.currentProgress);
		pack.level = 1;
		Host.Step();
		Assert.True(hatch.active);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void AChildFedThreeTimesGrowsUpAndJoinsTheGroup()
	{
		GameScene scene = Scene();
		AllyAbility mother = Deer(scene, new Vector3(1.2f, 0.5f, 0));
		Make.Press(scene.buttons["GetAllys"]);
		Host.Step();
		Make.Press(scene.buttons["MakeChild"]);
		ChildAbility child = Object.FindObjectOfType<ChildAbility>();
		Host.Step();
		// A growing child's map mark is green.
		Assert.Equal(Color.green, child.animal.mapMark.GetComponentInChildren<Renderer>().sharedMaterial.color);
		for (int i = 0; i < 3; i++)
		{
			// Each round drops a meat at x -1.2, grabs it and releases it; three rounds grow the
			// child.
			Object.Instantiate(scene.meatPrefab, new Vector3(-1.2f, 0.25f, 0), Quaternion.identity).tag = "food";
			Host.Run(0.1f);
			Make.Press(scene.buttons["Grab"]);
			Host.Run(0.1f);
			Make.Press(scene.buttons["Grab"]);
			Host.Run(0.1f);
		}
		Assert.False(child.active);
		Host.Run(0.2f);
		// 0.2 s after the last feed, the mother is destroyed and the child is grown, at scale 0.75
		// and peaceful.
		Assert.True(mother == null);
		Assert.Equal(Vector3.one * 0.75f, child.animal.transform.localScale);
		Assert.True(child.GetAbility<PeacefulAbility>().active);
		// The mother, gone now, still counts in the group.
		scene.player.GetAbility<GetAllysAbility>().level = 1;
		// Stepping away 10 units and back refreshes the reach, so the grown child can join; this
		// saves childsCount 1 and leaves MakeChild inactive.
		scene.player.transform.position = new Vector3(0, 0.5f, 10);
		Host.Run(0.1f);
		scene.player.transform.position = new Vector3(0, 0.5f, 0);
		Host.Run(0.1f);
		Make.Press(scene.buttons["GetAllys"]);
		Assert.True(child.GetAbility<AllyAbility>().isAlly);
		Assert.Equal(1, PlayerPrefs.GetInt("childsCount"));
		Host.Step();
		Assert.False(scene.player.GetAbility<MakeChildAbility>().active);
		// With no growing child near, a meat is dropped, not fed.
		GameObject meat = Object.Instantiate(scene.meatPrefab, new Vector3(-1.2f, 0.25f, 0), Quaternion.identity);
		meat.tag = "food";
		Host.Run(0.1f);
		Make.Press(scene.buttons["Grab"]);
		Make.Press(scene.buttons["Grab"]);
		// This grab and release feeds nothing, and the meat stays in the world above y -1.
		Assert.Equal(0, scene.player.GetAbility<MakeChildAbility>().feeds);
		Assert.True(meat.transform.position.y > -1);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void AChildNotGrownIn90SecondsDiesAndTheFemaleIsFreeAgain()
	{
		GameScene scene = Scene();
		MakeChildAbility make = scene.player.GetAbility<MakeChildAbility>();
		Assert.False(make.active);
		AllyAbility mother = Deer(scene, new Vector3(1.2f, 0.5f, 0));
		Make.Press(scene.buttons["GetAllys"]);
		Host.Step();
		Make.Press(scene.buttons["MakeChild"]);
		Host.Step();
		Assert.False(make.active);
		Assert.False(mother.active);
		ChildAbility child = Object.FindObjectOfType<ChildAbility>();
		GameObject mark = child.animal.mapMark;
		// The bar is half full at 45 s, so the limit is 90 s. At 91 s the child and its map mark
		// are destroyed.
		Host.Run(45);
		Assert.Equal(0.5f, make.childsTimerBar.fillAmount, 1);
		Host.Run(46);
		Assert.True(child == null && mark == null);
		Assert.False(make.childsTimerBar.gameObject.activeSelf);
		// The expired child frees both MakeChild and the mother, and the saved childsCount returns
		// to 0.
		Assert.True(make.active && mother.active);
		Assert.Equal(0, PlayerPrefs.GetInt("childsCount"));
		Assert.Empty(Host.exceptions);
	}
}
