/*
 * Runs the main menu. Start writes default upgrade values once per install, resets menu state,
 * swaps in a fresh GameState object from Resources and slides the button groups in one after
 * another, while button handlers set Constant state and load the level menu or the store. The
 * new-game path asks for confirmation once the player has played, and its yes handler clears all
 * saved preferences while keeping purchased coins. isPlayPressed is static so the static
 * OnDoorClosed can read it, and an event subscription held only while enabled reacts to ad-removal
 * status.
 */
using UnityEngine;
using System.Collections;

public class MainMenuScript : MonoBehaviour {

	GameObject DoorUp;
	GameObject DoorDown;
	GameObject PlayBtn;
	GameObject StoreBtn;

	public GameObject EpisodeMenu;
	public GameObject StoreMenu;

	public GameObject DialogPanel;
	
	private static bool isPlayPressed = false;

	
	// Use this for initialization
	void Start () {
		// Constant.isUpgradeCalled limits the check to once per run; the saved flag limits the
		// write to once until preferences are cleared.
		if (!Constant.isUpgradeCalled) {
			Constant.isUpgradeCalled = true;
			if (!PreferenceManager.getIsDefaultValuesAdded ()) {
				setUpgradesValue();
			}
		}
		StartCoroutine(animateButtons());
		// -1 is read as no saved count, which gets a starting value of 3.
		if(PreferenceManager.getHunterWeaponCount() == -1) {
			PreferenceManager.saveHunterWeaponCount(3);
		}
		AdManager.showAdmob();
		Constant.Current_Scene = Constant.Scenes.MainMenu;
		// The old GameState is removed before a new one is made so returning to the menu keeps one
		// copy; only the first object with that tag is found.
		DestroyPrevGameState ();
		Instantiate (Resources.Load ("GameState"));
		if (Constant.isMusicEnabled) {
			Constant.pauseMenuMusic (false);
		}
		SelectEpisode.isEpisodeSelected = false;
		isPlayPressed = false;
		SelectEpisode.isEpisodeSelected = false;
		// The launch ad runs on the first menu visit of a run; later visits show an interstitial
		// instead.
		if(!AdManager.Islaunched)
		{
			AdManager.Islaunched = true;
			AdManager.ShowPHContent ("game_launch");
		}
		else
		{
			AdManager.ShowMopubInterstitial();
		}
	}
	
	public IEnumerator animateButtons(){
		// Each group is pushed off its place, then tweened back one per second; targets come from
		// the shifted local coordinates, so the x offsets cancel while mainmenubtns2 ends 50 lower
		// and Play 40 lower.
		GameObject.Find("mainmenubtns").transform.localPosition = new Vector3(GameObject.Find("mainmenubtns").transform.localPosition.x - 200,GameObject.Find("mainmenubtns").transform.localPosition.y - 250, 1);
		GameObject.Find("mainmenubtns2").transform.localPosition = new Vector3(GameObject.Find("mainmenubtns2").transform.localPosition.x - 250,GameObject.Find("mainmenubtns2").transform.localPosition.y + 250, 1);
		GameObject.Find("Logo").transform.localPosition = new Vector3(GameObject.Find("Logo").transform.localPosition.x + 450,GameObject.Find("Logo").transform.localPosition.y, 1);
		GameObject.Find("Play").transform.localPosition = new Vector3(GameObject.Find("Play").transform.localPosition.x - 300,GameObject.Find("Play").transform.localPosition.y, 1);

		iTween.MoveTo(GameObject.Find("mainmenubtns2"),new Vector3(GameObject.Find("mainmenubtns2").transform.localPosition.x + 250,GameObject.Find("mainmenubtns2").transform.localPosition.y - 300,-2), 1);
		yield return new WaitForSeconds(1);
		iTween.MoveTo(GameObject.Find("mainmenubtns"),new Vector3(GameObject.Find("mainmenubtns").transform.localPosition.x + 200,GameObject.Find("mainmenubtns").transform.localPosition.y + 250,-2), 1);
		yield return new WaitForSeconds(1);
		iTween.MoveTo(GameObject.Find("Logo"),new Vector3(GameObject.Find("Logo").transform.localPosition.x - 450,GameObject.Find("Logo").transform.localPosition.y,-2), 1);
		yield return new WaitForSeconds(1);
		iTween.MoveTo(GameObject.Find("Play"),new Vector3(GameObject.Find("Play").transform.localPosition.x + 300,GameObject.Find("Play").transform.localPosition.y -40,-2), 1);
		yield return new WaitForSeconds(1);

	}

