using UnityEngine;

/// <summary>
/// The level scenes "ep&lt;E&gt;lvl&lt;L&gt;". The train stands low on the left with the turret on it; enemies
/// come in from the right edge toward it (ground units at y 50-150, air units higher). The HUD sits
/// in front (z -50) along the top and bottom edges. Buttons are tagged boxes; what they do is a
/// message to the object with the script: HUD (onPausePressed, onHunterPressed, onRefillBullets),
/// PausePanel, LevelCompletePanel, LevelFailPanel, RateUs, BuyHommingPanel, btnGernade.
/// </summary>
public static partial class Layouts
{
	static void RegisterLevels()
	{
		for (int e = 1; e <= Constant.TOTAL_EPISODE; e++)
		{
			for (int l = 1; l <= Constant.LEVELS_PER_EPISODE; l++)
			{
				int episode = e, level = l;
				Host.RegisterScene("ep" + e + "lvl" + l, () => Level(episode, level));
			}
		}
		Host.RegisterResource("LevelFailPrefab", LevelFailPrefab());
	}

	/// <summary>The fail screen GameplayScript.onLevelFailed instantiates (it places it at the screen centre).</summary>
	static GameObject LevelFailPrefab()
	{
		GameObject fail = Host.Prefab("LevelFailPrefab");
		FailPanel(fail);
		return fail;
	}

	static void FailPanel(GameObject panel)
	{
		Build.Add<LevelFailScript>(panel);
		Build.Text("LevelFailText", panel, "Level failed", 0, 80);
		Build.Button("btnRetry", panel, -100, -60);
		Build.Button("btnBack", panel, 100, -60);
	}

	static void Level(int episode, int level)
	{
		GameObject cam = Build.Obj("tk2dCamera", null, 0, 0, -10, "MainCamera");
		Build.Add<Camera>(cam);
		Build.Add<tk2dCamera>(cam);

		// The screen edges, from which the movers measure the screen in world units (800 x 480).
		GameObject root = Build.Obj("Root", null, 400, 240);
		Build.Add<ScreenResolutionHandler>(root, "up", Build.Obj("up", root, 0, 240).transform,
			"down", Build.Obj("down", root, 0, -240).transform, "left", Build.Obj("left", root, -400, 0).transform,
			"right", Build.Obj("right", root, 400, 0).transform);

		Build.Add<InAppHandler>(Build.Obj("InAppHandler"));

		GameObject gameRoot = Build.Obj("GameRoot", null, 0, 0, 0, "GameRoot");
		// The airstrike PauseScript launches once bought.
		AirstrikeScript airstrike = Build.Add<AirstrikeScript>(Build.Obj("Airstrike", gameRoot), "MissilePrefab", AirstrikeMissilePrefab());
		// The grenade FireGernade puts on the first enemy; it then arcs down into the enemies' lane.
		GameObject gernade = Build.Obj("Gernade", gameRoot, 0, 0, -5);
		Build.Add<Gernade>(gernade, "targetPosition", new Vector3(560, 90, -5));
		gernade.SetActive(false);

		GameObject refill;
		TextMesh coins;
		Hud(airstrike, gernade, out refill, out coins);
		Build.Add<GameplayScript>(gameRoot, "enemyContainer", Build.Obj("enemyContainer", gameRoot), "totalCoins", coins);

		// Bullets leave through these (clear of where airstrike missiles come from: y 650 and -150).
		Build.Box(Build.Obj("bound", gameRoot, -150, 240), 100, 1400, true);
		Build.Box(Build.Obj("bound", gameRoot, 1100, 240), 100, 1400, true);
		Build.Box(Build.Obj("bound", gameRoot, 400, 800), 1600, 100, true);
		Build.Box(Build.Obj("bound", gameRoot, 400, -300), 1600, 100, true);

		Train(gameRoot);
		Hero(gameRoot, BulletPrefab("Bullet", Constant.CurrentBulletType), refill);
		Spawner(episode, level);
		AddLevelExtras(episode, level, gameRoot);
	}

	// ---- HUD: HUDScript on "HUD" (tag HUD) with its panels ----

