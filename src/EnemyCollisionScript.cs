/*
 * Handles projectile hits on an enemy. Each trigger contact with a Bullet lowers the health stored
 * in the EnemyBO component, flashes and shakes the sprite, and returns the projectile to its pool.
 * When health reaches zero, the collider is disabled and the global enemy count drops. A per-type
 * kill counter and the saved coin total rise, and a coroutine plays the blast clip and moves the
 * object off screen with iTween; the clip's completion callback then deactivates it. Shared game
 * state lives in static Constant fields used by every instance, and the level-complete panel is
 * scheduled once the remaining enemy count reaches zero.
 */
using UnityEngine;
using System.Collections;
using System;

public class EnemyCollisionScript : MonoBehaviour
{
    
    private int Hits = 0;
    public int MaxHits = 1;
    /// <summary>
    /// Blast animator, kept inactive until the exit coroutines switch it on, play its "Blast" clip
    /// and hook HitCompleteDelegate to the clip's end.
    /// </summary>
    public tk2dSpriteAnimator BlastAnim;
    private GameObject gameBg;
    /// <summary>
    /// Cached from the object named "topCenter" in Start and used by showLevelComplete to stop
    /// firing; it stays null when no such object exists.
    /// </summary>
    private PlayerControlScript playerScript;
    /// <summary>
    /// Step counter for blinkTile. Because it is a field, every blink coroutine running on this
    /// instance shares it, so blinks started by quick successive hits advance the same count.
    /// </summary>
    private int blinkCount;
    
    /// <summary>
    /// Raised with the enemy's GameObject name whenever any enemy type dies here, not only tanks;
    /// the null check before raising skips it when nothing has subscribed.
    /// </summary>
    public static event Action<string> onTankDestroyed;
    
    void Start()
    {
        if (GameObject.Find("topCenter") != null){
            playerScript = (PlayerControlScript)GameObject.Find("topCenter").gameObject.GetComponent("PlayerControlScript");
        }
        
    }
    
    void Update(){
        
    }
    
