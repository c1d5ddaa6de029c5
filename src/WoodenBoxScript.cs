using UnityEngine;

/// <summary>
/// A wooden box on a "GlassWall" tagged object; a bullet hit breaks it the way MirrorScript breaks
/// glass: the sprite goes clear, the sound plays and the box goes off two seconds later. Until then it
/// still stops shots.
/// </summary>
public class WoodenBoxScript : MonoBehaviour {

	private bool isBroken;

	public void playAnimation()
	{
		// Only the first hit breaks the box.
		if (!isBroken)
		{
			isBroken = true;

			// Alpha zero hides the sprite at once while the sound plays; the object is deactivated
			// two seconds later.
			gameObject.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
			Invoke("disableGO", 2);
			audio.Play();
		}
	}

	private void disableGO()
	{
		gameObject.SetActive(false);
	}
}
