/*
 * This script stretches the object's x scale by the ratio of the screen's aspect to the design
 * aspect. For example, a 2:1 screen against a 16:9 design gives about 1.125. When all four edge
 * markers are assigned, it stores the world distances between them in static fields for other code
 * to read.
 */
using UnityEngine;

public class ScreenResolutionHandler : MonoBehaviour
{
	public Transform up;

	public Transform down;

	public Transform left;

	public Transform right;

	public static float screenWorldWidth = 0;

	public static float screenWorldHeight;

	private float defaultRatio = Constant.SCREEN_WIDTH / Constant.SCREEN_HEIGHT;

	public void Start()
	{
		float screenRatio = (float)Screen.width / (float)Screen.height;
		Vector3 localScale = base.transform.localScale;
		// The computed ratio replaces the authored x scale rather than multiplying it.
		base.transform.localScale = new Vector3(screenRatio / this.defaultRatio, localScale.y, localScale.z);
		this.CalculateWorldDimensions();
	}

	private void CalculateWorldDimensions()
	{
		// If any marker is unassigned the statics are left unchanged; screenWorldWidth then stays
		// 0 unless set elsewhere.
		if (this.up != null && this.down != null && this.left != null && this.right != null)
		{
			ScreenResolutionHandler.screenWorldWidth = Mathf.Abs(this.right.position.x - this.left.position.x);
			ScreenResolutionHandler.screenWorldHeight = Mathf.Abs(this.up.position.y - this.down.position.y);
		}
	}
}