	void Update () {

	}
		
	private void ButtonPlayPresssed(){
		Constant.Current_Scene = Constant.Scenes.EpisodeSelect;
		isPlayPressed = true;
		ResetMovement ();
		Constant.isUserPlayedGame = true;
		Constant.CURRENT_EPISODE = 1;
		Application.LoadLevel("LevelMenu");
	}

	private void ButtonPlayNewGamePresssed(){
		// Asks for confirmation only after a game has been played, since yes wipes saved progress.
		if (Constant.isUserPlayedGame) {
			DialogPanel.SetActive (true);
		} else {
			ButtonPlayPresssed ();
		}
	}

	public void DialogYesBtnAction(){
		int coins = PreferenceManager.GetPurchasedCoins ();
		// Clearing all prefs would wipe purchased coins, so they are read first and added back
		// after, to the game coins and to the purchased total.
		PlayerPrefs.DeleteAll ();
		Constant.isUserPlayedGame = true;
		Constant.Current_Scene = Constant.Scenes.EpisodeSelect;
		isPlayPressed = true;
		ResetMovement ();
		PreferenceManager.addGameCoins(coins);
		PreferenceManager.setPurchasedCoins(coins);
		// DeleteAll also cleared the defaults-written flag, so the upgrade defaults are written
		// again here.
		setUpgradesValue ();
		Constant.CURRENT_EPISODE = 1;
		Application.LoadLevel("LevelMenu");
	}

	public void DialogNoBtnAction(){
		DialogPanel.SetActive (false);
	}
	
	
	public static void OnDoorClosed() {

		Debug.Log("Doors Are Closed");
		// With play pressed this only logs; otherwise the store scene is loaded.
		if(isPlayPressed){
			Debug.Log("Here");
		}else if(!isPlayPressed){
			Application.LoadLevel("SceneStore");
		}
	}

	private void ButtonFacebookPresssed(){

		// The cash reward is paid once, guarded by a saved flag; the page opens every time.
		if( !PreferenceManager.GetHasLikedFB() ) {
			PreferenceManager.addCash(Constant.FB_LIKE_CASH_REWARD);
			PreferenceManager.SetHasLikedFB();
		}
		Application.OpenURL( "https://www.facebook.com/examplestudiopage" );

	}
	
	private void ButtonSoundPresssed(){
		Constant.handleSound ();
		Debug.Log("SoundPressed");
	}
	private void ButtonAdsPresssed(){
		Debug.Log("AdsRemovePressed");
	}
	private void ButtonHelpPresssed(){
		Debug.Log("HelpPressed");
	}

	private void ButtonStorePresssed(){
		Constant.storetoGamePlay = false;
		Constant.Current_Scene = Constant.Scenes.Store;
		isPlayPressed = false;
		Debug.Log("StorePressed");
		Application.LoadLevel("SceneStore");
	}
	