	static void Hud(AirstrikeScript airstrike, GameObject gernade, out GameObject refill, out TextMesh coins)
	{
		GameObject hud = Build.Obj("HUD", null, 0, 0, -50, "HUD");
		hud.AddComponent<AudioSource>();

		GameObject pause = Build.Button("btnPause", hud, 760, 445);
		pause.tag = "ButtonPause";
		GameObject hunterButton = Build.Button("btnHunter", hud, 40, 445);
		TextMesh hunterCount = Build.Text("HunterCount", hud, "", 40, 405);
		Build.Add<FireGernade>(Build.Button("btnGernade", hud, 110, 445), "gernade", gernade);
		TextMesh score = Build.Text("txtScore", hud, "0", 400, 460);
		TextMesh bullets = Build.Text("txtBullets", hud, "", 540, 460);
		coins = Build.Text("coins", hud, "", 660, 460);
		Build.Text("trainHealth", hud, "", 180, 15);
		TextMesh episode = Build.Text("textEpisode", hud, "", 330, 15);
		TextMesh level = Build.Text("textLevel", hud, "", 470, 15);

		// The blinking "out of bullets" text and the refill offer, shown when the ammo runs out.
		GameObject textSprite = Build.Text("TextSprite", hud, "Out of bullets", 400, 400).gameObject;
		textSprite.SetActive(false);
		refill = Build.Button("bulletsRefillButton", hud, 400, 340, 120, 50);
		refill.AddComponent<AudioSource>();
		Build.Add<ScaleUpDownAnimationDone>(refill).enabled = false;
		refill.SetActive(false);
		GameObject overlay = Build.Obj("Overlay", hud, 400, 240);
		overlay.SetActive(false);

		GameObject pausePanel = Build.Obj("PausePanel", hud, 400, 240, -10);
		Build.Add<PauseScript>(pausePanel, "airstrike", airstrike, "scores", Build.Text("scores", pausePanel, "", 0, 150),
			"level", Build.Text("level", pausePanel, "", 0, 110));
		Build.Button("btnResume", pausePanel, 0, 50);
		Build.Button("btnRetry", pausePanel, -120, -20);
		Build.Button("btnUpgrade", pausePanel, 120, -20);
		Build.Button("btnBack", pausePanel, -120, -90);
		Build.Button("btnAirstrike", pausePanel, 0, -90);
		pausePanel.SetActive(false);

		GameObject complete = Build.Obj("LevelCompletePanel", hud, 400, 240, -10);
		GameObject rateUs = Build.Obj("RateUs", complete, 0, 0, -5);
		Build.Add<RateUs>(rateUs);
		Build.Button("btnYes", rateUs, -120, -60);
		Build.Button("btnNo", rateUs, 0, -60);
		Build.Button("btnLater", rateUs, 120, -60);
		rateUs.SetActive(false);
		GameObject details = Build.Obj("Details", complete, 0, 60);
		Build.Add<LevelCompleteScript>(complete, "levelBonus", Build.Text("levelBonus", details, "", 0, 60),
			"enemyKilledText", Build.Text("enemyKilledText", details, "", 0, 30),
			"enemyBonus", Build.Text("enemyBonus", details, "", 0, 0), "cashGained", Build.Text("cashGained", details, "", 0, -30),
			"RateUsPanel", rateUs, "Details", details);
		Build.Button("btnNext", complete, 160, -150);
		Build.Button("btnRetry", complete, 60, -150);
		Build.Button("btnUpgrade", complete, -40, -150);
		Build.Button("btnBack", complete, -140, -150);
		Build.Button("btnRateUs", complete, 0, -100);
		complete.SetActive(false);

		GameObject fail = Build.Obj("LevelFailPanel", hud, 400, 240, -10);
		FailPanel(fail);
		fail.SetActive(false);

		// The hunter button opens it when no missile is left; its yes goes to the store and back to this level.
		GameObject buyHoming = Build.Obj("BuyHommingPanel", hud, 400, 240, -10);
		Build.Add<BuyHomingDialogScript>(buyHoming);
		Build.Button("btnYes", buyHoming, -80, -60);
		Build.Button("btnNo", buyHoming, 80, -60);
		buyHoming.SetActive(false);

		Build.Add<HUDScript>(hud, "PausePanel", pausePanel, "ButtonHunter", hunterButton,
			"BuyHommingPanel", buyHoming, "LevelFailPanel", fail, "LevelCompletePanel", complete,
			"txtScore", score, "txtBullets", bullets, "txtHunter", hunterCount, "textEpisode", episode, "textLevel", level,
			"TextSprite", textSprite, "Overlay", overlay, "bulletsRefillButton", refill);
	}

