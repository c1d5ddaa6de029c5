/*
 * Controls the player's turret. Touch input aims it at the pointer, a coroutine fires at
 * Constant.fireRate() intervals, and bullets and hunter missiles come from object pools and are
 * pushed by impulse forces. Ammo is maxBullets minus counterBullet, mirrored into
 * Constant.totalBullets for the HUD; with no ammo left, firing starts the HUD fade instead.
 * Tank-destroyed events add to the score. A hunter shot hides the hunter model, and EnableHunter
 * brings it back after a delay. The refill button pulses through iTween, with each completed scale
 * starting the opposite one.
 */
using UnityEngine;
using System.Collections;

public class PlayerControlScript : TouchHandler
{

    private const float LVLFAIL_DELAY = 3f;
    /// <summary>
    /// One-second wait used both to show the hunter again after a HUNTER-type shot and to enable a
    /// fired missile's movement in fireHunter.
    /// </summary>
    private const float HUNTER_START_DELAY = 1f;

    [SerializeField]
    GameObject btnHunter;
    [SerializeField]
    private Bullet BulletPrefab;
    [SerializeField]
    private HunterMissileMovementScript HunterPrefab;
    public float bulletSpeed;
    public int maxBullets;
    /// <summary>
    /// Shots fired since setBullets or a refill; remaining ammo is maxBullets minus this.
    /// </summary>
    public int counterBullet;
    [SerializeField]
    private tk2dSpriteAnimator hunterSmokeAnimator;
    [SerializeField]
    private GameObject SmokeAnimator;
    private GameplayScript GPScript;
    private float AngleOffset;
    private int totalScore;
    public float angelOffset;
    [SerializeField]
    private GameObject bulletsRefillButton;

    private GameObject touchedGameObject;
    private HUDScript mHud;

    public float pAngleChangeCluster;

    public float pAngleChangeTwinLaser;
    [SerializeField]
    private GameObject top1;
    [SerializeField]
    private GameObject top2;

    private SubFireScript fireScript;
    [SerializeField]
    private GameObject hunter;
    /// <summary>
    /// Gates fireHunter: cleared when a missile launches and set again by EnableHunter after the
    /// delay.
    /// </summary>
    private bool isHunterAvailableToShoot = true;
    public bool isbtnScaling = false;

    private GameObject tempHunter;
    // Use this for initialization
    void Start()
    {
        // Starts an endless local ping-pong of 2 units on x every 0.05 seconds, for this object's
        // whole lifetime.
        iTween.MoveBy(this.gameObject, iTween.Hash("x", -2, "time", 0.05f, "looptype", iTween.LoopType.pingPong, "islocal", true));
        fireScript = top1.GetComponent<SubFireScript>();
       
			Constant.Current_Scene = Constant.Scenes.Gameplay;
       
        cam = GameObject.FindGameObjectWithTag("MainCamera").gameObject.camera;
        btnHunter = GameObject.Find("btnHunter");
		// With multi-touch off, only a single touch drives aiming.
		Input.multiTouchEnabled = false;
		// The bullet pool must exist before the first shot, because FireBullet and fireForCluser
		// spawn from it.
		ObjectPool.CreatePool<Bullet> (BulletPrefab);
		GPScript = GameObject.FindGameObjectWithTag ("GameRoot").gameObject.GetComponent<GameplayScript>();
		setBullets ();
		// Removed in OnDestroy, so the static event stops calling a destroyed turret.
		EnemyCollisionScript.onTankDestroyed += onTankDestroyed;

		AngleOffset =-transform.parent.transform.localEulerAngles.z;

		mHud = GameObject.FindGameObjectWithTag ("HUD").gameObject.GetComponent <HUDScript>();
		// mHud is assigned only here, after setBullets has already run with mHud still null and
		// skipped its HUD update, so the HUD is refreshed now.
		mHud.updateHudText ();

        // Cluster turns on both side guns, angled symmetrically at plus and minus
        // pAngleChangeCluster degrees. Twin laser turns on only top1, and laser turns both off.
        // fireScript is always top1's SubFireScript.
        if (Constant.CurrentBulletType == Constant.BulletType.CLUSTER)
        {
            top1.SetActive(true);
            top2.SetActive(true);
            top1.transform.localRotation = Quaternion.Euler(0, 0, pAngleChangeCluster);
            top2.transform.localRotation = Quaternion.Euler(0, 0, -pAngleChangeCluster);
        }

        if (Constant.CurrentBulletType == Constant.BulletType.TWINLASER)
        {
            Debug.Log("twin laser");
            top1.SetActive(true);
            top1.transform.localRotation = Quaternion.Euler(0, 0, pAngleChangeTwinLaser);
        }

       if (Constant.CurrentBulletType == Constant.BulletType.LASER)
        {
           Debug.Log("twin laser");
            top1.SetActive(false);
            top2.SetActive(false);
            top1.transform.localRotation = Quaternion.Euler(0, 0, pAngleChangeTwinLaser);
        }

        // StopCoroutine with a string stops only coroutines started by the same string, so Start,
        // startFire and stopFire must all use this exact name.
        StartCoroutine("fireCouroutine");
    }
    public void startFire()
    {
        StartCoroutine("fireCouroutine");
    }
    public void stopFire()
    {
        StopCoroutine("fireCouroutine");
    }
    IEnumerator fireCouroutine()
    {
        while(true)
        {
            // The sub gun fires only while ammo remains. FireBullet runs on every tick, so HUNTER
            // shots and the out-of-ammo fade still happen when ammo is empty.
            if (maxBullets > counterBullet) fireScript.Fire();
            FireBullet();
            // fireRate is read again on each tick, so a rate change applies from the next shot.
            yield return new WaitForSeconds(Constant.fireRate());
        }
    }

    