    /// <summary>
    /// Only contacts carrying a Bullet component count; anything else returns before any state
    /// changes.
    /// </summary>
    void OnTriggerEnter(Collider collision)
    {
        Bullet bullet = collision.GetComponent<Bullet>();
        if(bullet == null) return;
        Hits++;
        // Set on every hit and cleared again by HitCompleteDelegate or killEnemyAnim.
        Constant.isFiringUser = true;
        
        int currentHealth=this.gameObject.GetComponent<EnemyBO>().getEnemyCurrentHealth();
        
        changeColor();
        shakeScale();
        
        // Health is reduced by Constant.bulletDamage() and read back, so the checks below use the
        // stored value; for example, 100 health and 25 damage leaves 75, and the fourth such hit
        // brings it to 0 and takes the death path.
        this.gameObject.GetComponent<EnemyBO>().setEnemyCurrentHealth(currentHealth-Constant.bulletDamage());
        currentHealth=this.gameObject.GetComponent<EnemyBO>().getEnemyCurrentHealth();
        
        Bullet thebullet = collision.gameObject.GetComponent<Bullet>();
        HunterMissileMovementScript hTankMissile = collision.gameObject.GetComponent<HunterMissileMovementScript>();
        AirstrikeMissileScript airStrikeMissile = collision.gameObject.GetComponent<AirstrikeMissileScript>();
        // Pooled projectiles go back to their pools on contact, except laser and twin-laser shots,
        // which are not recycled here and stay alive after the hit.
        if (thebullet)
        {
            if((Constant.CurrentBulletType != Constant.BulletType.LASER) && (Constant.CurrentBulletType != Constant.BulletType.TWINLASER))
            {
                thebullet.Recycle<Bullet>();
            }
        } 
        else if (hTankMissile)
        {
            hTankMissile.Recycle<HunterMissileMovementScript>();
        }
        else if(airStrikeMissile)
        {
            airStrikeMissile.Recycle<AirstrikeMissileScript>();
        }
  
        // Death path. The collider is disabled straight away so later trigger contacts no longer
        // reach this code and the kill is counted only once.
        if(currentHealth <= 0)
        {
            Constant.totalEnemyCount--;
			this.gameObject.collider.enabled = false;
            // Each enemy type has its own branch: bump its kill counter, add the cashGained from
            // its type-specific component to the saved coins, and start an exit coroutine. An
            // enemy has one type, so only one of these separate ifs runs. Bikers, cars,
            // helicopters and hang gliders leave with the 4-second moveTiggeredObjectToBack, and
            // the other types with the 23-second moveTankOutOfScreen.
            if(this.gameObject.GetComponent<EnemyBO>().type.Equals(Constant.EnemyType.BIKER))
            {
                
                Constant.bikeCount++;
           		PreferenceManager.addGameCoins(this.gameObject.GetComponent<BikeScript>().cashGained);
                StartCoroutine(moveTiggeredObjectToBack());
            }
            
            if(this.gameObject.GetComponent<EnemyBO>().type.Equals(Constant.EnemyType.CAR))
            {
                
                Constant.carCount++;
            	PreferenceManager.addGameCoins(this.gameObject.GetComponent<CarScript>().cashGained);
                StartCoroutine(moveTiggeredObjectToBack());
                
            }
            
            if(this.gameObject.GetComponent<EnemyBO>().type.Equals(Constant.EnemyType.HELICOPTER))
            {
                
                Constant.helicopterCount++;
            	PreferenceManager.addGameCoins(this.gameObject.GetComponent<HelicopterScript>().cashGained);
                StartCoroutine(moveTiggeredObjectToBack());
            }
            
            if(this.gameObject.GetComponent<EnemyBO>().type.Equals(Constant.EnemyType.TANK01))
            {
                
                Constant.tank1Count++;
            	PreferenceManager.addGameCoins(this.gameObject.GetComponent<TankScript>().cashGained);
                StartCoroutine(moveTankOutOfScreen());
            }
            
            if(this.gameObject.GetComponent<EnemyBO>().type.Equals(Constant.EnemyType.TANK02))
            {
                
                Constant.tank2Count++;
                PreferenceManager.addGameCoins(this.gameObject.GetComponent<Tank2Script>().cashGained);
                StartCoroutine(moveTankOutOfScreen());
            }
            
            if(this.gameObject.GetComponent<EnemyBO>().type.Equals(Constant.EnemyType.TRAINHOPPERLAUNCHER))
            {
                
                Constant.trainHopperLauncherCount++;
            	PreferenceManager.addGameCoins(this.gameObject.GetComponent<TrainHooperLauncherScript>().cashGained);
                this.gameObject.collider.enabled = false;
                StartCoroutine(moveTankOutOfScreen());
            }
            
            if(this.gameObject.GetComponent<EnemyBO>().type.Equals(Constant.EnemyType.CANNONBALLLAUNCHER))
            {
                
                Constant.cannonBallCount++;
            	PreferenceManager.addGameCoins(this.gameObject.GetComponent<CannonBallLauncherScript>().cashGained);
                StartCoroutine(moveTankOutOfScreen());
            }
            
            if(this.gameObject.GetComponent<EnemyBO>().type.Equals(Constant.EnemyType.HANGGLINDER))
            {
                
                Constant.hangGliderCount++;
            	PreferenceManager.addGameCoins(this.gameObject.GetComponent<HangGlider>().cashGained);
                StartCoroutine(moveTiggeredObjectToBack());
            }
            
            if(this.gameObject.GetComponent<EnemyBO>().type.Equals(Constant.EnemyType.CHINOOK))
            {
                
                Constant.chinokCount++;
            	PreferenceManager.addGameCoins(this.gameObject.GetComponent<ChinookScript>().cashGained);
                StartCoroutine(moveTankOutOfScreen());
                // The Chinook spins through RotationKillAnim while it is moved out.
                gameObject.transform.GetComponent<RotationKillAnim>().enabled = true;
                
            }
            
            if(GameObject.Find("coins") != null)
            {
                // Refreshes the on-screen coin text from the saved total after the reward was
                // added above.
                GameObject.Find("coins").GetComponent<TextMesh>().text = PreferenceManager.GetGameCoins().ToString();
            }
            
            this.gameObject.collider.enabled = false;
            
            if(this.gameObject.GetComponent<EnemyBO>().type.Equals(Constant.EnemyType.BIKER))
            {
            }
            
            if(this.gameObject.GetComponent<EnemyBO>().type.Equals(Constant.EnemyType.HANGGLINDER))
            {
                // The glider's wing spins, and the first iTween component found on the glider is
                // disabled.
                this.gameObject.transform.FindChild("wing").gameObject.GetComponent<RotationKillAnim>().enabled = true;
                if(this.gameObject.GetComponent<iTween>() != null)
                {
                    this.gameObject.GetComponent<iTween>().enabled = false;
                }
            }
            
            if(this.gameObject.GetComponent<EnemyBO>().type.Equals(Constant.EnemyType.HELICOPTER))
            {
                this.gameObject.transform.GetComponent<RotationKillAnim>().enabled = true;
            }
            if (onTankDestroyed != null) onTankDestroyed(gameObject.name);
        }
        
        // Checked on every hit, not just on kills. Once the shared count is zero or below, the
        // level-complete panel is scheduled 2 seconds later by method name, so showLevelComplete
        // must keep that name.
        if(Constant.totalEnemyCount <= 0)
        {
            Invoke("showLevelComplete", 2);
        }
    }
    
