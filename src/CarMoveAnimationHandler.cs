/*
 * Drives a vehicle enemy through a timed series of iTween moves. StartMoveAnimation tweens the
 * objects in gameObjsToMov, then the ObjectMoveBackAnimation coroutine nudges this object forward
 * and back by fractions of the screen. The second nudge sets isObjectDead, which makes
 * MoveObjectAnim hand off to an endless patrol (stayAndMoveObject) or, for hang gliders, to a
 * wobble-and-exit run (ObjectMoveBackAnimations). The patrol calls objectFiringAnimation each
 * cycle; it picks a projectile child by EnemyBO.type, resets it to a marker's position and
 * launches it. Offsets are multiplied by the world width or height from ScreenResolutionHandler,
 * so 0.05 means five percent of the screen.
 */
using UnityEngine;
using System.Collections;

public class CarMoveAnimationHandler : MonoBehaviour {

    public enum AnimationType
    {       
        MoveTo,
        MoveBy,
        ScaleTo,
        None,            
    }
    /// <summary>
    /// Selects which iTween call StartMoveAnimation makes. With None no target moves, but the
    /// ObjectMoveBackAnimation timeline still starts.
    /// </summary>
    public AnimationType animType = AnimationType.None;

    public enum ConsiderX
    {
        Yes,
        No,
    }
    /// <summary>
    /// Only axes marked Yes are added to the tween hashtable, and iTween leaves the other axes
    /// alone. MoveObjectAnim is the exception: it always sets y.
    /// </summary>
    public ConsiderX considerX = ConsiderX.No;

    public enum ConsiderY
    {
        Yes,
        No,
    }
    public ConsiderY considerY = ConsiderY.No;

    public enum ConsiderZ
    {
        Yes,
        No,
    }
    public ConsiderZ considerZ = ConsiderZ.No;

	int i;
    public Vector3 movVector;
	public float totalTime;
	public	float timeToMoveAgain;
	/// <summary>
	/// Derived as totalTime - 2, so the last two seconds of totalTime are left for the
	/// back-and-forth moves.
	/// </summary>
	float timeToMove;
    public float delay;
    public GameObject[] gameObjsToMov;
    public GameObject movEndGameObj;
    public string movEndFunction;
    public iTween.EaseType easeType;
    public float startingTime;
    /// <summary>
    /// Counts OnAnimComplete calls, compared against gameObjsToMov.Length.
    /// </summary>
    int callBackCount;
	
	/// <summary>
	/// These initializers read the static sizes when the component is created. Start and
	/// StartMoveAnimation read them again after ScreenResolutionHandler has run.
	/// </summary>
	float screenWidth = ScreenResolutionHandler.screenWorldWidth;
	float screenHeight = ScreenResolutionHandler.screenWorldHeight;
	/// <summary>
	/// Gate for MoveObjectAnim: a follow-up coroutine starts only while this is true. Each
	/// follow-up clears it first, so its own MoveObjectAnim calls do not start more coroutines.
	/// </summary>
	bool isObjectDead;

    public enum PlayType
    {
        OnStart,
        Custom,
    }
    /// <summary>
    /// OnStart starts the move startingTime seconds after Start. Custom waits for an outside call
    /// such as CarScript.setEnemyStats.
    /// </summary>
    public PlayType playType;


    void Start() {
		isObjectDead = false;
		// Example: totalTime 10 gives timeToMove 8, so the main tween runs 8 s and each nudge runs
		// 2 s.
		timeToMove = totalTime - 2;
		// Runs ScreenResolutionHandler.Start on the object named Root, so the static world sizes
		// are computed before they are read on the next lines.
		GameObject.Find("Root").GetComponent<ScreenResolutionHandler>().Start();
		screenWidth = ScreenResolutionHandler.screenWorldWidth;
		screenHeight = ScreenResolutionHandler.screenWorldHeight;
		// With no targets set in the inspector, the object carrying this component is animated.
		if(gameObjsToMov.Length == 0) {
			gameObjsToMov = new GameObject[1];
			gameObjsToMov[0] = gameObject;
		};
        if (playType == PlayType.OnStart)
            Invoke("StartMoveAnimation", startingTime);
	}
	