    public void setBullets()
    {
        // Resets ammo to the level allowance; for example, getBullets returning 10 gives
        // maxBullets 10, totalBullets 10 and counterBullet 0.
        maxBullets = Constant.getBullets();
        Constant.totalBullets = maxBullets;
        counterBullet = 0;
        if (mHud != null)
        {
            mHud.updateHudText();
        }
    }

    public void onTankDestroyed(string objectName)
    {
        // Each tank adds 750 to a local total, which is then copied to both Constant fields. Three
        // tanks from zero give 2250. setBulletsAndScore can seed the local total.
        totalScore += 750;
        Constant.totalScore = Constant.GameplayData.Score = totalScore;
        mHud.updateHudText();
    }
    // Update is called once per frame
    void Update()
    {
      
    }

    protected override void OnTouchStart(Vector3 tapPosition, TouchHandler.ScreenTouchType touchType)
    {
        // The eye sprite is set before the pause check, so it changes even while paused.
        // OnTouchMoved checks the pause first.
        GameObject.Find("HeroEye").GetComponent<tk2dSprite>().SetSprite("eye_01");
        if (Constant.isGamePaused) return;

        touchedGameObject = GetTouchedGameObj(tapPosition);
        // A touch on a Button-tagged object is left to the UI and does not aim the turret.
        if (touchedGameObject != null && UtilMethods.checkTag(touchedGameObject, "Button"))
        {
            return;
        }

        setTopRotation();
    }


    protected override void OnTouchMoved(Vector3 tapPosition, Vector3 deltaMove, float duration, TouchHandler.ScreenTouchType touchType)
    {
        if (Constant.isGamePaused) return;
        GameObject.Find("HeroEye").GetComponent<tk2dSprite>().SetSprite("eye_02");
        touchedGameObject = GetTouchedGameObj(tapPosition);
        if (touchedGameObject != null && UtilMethods.checkTag(touchedGameObject, "Button"))
        {
            return;
        }


        setTopRotation();
    }
        

        /// <summary>
        /// Touch end only swaps the eye sprite; it does no aiming.
        /// </summary>
        protected override void OnTouchEnd(Vector3 tapPosition, float duration, TouchHandler.ScreenTouchType touchType)
        {
            GameObject.Find("HeroEye").GetComponent<tk2dSprite>().SetSprite("eye_03");
            if (Constant.isGamePaused) return;
            touchedGameObject = GetTouchedGameObj(tapPosition);
            if (touchedGameObject != null && UtilMethods.checkTag(touchedGameObject, "Button"))
            {
                return;
            }
        }

