/*
 * Pulses the object's x and y scale together between 0.8 and 1.1, starting by shrinking from its
 * initial y scale, while keeping z scale.
 */
using UnityEngine;

public class ScaleUpDownAnimationDone : MonoBehaviour
{
	private float scale;

	public float intensity = 0.5f;

	private float offset = -1f;

	private void Start()
	{
		this.scale = base.transform.localScale.y;
	}

	private void Update()
	{
		this.scale += this.offset * this.intensity * Time.deltaTime;
		// The value is clamped and then reversed. At intensity 0.5 each 0.3 swing takes 0.6 s.
		if (this.scale > 1.1f)
		{
			this.scale = 1.1f;
			this.offset = -1f;
		}
		else if (this.scale < 0.8f)
		{
			this.scale = 0.8f;
			this.offset = 1f;
		}
		base.transform.localScale = new Vector3(this.scale, this.scale, base.transform.localScale.z);
	}
}
