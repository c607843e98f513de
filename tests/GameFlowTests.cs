/*
 * Follows economy and flow through a built scene: money and menu counters, missions and their
 * tasks, the Angry Animals records and payout, the tutorial's hold on time and state, and balance
 * sheets read from CSV. PlayerPrefs holds the stored values the scene reads and writes, and Money
 * reads money back from it. The Play override keeps the scene in a field for EatMeat and Missions.
 * The sheet tests point LANRIDORCloud.folder at a temporary folder and set
 * GameManager.balanceSheetId to "test", so the build reads the files written here.
 */
using System.Collections.Generic;
using System.IO;
using Example;
using LANRIDOR;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameFlowTests : SceneTest
{
	GameScene scene;

	/// <summary>
	/// The new keyword hides SceneTest.Play, so each call also stores the scene that EatMeat and
	/// Missions use.
	/// </summary>
	new GameScene Play(bool angryAnimal = false)
	{
		return scene = SceneTest.Play(angryAnimal);
	}

	int Money { get { return PlayerPrefs.GetInt("money"); } }

	static Text Counter(CounterType type)
	{
		Text text = Make.Text(type.ToString(), null);
		text.gameObject.AddComponent<CounterUpdater>().counterType = type;
		return text;
	}

	void EatMeat()
	{
		// The meat goes 1 ahead of the player and 0.25 lower, tagged food. The step lets it settle
		// before Eat is pressed.
		Object.Instantiate(scene.meatPrefab, scene.player.transform.position + new Vector3(0, -0.25f, 1), Quaternion.identity).tag = "food";
		Host.Step();
		Make.Press(scene.buttons["Eat"]);
		Host.Run(1);
	}

	[Fact]
	public void MoneyIsEarnedSpentAndShown()
	{
		PlayerPrefs.SetInt("money", 40);
		PlayerPrefs.SetInt("scores", 12);
		PlayerPrefs.SetInt("xp", 3);
		Text scores = Counter(CounterType.Scores), xp = Counter(CounterType.Xp);
		Play();
		Assert.Equal("40", scene.ui.moneyCounters[0].text);
		EatMeat();
		Assert.Equal("45", scene.ui.moneyCounters[1].text);
		// Eating took money from 40 to 45, so Buy(45) spends all of it; Buy(1) then fails and
		// money stays at 0.
		Assert.True(scene.gameManager.Buy(45));
		Assert.False(scene.gameManager.Buy(1));
		Assert.Equal(0, Money);
		Assert.Equal("0", scene.ui.moneyCounters[0].text);
		Assert.Equal("12", scores.text);
		Assert.Equal("3", xp.text);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void MenuCountersReadTheMenuManager()
	{
		Host.sceneBuildIndex = 0;
		PlayerPrefs.SetInt("scores", 7);
		PlayerPrefs.SetInt("crystals", 2);
		PlayerPrefs.SetInt("xp", 9);
		Make.Object("MenuManager").AddComponent<MenuManager>();
		Text scores = Counter(CounterType.Scores), crystals = Counter(CounterType.Crystals), xp = Counter(CounterType.Xp);
		Host.Step();
		Assert.Equal("7", scores.text);
		Assert.Equal("2", crystals.text);
		Assert.Equal("9", xp.text);
		Assert.Empty(Host.exceptions);
	}

	/// <summary>
	/// The manager and both missions are built on an inactive object and activated together. First
	/// gets the given tasks and Second a single Eat 1, and each pays 100 on a win.
	/// </summary>
	MissionManager Missions(bool launchNext, params Task[] tasks)
	{
		GameObject go = Make.Object("Missions");
		go.SetActive(false);
		MissionManager missions = go.AddComponent<MissionManager>();
		missions.missionMode = true;
		missions.taskText = Make.Text("Task", scene.canvas);
		missions.availableTasks = new[] { TaskType.None, TaskType.KillBoss };
		foreach (string name in new[] { "First", "Second" })
		{
			Mission mission = Make.Object(name, go.transform).AddComponent<Mission>();
			mission.launchNext = launchNext;
			mission.winReward = 100;
			mission.tasks = new List<Task>(name == "First" ? tasks : new[] { new Task(TaskType.Eat, 1) });
			mission.gameObject.SetActive(name == "First");
			if (name == "First")
				missions.currentMission = mission;
		}
		go.SetActive(true);
		Host.Step();
		return missions;
	}

	[Fact]
	public void MissionTasksLeadToTheNextMission()
	{
		Play();
		MissionManager missions = Missions(true, new Task(TaskType.Eat, 1), new Task { type = TaskType.KillPredator, count = 2 });
		Mission first = missions.currentMission;
		Assert.Equal("Eat 0/1", missions.taskText.text);
		EatMeat();
		Assert.Equal(1, first.currentTask);
		Assert.Equal("KillPredator 0/2", missions.taskText.text);
		Assert.True(Mission.Progress(TaskType.KillPredator, 1));
		Assert.Equal("KillPredator 1/2", missions.taskText.text);
		Assert.True(Mission.Progress(TaskType.KillPredator, 1));
		Assert.Equal("Second", missions.currentMission.name);
		Assert.False(first.gameObject.activeSelf);
		// 105 is the 5 that eating paid plus First's 100.
		Assert.Equal(105, Money);
		// The task text only shows Second's task after a further step.
		Host.Step();
		Assert.Equal("Eat 0/1", missions.taskText.text);
		// The last mission pays and stays.
		Assert.True(Mission.Progress(TaskType.Eat, 1));
		Assert.Equal("Second", missions.currentMission.name);
		Assert.Equal(205, Money);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void MissionProgressRules()
	{
		Play();
		PlayerPrefs.SetInt("difficulty", 9);
		MissionManager missions = Missions(false, new Task(TaskType.Eat, 2));
		Mission mission = missions.currentMission;
		Assert.False(Mission.Progress(TaskType.KillBoss, 1));
		Assert.True(Mission.Progress(TaskType.Eat, 2));
		Assert.Equal(1, mission.currentTask);
		Assert.Equal(TaskType.KillBoss, mission.tasks[1].type);
		// KillBoss is rejected while Eat is the current task. Finishing Eat appends a KillBoss
		// task of 3 at difficulty 9, so the mission isn't won and no money is paid.
		Assert.Equal("KillBoss 0/3", missions.taskText.text);
		Assert.Equal(0, Money);
		missions.missionMode = false;
		// With missionMode off, Progress is refused and the task's progress stays 0.
		Assert.False(Mission.Progress(TaskType.KillBoss, 3));
		Assert.Equal(0, mission.tasks[1].progress);
		// A mission that starts with no task makes its own; this draw (below 0.2) starts it at the second.
		Object.Destroy(missions.gameObject);
		// The step lets the destroyed manager go before a new one is built.
		Host.Step();
		Random.InitState(14);
		missions = Missions(false);
		Assert.Equal(1, missions.currentMission.currentTask);
		Assert.Equal(2, missions.currentMission.tasks.Count);
		Assert.Equal("KillBoss 0/3", missions.taskText.text);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void AngryAnimalsRecordsAndReward()
	{
		Play(true);
		Host.SetAxis("Vertical", 1);
		Host.Run(0.5f);
		Host.SetAxis("Vertical", 0);
		GameObject wolf = Object.Instantiate(scene.wolfPrefab, scene.player.transform.position + Vector3.forward * 1.2f, Quaternion.identity);
		// A 10-health wolf 1.2 ahead dies to the single attack.
		wolf.GetComponent<Bot>().GetAbility<Health>().maxValue = 10;
		Host.Step();
		Make.Press(scene.buttons["Attack"]);
		Host.Run(0.5f);
		RecordsPanel panel = scene.ui.ingamePanel;
		Assert.True(panel.gameObject.activeSelf);
		Assert.Equal("1 killed", panel.killedText.text);
		Assert.Equal("0 allies", panel.spawnedText.text);
		Assert.InRange(int.Parse(panel.distanceText.text.Split(' ')[0]), 1, 3);
		scene.player.GetAbility<Health>().ApplyDamage(1000, false, false);
		// The run ends and pays once.
		scene.gameManager.SetGameState(GameManager.GameState.Lose);
		// The reward is 1, and exactly 1 reaches money.
		Assert.Equal("1", scene.ui.losePanel.rewardText.text);
		Assert.Equal("1 killed", scene.ui.losePanel.killedText.text);
		Assert.Equal(1, Money);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void OutsideAngryAnimalsNoRecordsAreKept()
	{
		Play();
		Assert.False(scene.ui.ingamePanel.gameObject.activeSelf);
		Assert.False(scene.ui.losePanel.gameObject.activeSelf);
		// Even with a kill reward of 20, losing outside this mode pays nothing and leaves the
		// reward text empty.
		RecordsCounter.Instance.killedReward = 20;
		scene.player.GetAbility<Health>().ApplyDamage(1000, false, false);
		Assert.Equal(GameManager.GameState.Lose, scene.gameManager.state);
		Assert.Equal(0, Money);
		Assert.Equal("", scene.ui.losePanel.rewardText.text);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void FirstTutorialPausesUntilItsLastPanel()
	{
		scene = GameScene.Build();
		Host.Step();
		Tutorial tutorial = scene.tutorial;
		Assert.Equal(GameManager.GameState.Tutorial, scene.gameManager.state);
		Assert.Equal(0, Time.timeScale);
		Assert.True(tutorial.panels[0].activeSelf);
		tutorial.NextPanel();
		Assert.True(tutorial.panels[1].activeSelf);
		Assert.False(tutorial.panels[0].activeSelf);
		tutorial.NextPanel();
		Assert.False(tutorial.gameObject.activeSelf);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(GameManager.GameState.Play, scene.gameManager.state);

		// After Host.Reset, the second build starts in Play with the tutorial hidden.
		Host.Reset();
		scene = GameScene.Build();
		Host.Step();
		Assert.False(scene.tutorial.gameObject.activeSelf);
		Assert.Equal(GameManager.GameState.Play, scene.gameManager.state);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void ReplayedTutorialGivesBackTimeAndState()
	{
		Play();
		Time.timeScale = 0.5f;
		scene.tutorial.gameObject.SetActive(true);
		Assert.Equal(0, Time.timeScale);
		scene.tutorial.NextPanel();
		scene.tutorial.NextPanel();
		// The replayed tutorial restores the earlier 0.5 instead of setting 1.
		Assert.Equal(0.5f, Time.timeScale);
		Assert.False(scene.tutorial.gameObject.activeSelf);
		Assert.Equal(GameManager.GameState.Play, scene.gameManager.state);
		Assert.Empty(Host.exceptions);
	}

	static void Sheet(string name, string csv)
	{
		File.WriteAllText(Path.Combine(LANRIDORCloud.folder, "test", name + ".csv"), csv);
	}

	// Runs the test with its sheets in a temp folder.
	static void WithSheets(System.Action test)
	{
		string folder = LANRIDORCloud.folder;
		// A fresh Guid name gives each run its own folder, and the test subfolder matches
		// balanceSheetId.
		LANRIDORCloud.folder = Path.Combine(Path.GetTempPath(), "balance" + System.Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Path.Combine(LANRIDORCloud.folder, "test"));
		GameManager.balanceSheetId = "test";
		try
		{
			test();
		}
		finally
		{
			// finally deletes the folder and restores the old path even when the test throws.
			Directory.Delete(LANRIDORCloud.folder, true);
			LANRIDORCloud.folder = folder;
		}
	}

	[Fact]
	public void BalanceSheetSetsTheGameValues()
	{
		WithSheets(() => {
			Sheet("Food", "name,health,satiety,isSpecial\nMeat,40,25,true\nFish,1,1,false\n");
			Sheet("ShopParameters", "name,value\nREWARD,70\nAMAZON,900\n");
			Sheet("Rewards", "name,value\nEat,7\nHowl,3\n");
			Sheet("Skins", "name,bonusStats,maxStats,price,description\nFox,0,3,0,\nRed,5,4,120,\nArctic,1,4,90,Snow\n");
			Sheet("Upgrades", "name,level1,level2,level3,level4\nVitality,20,40,60,80\n");
			Sheet("Wolf", "name,baseLevel,perLevelBonus,regeneration,perLevelRegenerationBonus\nHealth,80,6,1,0.5\nMoveAbility,9,0,0,0\n");

			scene = GameScene.Build();
			GameRewardsController rewards = scene.gameManager.GetComponent<GameRewardsController>();
			// The Eat reward starts at 1 and must come out as 7 from the sheet.
			rewards.rewards.Add(new GameRewardsController.Reward("Eat", 1));
			Host.Step();
			Food meat = scene.meatPrefab.GetComponent<Food>();
			Assert.Equal(40, meat.healthRestore);
			Assert.Equal(25, meat.satietyRestore);
			Assert.True(meat.isSpecial);
			Assert.Equal(70, scene.gameManager.standartReward);
			Assert.Equal(900, scene.gameManager.paidVersionStartMoney);
			Assert.Equal(7, rewards.rewards.Find(r => r.name == "Eat").value);
			Assert.Equal(3, rewards.rewards.Find(r => r.name == "Howl").value);

			SkinsShop skins = SkinsShop.Instance;
			Assert.Equal(new[] { "Fox", "Red", "Arctic" }, System.Array.ConvertAll(skins.skins, s => s.name));
			Assert.Equal(120, skins.skins[1].price);
			// An empty description is filled from the bonus: "No bonus" for 0 and "Bonus stats +5"
			// for 5. A written one, like Snow, is kept.
			Assert.Equal("No bonus", skins.skins[0].description);
			Assert.Equal("Bonus stats +5", skins.skins[1].description);
			Assert.Equal("Snow", skins.skins[2].description);

			UpgradableAbility[] upgrades = scene.shop.GetComponentsInChildren<UpgradableAbility>(true);
			Assert.Equal("Vitality", upgrades[0].nameText.text);
			Assert.Equal(new[] { 20, 40, 60, 80 }, upgrades[0].levelsPrices);
			// No sheet row names the second upgrade, so it keeps its prices.
			Assert.Equal(new[] { 80, 160, 240 }, upgrades[1].levelsPrices);

			// The extra step comes before reading the first spawned wolf, whose health and speed
			// must match the Wolf sheet.
			Host.Step();
			Bot wolf = scene.botManager.botAreas[0].spawnedBots[0];
			Assert.Equal(80, wolf.GetAbility<Health>().Value);
			Assert.Equal(9, wolf.GetAbility<MoveAbility>().moveSpeed);
			Assert.Empty(Host.exceptions);
		});
	}

	[Fact]
	public void SkinSheetOfAnotherLengthIsSkipped()
	{
		WithSheets(() => {
			Sheet("Skins", "name,bonusStats,maxStats,price,description\nFox,0,3,0,\nRed,5,4,120,\n");
			scene = GameScene.Build();
			Host.Step();
			// Two skin rows against three skins means the sheet is skipped, so the second skin
			// stays Black at 100.
			Assert.Equal("Black", SkinsShop.Instance.skins[1].name);
			Assert.Equal("100", scene.shop.GetComponentsInChildren<SkinShopItem>(true)[1].priceText.text);
			Assert.Empty(Host.exceptions);
		});
	}
}
