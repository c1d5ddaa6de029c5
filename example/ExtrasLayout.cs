using UnityEngine;

/// <summary>
/// What a level scene holds besides the core play of LevelLayout.cs: ambient motion in every level; from level 2
/// of each episode on, the level hazards and, switched off, the other controls and the older spawner.
/// The enemies keep below y 380 and right of x 260 (LevelLayout), so the hazards lie where they are not: a row
/// along the top (y 390-414, under the HUD buttons) and, left of the turret, the door button, the doors and the
/// lever. From the turret (190,190) each target is in a clear straight line (only the shot at "PropRight" meets the
/// wooden box first); a press on a hazard aims the turret at it, except on the door button (tag Button: a press
/// there does not aim), which is aimed at through the point (115,245). Shots bounce off the door button and the
/// lever back to the right and up: from the button one crosses the row among the props and starts them all (and
/// with them, about 20 s later, the barrel); from the lever they glance off the reflecting wall and leave at the top.
/// </summary>
public static partial class Layouts
{
	const float HazardRowY = 402;

	static void AddLevelExtras(int episode, int level, GameObject gameRoot)
	{
		Ambient(gameRoot);
		// Level 1 of each episode (where the core play is tried) keeps the line of fire clear.
		if (level == 1)
		{
			return;
		}
		GameObject hazards = Build.Obj("LevelHazards", gameRoot);
		HazardRow(hazards);
		DoorsAndLever(hazards);
		OtherControls(gameRoot);
	}

	// ---- Job 15: the level hazards (names, tags and parts as Bullet, GameplayScript and their scripts use them) ----

	/// <summary>
	/// The top row, left to right: the barrel, the props that drift left (a shot prop starts every prop: the wooden
	/// piece then drifts into the barrel, about 20 s later, and sets it off), the walls and glass, and a prop that
	/// drifts right. Drifting props move away from everything else in the row.
	/// </summary>
	static void HazardRow(GameObject hazards)
	{
		Barrel(hazards, 60, HazardRowY);

		GameObject piece = Build.Obj("WoodenPiece", hazards, 140, HazardRowY, 0, "WoodenMovePieces");
		Build.Box(piece, 30, 30);
		piece.AddComponent<tk2dSprite>();
		piece.AddComponent<AudioSource>();
		piece.AddComponent<PropObjectRotation>();

		Prop<PropObjectRotation>("PropLeft", hazards, 200, HazardRowY);
		// The bobbing props move in local y between 0 and 30 above their start: their parent sets where 0 is.
		GameObject bobLeft = Build.Obj("PropBobRoot", hazards, 0, 386);
		Prop<PropObjectRotationVerticallyRightToLeft>("PropBob", bobLeft, 260, 8);
		Prop<ObjectPositionScript>("PropPosition", bobLeft, 320, 8);

		// Spaced so that a shot at one piece, coming up at a slant, meets no other on its way.
		Wall("ConcreteWall", hazards, 390, "ConcreteWall", 30);
		Wall("ReflectingWall", hazards, 460, "ReflectingWall", 30).AddComponent<AudioSource>();
		// A reflecting wall that keeps its own sprite (GameplayScript.changeGraphics).
		Wall("StreetLight", hazards, 530, "ReflectingWall", 20).AddComponent<AudioSource>();

		// The mirror shatters on whatever enters it (MirrorScript.OnTriggerEnter), so it is a trigger and the shot
		// goes on; the wooden box stops the shot (Bullet.glassWall) and breaks.
		GameObject mirror = Wall("Mirror", hazards, 600, "GlassWall", 30);
		mirror.collider.isTrigger = true;
		mirror.AddComponent<AudioSource>();
		mirror.AddComponent<MirrorScript>();
		GameObject box = Wall("WoodenBox", hazards, 685, "GlassWall", 30);
		box.AddComponent<AudioSource>();
		box.AddComponent<WoodenBoxScript>();

		Prop<PropObjectRotationLeftToRight>("PropRight", hazards, 760, HazardRowY);
		GameObject bobRight = Build.Obj("PropBobRightRoot", hazards, 0, 386);
		Prop<PropObjectRotationVertically>("PropBobRight", bobRight, 785, 8);
	}

	/// <summary>A wall piece of the top row: tagged box with a sprite.</summary>
	static GameObject Wall(string name, GameObject parent, float x, string tag, float w)
	{
		GameObject go = Build.Obj(name, parent, x, HazardRowY, 0, tag);
		Build.Box(go, w, 24);
		go.AddComponent<tk2dSprite>();
		return go;
	}

	/// <summary>A prop that a hit sets going (with every other prop).</summary>
	static void Prop<T>(string name, GameObject parent, float x, float y) where T : Component
	{
		GameObject go = Build.Obj(name, parent, x, y);
		Build.Box(go, 20, 20);
		go.AddComponent<tk2dSprite>();
		go.AddComponent<T>();
	}

