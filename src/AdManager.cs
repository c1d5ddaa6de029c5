/*
 * Holds static ad and store settings plus shared ad state, and wraps the banner, interstitial,
 * Tapjoy and PlayHaven calls in static methods that game screens call directly. Most display paths
 * first check AdsRemoved, which reads a flag saved in PlayerPrefs, so once it is stored ads stay
 * off in later sessions too. Banner and interstitial calls go through MoPubAndroid and swallow any
 * exception, so a plugin failure leaves the game running with no ad. Interstitials are shown only
 * when MoPubAndroidManager already reports IS_READY; otherwise a request is made and a later call
 * shows the ad.
 */
using UnityEngine;

public class AdManager
{
	public const string PACKAGE_NAME = "com.examplestudio.santa.doctor.kids";
    //Tapjoy Account
	public const string TAPJOY_APP_SECRET_KEY = "YOUR_TAPJOY_SECRET_KEY";
	public const string TAPJOY_APP_ID = "YOUR_TAPJOY_APP_ID";
    //Facebook
	public const string FB_SCREENSHOT = "screenshot1.png";
	public const string FB_GAMELINK = "https://play.google.com/store/apps/details?id=com.examplestudio.princess.beauty.salon";
	public const string FB_GAMENAME = "Doctor Story Kids";
	public const string FB_GAMEPIC = "";
	public const string FB_CAPTION = "";
	public const string FB_LIKE = "https://www.facebook.com";
	public const int TOTAL_PATIENT = 4;
    //ChartBoost Account
	public const string CB_APPID = "YOUR_CHARTBOOST_APP_ID";
	public const string CB_APPSIGNATURE = "YOUR_CHARTBOOST_APP_SIGNATURE";
    //Admob account
	public const string ADMOB_PUBID = "YOUR_ADMOB_PUBLISHER_ID";
    //PlayHaven constants
	public const string PH_GAMELAUNCH = "game_launch";
	public const string PH_GAMERESUME = "game_resume";
	public const string PH_GAMEMAINMENU = "main_menu";
	public const string PH_GAMELEVELCOMPLETE = "level_complete";
	public const string PH_STOREOPEN = "store_open";
	
    public const string TAG_MOPUB = "mopub";
    
    //Moboqo constants
    public const int MOBOQOADUNITID_ANDROID = 0;
	public const int MOBOQOADUNITID_IOS = 0;
	public const int MOBOQO_DIVIDER = 4;
    //Logbuck Constants
	public const string LB_BANNDERAD_ID = "YOUR_LOGBUCK_BANNER_ID";
	public const string LB_NOTIFICATION_ID = "YOUR_LOGBUCK_NOTIFICATION_ID";
	public const int LB_DIVIDER = 3;
    //Airpush Constants
	public const string AIRPUSH_APIKEY = "YOUR_AIRPUSH_API_KEY";
    //Mopub Account
	public const int P_ANDROID = 0;
	public const int P_AMAZON = 1;
	/// <summary>
	/// Holds the same value as P_ANDROID.
	/// </summary>
	public const int PLATFORM = 0;
	public const string MP_BannerAd = "YOUR_MOPUB_BANNER_AD_UNIT_ID";
	public const string MP_AllInterstitial = "YOUR_MOPUB_INTERSTITIAL_AD_UNIT_ID";
 	/// <summary>
 	/// Resolves at compile time to the same string as TAG_MOPUB.
 	/// </summary>
 	public const string PH_ADTAG = TAG_MOPUB;
    
    

    public static bool Islaunched = false;
    public static bool isRateUsShowing = false;

	//Tap Joy
    public static bool TAPJOY_INIT = false;
	public static int[] Character_Array = new int[]{ 10, 9, 0, 11};
    //Admob
    public static bool areAdsInit = false;
    public static bool isAdmobCalled = false;
    public static bool isBannerLoaded = false;
    public static int AD_COUNT = 0;
    //Moboqo
    public static bool areAdsInitialized = false;
    public static bool isMoboqoLoaded = false;
    //Logbuck
    public static bool isExitPressed = false;
    public static bool showInterstatialWhenLoaded = false;


	/// <summary>
	/// Stored in PlayerPrefs under the ADS_REMOVED key. A missing key reads as 0, so on a fresh
	/// install ads stay on until 1 is stored.
	/// </summary>
	public static bool AdsRemoved
	{
		get	
		{
			return PlayerPrefs.GetInt(PreferenceManager.SharedPreference.ADS_REMOVED, 0) == 1;
		}
		set
		{
			PlayerPrefs.SetInt(PreferenceManager.SharedPreference.ADS_REMOVED , 1);
		}
	}