    /// <summary>
    /// Shakes the scale by 0.1 on x and y for 2 seconds; it is virtual so subclasses can replace
    /// the hit feedback.
    /// </summary>
    protected virtual void shakeScale()
    {
        iTween.ShakeScale(this.gameObject, new Vector3(0.1f , 0.1f, 0f), 2f);
    }
    
    /// <summary>
    /// Exit for the remaining types. After 0.3 s the blast shows and audio plays if an AudioSource
    /// exists. The object is then moved 2000 units along x over 23 s, with OnAnimComplete sent to
    /// it at the end.
    /// </summary>
    IEnumerator moveTankOutOfScreen()
    {
        yield return new WaitForSeconds(0.3f);
        BlastAnim.gameObject.SetActive(true);
        
        if(gameObject.audio != null)
        {
            gameObject.audio.Play();
        }
        BlastAnim.Play("Blast");
        // Assigning replaces any earlier AnimationCompleted handler rather than adding another
        // one.
        BlastAnim.AnimationCompleted = HitCompleteDelegate;
        System.Collections.Hashtable hash = new System.Collections.Hashtable();
        hash.Add("time", 23f);
        hash.Add("delay", 0);
        hash.Add("oncomplete", "OnAnimComplete");
        hash.Add("oncompletetarget", this.transform.gameObject);
        hash.Add("x", 2000f);
        hash.Add("y", 0);
        
        iTween.MoveBy(this.transform.gameObject, hash);
    }
    
    /// <summary>
    /// Same sequence as moveTankOutOfScreen, but the move lasts 4 s and audio.Play is called
    /// without a null check, so this object needs an AudioSource.
    /// </summary>
    protected virtual IEnumerator moveTiggeredObjectToBack()
    {
        yield return new WaitForSeconds(0.3f);
        BlastAnim.gameObject.SetActive(true);
        gameObject.audio.Play();
        BlastAnim.Play("Blast");
        BlastAnim.AnimationCompleted = HitCompleteDelegate;
        
        System.Collections.Hashtable hash = new System.Collections.Hashtable();
        hash.Add("time", 4f);
        hash.Add("delay", 0);
        hash.Add("oncomplete", "OnAnimComplete");
        hash.Add("oncompletetarget", this.transform.gameObject);
        hash.Add("x", 2000f);
        hash.Add("y", 0);
        
        iTween.MoveBy(this.transform.gameObject, hash);
    }
    
    /// <summary>
    /// Shows the child "enemytostick" and hides "driver". It moves this object 2000 units along x
    /// over 8 s with OnAnimComplete sent to that child, then waits 1 s.
    /// </summary>
    IEnumerator moveEnemyToBack()
    {
        GameObject objectToMoveBack = this.gameObject.transform.FindChild("enemytostick").gameObject;
        if(objectToMoveBack != null)
        {
            objectToMoveBack.SetActive(true);
            this.gameObject.transform.FindChild("driver").gameObject.SetActive(false);
            
            System.Collections.Hashtable hash = new System.Collections.Hashtable();
            hash.Add("time", 8f);
            hash.Add("delay", 0);
            hash.Add("oncomplete", "OnAnimComplete");
            hash.Add("oncompletetarget", objectToMoveBack);
            hash.Add("x", 2000f);
            hash.Add("y", 0);
            
            iTween.MoveBy(this.transform.gameObject, hash);
        }
        yield return new WaitForSeconds(1f);
    }
    
