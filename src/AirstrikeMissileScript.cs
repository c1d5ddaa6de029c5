using UnityEngine;

/// <summary>
/// One missile of an airstrike, spawned from AirstrikeScript's pool and flown at its target.
/// The prefab needs Bullet + AirstrikeMissileScript + Collider + Rigidbody: EnemyCollisionScript
/// only counts hits from colliders that carry a Bullet, applies the bullet damage and recycles that
/// Bullet, and with it the missile, on impact. Its Bullet should be neither hit- nor time-based.
/// </summary>
public class AirstrikeMissileScript : MonoBehaviour {

	// Seconds from the spawn point to the target.
	private const float FLIGHT_TIME = 1.5f;

	/// <summary>
	/// The missile flies to where the target is now. A random target is an empty object made only
	/// to give that spot, so it is destroyed at once.
	/// </summary>
	public void launchMissile(GameObject target, bool isRandomTarget)
	{
		Vector3 targetPosition = target.transform.position;
		if (isRandomTarget)
		{
			Destroy(target);
		}

		// A missile recycled in mid-flight may still hold its last tween.
		iTween oldTween = gameObject.GetComponent<iTween>();
		if (oldTween != null)
		{
			Destroy(oldTween);
		}

		System.Collections.Hashtable hash = new System.Collections.Hashtable();
		hash.Add("position", targetPosition);
		hash.Add("time", FLIGHT_TIME);
		hash.Add("easetype", iTween.EaseType.linear);
		hash.Add("oncomplete", "onMissileArrived");
		hash.Add("oncompletetarget", gameObject);
		iTween.MoveTo(gameObject, hash);
	}

	/// <summary>
	/// A missile still flying when it gets there hit nothing (a random spot, or an enemy that
	/// died or moved away meanwhile), so it goes back to its pool.
	/// </summary>
	void onMissileArrived()
	{
		ObjectPoolExtensions.Recycle(this);
	}
}
