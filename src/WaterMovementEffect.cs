using UnityEngine;
using System.Collections;

/// <summary>
/// Moves the object by (xDelta, yDelta) over one second with iTween, then parks it at (5000, 5000)
/// with its z unchanged until it is reused.
/// </summary>
public class WaterMovementEffect : MonoBehaviour {

	public float xDelta = -500;
	public float yDelta = -200;
	// Use this for initialization
	void Start () {
	
	}
	
	public void startMovement(){
		Hashtable properties = new Hashtable();
		// iTween calls the completion method by this name, so it must match OnAnimationComplete
		// exactly.
		properties.Add("oncomplete", "OnAnimationComplete");
		properties.Add("time", 1.0f);
		properties.Add("position", new Vector3(transform.position.x+xDelta, transform.position.y+yDelta, transform.position.z));
		iTween.MoveTo(gameObject, properties);
		
	}
	// Update is called once per frame
	void Update () {
	
	}
	
	private void OnAnimationComplete(){
	   transform.position = new Vector3(5000,5000,transform.position.z);


	}
}