    ///CHARTBOOST METHODS
    public static void cacheChartBoost()
    {
    }

    public static void showChartBoost()
    {
    }

    //Tap Joy
    public static void initTapJoy()
    {

        // Connects only while ads are on, so after removal this method never contacts Tapjoy.
        if (!AdsRemoved)
        {
            TapjoyPluginAndroid.RequestTapjoyConnect(TAPJOY_APP_ID, TAPJOY_APP_SECRET_KEY);
        }
    }

    public static void TapJoyEngagement(GameState gameState)
    {
    }

    public static void loadBanner()
    {
        if (!AdsRemoved)
        {
            try
            {
                // The flag is set before the banner call, so it reads true even if createBanner
                // throws and the catch below discards the error.
                isBannerLoaded = true;
                MoPubAndroid.createBanner(MP_BannerAd, MoPubAdPlacement.BottomCenter);
                // Passing false makes the banner visible; hideAdmob passes true to hide it.
                MoPubAndroid.hideBanner(false);
            }
            catch
            {
            }
        }
    }

	public static void showAdmob()
	{
        Debug.Log("Constants,adsremoves");
        Debug.Log(AdsRemoved);
		  // Creates the same bottom-centre banner as loadBanner but leaves isBannerLoaded
		  // unchanged; the debug lines above print the flag on every call.
		  if (!AdsRemoved)
		  {
             
		    try {
		    MoPubAndroid.createBanner(MP_BannerAd, MoPubAdPlacement.BottomCenter);
	        MoPubAndroid.hideBanner (false);
		    }
		    catch {}
		  }
	}

	public static void hideAdmob()
	{
        // Hides whether or not ads were removed, so calling it when no banner exists has no
        // effect; the store calls it before opening the purchase panel.
        try
        {
            MoPubAndroid.hideBanner (true);
        }catch {}
	}

    public static void showInterstitial()
    {
        if (!AdsRemoved)
        {
            try{
            MoPubAndroid.requestInterstitalAd(MP_AllInterstitial);	
			// The request and the readiness check run in the same call, so this shows only an
			// interstitial that had already finished loading.
			if (MoPubAndroidManager.INTERSTITIAL_AD_STATE == MoPubAndroidManager.INTERSTITIAL_STATES.IS_READY)
				MoPubAndroid.showInterstitalAd();
            }catch{}
        }
    }

    public static void ShowPHContent(string tag)
    {
        if (!AdsRemoved)
        {
           Debug.Log("showing PH tag : " + tag);
            // Tags are strings such as the PH_ constants; the store screen passes "store_open"
            // from its Start.
            PlayHaven.PlayHavenManager.instance.ContentRequest(tag);
        }
    }

    //Mopub
    public static void LoadMopubInterstitial()
    {
        try
        {
            // Skips a new request while one is loading or an ad is ready, so repeated calls do not
            // stack requests; this method does not check AdsRemoved.
            if (MoPubAndroidManager.INTERSTITIAL_AD_STATE == MoPubAndroidManager.INTERSTITIAL_STATES.IS_BEING_LOADED || MoPubAndroidManager.INTERSTITIAL_AD_STATE == MoPubAndroidManager.INTERSTITIAL_STATES.IS_READY)
            {
            }
            else
            {
                Debug.Log("+++++++++++ Android Interstitial+++++++++++++++");
                MoPubAndroid.requestInterstitalAd(MP_AllInterstitial);
            }
        }
        catch
        {
        }
    }

    public static void ShowMopubInterstitial()
    {
        if (!AdsRemoved)
        {
            try
            {
                
                // Requests only when no ad is ready, then shows at once if one is. A call with
                // nothing loaded just starts loading, and a later call displays it.
                if (MoPubAndroidManager.INTERSTITIAL_AD_STATE != MoPubAndroidManager.INTERSTITIAL_STATES.IS_READY)
                {
                    MoPubAndroid.requestInterstitalAd(MP_AllInterstitial);
                }
                else
                {
                    Debug.Log("Interstitial is already loaded");
                }
                if (MoPubAndroidManager.INTERSTITIAL_AD_STATE == MoPubAndroidManager.INTERSTITIAL_STATES.IS_READY)
                {
                    Debug.Log("+++++++++++ Android Interstitial+++++++++++++++");
                    MoPubAndroid.showInterstitalAd();
                }
            }catch{}
        }
    }

}
