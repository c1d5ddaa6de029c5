using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Level play (jobs 6-11 and 15-18), started as the program starts it: a level scene of the example's layouts,
/// presses at what the player would press, the HUD's and panels' buttons, frames stepped and the store's callbacks.
/// </summary>
public class LevelTests
{
	const float Frame = 1f / 30f;

	[Fact]
	public void AimedTurretKillsTheEnemiesForCoinsAndScoreAndCompletesTheLevel()
	{
		Play.Level(1, 1);
		GameObject top = GameObject.Find("topCenter");
		RunUntil(() => Target() != null, 6);
		GameObject car = Target();
		Assert.Equal("Car(Clone)", car.name);
		Assert.Equal(0f, top.transform.localEulerAngles.z);

		AimAt(car);
		Vector3 to = car.transform.position - top.transform.position;
		Assert.InRange(Mathf.DeltaAngle(top.transform.localEulerAngles.z, Mathf.Atan2(to.y, to.x) * Mathf.Rad2Deg), -2f, 2f);

		Hunt(() => Constant.totalEnemyCount == 0, 20);
		Assert.Equal(3, Constant.carCount + Constant.bikeCount);
		int coins = 2000 + 500 * Constant.carCount + 350 * Constant.bikeCount;
		Assert.Equal(coins.ToString(), Play.Text("coins"));
		Assert.Equal(coins, PreferenceManager.GetGameCoins());
		Assert.Equal("2250", Play.Text("txtScore"));
		Assert.Null(GameObject.Find("LevelCompletePanel"));
		Host.Run(2.1f);
		Assert.NotNull(GameObject.Find("LevelCompletePanel"));
	}

	[Fact]
	public void BoughtRateOfFireShootsMoreInTheSameTime()
	{
		Play.Level(1, 1);
		Host.Run(8f);
		int slow = 100 - Bullets();

		Play.Start();
		PreferenceManager.addGameCoins(10000);
		Application.LoadLevel("UpgradeScene");
		Host.Step();
		Host.Step();
		Play.Tap("UpgradeMenu", "RateOfFireButtonAction");
		Assert.Equal("2", Play.Text("RateOfFireLevel"));
		Play.Tap("UpgradeMenu", "nextbuttonPressed");
		Assert.Equal("ep1lvl1", Application.loadedLevelName);
		Host.Run(8f - Frame);
		Assert.True(100 - Bullets() > slow, (100 - Bullets()) + " shots at level 2, " + slow + " at level 1");
	}

	[Fact]
	public void BoardedSoldiersWearTheTrainDownToTheFailPanelWhoseRetryAndBackWork()
	{
		Play.Level(1, 1);
		Assert.Equal("100", Play.Text("trainHealth"));
		RunUntil(() => Play.Text("trainHealth") != "100", 25);
		Assert.InRange(int.Parse(Play.Text("trainHealth")), 1, 99);
		RunUntil(() => GameObject.Find("LevelFailPanel") != null, 15);
		Assert.Equal("0", Play.Text("trainHealth"));
		string bullets = Play.Text("txtBullets");
		Host.Run(1f);
		Assert.Equal(bullets, Play.Text("txtBullets"));
		Assert.NotNull(GameObject.Find("LevelFailPanel"));
		Assert.Null(GameObject.Find("btnPause"));

		Play.Tap("LevelFailPanel", "onRetryPressed");
		Assert.Equal("ep1lvl1", Application.loadedLevelName);
		Assert.Equal("100", Play.Text("trainHealth"));
		Assert.Null(GameObject.Find("LevelFailPanel"));
		Assert.NotNull(GameObject.Find("btnPause"));

		Hud().showLevelFailPanel();
		Play.Tap("LevelFailPanel", "onBackPressed");
		Assert.NotNull(GameObject.Find("MainMenu"));
	}