	/// <summary>A barrel with its hidden blast; the blast's clip ends on a frame marked "AnimationEnded", which hides it.</summary>
	static void Barrel(GameObject parent, float x, float y)
	{
		GameObject barrel = Build.Obj("Barrel", parent, x, y, 0, "Barrel");
		Build.Box(barrel, 30, 24);
		barrel.AddComponent<tk2dSprite>();
		barrel.AddComponent<AudioSource>();
		GameObject blast = Build.Obj("BarrelBlast", barrel, 0, 0, -1);
		tk2dSpriteAnimator anim = blast.AddComponent<tk2dSpriteAnimator>();
		tk2dSpriteAnimationFrame[] frames = Build.Clip(anim, "Blast", 6, 15);
		frames[2].eventInfo = "DisbleRenderOfParent";
		frames[5].eventInfo = "AnimationEnded";
		blast.SetActive(false);
		Build.Add<BarrelScript>(barrel, "BlastAnim", anim);
	}

	/// <summary>
	/// Left of the turret: the door button, whose hit toggles both doors (they slide 15 apart and back), and the
	/// lever, whose hit lifts the platform 67 up and back down (LevelObjectRotation; the platform has no
	/// box, so it blocks nothing on its way).
	/// </summary>
	static void DoorsAndLever(GameObject hazards)
	{
		DoorScript left = Door(hazards, "door_left", 20, Constant.DoorMovement.Left);
		DoorScript right = Door(hazards, "door_right", 50, Constant.DoorMovement.Right);
		GameObject button = Build.Obj("DoorButton", hazards, 40, 300, 0, "Button");
		Build.Box(button, 30, 30);
		button.AddComponent<tk2dSprite>();
		Build.Add<DoorButtonScript>(button, "Door1", left, "Door2", right);

		GameObject lever = Build.Obj("Lever", hazards, 50, 240);
		Build.Box(lever, 30, 30);
		lever.AddComponent<tk2dSprite>();
		lever.AddComponent<OnCollisionWithLever>();
		GameObject platform = Build.Obj("LiftPlatform", hazards, 190, 300);
		platform.AddComponent<tk2dSprite>();
		platform.AddComponent<LevelObjectRotation>();
	}

	static DoorScript Door(GameObject parent, string name, float x, Constant.DoorMovement side)
	{
		GameObject door = Build.Obj(name, parent, x, 350, 0, "ButtonWallDoor");
		Build.Box(door, 20, 40);
		door.AddComponent<tk2dSprite>();
		return Build.Add<DoorScript>(door, "DoorMovement", side, "DOOR_OPEN_CLOSE_DISTANCE", 15f);
	}

	// ---- Job 17: other controls and the older spawner ----

	/// <summary>
	/// Not part of a level's play, so each is built switched off (from level 2 on) and starts only when the example's
	/// `on OBJECT` switches it on: "HeroTankControls", the single-press gun ("HeroTank"
	/// at (100,250), HeroTankScript) and its fire button ("FireButton" at (770,25), in front of the enemies);
	/// "WaterHose", the drag with water spray, at (120,220); "OldEnemySpawner", the older spawner (its units have no
	/// box and no enemy tag, so they neither count nor hurt); "SceneSwitcher", which on start loads this level again.
	/// </summary>
	static void OtherControls(GameObject gameRoot)
	{
		GameObject controls = Build.Obj("HeroTankControls", gameRoot);
		GameObject tank = Build.Obj("HeroTank", controls, 100, 250, -6);
		Build.Obj("muzzle", tank, 40, 0);
		Build.Add<HeroTankScript>(tank, "cam", GameObject.Find("tk2dCamera"), "BulletPrefab", BulletPrefab("TankBullet", Constant.BulletType.MORTAR), "BULLETSPEED", 800f,
			"textStyle", new GUIStyle());
		GameObject fire = Build.Obj("FireButton", controls, 770, 25, -90, "FireButton");
		Build.Box(fire, 40, 30, true);
		controls.SetActive(false);

		GameObject water = Host.Prefab("Water");
		water.AddComponent<tk2dSprite>();
		water.AddComponent<WaterMovementEffect>();
		GameObject hose = Build.Obj("WaterHose", gameRoot, 120, 220, -6);
		Build.Box(hose, 40, 40);
		hose.AddComponent<tk2dSprite>();
		Build.Add<TouchDragZoonHandlers>(hose, "water", water);
		hose.SetActive(false);

		OldEnemySpawner(gameRoot);

		GameObject switcher = Build.Obj("SceneSwitcher", gameRoot);
		switcher.AddComponent<SceneSwitcher>();
		switcher.SetActive(false);
	}