	public void StartMoveAnimation() {
		// Repeats Start's setup so that a direct call, such as from CarScript.setEnemyStats, works
		// whether or not Start has run yet.
		timeToMove = totalTime - 2;
		screenWidth = ScreenResolutionHandler.screenWorldWidth;
		screenHeight = ScreenResolutionHandler.screenWorldHeight;
		if(gameObjsToMov.Length == 0) {
			gameObjsToMov = new GameObject[1];
			gameObjsToMov[0] = gameObject;
		};
        // One hashtable is shared by every target, so all of them get the same offsets, timing and
        // easing.
        Hashtable ht = new Hashtable();
        if (considerX == ConsiderX.Yes)
            ht.Add("x", screenWidth * movVector.x);

        if (considerY == ConsiderY.Yes)
            ht.Add("y", screenHeight * movVector.y);

        // z is scaled by the screen height, not by a depth.
        if (considerZ == ConsiderZ.Yes)
            ht.Add("z", screenHeight * movVector.z);

        ht.Add("time", timeToMove);
        ht.Add("delay", delay);
        // Every target reports completion to this object, so OnAnimComplete here counts all of
        // them.
        ht.Add("oncomplete", "OnAnimComplete");
        ht.Add("oncompletetarget", gameObject);
        ht.Add("easetype", easeType);
		
        for (int i = 0; i < gameObjsToMov.Length; i++)
        {
            GameObject go = gameObjsToMov[i];
            switch (animType)
            {
                case AnimationType.MoveTo:
                    iTween.MoveTo(go, ht);								
                    break;

                case AnimationType.MoveBy:
                    iTween.MoveBy(go, ht);
                    break;

                case AnimationType.ScaleTo:
                    iTween.ScaleTo(go, ht);
                    break;

                default:
                    break;
            }
        }
		
		// This coroutine's first wait starts now. It does not include the delay given to the
		// tween.
		StartCoroutine(ObjectMoveBackAnimation());
	}
	
	/// <summary>
	/// Moves only this object, not gameObjsToMov, by screen fractions over the given time. If
	/// isObjectDead is set, it also starts the next phase.
	/// </summary>
	public void MoveObjectAnim(float time, float movX, float movY) {
		Hashtable ht = new Hashtable();
		
		if(considerX == ConsiderX.Yes)
			ht.Add("x", screenWidth * movX);
		
		if(considerY == ConsiderY.Yes)
			ht.Add("y", screenHeight * movY);
		
		if(considerZ == ConsiderZ.Yes)
			ht.Add("z", screenHeight * movVector.z);
		
		// Sets y on every call, even when considerY is No, overwriting any value added above.
		ht["y"] = screenHeight * movY;
		ht.Add("time", time);
		ht.Add("delay", 0);
		ht.Add("oncomplete", "OnAnimComplete");
		ht.Add("oncompletetarget", gameObject);
		ht.Add("easetype", easeType);	
		iTween.MoveBy(gameObject, ht);
		
		// Hang gliders get the wobble-and-exit run; every other type gets the endless patrol.
		if((gameObject.GetComponent<EnemyBO>().type.Equals(Constant.EnemyType.HANGGLINDER)) && isObjectDead) {	
			StartCoroutine(ObjectMoveBackAnimations());
		}
		else if(isObjectDead) {	
			StartCoroutine(stayAndMoveObject());
		}
	}
	
	/// <summary>
	/// With totalTime 10, it waits 8 s, moves 0.05 of the width over 2 s, waits 2 s, then moves
	/// -0.07 over 2 s. That last move hands off to the next phase.
	/// </summary>
	IEnumerator ObjectMoveBackAnimation() {		
		yield return new WaitForSeconds(timeToMove);
		StartCoroutine(fireBulletFromCar());
		
		MoveObjectAnim(totalTime - timeToMove, 0.05f, 0);
		
		yield return new WaitForSeconds(totalTime - timeToMove);
		// Must be set before the second move so that MoveObjectAnim starts the follow-up
		// coroutine.
		isObjectDead = true;
		MoveObjectAnim(totalTime - timeToMove, -0.07f, 0);
	}
	
