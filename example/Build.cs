using UnityEngine;

/// <summary>
/// Small helpers the layouts use to put together objects the way a scene file would.
/// </summary>
public static class Build
{
	/// <summary>A scene object (or, under a prefab, a part of it) at a local position.</summary>
	public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent.transform;
		}
		go.transform.localPosition = new Vector3(x, y, z);
		if (tag != null)
		{
			go.tag = tag;
		}
		return go;
	}

	/// <summary>Adds a component and sets its serialized fields, given as name, value pairs.</summary>
	public static T Add<T>(GameObject go, params object[] fields) where T : Component
	{
		T c = go.AddComponent<T>();
		for (int i = 0; i + 1 < fields.Length; i += 2)
		{
			Host.Bind(c, (string)fields[i], fields[i + 1]);
		}
		return c;
	}

	/// <summary>A box collider of w x h world units.</summary>
	public static Collider Box(GameObject go, float w, float h, bool trigger = false)
	{
		Collider c = go.AddComponent<Collider>();
		c.size = new Vector3(w, h, 1);
		c.isTrigger = trigger;
		return c;
	}

	/// <summary>A child object with a TextMesh showing text.</summary>
	public static TextMesh Text(string name, GameObject parent, string text = "", float x = 0, float y = 0)
	{
		TextMesh t = Obj(name, parent, x, y).AddComponent<TextMesh>();
		t.text = text;
		return t;
	}

	/// <summary>A button: a tagged box the player taps; the example's `tap` sends its message.</summary>
	public static GameObject Button(string name, GameObject parent, float x = 0, float y = 0, float w = 60, float h = 40)
	{
		GameObject b = Obj(name, parent, x, y, 0, "Button");
		Box(b, w, h, true);
		return b;
	}

	/// <summary>Gives an animator a clip of that many frames (no event on any) and returns its frames.</summary>
	public static tk2dSpriteAnimationFrame[] Clip(tk2dSpriteAnimator animator, string name, int frameCount, float fps)
	{
		tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[frameCount];
		for (int i = 0; i < frames.Length; i++)
		{
			frames[i] = new tk2dSpriteAnimationFrame();
		}
		animator.Clips.Add(new tk2dSpriteAnimationClip { name = name, fps = fps, frames = frames });
		return frames;
	}
}