	/// <summary>EnemySpawnerScript: bikes, cars and gliders from 100 points just off the right edge on the ground.</summary>
	static void OldEnemySpawner(GameObject gameRoot)
	{
		GameObject bike = Host.Prefab("OldBike");
		Build.Add<EnemyBO>(bike, "type", Constant.EnemyType.BIKER);
		bike.AddComponent<tk2dSprite>();
		Build.Add<MoveAnimationHandler>(bike, "animType", MoveAnimationHandler.AnimationType.MoveBy,
			"considerX", MoveAnimationHandler.ConsiderX.Yes, "movVector", new Vector3(-0.3f, 0, 0), "totalTime", 8f,
			"gameObjsToMov", new GameObject[0], "easeType", iTween.EaseType.linear);

		// Cars and gliders: EnemyBO and CarMoveAnimationHandler, started by the spawner; a car fires "xfire" (reset to "yfire").
		GameObject car = Host.Prefab("OldCar");
		Build.Add<EnemyBO>(car, "type", Constant.EnemyType.CAR);
		car.AddComponent<tk2dSprite>();
		Part("xfire", car, -60, 5);
		Build.Obj("yfire", car, -60, 5);
		Build.Add<CarMoveAnimationHandler>(car, "animType", CarMoveAnimationHandler.AnimationType.MoveBy,
			"considerX", CarMoveAnimationHandler.ConsiderX.Yes, "movVector", new Vector3(-0.45f, 0, 0), "totalTime", 8f,
			"gameObjsToMov", new GameObject[0], "easeType", iTween.EaseType.linear,
			"playType", CarMoveAnimationHandler.PlayType.Custom);

		GameObject glider = Host.Prefab("OldGlider");
		Build.Add<EnemyBO>(glider, "type", Constant.EnemyType.HANGGLINDER);
		glider.AddComponent<tk2dSprite>();
		Build.Add<CarMoveAnimationHandler>(glider, "animType", CarMoveAnimationHandler.AnimationType.MoveBy,
			"considerX", CarMoveAnimationHandler.ConsiderX.Yes, "movVector", new Vector3(-0.6f, 0, 0), "totalTime", 8f,
			"gameObjsToMov", new GameObject[0], "easeType", iTween.EaseType.linear,
			"playType", CarMoveAnimationHandler.PlayType.Custom);

		int[] xs = new int[100];
		int[] ys = new int[100];
		for (int i = 0; i < xs.Length; i++)
		{
			xs[i] = 820 + i;
			ys[i] = 40 + i;
		}
		GameObject spawner = Build.Obj("OldEnemySpawner", gameRoot, 0, 0, -3);
		// Seven of each a level: room for the last level of the last episode.
		Build.Add<EnemySpawnerScript>(spawner, "enemyBike", bike, "enemyCar", car, "enemyGlider", glider,
			"enemyTotalAmount", 7 * Constant.TOTAL_EPISODE * Constant.LEVELS_PER_EPISODE, "positionArray", xs, "positionYArray", ys);
		spawner.SetActive(false);
	}

	// ---- Job 18: ambient motion and counters, in every level; none has a box, so none is in the way ----

	static void Ambient(GameObject gameRoot)
	{
		GameObject ambient = Build.Obj("Ambient", gameRoot, 0, 0, 30);
		GameObject clouds = Build.Obj("Clouds", ambient, 400, 300);
		clouds.AddComponent<Renderer>();
		Build.Add<ParallaxHandler>(clouds, "SPEED", 0.05f);

		Build.Add<FPSScript>(Build.Obj("FPSCounter", ambient), "textStyle", new GUIStyle());

		GameObject anchor = Build.Obj("ChainAnchor", ambient, 600, 470);
		Build.Obj("ChainWithBall", anchor, 0, -30).AddComponent<ChainWithBallRotation>();
		Build.Obj("RockingFlag", ambient, 720, 300).AddComponent<ChinookObjectRotation>();
		Build.Obj("SwayingSign", ambient, 300, 470).AddComponent<MainSceenObjectRotation>();

		GameObject beacon = Build.Obj("Beacon", ambient, 330, 160);
		beacon.AddComponent<tk2dSprite>();
		beacon.AddComponent<ScaleUpDownAnimation>();
		GameObject glow = Build.Obj("Glow", ambient, 30, 160);
		glow.AddComponent<tk2dSprite>();
		glow.AddComponent<AlphaAnimatorScript>();

		// Movement writes two log lines every frame, so it is built switched off; `on Balloon` switches it on.
		GameObject balloon = Build.Obj("Balloon", ambient, 760, 200);
		balloon.AddComponent<Movement>();
		balloon.SetActive(false);
	}
}
