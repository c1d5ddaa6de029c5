/*
 * This script drives the object through the children of source. With useSourceAsPath, Update
 * places it along a path built from them over `time` seconds. Otherwise each coroutine run tweens
 * it to the next child via iTween.MoveTo, and MoveTo's oncomplete re-enters Move to continue.
 * Finishing the children either restarts the sequence or, when not looping, calls an OnDoorClosed
 * handler.
 */
using System.Collections;
using UnityEngine;

public class RandomMovementBar : MonoBehaviour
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
			// Because i becomes 1 here, the first MoveToNextPoint skips child 0 and waits delay
			// before tweening.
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
				// A full pass takes `time` seconds; once past 1 the non-looping branch ends it.
				this.currentPathPercentage += 1f / this.time * Time.deltaTime;
				iTween.PutOnPath(base.gameObject, this.path, this.currentPathPercentage);
				if (this.rotateWithPath)
				{
				}
				// The x scale is −1 while progress is at most 0.5 and +1 afterwards, so the sprite
				// faces opposite ways in each half.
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
				// Resetting progress to 0 jumps the object back to the path's first point for the
				// next pass.
				this.currentPathPercentage = 0f;
			}
			else
			{
				// isOnPath is cleared first, so AnimationEnded is sent only once.
				this.isOnPath = false;
				base.gameObject.SendMessage("AnimationEnded");
			}
		}
	}

	private void calculateStartingRotation()
	{
		// Nearest waypoint index, e.g. fraction 0.5 over 5 points gives index 2; the angle is
		// then turned from radians to degrees.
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
				// A looping path gets one extra slot, which is filled with child 0 below so the
				// route returns to its start.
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
			// This runs while progress is still 0, so the angle is measured to the first path
			// point.
			this.calculateStartingRotation();
			this.isOnPath = true;
		}
		else if (this.i < this.source.transform.childCount)
		{
			// When i is 0 the step waits only for the next fixed update instead of the full delay.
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
			// The "Move" callback starts a fresh coroutine, and i++ below makes it aim at the
			// following child.
			hash.Add("oncomplete", "Move");
			hash.Add("islocal", true);
			iTween.MoveTo(base.gameObject, hash);
			this.i++;
		}
		else if (this.loop)
		{
			yield return new WaitForSeconds(this.delay);
			this.i = 0;
			this.Move();
		}
		else
		{
			// This branch is reached only when every child has been visited and loop is off.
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
