using UnityEngine;
using System.Collections;

/// <summary>
/// Static helpers for a planar angle between two points, tag matching, excluding tagged colliders
/// from collisions, and a coroutine that counts a TextMesh number from one value to another.
/// </summary>
public class UtilMethods {
	
	//angle in radians for facing destVector in startVect's direction.
	public static float getAngle(Vector2 destVect, Vector2 startVect)
	{
		float destVectX =destVect.x;
		float destVectY =destVect.y;
		float startVectX =startVect.x;
		float startVectY =startVect.y;
		float deltaX = destVectX-startVectX;
		float deltaY = destVectY-startVectY;
		// Atan2 of the difference, in radians from -π to π; start (0,0) with dest (0,1) gives π/2.
		float angle = Mathf.Atan2(deltaY,deltaX);
		return angle;
	}
	
	public static bool checkTag(GameObject[] objectArray,string pTag) 
	{
		Debug.Log ("in check tag");
		foreach (GameObject c in objectArray) {
			// Contains is a substring test, so the tag "EnemyTank" matches "Enemy".
			if(c.tag.Contains(pTag)) return true;
		}	
		return false;
	
	}

	public static bool checkTag(GameObject taggedObject,string pTag) 
	{
		if (taggedObject.tag.Contains (pTag))
			return true; 
		
		return false;
		
	}
	public static void ignoreCollision(GameObject currentObject,string tag)
	{
		GameObject[] gameObj = GameObject.FindGameObjectsWithTag(tag);
		foreach(GameObject c in gameObj){
			// Skips the object itself so it is not paired with its own collider; every tagged
			// object and currentObject need colliders.
			if(c!=currentObject)
			Physics.IgnoreCollision(currentObject.collider,c.collider);
		}

		
	}
	public static void ignoreCollisionForTanks(GameObject currentObject,string tag,GameObject dontIgnore)
	{
		GameObject[] gameObj = GameObject.FindGameObjectsWithTag(tag);
		foreach(GameObject c in gameObj){
			// Only dontIgnore is skipped; currentObject itself is not excluded here.
			if(c!=dontIgnore)
				Physics.IgnoreCollision(currentObject.collider,c.collider);
		}

	}
	//animate text for coroutine..
	public static IEnumerator animateTextCoroutine (TextMesh txt,float from, float to, float time) 
	{
		// Speed is in units per second: going from 0 to 100 over 2 s gives 50 per second. The text
		// updates after each frame's yield, and the last step can pass the target, so the final
		// line writes the exact value. When from equals to, no loop runs.
		float speed = (to - from) / time;
		if (speed > 0) {
			while (from < to) {
				from += speed * Time.deltaTime;
				yield return null;
				txt.text = ((int)from).ToString ();
			}
		} else {
			while (from > to) {
				from += speed * Time.deltaTime;
				yield return null;
				txt.text = ((int)from).ToString ();
			}
		}
		txt.text = ((int)to).ToString ();
	}
}
