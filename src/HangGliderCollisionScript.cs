/*
 * Handles a hang glider being shot: a bullet trigger pays coins, disables the collider, flies the
 * glider 1500 units right over four seconds, lowers the shared enemy count and may schedule the
 * level-complete panel.
 */
using UnityEngine;

public class HangGliderCollisionScript : MonoBehaviour {
	Vector3 trainPos;
	private int gainedCash;
	private PlayerControlScript playerScript;
	private bool moveTrain = true;
	// Use this for initialization
	void Start () {	
		if(GameObject.Find("topCenter") != null){
			playerScript	=	GameObject.Find("topCenter").gameObject.GetComponent<PlayerControlScript>();
		}
	}

	// Update is called once per frame
	void Update () {
	}

	void OnTriggerEnter(Collider collision)
	{
		Bullet bulletObj =	collision.GetComponent<Bullet>();
		if(bulletObj != null){
			Constant.hangGliderCount++;
			PreferenceManager.addGameCoins(gainedCash);
			Constant.totalHangedEnemy--;
			this.gameObject.collider.enabled=false;
			iTween.MoveTo(this.gameObject,new Vector3(this.gameObject.transform.localPosition.x+1500,this.gameObject.transform.localPosition.y,this.gameObject.transform.localPosition.z),4);

			this.gameObject.transform.parent = null;
			Constant.totalEnemyCount--;
			if(GameObject.Find("coins") != null){
				GameObject.Find("coins").GetComponent<TextMesh>().text = PreferenceManager.GetGameCoins().ToString();
			}
		}

		HangGlider hangGlider = collision.GetComponent<HangGlider>();
		if(hangGlider != null)
		{
			// The cash is captured only here, from a collider carrying HangGlider, so a bullet
			// pays the value stored by an earlier trigger, or 0 before any.
			gainedCash = collision.GetComponent<HangGlider>().cashGained;
		}

		// This is checked on every trigger, not only bullet hits; showLevelComplete runs two
		// seconds later.
		if(Constant.totalEnemyCount <= 0) {
			Invoke("showLevelComplete", 2f);
		}
	}

	void showLevelComplete(){
		if(playerScript != null){
			playerScript.stopFire();
		}
		GameObject.Find("HUD").GetComponent<HUDScript>().showLevelCompletePanel();

	}

}
