/*
 * Works like PropObjectRotation, with the same shake and the same shared start flag, but after
 * starting both the z angle and local x increase instead.
 */
using UnityEngine;

public class PropObjectRotationLeftToRight : MonoBehaviour
{
    float rotation;
    float position;
    float offset = 20f;
    float PosOffset = 5;
    public float intensity = 0.5f;
    float moveOff = 0.001f;
    void Start()
    {
        rotation = transform.localEulerAngles.z;
        position = transform.localPosition.x;
    }
    void Update()
    {

        transform.Translate(moveOff, 0, 0);
        moveOff *= -1;
        if (Constant.isPropAnimationStarted)
        {
            // At intensity 0.5 this adds 10 degrees and 2.5 units of x per second, independent of
            // frame rate.
            rotation += offset * intensity * Time.deltaTime;
            position += PosOffset * intensity * Time.deltaTime;
            transform.localRotation = Quaternion.Euler(new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, rotation));
            transform.localPosition = new Vector3(position, transform.localPosition.y, transform.localPosition.z);
        }
    }
    public void OnCollisionEnter(Collision obj)
    {
        // The flag is static, so a hit on this prop also starts every other prop that checks it.
        Constant.isPropAnimationStarted = true;
    }
    public void OnCollisionStay(Collision obj)
    {

    }
}