	[Fact]
	public void ShotsCountDownTheBulletsAndAnEmptyGunBlinksTheRefillPromptAndShootsNothingUntilARefill()
	{
		// Bought upgrades: the fastest fire empties the gun in 10 s, and a stronger train outlasts the boarders meanwhile.
		Play.Start();
		PreferenceManager.setRateOfFire(Level(PreferenceManager.getRateOfFire(), 11));
		PreferenceManager.setTrainHealthUpgrade(Level(PreferenceManager.getTrainHealthUpgrade(), 6));
		Enter(1, 1);
		Assert.Equal("200", Play.Text("trainHealth"));
		Assert.Equal("x99", Play.Text("txtBullets"));
		Host.Run(0.1f);
		Assert.Equal("x98", Play.Text("txtBullets"));
		RunUntil(() => GameObject.Find("bulletsRefillButton") != null, 11);
		Assert.Equal("x0", Play.Text("txtBullets"));
		Assert.True(GameObject.Find("bulletsRefillButton").GetComponent<ScaleUpDownAnimationDone>().enabled);

		GameObject text = Find("TextSprite");
		Assert.True(text.activeSelf);
		// Dry, no gun fires: over five fire ticks the shots in flight only leave.
		int flying = GameObject.FindGameObjectsWithTag("Bullet").Length;
		for (float t = 0; t < 0.5f; t += Frame)
		{
			Host.Step();
			int now = GameObject.FindGameObjectsWithTag("Bullet").Length;
			Assert.InRange(now, 0, flying);
			flying = now;
		}

		Play.Tap("HUD", "onRefillBullets");
		Assert.Equal("x0", Play.Text("txtBullets"));
		// The store's callback (Play.StorePaid without its frame, to read the text before the next shot).
		GameObject.Find("StoreKitManager").SendMessage("productsPurchaseSuccessEvent", "costd.bulletrefill");
		Assert.Equal("x 5", Play.Text("txtBullets"));
		Assert.Null(GameObject.Find("bulletsRefillButton"));
		// The "out of bullets" text, shown when the gun ran dry, blinks (hides or shows) to its tenth toggle, 0.25 s apart:
		// one came with the dry shot and two in the half second above, so 7 more.
		List<float> blinks = Toggles(text, 3f);
		Assert.Equal(7, blinks.Count);
		for (int i = 1; i < blinks.Count; i++)
		{
			Assert.InRange(blinks[i] - blinks[i - 1], 0.25f - Frame, 0.25f + Frame);
		}
		Assert.False(text.activeSelf);
		Assert.NotEqual("x 5", Play.Text("txtBullets"));
	}

	[Fact]
	public void EachHitTakesTheBulletDamageAndOnlyTheKillCountsPaysAndScores()
	{
		Play.Start();
		PreferenceManager.setBulletDamage(Level(PreferenceManager.getBulletDamage(), 3));
		Enter(1, 1);
		RunUntil(() => Target() != null, 6);
		GameObject car = Target();
		EnemyBO bo = car.GetComponent<EnemyBO>();
		List<int> health = new List<int> { bo.getEnemyCurrentHealth() };
		for (int f = 0; f < 300 && car.collider.enabled; f++)
		{
			if (f % 4 == 0) Host.Press(car.transform.position.x, car.transform.position.y);
			if (f % 4 == 2) Host.Release();
			Host.Step();
			if (bo.getEnemyCurrentHealth() != health[health.Count - 1])
			{
				health.Add(bo.getEnemyCurrentHealth());
			}
			if (bo.getEnemyCurrentHealth() > 0)
			{
				Assert.Equal(3, Constant.totalEnemyCount);
				Assert.Equal("0", Play.Text("txtScore"));
			}
		}
		// 50 a hit at damage level 3; the turret's gun and its side gun top1 fire together, so two hits land in one
		// frame; the killing hit switches the collider off, so its twin passes.
		Assert.Equal(new[] { 130, 30, -20 }, health);
		Assert.False(car.collider.enabled);
		Assert.Equal(2, Constant.totalEnemyCount);
		Assert.Equal(1, Constant.carCount);
		Assert.Equal("750", Play.Text("txtScore"));
		Assert.Equal(750, Constant.GameplayData.Score);
		Assert.Equal("2500", Play.Text("coins"));
		Host.Run(3f);
		Assert.Equal(-20, bo.getEnemyCurrentHealth());
		Assert.Null(GameObject.Find("LevelCompletePanel"));
	}

