/*
 * Lets a touch drag this object, building on TouchHandler's callbacks. A touch start whose ray
 * hits this collider records the position, sets isClicked and disables the collider. While
 * isClicked is set, moves place the object at the touch's world point plus the offsets and keep
 * its z. The touch end clears the flag and re-enables the collider. Subclasses read isClicked to
 * act while the object is held.
 */
using UnityEngine;

public class TouchDrag : TouchHandler {

	public float DragPositionOffsetX = 0.0f;
	public float DragPositionOffsetY = 0.0f;
	/// <summary>
	/// Position captured when a drag begins.
	/// </summary>
	protected Vector3 orignalPosition;
	protected bool isClicked = false;
	public GameObject hintPanel;
	public GameObject hintTowel;
	public GameObject hintCutter;
	public GameObject hintMask;
	public GameObject hintShowerAndSoap;
	public GameObject BlushOnHint;
	public GameObject LipsTickHint;
	public GameObject EyeShadeHint;
	public GameObject HintPanelMakeUp;

	public GameObject hintPlucker;
	public bool returnToOrignalPostion = true;
	
	protected virtual void Start()
	{
		// Replaces any camera assigned in the inspector with the one on the object named
		// "tk2dCamera".
		cam = GameObject.Find ("tk2dCamera").GetComponent<tk2dCamera> ().camera;
		
	}
	
	protected override void OnTouchStart(Vector3 tapPositon, TouchHandler.ScreenTouchType touchType)
	{
		Ray ray = cam.ScreenPointToRay(tapPositon);
		RaycastHit hit = new RaycastHit();
		
		// The isClicked check keeps a second touch start from restarting a drag that is already
		// running.
		if(!isClicked && collider.Raycast(ray, out hit, 100000000.0f))
		{
			orignalPosition = transform.position;
			isClicked = true;
			collider.enabled = false;
		}
	}
	
	protected override void OnTouchMoved(Vector3 tapPosition, Vector3 deltaMove, float duration, TouchHandler.ScreenTouchType touchType)
	{
		if(isClicked)
		{
			tapPosition = cam.ScreenToWorldPoint(tapPosition);
			transform.position = new Vector3(tapPosition.x + DragPositionOffsetX, tapPosition.y + DragPositionOffsetY, transform.position.z);
		}
	}
	
	protected override void OnTouchEnd(Vector3 tapPosition, float duration, TouchHandler.ScreenTouchType touchType)
	{
		if(isClicked)
		{
			isClicked = false;
			collider.enabled = true;
		}
	}
}
