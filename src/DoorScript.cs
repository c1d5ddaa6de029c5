/*
 * Slides a door along its local x axis, toggling between open and closed with an iTween move.
 */
using UnityEngine;
using System.Collections;

public class DoorScript : MonoBehaviour {
    public Constant.DoorMovement DoorMovement;
	public float DOOR_OPEN_CLOSE_TIME = 2.0f;
    public float DOOR_OPEN_CLOSE_DISTANCE;

    private bool isOpen;
    private bool isTweening;
    private float doorMovementMultiplier;

	// Use this for initialization
	void Start () {
	}

    //toggle door open/close
    public void openCloseDoor()
    {
        // Calls made while a move is running are ignored, so isOpen and the position stay in step.
        if (isTweening)
        {
            return;
        }

        isTweening = true;
        // isOpen starts false, so the first call opens the door.
        isOpen = !isOpen;
        if (DoorMovement == Constant.DoorMovement.Left)
        {
            doorMovementMultiplier = -1;
        }
        else
        {
            doorMovementMultiplier = 1;
        }
        // The target is relative to the current position. For example, a Left door with distance 3
        // opens to x - 3 and closes back to x + 3; other doors move the opposite way.
        Vector3 doorMiiscaleto = new Vector3(transform.localPosition.x + DOOR_OPEN_CLOSE_DISTANCE * (isOpen ? doorMovementMultiplier : -doorMovementMultiplier), transform.localPosition.y, transform.localPosition.z);
        Hashtable tweenParams = new Hashtable();
        tweenParams.Add("position", doorMiiscaleto);
        tweenParams.Add("time", DOOR_OPEN_CLOSE_TIME);
        tweenParams.Add("oncompletetarget", gameObject);
        tweenParams.Add("oncomplete", "onDoorOpenCloseComplete");
        tweenParams.Add("islocal", true);
        iTween.MoveTo(gameObject, tweenParams);
    }
	
	/// <summary>
	/// iTween calls this through oncomplete, and it unlocks openCloseDoor for the next toggle.
	/// </summary>
	void onDoorOpenCloseComplete()
    {
        print("door open complete");
        isTweening = false;
    }
}
