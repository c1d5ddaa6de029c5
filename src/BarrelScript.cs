using UnityEngine;

public class BarrelScript : MonoBehaviour 
{
	public tk2dSpriteAnimator BlastAnim;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	/*
	 * Playing blast
	 */
	public void playBlast()
	{
		// playing sound on box
		audio.Play();
		
		// disabling box collider so that bullet doesn't hit it after blast
		collider.enabled = false;
		// changing the sprite id
		gameObject.GetComponent<tk2dSprite>().spriteId = 7;
		
		BlastAnim.gameObject.SetActive(true);
		// play the blast animation from 0th frame
		BlastAnim.PlayFrom(0);
		// The handler is reassigned on every blast rather than added, so repeated blasts never
		// stack callbacks.
		BlastAnim.AnimationEventTriggered = HandleAnimationEvent;
	}
	
	
	/*
	 * While colliding with other object on which we fired
	 */
	
	 void OnCollisionEnter(Collision collision)
    {    
		// Only moving wooden pieces set off the barrel by collision; bullets reach playBlast
		// through Bullet.barrelHit instead.
		if(collision.gameObject.tag.Equals("WoodenMovePieces"))
		{
        	onCollisionWithSteelBox();
		}     
    }
	
	/*
	 * function when Ball collides with Barrel
	 */
	void onCollisionWithSteelBox()
	{
		playBlast();
	}
	
	/*
	 * Animation event handling
	 */
	void HandleAnimationEvent (tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo) 
	{
		tk2dSpriteAnimationFrame f = clip.GetFrame(frameNo);

		// This event is matched but deliberately does nothing; only "AnimationEnded" hides the
		// blast.
		if (f.eventInfo.Equals("DisbleRenderOfParent"))
		{
		}
		else if(f.eventInfo.Equals("AnimationEnded"))
		{
			print("in end");
			// disable blast when animation is completed
			BlastAnim.gameObject.SetActive(false);
		}
	}
}