        void setTopRotation()
        {
            // Aiming reads Input.mousePosition, not the tapPosition passed in. A pointer right of
            // the parent leaves the parent unrotated. A pointer to the left flips the parent 180
            // degrees about y and negates the angle, so the turret still points at the pointer in
            // mirrored space.
            if (Camera.main.ScreenToWorldPoint(Input.mousePosition).x > transform.parent.position.x)
            {
                transform.FindChild("2RedLight").localPosition = new Vector3(33.76321f, 6.067825f, -5f);
                transform.parent.localRotation = Quaternion.Euler(0, 0, 0);
                GameObject heroEye = transform.parent.FindChild("Body").FindChild("HeroEye").gameObject;
                heroEye.transform.localPosition = new Vector3(heroEye.transform.localPosition.x, heroEye.transform.localPosition.y, -2);
                float angle = UtilMethods.getAngle(Camera.main.ScreenToWorldPoint(Input.mousePosition), transform.position);
                // Radians to degrees; for example 0.5 rad gives about 28.6 degrees.
                float pAngleChange = Mathf.Rad2Deg * angle;
                transform.localRotation = Quaternion.Euler(0f, 0f, pAngleChange);
                setSubGunRotation();
            }
            else
            {
                // The parent's 180-degree y turn reverses local z, so flipping the light's z from
                // -5 to 5 keeps its world depth the same.
                transform.FindChild("2RedLight").localPosition = new Vector3(33.76321f, 6.067825f, 5f);
                transform.parent.localRotation = Quaternion.Euler(0, 180, 0);
                GameObject heroEye = transform.parent.FindChild("Body").FindChild("HeroEye").gameObject;
                heroEye.transform.localPosition = new Vector3(heroEye.transform.localPosition.x, heroEye.transform.localPosition.y, 1);
                // The getAngle arguments are swapped compared with the right-facing branch, and
                // the result is negated, to suit the mirrored parent.
                float angle = UtilMethods.getAngle(transform.position, Camera.main.ScreenToWorldPoint(Input.mousePosition));
                float pAngleChange = Mathf.Rad2Deg * angle * -1;
                transform.localRotation = Quaternion.Euler(0f, 0f, pAngleChange);
                setSubGunRotation();
            }
        }

        private void FireBullet()
        {
            // Spawn point and direction both come from child 0 relative to this transform.
            // Dropping z keeps the push in the 2D plane.
            Vector3 spawnPosition = base.gameObject.transform.GetChild(0).position;
            Vector3 forward = (spawnPosition - base.transform.position).normalized;
            Vector3 forceForward = new Vector3(forward.x, forward.y, 0);


            // A HUNTER-type shot fires a missile with impulse 100 on every tick and uses no ammo.
            // The hunter model hides and returns after HUNTER_START_DELAY.
            if (Constant.CurrentBulletType == Constant.BulletType.HUNTER)
            {

                Vector3 pos = new Vector3(hunter.transform.position.x, hunter.transform.position.y, -20);
                HunterMissileMovementScript missile = ObjectPool.Spawn<HunterMissileMovementScript>(HunterPrefab, pos, base.transform.rotation);

                missile.gameObject.rigidbody.AddForce(forceForward * 100f, ForceMode.Impulse);

                SmokeAnimator.gameObject.SetActive(true);
                SmokeAnimator.audio.Play();

                hunter.SetActive(false);
                StartCoroutine(EnableHunter(HUNTER_START_DELAY));
                mHud.consumeAndUpdateHunterDetails();

            }
            else
                if (maxBullets > counterBullet)
                {
                    counterBullet++;
					// Any normal shot clears the refill flag, so the next startScaleUp grows the
					// refill button to 1.2 again.
					Constant.isBulletsRefilled = false;
                    Bullet playerBullet = ObjectPool.Spawn<Bullet>(BulletPrefab, spawnPosition, base.transform.rotation);

                    playerBullet.resetBullet();

                    playerBullet.gameObject.rigidbody.AddForce(forceForward * bulletSpeed, ForceMode.Impulse);

                    SmokeAnimator.gameObject.SetActive(true);
                    SmokeAnimator.audio.Play();

                    // For example, with maxBullets 5, the third shot gives counterBullet 3 and
                    // totalBullets 2.
                    Constant.totalBullets = maxBullets - counterBullet;
                    mHud.updateHudText();

                    if (Constant.isMusicEnabled )
                    {
                        audio.Play();
                    }
                }
                else
                {

                    // While ammo is empty, each tick calls startFading and sets the animation flag
                    // again.
                    mHud.startFading();
                    Constant.enableBulletAnimation = true;
                }
        }


