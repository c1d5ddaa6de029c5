/*
 * Stores player progress, currency, flags and upgrade records in Unity PlayerPrefs through static
 * get and set pairs that share one key per value. Each key is a SharedPreference string, sometimes
 * with an episode, level or weapon number appended. Flags are written as 1 and read back as true
 * only when the stored int is exactly 1. The currency getters detect a sentinel default on first
 * read, seed a starting amount and then read again. The add methods clamp the result at zero. Each
 * upgrade's UpgradeItemsBO is spread over seven int keys under its own prefix and rebuilt from
 * them on read.
 */
using UnityEngine;

public class PreferenceManager {
	
	/// <summary>
	/// Default returned by getHunterWeaponCount when nothing is stored, so a fresh install reads -1
	/// here, while saveHunterWeaponCount adds to a base of 0.
	/// </summary>
	private const int INITIAL_MISISLE_COUNT = -1;

	/// <summary>
	/// Amount written by setStartCash the first time GetCash finds no stored cash.
	/// </summary>
	private static int INITIAL_CASH = 50;
	/// <summary>
	/// Fallback returned by totalKilledEnemies before anything has been saved.
	/// </summary>
	private static int TOTAL_KILLED_ENEMIES = 0;
	/// <summary>
	/// Fallback for getPlayedLevels; setPlayedLevel also overwrites it with the latest saved total.
	/// </summary>
	private static int TOTAL_PLAYED_LEVELS = 0;
	
	
	public static void SaveEpisodeUnlocked(int EpisodeNumber)
	{
		// The key is the prefix plus the number, so episode 3 uses "EP3".
		PlayerPrefs.SetInt (PreferenceManager.SharedPreference.EPISODE + EpisodeNumber, 1);
	}

	public static bool getEpisodeUnlockedStatus(int EpisodeNumber)
	{
		// Episode 1 reports unlocked without reading storage.
		if (EpisodeNumber == 1)
		{
			return true;
		}
		else
		{
			int temp = PlayerPrefs.GetInt(PreferenceManager.SharedPreference.EPISODE + EpisodeNumber, 0);
			return ( temp == 1 ? true: false);
		}
	}


	public static void saveHunterWeaponCount(int count)
	{
		// Adds to the stored count rather than overwriting it; on a fresh install the base is 0,
		// so adding 3 stores 3.
		PlayerPrefs.SetInt (PreferenceManager.SharedPreference.HUNTER_WEAPON, PlayerPrefs.GetInt (PreferenceManager.SharedPreference.HUNTER_WEAPON, 0) + count);
	}

	public static int getHunterWeaponCount()
	{
		return PlayerPrefs.GetInt (PreferenceManager.SharedPreference.HUNTER_WEAPON, INITIAL_MISISLE_COUNT);
	}

	public static void consumeHunterWeapon()
	{
		// Stores one less than the current stored count and requests the achievement on every
		// call.
		PlayerPrefs.SetInt (PreferenceManager.SharedPreference.HUNTER_WEAPON, getHunterWeaponCount() -1);

		AchievementController.UnlockAchievement("YOUR_HUNTER_MISSILE_ACHIEVEMENT_ID");
	}

	//weapons
	public static void SetIsWeaponBought(int weaponId)
	{
		// The key is "W" plus the id, so weapon 4 uses "W4".
		PlayerPrefs.SetInt (PreferenceManager.SharedPreference.WEAPON + weaponId.ToString(), 1);
	}

	public static bool GetIsWeaponBought(int weaponId)
	{
		// Weapon 0 counts as bought without any stored flag.
		if (weaponId == 0) {
			return true;
		} else {
			int temp = PlayerPrefs.GetInt (PreferenceManager.SharedPreference.WEAPON + weaponId.ToString (), 0);
			return (temp == 1 ? true : false);
		}
	}
	
