using UnityEngine;

public class MainSceenObjectRotation : MonoBehaviour
{

    private float rotation;
    private float offset = 5f;
    public float intensity = 0.5f;
	// Use this for initialization
	void Start () {
       // Seeds the swing angle from the placed z angle, signed, so -5 stays -5 and not 355.
       rotation  = Mathf.DeltaAngle(0, transform.localEulerAngles.z);
	}
	
	// Update is called once per frame
    void Update()
    {
        rotation += offset * intensity * Time.deltaTime;
        // Reversing past ±10 keeps the rock between roughly -10 and 10 degrees; overshoot is one
        // frame's step.
        if (rotation > 10)
        {
            offset = -5;
        }
        if (rotation < -10)
        {
            offset = 5;
        }

        transform.localRotation = Quaternion.Euler(new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, rotation));
	}
}
