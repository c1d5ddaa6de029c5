/*
 * Runs the level-select screen. Start marks levels whose completion flag is set with sprite id 3
 * and caches page positions, and swipes longer than 100 pixels or the page button tween between
 * two pages held in LevelUpTo10 and LevelUpTo20. isAnimationComplete blocks input from the start
 * of a page tween until DoneAnimation runs as its completion callback, while current, down and
 * isDownPressed track which page is shown. A pressed level collider is mapped to a level number by
 * its name, and only flagged levels start a run, by way of the upgrade scene.
 */
using UnityEngine;

public class LevelLoad : MonoBehaviour {

	public GameObject LevelUpTo10;
	public GameObject LevelUpTo20;
	public GameObject LevelUpTo30;
	public GameObject[] Levels;
	public GameObject EpisodeMenu;
	public GameObject NextBackButton;
	GameObject LevelHud;
	bool isDownPressed;

	int down = 0;
	int up = 0;

	private GameObject LeveltoUnlock;
	
	
	private float PAGE_MOVE_TIME = 0.5f;

	private float startPos;

	private bool  isAnimationComplete = true;
	private int current = 1;

	Vector3 Pos10,Pos20,Pos30;
	// Use this for initialization
	void Start () {

		Constant.Current_Scene = Constant.Scenes.LevelSelect;

		// Levels needs at least Constant.LEVELS_MADE entries; level i+1 maps to index i.
		for (int i=0; i < Constant.LEVELS_MADE; i ++) {
				
			if (PreferenceManager.GetIsLevelComplete (Constant.CURRENT_EPISODE, i+1))
			{
				Levels[i].GetComponent<tk2dSprite>().spriteId = 3;
			}

			Levels[i].transform.GetChild(0).gameObject.SetActive(true);
		}
		Pos10 = LevelUpTo10.transform.position;
		Pos20 = LevelUpTo20.transform.position;
		AdManager.ShowPHContent ("main_menu");
	}

	// Update is called once per frame
	void Update () {

		if(!isAnimationComplete) {
			return;
		}
		if(Input.GetMouseButtonDown(0)){
			startPos = Input.mousePosition.x;
		}
		else if(Input.GetMouseButtonUp(0)){
			// Pixel distance between press and release: more than 100 to the right goes back a
			// page, more than 100 to the left goes forward.
			float distance = Input.mousePosition.x - startPos;
			if(distance > 100f) {
				UpButtonPressed();
			} else if( distance < -100f){
			 	DownButtonPressed();
			}
		}
		
	}

	void LevelButtonPress(){
		Constant.isLeverAnimationStarted = false;
		Constant.isPropAnimationStarted = false;
		RaycastHit hit;
		
		if(Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out hit)){
			string levelNumber = hit.collider.name;
			// Collider names must be plain integers such as "7", or int.Parse throws.
			int level = int.Parse(levelNumber);			
			if (PreferenceManager.GetIsLevelComplete (Constant.CURRENT_EPISODE, level))
			{
				Constant.CURRENT_LEVEL = level;
				// Zeroing these counters here is what lets the level-complete screen total only
				// this run's kills.
				Constant.bikeCount = 0;
				Constant.carCount = 0;
				Constant.cannonBallCount = 0;
				Constant.trainHopperLauncherCount = 0;
				Constant.tank1Count = 0;
				Constant.tank2Count = 0;
				Constant.chinokCount = 0;
				Constant.hangGliderCount = 0;
				Constant.helicopterCount = 0;
				
				Constant.isLevelSelected = true;
				Application.LoadLevel(Constant.SceneNames.UpgradeScene);
			}
		}
	}

	void DownButtonPressed(){
		// The first call opens page two; a second call while it is open resets the flag and goes
		// back, so one button toggles the pages.
		if(!isDownPressed) {
			isDownPressed = true;
			bool IsRight = false;
			down++;
			if(down >1) {
				down = 1;
				IsRight = true;
			}
			
			print(down);
			if(down == 1) {
				isAnimationComplete = false;
				NextBackButton.transform.collider.enabled = false;
				iTween.MoveTo(LevelUpTo10,iTween.Hash("position",new Vector3(-779.5649f,0,-5.56f),"islocal", true, "time", PAGE_MOVE_TIME, "oncomplete", "DoneAnimation","oncompletetarget", gameObject,"oncompleteparams", LevelUpTo10));
				LevelUpTo20.SetActive(true);
				NextBackButton.transform.localRotation = Quaternion.Euler(new Vector3(0,180,0));
				current = 2;
			}
		}
		else {
			isDownPressed = false;
			UpButtonPressed();
		}
		if(current > 2) {
			current = 2;
		}
	}
	
	void UpButtonPressed() {
		print (current);
		switch(current) {
			
		// Only page two can go back; on page one this does nothing.
		case 2:
			isAnimationComplete = false;
			NextBackButton.transform.collider.enabled = false;
			iTween.MoveTo(LevelUpTo20,iTween.Hash("position",new Vector3(779.5649f,0,-5.56f),"islocal", true, "time", PAGE_MOVE_TIME, "oncomplete", "DoneAnimation","oncompletetarget", gameObject,"oncompleteparams", LevelUpTo20));
			LevelUpTo10.SetActive(true);
			NextBackButton.transform.localRotation = Quaternion.Euler(new Vector3(0,0,0));
			current = current-1;
			down = down-1;
			isDownPressed = false;
			break;
			
		default:
			break;
		}
	}
	
	/// <summary>
	/// iTween passes the page that moved as oncompleteparams; it is hidden and reset to page one's
	/// start position so both pages start from the same place.
	/// </summary>
	void DoneAnimation(GameObject page){
		NextBackButton.transform.collider.enabled = true;
		print("Completed");
		isAnimationComplete = true;
		page.SetActive(false);
		page.transform.position = Pos10;
	}

	public void backForLevelMenuPressed() {
		Application.LoadLevel(Constant.SceneNames.MainMenu);
	}
	
	public void UpgradeButtonPressed() {
		Application.LoadLevel(Constant.SceneNames.UpgradeScene);
	}
	public void BackButtonPresses()
	{
		Application.LoadLevel(Constant.SceneNames.MainMenu);
	}
	
	public void showComingSoonTxt() {
		if(GameObject.Find("comingSoonTxt") != null) {
			TextMesh MyText = GameObject.Find("comingSoonTxt").GetComponent<TextMesh>();
			Color currTextMeshColor = MyText.color;
			currTextMeshColor.a = 255;
			MyText.color = currTextMeshColor;
		}
		// Hides the text again one second later.
		Invoke("hideComingSoonText",1.0f);
	}
	
	void hideComingSoonText () {
		if(GameObject.Find("comingSoonTxt") != null) {
			TextMesh MyText = GameObject.Find("comingSoonTxt").GetComponent<TextMesh>();
			Color currTextMeshColor = MyText.color;
			currTextMeshColor.a = 0;
			MyText.color = currTextMeshColor;
		}
	}
}
