/*
 * Makes the object pulse by changing its x and y scale at intensity units per second, reversing at
 * 0.8 and 1.1, while its z scale stays unchanged.
 */
using UnityEngine;

public class ScaleUpDownAnimation : MonoBehaviour {
	// Use this for initialization
	private float scale;
	public float intensity = 0.5f;
	private float offset = -1f;
	void Start () {
		scale = (transform.localScale).y;
	}
	
	// Update is called once per frame
	void Update () {
	
		scale += offset * intensity * Time.deltaTime;
		if(scale > 1.1f)
		{
			scale = 1.1f;
			offset = -1;
		}
		
		else if(scale < 0.8f)
		{
			scale = 0.8f;
			offset = 1;
		}
		
		
		transform.localScale= new Vector3(scale, scale, transform.localScale.z); 
	}
}
