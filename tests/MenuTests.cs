/*
 * Drives the game through its main menu, episode carousel, level select, upgrade shop, weapon and
 * coin stores and rate-us panel, using the same button messages and touch input the program uses,
 * then checks the loaded scene, on-screen text and saved values. Play starts the game, sends taps
 * and fakes store callbacks, while Host steps frames, runs time and records the last opened URL.
 * Values in PreferenceManager and Constant are read and written by every screen, so a test can set
 * them directly and see the effect when a later screen opens. The first group of tests follows
 * whole jobs; the second checks the rules those jobs depend on.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The menus, the shops and the saved progress (jobs 1-5, 12-14, 19, 20), started the way the program
/// starts them, through the example's layouts.
/// </summary>
public class MenuTests
{
	/// <summary>A drag as the example's press / move / release commands make it, a frame each.</summary>
	static void Swipe(float fromX, float toX, float y)
	{
		// Each input is followed by its own Step, so the menu scripts see the press, the move and
		// the release in separate frames; the horizontal distance from fromX to toX decides
		// whether the drag counts as a turn.
		Host.Press(fromX, y);
		Host.Step();
		Host.Move(toX, y);
		Host.Step();
		Host.Release();
		Host.Step();
	}

	/// <summary>A touch on a screen point, then the button's message that reads where it was.</summary>
	static void TapAt(float x, float y, string obj, string message)
	{
		// Press and release happen at the same point with no move in between, so the menus do not
		// read a drag, and the handler sent afterwards can read where the touch landed.
		Host.Press(x, y);
		Host.Step();
		Host.Release();
		Host.Step();
		Play.Tap(obj, message);
	}

	static string CentreEpisode()
	{
		// Episode[1] is the middle of the carousel's three slots; its sprite name tells both which
		// episode is centred and whether it is locked or unlocked, large or small.
		return GameObject.Find("EpisodeMenu").GetComponent<SelectEpisode>().Episode[1].GetComponent<tk2dSprite>().GetCurrentSpriteDef().name;
	}

	static void OpenUpgrades()
	{
		// Goes through the first level button at (160, 360), which always opens because level 1
		// counts as complete in every episode.
		Play.Tap("MainMenu", "ButtonPlayPresssed");
		TapAt(160, 360, "LevelMenu", "LevelButtonPress");
	}

	// ---- Jobs ----

	[Fact]
	public void LaunchShowsTheMainMenuWithDefaultsAndTweensItIn()
	{
		Play.Start();

		Assert.NotNull(GameObject.Find("MainMenu"));
		Assert.Equal("Splash", Application.loadedLevelName);
		Assert.True(PreferenceManager.getIsDefaultValuesAdded());
		Assert.Equal(1, PreferenceManager.getRateOfFire().getCurrentLevel());
		Assert.Equal(6500, PreferenceManager.getRateOfFire().getRequiredCoins());
		Assert.Equal(11, PreferenceManager.getRateOfFire().getMaxLevel());
		// Three missiles on the first run.
		Assert.Equal(3, PreferenceManager.getHunterWeaponCount());
		// The launch sends one request under the "game_launch" placement before any menu is
		// touched.
		Assert.Contains("game_launch", PlayHaven.PlayHavenManager.instance.Requests);
		Assert.Equal("GameState(Clone)", GameObject.FindGameObjectWithTag("GameState").name);

		// The logo waits off screen for its turn, then every group is back; Play ends 40 lower.
		Assert.Equal(850f, GameObject.Find("Logo").transform.localPosition.x, 1);
		// Four seconds of frames let every menu tween finish, so the positions below are the
		// resting ones.
		Host.Run(4f);
		Assert.Equal(new Vector3(400, 420, -2), GameObject.Find("Logo").transform.localPosition);
		Assert.Equal(new Vector3(400, 110, -2), GameObject.Find("Play").transform.localPosition);
		Assert.Equal(new Vector3(220, 50, -2), GameObject.Find("mainmenubtns").transform.localPosition);
		Assert.Equal(new Vector3(650, 50, -2), GameObject.Find("mainmenubtns2").transform.localPosition);

		// Back on the menu later the missiles are not given again.
		Play.Tap("MainMenu", "ButtonPlayPresssed");
		Play.Tap("LevelMenu", "BackButtonPresses");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(3, PreferenceManager.getHunterWeaponCount());
		// Only one GameState object carries the music and the saved-state callbacks across scenes;
		// Single proves the return to the main menu made no second copy.
		Assert.Single(GameObject.FindGameObjectsWithTag("GameState"));
	}

	[Fact]
	public void MainMenuPlayOpensTheLevelMenuOnEpisodeOne()
	{
		Play.Start();
		// The episode is set to 3 first, so the check below shows that Play resets it to 1 and
		// does not merely keep a default.
		Constant.CURRENT_EPISODE = 3;
		Play.Tap("MainMenu", "ButtonPlayPresssed");
		Assert.Equal("LevelMenu", Application.loadedLevelName);
		Assert.Equal(1, Constant.CURRENT_EPISODE);
	}

	[Fact]
	public void MainMenuButtons()
	{
		Play.Start();
		// The menu a second time, from the store: the store's callbacks still reach the game there.
		Play.Tap("MainMenu", "ButtonStorePresssed");
		Play.Tap("Store", "BackButtonPressed");
		// The music plays on the GameState object that survives scene loads, so the same
		// AudioSource is checked after each sound toggle.
		AudioSource music = GameObject.Find("GameState(Clone)").GetComponent<AudioSource>();
		Assert.True(music.isPlaying);
		Play.Tap("MainMenu", "ButtonSoundPresssed");
		Assert.False(Constant.isMusicEnabled);
		Assert.False(music.isPlaying);
		Play.Tap("MainMenu", "ButtonSoundPresssed");
		Assert.True(Constant.isMusicEnabled);
		Assert.True(music.isPlaying);

		// Two taps, yet cash rises by one reward only: 50 at the start plus FB_LIKE_CASH_REWARD.
		Play.Tap("MainMenu", "ButtonFacebookPresssed");
		Play.Tap("MainMenu", "ButtonFacebookPresssed");
		Assert.Equal(50 + Constant.FB_LIKE_CASH_REWARD, PreferenceManager.GetCash());
		Assert.Equal("https://www.facebook.com/examplestudiopage", Host.LastOpenedURL);

		Play.Tap("MainMenu", "OnAchievemtsPressed");
		Play.Tap("MainMenu", "OnLeaderBoardPressed");
		// Each of the two taps records one sign-in request, and neither tap shows achievements or
		// a leaderboard.
		Assert.Equal(2, AchievementController.SignInRequests);
		Assert.Equal(0, AchievementController.AchievementsShown + AchievementController.LeaderBoardsShown);

		// The ad-status event of a bought ad removal reaches the menu, which hides the banner.
		Assert.True(MoPubAndroid.BannerShown);
		// StorePaid fakes the store's paid callback for a product id; "sts.noad" removes ads, and
		// the event that follows reaches the menu, which hides the banner.
		Play.StorePaid("sts.noad");
		Assert.True(AdManager.AdsRemoved);
		Assert.False(MoPubAndroid.BannerShown);

		Play.Tap("MainMenu", "ButtonStorePresssed");
		Assert.Equal("SceneStore", Application.loadedLevelName);
		// The music goes on in the store.
		Assert.True(music.isPlaying);
	}

	[Fact]
	public void EpisodeSwipeAndOpen()
	{
		Play.Start();
		// Episode 2 is unlocked so the test can open one unlocked and one locked episode.
		PreferenceManager.SaveEpisodeUnlocked(2);

		// A drag to the right turns the carousel back, from 1 to 5; tapping the locked episode 5
		// loads nothing, so the scene is still the one the launch left.
		Swipe(300, 500, 290);
		Assert.Equal("episode_05_large_locked", CentreEpisode());
		TapAt(400, 290, "EpisodeMenu", "EpisodePressed");
		Assert.Equal("Splash", Application.loadedLevelName);

		// Two drags to the left turn 5 to 1 and then 1 to 2, which is open.
		Swipe(500, 300, 290);
		Swipe(500, 300, 290);
		Assert.Equal("episode_02_large_unlock", CentreEpisode());
		TapAt(400, 290, "EpisodeMenu", "EpisodePressed");
		Assert.Equal("LevelMenu", Application.loadedLevelName);
		Assert.Equal(2, Constant.CURRENT_EPISODE);
	}

	[Fact]
	public void LevelSelectOpensUnlockedLevels()
	{
		Play.Start();
		// Marking level 3 complete opens its button alone: sprite id 3 marks an open button and 0
		// a locked one, and level 2 stays locked between the two open ones.
		PreferenceManager.SetIsLevelComplete(1, 3, true);
		Play.Tap("MainMenu", "ButtonPlayPresssed");
		LevelLoad menu = GameObject.Find("LevelMenu").GetComponent<LevelLoad>();
		Assert.Equal(3, menu.Levels[0].GetComponent<tk2dSprite>().spriteId);
		Assert.Equal(0, menu.Levels[1].GetComponent<tk2dSprite>().spriteId);
		Assert.Equal(3, menu.Levels[2].GetComponent<tk2dSprite>().spriteId);

		// x 280 is the second button; it is locked, so the level menu stays and CURRENT_LEVEL
		// reads 1.
		TapAt(280, 360, "LevelMenu", "LevelButtonPress");
		Assert.Equal("LevelMenu", Application.loadedLevelName);
		Assert.Equal(1, Constant.CURRENT_LEVEL);

		// The bike and glider counts are set non-zero so the checks below show that opening a
		// level resets both to 0.
		Constant.bikeCount = 4;
		Constant.hangGliderCount = 2;
		TapAt(400, 360, "LevelMenu", "LevelButtonPress");
		Assert.Equal("UpgradeScene", Application.loadedLevelName);
		Assert.Equal(3, Constant.CURRENT_LEVEL);
		Assert.Equal(0, Constant.bikeCount);
		Assert.Equal(0, Constant.hangGliderCount);
		Assert.NotNull(GameObject.Find("NextButton"));
	}

	[Fact]
	public void LevelSelectPagesBackAndComingSoon()
	{
		Play.Start();
		// Opening level 11 gives the second page of buttons something to tap.
		PreferenceManager.SetIsLevelComplete(1, 11, true);
		Play.Tap("MainMenu", "ButtonPlayPresssed");

		// Each page change is animated, so a second of frames runs before checking which group of
		// buttons exists; the first page is LevelUpTo10 and the second LevelUpTo20.
		Play.Tap("LevelMenu", "DownButtonPressed");
		Host.Run(1f);
		Assert.Null(GameObject.Find("LevelUpTo10"));
		Assert.NotNull(GameObject.Find("LevelUpTo20"));
		Swipe(300, 500, 300);
		Host.Run(1f);
		Assert.NotNull(GameObject.Find("LevelUpTo10"));
		Assert.Null(GameObject.Find("LevelUpTo20"));
		Swipe(500, 300, 300);
		Host.Run(1f);
		Assert.Null(GameObject.Find("LevelUpTo10"));
		// On the second page the first button position, x 160, is level 11.
		TapAt(160, 360, "LevelMenu", "LevelButtonPress");
		Assert.Equal(11, Constant.CURRENT_LEVEL);
		Assert.Equal("UpgradeScene", Application.loadedLevelName);

		Play.Tap("UpgradeMenu", "BackButtonPressed");
		// The coming-soon text shows at once and fades to an alpha of 0 within 1.2 seconds.
		Play.Tap("LevelMenu", "showComingSoonTxt");
		Assert.True(GameObject.Find("comingSoonTxt").GetComponent<TextMesh>().color.a > 0);
		Host.Run(1.2f);
		Assert.Equal(0f, GameObject.Find("comingSoonTxt").GetComponent<TextMesh>().color.a);

		Play.Tap("LevelMenu", "BackButtonPresses");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void UpgradeShopBuysWithCoins()
	{
		Play.Start();
		OpenUpgrades();
		// A new game holds 2000 coins, and every row shows the price of its next level.
		Assert.Equal("2000", Play.Text("totalCoins"));
		Assert.Equal("1", Play.Text("RateOfFireLevel"));
		Assert.Equal("6500", Play.Text("CoinsForRateOfFire"));
		Assert.Equal("10000", Play.Text("CoinsForBulletDamage"));
		Assert.Equal("8800", Play.Text("CoinsForTrainHealthUpgrade"));

		// 2000 coins are short of 6500, so the dialog opens instead and the level stays at 1; No
		// closes it.
		Play.Tap("UpgradeMenu", "RateOfFireButtonAction");
		Assert.NotNull(GameObject.Find("DialogPanel"));
		Assert.Equal(1, PreferenceManager.getRateOfFire().getCurrentLevel());
		Play.Tap("UpgradeMenu", "DialogNoBtnAction");
		Assert.Null(GameObject.Find("DialogPanel"));

		PreferenceManager.addGameCoins(20000);
		// 2000 + 20000 = 22000, less 6500 leaves 15500; the row then shows level 2 and the level-3
		// price, 10000.
		Play.Tap("UpgradeMenu", "RateOfFireButtonAction");
		Assert.Equal("15500", Play.Text("totalCoins"));
		Assert.Equal("2", Play.Text("RateOfFireLevel"));
		Assert.Equal("10000", Play.Text("CoinsForRateOfFire"));

		// 15500 - 10000 = 5500, and bullet damage now asks 36000 for its next level.
		Play.Tap("UpgradeMenu", "BulletDamageButtonAction");
		Assert.Equal("5500", Play.Text("totalCoins"));
		Assert.Equal("2", Play.Text("BulletDamageLevel"));
		Assert.Equal("36000", Play.Text("CoinsForBulletDamage"));

		// The grenade rows only show a coming-soon text, which is gone after 2.1 seconds.
		Play.Tap("UpgradeMenu", "GernadeDamageButtonAction");
		Assert.NotNull(GameObject.Find("comingSoonText"));
		Host.Run(2.1f);
		Assert.Null(GameObject.Find("comingSoonText"));
		Play.Tap("UpgradeMenu", "MaxGernadePayLoadButtonAction");
		Assert.NotNull(GameObject.Find("comingSoonText"));

		// Tapping train health removes the coming-soon text shown a moment before; at 8800 the
		// price is above the 5500 held, so the dialog opens, and Yes loads the store to buy coins.
		Play.Tap("UpgradeMenu", "TrainHealthUpgradeButtonAction");
		Assert.Null(GameObject.Find("comingSoonText"));
		Assert.Equal("1", Play.Text("TrainHealthUpgradeLevel"));
		Play.Tap("UpgradeMenu", "DialogYesBtnAction");
		Assert.Equal("SceneStore", Application.loadedLevelName);
	}

	[Fact]
	public void RateUsFromTheLevelCompletePanel()
	{
		Play.Level(1, 1);
		Play.Win();
		int cash = PreferenceManager.GetCash();

		// Maybe closes the panel and leaves it unrated; the button still opens it each time
		// afterwards.
		Play.Tap("LevelCompletePanel", "onRateUsPressed");
		Play.Tap("RateUs", "onMayBePressed");
		Assert.Null(GameObject.Find("RateUs"));
		Assert.False(PreferenceManager.getRatedUs());

		Play.Tap("LevelCompletePanel", "onRateUsPressed");
		// No counts as rated but pays nothing and opens no page.
		Play.Tap("RateUs", "onNoPressed");
		Assert.Null(GameObject.Find("RateUs"));
		Assert.True(PreferenceManager.getRatedUs());
		Assert.Equal(cash, PreferenceManager.GetCash());
		Assert.Null(Host.LastOpenedURL);

		Play.Tap("LevelCompletePanel", "onRateUsPressed");
		// Yes pays RATEUS_REWARD once and opens the store page of the game.
		Play.Tap("RateUs", "onYesPressed");
		Assert.Null(GameObject.Find("RateUs"));
		Assert.Equal(cash + Constant.RATEUS_REWARD, PreferenceManager.GetCash());
		Assert.Equal("market://details?id=com.example.traingame", Host.LastOpenedURL);
	}

	[Fact]
	public void WeaponStoreBrowseSelectBuyAndBack()
	{
		Play.Start();
		// Weapon 1, the Cluster, is marked bought, so it has no Buy button and can be selected.
		PreferenceManager.SetIsWeaponBought(1);
		Play.Tap("MainMenu", "ButtonStorePresssed");
		Assert.Equal("Mortar", Play.Text("Heading"));
		// Left on the first weapon stays on Mortar; the weapon list does not wrap.
		Play.Tap("Store", "OnLeftPressed");
		Assert.Equal("Mortar", Play.Text("Heading"));

		Play.Tap("Store", "OnRightPressed");
		Assert.Equal("Cluster", Play.Text("Heading"));
		Assert.Null(GameObject.Find("BuyButton"));
		Play.Tap("Store", "OnWeaponSelectPressed");
		Assert.Equal(Constant.BulletType.CLUSTER, Constant.CurrentBulletType);
		Play.Tap("Store", "OnRightPressed");
		Assert.Equal("Laser", Play.Text("Heading"));
		Assert.NotNull(GameObject.Find("BuyButton"));
		// Selecting the locked Laser keeps the Cluster as the current bullet type.
		Play.Tap("Store", "OnWeaponSelectPressed");
		Assert.Equal(Constant.BulletType.CLUSTER, Constant.CurrentBulletType);
		// Buy on a locked weapon takes no missile's price.
		Play.Tap("Store", "OnBuyPressed");
		Assert.Equal("50", Play.Text("CurrentCash"));

		// Three more steps right reach the Hunter Missile, which costs 20 cash: 50 - 20 = 30 and
		// the count goes from 3 to 4.
		Play.Tap("Store", "OnRightPressed");
		Play.Tap("Store", "OnRightPressed");
		Play.Tap("Store", "OnRightPressed");
		Assert.Equal("Hunter Missile", Play.Text("Heading"));
		Assert.Equal("You have 3 missiles", Play.Text("HunterCount"));
		Play.Tap("Store", "OnBuyPressed");
		Assert.Equal("30", Play.Text("CurrentCash"));
		Assert.Equal("You have 4 missiles", Play.Text("HunterCount"));
		// The next buy takes 30 to 10 with 5 missiles; the last finds 10 short of 20, so it
		// changes nothing and the coin offers replace the weapon container.
		Play.Tap("Store", "OnBuyPressed");
		Play.Tap("Store", "OnBuyPressed");
		Assert.Equal(10, PreferenceManager.GetCash());
		Assert.Equal(5, PreferenceManager.getHunterWeaponCount());
		Assert.Null(GameObject.Find("Container"));
		Assert.NotNull(GameObject.Find("InAppPanel"));

		Play.Tap("Store", "BackButtonPressed");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void CoinStoreOffersCallbackNextAndBack()
	{
		Play.Start();
		Play.Tap("MainMenu", "ButtonStorePresssed");
		// Four steps right reach the Hunter Missile, and three buys at 20 cash use up the 50 (50,
		// 30, 10), which brings up the coin offers.
		for (int i = 0; i < 4; i++)
		{
			Play.Tap("Store", "OnRightPressed");
		}
		for (int i = 0; i < 3; i++)
		{
			Play.Tap("Store", "OnBuyPressed");
		}
		Assert.Equal("2000", Play.Text("currentCurrency"));

		// Choosing an offer grants nothing; only the paid callback adds 25000, giving 27000, shown
		// in both currency texts.
		Play.Tap("InAppPanel", "Offer1Selected");
		Assert.Equal(2000, PreferenceManager.GetGameCoins());
		Play.StorePaid("sts.25kcoins");
		Assert.Equal(27000, PreferenceManager.GetGameCoins());
		Assert.Equal("27000", Play.Text("currentCurrency"));
		Assert.Equal("27000", GameObject.Find("InAppPanel").GetComponent<InAppScreenHandler>().containerCurrency.text);

		Play.Tap("InAppPanel", "BackButtonPressed");
		// Back from the offers loads the level store, which reads the same saved coins.
		Assert.Equal("SceneLevelStore", Application.loadedLevelName);
		Assert.Equal("27000", Play.Text("containerCurrency"));
		Assert.True(MoPubAndroid.BannerShown);
		Play.StorePaid("sts.noad");
		Assert.True(AdManager.AdsRemoved);
		Assert.False(MoPubAndroid.BannerShown);

		// The next button starts episode 1, level 1.
		Play.Tap("InAppPanel", "nextbuttonPressed");
		Assert.Equal("ep1lvl1", Application.loadedLevelName);
	}

	[Fact]
	public void AdsAndAnalytics()
	{
		Play.Start();
		Assert.True(MoPubAndroid.BannerShown);
		OpenUpgrades();
		// Opening the upgrades leaves a "main_menu" request and a "Level1:Upgrade" design event.
		Assert.Contains("main_menu", PlayHaven.PlayHavenManager.instance.Requests);
		Assert.Contains("Level1:Upgrade", GA.DesignEvents);
		Play.Tap("UpgradeMenu", "BackButtonPressed");
		Play.Tap("LevelMenu", "BackButtonPresses");
		// Going back up to the main menu asks for one interstitial; the full request list is then
		// checked in order, ending with "store_open" from the store button.
		Assert.Single(MoPubAndroid.InterstitialsRequested);
		Play.Tap("MainMenu", "ButtonStorePresssed");
		Assert.Equal(new[] { "game_launch", "main_menu", "main_menu", "store_open" }, PlayHaven.PlayHavenManager.instance.Requests);

		// The same way with ads removed before the launch: nothing is asked, the events still go.
		Play.Fresh();
		// Ads are saved as removed before Program.Start, so the launch, the menus and the store
		// request no banner, placement or interstitial, yet the design event is still sent.
		PreferenceManager.SaveIsAdsRemoved();
		Program.Start();
		OpenUpgrades();
		Play.Tap("UpgradeMenu", "BackButtonPressed");
		Play.Tap("LevelMenu", "BackButtonPresses");
		Play.Tap("MainMenu", "ButtonStorePresssed");
		Assert.False(MoPubAndroid.BannerShown);
		Assert.Empty(PlayHaven.PlayHavenManager.instance.Requests);
		Assert.Empty(MoPubAndroid.InterstitialsRequested);
		Assert.Contains("Level1:Upgrade", GA.DesignEvents);
	}

	[Fact]
	public void ProgressSurvivesSceneLoads()
	{
		Play.Start();
		Play.Tap("MainMenu", "ButtonStorePresssed");
		// 2000 + 25000 = 27000 coins; the Hunter buy below takes cash from 50 to 30 with 4
		// missiles.
		Play.StorePaid("sts.25kcoins");
		for (int i = 0; i < 4; i++)
		{
			Play.Tap("Store", "OnRightPressed");
		}
		Play.Tap("Store", "OnBuyPressed");
		Play.Tap("Store", "BackButtonPressed");

		OpenUpgrades();
		// Rate of fire costs 6500, leaving 20500 coins.
		Play.Tap("UpgradeMenu", "RateOfFireButtonAction");
		Play.Tap("UpgradeMenu", "nextbuttonPressed");
		Assert.Equal("ep1lvl1", Application.loadedLevelName);
		// Winning level 1 opens level 2, whose button then shows sprite id 3.
		Play.Win();
		Play.Tap("LevelCompletePanel", "onBackPressed");
		Play.Tap("LevelMenu", "BackButtonPresses");

		// The menu comes up again without rewriting anything, and every screen shows what was saved.
		Play.Tap("MainMenu", "ButtonPlayPresssed");
		Assert.Equal(3, GameObject.Find("LevelMenu").GetComponent<LevelLoad>().Levels[1].GetComponent<tk2dSprite>().spriteId);
		// The level-2 button opens the upgrades, whose rows show the saved level and coins.
		TapAt(280, 360, "LevelMenu", "LevelButtonPress");
		Assert.Equal("2", Play.Text("RateOfFireLevel"));
		Assert.Equal("20500", Play.Text("totalCoins"));
		// Yes loads the store; four steps right show the Hunter Missile with the cash and count
		// saved earlier.
		Play.Tap("UpgradeMenu", "DialogYesBtnAction");
		Play.Tap("Store", "OnRightPressed");
		Play.Tap("Store", "OnRightPressed");
		Play.Tap("Store", "OnRightPressed");
		Play.Tap("Store", "OnRightPressed");
		Assert.Equal("30", Play.Text("CurrentCash"));
		Assert.Equal("You have 4 missiles", Play.Text("HunterCount"));
	}

	// ---- Rules the jobs rest on ----

	[Fact]
	public void SavedMoneyStartsAtItsDefaultsAndNeverGoesBelowZero()
	{
		Play.Start();
		// The cash key does not exist until GetCash first reads it; that read saves the default of
		// 50.
		Assert.False(PlayerPrefs.HasKey("CASH"));
		Assert.Equal(50, PreferenceManager.GetCash());
		Assert.Equal(50, PlayerPrefs.GetInt("CASH"));
		Assert.Equal(2000, PreferenceManager.GetGameCoins());
		// Bought coins and game coins are one saved value.
		Assert.Equal(2000, PreferenceManager.GetCoins());
		// No grenades until a count is saved.
		Assert.Equal(0, PreferenceManager.GetGrenadeCount());

		// Every add clamps at zero: 50 - 80 gives 0 rather than -30, and 2000 - 2001 gives 0.
		PreferenceManager.addCash(-80);
		Assert.Equal(0, PreferenceManager.GetCash());
		PreferenceManager.addCash(15);
		Assert.Equal(15, PreferenceManager.GetCash());
		PreferenceManager.addGameCoins(-2001);
		Assert.Equal(0, PreferenceManager.GetGameCoins());
		// addCoins changes the same saved value as addGameCoins, so taking 1 from 0 still gives 0.
		PreferenceManager.addCoins(-1);
		Assert.Equal(0, PreferenceManager.GetGameCoins());
		PreferenceManager.addGameCoins(300);
		Assert.Equal(300, PreferenceManager.GetCoins());

		// Level 1 is always open; episode and level are joined without a separator in the key.
		Assert.True(PreferenceManager.GetIsLevelComplete(4, 1));
		// Episode 1 level 12 and episode 11 level 2 both make "112", so setting the first also
		// makes the second read as complete.
		Assert.False(PreferenceManager.GetIsLevelComplete(1, 12));
		PreferenceManager.SetIsLevelComplete(1, 12, true);
		Assert.True(PreferenceManager.GetIsLevelComplete(11, 2));
	}

	[Fact]
	public void NewGameAsksOnceYouHavePlayedAndWipesAllButTheBoughtCoinsEachTime()
	{
		Play.Start();
		// With no progress yet, New Game goes straight to the level menu without a dialog.
		Play.Tap("MainMenu", "ButtonPlayNewGamePresssed");
		Assert.Equal("LevelMenu", Application.loadedLevelName);
		Play.Tap("LevelMenu", "BackButtonPresses");
		// The like and the bought 25000 coins count as played progress, so the next New Game asks
		// first, and No keeps everything.
		Play.Tap("MainMenu", "ButtonFacebookPresssed");
		Play.StorePaid("sts.25kcoins");

		Play.Tap("MainMenu", "ButtonPlayNewGamePresssed");
		Play.Tap("MainMenu", "DialogNoBtnAction");
		Assert.Null(GameObject.Find("DialogPanel"));
		Assert.Equal("MainMenu", Application.loadedLevelName);
		// The loop wipes twice to show the bought 25000 is kept, not lost or counted again, on
		// each wipe: coins go back to 2000 + 25000, cash to 50, the like is cleared and the train
		// price returns to 8800.
		for (int game = 0; game < 2; game++)
		{
			Play.Tap("MainMenu", "ButtonPlayNewGamePresssed");
			Play.Tap("MainMenu", "DialogYesBtnAction");
			Assert.Equal("LevelMenu", Application.loadedLevelName);
			Assert.Equal(2000 + 25000, PreferenceManager.GetGameCoins());
			Assert.Equal(50, PreferenceManager.GetCash());
			Assert.False(PreferenceManager.GetHasLikedFB());
			Assert.Equal(8800, PreferenceManager.getTrainHealthUpgrade().getRequiredCoins());
			Play.Tap("LevelMenu", "BackButtonPresses");
		}
	}

	[Fact]
	public void UpgradeChecksTheStoredPriceAndStopsAtMax()
	{
		Play.Start();
		OpenUpgrades();

		// After a buy each row checks the next level's price: a coin short of it buys nothing.
		foreach (string row in new[] { "RateOfFire", "BulletDamage", "TrainHealthUpgrade" })
		{
			// The 100000 added always covers the level-2 price, so each row reaches level 2.
			PreferenceManager.addGameCoins(100000);
			Play.Tap("UpgradeMenu", row + "ButtonAction");
			// Adds the next price minus 1 minus the current coins, so the total lands at a coin
			// below the price; for rate of fire 10000, the total becomes 9999.
			PreferenceManager.addGameCoins(int.Parse(Play.Text("CoinsFor" + row)) - 1 - PreferenceManager.GetGameCoins());
			Play.Tap("UpgradeMenu", row + "ButtonAction");
			Assert.Equal("2", Play.Text(row + "Level"));
			Assert.NotNull(GameObject.Find("DialogPanel"));
			Play.Tap("UpgradeMenu", "DialogNoBtnAction");
		}

		// Four more buys take bullet damage to its max of 6: 36000 + 96000 + 280000 + 800000.
		PreferenceManager.addGameCoins(2000000 - PreferenceManager.GetGameCoins());
		// After each buy the row shows the price of the following level, and MAX once level 6 is
		// reached.
		string[] shown = new string[] { "96000", "280000", "800000", "MAX" };
		for (int i = 0; i < 4; i++)
		{
			Play.Tap("UpgradeMenu", "BulletDamageButtonAction");
			Assert.Equal(shown[i], Play.Text("CoinsForBulletDamage"));
		}
		Assert.Equal(2000000 - 1212000, PreferenceManager.GetGameCoins());

		// At max with enough coins: nothing is charged and nothing changes.
		Play.Tap("UpgradeMenu", "BulletDamageButtonAction");
		Assert.Equal("MAX", Play.Text("CoinsForBulletDamage"));
		Assert.Equal("6", Play.Text("BulletDamageLevel"));
		Assert.Equal(788000, PreferenceManager.GetGameCoins());
		Assert.Null(GameObject.Find("DialogPanel"));

		// Opened again, the screen shows the next prices, and MAX at the top level.
		Play.Tap("UpgradeMenu", "BackButtonPressed");
		TapAt(160, 360, "LevelMenu", "LevelButtonPress");
		Assert.Equal("10000", Play.Text("CoinsForRateOfFire"));
		Assert.Equal("31000", Play.Text("CoinsForTrainHealthUpgrade"));
		Assert.Equal("MAX", Play.Text("CoinsForBulletDamage"));
	}

	[Fact]
	public void EpisodeCarouselWrapsBothWays()
	{
		Play.Start();
		SelectEpisode menu = GameObject.Find("EpisodeMenu").GetComponent<SelectEpisode>();

		// Next from episode 1 shows 4, 5, 1; next again 3, 4, 5.
		Swipe(300, 500, 290);
		Assert.Equal("Episode_04_locked_small_image", menu.Episode[0].GetComponent<tk2dSprite>().GetCurrentSpriteDef().name);
		Assert.Equal("Episode_unlocked_small_image", menu.Episode[2].GetComponent<tk2dSprite>().GetCurrentSpriteDef().name);
		Swipe(300, 500, 290);
		Assert.Equal("episode_04_large_locked", CentreEpisode());

		// Back from 4 to 5, then past the last: 5, 1, 2, then 1, 2, 3.
		Swipe(500, 300, 290);
		Assert.Equal("episode_05_large_locked", CentreEpisode());
		Swipe(500, 300, 290);
		Assert.Equal("Episode_05_locked_small_image", menu.Episode[0].GetComponent<tk2dSprite>().GetCurrentSpriteDef().name);
		Assert.Equal("Episode_unlocked_large_image", CentreEpisode());
		Assert.Equal("Episode_02_locked_small_image", menu.Episode[2].GetComponent<tk2dSprite>().GetCurrentSpriteDef().name);
		Swipe(500, 300, 290);
		Assert.Equal("episode_02_large_locked", CentreEpisode());

		// A short drag turns nothing; the slots keep their episode numbers for a tap.
		Swipe(400, 480, 290);
		Assert.Equal("episode_02_large_locked", CentreEpisode());
		// Each slot's name is its episode number, and the tap handler reads it: the tap at x 200
		// hits the left slot, named "1", and opens episode 1.
		Assert.Equal(new[] { "1", "2", "3" }, new[] { menu.Episode[0].name, menu.Episode[1].name, menu.Episode[2].name });
		TapAt(200, 290, "EpisodeMenu", "EpisodePressed");
		Assert.Equal("LevelMenu", Application.loadedLevelName);
		Assert.Equal(1, Constant.CURRENT_EPISODE);
	}

	[Fact]
	public void PurchasesStayUnpaidUntilTheStoreCallback()
	{
		Play.Start();
		Play.Tap("MainMenu", "ButtonStorePresssed");
		// The restore, remove-ads and coin buttons only ask the store; no coins, purchased coins
		// or ad removal are granted before a callback.
		Play.Tap("Store", "OnRestorePurchasePressed");
		Play.Tap("Store", "OnAdsRemovedPressed");
		for (int i = 0; i < 4; i++)
		{
			Play.Tap("Store", "OnRightPressed");
		}
		for (int i = 0; i < 3; i++)
		{
			Play.Tap("Store", "OnBuyPressed");
		}
		Assert.Equal(2000, PreferenceManager.GetGameCoins());
		Assert.Equal(0, PreferenceManager.GetPurchasedCoins());
		Assert.False(AdManager.AdsRemoved);

		// Only StoreKit's callbacks grant: a purchase, then a restore that lists products.
		Play.StorePaid("sts.2000kcoins");
		Assert.Equal(2002000, PreferenceManager.GetGameCoins());
		Assert.Equal(2000000, PreferenceManager.GetPurchasedCoins());
		Assert.Equal("2002000", Play.Text("currentCurrency"));
		// A restore names its products in one comma-separated string; each is granted, ads are
		// removed and 125000 coins are added, giving 2127000.
		GameObject.Find("StoreKitManager").SendMessage("productsRestoredEvent", "sts.noad,sts.125kcoins");
		Host.Step();
		Assert.True(AdManager.AdsRemoved);
		Assert.Equal(2127000, PreferenceManager.GetGameCoins());
	}
}