	public static void SetIsLevelComplete(int episodeNumber,int levelNumber, bool status)
	{
		// Episode and level digits are joined with no separator, so episode 2 level 5 uses
		// "LVL25". Passing false stores 0 rather than removing the key.
		PlayerPrefs.SetInt (PreferenceManager.SharedPreference.LEVEL + episodeNumber.ToString () + levelNumber, status ? 1 : 0);
	} 

	public static bool GetIsLevelComplete(int episodeNumber,int levelNumber)
	{
		// Level 1 of every episode reports complete whatever is stored.
		if (levelNumber == 1) 
		{
			return true;
		}
		int temp = PlayerPrefs.GetInt (PreferenceManager.SharedPreference.LEVEL + episodeNumber.ToString () + levelNumber, 0);
		return (temp == 1 ? true : false);
	}

	public static void setLevelStars(int episodeNumber, int levelNumber, int stars)
	{
		// Uses the same digit joining under "LVL_STARS", so episode 2 level 5 uses "LVL_STARS25";
		// getLevelStars reads 0 until stars are set.
		PlayerPrefs.SetInt (PreferenceManager.SharedPreference.LEVEL_STARS + episodeNumber.ToString () + levelNumber, stars);
	}
	
	public static int getLevelStars(int episodeNumber, int levelNumber)
	{
		return PlayerPrefs.GetInt (PreferenceManager.SharedPreference.LEVEL_STARS + episodeNumber.ToString () + levelNumber, 0);
	}

	public static void SaveIsAdsRemoved( )
	{
		PlayerPrefs.SetInt (PreferenceManager.SharedPreference.ADS_REMOVED, 1);
	}

	public static bool getIsAdsRemoved()
	{
		int temp = PlayerPrefs.GetInt (PreferenceManager.SharedPreference.ADS_REMOVED, 0);
		return (temp == 1 ? true : false);
	}

	//coins methods
	public static int GetCash()
	{
		// -10000 marks "never stored". The first call writes INITIAL_CASH (50), and the recursive
		// call reads that back and returns 50.
		int cash = PlayerPrefs.GetInt(PreferenceManager.SharedPreference.CASH, -10000);

		if(cash == -10000)
		{
			setStartCash();
			return GetCash(); 
		}
		return cash;
	}
	private static void setStartCash()
	{
		PlayerPrefs.SetInt(PreferenceManager.SharedPreference.CASH, INITIAL_CASH);
	}


	public static void addCash(int cash)
	{
		// The sum is clamped at zero: cash 30 plus -50 gives -20, so 0 is stored, while 30 plus 20
		// stores 50. GetCash rereads storage on each of its two calls.
		if ((GetCash () + cash) < 0) {
			PlayerPrefs.SetInt (PreferenceManager.SharedPreference.CASH, 0);
		} else {
			Debug.Log("going to ad cash in Pref Manager");
			PlayerPrefs.SetInt (PreferenceManager.SharedPreference.CASH, GetCash () + cash);		
		}
	}

	// Bought Coins //
	public static int GetCoins()
	{
		// setStartCoins writes under GAME_COINS, which holds the same "COINS" string as COINS. The
		// recursive call therefore finds 2000 and returns it.
		int coins = PlayerPrefs.GetInt(PreferenceManager.SharedPreference.COINS, -10000);
		
		if(coins == -10000)
		{
			setStartCoins();
			return GetCoins(); 
		}
		return coins;
	}
	private static void setStartCoins()
	{
		// Seeds 2000 under "COINS", the key that both GetCoins and GetGameCoins read.
		PlayerPrefs.SetInt(PreferenceManager.SharedPreference.GAME_COINS, 2000);
	}

	public static void addCoins(int Coins)
	{
		// Clamps at zero the same way addCash does.
		if ((GetCoins () + Coins) < 0) {
			PlayerPrefs.SetInt (PreferenceManager.SharedPreference.COINS, 0);
		} else {
			PlayerPrefs.SetInt (PreferenceManager.SharedPreference.COINS, GetCoins () + Coins);
		}
	}