	// ---- The train (TrainCollisionScript) and the turret on it ----

	static void Train(GameObject gameRoot)
	{
		GameObject train = Build.Obj("train", gameRoot, 180, 90, -2);
		Build.Box(train, 320, 100, true);
		train.AddComponent<tk2dSprite>();
		train.AddComponent<AudioSource>();
		// Where boarded soldiers hang on (one is picked from ten at random).
		GameObject[] stickPos = new GameObject[10];
		for (int i = 0; i < stickPos.Length; i++)
		{
			stickPos[i] = Build.Obj("stickPos" + i, train, -135 + 30 * i, 40);
		}
		Build.Add<TrainCollisionScript>(train, "EnemiesStickPos", stickPos);
		for (int t = 1; t <= 3; t++)
		{
			Build.Box(Build.Obj("TrainTyre" + t, train, -200 + 100 * t, -50), 40, 40, true);
		}
	}

	/// <summary>
	/// "Hero": child 0 Body (with HeroEye), child 1 topCenter, the turret (PlayerControlScript), whose
	/// child 0 is the muzzle; top1 (the gun the fire timer shoots) and top2 lie along the turret.
	/// </summary>
	static void Hero(GameObject gameRoot, Bullet bullet, GameObject refill)
	{
		GameObject hero = Build.Obj("Hero", gameRoot, 190, 165, -5, "Hero");
		GameObject body = Build.Obj("Body", hero);
		Build.Add<tk2dSprite>(Build.Obj("HeroEye", body, 10, 5, -2));
		GameObject top = Build.Obj("topCenter", hero, 0, 25, 0, "PlayerScript");
		Build.Obj("muzzle", top, 60, 0);
		Build.Obj("2RedLight", top, 34, 6, -5);
		GameObject smoke = Build.Obj("SmokeAnimator", top, 60, 0);
		smoke.AddComponent<tk2dSpriteAnimator>();
		smoke.AddComponent<AudioSource>();
		smoke.SetActive(false);
		GameObject top1 = SubGun("top1", top, 0, 6, bullet, smoke);
		GameObject top2 = SubGun("top2", top, 0, -6, bullet, smoke);
		GameObject hunter = Build.Obj("hunter", top, 0, 20);
		GameObject hunterSmoke = Build.Obj("hunterSmokeAnimator", top, 0, 20);
		tk2dSpriteAnimator hunterSmokeAnimator = hunterSmoke.AddComponent<tk2dSpriteAnimator>();
		hunterSmoke.SetActive(false);
		top.AddComponent<AudioSource>();
		Build.Add<PlayerControlScript>(top, "BulletPrefab", bullet, "HunterPrefab", HunterMissilePrefab(), "bulletSpeed", 800f,
			"hunterSmokeAnimator", hunterSmokeAnimator, "SmokeAnimator", smoke, "bulletsRefillButton", refill,
			"top1", top1, "top2", top2, "hunter", hunter, "pAngleChangeCluster", 15f, "pAngleChangeTwinLaser", 8f);
		Build.Add<MainHeroScript>(hero, "top1", top1, "topCenter", top, "top2", top2);
	}

	/// <summary>A side gun, hidden unless the weapon shows it; its child 0 is its muzzle.</summary>
	static GameObject SubGun(string name, GameObject top, float x, float y, Bullet bullet, GameObject smoke)
	{
		GameObject gun = Build.Obj(name, top, x, y);
		Build.Obj("muzzle", gun, 60, 0);
		Build.Add<SubFireScript>(gun, "BulletPrefab", bullet, "SmokeAnimator", smoke);
		gun.SetActive(false);
		return gun;
	}

	/// <summary>A shot of the given type; the level's own is of the weapon chosen in the store (a cluster shot splits on its own code).
	/// It is hit-based: after the weapon's number of reflecting-wall hits it goes back to the pool.</summary>
	static Bullet BulletPrefab(string name, Constant.BulletType type)
	{
		GameObject go = Host.Prefab(name);
		go.tag = "Bullet";
		Build.Box(go, 20, 10);
		go.AddComponent<Rigidbody>();
		go.AddComponent<tk2dSprite>();
		go.AddComponent<Renderer>();
		return Build.Add<Bullet>(go, "BulletColor", Color.white, "BulletType", type, "isHitBased", true);
	}

