using UnityEngine;

public class ChinookObjectRotation : MonoBehaviour {
	
	float rotation;
	float offset = 5.0f;
	public float intensity = 0.5f;
	// Use this for initialization
	void Start () {
		// Starts from the placed z angle (signed, so -5 stays -5) and climbs or falls to the 20 to 30 band.
		rotation = Mathf.DeltaAngle(0, transform.localEulerAngles.z);		
	}
	
	// Update is called once per frame
	void Update () {
		rotation = rotation + offset * intensity * Time.deltaTime;
		// Rocks between about 20 and 30 degrees about z.
		if(rotation > 30){
			offset = -5;
		}
		else if(rotation < 20) {
			offset = 5;
		}
		transform.localRotation = Quaternion.Euler(new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, rotation));		
	}
}
