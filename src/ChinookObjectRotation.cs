using UnityEngine;

public class ChinookObjectRotation : MonoBehaviour {
	
	float rotation;
	float offset = 5.0f;
	public float intensity = 0.5f;
	// Use this for initialization
	void Start () {
		// The quaternion component is used as a starting angle, so rotation starts near 0 and
		// climbs to the 20 to 30 band.
		rotation = transform.localRotation.z;		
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
		transform.localRotation = Quaternion.Euler(new Vector3(transform.localRotation.x, transform.localRotation.y, rotation));		
	}
}
