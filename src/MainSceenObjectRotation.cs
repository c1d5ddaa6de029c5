using UnityEngine;

public class MainSceenObjectRotation : MonoBehaviour
{

    private float rotation;
    private float offset = 5f;
    public float intensity = 0.5f;
	// Use this for initialization
	void Start () {
       // Seeds the swing angle from the quaternion z component, not an Euler angle.
       rotation  = transform.localRotation.z;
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

        transform.localRotation = Quaternion.Euler(new Vector3(transform.localRotation.x, transform.localRotation.y, rotation));
	}
}