	[Fact]
	public void TheTrainLosesFiveToAShellFifteenToABombAndTwoEveryFifthOfASecondToABoarder()
	{
		Play.Level(1, 1);
		RunUntil(() => Target() != null, 6);
		Arrive(Target(), "xfire");
		Assert.Equal("95", Play.Text("trainHealth"));

		// The turret's own shots pass through the train.
		Press(250, 60);
		Host.Run(1f);
		Assert.Equal("95", Play.Text("trainHealth"));

		RunUntil(() => Find("Bike(Clone)") != null, 6);
		Arrive(Find("Bike(Clone)"), "enemytostick");
		Assert.Equal(4, Constant.totalEnemyCount);
		List<string> health = new List<string> { Play.Text("trainHealth") };
		for (float t = 0; t < 0.9f; t += Frame)
		{
			Host.Step();
			if (Play.Text("trainHealth") != health[health.Count - 1]) health.Add(Play.Text("trainHealth"));
		}
		Assert.Equal(new[] { "93", "91", "89", "87", "85" }, health);

		Play.Level(1, 10);
		RunUntil(() => Target() != null, 6);
		Assert.Equal("Helicopter(Clone)", Target().name);
		Arrive(Target(), "bomb");
		Assert.Equal("85", Play.Text("trainHealth"));

		// A bike boards, then a frame later one whose soldier is already off reaches the train: the blast stays with the
		// boarder, whose driver is put back in place when it leaves.
		Play.Level(1, 1);
		GameObject[] bikes = null;
		RunUntil(() => (bikes = Array.FindAll(GameObject.FindGameObjectsWithTag("enemy"), g => g.name == "Bike(Clone)")).Length == 2, 12);
		Arrive(bikes[0], "enemytostick");
		bikes[1].transform.position = GameObject.Find("train").transform.position;
		Host.Step();
		bikes[0].transform.position = bikes[1].transform.position;
		Host.Run(0.6f);
		Assert.True(bikes[0].GetComponent<BikeScript>().driver.activeSelf);
		Host.Run(0.6f);
		Assert.False(bikes[1].activeSelf);
		Assert.Equal(new Vector3(0, 20, 0), bikes[1].GetComponent<BikeScript>().driver.transform.localPosition);
	}

	[Fact]
	public void HunterMissileHomesOnAnEnemyAndWithNoneLeftTheBuyDialogGoesToTheStoreAndBackToTheSameScore()
	{
		Play.Level(1, 1);
		RunUntil(() => Target() != null, 6);
		GameObject car = Target();
		EnemyBO bo = car.GetComponent<EnemyBO>();
		Assert.Equal("3", Play.Text("HunterCount"));
		Play.Tap("HUD", "onHunterPressed");
		Assert.Equal("2", Play.Text("HunterCount"));
		// A second press before the launcher is back (2 s) is ignored.
		Play.Tap("HUD", "onHunterPressed");
		Assert.Equal("2", Play.Text("HunterCount"));
		Assert.NotNull(GameObject.Find("HunterMissile(Clone)"));
		RunUntil(() => bo.getEnemyCurrentHealth() < 130, 5);
		Assert.Equal(130 - Constant.bulletDamage(), bo.getEnemyCurrentHealth());
		Assert.Null(GameObject.Find("HunterMissile(Clone)"));

		Hunt(() => !car.collider.enabled, 5);
		Host.Run(1f);
		Play.Tap("HUD", "onHunterPressed");
		Host.Run(2f);
		Play.Tap("HUD", "onHunterPressed");
		Assert.Equal("0", Play.Text("HunterCount"));
		Host.Run(2f);
		string score = Play.Text("txtScore");
		Assert.NotEqual("0", score);

		// None left, the launcher back: the press opens the buy dialog and fires nothing.
		Play.Tap("HUD", "onHunterPressed");
		Assert.Equal("0", Play.Text("HunterCount"));
		Assert.NotNull(GameObject.Find("BuyHommingPanel"));
		Play.Tap("BuyHommingPanel", "OnYesPressed");
		Assert.Equal("SceneStore", Application.loadedLevelName);
		Assert.Equal("Hunter Missile", Play.Text("Heading"));
		Play.Tap("Store", "OnBuyPressed");
		Assert.Equal("You have 1 missiles", Play.Text("HunterCount"));
		string bullets = "x" + Constant.GameplayData.BulletsLeft;

		Play.Tap("Store", "BackButtonPressed");
		Host.Run(0.1f);
		Assert.Equal("ep1lvl1", Application.loadedLevelName);
		Assert.Equal(score, Play.Text("txtScore"));
		Assert.Equal(bullets, Play.Text("txtBullets"));
		Assert.Equal("1", Play.Text("HunterCount"));
		Assert.False(Constant.comingFromGameplay);
	}