	private void StartGateMovement() {
		PlayBtn = GameObject.Find("Play_btn");
		StoreBtn = GameObject.Find("Store_btn");
		PlayBtn.SetActive (false);
		StoreBtn.SetActive (false);
		DoorUp = GameObject.Find("door-up");
		DoorUp.GetComponent<RandomMovement>().enabled=true;
		DoorDown = GameObject.Find("door-bottom");
		DoorDown.GetComponent<RandomMovement>().enabled=true;
	}

	
	private void setUpgradesValue () {
		PreferenceManager.setIsDefaultValuesAdded ();
		print ("setUpgradesValue");
		// One object is reconfigured and passed for each of the five upgrades in turn, each time
		// with required and default coins equal and current level 1.
		UpgradeItemsBO upgPO = new UpgradeItemsBO();
		/*
		 *  Rate of fire upgrade intialization
		 */
		upgPO.setRequiredCoins(6500);
		upgPO.setDefaultCoins(6500);
		upgPO.setDefaultLevel(1);
		upgPO.setCurrentLevel(1);
		upgPO.setMaxLevel(11);
		PreferenceManager.setRateOfFire(upgPO);
		
		/*
		 *  Bullet damage upgrade intialization
		 */
		
		upgPO.setRequiredCoins(10000);
		upgPO.setDefaultCoins(10000);
		upgPO.setDefaultLevel(1);
		upgPO.setCurrentLevel(1);
		upgPO.setMaxLevel(6);
		PreferenceManager.setBulletDamage(upgPO);
		
		/*
		 *  Max Gernade payload Upgrade
		 */
		
		upgPO.setRequiredCoins(5000);
		upgPO.setDefaultCoins(5000);
		upgPO.setDefaultLevel(1);
		upgPO.setCurrentLevel(1);
		upgPO.setMaxLevel(11);
		PreferenceManager.setMaxGernadePayLoad(upgPO);
		
		/*
		 *  Gernade damage Upgrade
		 */
		
		upgPO.setRequiredCoins(8800);
		upgPO.setDefaultCoins(8800);
		upgPO.setDefaultLevel(1);
		upgPO.setCurrentLevel(1);
		upgPO.setMaxLevel(6);
		PreferenceManager.setGernadeDamage(upgPO);
		
		/*
		 *  Train Health Upgrade
		 */
		
		upgPO.setRequiredCoins(8800);
		upgPO.setDefaultCoins(8800);
		upgPO.setDefaultValue(1);
		upgPO.setCurrentLevel(1);
		upgPO.setMaxLevel(6);
		PreferenceManager.setTrainHealthUpgrade(upgPO);
	}

	private void ResetMovement()
	{
	}

	private void DestroyPrevGameState()
	{
		GameObject g =GameObject.FindGameObjectWithTag("GameState");
		if(g!=null){
			Destroy(g);
		}
	}
	
	/// <summary>
	/// Subscribed while enabled and removed on disable, so the static event does not call into a
	/// disabled or destroyed menu.
	/// </summary>
	void OnEnable () {
		InAppHandler.AdStatusRecieved += AdStatus;
	}
	
	
	void OnDisable() {
		InAppHandler.AdStatusRecieved -= AdStatus;
	}
	
	void AdStatus ( bool status ) {
		print ("Ad Status = " + status);
		// Only a true status acts: ads are marked removed and the banner hidden; false changes
		// nothing.
		if (status) {
			AdManager.AdsRemoved = true;
			AdManager.hideAdmob ();
		} 
	}
	
	private void OnAchievemtsPressed () {
		print("AchievementController.IsLoggedIn()");
		print(AchievementController.IsLoggedIn());
		// When not signed in, this only starts sign-in; the player must press again to see the
		// list.
		if (AchievementController.IsLoggedIn ()) {
			AchievementController.DisplayAchievement ();
		} else {
			AchievementController.SignIn ();
		}
	}
	
	private void OnLeaderBoardPressed () {
		print("AchievementController.IsLoggedIn()");
		print(AchievementController.IsLoggedIn());
		if (AchievementController.IsLoggedIn ()) {
			AchievementController.DisplayLeaderBoard (string.Empty);
		} else {
			AchievementController.SignIn ();
		}
	}
}
