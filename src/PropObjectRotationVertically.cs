/*
 * Adds a vertical bob to the left-to-right prop motion: after the shared flag is set, local y
 * moves back and forth between 0 and thirty units above its starting height. Start records that
 * starting y as the fixed reference for the upper bound.
 */
using UnityEngine;

public class PropObjectRotationVertically : MonoBehaviour
{
    float rotation;
    float position;
    float positionY;
    float OrgPositionY;
    float offset = 20f;
    float PosOffset = 5;
    float PosYOffset = 6;
    public float intensity = 0.5f;
    float moveOff = 0.001f;
    void Start()
    {
        rotation = transform.localEulerAngles.z;
        position = transform.localPosition.x;
        positionY = transform.localPosition.y;
        OrgPositionY = positionY;
    }
    void Update()
    {

        transform.Translate(moveOff, 0, 0);
        moveOff *= -1;
        if (Constant.isPropAnimationStarted)
        {
            rotation += offset * intensity * Time.deltaTime;
            position += PosOffset * intensity * Time.deltaTime;
            // At intensity 0.5, y changes by 6 * 0.5 = 3 units per second in the current
            // direction.
            positionY += PosYOffset * intensity * Time.deltaTime;

            // The bounds are checked only after the step, so y can pass either bound by one
            // frame's step before it turns. A start y below 0 flips to rising at once.
            if (positionY >= OrgPositionY + 30)
            {
                PosYOffset = -6;
            }
            if (positionY <= 0)
            {
                PosYOffset = 6;
            }

            transform.localRotation = Quaternion.Euler(new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, rotation));
            // This writes the tracked y back every frame, which replaces any y change made
            // elsewhere.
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
