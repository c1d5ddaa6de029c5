using UnityEngine;

/// <summary>
/// The scenes as the host builds them: only the objects, names, tags, colliders and serialized
/// fields that the scripts look up or bind. With the camera at (0,0,-10) a screen pixel (x,y) is
/// the world point (x,y), so positions here are screen pixels on the 800x480 screen.
/// The level scenes ("ep&lt;E&gt;lvl&lt;L&gt;") are in LevelLayout.cs.
/// </summary>
public static partial class Layouts
{
	/// <summary>Registers every scene and Resources prefab (again after a Host.Reset, which destroys prefabs).</summary>
	public static void RegisterAll()
	{
		Host.RegisterScene("Splash", Splash);
		Host.RegisterScene("MainMenu", MainMenu);
		Host.RegisterScene("LevelMenu", LevelMenu);
		Host.RegisterScene("UpgradeScene", UpgradeScene);
		Host.RegisterScene("SceneStore", SceneStore);
		Host.RegisterScene("SceneLevelStore", SceneLevelStore);
		Host.RegisterResource("GameState", GameStatePrefab());
		RegisterLevels();
	}

	/// <summary>The persistent music holder MainMenuScript instantiates.</summary>
	static GameObject GameStatePrefab()
	{
		GameObject g = Host.Prefab("GameState");
		g.tag = "GameState";
		g.AddComponent<GameState>();
		g.AddComponent<AudioSource>().loop = true;
		return g;
	}

	/// <summary>The camera every touch goes through (Camera.main).</summary>
	static void MainCamera()
	{
		GameObject cam = Build.Obj("Main Camera", null, 0, 0, -10, "MainCamera");
		cam.AddComponent<Camera>();
	}

	/// <summary>The first scene: launch handler (loads "MainMenu" additively), Tapjoy callbacks, StoreKit callbacks (kept).</summary>
	static void Splash()
	{
		Build.Add<PlayHavenCustomHandler>(Build.Obj("PlayHavenCustomHandler"));
		Build.Add<TapJoyScript>(Build.Obj("GOTapJoy"));
		Build.Add<StoreKitManager>(Build.Obj("StoreKitManager"));
	}

	// ---- MainMenu: MainMenuScript on "MainMenu", SelectEpisode on "EpisodeMenu" ----

	static void MainMenu()
	{
		MainCamera();
		// Takes the store's callbacks on the menu, at launch (loaded on top of the splash) and on every later visit.
		Build.Add<InAppHandler>(Build.Obj("InAppHandler"));
		GameObject menu = Build.Obj("MainMenu");

		// The groups MainMenuScript.animateButtons moves off screen and tweens back (root objects, so local = world).
		Build.Obj("Logo", null, 400, 420);
		GameObject play = Build.Obj("Play", null, 400, 150);
		Build.Button("Play_btn", play, 0, 0, 160, 60);
		GameObject btns = Build.Obj("mainmenubtns", null, 220, 50);
		Build.Button("Sound_btn", btns, -150, 0);
		Build.Button("Facebook_btn", btns, -50, 0);
		Build.Button("Achievements_btn", btns, 50, 0);
		Build.Button("Leaderboard_btn", btns, 150, 0);
		GameObject btns2 = Build.Obj("mainmenubtns2", null, 650, 100);
		Build.Button("Store_btn", btns2, 0, 0);

		GameObject dialog = Dialog("Start a new game? Progress is lost, bought coins are kept.");
		GameObject store = Build.Obj("StoreMenu");
		store.SetActive(false);
		GameObject episodes = EpisodeMenu(menu);
		Build.Add<MainMenuScript>(menu, "EpisodeMenu", episodes, "StoreMenu", store, "DialogPanel", dialog);

		// The doors close over the screen when StartGateMovement enables their walk; its end calls OnDoorClosed.
		Door("door-up", 720, 360);
		Door("door-bottom", -240, 120);
	}

	/// <summary>A hidden yes/no dialog (yes/no go to the screen's script by name).</summary>
	static GameObject Dialog(string text)
	{
		GameObject dialog = Build.Obj("DialogPanel", null, 400, 240, -5);
		Build.Text("DialogText", dialog, text);
		Build.Button("Yes_btn", dialog, -80, -60);
		Build.Button("No_btn", dialog, 80, -60);
		dialog.SetActive(false);
		return dialog;
	}

