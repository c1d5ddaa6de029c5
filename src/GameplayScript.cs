/*
 * Tracks the level's enemies and turns their count into level flow: Start counts the children of
 * enemyContainer, subscribes to EnemyCollisionScript.onTankDestroyed and reskins tagged walls and
 * doors. Each destroyed tank lowers the count and snapshots kills, bullets, score and surviving
 * enemy names into Constant.GameplayData. When the level is restarted, HUDScript.applyOldSettings
 * feeds that snapshot back through reduceTotalEnemies and deactivateEnemies. LateUpdate turns the
 * shared Constant.isGamePaused flag into Time.timeScale every frame.
 */
using UnityEngine;
using System;

public class GameplayScript : MonoBehaviour {

	private TextMesh hummingMissileCount;

	public TextMesh totalCoins, totalFuel;
	tk2dSprite Background;
	public GameObject enemyContainer;
	int totalEnemies;
	public bool isLevelComplete = false;
	private const float LVLCOMPLETE_DELAY = 2f;

	void Start() {
		Constant.totalEnemyCount = (int)GameObject.Find("EnemySpawner").gameObject.GetComponent<EnemySpawnerScriptCSS>().totalEnemyInLevel;
		totalCoins.text = PreferenceManager.GetGameCoins() + "";
		Constant.isGamePaused = false;

		calculateEnemiesCount();
		EnemyCollisionScript.onTankDestroyed += onTankDestroyed;

		GameObject[] totalButtonWallDoor = GameObject.FindGameObjectsWithTag("ButtonWallDoor");
		// Integer half of the door count, so 5 doors give 2.
		Constant.StarsMargin = totalButtonWallDoor.Length /2;

		changeGraphics();
		hummingMissileCount = GameObject.Find("HunterCount").GetComponent<TextMesh>();
	}
	public void onRetryPressed()
	{	
		// Reloads the scene named from the current episode and level, so episode 1 level 3 loads
		// ep1lvl3.
		Application.LoadLevel("ep" + Constant.CURRENT_EPISODE + "lvl"+Constant.CURRENT_LEVEL);
		return;
	}
	public void onTankDestroyed(string objectName){
		totalEnemies--;
		setGameplayData();
		// Completion reads the shared Constant.totalEnemyCount, which other scripts such as
		// HangGliderCollisionScript also decrement, not the local totalEnemies.
		if (Constant.totalEnemyCount == 0) {
			Debug.LogError("LevelCOmplere");
			isLevelComplete = true;
			Invoke("onLevelComplete",LVLCOMPLETE_DELAY);
		}
	}

	public void setGameplayData() {
		// Kills are the starting count minus those left, so 8 counted with 5 left gives 3.
		Constant.GameplayData.EnemiesKilled = Constant.totalEnemies - totalEnemies;
		Constant.GameplayData.BulletsLeft = Constant.totalBullets;
		Constant.GameplayData.Score = Constant.totalScore;
		getActiveEnemies();
	}

	public void onLevelComplete(){
	}
	public void onLevelFailed(){
		GameObject failPanel = Instantiate(Resources.Load("LevelFailPrefab")) as GameObject;
		failPanel.transform.position = new Vector3(400,240,-100);
	}
	void LateUpdate() {
		// This runs every frame, so a timeScale set elsewhere is replaced here while this object
		// lives.
		Time.timeScale = Constant.isGamePaused ? 0 : 1;
	}
	public int getTotalEnemies(){
		return totalEnemies;
	}
	private void calculateEnemiesCount() {
		// Counts every direct child, active or not, adding to whatever totalEnemies already holds.
		foreach(Transform child in enemyContainer.transform){
			totalEnemies++;
		}
		Constant.totalEnemies = totalEnemies;
	}
	void OnDestroy(){
		// Unsubscribes from the static event so this destroyed instance is no longer called.
		EnemyCollisionScript.onTankDestroyed -= onTankDestroyed;
	}
	public void reduceTotalEnemies(int count){
		totalEnemies -= count;
	}
	public void getActiveEnemies() {
		Constant.GameplayData.EnemiesRemainingName.Clear();
		foreach(Transform child in enemyContainer.transform){
			if(child.gameObject.activeSelf)
			{
				Constant.GameplayData.EnemiesRemainingName.Add(child.gameObject.name);
			}
		}
	}
	public void deactivateEnemies() {
		foreach(Transform child in enemyContainer.transform){
			// Matching is by name, so every child sharing a name with a survivor stays active;
			// clearing the list afterwards means the snapshot is applied once.
			if(!Constant.GameplayData.EnemiesRemainingName.Contains(child.gameObject.name))
			{
				child.gameObject.SetActive(false);
			}
		}
		Constant.GameplayData.EnemiesRemainingName.Clear();
	}
	public void changeGraphics(){
		GameObject[] concrete = GameObject.FindGameObjectsWithTag("ConcreteWall");
		GameObject[] reflecting = GameObject.FindGameObjectsWithTag("ReflectingWall");
		GameObject[] wood = GameObject.FindGameObjectsWithTag("WoodenMovePieces");
		GameObject[] doors = GameObject.FindGameObjectsWithTag("ButtonWallDoor");
		foreach(GameObject conc in concrete){
			tk2dSprite sprite = conc.GetComponent<tk2dSprite>();
			if(sprite){
				sprite.spriteId = Constant.ClassSpriteID.getConcreteBlockId();
			}
		}
		foreach(GameObject refl in reflecting){
			// Objects named StreetLight keep their own sprite.
			if(!refl.name.Equals("StreetLight")){
				tk2dSprite sprite = refl.GetComponent<tk2dSprite>();
				if(sprite){
					sprite.spriteId = Constant.ClassSpriteID.getReflectiveBlockId();
				}
			}
		}
		foreach(GameObject door in doors){
			tk2dSprite sprite = door.GetComponent<tk2dSprite>();
			if(sprite){
				// The match is case-sensitive: only names containing lowercase left get the
				// left-door sprite.
				if( door.name.Contains("left")){
					sprite.spriteId = Constant.ClassSpriteID.getLeftDoorIds();
				} else {
					sprite.spriteId = Constant.ClassSpriteID.getRightDoorIds();
				}
			}
		}

	}

	public void setHummingMissileCount() {
		hummingMissileCount.text = "x " + PreferenceManager.getHunterWeaponCount();
	}

}