	[Fact]
	public void PauseFreezesThePlayUntilResumeAndBackLeavesTimeRunning()
	{
		Play.Level(1, 1);
		RunUntil(() => Target() != null, 6);
		GameObject car = Target();
		Play.Tap("HUD", "onPausePressed");
		Assert.NotNull(GameObject.Find("PausePanel"));
		Assert.Null(GameObject.Find("btnPause"));
		Vector3 at = car.transform.position;
		string bullets = Play.Text("txtBullets");
		Host.Run(2f);
		Assert.Equal(at, car.transform.position);
		Assert.Equal(bullets, Play.Text("txtBullets"));

		Play.Tap("PausePanel", "onResumePressed");
		Assert.Null(GameObject.Find("PausePanel"));
		Assert.NotNull(GameObject.Find("btnPause"));
		Host.Run(1f);
		Assert.NotEqual(at, car.transform.position);
		Assert.NotEqual(bullets, Play.Text("txtBullets"));

		Play.Tap("HUD", "onPausePressed");
		Play.Tap("PausePanel", "onBackPressed");
		Assert.Equal("LevelMenu", Application.loadedLevelName);
		Assert.False(Constant.isGamePaused);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void LevelCompleteCountsUpTheBonusesUnlocksTheNextLevelAndNextOpensIt()
	{
		Play.Level(1, 1);
		Assert.False(PreferenceManager.GetIsLevelComplete(1, 2));
		// What an earlier run saved.
		PlayerPrefs.SetInt("TOTAL_PLAYED_LEVELS", 1);
		PlayerPrefs.SetInt("TOTAL_KILLED_ENEMIES", 48);
		Hunt(() => GameObject.Find("LevelCompletePanel") != null, 25);
		Host.Run(0.4f);
		int halfway = int.Parse(Play.Text("levelBonus"));
		Assert.InRange(halfway, 1, 99);
		Assert.Null(GameObject.Find("enemyBonus"));
		Host.Run(2.5f);
		Assert.Equal("100", Play.Text("levelBonus"));
		Assert.Equal("3", Play.Text("enemyKilledText"));
		int enemyBonus = 500 * Constant.carCount + 350 * Constant.bikeCount;
		Assert.Equal(enemyBonus.ToString(), Play.Text("enemyBonus"));
		Assert.Equal((100 + enemyBonus).ToString(), Play.Text("cashGained"));
		Assert.True(PreferenceManager.GetIsLevelComplete(1, 2));
		Assert.False(PreferenceManager.GetIsLevelComplete(1, 3));
		Assert.Contains("ACHIEVEMENT_ID_PLACEHOLDER_6", AchievementController.Unlocked);
		// The totals grow once a level.
		Assert.Equal(1, Constant.leveCounter);
		Assert.Equal(2, PreferenceManager.getPlayedLevels());
		Assert.Equal(48 + Constant.totalEnemies, PreferenceManager.totalKilledEnemies());

		Play.Tap("LevelCompletePanel", "onNextPressed");
		Assert.Equal("ep1lvl2", Application.loadedLevelName);
		Assert.Equal("Level : 2", Play.Text("textLevel"));
	}

	[Fact]
	public void TheLastLevelSpawnsAllItsEnemiesAndUnlocksTheNextEpisodeExceptInTheLastEpisode()
	{
		Play.Level(1, 28);
		Play.Win();
		Assert.True(PreferenceManager.GetIsLevelComplete(1, 29));
		Assert.False(PreferenceManager.getEpisodeUnlockedStatus(2));
		Assert.DoesNotContain("ACHIEVEMENT_ID_PLACEHOLDER_1", AchievementController.Unlocked);
		Play.Tap("LevelCompletePanel", "onNextPressed");
		Assert.Equal("ep1lvl29", Application.loadedLevelName);

		EnemySpawnerScriptCSS spawner = GameObject.Find("EnemySpawner").GetComponent<EnemySpawnerScriptCSS>();
		RunUntil(() => spawner.counter == spawner.totalEnemyInLevel, 60);
		Play.Win();
		Assert.True(PreferenceManager.getEpisodeUnlockedStatus(2));
		Assert.False(PreferenceManager.getEpisodeUnlockedStatus(3));
		Assert.Contains("ACHIEVEMENT_ID_PLACEHOLDER_1", AchievementController.Unlocked);
		Play.Tap("LevelCompletePanel", "onNextPressed");
		Assert.Equal("ep2lvl1", Application.loadedLevelName);
		Assert.Equal("Episode : 2", Play.Text("textEpisode"));
		Assert.Equal("Level : 1", Play.Text("textLevel"));

		Constant.CURRENT_EPISODE = 5;
		Constant.CURRENT_LEVEL = Constant.LEVELS_PER_EPISODE;
		Play.Win();
		Assert.False(PreferenceManager.getEpisodeUnlockedStatus(6));
		Assert.False(PreferenceManager.getEpisodeUnlockedStatus(3));
		Assert.Contains("ACHIEVEMENT_ID_PLACEHOLDER_5", AchievementController.Unlocked);
		Play.Tap("LevelCompletePanel", "onNextPressed");
		Assert.Equal("ep5lvl1", Application.loadedLevelName);
	}

	[Fact]
	public void AShotAtTheDoorButtonOpensTheDoorsAndTheNextClosesThem()
	{
		Play.Level(1, 2);
		GameObject top = GameObject.Find("topCenter");
		GameObject left = Find("door_left"), right = Find("door_right");
		// A press on the door button (tagged Button) doesn't aim; it is aimed at through a point on the line to it.
		Press(40, 300);
		Assert.Equal(0f, top.transform.localEulerAngles.z);
		Press(115, 245);
		RunUntil(() => left.transform.localPosition.x < 20, 2);
		Rest();
		Host.Run(2.5f);
		Assert.Equal(5f, left.transform.localPosition.x, 2);
		Assert.Equal(65f, right.transform.localPosition.x, 2);
		// The opening ended (onDoorOpenCloseComplete), so the next hit closes them.
		Press(115, 245);
		RunUntil(() => left.transform.localPosition.x > 5, 2);
		Rest();
		Host.Run(2.5f);
		Assert.Equal(20f, left.transform.localPosition.x, 2);
		Assert.Equal(50f, right.transform.localPosition.x, 2);
	}

	[Fact]
	public void ShotHazardsBlastBreakLiftAndDriftAndAClusterShotSplitsOnLeavingAWall()
	{
		Play.Start();
		Constant.CURRENT_LEVEL = 2;
		Application.LoadLevel("ep1lvl2");
		Host.Step();
		// Props placed tilted (40 about y, 30 about z) turn on from their own angle.
		string[] props = { "PropLeft", "PropBob", "PropPosition", "PropRight", "PropBobRight" };
		foreach (string p in props) Find(p).transform.localEulerAngles = new Vector3(0, 40, 30);
		Host.Step();
		GameObject barrel = Find("Barrel"), blast = Find("BarrelBlast");
		Press(60, 402);
		RunUntil(() => !barrel.collider.enabled, 2);
		Assert.True(blast.activeSelf);
		Assert.Equal(7, barrel.GetComponent<tk2dSprite>().spriteId);
		Host.Run(0.5f);
		Assert.False(blast.activeSelf);

		GameObject mirror = Find("Mirror");
		Press(600, 402);
		RunUntil(() => mirror.GetComponent<tk2dSprite>().color.a == 0, 2);
		Host.Run(1.5f);
		Assert.True(mirror.activeSelf);
		Host.Run(0.6f);
		Assert.False(mirror.activeSelf);

		GameObject box = Find("WoodenBox");
		Press(685, 402);
		RunUntil(() => box.GetComponent<tk2dSprite>().color.a == 0, 2);
		Host.Run(1.5f);
		Assert.True(box.activeSelf);
		Host.Run(0.6f);
		Assert.False(box.activeSelf);

		GameObject platform = Find("LiftPlatform");
		Press(50, 240);
		RunUntil(() => Constant.isLeverAnimationStarted, 2);
		Host.Run(1f);
		Assert.Equal("prop_13", Find("Lever").GetComponent<tk2dSprite>().CurrentSprite.name);
		Assert.InRange(platform.transform.localPosition.y, 301f, 367f);

		Press(200, 402);
		RunUntil(() => Constant.isPropAnimationStarted, 2);
		Host.Run(1f);
		Assert.True(Find("PropLeft").transform.localPosition.x < 200f);
		Assert.True(Find("PropRight").transform.localPosition.x > 760f);
		foreach (string p in props)
		{
			Vector3 e = Find(p).transform.localEulerAngles;
			Assert.Equal(40f, e.y, 1);
			Assert.Equal(10f, Mathf.Abs(e.z - 30), 1);
		}

		// Each shot is two bullets (the turret's gun and its side gun); a cluster bullet leaving a wall adds two more.
		Play.Start();
		Constant.setWeaponBasedOnIndex((int)Constant.BulletType.CLUSTER);
		Enter(1, 2);
		Press(460, 402);
		Host.Run(0.8f);
		int bullets = GameObject.FindGameObjectsWithTag("Bullet").Length;
		Assert.True(bullets > 2 * (100 - Bullets()), bullets + " bullets from " + (100 - Bullets()) + " shots");
	}

	[Fact]
	public void AReflectingWallSendsAShotBackUntilItsLimitOfHitsThenItGoesBackToThePool()
	{
		Play.Level(1, 2);
		Press(460, 402);
		GameObject shot = null;
		RunUntil(() => (shot = Array.Find(GameObject.FindGameObjectsWithTag("Bullet"), b => b.rigidbody.velocity.y < 0)) != null, 2);
		// A mortar shot lasts 3 hits: the second sends it back again, the third recycles it.
		Rebound(shot);
		Assert.True(shot.activeSelf);
		Assert.True(shot.rigidbody.velocity.y < 0);
		Rebound(shot);
		Assert.False(shot.activeSelf);
	}

	[Fact]
	public void GrenadeArcsFromTheFirstEnemyIntoTheLaneAndABoughtAirstrikeHitsTheEnemies()
	{
		Play.Level(1, 1);
		RunUntil(() => Target() != null, 6);
		GameObject car = Target();
		GameObject gernade = Find("Gernade");
		Vector3 at = car.transform.position;
		Play.Tap("btnGernade", "onGernadePressed");
		Assert.True(gernade.activeSelf);
		Assert.Equal(at, gernade.transform.position);
		float spin = gernade.transform.localEulerAngles.z;
		Host.Run(1.5f);
		Assert.Equal(at, gernade.transform.position);
		Assert.NotEqual(spin, gernade.transform.localEulerAngles.z);
		float top = 0;
		for (float t = 0; t < 2f; t += Frame)
		{
			Host.Step();
			top = Mathf.Max(top, gernade.transform.position.y);
		}
		Assert.InRange(top, 250f, 290f);
		Assert.Equal(new Vector3(560, 90, -5), gernade.transform.position);

		// The airstrike is asked of the store in the pause panel and comes only with the store's callback: play resumes
		// and a second later it strikes, one missile for each enemy and 4 to 7 at random spots; each goes back to the pool on a hit or
		// on arrival.
		RunUntil(() => Find("Bike(Clone)") != null, 6);
		Play.Tap("HUD", "onPausePressed");
		Play.Tap("PausePanel", "onAirStrikePressed");
		Host.Run(1.5f);
		Assert.NotNull(GameObject.Find("PausePanel"));
		Assert.Equal(0, Count("AirstrikeMissile(Clone)"));
		Assert.Equal(130, car.GetComponent<EnemyBO>().getEnemyCurrentHealth());
		Play.StorePaid("costd.airstrike");
		Assert.Null(GameObject.Find("PausePanel"));
		Assert.False(Constant.isGamePaused);
		Host.Run(1f);
		Assert.InRange(Count("AirstrikeMissile(Clone)"), 2 + 4, 2 + 7);
		Host.Run(2f);
		int health = car.GetComponent<EnemyBO>().getEnemyCurrentHealth();
		Assert.InRange(health, 0, 130 - Constant.bulletDamage());
		Assert.Equal(0, (130 - health) % Constant.bulletDamage());
		Assert.Null(GameObject.Find("AirstrikeMissile(Clone)"));
	}

	[Fact]
	public void OtherControlsAndTheOldSpawnerWorkOnceSwitchedOnAndTheSceneSwitcherReloads()
	{
		Play.Level(1, 2);
		// The single-press gun: a press on its fire button fires once however long it is held; a press elsewhere aims it.
		Program.Command("on HeroTankControls");
		GameObject tank = Find("HeroTank");
		Host.Press(770, 25);
		Host.Run(0.3f);
		Host.Release();
		Host.Step();
		Assert.Equal(1, Count("TankBullet(Clone)"));
		Press(770, 25);
		Assert.Equal(2, Count("TankBullet(Clone)"));
		Press(100, 400);
		Assert.Equal(90f, tank.transform.localEulerAngles.z, 1);

		// A drag that starts on the hose moves it and sprays water (bursts of 20 from a pool of 200) while held.
		GameObject hose = Find("WaterHose");
		Program.Command("on WaterHose");
		Assert.Equal(200, Count("Water(Clone)"));
		Host.Press(120, 220);
		Host.Step();
		Host.Move(300, 300);
		Host.Run(0.3f);
		Assert.Equal(new Vector3(300, 300, -6), hose.transform.position);
		int sprayed = 0;
		foreach (GameObject g in Host.SceneObjects)
		{
			if (g.name == "Water(Clone)" && g.transform.position.x < 5000) sprayed++;
		}
		Assert.True(sprayed >= 20 && sprayed % 20 == 0, sprayed + " sprayed");
		Host.Release();
		Host.Step();
		// Released, it stays put under a drag elsewhere, its box on again to be grabbed.
		Host.Press(500, 100);
		Host.Step();
		Host.Move(520, 120);
		Host.Step();
		Host.Release();
		Host.Step();
		Assert.Equal(new Vector3(300, 300, -6), hose.transform.position);
		Assert.True(hose.collider.enabled);

		// The old spawner's units move in and get their stats, but don't count as the level's enemies.
		Program.Command("on OldEnemySpawner");
		Host.Run(1.5f);
		GameObject bike = Find("OldBike(Clone)"), car = Find("OldCar(Clone)"), glider = Find("OldGlider(Clone)");
		Assert.Equal(100, bike.GetComponent<EnemyBO>().getEnemyCurrentHealth());
		float x = bike.transform.position.x, carX = car.transform.position.x, gliderX = glider.transform.position.x;
		Host.Run(0.5f);
		Assert.True(bike.transform.position.x < x);
		Assert.True(car.transform.position.x < carX);
		Assert.True(glider.transform.position.x < gliderX);
		Assert.Equal(4, Constant.totalEnemyCount);

		Program.Command("on SceneSwitcher");
		Assert.Equal("ep1lvl2", Application.loadedLevelName);
		Assert.True(hose == null);
		Assert.False(Find("SceneSwitcher").activeSelf);
		Assert.Null(Find("OldBike(Clone)"));
	}

	[Fact]
	public void AmbientPiecesMoveWithinTheirRangesAndTheFpsCounterCounts()
	{
		Play.Level(1, 1);
		Assert.False(Find("top1").activeSelf);
		Assert.False(Find("top2").activeSelf);
		GameObject chain = Find("ChainWithBall"), anchor = Find("ChainAnchor"), flag = Find("RockingFlag"), sign = Find("SwayingSign");
		GameObject beacon = Find("Beacon");
		float small = 1, big = 1, tilt = 0, left = chain.transform.position.x, right = left;
		for (float t = 0; t < 6f; t += Frame)
		{
			Host.Step();
			small = Mathf.Min(small, beacon.transform.localScale.x);
			big = Mathf.Max(big, beacon.transform.localScale.x);
			tilt = Mathf.Max(tilt, Mathf.Abs(Mathf.DeltaAngle(0, sign.transform.localEulerAngles.z)));
			left = Mathf.Min(left, chain.transform.position.x);
			right = Mathf.Max(right, chain.transform.position.x);
			Assert.Equal(30f, Vector3.Distance(chain.transform.position, anchor.transform.position), 2);
		}
		Assert.Equal(0.8f, small, 2);
		Assert.Equal(1.1f, big, 2);
		Assert.InRange(tilt, 9.9f, 10.2f);
		Assert.InRange(Mathf.DeltaAngle(0, sign.transform.localEulerAngles.z), 5f, 9f);
		Assert.InRange(flag.transform.localEulerAngles.z, 14f, 16f);
		Assert.InRange(left, 569f, 572f);
		Assert.InRange(right, 629f, 631f);
		Assert.Equal(0.05f * Time.timeSinceLevelLoad, Find("Clouds").renderer.material.GetTextureOffset("_MainTex").x, 2);
		Assert.InRange(Find("FPSCounter").GetComponent<FPSScript>().lastFPS, 30, 31);

		GameObject balloon = Find("Balloon");
		Program.Command("on Balloon");
		float y = balloon.transform.position.y;
		Host.Run(1f);
		Assert.Equal(y + 50, balloon.transform.position.y, 1);

		// Placed tilted, the flag and the sign keep the tilt and rock on from their own angle.
		Play.Start();
		Application.LoadLevel("ep1lvl1");
		Host.Step();
		Find("RockingFlag").transform.localEulerAngles = new Vector3(0, 40, 25);
		Find("SwayingSign").transform.localEulerAngles = new Vector3(0, 40, -5);
		Host.Run(1f);
		Assert.InRange(Vector3.Distance(new Vector3(0, 40, 27.5f), Find("RockingFlag").transform.localEulerAngles), 0f, 0.1f);
		Assert.InRange(Vector3.Distance(new Vector3(0, 40, 357.5f), Find("SwayingSign").transform.localEulerAngles), 0f, 0.1f);

		// The cluster weapon shows the side barrels.
		Play.Start();
		Constant.setWeaponBasedOnIndex((int)Constant.BulletType.CLUSTER);
		Enter(1, 1);
		Assert.True(Find("top1").activeSelf);
		Assert.True(Find("top2").activeSelf);
	}

	// ---- helpers ----

	/// <summary>What the upgrade screen's next button does once a level is chosen.</summary>
	static void Enter(int episode, int level)
	{
		Constant.CURRENT_EPISODE = episode;
		Constant.CURRENT_LEVEL = level;
		Application.LoadLevel("ep" + episode + "lvl" + level);
		Host.Step();
		Host.Step();
	}

	/// <summary>A bought upgrade level, as the upgrade screen saves it.</summary>
	static UpgradeItemsBO Level(UpgradeItemsBO item, int level)
	{
		item.setCurrentLevel(level);
		return item;
	}

	static HUDScript Hud()
	{
		return GameObject.Find("HUD").GetComponent<HUDScript>();
	}

	/// <summary>The times, within the next seconds, at which the object was shown or hidden.</summary>
	static List<float> Toggles(GameObject g, float seconds)
	{
		List<float> times = new List<float>();
		bool last = g.activeSelf;
		for (float t = 0; t < seconds; t += Frame)
		{
			Host.Step();
			if (g.activeSelf != last)
			{
				times.Add(Time.time);
			}
			last = g.activeSelf;
		}
		return times;
	}

	/// <summary>An enemy's projectile or soldier (a hidden part) shown on the train, then a frame.</summary>
	static void Arrive(GameObject enemy, string part)
	{
		GameObject go = enemy.transform.FindChild(part).gameObject;
		go.transform.position = GameObject.Find("train").transform.position;
		go.SetActive(true);
		Host.Step();
	}

	static int Count(string name)
	{
		int n = 0;
		foreach (GameObject g in Host.SceneObjects)
		{
			if (g.name == name) n++;
		}
		return n;
	}

	/// <summary>A scene object by name, active or not.</summary>
	static GameObject Find(string name)
	{
		foreach (GameObject g in Host.SceneObjects)
		{
			if (g.name == name)
			{
				return g;
			}
		}
		return null;
	}

	static GameObject Target()
	{
		foreach (GameObject g in GameObject.FindGameObjectsWithTag("enemy"))
		{
			if (g.collider.enabled)
			{
				return g;
			}
		}
		return null;
	}

	/// <summary>A press and release at a screen point (the camera maps one pixel to one world unit).</summary>
	static void Press(float x, float y)
	{
		Host.Press(x, y);
		Host.Step();
		Host.Release();
		Host.Step();
	}

	static void AimAt(GameObject g)
	{
		Press(g.transform.position.x, g.transform.position.y);
	}

	/// <summary>Once the shot is clear of the reflecting wall, puts it back under it, flying up at it, and runs until it is
	/// sent back or recycled.</summary>
	static void Rebound(GameObject shot)
	{
		Host.Run(0.1f);
		shot.transform.position = new Vector3(460, 370, -5);
		shot.rigidbody.velocity = new Vector3(0, 800, 0);
		RunUntil(() => shot.rigidbody.velocity.y < 0 || !shot.activeSelf, 1);
	}

	/// <summary>Aims straight down, where the shots meet nothing.</summary>
	static void Rest()
	{
		Press(190, 5);
	}

	/// <summary>Keeps pressing at the first live enemy until done, which must come within the time.</summary>
	static void Hunt(Func<bool> done, float seconds)
	{
		for (float t = 0; t < seconds && !done(); t += 2 * Frame)
		{
			GameObject e = Target();
			if (e != null)
			{
				AimAt(e);
			}
			else
			{
				Host.Run(2 * Frame);
			}
		}
		Assert.True(done(), "not within " + seconds + " s");
	}

	/// <summary>Runs frames until done, which must come within the time.</summary>
	static void RunUntil(Func<bool> done, float seconds)
	{
		for (float t = 0; t < seconds && !done(); t += Frame)
		{
			Host.Step();
		}
		Assert.True(done(), "not within " + seconds + " s");
	}

	static int Bullets()
	{
		return int.Parse(Play.Text("txtBullets").TrimStart('x', ' '));
	}
}