	// coins during the play
	public static void addGameCoins(int coins_gained)
	{
		// Because GAME_COINS and COINS are the same string, this method and addCoins change one
		// shared stored number.
		if ((GetGameCoins () + coins_gained) < 0) {
			PlayerPrefs.SetInt (PreferenceManager.SharedPreference.GAME_COINS, 0);
		} else {
			PlayerPrefs.SetInt (PreferenceManager.SharedPreference.GAME_COINS, GetGameCoins () + coins_gained);
		}
	}

	public static int GetGameCoins()
	{
		// Here -1 is the "never stored" sentinel, unlike the -10000 used by GetCoins; either way
		// the first read seeds 2000.
		int gameCoin = PlayerPrefs.GetInt(PreferenceManager.SharedPreference.GAME_COINS, -1);
		if(gameCoin == -1)
		{
			setStartCoins();
			return GetGameCoins();
		}
		return gameCoin;
	}

	//Store the total amount of purchased money
	public static void setPurchasedCoins(int coins)
	{
		 // Overwrites the stored total instead of adding to it.
		 PlayerPrefs.SetInt(PreferenceManager.SharedPreference.PURCHASED_COINS, coins);
	}
	public static int GetPurchasedCoins()
	{
		return PlayerPrefs.GetInt(PreferenceManager.SharedPreference.PURCHASED_COINS, 0);
	}
	
	// FUEL //
	public static void initialFuelCount()
	{
		int fuelCount = PlayerPrefs.GetInt(PreferenceManager.SharedPreference.GAME_FUEL, -1);
		
		if(fuelCount == -1)
		{
		}
	}
	public static void addFuelCount(int fuelCount)
	{
		// Adds to the stored value, counting from 0 when nothing is stored; with nothing stored,
		// adding 5 gives 5.
		PlayerPrefs.SetInt(PreferenceManager.SharedPreference.GAME_FUEL, PlayerPrefs.GetInt(PreferenceManager.SharedPreference.GAME_FUEL, 0) + fuelCount);
	}
	public static int GetFuelCount()
	{
		// Returns -1 until a value has been stored; addFuelCount starts from 0.
		return PlayerPrefs.GetInt(PreferenceManager.SharedPreference.GAME_FUEL, -1);
	}
	
	// GRENADE //
	
	
	public static void addGrenadeCount(int GrenadeCount)
	{
		// GetGrenadeCount turns a missing value into 0, so the first add of 3 stores 3.
		PlayerPrefs.SetInt(PreferenceManager.SharedPreference.GAME_GRENADE, GetGrenadeCount() + GrenadeCount);
	}
	
	public static int GetGrenadeCount()
	{
		int GrenadeCount = PlayerPrefs.GetInt(PreferenceManager.SharedPreference.GAME_GRENADE, -1);
		
		if(GrenadeCount == -1)
		{	
			// With no grenade count stored there are no grenades.
			return 0; 
		}
		
		return GrenadeCount;
	}

	public static void SetHasLikedFB()
	{
		PlayerPrefs.SetInt (PreferenceManager.SharedPreference.HasLikedFB, 1);
	}

	public static bool GetHasLikedFB()
	{
		int temp = PlayerPrefs.GetInt (PreferenceManager.SharedPreference.HasLikedFB, 0);
		return (temp == 1 ? true : false);
	}

	public static void hasRatedUs()
	{
		PlayerPrefs.SetInt (PreferenceManager.SharedPreference.RateUs, 1);
	}

	public static bool getRatedUs()
	{
		int temp = PlayerPrefs.GetInt (PreferenceManager.SharedPreference.RateUs, 0);
		return (temp == 1 ? true : false);
	}

	public static void setTutorialPlayed()
	{
		// Uses a literal key rather than a SharedPreference entry; getHasTutorialPlayed reads the
		// same key through tutorialIntFun.
		PlayerPrefs.SetInt ("Tutorial", 1);
	}

	public static bool getHasTutorialPlayed()
	{
		return tutorialIntFun() == 1;
	}
	public static int  tutorialIntFun()
	{
		return PlayerPrefs.GetInt("Tutorial", 0);
	}