        public void fireHunter()
        {

            if (isHunterAvailableToShoot)
            {
                // Compared with a HUNTER-type shot, this uses impulse 25, enables the missile's
                // movement only after HUNTER_START_DELAY, and hides the hunter for 2 seconds.
                isHunterAvailableToShoot = false;

                hunter.SetActive(false);
                hunterSmokeAnimator.gameObject.SetActive(true);
                hunterSmokeAnimator.PlayFrom(0f);

                StartCoroutine(EnableHunter(2f));

                Vector3 spawnPosition = base.gameObject.transform.GetChild(0).position;
                Vector3 forward = (spawnPosition - base.transform.position).normalized;
                Vector3 forceForward = new Vector3(forward.x, forward.y, 0);

                Vector3 pos = new Vector3(hunter.transform.position.x, hunter.transform.position.y, -20);
                HunterMissileMovementScript missile = ObjectPool.Spawn<HunterMissileMovementScript>(HunterPrefab, pos, base.transform.rotation);

                missile.gameObject.rigidbody.AddForce(forceForward * 25f, ForceMode.Impulse);
                // Holds only the latest missile; ActivateHunter enables whatever is stored when
                // the Invoke fires.
                tempHunter = missile.gameObject;
                Invoke("ActivateHunter", HUNTER_START_DELAY);
                mHud.consumeAndUpdateHunterDetails();
            }
        }
        void ActivateHunter()
        {
            tempHunter.GetComponent<HunterMissileMovementScript>().enabled = true;
        }
        IEnumerator EnableHunter(float delay)
        {

            yield return new WaitForSeconds(delay);
            hunter.SetActive(true);
            isHunterAvailableToShoot = true;
        }

        public void checkLevelFail()
        {

            // Fails only if the level is not complete, no Bullet-tagged objects remain, and
            // enemies are still left. CancelInvoke then stops any repeating invoke of this method.
            if (GPScript.isLevelComplete) return;

            GameObject[] bullets = GameObject.FindGameObjectsWithTag("Bullet");
            if (bullets.Length == 0)
            {
                print("no bullets");
                if (GPScript.getTotalEnemies() != 0)
                {
                    GPScript.onLevelFailed();
                    CancelInvoke("checkLevelFail");
                }
            }
        }

