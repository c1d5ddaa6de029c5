using UnityEngine;

/// <summary>
/// Turns the state of mouse button 0, read in each LateUpdate, into start, move and end callbacks
/// for subclasses, plus an optional long-touch callback. A press while idle starts a touch and
/// records where and when it began. Holding checks for a long touch and reports movement either
/// every frame or only when the pointer moved. Release resets all state and then reports the end
/// with the type the touch had. Helpers raycast through the camera to find touched objects.
/// </summary>
public abstract class TouchHandler : MonoBehaviour {
 
	public enum ScreenTouchType {
		TouchNormal,
		TouchLong
	}
	
	private Vector3 initialMousePos = Vector3.zero;
	private Vector3 currMousePos = Vector3.zero;
	private Vector3 prevMousePos = Vector3.zero;
	private Vector3 deltaMove = Vector3.zero;
	
	/// <summary>
	/// Camera used by the raycast and conversion helpers; subclasses may replace it.
	/// </summary>
	[SerializeField] protected Camera cam = null;
	/// <summary>
	/// touchLongTriggTime is the number of seconds a touch must be held. touchLongSensitivity is
	/// the largest pixel distance from the start point that still counts as a long touch.
	/// </summary>
	[SerializeField] protected float touchLongTriggTime;
	[SerializeField] protected float touchLongSensitivity = 20;

	
	private bool touchStarted = false;
	private bool touchIsMoving = false;
	private bool touchEnded = false;
	private float touchStartTime = 0;
	private float duration = 0;
	/// <summary>
	/// When true, OnTouchMoved is called on every held frame, even when the pointer has not moved.
	/// </summary>
	public bool isTouchMovedConstantlyCalled = false;

	private ScreenTouchType touchType = ScreenTouchType.TouchNormal;

	
	private bool touchLongIsDone = false;
	
	//virtual
	protected virtual void OnTouchLong()
	{
		
	}
	
	//abstract methods
	protected abstract void OnTouchStart(Vector3 tapPositon, ScreenTouchType touchType);
	protected abstract void OnTouchMoved(Vector3 tapPosition, Vector3 deltaMove, float duration, ScreenTouchType touchType);
	protected abstract void OnTouchEnd(Vector3 tapPosition, float duration, ScreenTouchType touchType);
	

	public Vector3 ConvertScreenToWorld(Vector3 tapPosition)
	{
		return cam.ScreenToWorldPoint(tapPosition);
	}

	public GameObject GetTouchedGameObj(Vector3 tapPosition)
	{
		if(cam != null)
		{
			Ray ray = cam.ScreenPointToRay(tapPosition);
			RaycastHit hit = new RaycastHit();
            // The ray length is twice the camera's far clip distance.
            if(Physics.Raycast(ray, out hit, (cam.far * 2.0f))){
				return hit.transform.gameObject;

			}else{
					return null;
			}
		}
		return null;
	}
	
	public GameObject[] GetTouchedGameObjs(Vector3 tapPosition)
	{
		if(cam != null)
		{
		RaycastHit[] hits;
       // Casts from the touch's world point along world +z.
       hits = Physics.RaycastAll(cam.ScreenToWorldPoint(tapPosition),Vector3.forward,(cam.far * 2.0f));
	  
       // When nothing is hit, an error is logged and null is returned, not an empty array.
       if(hits.Length > 0)
		   {
				GameObject[] gameObjsArray = new GameObject[hits.Length];
				for(int i = 0; i < hits.Length; i++ )
		  		gameObjsArray[i] = hits[i].transform.gameObject;
				
			return gameObjsArray;
			}
			else
			{
				Debug.LogError("No gameObjs is under touch");
				
				return null;
				}
		
	  	 }
	
		return null;
	}

	void LateUpdate()
	{
		currMousePos = Input.mousePosition;
		// Duration and delta are computed before the branches, so the move callback gets the
		// movement since the previous frame and the time since the touch began.
		duration =  Time.time - touchStartTime;
		deltaMove = ( currMousePos - prevMousePos );
		
		// The start frame calls only OnTouchStart, never OnTouchMoved.
		if(Input.GetMouseButton(0) && !touchStarted)
		{
			currMousePos = Input.mousePosition;
			touchStarted = true;
			prevMousePos = currMousePos;
			initialMousePos = currMousePos;
			touchStartTime = Time.time; 
			OnTouchStart(currMousePos,touchType);
		}
		
		else if(Input.GetMouseButton(0) && touchStarted)
		 {
			touchIsMoving = true;
			SetTouchTypeAndTriggerEvent();
			// prevMousePos is updated only after deltaMove was taken this frame, so the next frame
			// measures from here.
			prevMousePos = currMousePos;
			 if (isTouchMovedConstantlyCalled) {
				 
				OnTouchMoved (currMousePos, deltaMove, duration,touchType);
			} else if (deltaMove != Vector3.zero) {
				OnTouchMoved (currMousePos, deltaMove, duration, touchType);
			}
		}
		
		else if(!Input.GetMouseButton(0))
		{
			if(touchStarted || touchIsMoving)
			{
				// The type is saved first because the reset sets it back to TouchNormal; a long
				// touch therefore ends reported as TouchLong.
				ScreenTouchType endedType = touchType;
				ResetAllVarOnTouchEnd();
				OnTouchEnd(currMousePos,duration,endedType);
			}
		}	
	}
	
	void SetTouchTypeAndTriggerEvent()
	{
		float dist = Vector3.Distance(initialMousePos, currMousePos);
		
		// Fires at most once per touch. Distance is measured from the start point to the current
		// point, not along the path. With a trigger time of 1 and sensitivity 20, a touch held 1.2
		// s that sits 12 px from its start becomes TouchLong, while one that sits 25 px away stays
		// normal.
		if(!touchLongIsDone && dist <= touchLongSensitivity && duration >= touchLongTriggTime)
		{
			touchType = ScreenTouchType.TouchLong;
			OnTouchLong();
			touchLongIsDone = true;
		}
	}
	void ResetAllVarOnTouchEnd()
	{
		touchStarted = false;
		touchIsMoving = false;
		touchLongIsDone = false;
		touchType = ScreenTouchType.TouchNormal;
		prevMousePos = Vector3.zero;
		initialMousePos = Vector3.zero;
	}

	
	public ScreenTouchType TouchType{
		get{return touchType;}
		// The setter can change the type in the middle of a touch, and the end callback then
		// reports that type.
		set{touchType = value;}
	}
	
	public Camera Cam{
		get{return cam;}
		set{cam = value;}
	}

	public bool IsTouchMovedConstantlyCalled{
		get{return isTouchMovedConstantlyCalled;}
		set{isTouchMovedConstantlyCalled = value;}
	}
 
}
