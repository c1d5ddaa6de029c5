using UnityEngine;

public class TapJoyScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// The static flag makes connect run once per app run even if this script appears in
		// several scenes.
		if (!AdManager.TAPJOY_INIT) {
			AdManager.TAPJOY_INIT = true;
			// TapJoy
			#region Tapjoy On
			TapjoyPlugin.EnableLogging(false);
			// Callbacks go to a GameObject named "GOTapJoy", which must exist in the scene.
			TapjoyPlugin.SetCallbackHandler("GOTapJoy");
			TapjoyPlugin.RequestTapjoyConnect("YOUR_TAPJOY_APP_ID", "YOUR_TAPJOY_SECRET_KEY");
			#endregion
		}	
	}
	
	//Bind the Tapjoy Connect event handlers on awake.
	void Awake () {
		print ("Awaking and adding Tapjoy Events"); 
		// Handlers are added on every Awake and removed in OnDestroy.
		TapjoyPlugin.connectCallSucceeded += HandleTapjoyConnectSuccess;
		TapjoyPlugin.connectCallFailed += HandleTapjoyConnectFail;
	}
	
	void onDisable () {
	}

	void OnDestroy () {
		TapjoyPlugin.connectCallSucceeded -= HandleTapjoyConnectSuccess;
		TapjoyPlugin.connectCallFailed -= HandleTapjoyConnectFail;
	}
	
	//Tapjoy Connect call succeed handler.
	public void HandleTapjoyConnectSuccess () {
		Debug.Log ("****** TAPJOY       CONNECTED ***************");
	}	
	
	//Tapjoy Connect call failed event handler.
	public void HandleTapjoyConnectFail () {
		Debug.Log ("****** TAPJOY       FAILED :( ***************");
	}
	// Update is called once per frame
	void Update () {
	
	}
}
