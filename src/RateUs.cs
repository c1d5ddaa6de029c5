/*
 * Handles the buttons of a rate prompt: Maybe only hides it, No records it as answered, and Yes
 * also adds Constant.RATEUS_REWARD cash and opens a store URL before hiding.
 */
using UnityEngine;

public class RateUs : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void onMayBePressed()
	{
		Debug.Log ("MayBe");
		gameObject.SetActive(false);
	}

	void onYesPressed()
	{
		Debug.Log ("Yes");
		PreferenceManager.addCash (Constant.RATEUS_REWARD);
		Application.OpenURL("market://details?id=com.example.traingame");
		
		PreferenceManager.hasRatedUs ();
		gameObject.SetActive(false);
	}

	void onNoPressed()
	{
		Debug.Log ("No");
		PreferenceManager.hasRatedUs ();
		gameObject.SetActive(false);

	}
}
