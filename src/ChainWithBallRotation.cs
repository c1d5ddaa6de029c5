/*
 * Swings the object back and forth around its parent's position, using a counter to decide the
 * direction.
 */
using UnityEngine;

public class ChainWithBallRotation : MonoBehaviour {
	
	float rotation;
	float offset = 10.0f;
	public float intensity = 0.5f;
	// Use this for initialization
	void Start () {
		rotation = transform.localRotation.z;
	}
	
	// Update is called once per frame
	void Update () {
		// offset is never negative, so the counter only grows until it passes 90 and resets to 0.
		// With intensity 0.5 and offset 5, it climbs 2.5 per second: about 16 s turning forward at
		// 70°/s, then 20 s turning back.
		rotation = rotation + offset * intensity * Time.deltaTime;
		if(rotation >= -10 && rotation <= 40){
			transform.RotateAround(transform.parent.gameObject.transform.position,Vector3.forward, 70 *Time.deltaTime);
			offset = 5f;
		}
		else if(rotation <= 90 &&  rotation>= 40){
			offset = 5f;
			transform.RotateAround(transform.parent.gameObject.transform.position,Vector3.forward, -70 *Time.deltaTime);
		}
		else{
			rotation = 0;		
		}
	}
}
