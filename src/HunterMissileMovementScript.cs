/*
 * Steers a homing missile at an object tagged enemy in two phases. Start aims it with an iTween
 * rotation whose length comes from setTime. When that rotation finishes, onRotationComplete
 * schedules startTrackShot, which snaps the heading to the target and runs followShot to
 * accelerate and turn the missile every frame. Meanwhile Update scales the sprite by progress, and
 * the missile deactivates itself once no target remains.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HunterMissileMovementScript : MonoBehaviour {

	private GameObject TargetPlane;

	private const float BASE_SCALE = 0.5f;
	private float startDelay;
	private float maxDistance;
	private float startingDistance;
	private float currentDistance;
	private float currentScale;
	private float coveredDistance;
	private bool hasShotStarted = false;
	private const float SPEED_STEP = 6f;
	private const float MAX_SPEED = 10f;
	private float speed = 0.0001f;
	[SerializeField]
	private tk2dSpriteAnimator SignalAnimator;


	float X_SPEED = 15;
	float Y_SPEED = 10;

	private float lastAngle;
	private float tolerance = 180;

	private bool initailOutOfBounds = true;
	private float distanceDivider = 1;
	// Use this for initialization
	void Start () {
		TargetPlane	=	GameObject.FindGameObjectWithTag("enemy");
		if(TargetPlane != null){
			startingDistance = maxDistance = Vector3.Distance(gameObject.transform.position,TargetPlane.transform.position);
			startFollowShot(speed);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(TargetPlane == null){
			gameObject.SetActive(false);
			StopAllCoroutines();
			return;
		}
		currentDistance = Vector3.Distance(gameObject.transform.position,TargetPlane.transform.position);
			// maxDistance only grows, so a target moving away raises the reference instead of
			// making the covered distance negative.
			maxDistance = currentDistance >= maxDistance ? currentDistance : maxDistance;
		coveredDistance = maxDistance - currentDistance;
		// Scale rises from 0 to 1 over the first half of the distance and falls back over the
		// second half; with max 100, a current distance of 75 gives 0.5 and a current distance of
		// 10 gives 0.2.
		if(coveredDistance > maxDistance/2f){
			currentScale =	1 -(coveredDistance - maxDistance/2f)/(maxDistance/2f);
		}else{
			currentScale	= coveredDistance/(maxDistance/2f);
		}
		// Final scale runs from 0.5 to 1.0, so 0.5 becomes 0.75.
		transform.localScale = new Vector3( BASE_SCALE + currentScale * BASE_SCALE, BASE_SCALE + currentScale * BASE_SCALE, 1);
	}

	public void startFollowShot(float speed){
		letsRotate();
	}
	public void startTrackShot(){
			calculateProjectile();
			hasShotStarted = true;
		SignalAnimator.gameObject.SetActive(false);
			StartCoroutine(followShot());
	}

	IEnumerator followShot(){
		while(true){

			initailOutOfBounds = false;
			// An inactive target is swapped for another active enemy-tagged object; if none is
			// found, the missile hides itself.
			if(!TargetPlane.activeSelf){
				TargetPlane = GameObject.FindGameObjectWithTag("enemy");
			}
			if(TargetPlane == null){
				gameObject.SetActive(false);
				StopAllCoroutines();
				yield break;
			}
			yield return new WaitForEndOfFrame();
			// Speed grows by 6 per second but is applied per frame; at 60 fps it gains about 0.1 a
			// frame and reaches the cap of 10 after about 1.7 s.
			speed = speed + SPEED_STEP * Time.deltaTime;
			speed = speed > MAX_SPEED ? MAX_SPEED : speed;
			gameObject.transform.Translate(new Vector3(speed,0,0));
			
			float pAngle = UtilMethods.getAngle(TargetPlane.transform.position,this.transform.position);
			float degreeAngle = Mathf.Rad2Deg * pAngle;
			// The missile turns at most 180 degrees per second from lastAngle, which
			// startTrackShot seeded with the exact target heading.
			float angle = Mathf.MoveTowardsAngle(
				lastAngle,
				degreeAngle,
				tolerance * Time.deltaTime);
			transform.localRotation = Quaternion.Euler(0,0,angle);
			lastAngle = angle;
			yield return Constant._sync(this);
		}
	}

	private void calculateProjectile(){
		float pAngle = UtilMethods.getAngle(TargetPlane.transform.position,this.transform.position);
		float degreeAngle = Mathf.Rad2Deg * pAngle;
		transform.localRotation = Quaternion.Euler(0,0,degreeAngle);
		lastAngle = degreeAngle;
	}

	void bulletRotation(){
		Vector3 v = gameObject.rigidbody.velocity;
		float angle = Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg;
		transform.localRotation = Quaternion.Euler(0,0,angle);
	}
	
	void letsRotate(){
		float pAngle = UtilMethods.getAngle(TargetPlane.transform.position,this.transform.position);
		float degreeAngle = Mathf.Rad2Deg * pAngle;
		
		Vector3 hashDirection = new Vector3(0,0,degreeAngle);
		float hashTime = setTime(degreeAngle);
		if(this.gameObject != null) {
			Hashtable hash = new Hashtable();
			hash.Add("rotation",hashDirection);
			hash.Add("time",hashTime);
			hash.Add("oncompletetarget",gameObject);
			hash.Add("oncomplete","onRotationComplete");
			iTween.RotateTo(gameObject,hash);
		}
	}

	public float setTime(float pAngle){
		// Rotation time grows by 0.4 s for each 45-degree band of the absolute angle, so -100
		// gives 1.2 s; 360 or more gives 1 s.
		if(Mathf.Abs(pAngle) < 45) return 0.4f;
		if(Mathf.Abs(pAngle) < 90) return 0.8f;
		if(Mathf.Abs(pAngle) < 135) return 1.2f;
		if(Mathf.Abs(pAngle) < 180) return 1.6f;
		if(Mathf.Abs(pAngle) < 225) return 2.0f;
		if(Mathf.Abs(pAngle) < 270) return 2.4f;
		if(Mathf.Abs(pAngle) < 315) return 2.8f;
		if(Mathf.Abs(pAngle) < 360) return 3.2f;
		return 1;
		
	}
		
	private void onRotationComplete(){
		Invoke("startTrackShot",startDelay);
	}
}
