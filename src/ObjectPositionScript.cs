/*
 * Jitters the object with a tiny x translate each frame. Once any collision sets the static
 * Constant.isPropAnimationStarted flag, the object rotates, slides left and bobs up and down.
 */
using UnityEngine;

public class ObjectPositionScript : MonoBehaviour
{


    private float rotation;
    private float position;
    private float positionY;
    private float OrgPositionY;
    private float offset = 20f;
    private float PosOffset = 5f;
    private float PosYOffset = 6f;
    public float intensity = 0.5f;
    private float moveOff = .001f;
    // Use this for initialization
    void Start()
    {
        rotation = transform.localEulerAngles.z;
        position = transform.localPosition.x;
        positionY = transform.localPosition.y;
        OrgPositionY = positionY;

    }

    // Update is called once per frame
    void Update()
    {
        // Alternates +0.001 and -0.001 each frame, so the net x drift stays near zero.
        transform.Translate((moveOff), 0, 0);
        moveOff *= -1;



        if (Constant.isPropAnimationStarted)
        {
            rotation -= offset * intensity * Time.deltaTime;

            // x only decreases, with no bound.
            position -= PosOffset * intensity * Time.deltaTime;

            positionY += PosYOffset * intensity * Time.deltaTime;


            // y rises until it is 30 above its start, then falls to local 0 rather than back to
            // the start; for example, a start of 10 climbs to 40 and then drops to 0.
            if (positionY >= (OrgPositionY + 30))
            {
                PosYOffset = -6;
            }
            if (positionY <= 0)
            {
                PosYOffset = 6;
            }

            transform.localRotation = Quaternion.Euler(new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, rotation));
            transform.localPosition = new Vector3(position, positionY, transform.localPosition.z);
        }
    }

    public void OnCollisionEnter(Collision obj)
    {
        Constant.isPropAnimationStarted = true;
    }

    public void OnCollisionStay(Collision obj)
    {
    }
}
