// Replacement for the 2D Toolkit sprite animator (tk2dSpriteAnimator, tk2dSpriteAnimationClip,
// tk2dSpriteAnimationFrame), written from the game's calls: it plays a named clip from Clips (set by the host) on
// scaled time, raises AnimationEventTriggered for frames carrying an eventInfo and AnimationCompleted at the end
// of the clip. A clip it does not hold plays nothing: Play logs a line. Nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class tk2dSpriteAnimationFrame
{
	public string eventInfo = "";
}

[Serializable]
public class tk2dSpriteAnimationClip
{
	public string name;
	public float fps = 30f;
	public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];

	public tk2dSpriteAnimationFrame GetFrame(int frame)
	{
		return frames[frame];
	}
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public List<tk2dSpriteAnimationClip> Clips = new List<tk2dSpriteAnimationClip>();
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> AnimationEventTriggered;

	tk2dSpriteAnimationClip current;
	float clipTime;
	int lastFrame = -1; // the last frame whose event was raised
	bool playing;


	public void Play(string name)
	{
		tk2dSpriteAnimationClip clip = Clips.Find(c => c.name == name);
		if (clip == null)
		{
			Debug.Log("tk2dSpriteAnimator on " + gameObject.name + " has no clip " + name);
			return;
		}
		Begin(clip, 0f);
	}

	public void PlayFrom(float clipStartTime)
	{
		tk2dSpriteAnimationClip clip = current ?? (Clips.Count > 0 ? Clips[0] : null);
		if (clip != null)
			Begin(clip, clipStartTime);
	}

	void Begin(tk2dSpriteAnimationClip clip, float time)
	{
		current = clip;
		clipTime = time;
		lastFrame = Mathf.FloorToInt(time * clip.fps) - 1;
		playing = true;
	}

	void Update()
	{
		if (!playing)
			return;
		tk2dSpriteAnimationClip clip = current;
		int count = clip.frames.Length;
		clipTime += Time.deltaTime;
		int frame = Mathf.FloorToInt(clipTime * clip.fps);
		bool ended = frame >= count;
		if (ended)
			frame = count - 1;
		while (lastFrame < frame && playing && current == clip)
		{
			lastFrame++;
			if (count > 0 && !string.IsNullOrEmpty(clip.frames[lastFrame].eventInfo) && AnimationEventTriggered != null)
				AnimationEventTriggered(this, clip, lastFrame);
		}
		if (ended && playing && current == clip)
		{
			playing = false;
			if (AnimationCompleted != null)
				AnimationCompleted(this, clip);
		}
	}
}