	public static int totalKilledEnemies()
	{
		// Literal key shared with setToTalKilledEnemies.
		return PlayerPrefs.GetInt ("TOTAL_KILLED_ENEMIES", TOTAL_KILLED_ENEMIES);
	}

	public static void setToTalKilledEnemies()
	{
		// Adds Constant.totalEnemies to the value already saved.
		PlayerPrefs.SetInt ("TOTAL_KILLED_ENEMIES", totalKilledEnemies()+Constant.totalEnemies);
	}

	public static int getPlayedLevels()
	{
		return PlayerPrefs.GetInt ("TOTAL_PLAYED_LEVELS", TOTAL_PLAYED_LEVELS);
	}

	public static void setPlayedLevel()
	{
		// The counter starts from the saved total, so it keeps counting across runs.
		TOTAL_PLAYED_LEVELS = getPlayedLevels() + 1;
		PlayerPrefs.SetInt ("TOTAL_PLAYED_LEVELS", TOTAL_PLAYED_LEVELS);
	}

	public static int getCurrentLevel()
	{
		return PlayerPrefs.GetInt (PreferenceManager.SharedPreference.CURRENT_LEVEL, 1);
	}

	public static void setCurrentLevel()
	{
		// Takes no argument and advances the stored level by one from a default of 1, so the first
		// call stores 2.
		PlayerPrefs.SetInt (PreferenceManager.SharedPreference.CURRENT_LEVEL, getCurrentLevel () + 1);
	}

	private static void setValuesForUpgrades(UpgradeItemsBO upgradeBO, string prefrenceValue)
	{
		// Each key is the prefix plus a suffix, for example "RATE_OF_FIRE" + "MAX_LEVEL" gives
		// "RATE_OF_FIREMAX_LEVEL". All seven suffixes must match those in getValuesForUpgrades
		// letter for letter, including "CUREENT_LEVEL".
		PlayerPrefs.SetInt (prefrenceValue + "DEFAULT_COINS", upgradeBO.getDefaultCoins ());
		PlayerPrefs.SetInt (prefrenceValue + "REQUIRED_COINS", upgradeBO.getRequiredCoins ());
		PlayerPrefs.SetInt (prefrenceValue + "CUREENT_LEVEL", upgradeBO.getCurrentLevel ());
		PlayerPrefs.SetInt (prefrenceValue + "MAX_LEVEL", upgradeBO.getMaxLevel ());
		PlayerPrefs.SetInt (prefrenceValue + "VALUE_TO_UPDATE", upgradeBO.getValueToUpdate ());
		PlayerPrefs.SetInt (prefrenceValue + "DEFAULT_VALUE", upgradeBO.getDefaultValue ());
		PlayerPrefs.SetInt (prefrenceValue + "CURRENT_VALUE", upgradeBO.getCurrentValue ());
	}

	private static UpgradeItemsBO getValuesForUpgrades(string prefrenceValue)
	{
		// GetInt without a default returns 0 for missing keys, so an upgrade that was never saved
		// comes back with every field 0.
		UpgradeItemsBO upgradeBO = new UpgradeItemsBO ();
		upgradeBO.setDefaultCoins (PlayerPrefs.GetInt (prefrenceValue + "DEFAULT_COINS"));
		upgradeBO.setRequiredCoins (PlayerPrefs.GetInt (prefrenceValue + "REQUIRED_COINS"));
		upgradeBO.setCurrentLevel (PlayerPrefs.GetInt (prefrenceValue + "CUREENT_LEVEL"));
		upgradeBO.setMaxLevel (PlayerPrefs.GetInt (prefrenceValue + "MAX_LEVEL"));
		upgradeBO.setValueToUpdate (PlayerPrefs.GetInt (prefrenceValue + "VALUE_TO_UPDATE"));
		upgradeBO.setDefaultValue (PlayerPrefs.GetInt (prefrenceValue + "DEFAULT_VALUE"));
		upgradeBO.setCurrentValue (PlayerPrefs.GetInt (prefrenceValue + "CURRENT_VALUE"));
		return upgradeBO;
	}

