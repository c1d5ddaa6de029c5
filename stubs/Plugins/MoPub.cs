// Stand-in for the MoPub ads service (MoPubAndroid, MoPubAndroidManager, MoPubAdPlacement), written from the game's
// calls. No ad is shown: it logs and records what it was asked; no interstitial is ever ready.
using System.Collections.Generic;
using UnityEngine;

public enum MoPubAdPlacement
{
	BottomCenter
}

public static class MoPubAndroidManager
{
	public enum INTERSTITIAL_STATES { IS_NOT_READY, IS_BEING_LOADED, IS_READY }

	public static INTERSTITIAL_STATES INTERSTITIAL_AD_STATE = INTERSTITIAL_STATES.IS_NOT_READY;
}

public static class MoPubAndroid
{
	public static bool BannerShown;
	public static readonly List<string> InterstitialsRequested = new List<string>();

	public static void Reset()
	{
		BannerShown = false; InterstitialsRequested.Clear();
	}

	public static void createBanner(string adUnitId, MoPubAdPlacement position)
	{
		Debug.Log("MoPub: banner " + adUnitId + " at " + position);
		BannerShown = true;
	}

	public static void hideBanner(bool shouldHide)
	{
		Debug.Log("MoPub: hide banner " + shouldHide);
		BannerShown = !shouldHide;
	}

	public static void requestInterstitalAd(string adUnitId)
	{
		Debug.Log("MoPub: interstitial requested " + adUnitId);
		InterstitialsRequested.Add(adUnitId);
	}

	public static void showInterstitalAd()
	{
		Debug.Log("MoPub: interstitial show asked (none ready)");
	}
}
