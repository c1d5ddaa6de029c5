using UnityEngine;

public class FPSScript : MonoBehaviour {

	private float timeA;   
	public int fps;
	public int lastFPS;
	//for setting text style
	public GUIStyle textStyle;
	// Use this for initialization
	void Start () 
	{
		timeA = Time.timeSinceLevelLoad;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Counts the frames in each second since level load; the +1 adds the frame that rolls the
		// window over.
		if(Time.timeSinceLevelLoad - timeA <= 1)
		{
			fps++;
		}
		else
		{
			lastFPS = fps+1;
			timeA = Time.timeSinceLevelLoad;
			fps = 0;
		}
	}
	
	void OnGUI()
	{
		//Display FPS
		GUI.Label(new Rect(10, 10, 30, 30), ("FPS : " + lastFPS), textStyle);
	}
}