	/// <summary>
	/// Shakes gameObj horizontally count times, 0.2 s apart, reversing the direction each time.
	/// With count 1 and movX 0.005 it gives a single nudge of 0.5 percent of the width.
	/// </summary>
	IEnumerator TankFireAnimation(int count, float time, GameObject gameObj, float movX) {
		gameObj.SetActive(true);
		for(int i = 0; i < count; i++) {
			yield return new WaitForSeconds(0.2f);
			Hashtable hash = new Hashtable();
			
			hash.Add("time", time);
			hash.Add("delay", 0);
			hash.Add("oncomplete", "OnAnimComplete");
			hash.Add("oncompletetarget", gameObj);
			hash.Add("x", screenWidth * movX);
			movX = -movX;
			
			iTween.MoveBy(gameObj, hash);				
		}
	}
	
	/// <summary>
	/// Launches gameObj 1000 world units left, plus movY of the screen width vertically, in world
	/// space.
	/// </summary>
	IEnumerator ChinookBombAnimation(int count, float time, GameObject gameObj, float movX, float movY) {
		yield return new WaitForSeconds(0.100f);
		Hashtable hash = new Hashtable();
		
		hash.Add("time", time);
		hash.Add("delay", 0);
		hash.Add("oncomplete", "OnAnimComplete");
		hash.Add("oncompletetarget", gameObj);
		hash.Add("x", -1000f);
		hash.Add("y", screenWidth * movY);
		hash.Add("islocal", false);
		gameObj.SetActive(true);
		// Unparenting keeps the projectile from being carried along by the moving vehicle during
		// its flight.
		gameObj.transform.parent = null;
		iTween.MoveBy(gameObj, hash);				
	}
	
	/// <summary>
	/// Like ChinookBombAnimation, but it moves by screen-scaled x and y with linear easing, keeps
	/// the parent and registers no completion callback.
	/// </summary>
	IEnumerator ChinookBomb(int count, float time, GameObject gameObj, float movX, float movY) {
		yield return new WaitForSeconds(0.100f);
		Hashtable hash = new Hashtable();
		
		hash.Add("time", time);
		hash.Add("delay", 0);
		hash.Add("x", screenWidth * movX);
		hash.Add("y", screenWidth * movY);
		hash.Add("easetype", iTween.EaseType.linear);
		gameObj.SetActive(true);
		
		iTween.MoveBy(gameObj, hash);				
	}
	
	IEnumerator fireBulletFromCar() {
		yield return new WaitForSeconds(0);
	}
	
