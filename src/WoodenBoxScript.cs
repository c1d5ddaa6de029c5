using UnityEngine;

/// <summary>
/// A wooden box on a "GlassWall" tagged object; a bullet hit breaks it the way MirrorScript breaks
/// glass.
/// </summary>
public class WoodenBoxScript : MonoBehaviour {

	private bool isBroken;

	public void playAnimation()
	{
		// Only the first hit breaks the box.
		if (!isBroken)
		{
			isBroken = true;

			// Alpha zero hides the sprite at once and the collider is switched off so later bullets
			// pass; the object is deactivated two seconds later, after the sound.
			gameObject.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
			collider.enabled = false;
			Invoke("disableGO", 2);
			if (audio != null)
			{
				audio.Play();
			}
		}
	}

	private void disableGO()
	{
		gameObject.SetActive(false);
	}
}