	public static void setGernadeDamage(UpgradeItemsBO gernadeBO)
	{
		// Each upgrade's set and get pair routes through the shared helpers with its own
		// SharedPreference prefix.
		setValuesForUpgrades (gernadeBO,SharedPreference.GERNADE_DAMAGE);
	}

	public static UpgradeItemsBO getGernadeDamage()
	{
		return getValuesForUpgrades (SharedPreference.GERNADE_DAMAGE);
	}

	public static void setMaxGernadePayLoad(UpgradeItemsBO gernadeBO)
	{
		setValuesForUpgrades (gernadeBO,SharedPreference.MAX_GERNADE_PAYLOAD);
	}
	
	public static UpgradeItemsBO getMaxGernadePayLoad()
	{
		return getValuesForUpgrades (SharedPreference.MAX_GERNADE_PAYLOAD);
	}

	public static void setRateOfFire(UpgradeItemsBO upgradeBO)
	{
		setValuesForUpgrades (upgradeBO,SharedPreference.RATE_OF_FIRE);
	}
	
	public static UpgradeItemsBO getRateOfFire()
	{
		return getValuesForUpgrades (SharedPreference.RATE_OF_FIRE);
	}

	public static void setBulletDamage(UpgradeItemsBO upgradeBO)
	{
		setValuesForUpgrades (upgradeBO,SharedPreference.BULLET_DAMAGE);
	}
	
	public static UpgradeItemsBO getBulletDamage()
	{
		return getValuesForUpgrades (SharedPreference.BULLET_DAMAGE);
	}

	public static void setTrainHealthUpgrade(UpgradeItemsBO upgradeBO)
	{
		setValuesForUpgrades (upgradeBO,SharedPreference.TRAIN_HEALTH_UPGRADE);
	}
	
	public static UpgradeItemsBO getTrainHealthUpgrade()
	{
		return getValuesForUpgrades (SharedPreference.TRAIN_HEALTH_UPGRADE);
	}

	public static void setIsDefaultValuesAdded()
	{
		// Flag read by getIsDefaultValuesAdded to tell whether default upgrade values have already
		// been written.
		PlayerPrefs.SetInt ("IsDefaultValue", 1);
	}

	public static bool getIsDefaultValuesAdded()
	{
		int temp = PlayerPrefs.GetInt ("IsDefaultValue", 0);
		return (temp == 1 ? true : false);
	}

	/// <summary>
	/// Key strings and key prefixes for the methods above. They are static fields rather than
	/// constants, so they can be reassigned at runtime. GAME_COINS has the same value as COINS.
	/// </summary>
	public static class SharedPreference
	{
		public static string EPISODE_COMPLETED = "EP_COMPLETED";
		public static string EPISODE = "EP";
		public static string LEVEL = "LVL"; 
		public static string CASH = "CASH";
		public static string COINS = "COINS";
		public static string WEAPON = "W";
		public static string UPGRADE = "U";
		
		public static string ADS_REMOVED = "ADS_REMOVED";

		public static string LEVEL_STARS = "LVL_STARS";
		
		public static string HUNTER_WEAPON = "WEAPON_HUNTER";
		
		public static string HasLikedFB = "HasLikedFB";

		public static string RateUs = "RateUs";

		public static string GAME_COINS = "COINS";
		public static string PURCHASED_COINS = "PURCHASED_COINS";
		public static string GAME_FUEL = "Fuel";
		public static string GAME_GRENADE = "Grenade";


		public static string CURRENT_LEVEL = "Level";

		public static string RATE_OF_FIRE = "RATE_OF_FIRE";
		public static string BULLET_DAMAGE = "BULLET_DAMAGE";
		public static string MAX_GERNADE_PAYLOAD = "MAX_GERNADE_PAYLOAD";
		public static string GERNADE_DAMAGE = "GERNADE_DAMAGE";
		public static string TRAIN_HEALTH_UPGRADE = "TRAIN_HEALTH_UPGRADE";
		
	}
}