	    void HitCompleteDelegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip) {
    }
	
	/// <summary>
	/// Restarts the forward-and-back timeline after timeToMoveAgain seconds.
	/// </summary>
	IEnumerator CheckIfObjectDead() {
		yield return new WaitForSeconds(timeToMoveAgain);
		StartCoroutine(ObjectMoveBackAnimation());
	}
	
	/// <summary>
	/// Loops forever: it fires, waits 2 s, moves right 0.08 of the width over 2 s, waits 2 s, then
	/// moves back. One cycle takes 4 s.
	/// </summary>
	IEnumerator stayAndMoveObject() {
		isObjectDead = false;
		while(true) {
			StartCoroutine(objectFiringAnimation());
			yield return new WaitForSeconds(2);
			MoveObjectAnim(2, 0.08f, 0);
			yield return new WaitForSeconds(2);
			MoveObjectAnim(2, -0.08f, 0);
		}
	}
	
	/// <summary>
	/// Moves by movVector.x of the width over timeToMove, then rocks ±0.3 up to three times at 1 s
	/// intervals. It ends with an exit move of -0.7 width and -1 height over 3 s.
	/// </summary>
	IEnumerator ObjectMoveBackAnimations() {
		isObjectDead = false;
		MoveObjectAnim(timeToMove, movVector.x, 0);
		
		yield return new WaitForSeconds(timeToMove - 3);
	  	// The field i counts the rocking cycles.
	  	while(i < 3) {
			i++;
			yield return new WaitForSeconds(1);
			MoveObjectAnim(totalTime - timeToMove, 0.3f, 0);
			yield return new WaitForSeconds(1);
			MoveObjectAnim(totalTime - timeToMove, -0.3f, 0);
		}
		
		if(i >= 3) {
			MoveObjectAnim(3, -0.7f, -1);
		}
	}
	
	/// <summary>
	/// Each branch tests a different EnemyBO.type, so at most one branch runs per call. A branch
	/// hides its projectile, waits 0.2 s, moves it to a marker child's local position and launches
	/// it.
	/// </summary>
	IEnumerator objectFiringAnimation() {
		// Cars wait 10 s before firing, which is longer than one 4 s patrol cycle.
		if(transform.GetComponent<EnemyBO>().type == Constant.EnemyType.CAR) {
			yield return new WaitForSeconds(10);
			transform.FindChild("xfire").gameObject.SetActive(false);
			yield return new WaitForSeconds(0.2f);
			// Copying the position from the yfire marker sets where the shot starts.
			transform.FindChild("xfire").gameObject.transform.localPosition = new Vector3(transform.FindChild("yfire").gameObject.transform.localPosition.x,
			                                                                              transform.FindChild("yfire").gameObject.transform.localPosition.y,
			                                                                              transform.FindChild("yfire").gameObject.transform.localPosition.z);
			StartCoroutine(ChinookBombAnimation(10, 20, transform.FindChild("xfire").gameObject, -1, 0));
		}
		
		if(transform.GetComponent<EnemyBO>().type == Constant.EnemyType.TANK01) {
			transform.FindChild("xfire").gameObject.SetActive(false);
			yield return new WaitForSeconds(0.2f);
			transform.FindChild("xfire").gameObject.transform.localPosition = new Vector3(transform.FindChild("yfire").gameObject.transform.localPosition.x,
			                                                                              transform.FindChild("yfire").gameObject.transform.localPosition.y,
			                                                                              transform.FindChild("yfire").gameObject.transform.localPosition.z);
			// The head recoils while the shell is launched.
			StartCoroutine(TankFireAnimation(1, 0.01f, transform.FindChild("head").gameObject, 0.005f));
			StartCoroutine(ChinookBombAnimation(1, 20, transform.FindChild("xfire").gameObject, -1, 0));
		}
		
		if(transform.GetComponent<EnemyBO>().type == Constant.EnemyType.TANK02) {
			yield return new WaitForSeconds(0.2f);
			// Fetches the hopper child into Tank2Script.bomb only the first time; later calls
			// reuse the stored object.
			if(transform.gameObject.GetComponent<Tank2Script>().bomb == null) {
				transform.gameObject.GetComponent<Tank2Script>().bomb = transform.FindChild("tank_hopper").gameObject;
			}
			GameObject objBomb = transform.gameObject.GetComponent<Tank2Script>().bomb;
			objBomb.gameObject.transform.localPosition = new Vector3(transform.FindChild("tank_hopper_pos").gameObject.transform.localPosition.x,
			                                                         transform.FindChild("tank_hopper_pos").gameObject.transform.localPosition.y,
			                                                         transform.FindChild("tank_hopper_pos").gameObject.transform.localPosition.z);
			StartCoroutine(ChinookBombAnimation(10, 10, objBomb, -1, 0));
		}
		if (transform.GetComponent<EnemyBO>().type == Constant.EnemyType.CHINOOK)
		if (transform.transform != null)
		if (transform.FindChild("enemytostick") != null)
		{
			yield return new WaitForSeconds(0);
			transform.FindChild("enemytostick").gameObject.SetActive(false);
			yield return new WaitForSeconds(0.2f);
			transform.FindChild("enemytostick").gameObject.transform.localPosition = new Vector3(transform.FindChild("bomb2").gameObject.transform.localPosition.x,
			                                                                                     transform.FindChild("bomb2").gameObject.transform.localPosition.y,
			                                                                                     transform.FindChild("bomb2").gameObject.transform.localPosition.z);

			// The sound is played only if the object has an AudioSource.
			if (transform.FindChild("enemytostick").gameObject.audio != null)
				transform.FindChild("enemytostick").gameObject.audio.Play();
			StartCoroutine(ChinookBombAnimation(10, 15, transform.FindChild("enemytostick").gameObject, -1, 0));
		}
		
		if (transform.GetComponent<EnemyBO>().type == Constant.EnemyType.TRAINHOPPERLAUNCHER)
		if (transform.transform != null)
		if (transform.FindChild("enemytostick").gameObject != null)
		{
			yield return new WaitForSeconds(3);
			transform.FindChild("enemytostick").gameObject.SetActive(false);
			yield return new WaitForSeconds(0.2f);
			// The spawn point is the child at index 5, so the order of children in the hierarchy
			// matters.
			transform.FindChild("enemytostick").gameObject.transform.localPosition = new Vector3(transform.GetChild(5).gameObject.transform.localPosition.x,
			                                                                                     transform.GetChild(5).gameObject.transform.localPosition.y,
			                                                                                     transform.GetChild(5).gameObject.transform.localPosition.z);

			StartCoroutine(ChinookBombAnimation(5, 8, transform.FindChild("enemytostick").gameObject, -1, 0));
		}

		
		if(transform.GetComponent<EnemyBO>().type == Constant.EnemyType.CANNONBALLLAUNCHER) {
			yield return new WaitForSeconds(0.1f);
			// Stores the hopper child on CannonBallLauncherScript.cannonBall only the first time,
			// as the tank branch does.
			if(transform.gameObject.GetComponent<CannonBallLauncherScript>().cannonBall == null) {
				transform.gameObject.GetComponent<CannonBallLauncherScript>().cannonBall = transform.FindChild("hopper").gameObject;
			}
			yield return new WaitForSeconds(0.2f);
			GameObject objBomb = transform.gameObject.GetComponent<CannonBallLauncherScript>().cannonBall;
			objBomb.gameObject.transform.localPosition = new Vector3(transform.FindChild("tank_hopper").gameObject.transform.localPosition.x,
			                                                         transform.FindChild("tank_hopper").gameObject.transform.localPosition.y,
			                                                         transform.FindChild("tank_hopper").gameObject.transform.localPosition.z);
			StartCoroutine(ChinookBombAnimation(10, 10, objBomb, -1, 0));
		}
		
		// Helicopters wait 10 s, then drop the bomb child from the bomb2 marker.
		if(transform.GetComponent<EnemyBO>().type == Constant.EnemyType.HELICOPTER) {
			yield return new WaitForSeconds(10);
			transform.FindChild("bomb").gameObject.SetActive(false);
			yield return new WaitForSeconds(0.2f);
			transform.FindChild("bomb").gameObject.transform.localPosition = new Vector3(transform.FindChild("bomb2").gameObject.transform.localPosition.x,
			                                                                             transform.FindChild("bomb2").gameObject.transform.localPosition.y,
			                                                                             transform.FindChild("bomb2").gameObject.transform.localPosition.z);
			transform.FindChild("bomb").gameObject.audio.Play();
			StartCoroutine(ChinookBombAnimation(10, 8, transform.FindChild("bomb").gameObject, -1, 0));
		}
	}
	
	/// <summary>
	/// Sends movEndFunction once, on the callback that brings callBackCount to the target count,
	/// so the message waits until every target has finished.
	/// </summary>
	public void OnAnimComplete() {
        // Nothing here resets callBackCount. Completions from MoveObjectAnim's tweens push it past
        // gameObjsToMov.Length, so the message is not sent again.
        if (movEndGameObj != null && movEndFunction != null && movEndFunction != string.Empty) {
            callBackCount++;
            if (callBackCount == gameObjsToMov.Length)
                movEndGameObj.SendMessage(movEndFunction);
        }
    }
}
