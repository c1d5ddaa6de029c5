using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Game-wide state and settings shared by every scene: the chosen episode, level and weapon, the
/// per-level kill counters, session flags, and values worked out from the saved upgrades.
/// </summary>
public static class Constant {

	// Spawner indices and spawn point children follow this order (BIKER is 0, CAR is 1).
	public enum EnemyType { BIKER, CAR, HANGGLINDER, HELICOPTER, TANK01, TANK02, CHINOOK, TRAINHOPPERLAUNCHER, CANNONBALLLAUNCHER }

	// Same order as the store's weapons: store index i selects BulletType i, and index 4 is the hunter.
	public enum BulletType { MORTAR, CLUSTER, LASER, TWINLASER, HUNTER }

	// Only the type of the inspector field Bullet.bColor, which is never read.
	public enum BulletColor { }

	public enum DoorMovement { Left, Right }

	public enum Scenes { MainMenu, EpisodeSelect, LevelSelect, UpgradeScene, Store, BuyCoin, Gameplay, GamePause, LevelFail, LevelComplete }

	public const int TOTAL_EPISODE = 5;
	public const int LEVELS_PER_EPISODE = 29;
	// Level buttons on the two pages of the level menu (LevelUpTo10, LevelUpTo20); LevelLoad.Levels needs this many.
	public const int LEVELS_MADE = 20;

	// The 800x480 layout the scenes are made for.
	public const float SCREEN_WIDTH = 800f;
	public const float SCREEN_HEIGHT = 480f;

	// Cash rewards.
	public const int FB_LIKE_CASH_REWARD = 10;
	public const int RATEUS_REWARD = 10;

	public static int CURRENT_EPISODE = 1;
	public static int CURRENT_LEVEL = 1;
	public static Scenes Current_Scene = Scenes.MainMenu;
	public static BulletType CurrentBulletType = BulletType.MORTAR;

	// Kills per enemy type in the current level.
	public static int bikeCount;
	public static int carCount;
	public static int hangGliderCount;
	public static int helicopterCount;
	public static int tank1Count;
	public static int tank2Count;
	public static int chinokCount;
	public static int trainHopperLauncherCount;
	public static int cannonBallCount;

	public static int totalEnemies;
	public static int totalEnemyCount;
	public static int totalHangedEnemy;
	public static int totalHeadShotsCount;
	public static int totalScore;
	public static int totalBullets;
	public static int leveCounter;
	public static int LEVEL_BONUS;
	public static int StarsMargin;

	public static bool isGamePaused;
	public static bool isMusicEnabled = true;
	public static bool isBulletsRefilled;
	public static bool enableBulletAnimation;
	public static bool isFiringUser;
	public static bool isFromPause;
	public static bool isLevelSelected;
	public static bool isLeverAnimationStarted;
	public static bool isPropAnimationStarted;
	public static bool isUpgradeCalled;
	public static bool isUserPlayedGame;
	public static bool storetoGamePlay;
	public static bool comingFromGameplay;

	// Bullets per level; a refill gives 5 more.
	private const int BULLETS_PER_LEVEL = 100;

	public static class SceneNames {
		public const string MainMenu = "MainMenu";
		public const string Level_Select = "LevelMenu";
		public const string UpgradeScene = "UpgradeScene";
		public const string Store = "SceneStore";
	}

	/// <summary>
	/// Progress of a level kept while the player visits the store, restored by HUDScript on return.
	/// </summary>
	public static class GameplayData {
		public static int EnemiesKilled;
		public static int BulletsLeft;
		public static int Score;
		public static List<string> EnemiesRemainingName = new List<string>();
	}

	/// <summary>
	/// Weapon store catalogue, indexed like StoreScript's weaponIndex (0 to 4).
	/// </summary>
	public static class Store {
		public static string[] HEADING = new string[] { "Mortar", "Cluster", "Laser", "Twin Laser", "Hunter Missile" };
		// tk2d sprite ids of the weapon pictures.
		public static int[] SPRITEIDS = new int[] { 20, 21, 22, 23, 24 };
		// Cash price of one hunter missile.
		public static int COST_HUNTER = 20;
	}

	/// <summary>
	/// tk2d sprite ids of the level tiles for the current episode; an unknown episode uses episode 1's.
	/// </summary>
	public static class ClassSpriteID {
		// One id per episode 1 to 5.
		private static int[] CONCRETE_BLOCK = new int[] { 8, 30, 31, 32, 33 };
		private static int[] REFLECTIVE_BLOCK = new int[] { 9, 34, 35, 36, 37 };
		private static int[] LEFT_DOOR = new int[] { 10, 38, 40, 42, 44 };
		private static int[] RIGHT_DOOR = new int[] { 11, 39, 41, 43, 47 };

