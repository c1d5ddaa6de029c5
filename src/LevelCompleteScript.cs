/*
 * Drives the level-complete screen: on start it saves progress for the finished level, pays a
 * star-based cash award, unlocks the next level or episode, requests achievements and shows ads,
 * then counts up the bonus text fields one after another. Kill counts come from the static
 * Constant counters that level select zeroes before a run, and the enemy bonus multiplies them by
 * each enemy type's cashGained value. The button handlers load a scene whose name is built from
 * Constant.CURRENT_EPISODE and Constant.CURRENT_LEVEL, which onNextPressed advances first.
 */
using UnityEngine;
using System.Collections;

public class LevelCompleteScript : MonoBehaviour {
	
	/// <summary>
	/// Sprite ids given to medal slots 0, 1 and 2 when that many stars were earned.
	/// </summary>
	private int goldSpriteId = 6;
	private int gold1SpriteId = 18;
	private int gold2SpriteId = 15;

	[SerializeField]
	private TextMesh scoreText;
	[SerializeField]
	private TextMesh bulletText;
	[SerializeField]
	private TextMesh enemyKilledText;
	[SerializeField]
	private TextMesh cashText;
	[SerializeField]
	private TextMesh cashGained;
	[SerializeField]
	private TextMesh levelBonus;
	[SerializeField]
	private TextMesh enemyBonus;

	[SerializeField]
	private GameObject enemyKilledParentText;
	[SerializeField]
	private GameObject cashParentGained;
	[SerializeField]
	private GameObject levelParentBonus;
	[SerializeField]
	private GameObject enemyParentBonus;

	[SerializeField]
	private GameObject RateUsPanel;
	private int enemyBonusValue;
	private int levelBonusValue;
	
	private int tempEpi;
	private int tempLevel;
	private int levelStars;
	private GameObject pauseButton;
	
	
	/// <summary>
	/// Instances built only so their cashGained values can be read for the enemy bonus in
	/// setTextMeshValues.
	/// </summary>
	private BikeScript bike = new BikeScript();
	private CarScript car = new CarScript();
	private HelicopterScript helicopter = new HelicopterScript();
	private HangGlider hangGlinder = new HangGlider();
	private ChinookScript chinok = new ChinookScript();
	private TankScript tank1=new TankScript();
	private Tank2Script tank2=new Tank2Script();
	private CannonBallLauncherScript cannon=new CannonBallLauncherScript();
	private TrainHooperLauncherScript trainHopperLauncher=new TrainHooperLauncherScript();

	/// <summary>
	/// Medal sprites indexed by star slot; it needs at least as many entries as levelStars.
	/// </summary>
	public tk2dSprite[] Medals;
	
	[SerializeField]
	private GameObject medalParent;

	[SerializeField]
	private GameObject Details;
	
	// Use this for initialization
	void Start () {
		setLevelCompleteData();
	}

