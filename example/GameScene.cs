using System.Collections.Generic;
using LANRIDOR;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	/// <summary>
	/// One game scene built in code from the game's classes, as the scene file holds them: the
	/// GameManager with the UI and the shop under it, the world, the prefabs, the bots and the
	/// player. Nothing here decides what the game does; it places objects and sets what the
	/// inspector would set.
	/// </summary>
	public class GameScene
	{
		public GameManager gameManager;
		public UIController ui;
		public Transform canvas;
		public GamePrefabs prefabs;
		public BotManager botManager;
		public Player player;
		public ShopController shop;
		public Tutorial tutorial;
		public Sprite eatSprite = new Sprite();
		public Dictionary<string, Button> buttons = new Dictionary<string, Button>();
		public Dictionary<string, StatBar> bars = new Dictionary<string, StatBar>();
		public GameObject meatPrefab, wolfPrefab, deerPrefab;

		public const int PlayerSide = 0, WildSide = 1;

		/// Builds the scene; its first frame runs the Starts.
		public static GameScene Build()
		{
			GameScene scene = new GameScene();
			scene.BuildWorld();
			scene.BuildUI();
			scene.BuildPrefabs();
			scene.BuildPlayer(new Vector3(0, 0.5f, 0));
			scene.BuildShop();
			scene.BuildBots();
			return scene;
		}

		void BuildWorld()
		{
			GameObject ground = Make.Object("Ground", null, new Vector3(0, -0.5f, 0));
			ground.layer = LayerMask.NameToLayer("Ground");
			Make.Box(ground, new Vector3(400, 1, 400));

			GameObject water = Make.Object("Lake", null, new Vector3(-8, 0, 0));
			water.layer = LayerMask.NameToLayer("Water");
			Make.Box(water, new Vector3(4, 0.2f, 4), true);

			GameObject world = Make.Object("World");
			world.SetActive(false);
			world.AddComponent<WorldInit>().prefabs = new[] { Make.Prefab("Sky", go => { }) };
			world.SetActive(true);
		}

		void BuildUI()
		{
			GameObject manager = Make.Object("GameManager");
			manager.SetActive(false);
			gameManager = manager.AddComponent<GameManager>();
			gameManager.mapMarksContainer = Make.Object("MapMarks", manager.transform).transform;
			canvas = Make.Object("Canvas", manager.transform).transform;
			gameManager.infoText = Make.Text("Info", canvas);

			ui = manager.AddComponent<UIController>();
			ui.moneyCounters = new[] { Make.Text("Money", canvas), Make.Text("ShopMoney", canvas) };
			ui.progressBarsContainer = Make.Object("ProgressBars", canvas).AddComponent<VerticalLayoutGroup>();
			ui.templateProgressBar = Make.Bar("ProgressBar", ui.progressBarsContainer.transform);
			ui.templateProgressBar.transform.parent.gameObject.SetActive(false);
			ui.fadeScreen = Make.Image("Fade", canvas);
			ui.damageFader = Make.Image("DamageFader", canvas);
			ui.damageFader.gameObject.SetActive(false);
			ui.ingamePanel = RecordsPanel("Records");
			ui.losePanel = RecordsPanel("Lose");

			manager.AddComponent<CloudHelper>().loadFoodParameters = true;
			manager.AddComponent<GameRewardsController>();
			manager.AddComponent<RecordsCounter>();

			GameObject tutorialObject = Make.Object("Tutorial", canvas);
			tutorialObject.SetActive(false);
			tutorial = tutorialObject.AddComponent<Tutorial>();
			tutorial.panels = new[] { Make.Object("Move", tutorialObject.transform), Make.Object("Eat", tutorialObject.transform) };
			gameManager.tutorial = tutorial;

			GameObject camera = Make.Object("Main Camera", null, new Vector3(0, 5, -8));
			camera.tag = "MainCamera";
			camera.AddComponent<Camera>();
			manager.SetActive(true);
		}

		RecordsPanel RecordsPanel(string name)
		{
			RecordsPanel panel = Make.Object(name, canvas).AddComponent<RecordsPanel>();
			panel.distanceText = Make.Text("Distance", panel.transform);
			panel.killedText = Make.Text("Killed", panel.transform);
			panel.spawnedText = Make.Text("Spawned", panel.transform);
			panel.rewardText = Make.Text("Reward", panel.transform);
			return panel;
		}

		void BuildPrefabs()
		{
			meatPrefab = Make.Prefab("Meat", go => {
				Make.Box(go, new Vector3(0.5f, 0.5f, 0.5f));
				go.AddComponent<Food>().size = 1;
			});
			gameManager.GetComponent<CloudHelper>().foodPrefabs.Add(meatPrefab.GetComponent<Food>());
			GameObject mark = Make.Prefab("MapMark", go => Make.Object("Icon", go.transform).AddComponent<MeshRenderer>().sharedMaterial = new Material());

			GameObject container = Make.Object("GamePrefabs");
			container.SetActive(false);
			prefabs = container.AddComponent<GamePrefabs>();
			Transform foodPoints = Make.Object("FoodPoints", container.transform).transform;
			Make.Object("Food1", foodPoints, new Vector3(0, 0.25f, 5));
			Make.Object("Food2", foodPoints, new Vector3(0, 0.25f, 14));
			Make.Object("Food3", foodPoints, new Vector3(-30, 0.25f, 30));
			GamePrefabs.GameItem food = new GamePrefabs.GameItem();
			food.name = "Food";
			food.tag = "food";
			food.items = new[] { meatPrefab };
			food.pointsContainer = foodPoints;
			food.keepCount = true;
			food.spawnAll = false;
			food.spawnCount = 2;
			prefabs.items = new List<GamePrefabs.GameItem> { food };
			Transform carPoints = Make.Object("CarPoints", container.transform).transform;
			Make.Object("Car1", carPoints, new Vector3(50, 0, 0));
			Make.Set(prefabs, "carPointsContainer", carPoints);
			prefabs.mapMark = mark;
			prefabs.bloodParticles = new[] { Make.Prefab("Blood", go => { }) };
			prefabs.makeChildParticles = Make.Prefab("Hearts", go => { });
			prefabs.childGrowUpParticles = Make.Prefab("Stars", go => { });
			prefabs.mannequinCamera = Make.Prefab("MannequinCamera", go => go.AddComponent<Camera>());
			prefabs.canvasHealthBar = Make.Prefab("HealthBar", go => Make.Image("Fill", Make.Object("Back", go.transform).transform)).AddComponent<Canvas>();
			deerPrefab = Make.Prefab("Deer", go => Deer(go, false));
			prefabs.allys = new[] { deerPrefab };
			prefabs.childBot = Make.Prefab("Cub", go => Deer(go, true));
			container.SetActive(true);
			prefabs.canvasHealthBar.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
		}

		/// The body every animal has: a box on a Rigidbody, a model with an Animator, a sound source
		/// and a trigger around it for what it can reach.
		public static PlayerTriggerCollider Body(GameObject go, int side)
		{
			Make.Box(go, Vector3.one);
			go.AddComponent<Rigidbody>();
			go.AddComponent<AudioSource>();
			GameObject model = Make.Object("Model", go.transform);
			model.AddComponent<Animator>();
			model.AddComponent<MeshRenderer>().sharedMaterial = new Material();
			GameObject reach = Make.Object("Reach", go.transform);
			reach.AddComponent<SphereCollider>().radius = 1.5f;
			reach.GetComponent<SphereCollider>().isTrigger = true;
			return reach.AddComponent<PlayerTriggerCollider>();
		}

		/// A bot walks where its path leads.
		public static void Walker(GameObject go, float speed)
		{
			Make.Ability<PathFindAbility>(go).stoppingDistance = 1.5f;
			Make.Ability<MoveAbility>(go).moveSpeed = speed;
		}

		/// A peaceful animal of the player's side that can be recruited; a cub also has a
		/// ChildAbility.
		static void Deer(GameObject go, bool cub)
		{
			Body(go, PlayerSide);
			Walker(go, 2);
			Make.Ability<Health>(go).maxValue = 40;
			PeacefulAbility peaceful = Make.Ability<PeacefulAbility>(go);
			peaceful.type = PassiveAbility.RefreshType.TimedDelay;
			peaceful.refreshTime = 3;
			Make.Ability<AllyAbility>(go);
			if (cub)
			{
				ChildAbility child = Make.Ability<ChildAbility>(go);
				child.type = PassiveAbility.RefreshType.TimedDelay;
				child.refreshTime = 2;
			}
			Bot bot = go.AddComponent<Bot>();
			bot.side = PlayerSide;
			bot.size = 1;
		}

		/// A wolf: hunts the player's side and bites.
		public static void Wolf(GameObject go)
		{
			PlayerTriggerCollider reach = Body(go, WildSide);
			Walker(go, 3);
			Make.Ability<Health>(go).maxValue = 30;
			AttackAbility attack = Make.Ability<AttackAbility>(go);
			attack.trigger = reach;
			attack.damage = 5;
			Make.Ability<AgressiveAbility>(go).range = 15;
			Make.Ability<HealthBarAbility>(go);
			Bot bot = go.AddComponent<Bot>();
			bot.side = WildSide;
			bot.size = 1;
			bot.mustLookOnTarget = true;
			bot.cloud = true;
		}

		void BuildBots()
		{
			wolfPrefab = Make.Prefab("Wolf", Wolf);
			GameObject go = Make.Object("BotManager");
			go.SetActive(false);
			botManager = go.AddComponent<BotManager>();
			BotManager.BotArea area = new BotManager.BotArea();
			area.name = "Forest";
			area.pointsContainer = Make.Object("ForestPoints", go.transform).transform;
			for (int i = 0; i < 4; i++)
				Make.Object("Point" + i, area.pointsContainer, new Vector3(20 * (i % 2 == 0 ? 1 : -1), 0.5f, 10 + 5 * i));
			area.botsPrefabs = new[] { wolfPrefab.GetComponent<Bot>() };
			area.minBotSpawnDistance = 10;
			area.maxBotSpawnDistance = 60;
			area.maxActiveBots = 2;
			area.spawnedBots = new List<Bot>();
			area.spawnedTransforms = new List<Transform>();
			botManager.botAreas = new List<BotManager.BotArea> { area };
			botManager.allysPointsContainer = Make.Object("AllyPoints", go.transform).transform;
			Make.Object("AllyPoint", botManager.allysPointsContainer, new Vector3(4, 0.5f, -4));
			botManager.allysCount = 1;
			go.SetActive(true);
		}

		/// An ability button of the player's on the canvas.
		Button Button(string name, Ability ability, float cooldown = -1)
		{
			Button button = Make.Button(name, canvas, ability, cooldown);
			buttons[name] = button;
			((ActiveAbility)ability).button = button;
			return button;
		}

		T Stat<T>(GameObject go, string name, float regeneration) where T : StatAbility
		{
			T stat = Make.Ability<T>(go);
			stat.regeneration = stat.baseRegeneration = regeneration;
			stat.statBar = bars[name] = Make.Bar(name, canvas);
			return stat;
		}

		void BuildPlayer(Vector3 position)
		{
			GameObject go = Make.Object("Player", null, position);
			go.SetActive(false);
			PlayerTriggerCollider reach = Body(go, PlayerSide);
			Make.Ability<MoveAbility>(go).moveSpeed = 5;
			Stat<Health>(go, "Health", 0.5f);
			Stat<Endurance>(go, "Endurance", 2);
			Stat<Satiety>(go, "Satiety", -0.5f);
			Stat<WaterStat>(go, "Water", -0.5f);

			AttackAbility attack = Make.Ability<AttackAbility>(go);
			attack.trigger = reach;
			attack.perLevelDamage = new float[] { 10, 15, 20, 25 };
			attack.enemyHealthBar = Make.Bar("EnemyHealth", canvas);
			Button("Attack", attack);
			SuperAttackAbility super = Make.Ability<SuperAttackAbility>(go);
			super.triggerCollider = reach;
			// It switches itself on in its own Update, so its object stays on.
			super.disableAbilityItself = false;
			Button("SuperAttack", super, 1);
			EatAbility eat = Make.Ability<EatAbility>(go);
			eat.trigger = reach;
			eat.buttonSprite = eatSprite;
			Button("Eat", eat);
			DrinkAbility drink = Make.Ability<DrinkAbility>(go);
			drink.trigger = reach;
			Button("Drink", drink);
			Button("Jump", Make.Ability<JumpAbility>(go));
			HowlAbility howl = Make.Ability<HowlAbility>(go);
			Button("Howl", howl, 60);
			GrabAbility grab = Make.Ability<GrabAbility>(go);
			grab.triggerCollider = reach;
			grab.mouth = Make.Object("Mouth", go.transform, position + Vector3.forward).transform;
			grab.buttonImage = Button("Grab", grab).GetComponent<Image>();
			grab.grabSprite = new Sprite();
			grab.releaseSprite = new Sprite();
			grab.feedSprite = new Sprite();
			GetAllysAbility allies = Make.Ability<GetAllysAbility>(go);
			allies.triggerCollider = reach;
			Button("GetAllys", allies);
			MakeChildAbility child = Make.Ability<MakeChildAbility>(go);
			child.childsTimerBar = Make.Bar("ChildTimer", canvas);
			Button("MakeChild", child);
			Make.Ability<SizeOfPackAbility>(go);
			Make.Ability<AllyAttackAbility>(go);
			Make.Ability<AllyHealthAbility>(go);
			Make.Ability<CustomizeMaterialAbility>(go).materials = new[] { new Material(), new Material(), new Material() };
			Make.Ability<AgeAbility>(go).ages = new List<Age> { new Age { name = "Young", scale = 1 }, new Age { name = "Adult", scale = 1.3f } };

			GameObject cameraRig = Make.Object("CameraRig", go.transform, position + new Vector3(0, 4, -6));
			cameraRig.AddComponent<CameraRig>();
			player = go.AddComponent<Player>();
			player.side = PlayerSide;
			player.size = 1;
			Make.Set(player, "joystickXMoveCurve", AnimationCurve.Linear(-1, -1, 1, 1));
			go.SetActive(true);
		}

		/// The shop window under the GameManager: skins, upgrades and ages, the ages tab paid. Its
		/// entries wake as the scene loads; the window itself is closed.
		void BuildShop()
		{
			GameObject window = Make.Object("Shop", canvas);
			Vector3 stage = new Vector3(1000, 0, 1000);

			SkinsShop skins = Make.Object("Skins", window.transform).AddComponent<SkinsShop>();
			skins.mainShop = true;
			skins.useCloudData = true;
			skins.customizeName = typeof(CustomizeMaterialAbility).FullName;
			skins.templateSkin = SkinItem(Make.Object("List", skins.transform).transform, stage);
			skins.templateSkin.shop = skins;
			skins.skins = new[] { Skin("Grey", 0), Skin("Black", 100), Skin("White", 250) };

			AbilitiesShop abilities = Make.Object("Upgrades", window.transform).AddComponent<AbilitiesShop>();
			abilities.useCloudData = true;
			Upgrade(abilities.transform, typeof(Health).FullName, new[] { 50, 100, 150 });
			Upgrade(abilities.transform, typeof(AttackAbility).FullName, new[] { 80, 160, 240 });
			GameObject buyHowl = Make.Object("BuyHowl", abilities.transform);
			buyHowl.SetActive(false);
			BuyableAbility howl = buyHowl.AddComponent<BuyableAbility>();
			howl.abilityTypeName = typeof(HowlAbility).FullName;
			howl.price = 300;
			howl.priceText = Make.Text("Price", howl.transform);
			howl.buyButton = Make.Object("Buy", howl.transform);
			buyHowl.SetActive(true);

			AgesShop ages = Make.Object("Ages", window.transform).AddComponent<AgesShop>();
			ages.customizeName = typeof(AgeAbility).FullName;
			ages.ageItems = new[] {
				new AgesShop.AgeItem { age = new Age { name = "Young", scale = 1 }, price = 0 },
				new AgesShop.AgeItem { age = new Age { name = "Adult", scale = 1.3f }, price = 500 }
			};
			ages.ageShopItems = new[] { AgeItem(ages.transform, stage + new Vector3(0, 0, 20)), AgeItem(ages.transform, stage + new Vector3(0, 0, 30)) };
			ages.buttonBuy = Make.Object("Buy", ages.transform);
			ages.buttonGrow = Make.Object("Grow", ages.transform);
			ages.priceText = Make.Text("Price", ages.transform);

			Image agesTab = Make.Image("AgesTab", window.transform);
			PaidTab paid = Make.Object("Lock", agesTab.transform).AddComponent<PaidTab>();
			paid.connectedAbilityTypeName = typeof(AgeAbility).Name;
			paid.price = 1000;
			paid.lockIcon = Make.Object("LockIcon", paid.transform);
			Image skinsTab = Make.Image("SkinsTab", window.transform), upgradesTab = Make.Image("UpgradesTab", window.transform);
			BuyTabScreen buyTab = Make.Object("BuyTab", window.transform).AddComponent<BuyTabScreen>();
			buyTab.priceText = Make.Text("Price", buyTab.transform);
			buyTab.gameObject.SetActive(false);

			window.SetActive(false);
			shop = window.AddComponent<ShopController>();
			shop.buyTabScreen = buyTab;
			shop.tabs = new[] { Tab(skins, skinsTab), Tab(abilities, upgradesTab), Tab(ages, agesTab) };
		}

		static ShopController.Tab Tab(ShopPanel panel, Image button)
		{
			return new ShopController.Tab { name = panel.name, panel = panel, button = button };
		}

		static SkinsShop.Skin Skin(string name, int price)
		{
			return new SkinsShop.Skin { name = name, price = price, description = "", minValue = 0, maxValue = 3 };
		}

		static void Preview(ShopItem item, Vector3 stage)
		{
			item.skinImage = Make.Object("Picture", item.transform).AddComponent<RawImage>();
			item.mannequinTarget = Make.Object("Stage", item.transform, stage).transform;
		}

		static SkinShopItem SkinItem(Transform list, Vector3 stage)
		{
			SkinShopItem item = Make.Object("Skin", list).AddComponent<SkinShopItem>();
			Preview(item, stage);
			item.priceText = Make.Text("Price", item.transform);
			item.stateText = Make.Text("State", item.transform);
			item.skinName = Make.Text("Name", item.transform);
			item.descriptionText = Make.Text("Description", item.transform);
			return item;
		}

		static AgesShopItem AgeItem(Transform list, Vector3 stage)
		{
			AgesShopItem item = Make.Object("Age", list).AddComponent<AgesShopItem>();
			Preview(item, stage);
			item.ageName = Make.Text("Name", item.transform);
			item.descriptionText = Make.Text("Description", item.transform);
			return item;
		}

		static void Upgrade(Transform shop, string abilityTypeName, int[] prices)
		{
			GameObject go = Make.Object(abilityTypeName, shop);
			go.SetActive(false);
			UpgradableAbility upgrade = go.AddComponent<UpgradableAbility>();
			upgrade.abilityTypeName = abilityTypeName;
			upgrade.levelsPrices = prices;
			upgrade.priceText = Make.Text("Price", go.transform);
			upgrade.nameText = Make.Text("Name", go.transform);
			upgrade.buyButton = Make.Object("Buy", go.transform);
			GameObject barObject = Make.Object("Bar", go.transform);
			barObject.SetActive(false);
			upgrade.bar = barObject.AddComponent<Bar>();
			upgrade.bar.startBarTile = Make.Image("Tile", barObject.transform);
			Make.Image("On", upgrade.bar.startBarTile.transform);
			barObject.SetActive(true);
			go.SetActive(true);
		}
	}
}