	/// <summary>
	/// The homing missile: its Bullet only marks it as a hit for EnemyCollisionScript and is off, so
	/// that the missile's own steering sets its heading. The steering starts when the turret enables it.
	/// </summary>
	static HunterMissileMovementScript HunterMissilePrefab()
	{
		GameObject go = Host.Prefab("HunterMissile");
		Build.Box(go, 30, 12);
		go.AddComponent<Rigidbody>();
		go.AddComponent<tk2dSprite>();
		go.AddComponent<Bullet>().enabled = false;
		GameObject signal = Build.Obj("SignalAnimator", go);
		HunterMissileMovementScript missile = Build.Add<HunterMissileMovementScript>(go,
			"SignalAnimator", signal.AddComponent<tk2dSpriteAnimator>());
		missile.enabled = false;
		return missile;
	}

	static AirstrikeMissileScript AirstrikeMissilePrefab()
	{
		GameObject go = Host.Prefab("AirstrikeMissile");
		Build.Box(go, 80, 80);
		go.AddComponent<Rigidbody>();
		go.AddComponent<tk2dSprite>();
		go.AddComponent<Bullet>();
		return go.AddComponent<AirstrikeMissileScript>();
	}

	// ---- Enemies: EnemySpawnerScriptCSS on "EnemySpawner", its children the spawn points in EnemyType order ----

	// Spawn weights by EnemyType (design choice); a type counts only from its unlockLevel on.
	static readonly float[] EnemyWeights = new float[] { 40, 30, 20, 20, 20, 15, 10, 15, 10 };

	// Spawn points by EnemyType, just off the right edge (the spawner adds a random offset for most types).
	static readonly Vector2[] SpawnPoints = new Vector2[]
	{
		new Vector2(820, 50), new Vector2(820, 60), new Vector2(820, 180), new Vector2(820, 220), new Vector2(820, 80),
		new Vector2(820, 60), new Vector2(820, 340), new Vector2(820, 60), new Vector2(820, 60),
	};

	static void Spawner(int episode, int level)
	{
		BikeScript bike = Bike();
		CarScript car = Car();
		HangGlider glider = Glider();
		HelicopterScript helicopter = Helicopter();
		TankScript tank = Tank();
		Tank2Script tank2 = Tank2();
		ChinookScript chinook = Chinook();
		TrainHooperLauncherScript launcher = Launcher();
		CannonBallLauncherScript cannon = Cannon();

		int[] unlock = new int[]
		{
			bike.unlockLevel, car.unlockLevel, glider.unlockLevel, helicopter.unlockLevel, tank.unlockLevel,
			tank2.unlockLevel, chinook.unlockLevel, launcher.unlockLevel, cannon.unlockLevel,
		};
		float[] weights = new float[EnemyWeights.Length];
		for (int i = 0; i < weights.Length; i++)
		{
			weights[i] = unlock[i] <= level ? EnemyWeights[i] : 0;
		}
		// BikeScript's health table covers levels up to 9 only.
		if (level > 9)
		{
			weights[(int)Constant.EnemyType.BIKER] = 0;
		}

		GameObject spawner = Build.Obj("EnemySpawner");
		for (int i = 0; i < SpawnPoints.Length; i++)
		{
			Build.Obj("SpawnPoint" + (Constant.EnemyType)i, spawner, SpawnPoints[i].x, SpawnPoints[i].y);
		}
		// Level 1 of episode 1 has three enemies; every level and episode adds more and spawns faster.
		Build.Add<EnemySpawnerScriptCSS>(spawner, "bikeEnemy", bike, "carEnemy", car, "hangGliderEnemy", glider,
			"helicopterEnemy", helicopter, "tank1", tank, "tank2", tank2, "chinookEnemy", chinook,
			"trainHooperLauncherEnemy", launcher, "cannonBallEnemy", cannon,
			"totalEnemyInLevel", (float)(2 + level + 2 * (episode - 1)), "EnemyProbabilityInLevel", weights,
			"spawnDelta", Mathf.Max(1f, 3f - 0.05f * (level - 1) - 0.2f * (episode - 1)));
	}

	/// <summary>An enemy prefab: tag "enemy", EnemyBO with its type, a trigger box, sprite, sound and its script.</summary>
	static T Enemy<T>(string name, Constant.EnemyType type, float w, float h) where T : EnemyCollisionScript
	{
		GameObject go = Host.Prefab(name);
		go.tag = "enemy";
		Build.Add<EnemyBO>(go, "type", type);
		Build.Box(go, w, h, true);
		go.AddComponent<tk2dSprite>();
		go.AddComponent<AudioSource>();
		return go.AddComponent<T>();
	}

