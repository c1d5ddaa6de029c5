/*
 * Trigger zone that scores bikes. A bullet entering it adds gainedCash to the coins, lowers the
 * hanged and total enemy counts, sends this object 1500 units right and refreshes the coins text.
 * A bike entering it only stores its cashGained. Once the total enemy count is at most zero, level
 * complete follows after 2 s.
 */
using UnityEngine;

public class BikerKillerScript : MonoBehaviour {

	
	private Vector3 trainPos;

	private int gainedCash;
	private PlayerControlScript playerScript;
	private bool moveTrain = true;

	// Use this for initialization
	void Start () 
	{
        // playerScript stays null when no object named topCenter exists; showLevelComplete relies
        // on it.
        if (GameObject.Find("topCenter") != null)
        {
            playerScript = GameObject.Find("topCenter").gameObject.GetComponent<PlayerControlScript>();
        }
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	/*
	 * OnTriggerEnter is called when the Collider other enters the trigger.
	 */
	void OnTriggerEnter(Collider collision) 
	{
        Bullet bulletScript = collision.GetComponent<Bullet>();
        if (bulletScript != null)
        {
            Constant.bikeCount++;
            PreferenceManager.addGameCoins(gainedCash);

            Constant.totalHangedEnemy--;
            // With the collider off, later bullets no longer trigger this object, so it is scored
            // once.
            gameObject.collider.enabled = false;
            {
                iTween.MoveTo(gameObject, 
                new Vector3(gameObject.transform.localPosition.x + 1500, gameObject.transform.localPosition.y, 
                            gameObject.transform.localPosition.z), 4);
                // Detaching from the parent lets the 4 s tween move it independently of the
                // parent.
                gameObject.transform.parent = null;
            }
            Constant.totalEnemyCount--;

            if (GameObject.Find("coins") != null)
            {
                GameObject.Find("coins").GetComponent<TextMesh>().text = PreferenceManager.GetGameCoins().ToString();
            }
        }
        BikeScript Bikescript = collision.GetComponent<BikeScript>();
        if (Bikescript != null)
        {
            // The value is only stored here; the bullet branch above is what adds gainedCash to
            // the coins.
            gainedCash =  collision.GetComponent<BikeScript>().cashGained;
        }

        // This check runs on every trigger entry, whatever entered.
        if (Constant.totalEnemyCount <= 0)
        {
            Invoke("showLevelComplete", 2);
        }
	}

    private void showLevelComplete()
    {
		playerScript.stopFire();
        GameObject.Find("HUD").GetComponent<HUDScript>().showLevelCompletePanel();
    }

}
