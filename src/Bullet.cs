/*
 * Pooled projectile. resetBullet readies it for reuse: it picks a sprite by damage upgrade level,
 * loads properties for the current bullet type and clears counters and velocity. Each frame,
 * Update ends time-based bullets after MaxTime, faces the sprite along its velocity and records
 * the last position before contact. Collisions dispatch on the other object's tag. Hit-based
 * bullets recycle after MaxBulletHits reflections, cluster bullets split into two on leaving a
 * collision, and concrete, glass and barrel hits return the bullet to the pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Bullet : MonoBehaviour 
{
	public Constant.BulletType BulletType;
	
	/// <summary>
	/// Counts reflecting-wall hits since reset; bulletHitStuff compares it with MaxBulletHits.
	/// </summary>
	private int currentDestroyCount; // required for hit based case 
	public BulletDTO BulletProperties;
	
	public Color BulletColor;
	
	private bool isButtonUp = true;
	
	[SerializeField]
	private GameObject Thurster;
	
	public bool isHitBased;
	public bool isTimeBased;
	
	private float timer;
	private bool isTimerOn;
	
	public float AngleOffset;
	
	public Constant.BulletColor bColor;
	
	private PlayerControlScript PlayerScript;
	
	private Vector3 tempPos;
	
	/// <summary>
	/// True between collision enter and exit; while it is set, Update stops updating tempPos, so
	/// fireCluster splits from the last position before contact.
	/// </summary>
	private bool isBulletColliding;
	
	// Damages of bullet he current level
	private int damage;
	
	public int getDamage()
	{
		return damage;
	}
	
	void Start()
	{
		// The player control script sits on the Hero object's second child (index 1).
		PlayerScript = GameObject.FindGameObjectWithTag("Hero").gameObject.transform.GetChild(1).gameObject.GetComponent<PlayerControlScript>();
	}
	
	public void resetBullet()
	{
        setBulletSprite();

		// Properties follow the globally selected Constant.CurrentBulletType, not this object's
		// BulletType field.
		BulletProperties = Constant.getBulletProperties(Constant.CurrentBulletType);
		currentDestroyCount = 0;
		timer = 0;
		isTimerOn = true;
		isBulletColliding = false;
		gameObject.renderer.material.color = BulletColor;
		
		// Zeroing both velocities keeps a recycled bullet from carrying the previous shot's
		// motion.
		Rigidbody rigid = gameObject.rigidbody;
		Vector3 v = Vector3.zero;
		gameObject.rigidbody.angularVelocity = v;
		rigid.velocity = v;
	}

    /**
    * Called to set different sprites of bullets into bullet acc to level of bullets damages
    **/
    private void setBulletSprite()
    {
        int currLevel = 1;

        UpgradeItemsBO upgradeBulletBO = PreferenceManager.getBulletDamage();
        currLevel = upgradeBulletBO.getCurrentLevel();

        // Levels 2–6 have their own sprite; level 1 and any other level use the default.
        switch (currLevel)
        {
            case 2:
                gameObject.GetComponent<tk2dSprite>().SetSprite("level_2");
                break;
            case 3:
                gameObject.GetComponent<tk2dSprite>().SetSprite("level_3");
                break;
            case 4:
                gameObject.GetComponent<tk2dSprite>().SetSprite("level_4");
                break;
            case 5:
                gameObject.GetComponent<tk2dSprite>().SetSprite("level_5");
                break;
            case 6:
                gameObject.GetComponent<tk2dSprite>().SetSprite("level_6");
                break;
            default:
                gameObject.GetComponent<tk2dSprite>().SetSprite("Missile_yellow");
                break;
        }
    }
	
	// out of bounds checking
	public bool isOutOfBound()
	{
		Vector3 pos = gameObject.transform.position;
		// Bounds are x from -500 to 1000 and y from -1000 to 1000, so (1200, 0) counts as out of
		// bounds.
		if(pos.x < -500 || pos.x > 1000 || pos.y > 1000 || pos.y < -1000)
		{
			return true;
		}
		return false;
	}
	
	
	/// <summary>
	/// Checks once per frame end and recycles the bullet once it leaves the bounds.
	/// </summary>
	private IEnumerator Timer()
	{
		while(true)
		{
			if(isOutOfBound())
			{
				ObjectPoolExtensions.Recycle(this);
			}	
			yield return new WaitForEndOfFrame();
		}		
	}
	
	// onCollisionEnter
	void OnCollisionEnter(Collision collision)
	{
		isBulletColliding = true;
		bulletCollisionFunctionality(collision);
	}
	
	void OnCollisionExit(Collision collision)
	{
		// The cluster splits on exit rather than on enter, so tempPos still holds the pre-contact
		// position.
		if(BulletType == Constant.BulletType.CLUSTER)
		{
			fireCluster();	
		}
		isBulletColliding = false;
	}
	
	
	// mortar collide with bound
	 void OnTriggerEnter(Collider collide)
    {
		if(collide.gameObject.name.Equals("bound"))
		{
			ObjectPoolExtensions.Recycle(this);
		}
	}
	
	/// <summary>
	/// Fires two bullets from tempPos at the current heading ±45 degrees (a heading of 30 gives 75
	/// and -15), passing the first bullet into the second call. Switching to MORTAR stops later
	/// exits from splitting again.
	/// </summary>
	public void fireCluster()
	{
		Vector3 vec = tempPos;
		float initialAngle = transform.eulerAngles.z;
		print("local angle : " + initialAngle);

		Bullet bullet2 = PlayerScript.fireForCluser(vec, initialAngle + 45, null, gameObject);
		
		PlayerScript.fireForCluser(vec, initialAngle - 45, bullet2, gameObject);
		
		BulletType = Constant.BulletType.MORTAR;
	}
	
	public void ignoreCollision()
	{
		GameObject[] bullets = GameObject.FindGameObjectsWithTag("Bullet");
		
		foreach(GameObject bullet in bullets)
		{
			Physics.IgnoreCollision(gameObject.collider, bullet.collider);
		}
	}
	
		
	// called when bullet collide with other guys
	public void bulletCollisionFunctionality(Collision collisionObject)
	{
		// Tags without a case leave the bullet in flight.
		switch(collisionObject.gameObject.tag)
		{
			case "ConcreteWall":
				concreteWall();
				break;
			case "GlassWall":
				glassWall(collisionObject);
			break;
			case "ReflectingWall":
				playHitSound(collisionObject);
				reflectingWall();
				break;
			case "WoodenMovePieces":
				playHitSound(collisionObject);
				woodenMovePieces();
				break;
			case "Button":
				buttonHit(collisionObject);
				break;
			case "ButtonWallDoor":
				doorHit();
			break;
			case "Barrel":
				barrelHit(collisionObject);
			break;
			
		}
	}
	
	public void bulletHitStuff()
	{
		if(isHitBased)
		{
			currentDestroyCount++;
			// With MaxBulletHits of 3, the third reflection recycles the bullet.
			if(currentDestroyCount >= BulletProperties.MaxBulletHits)
			{
				ObjectPoolExtensions.Recycle(this);
			}	
		}	
	}
	
	void Update()
	{
		
		if(isTimeBased && isTimerOn)
		{
			timer += Time.deltaTime;
			
			if(timer >= BulletProperties.MaxTime)
			{
				ObjectPoolExtensions.Recycle(this);
				timer = 0;
				// Clearing isTimerOn makes the timeout fire only once until the next resetBullet.
				isTimerOn = false;
			}	
		}		
		// rotating bullet as per velocity
		bulletRotation();
		
		if(!isBulletColliding)
		{
			tempPos = transform.position;
		}
	}
	
	void bulletRotation()
	{
		Vector3 velocity = gameObject.rigidbody.velocity;
        // Atan2 turns velocity into a heading in degrees; a velocity of (0, 5) gives 90.
        float angle = Mathf.Atan2(velocity.y, velocity.x) * Mathf.Rad2Deg;
        transform.localRotation = Quaternion.Euler(0, 0, angle);
	}
	
	// reflecting wall
	void reflectingWall()
	{
		bulletHitStuff();
	}
	
	// corner wall
	void concreteWall()
    {
		ObjectPoolExtensions.Recycle(this);
    }
	
	// glassWall
	void glassWall(Collision collision)
	{
        MirrorScript glassScript = collision.gameObject.GetComponent<MirrorScript>();

        if (glassScript)
        {
            glassScript.playAnimation();
        }
        else
        {
            // A GlassWall without MirrorScript is expected to carry WoodenBoxScript.
            WoodenBoxScript boxScript = collision.gameObject.GetComponent<WoodenBoxScript>();
            boxScript.playAnimation();
        }

        ObjectPoolExtensions.Recycle(this);
	}
	
	// wooden move pieces
	void woodenMovePieces()
	{
	}
	
	//for both type of buttons
	void buttonHit(Collision collision)
	{
        DoorButtonScript buttonScript = collision.gameObject.GetComponent<DoorButtonScript>();

        // Each hit toggles both doors; a button without DoorButtonScript does nothing.
        if (buttonScript)
        {
            buttonScript.Door1.openCloseDoor();
            buttonScript.Door2.openCloseDoor();
       	}
	}
	
	// door
	void doorHit()
	{
	}
	
	// barrel
	void barrelHit(Collision collision)
	{
		BarrelScript barrelScript = collision.gameObject.GetComponent<BarrelScript>();
		
		if(barrelScript)
		{
			barrelScript.playBlast();
		}
		ObjectPoolExtensions.Recycle(this);
	}
	
	// unity tk2dAnim function
	public void onBarrelAnimComplete(tk2dSpriteAnimator pAnimator, tk2dSpriteAnimationClip mAnimClip)
	{
	}
	
	/*
	 * Play Sound on when bullet hit any body or wall
	 */
	public void playHitSound(Collision collisionObject)
	{
		// The sound plays only when the hit object has its own AudioSource.
		if(collisionObject.gameObject.audio != null)
		{
			collisionObject.gameObject.audio.Play();
		}
	}
}
