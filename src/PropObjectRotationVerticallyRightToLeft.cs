/*
 * Once any collision sets the shared static flag Constant.isPropAnimationStarted, this script
 * moves the object steadily along decreasing local x. It also keeps decreasing its z rotation and
 * moves y up and down between 0 and 30 units above its starting y. All of these speeds are scaled
 * by intensity and applied per second. Every frame it also nudges the object by a tiny step whose
 * sign flips each time.
 */
using UnityEngine;

public class PropObjectRotationVerticallyRightToLeft : MonoBehaviour
{
    private float rotation;
    private float position;
    private float positionY;
    private float OrgPositionY;
    private float offset = 20f;
    private float PosOffset = 5f;
    private float PosYOffset = 6f;
    public float intensity = 0.5f;
    /// <summary>
    /// Because the sign flips after each Translate, odd frames move +0.001 and even frames −0.001,
    /// so the net drift over two frames is zero.
    /// </summary>
    private float moveOff= 0.001f;
    private void Start()
    {
        this.rotation = base.transform.localEulerAngles.z;
        this.position = base.transform.localPosition.x;
        this.positionY= base.transform.localPosition.y;
        this.OrgPositionY = this.positionY;
    }

    private void Update()
    {
        // Move it further , so we get a rapid change
        base.transform.Translate(moveOff, 0, 0);

        // revert it back the amount by which it changed
        moveOff*=-1;

        if (Constant.isPropAnimationStarted)
        {
            this.rotation -= this.offset * this.intensity * Time.deltaTime;
            this.position -= this.PosOffset * this.intensity * Time.deltaTime;
            this.positionY += this.PosYOffset * this.intensity * Time.deltaTime;
            // With PosYOffset 6 and intensity 0.5, y rises 3 units a second. From a start y of 0
            // it reaches 30 after 10 s, then falls until y is at or below absolute 0.
            if (positionY >= this.OrgPositionY + 30)
            {
                this.PosYOffset = -6f;
            }
            if (positionY <= 0 )
            {
                this.PosYOffset = 6f;
            }
            // The x and y euler angles are kept and only z is replaced. Position x and y are
            // overwritten from the stored values, which also cancels the jitter step.
            base.transform.localRotation = Quaternion.Euler(new Vector3(base.transform.localEulerAngles.x, base.transform.localEulerAngles.y, this.rotation));
            base.transform.localPosition = new Vector3(this.position, positionY, base.transform.localPosition.z);
        }
    }

    /// <summary>
    /// The flag is static, so a collision on any instance starts every instance, and nothing here
    /// resets it.
    /// </summary>
    public void OnCollisionEnter(Collision obj)
    {
        Constant.isPropAnimationStarted = true;
    }
    public void OnCollisionStay(Collision obj)
    {

    }
}