		public static int getConcreteBlockId() {
			return byEpisode(CONCRETE_BLOCK);
		}

		public static int getReflectiveBlockId() {
			return byEpisode(REFLECTIVE_BLOCK);
		}

		public static int getLeftDoorIds() {
			return byEpisode(LEFT_DOOR);
		}

		public static int getRightDoorIds() {
			return byEpisode(RIGHT_DOOR);
		}

		private static int byEpisode(int[] ids) {
			if (CURRENT_EPISODE < 1 || CURRENT_EPISODE > ids.Length) {
				return ids[0];
			}
			return ids[CURRENT_EPISODE - 1];
		}
	}

	/// <summary>
	/// Saved level of an upgrade; an upgrade never saved reads 0 and counts as level 1.
	/// </summary>
	private static int upgradeLevel(UpgradeItemsBO item) {
		return Mathf.Max(1, item.getCurrentLevel());
	}

	/// <summary>
	/// Seconds between turret shots: 0.5 s at rate of fire level 1, 0.04 s less per level (more than
	/// a frame, so each level bought shows in play), so 0.1 s at level 11.
	/// </summary>
	public static float fireRate() {
		return 0.5f - 0.04f * (upgradeLevel(PreferenceManager.getRateOfFire()) - 1);
	}

	/// <summary>
	/// Health taken from an enemy per hit: 20 at bullet damage level 1, 15 more per level, so 95 at
	/// level 6 (enemy health runs from 50 to 1000).
	/// </summary>
	public static int bulletDamage() {
		return 20 + 15 * (upgradeLevel(PreferenceManager.getBulletDamage()) - 1);
	}

	/// <summary>
	/// Train health at the start of a level: 100 at train health level 1, 20 more per level, so
	/// 200 at level 6.
	/// </summary>
	public static int trainHealth() {
		return 100 + 20 * (upgradeLevel(PreferenceManager.getTrainHealthUpgrade()) - 1);
	}

	public static int getBullets() {
		return BULLETS_PER_LEVEL;
	}

	/// <summary>
	/// How long a bullet of the type lasts: MaxBulletHits reflecting hits for hit-based bullets,
	/// MaxTime seconds for time-based ones.
	/// </summary>
	public static BulletDTO getBulletProperties(BulletType type) {
		BulletDTO properties = new BulletDTO();
		switch (type) {
		case BulletType.CLUSTER:
			properties.MaxBulletHits = 2;
			properties.MaxTime = 3f;
			break;
		case BulletType.LASER:
		case BulletType.TWINLASER:
			properties.MaxBulletHits = 5;
			properties.MaxTime = 2f;
			break;
		case BulletType.HUNTER:
			properties.MaxBulletHits = 1;
			properties.MaxTime = 5f;
			break;
		default:
			properties.MaxBulletHits = 3;
			properties.MaxTime = 3f;
			break;
		}
		return properties;
	}

	public static void setWeaponBasedOnIndex(int index) {
		CurrentBulletType = (BulletType)index;
	}

	/// <summary>
	/// Counts the text from one value to another over the given seconds, on the host's coroutines.
	/// </summary>
	public static void AnimateText(MonoBehaviour host, TextMesh txt, float from, float to, float time) {
		host.StartCoroutine(UtilMethods.animateTextCoroutine(txt, from, to, time));
	}

	/// <summary>
	/// Yielded at the end of a coroutine loop; null waits for the next frame.
	/// </summary>
	public static object _sync(MonoBehaviour host) {
		return null;
	}

	public static void resetGameplayData() {
		GameplayData.EnemiesKilled = 0;
		GameplayData.BulletsLeft = 0;
		GameplayData.Score = 0;
		GameplayData.EnemiesRemainingName.Clear();
		comingFromGameplay = false;
	}

	/// <summary>
	/// Pauses or plays the menu music held by the GameState object(s).
	/// </summary>
	public static void pauseMenuMusic(bool pause) {
		foreach (GameObject gameState in GameObject.FindGameObjectsWithTag("GameState")) {
			AudioSource music = gameState.audio;
			if (music == null) {
				continue;
			}
			if (pause) {
				music.Pause();
			} else {
				music.Play();
			}
		}
	}

	/// <summary>
	/// Sound button: switches music on or off and plays or pauses the menu music to match.
	/// </summary>
	public static void handleSound() {
		isMusicEnabled = !isMusicEnabled;
		pauseMenuMusic(!isMusicEnabled);
	}
}
