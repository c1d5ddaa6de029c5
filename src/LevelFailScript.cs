/*
 * Controls the level-failed panel: Start hides the pause button, which needs an object tagged
 * ButtonPause to exist, and the handlers go to the main menu, reload the same level, or, after a
 * purchased continue, refill bullets, show the pause button again and destroy the panel.
 */
using UnityEngine;

public class LevelFailScript : MonoBehaviour {
	
	
	private int tempEpi;
	private int tempLevel;
	private GameObject pauseButton;
	
	// Use this for initialization
	void Start () {
		Constant.Current_Scene = Constant.Scenes.LevelFail;
		pauseButton = GameObject.FindGameObjectWithTag("ButtonPause");
		pauseButton.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	
	public void onBackPressed()
	{
		Constant.isGamePaused = false;
		Application.LoadLevel("MainMenu");
	}
	
	public void onContinuePressed(){
		
	}
	
	public void onRetryPressed()
	{
		Application.LoadLevel("ep" + Constant.CURRENT_EPISODE + "lvl" +  Constant.CURRENT_LEVEL);
	}
	
	private void OnEnable () {
	}
	
	private void OnDisable() {
	}
	
	public void ContinuePurchased(){
		PlayerControlScript pcs = GameObject.FindGameObjectWithTag ("PlayerScript").gameObject.GetComponent<PlayerControlScript> ();
		pcs.setBullets();
		pauseButton.SetActive(true);
		Destroy(this.gameObject);
	}
}
