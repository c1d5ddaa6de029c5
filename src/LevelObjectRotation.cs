/*
 * Shakes the object by moving it 0.001 units along x and back on alternate frames, and while
 * Constant.isLeverAnimationStarted is set, raises its local y at 5 × intensity units per second
 * until 67 above the start, then lowers it until below the start and clears the flag.
 */
using UnityEngine;

public class LevelObjectRotation : MonoBehaviour {
	
	float rotation;
	float position;
	private Vector3 OrgPos;

	private float offset = 20;
	private float PosOffset = 5;
	
	public float intensity = 0.5f;

	private float moveOff = 0.001f;

	// Use this for initialization
	void Start () {
		rotation = transform.localRotation.z;
		position = transform.localPosition.y;
		OrgPos = transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {

		transform.Translate (moveOff, 0, 0);
		moveOff = moveOff * -1;
		if (Constant.isLeverAnimationStarted) {
			
			if (OrgPos.y + 67 <= position){
				PosOffset = -5;
			}else if(position < OrgPos.y)
			{
				PosOffset = 0;
				Constant.isLeverAnimationStarted = false;
			}
			
			position += PosOffset*intensity*Time.deltaTime;
			
			transform.localPosition = new Vector3(transform.localPosition.x, position, transform.localPosition.z);
		}
		
	}
}