	/// <summary>The hidden "Blast" animation played when the enemy dies.</summary>
	static void Blast(EnemyCollisionScript enemy)
	{
		GameObject blast = Build.Obj("BlastAnim", enemy.gameObject);
		enemy.BlastAnim = blast.AddComponent<tk2dSpriteAnimator>();
		Build.Clip(enemy.BlastAnim, "Blast", 8, 15);
		blast.SetActive(false);
	}

	/// <summary>A hidden part with a small box: a projectile or a soldier that boards the train.</summary>
	static GameObject Part(string name, GameObject parent, float x, float y, float w = 20, float h = 20)
	{
		GameObject part = Build.Obj(name, parent, x, y);
		Build.Box(part, w, h, true);
		part.AddComponent<tk2dSprite>();
		part.SetActive(false);
		return part;
	}

	/// <summary>Movement by MoveAnimationHandler: in by moveX screen widths, then back and forth.</summary>
	static void Mover(GameObject go, float moveX, float totalTime)
	{
		Build.Add<MoveAnimationHandler>(go, "animType", MoveAnimationHandler.AnimationType.MoveBy,
			"considerX", MoveAnimationHandler.ConsiderX.Yes, "movVector", new Vector3(moveX, 0, 0), "totalTime", totalTime,
			"gameObjsToMov", new GameObject[0], "easeType", iTween.EaseType.linear);
	}

	/// <summary>Movement by CarMoveAnimationHandler, started by setEnemyStats: in by moveX screen widths, then stay, sway and fire.</summary>
	static void CarMover(GameObject go, float moveX, float totalTime)
	{
		Build.Add<CarMoveAnimationHandler>(go, "animType", CarMoveAnimationHandler.AnimationType.MoveBy,
			"considerX", CarMoveAnimationHandler.ConsiderX.Yes, "movVector", new Vector3(moveX, 0, 0), "totalTime", totalTime,
			"gameObjsToMov", new GameObject[0], "easeType", iTween.EaseType.linear,
			"playType", CarMoveAnimationHandler.PlayType.Custom);
	}

	/// <summary>Firing by CarMoveAnimationHandler for the units that MoveAnimationHandler moves (setEnemyStats starts that
	/// one): it starts itself, moves nothing on the way in, then sways and fires its projectile at the train.</summary>
	static void Firer(GameObject go, float totalTime)
	{
		Build.Add<CarMoveAnimationHandler>(go, "animType", CarMoveAnimationHandler.AnimationType.None,
			"considerX", CarMoveAnimationHandler.ConsiderX.Yes, "totalTime", totalTime,
			"gameObjsToMov", new GameObject[0], "easeType", iTween.EaseType.linear,
			"playType", CarMoveAnimationHandler.PlayType.OnStart);
	}

	/// <summary>Rides at the train; its soldier ("enemytostick") jumps on and is shot off (BikerKillerScript).</summary>
	static BikeScript Bike()
	{
		BikeScript bike = Enemy<BikeScript>("Bike", Constant.EnemyType.BIKER, 80, 60);
		GameObject go = bike.gameObject;
		GameObject driver = Build.Obj("driver", go, 0, 20);
		Build.Add<tk2dSprite>(Build.Obj("head", driver, 0, 15));
		GameObject blast = Build.Obj("blast", go);
		Build.Clip(blast.AddComponent<tk2dSpriteAnimator>(), "Blast", 8, 15);
		blast.SetActive(false);
		Part("enemytostick", go, 0, 20, 30, 40).AddComponent<BikerKillerScript>();
		bike.driver = driver;
		bike.blast = blast;
		Mover(go, -0.6f, 8);
		return bike;
	}

	/// <summary>Drives in part way and fires "xfire" shots (reset to "yfire") at the train.</summary>
	static CarScript Car()
	{
		CarScript car = Enemy<CarScript>("Car", Constant.EnemyType.CAR, 110, 60);
		Blast(car);
		Part("xfire", car.gameObject, -60, 5);
		Build.Obj("yfire", car.gameObject, -60, 5);
		CarMover(car.gameObject, -0.45f, 8);
		return car;
	}

