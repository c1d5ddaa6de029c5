// Stand-in for the Tapjoy service (TapjoyPlugin, TapjoyPluginAndroid), written from the game's calls.
// It logs the connect requests; a connect never succeeds (no event is raised).
using System;
using UnityEngine;

public static class TapjoyPlugin
{
#pragma warning disable 67 // never raised: there is no service to answer
	public static event Action connectCallSucceeded;
	public static event Action connectCallFailed;
#pragma warning restore 67

	public static void EnableLogging(bool enable)
	{
	}

	public static void SetCallbackHandler(string handlerName)
	{
	}

	public static void RequestTapjoyConnect(string appID, string secretKey)
	{
		Debug.Log("Tapjoy: connect requested (no service here)");
	}
}

public static class TapjoyPluginAndroid
{
	public static void RequestTapjoyConnect(string appID, string secretKey)
	{
		Debug.Log("Tapjoy (Android): connect requested (no service here)");
	}
}