	/// <summary>
	/// The episode carousel: three slots whose collider names are the episode numbers
	/// (5, 1, 2 at the start, episode 1 large in the middle), at y = 290, x = 200 / 400 / 600.
	/// </summary>
	static GameObject EpisodeMenu(GameObject mainMenu)
	{
		GameObject menu = Build.Obj("EpisodeMenu");
		GameObject[] slots = new GameObject[]
		{
			EpisodeSlot("5", menu, 200, -0.3f, 120, 100, "Episode_05_locked_small_image"),
			EpisodeSlot("1", menu, 400, -1f, 180, 150, "Episode_unlocked_large_image"),
			EpisodeSlot("2", menu, 600, -0.3f, 120, 100, "Episode_02_locked_small_image"),
		};
		Build.Add<SelectEpisode>(menu, "Episode", slots, "MainMenu", mainMenu);
		return menu;
	}

	static GameObject EpisodeSlot(string number, GameObject parent, float x, float z, float w, float h, string sprite)
	{
		GameObject slot = Build.Button(number, parent, x, 290, w, h);
		slot.transform.localPosition = new Vector3(x, 290, z);
		Build.Add<tk2dSprite>(slot).SetSprite(sprite);
		return slot;
	}

	/// <summary>A door with its (disabled) RandomMovement walk from fromY to toY.</summary>
	static void Door(string name, float fromY, float toY)
	{
		GameObject path = Build.Obj(name + "-path");
		Build.Obj("start", path, 400, fromY);
		Build.Obj("end", path, 400, toY);
		GameObject door = Build.Obj(name, null, 400, fromY, -3);
		Build.Add<RandomMovement>(door, "source", path, "time", 1f, "delay", 0.5f).enabled = false;
	}

	// ---- LevelMenu: LevelLoad on "LevelMenu" ----

	/// <summary>
	/// Two pages of level buttons named "1".."LEVELS_MADE" (ten a page): on the shown page the
	/// first row is at y = 360 and the second at y = 260, x = 160, 280, 400, 520, 640.
	/// </summary>
	static void LevelMenu()
	{
		MainCamera();
		GameObject pages = Build.Obj("LevelPages", null, 400, 260);
		GameObject page1 = Build.Obj("LevelUpTo10", pages);
		GameObject page2 = Build.Obj("LevelUpTo20", pages);
		GameObject[] levels = new GameObject[Constant.LEVELS_MADE];
		int perPage = (levels.Length + 1) / 2;
		for (int i = 0; i < levels.Length; i++)
		{
			int n = i % perPage;
			GameObject b = Build.Button((i + 1).ToString(), i < perPage ? page1 : page2, -240 + (n % 5) * 120, 100 - (n / 5) * 100, 80, 80);
			Build.Add<tk2dSprite>(b);
			Build.Obj("number", b).SetActive(false);
			levels[i] = b;
		}
		page2.SetActive(false);
		GameObject next = Build.Button("NextBackButton", null, 740, 260);
		Build.Button("BackButton", null, 60, 440);
		Build.Text("comingSoonTxt", null, "Coming soon", 400, 40).color = new Color(1, 1, 1, 0);
		Build.Add<LevelLoad>(Build.Obj("LevelMenu"), "LevelUpTo10", page1, "LevelUpTo20", page2, "Levels", levels, "NextBackButton", next);
	}

	// ---- UpgradeScene: UpgradeDataScript on "UpgradeMenu" ----

	static readonly string[] UpgradeRows = new string[] { "RateOfFire", "BulletDamage", "TrainHealthUpgrade", "MaxGernadePayLoad", "GernadeDamage" };

