/*
 * Sets the button's sprite frame to match the current episode.
 */
using UnityEngine;

public class DoorButtonScript : MonoBehaviour {
	
	public DoorScript Door1;
	public DoorScript Door2;
	
	// Use this for initialization
    void Start()
    {
        tk2dSprite Sprite = gameObject.GetComponent<tk2dSprite>();
		
        if (Sprite)
        {
            Sprite.spriteId = getButtonId();
        }
    }

    // Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Episodes 1 and 4, and any unlisted episode, use sprite 27. Episodes 2, 3 and 5 use their own
	/// frames.
	/// </summary>
	public int getButtonId() {
		switch(Constant.CURRENT_EPISODE) {
		case 1:
			{
				return 27;
			}
		case 2:
			{
				return 45;
			}
		case 3:
			{
				return 46;
			}
		case 4:
			{
				return 27;
			}
		case 5:
			{
				return 49;
			}
		default:
			{
				return 27;
			}
		}
	}
}