	/// <summary>Glides down-left across the train; on it, its soldier boards (HangGliderCollisionScript).</summary>
	static HangGlider Glider()
	{
		HangGlider glider = Enemy<HangGlider>("HangGlinder", Constant.EnemyType.HANGGLINDER, 100, 60);
		GameObject go = glider.gameObject;
		Blast(glider);
		GameObject wing = Build.Obj("wing", go, 0, 20);
		wing.AddComponent<tk2dSprite>();
		wing.AddComponent<RotationKillAnim>().enabled = false;
		GameObject body = Build.Obj("body", go, 0, -10);
		Build.Add<tk2dSprite>(Build.Obj("head", body, 0, 10));
		Part("enemytostick", go, 0, -10, 30, 40).AddComponent<HangGliderCollisionScript>();
		return glider;
	}

	/// <summary>Flies in and drops "bomb" (reset to "bomb2") at the train; spins down when shot.</summary>
	static HelicopterScript Helicopter()
	{
		HelicopterScript helicopter = Enemy<HelicopterScript>("Helicopter", Constant.EnemyType.HELICOPTER, 120, 60);
		GameObject go = helicopter.gameObject;
		Blast(helicopter);
		go.AddComponent<RotationKillAnim>().enabled = false;
		Build.Add<tk2dSprite>(Build.Obj("frontWing", go, 30, 30));
		Part("bomb", go, -30, -60).AddComponent<AudioSource>();
		Build.Obj("bomb2", go, -30, -60);
		CarMover(go, -0.4f, 8);
		return helicopter;
	}

	/// <summary>Rolls in and fires "xfire" shells (reset to "yfire") with a recoil of its "head".</summary>
	static TankScript Tank()
	{
		TankScript tank = Enemy<TankScript>("Tank", Constant.EnemyType.TANK01, 120, 70);
		Blast(tank);
		Build.Add<tk2dSprite>(Build.Obj("head", tank.gameObject, 0, 30));
		Part("xfire", tank.gameObject, -70, 30);
		Build.Obj("yfire", tank.gameObject, -70, 30);
		CarMover(tank.gameObject, -0.4f, 10);
		return tank;
	}

	static Tank2Script Tank2()
	{
		Tank2Script tank = Enemy<Tank2Script>("Tank2", Constant.EnemyType.TANK02, 120, 70);
		Blast(tank);
		Part("tank_hopper", tank.gameObject, -70, 30);
		Build.Obj("tank_hopper_pos", tank.gameObject, -70, 30);
		Mover(tank.gameObject, -0.3f, 10);
		Firer(tank.gameObject, 10);
		return tank;
	}

	static ChinookScript Chinook()
	{
		ChinookScript chinook = Enemy<ChinookScript>("Chinook", Constant.EnemyType.CHINOOK, 160, 70);
		Blast(chinook);
		chinook.gameObject.AddComponent<RotationKillAnim>().enabled = false;
		Mover(chinook.gameObject, -0.3f, 10);
		return chinook;
	}

	/// <summary>Launches its soldier ("enemytostick", reset to child 5) at the train.</summary>
	static TrainHooperLauncherScript Launcher()
	{
		TrainHooperLauncherScript launcher = Enemy<TrainHooperLauncherScript>("TrainHooperLauncher", Constant.EnemyType.TRAINHOPPERLAUNCHER, 120, 70);
		GameObject go = launcher.gameObject;
		Blast(launcher);
		Part("enemytostick", go, -40, 40, 30, 40).AddComponent<BikerKillerScript>();
		// Children 2-4 are parts of the body; the launch point has to be child 5.
		Build.Obj("cabin", go, 30, 20);
		Build.Obj("wheelFront", go, -40, -30);
		Build.Obj("wheelBack", go, 40, -30);
		Build.Obj("launchPos", go, -40, 40);
		CarMover(go, -0.4f, 10);
		return launcher;
	}

	static CannonBallLauncherScript Cannon()
	{
		CannonBallLauncherScript cannon = Enemy<CannonBallLauncherScript>("CannonBallLauncher", Constant.EnemyType.CANNONBALLLAUNCHER, 120, 70);
		Blast(cannon);
		Part("hopper", cannon.gameObject, -70, 30);
		Build.Obj("tank_hopper", cannon.gameObject, -70, 30);
		Mover(cannon.gameObject, -0.3f, 10);
		Firer(cannon.gameObject, 10);
		return cannon;
	}
}
