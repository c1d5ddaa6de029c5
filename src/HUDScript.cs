/*
 * Drives the in-game HUD: it shows score, bullet and hunter-missile counts, opens the pause, fail,
 * complete and buy panels, and handles bullet refills. On load, Start either restores a saved run,
 * with applyOldSettings handing Constant.GameplayData to GameplayScript and PlayerControlScript,
 * or resets the score and shows an intro overlay for two seconds. Pausing only sets
 * Constant.isGamePaused; GameplayScript.LateUpdate turns that flag into Time.timeScale, and
 * refillBullets clears it again.
 */
using UnityEngine;

public class HUDScript : MonoBehaviour {

	[SerializeField]
	private GameObject PausePanel;

	[SerializeField]
	private GameObject ButtonHunter;

	[SerializeField]
	private GameObject BuyHommingPanel;

	[SerializeField]
	private GameObject LevelFailPanel;

	[SerializeField]
	private GameObject LevelCompletePanel;

	[SerializeField]
	private TextMesh txtScore;

	[SerializeField]
	private TextMesh txtBullets;

	[SerializeField]
	private TextMesh txtHunter;

	[SerializeField]
	private TextMesh textEpisode;

	[SerializeField]
	private TextMesh textLevel;

	PlayerControlScript PlayerScript;
	private bool isFading;
	[SerializeField]
	private GameObject TextSprite;
	int fadeCount;
	[SerializeField]
	private GameObject Overlay;
	GameplayScript GPScript;
	[SerializeField]
	private GameObject bulletsRefillButton;
	InAppHandler inapp;
	// Use this for initialization
	void Start () {
		inapp = GameObject.Find("InAppHandler").GetComponent<InAppHandler>();
		GPScript = GameObject.FindGameObjectWithTag("GameRoot").gameObject.GetComponent<GameplayScript>();
		PlayerScript = GameObject.FindGameObjectWithTag("PlayerScript").gameObject.GetComponent<PlayerControlScript>();
		updateHudText();
		Constant.pauseMenuMusic(true);
		if(Constant.isMusicEnabled) {
			audio.Play();
		}
		textEpisode.text = "Episode : " + Constant.CURRENT_EPISODE;
		textLevel.text = "Level : " + Constant.CURRENT_LEVEL;
		if(Constant.comingFromGameplay) {
			// The small delay moves the restore to a later frame, after this frame's Start calls,
			// including GameplayScript.Start, which counts the enemies the restore then reduces.
			Invoke("applyOldSettings",0.01f);
		} else {
			Constant.totalScore = 0;
			Overlay.SetActive(true);
			Invoke("disableOverlay",2);
		}

		GAEventsLog.logLevelDesignEvent(GAEventsLog.GA_EVENTS.LEVEL + Constant.CURRENT_LEVEL);
	}

	public void applyOldSettings(){
		// Order matters: deactivateEnemies clears the saved name list, and resetGameplayData runs
		// only after every saved value has been applied.
		GPScript.reduceTotalEnemies(Constant.GameplayData.EnemiesKilled);
		GPScript.deactivateEnemies();
		PlayerScript.setBulletsAndScore(Constant.GameplayData.BulletsLeft,Constant.GameplayData.Score);
		Constant.resetGameplayData();
		updateHudText();
	} 

	void disableOverlay() {
		Overlay.SetActive(false);
	}

	// Update is called once per frame
	void Update () {
	}

	public void showLevelFailPanel() {
		GAEventsLog.logLevelDesignEvent(GAEventsLog.GA_EVENTS.LEVEL+Constant.CURRENT_LEVEL + ":" + GAEventsLog.GA_EVENTS.FAIL);
		Constant.Current_Scene = Constant.Scenes.LevelFail;
		LevelFailPanel.SetActive(true);
	}

	public void showLevelCompletePanel() {
		Constant.Current_Scene = Constant.Scenes.LevelComplete;
		// The panel is activated before animateGameObjects so that it is active when its animation
		// begins.
		LevelCompletePanel.SetActive(true);

		LevelCompletePanel.GetComponent<LevelCompleteScript>().animateGameObjects();
	}
	public void onPausePressed() {
		Constant.Current_Scene = Constant.Scenes.GamePause;
		Constant.isGamePaused = true;
		if (PausePanel != null) {
			PausePanel.SetActive(true);
		}
	}
	public void onHunterPressed(){
		// With no hunter missiles left, the buy panel opens and nothing is fired.
		if(PreferenceManager.getHunterWeaponCount() <= 0) {
			BuyHommingPanel.SetActive(true);
			return;
		}
		PlayerScript.fireHunter();
	}
	public void updateHudText(){
		txtScore.text	=	"" + Constant.totalScore;
		txtBullets.text	=	"x" + Constant.totalBullets;
		txtHunter.text = "" + PreferenceManager.getHunterWeaponCount();
	}

	public void consumeAndUpdateHunterDetails(){
		PreferenceManager.consumeHunterWeapon();
		updateHudText();
	}
	public void startFading(){
		bulletsRefillButton.SetActive(true);
		bulletsRefillButton.GetComponent<ScaleUpDownAnimationDone>().enabled = true;
		// The guard stops a second call from stacking another repeating blink while one is still
		// running.
		if(isFading == false) {
			isFading = true;
			InvokeRepeating("fadeEffect",0,.25f);
		}
	}
	public void fadeEffect(){ 
		fadeCount++;
		TextSprite.SetActive(!TextSprite.activeSelf);
		// Ten toggles at 0.25 s intervals, the first at once, end after about 2.25 s; an even
		// count leaves TextSprite in its starting state.
		if(fadeCount >= 10) {
			fadeCount = 0;
			isFading = false;
			CancelInvoke("fadeEffect");
		}
	}
	public void animateBullet(){
	}
	public void refillBullets(){
		if(bulletsRefillButton!=null){
			bulletsRefillButton.audio.Play();
			bulletsRefillButton.SetActive(false);
		}
		Constant.enableBulletAnimation = false;
		Constant.isBulletsRefilled = true;
		// A refill sets exactly five bullets, not five more.
		Constant.totalBullets = 5;
		if(GameObject.Find("txtBullets") != null){
			TextMesh txtBullets = GameObject.Find("txtBullets").GetComponent<TextMesh>();
			txtBullets.text = "x "+ Constant.totalBullets;
		}
		if(GameObject.Find("topCenter") != null ){
			// Zeroes the player's counterBullet alongside the refill and starts its scale-down.
			GameObject.Find("topCenter").gameObject.GetComponent<PlayerControlScript>().counterBullet = 0;
			GameObject.Find("topCenter").gameObject.GetComponent<PlayerControlScript>().startScaleDown();
		}
		Constant.Current_Scene = Constant.Scenes.Gameplay;
		// Leaves the pause or refill state, so GameplayScript.LateUpdate restores normal time.
		Constant.isGamePaused = false;
	}
	public void onRefillBullets(){
		inapp.Purchase_RestoreBullets();
	}

}
