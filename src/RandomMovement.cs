/*
 * This script moves the object through the child transforms of source in one of two modes. With
 * useSourceAsPath, Update slides it along a path of those children over `time` seconds using
 * iTween.PutOnPath, mirroring its x scale during the first half. Otherwise a coroutine tweens to
 * one child at a time with iTween.MoveTo, whose oncomplete callback calls Move again to chain the
 * next step. After the last child it either restarts after delay or calls OnDoorClosed on
 * SelectEpisode or MainMenuScript, depending on SelectEpisode.isEpisodeSelected.
 */
using System.Collections;
using UnityEngine;

public class RandomMovement : MonoBehaviour
{
	public GameObject source;

	public bool loop;

	public int i;

	public float time = 3f;

	public float delay = 1f;

	public bool isFirstTime = true;

	public bool started = true;

	public iTween.EaseType EaseType = iTween.EaseType.linear;

	public bool startFromFirstPoint = true;

	public bool useSourceAsPath;

	public bool rotateWithPath;

	public float rotationOffset;

	public float rotationTolerance = 180f;

	private bool isOnPath;

	private float currentPathPercentage;

	private Transform[] path;

	private int pathSize;

	private tk2dSpriteAnimator anim;

	private float lastAngle;

	private void Start()
	{
		if (this.startFromFirstPoint)
		{
			this.anim = base.GetComponent<tk2dSpriteAnimator>();
			if (this.anim != null)
			{
				this.anim.Play("walkAnim");
			}
			// Starting with i at 1 skips child 0, so the first step targets child 1 and waits
			// delay before moving.
			this.i++;
		}
		this.Move();
	}

	private void Update()
	{
		if (this.isOnPath)
		{
			if (this.currentPathPercentage <= 1f)
			{
				// Progress grows by deltaTime/time, so with time 3 one pass lasts about 3 seconds.
				this.currentPathPercentage += 1f / this.time * Time.deltaTime;
				iTween.PutOnPath(base.gameObject, this.path, this.currentPathPercentage);
				if (this.rotateWithPath)
				{
				}
				// During the first half of the pass the sprite is mirrored with x scale −1, and
				// during the second half it is restored to +1.
				if (this.currentPathPercentage <= 0.5)
				{
					base.gameObject.transform.localScale = new Vector3(-1, 1, 1);
				}
				else if (this.currentPathPercentage <= 1 && this.currentPathPercentage >= 0.5)
				{
					base.gameObject.transform.localScale = new Vector3(1, 1, 1);
				}
			}
			else if (this.loop)
			{
				this.currentPathPercentage = 0f;
			}
			else
			{
				// Sent once when the pass is over and not looping.
				this.isOnPath = false;
				base.gameObject.SendMessage("AnimationEnded");
			}
		}
	}

	private void calculateStartingRotation()
	{
		// The index scales the fraction to the path's last index, so fraction 0 picks the first
		// point.
		float angle = UtilMethods.getAngle(this.path[(int)(this.currentPathPercentage * (this.pathSize - 1))].position, base.transform.position);
		this.lastAngle = Mathf.Rad2Deg * angle;
	}

	public void Move()
	{
		base.StartCoroutine(this.MoveToNextPoint());
	}

	private IEnumerator MoveToNextPoint()
	{
		if (this.useSourceAsPath)
		{
			if (this.loop)
			{
				// When looping, child 0 is appended again as the final point so the path closes.
				// For example, 4 children give 5 points.
				this.pathSize = this.source.transform.childCount + 1;
				this.path = new Transform[this.pathSize];
			}
			else
			{
				this.pathSize = this.source.transform.childCount;
				this.path = new Transform[this.pathSize];
			}
			for (int i = 0; i < this.source.transform.childCount; i++)
			{
				this.path[i] = this.source.transform.GetChild(i);
			}
			if (this.loop)
			{
				this.path[this.source.transform.childCount] = this.source.transform.GetChild(0);
			}
			this.calculateStartingRotation();
			this.isOnPath = true;
		}
		else if (this.i < this.source.transform.childCount)
		{
			// Only the very first step, with i at 0, skips the delay and waits a single fixed
			// update instead.
			if (this.i != 0)
			{
				yield return new WaitForSeconds(this.delay);
			}
			else
			{
				yield return new WaitForFixedUpdate();
			}
			Hashtable hash = new Hashtable();
			hash.Add("position", this.source.transform.GetChild(this.i).position);
			hash.Add("time", this.time);
			hash.Add("easetype", this.EaseType);
			// iTween calls Move when the tween finishes, and i is advanced below so that call
			// targets the next child.
			hash.Add("oncomplete", "Move");
			hash.Add("islocal", true);
			iTween.MoveTo(base.gameObject, hash);
			this.i++;
		}
		else if (this.loop)
		{
			yield return new WaitForSeconds(this.delay);
			// The next Move starts at child 0, which waits only a fixed update instead of delay.
			this.i = 0;
			this.Move();
		}
		else
		{
			if (SelectEpisode.isEpisodeSelected)
			{
				Debug.Log("Going Episode Menu");
				SelectEpisode.OnDoorClosed();
			}
			else
			{
				Debug.Log("Going Main menu");
				MainMenuScript.OnDoorClosed();
			}
		}
	}
}