	/// <summary>One row per upgrade: level text, bar, price text and buy button (named X + "Level", X + "Bar", "CoinsFor" + X, X + "Button").</summary>
	static void UpgradeScene()
	{
		MainCamera();
		GameObject menu = Build.Obj("UpgradeMenu");
		UpgradeDataScript upgrades = Build.Add<UpgradeDataScript>(menu);
		for (int k = 0; k < UpgradeRows.Length; k++)
		{
			string name = UpgradeRows[k];
			GameObject row = Build.Obj(name + "Row", null, 0, 380 - k * 70);
			Host.Bind(upgrades, name + "Level", Build.Text(name + "Level", row, "", 200, 0));
			Host.Bind(upgrades, name + "Bar", Build.Obj(name + "Bar", row, 350, 0));
			Host.Bind(upgrades, "CoinsFor" + name, Build.Text("CoinsFor" + name, row, "", 520, 0));
			Build.Button(name + "Button", row, 660, 0);
		}
		Host.Bind(upgrades, "totalCoins", Build.Text("totalCoins", null, "", 700, 450));
		Host.Bind(upgrades, "DialogPanel", Dialog("Not enough coins. Buy more?"));
		GameObject soon = Build.Text("comingSoonText", null, "Coming soon", 400, 30).gameObject;
		soon.SetActive(false);
		Host.Bind(upgrades, "comingSoonText", soon);
		GameObject next = Build.Button("NextButton", null, 740, 30);
		next.SetActive(false);
		Host.Bind(upgrades, "NextButton", next);
		Build.Button("BackButton", null, 60, 440);
	}

	// ---- SceneStore: StoreScript on "Store", its coin panel InAppScreenHandler on "InAppPanel" (hidden) ----

	static void SceneStore()
	{
		MainCamera();
		Build.Add<InAppHandler>(Build.Obj("InAppHandler"));
		GameObject container = Build.Obj("Container");
		TextMesh heading = Build.Text("Heading", container, "", 400, 420);
		TextMesh cost = Build.Text("Cost", container, Constant.Store.COST_HUNTER.ToString(), 400, 160);
		TextMesh cash = Build.Text("CurrentCash", container, "", 700, 450);
		TextMesh hunter = Build.Text("HunterCount", container, "", 400, 120);
		TextMesh coins = Build.Text("containerCurrency", container, "", 700, 420);
		tk2dSprite image = Build.Add<tk2dSprite>(Build.Obj("WeaponImage", container, 400, 280));
		GameObject buy = Build.Button("BuyButton", container, 400, 60);
		Build.Button("Left_btn", container, 100, 280);
		Build.Button("Right_btn", container, 700, 280);
		Build.Button("Select_btn", container, 400, 200);
		Build.Button("Restore_btn", container, 200, 60);
		Build.Button("RemoveAds_btn", container, 600, 60);
		Build.Button("Back_btn", container, 60, 440);
		GameObject panel = CoinPanel(container, coins);
		panel.SetActive(false);
		Build.Add<StoreScript>(Build.Obj("Store"), "Heading", heading, "Cost", cost, "CurrentCash", cash, "HunterCount", hunter,
			"WeaponImage", image, "BuyButton", buy, "InAppPanel", panel, "Container", container);
	}

	/// <summary>The coin store opened from a level: the same coin panel, shown.</summary>
	static void SceneLevelStore()
	{
		MainCamera();
		Build.Add<InAppHandler>(Build.Obj("InAppHandler"));
		GameObject container = Build.Obj("Container");
		TextMesh coins = Build.Text("containerCurrency", container, "", 700, 420);
		CoinPanel(container, coins);
	}

	/// <summary>Six coin offers, restore, remove ads, back and a hidden next button; InAppScreenHandler on "InAppPanel".</summary>
	static GameObject CoinPanel(GameObject mainContainer, TextMesh containerCurrency)
	{
		GameObject panel = Build.Obj("InAppPanel", null, 0, 0, -5);
		TextMesh current = Build.Text("currentCurrency", panel, "", 700, 450);
		for (int i = 0; i < 6; i++)
		{
			Build.Button("Offer" + (i + 1) + "_btn", panel, 130 + (i % 3) * 270, 330 - (i / 3) * 130, 200, 100);
		}
		Build.Button("CoinRestore_btn", panel, 150, 60);
		Build.Button("CoinRemoveAds_btn", panel, 400, 60);
		Build.Button("CoinBack_btn", panel, 60, 440);
		GameObject next = Build.Button("CoinNext_btn", panel, 700, 60);
		next.SetActive(false);
		Build.Add<InAppScreenHandler>(panel, "currentCurrency", current, "containerCurrency", containerCurrency,
			"MainContainer", mainContainer, "NextButton", next);
		return panel;
	}
}
