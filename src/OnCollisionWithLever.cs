/*
 * Jitters the object with an alternating 0.001 x translate each frame and, once any collision sets
 * Constant.isLeverAnimationStarted, sets its tk2d sprite to prop_13 every frame.
 */
using UnityEngine;

public class OnCollisionWithLever : MonoBehaviour
{


    private float rotation;
    private float position;
    private float offset = 20f;
    private float PosOffset = 5f;
    public float intensity = 0.5f;
    private float moveOff = .001f;
    // Use this for initialization
    void Start()
    {
        rotation = transform.localRotation.z;
        position = transform.localPosition.x;
    }

    // Update is called once per frame
    void Update()
    {

        transform.Translate((moveOff), 0, 0);
        moveOff *= -1;

        if (Constant.isLeverAnimationStarted)
        {
            // The flag is static, so one collision switches the sprite on every instance.
            transform.GetComponent<tk2dSprite>().SetSprite("prop_13");
        }
    }


    public void OnCollisionEnter(Collision obj)
    {
        Constant.isLeverAnimationStarted = true;
    }

    public void OnCollisionStay(Collision obj)
    {
    }
}