	/// <summary>
	/// Runs once, from Start, so the cash award and the leveCounter increment happen once a level.
	/// </summary>
	void setLevelCompleteData(){
		
		GAEventsLog.logLevelDesignEvent(GAEventsLog.GA_EVENTS.LEVEL + Constant.CURRENT_LEVEL + ":" + GAEventsLog.GA_EVENTS.SUCCESS);

		PreferenceManager.setCurrentLevel();
		// Level bonus is 100 per level number, e.g. level 4 gives 400; setTextMeshValues reads it
		// back.
		Constant.LEVEL_BONUS = Constant.CURRENT_LEVEL * 100;
		AdManager.showAdmob();
		Constant.leveCounter++;
		Constant.Current_Scene = Constant.Scenes.LevelComplete;
		AdManager.ShowMopubInterstitial();
		// Sets the completion flag on the next level; level select lets a level be chosen only
		// when this flag is set, so this is what makes that level playable.
		PreferenceManager.SetIsLevelComplete (Constant.CURRENT_EPISODE, Constant.CURRENT_LEVEL +1, true);
		
		StartCoroutine( setTextMeshValues() );
		
		// Stars already stored for this level, read before the best-score write below overwrites
		// them.
		int stars = PreferenceManager.getLevelStars( Constant.CURRENT_EPISODE, Constant.CURRENT_LEVEL);

		int totalCashEarned = 0;
		// The cash award is skipped once a level already holds three stars; otherwise it is
		// levelStars times the episode number, e.g. 2 stars in episode 3 add 6.
		if(stars != 3)
		{
		totalCashEarned = levelStars * Constant.CURRENT_EPISODE;
		PreferenceManager.addCash( totalCashEarned );
		}
		for( int i = 0; i < levelStars; i++ ) {
			
			if( i == 0 ) {
				Medals[i].spriteId = goldSpriteId;
			}
			
			if( i == 1 ) {
				Medals[i].spriteId = gold1SpriteId;
			}
			
			if( i == 2 ) {
				Medals[i].spriteId = gold2SpriteId;
			}
		}

		// Keeps the higher of the new and stored star counts, so replaying for fewer stars never
		// lowers the record.
		PreferenceManager.setLevelStars (Constant.CURRENT_EPISODE, Constant.CURRENT_LEVEL, levelStars>stars?levelStars:stars);

		// Finishing an episode's last level unlocks the next episode and its first level, except
		// in the final episode.
		if (Constant.CURRENT_LEVEL == Constant.LEVELS_PER_EPISODE &&
			Constant.CURRENT_EPISODE != Constant.TOTAL_EPISODE)
		{
			PreferenceManager.SaveEpisodeUnlocked (Constant.CURRENT_EPISODE + 1);
			PreferenceManager.SetIsLevelComplete(Constant.CURRENT_EPISODE + 1, 1, true);
		}
		PreferenceManager.setToTalKilledEnemies();
		PreferenceManager.setPlayedLevel();

		if(PreferenceManager.getEpisodeUnlockedStatus(2))
		{
			AchievementController.UnlockAchievement("ACHIEVEMENT_ID_PLACEHOLDER_1");
		}
		if(PreferenceManager.getEpisodeUnlockedStatus(3))
		{
			AchievementController.UnlockAchievement("ACHIEVEMENT_ID_PLACEHOLDER_2");
		}
		if(PreferenceManager.getEpisodeUnlockedStatus(4))
		{
			AchievementController.UnlockAchievement("ACHIEVEMENT_ID_PLACEHOLDER_3");
		}
		if(PreferenceManager.getEpisodeUnlockedStatus(5))
		{
			AchievementController.UnlockAchievement("ACHIEVEMENT_ID_PLACEHOLDER_4");
		}
		if(PreferenceManager.GetIsLevelComplete(5,30))
		{
			AchievementController.UnlockAchievement("ACHIEVEMENT_ID_PLACEHOLDER_5");
		}
		// These checks run on every completion, so achievements already granted are requested
		// again; the counter checks use multiples, e.g. a count of 15 meets both the 3 and 5
		// checks.
		if( PreferenceManager.getPlayedLevels()>= 1 && PreferenceManager.getPlayedLevels() < 3)
		{
			AchievementController.UnlockAchievement("ACHIEVEMENT_ID_PLACEHOLDER_6");
		}
		if( Constant.leveCounter % 3 == 0 )
		{
			AchievementController.UnlockAchievement("ACHIEVEMENT_ID_PLACEHOLDER_7");
		}
		if( Constant.leveCounter % 5 == 0 )
		{
			AchievementController.UnlockAchievement("ACHIEVEMENT_ID_PLACEHOLDER_8");
		}
		if( Constant.leveCounter % 10 == 0 )
		{
			AchievementController.UnlockAchievement("ACHIEVEMENT_ID_PLACEHOLDER_9");
		}
		if( Constant.leveCounter % 50 == 0 )
		{
			AchievementController.UnlockAchievement("ACHIEVEMENT_ID_PLACEHOLDER_10");
		}
		if( Constant.leveCounter % 100 == 0 )
		{
			AchievementController.UnlockAchievement("ACHIEVEMENT_ID_PLACEHOLDER_11");
		}
		// The five kill bands do not overlap, so any total of 1 or more unlocks exactly one of
		// them and a total of 0 unlocks none.
		if( PreferenceManager.totalKilledEnemies() >= 1 && PreferenceManager.totalKilledEnemies() < 5)
		{
			AchievementController.UnlockAchievement("ACHIEVEMENT_ID_PLACEHOLDER_12");
		}
		if( PreferenceManager.totalKilledEnemies() >= 5 && PreferenceManager.totalKilledEnemies() < 10)
		{
			AchievementController.UnlockAchievement("ACHIEVEMENT_ID_PLACEHOLDER_13");
		}
		if( PreferenceManager.totalKilledEnemies() >= 10 && PreferenceManager.totalKilledEnemies() < 50)
		{
			AchievementController.UnlockAchievement("ACHIEVEMENT_ID_PLACEHOLDER_14");
		}
		if( PreferenceManager.totalKilledEnemies() >= 50 && PreferenceManager.totalKilledEnemies() < 100)
		{
			AchievementController.UnlockAchievement("ACHIEVEMENT_ID_PLACEHOLDER_15");
		}
		if( PreferenceManager.totalKilledEnemies() >= 100)
		{
			AchievementController.UnlockAchievement("ACHIEVEMENT_ID_PLACEHOLDER_16");
		}
		AdManager.ShowPHContent("level_complete");
		AdManager.showChartBoost();	
	}
	
	public void logFlurryEvents()
	{
	}
	