        /// <summary>
        /// pRotation is in degrees: it sets both the sprite's facing and its travel direction.
        /// </summary>
        public Bullet fireForCluser(Vector3 contactVect, float pRotation, Bullet ignoreBullet, GameObject baseBullet)
        {
            // Dividing by Rad2Deg converts degrees to radians; for example, 90 gives a direction
            // of (0, 1).
            float dirX = Mathf.Cos(pRotation / Mathf.Rad2Deg);
            float dirY = Mathf.Sin(pRotation / Mathf.Rad2Deg);

            // The new bullet ignores collisions with baseBullet and ignoreBullet when they are
            // given, so it does not hit them as it spawns.
            Bullet playerBullet = ObjectPool.Spawn<Bullet>(BulletPrefab);
            playerBullet.ignoreCollision();
            if (baseBullet != null)
            {
                print("ignoring base bullet");
                Physics.IgnoreCollision(baseBullet.collider, playerBullet.collider);
            }
            if (ignoreBullet != null)
            {
                Physics.IgnoreCollision(ignoreBullet.collider, playerBullet.collider);
            }

            // Spawns 10 units along the direction from the contact point, at z -1. For example,
            // contact (0,0) at 90 degrees gives (0,10,-1). The type is set to MORTAR before
            // resetBullet.
            Vector3 spawnPosition = new Vector3(contactVect.x + (dirX * 10), contactVect.y + (dirY * 10), -1);
            playerBullet.BulletType = Constant.BulletType.MORTAR;
            playerBullet.resetBullet();

            playerBullet.transform.localRotation = Quaternion.Euler(0, 0, pRotation);
            playerBullet.transform.localPosition = spawnPosition;
            playerBullet.gameObject.rigidbody.AddForce(new Vector3(dirX, dirY, 0) * bulletSpeed, ForceMode.Impulse);
            return playerBullet;
        }

        public void fireAtAngle()
        {
        }

        public void ignoreCollision(GameObject[] bullets)
        {
            // Ignores collisions between every pair of distinct colliders. Each pair is visited
            // twice, so n bullets make n(n-1) calls.
            foreach (GameObject lBullet in bullets)
            {
                foreach (GameObject rBullet in bullets)
                {
                    if (lBullet.collider != rBullet.collider)
                    {
                        Physics.IgnoreCollision(rBullet.collider, lBullet.collider);
                    }
                }
            }
        }

        public void onLevelFail()
        {
            if (!GPScript.isLevelComplete)
            {
                Debug.Log("Level failed !!");
            }
        }

        void OnDestroy()
        {
            EnemyCollisionScript.onTankDestroyed -= onTankDestroyed;
        }


        public void fireSubGun(GameObject gun)
        {
            // Inactive guns are skipped.
            if (gun.activeSelf)
                gun.GetComponent<SubFireScript>().Fire();
        }

		public void setSubGunRotation(){
		}

		public void setBulletsAndScore(int pBullets,int pScore){
			// Sets both the Constant and the local copies, so later tank kills add to pScore.
			Constant.totalBullets = maxBullets = pBullets;
			Constant.totalScore = totalScore = pScore;
		}

		public void startHunterScale(){
			// The flag keeps a second pulse loop from starting; this class never clears it.
			if(!isbtnScaling){
				isbtnScaling =true;
				startScaleUp();
			}
		}

		/// <summary>
		/// The target scale is 1.2, or 1 once bullets were refilled. When the tween ends, iTween
		/// calls the named oncomplete method on bulletsRefillButton.
		/// </summary>
		public void startScaleUp(){
			Hashtable Hash=new Hashtable();
			Vector3 scale = new Vector3(1.2f,1.2f,1f);
			if(Constant.isBulletsRefilled)
				scale = new Vector3(1,1,1);
			Hash.Add("scale",scale);
			Hash.Add ("time", 0.3f);
			Hash.Add ("oncompletetarget", bulletsRefillButton);
			Hash.Add ("oncomplete","onScaleUpComplete");
			Hash.Add("islocal",true);
			iTween.ScaleTo(bulletsRefillButton, Hash);
		}
		public void startScaleDown(){
			// Does nothing when no refill button is assigned.
			if(bulletsRefillButton != null){
			Hashtable Hash=new Hashtable();
			Vector3 scale = new Vector3(1,1,1);
			Hash.Add("scale",scale);
			Hash.Add ("time", 0.2f);
			Hash.Add ("oncompletetarget", bulletsRefillButton);
			Hash.Add ("oncomplete","onScaleDownComplete");
			Hash.Add("islocal",true);
			iTween.ScaleTo(bulletsRefillButton, Hash);
			}
		}
		/// <summary>
		/// Up and down completions call each other, so the pulse repeats until the tweens are
		/// stopped elsewhere.
		/// </summary>
		void onScaleUpComplete(){
			startScaleDown();
		}
		void onScaleDownComplete(){
			startScaleUp();
		}
}