    /// <summary>
    /// Called through Invoke by name. It needs playerScript from Start and an object named "HUD"
    /// that carries HUDScript.
    /// </summary>
    public void showLevelComplete()
    {
        playerScript.stopFire();
        GameObject.Find("HUD").GetComponent<HUDScript>().showLevelCompletePanel();
    }
    
    /// <summary>
    /// Signature matches tk2dSpriteAnimator.AnimationCompleted. When the blast clip ends, it
    /// deactivates this enemy and the blast object and clears the global hit flag.
    /// </summary>
    protected void HitCompleteDelegate (tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip) {
        this.transform.gameObject.SetActive(false);
        BlastAnim.gameObject.SetActive(false);
        if (Constant.isFiringUser)
        {
            Constant.isFiringUser = false;
        }
        else if (BlastAnim != null)
        {
        }
    }
    
    /// <summary>
    /// A zero-second wait still defers the work to a later frame. It then deactivates this object,
    /// and also its parent when this collider is named "head", and clears the hit flag.
    /// </summary>
    IEnumerator killEnemyAnim()
    {
        yield return new WaitForSeconds(0f);
        this.transform.gameObject.SetActive(false);
        if(this.collider.name.Equals("head"))
        {
            this.transform.parent.gameObject.SetActive(false);
        }
        Constant.isFiringUser = false;
    }
    
    /// <summary>
    /// Empty hook that the spawner calls right after a unit appears; subclasses override it to set
    /// their stats.
    /// </summary>
    public virtual void setEnemyStats(){
        
    }
    
    public void getGainedCoins(){
        
    }
    
    public virtual IEnumerator SoldierMount()
    {
        return null;
    }
    
    /// <summary>
    /// Alternates both sprites red then white, 0.2 s apart, until blinkCount reaches 2: count 0
    /// gives red, 1 gives white, then the loop ends and the count resets to 0. Null sprites are
    /// skipped, but non-null ones need a tk2dSprite.
    /// </summary>
    IEnumerator blinkTile(GameObject tileSprite, GameObject enemy)
    {
        while(blinkCount != 2){
            if(tileSprite != null)
            {
                tileSprite.GetComponent<tk2dSprite>().color= (blinkCount % 2== 0) ? Color.red : Color.white;
            }
            if(enemy != null)
            {
                enemy.GetComponent<tk2dSprite>().color= (blinkCount % 2== 0) ? Color.red : Color.white;
            }
            blinkCount ++;
            yield return new WaitForSeconds(0.2f);
        }
        blinkCount = 0;
    }

    /// <summary>
    /// Picks which sprites flash for each type. Tanks, helicopters and bikers flash the body plus
    /// their head or front wing, hang gliders their wing and head, and cars the body alone; other
    /// types do not flash.
    /// </summary>
    private void changeColor()
    {
        if(this.gameObject.GetComponent<EnemyBO>().type.Equals(Constant.EnemyType.TANK01))
        {
            StartCoroutine(blinkTile(this.gameObject, this.gameObject.transform.FindChild("head").gameObject));
        }
        
        if(this.gameObject.GetComponent<EnemyBO>().type.Equals(Constant.EnemyType.HELICOPTER))
        {
            StartCoroutine(blinkTile(this.gameObject, this.gameObject.transform.FindChild("frontWing").gameObject));
        }
        
        if(this.gameObject.GetComponent<EnemyBO>().type.Equals(Constant.EnemyType.HANGGLINDER))
        {
            StartCoroutine(blinkTile(this.gameObject.transform.FindChild("wing").gameObject, this.gameObject.transform.FindChild("body").gameObject.transform.FindChild("head").gameObject));
        }
        
        if(this.gameObject.GetComponent<EnemyBO>().type.Equals(Constant.EnemyType.CAR))
        {
            StartCoroutine(blinkTile(this.gameObject, null));
        }
        if(this.gameObject.GetComponent<EnemyBO>().type.Equals(Constant.EnemyType.BIKER))
        {
            
            StartCoroutine(blinkTile(this.gameObject, this.gameObject.transform.FindChild("driver").gameObject.transform.FindChild("head").gameObject));
        }
    }
}
