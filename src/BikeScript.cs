/*
 * Bike enemy built on EnemyCollisionScript. Awake picks one of two audio sources at even odds, and
 * setEnemyStats sets health from a per-level table before starting movement.
 * moveTiggeredObjectToBack and SoldierMount both save the driver's local pose, remove the bike's
 * running iTween, tween the bike off to the right and reveal the blast children one at a time.
 * When that exit tween finishes, OnDestroyComplete restores the driver, re-enables the collider
 * and deactivates the bike.
 */
using UnityEngine;
using System.Collections;

public class BikeScript : EnemyCollisionScript 
{
	public GameObject driver;
	public GameObject blast;
    public int unlockLevel = 1;
    public int cashGained = 350;
	private Vector3 driverPos;
	private Quaternion driverRotation;
	public AudioSource aud1,s1,s2;

    /// <summary>
    /// Indexed by Constant.CURRENT_LEVEL, so it covers levels 0–9; level 3 gives 80 for both max
    /// and current health.
    /// </summary>
    int[] BIKE_HEALTH_UPGRADE = new int[]{50, 60, 70, 80, 90,100,100,100,100,100};

    void Awake()
	{
		// Random.Range(0,100) returns 0–99, so values 0–49 turn on s1 and the rest turn on s2; an
		// unassigned source is skipped.
		if(Random.Range(0,100) < 50)
		{
			if(s1 != null)
				s1.gameObject.SetActive(true);
		}
		else
		{
			if(s2 != null)
				s2.gameObject.SetActive(true);
		}
	}

    public override void setEnemyStats()
    {
        EnemyBO enemyBO = GetComponent<EnemyBO>();
        int currLevel = Constant.CURRENT_LEVEL;

        enemyBO.setEnemyMaxHealth(BIKE_HEALTH_UPGRADE[currLevel]);
        enemyBO.setEnemyCurrentHealth(BIKE_HEALTH_UPGRADE[currLevel]);
		GetComponent<MoveAnimationHandler>().StartMoveAnimation();
	}
	
	// overriden functions from parent class for acheiving moving functionality
	protected override IEnumerator moveTiggeredObjectToBack()
	{
		// waiting for movement animation to complete
		yield return new WaitForSeconds(.3f);

		// OnDestroyComplete restores this position and rotation once the bike has left.
		driverPos = driver.transform.localPosition;

		driverRotation = driver.transform.localRotation;

		// The driver slides 60 right and drops 120 in local space over 0.5 s, while turning to
		// -150 degrees on z over 2 s.
		iTween.MoveTo(driver,iTween.Hash("position", new Vector3(driver.transform.localPosition.x+60, 
			                             driver.transform.localPosition.y-120,
			                             driver.transform.localPosition.z),
			                             "islocal", true, 
			                             "time", .5f));
		
		iTween.RotateTo(driver,iTween.Hash("z",-150f, 
		                              "islocal", true, 
		                              "time", 2f));

		// stop future position movement
		Destroy(gameObject.GetComponent<iTween>());

		// The exit tween runs 0.8 s, 1000 units right with cubic ease-in, then calls
		// OnDestroyComplete on this object.
		Hashtable hash = new Hashtable();
		hash.Add("time", 0.8f);
		hash.Add("delay", 0);
		hash.Add("oncomplete", "OnDestroyComplete");
		hash.Add("oncompletetarget", gameObject);
		hash.Add("x", transform.position.x+1000);
		hash.Add("easetype", iTween.EaseType.easeInCubic);
		
		iTween.MoveTo(gameObject,hash);

		blast.gameObject.SetActive(true);

		// Blast children switch on 0.2 s apart, so a blast with 3 children finishes after 0.6 s.
		for(int i=0;i<blast.transform.childCount;i++)
		{
			blast.transform.GetChild(i).gameObject.SetActive(true);
			yield return new WaitForSeconds(0.2f);
		}
	}
	
	/// <summary>
	/// Resets the bike so it can be shown again: driver visible in its saved pose, collider on,
	/// bike inactive.
	/// </summary>
	void OnDestroyComplete()
	{
		driver.SetActive(true);
		driver.transform.localPosition = driverPos;
		driver.transform.localRotation = driverRotation;
		collider.enabled  = true;
		gameObject.SetActive(false);
	}

    /**
     * Handle Mounting of Soldier on bike.
     **/

    public override IEnumerator SoldierMount()
    {
        // waiting for movement animation to complete
        yield return new WaitForSeconds(0.3f);

        driverPos = driver.transform.localPosition;
        driverRotation = driver.transform.localRotation;
        // Here the driver is hidden instead of tweened; OnDestroyComplete shows it again.
        driver.SetActive(false);       
        

        // stop future position movement
        Destroy(gameObject.GetComponent<iTween>());

        Hashtable hash = new Hashtable();
        hash.Add("time", 0.8f);
        hash.Add("delay", 0);
        hash.Add("oncomplete", "OnDestroyComplete");
        hash.Add("oncompletetarget", gameObject);
        // The bike travels 1500 units here, against 1000 in moveTiggeredObjectToBack.
        hash.Add("x", transform.position.x + 1500);
        hash.Add("easetype", iTween.EaseType.easeInCubic);

        iTween.MoveTo(gameObject, hash);

        blast.gameObject.SetActive(true);

        for (int i = 0; i < blast.transform.childCount; i++)
        {
            blast.transform.GetChild(i).gameObject.SetActive(true);
            yield return new WaitForSeconds(0.2f);
        }
    }

	// functions for shake animation not required for this enemy
	protected override void shakeScale(){}
}