	/// <summary>
	/// Each count-up is followed by a wait of the same length, so the four fields animate in turn
	/// over about 2.7 seconds in total.
	/// </summary>
	IEnumerator setTextMeshValues(){
		//lets get the level bonus
		levelBonusValue = Constant.LEVEL_BONUS;
		enemyKilledText.gameObject.SetActive(false);
		enemyBonus.gameObject.SetActive(false);
		cashGained.gameObject.SetActive(false);
		Constant.AnimateText(this, levelBonus,0,levelBonusValue,0.8f);
		yield return new WaitForSeconds(0.8f);
		enemyKilledText.gameObject.SetActive(true);
		int enemyKilledCount = Constant.bikeCount + Constant.carCount + Constant.hangGliderCount + Constant.helicopterCount + Constant.tank1Count + Constant.tank2Count + Constant.trainHopperLauncherCount + Constant.cannonBallCount + Constant.chinokCount ;
		Constant.AnimateText(this, enemyKilledText,0,enemyKilledCount,0.3f);
		yield return new WaitForSeconds(0.3f);
		enemyBonus.gameObject.SetActive(true);
		//lets get the enemy kill bonus
		enemyBonusValue = Constant.bikeCount*bike.cashGained + Constant.carCount*car.cashGained + Constant.helicopterCount*helicopter.cashGained + Constant.tank1Count*tank1.cashGained + Constant.tank2Count*tank2.cashGained + Constant.chinokCount*chinok.cashGained + Constant.hangGliderCount*hangGlinder.cashGained + Constant.trainHopperLauncherCount*trainHopperLauncher.cashGained + Constant.cannonBallCount*cannon.cashGained;
		Constant.AnimateText(this, enemyBonus,0,enemyBonusValue,0.8f);
		yield return new WaitForSeconds(0.8f);
		cashGained.gameObject.SetActive(true);
		Constant.AnimateText(this, cashGained,0,levelBonusValue + enemyBonusValue,0.8f);
		yield return new WaitForSeconds(0.8f);
	}
	
	//this code should be called on pressing NEXT Button
	public void animateGameObjects(){
		StartCoroutine (animateGameObjectData ());
	}
	
	IEnumerator animateGameObjectData () {
		// Jumps 900 units right at z 1; the tween target is computed from that shifted x, so
		// subtracting 900 brings it back to its starting x, now at z -2.
		this.gameObject.transform.position = new Vector3(this.gameObject.transform.position.x+900,this.gameObject.transform.position.y,1);
		iTween.MoveTo(this.transform.gameObject, new Vector3(this.gameObject.transform.position.x-900,this.gameObject.transform.position.y,-2), 1);
		yield return new WaitForSeconds(1);
	}
	// Update is called once per frame
	void Update () {

	}

	public void onRateUsPressed(){
		print("RateUsPressed");
		RateUsPanel.SetActive(true);
	}
	public void onUpgradePressed(){
		Application.LoadLevel(Constant.SceneNames.UpgradeScene);
	}

	public void onBackPressed() {
		Constant.totalHeadShotsCount = 0;
		Application.LoadLevel(Constant.SceneNames.Level_Select);
	}
	
	public void onNextPressed() {
		Constant.totalHeadShotsCount = 0;
		if(Constant.CURRENT_LEVEL == Constant.LEVELS_PER_EPISODE && Constant.CURRENT_EPISODE != Constant.TOTAL_EPISODE) {
			Constant.CURRENT_LEVEL = 1;
			Constant.CURRENT_EPISODE++;
		} else {
			// In the final episode the last level wraps to level 1 by adding 1 minus the current
			// level, e.g. 30 + (1 - 30) = 1; any other level just adds 1.
			Constant.CURRENT_LEVEL += Constant.CURRENT_LEVEL == Constant.LEVELS_PER_EPISODE ? 1 - Constant.CURRENT_LEVEL : 1;
		}
		Application.LoadLevel("ep" + Constant.CURRENT_EPISODE + "lvl" + Constant.CURRENT_LEVEL);
	}
	
	public void onRetryPressed() {
		Constant.totalHeadShotsCount = 0;
		Application.LoadLevel("ep" + Constant.CURRENT_EPISODE + "lvl" +  Constant.CURRENT_LEVEL);
	}

	public void playAnimation(){
		
		Vector3 amt = new Vector3(-45,50,-1f);
		Hashtable tweenParams = new Hashtable ();
		tweenParams.Add ("position", amt);
		tweenParams.Add ("time", 1);
		// When the move to local (-45, 50, -1) finishes, iTween calls onDetailsAnimationComplete
		// on this object by name.
		tweenParams.Add ("oncompletetarget", gameObject);
		tweenParams.Add ("oncomplete", "onDetailsAnimationComplete");
		tweenParams.Add ("islocal", true);
		tweenParams.Add ("easetype", iTween.EaseType.easeOutBounce);
		iTween.MoveTo (Details, tweenParams);

	}

	void onDetailsAnimationComplete () {
		Vector3 amt = new Vector3(-45,50,-1f);
		Hashtable tweenParams = new Hashtable ();
		tweenParams.Add ("amount", amt);
		tweenParams.Add ("time", 1);
		tweenParams.Add ("oncompletetarget", gameObject);
		// Naming itself as the completion callback makes the punch rotation restart each time it
		// ends, for as long as this object lives.
		tweenParams.Add ("oncomplete", "onDetailsAnimationComplete");
		tweenParams.Add ("islocal", true);
		tweenParams.Add ("easetype", iTween.EaseType.easeOutBounce);

		iTween.PunchRotation(Details,tweenParams);


	}
}
