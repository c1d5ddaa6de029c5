// Replacement for the iTween tweening plugin, written from the game's calls (MoveTo/MoveFrom/MoveBy, RotateTo/RotateBy,
// ScaleTo/ScaleFrom, ShakeScale, PunchRotation, PutOnPath, Hash). Each tween is an iTween component on the tweened
// object, driven by its own Update on scaled time; at the end it sends `oncomplete` and removes itself.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		/// <summary>
		/// Only these five curves exist here, whereas iTween's EaseType has many more, such as
		/// easeInOutQuad or spring.
		/// </summary>
		easeInCubic, easeOutCubic, easeOutExpo, linear, easeOutBounce
	}

	public enum LoopType { none, loop, pingPong }

	enum Kind { MoveTo, MoveBy, RotateTo, RotateBy, ScaleTo, ShakeScale, PunchRotation }

	Kind kind;
	Hashtable args;
	float duration = 1f, delay, elapsed;
	EaseType ease = EaseType.easeOutExpo;
	LoopType loopType;
	int loopCount, loopsDone;
	bool isLocal, started, reverse;
	Vector3 from, to, last;
	Vector3 mask = Vector3.one; // 1 for the axes a tween changes (x/y/z keys)

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable(args.Length / 2);
		// Here an odd count of arguments silently drops the last key. iTween's own Hash logs an
		// error for an odd count and returns null.
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		MoveTo(target, Hash("position", position, "time", time));
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.MoveTo);
	}

	public static void MoveFrom(GameObject target, Vector3 position, float time)
	{
		MoveFrom(target, Hash("position", position, "time", time));
	}

	internal static void MoveFrom(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, args, Kind.MoveTo);
		Vector3 current = tween.ReadPosition();
		Vector3 start = tween.Target(current, "position");
		tween.WritePosition(start);
		tween.to = current;
		tween.from = start;
		tween.started = true;
	}

	public static void MoveBy(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.MoveBy);
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.RotateTo);
	}

	public static void RotateBy(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.RotateBy);
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.ScaleTo);
	}

	public static void ScaleFrom(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, args, Kind.ScaleTo);
		Vector3 current = target.transform.localScale;
		Vector3 start = tween.Target(current, "scale");
		target.transform.localScale = start;
		tween.to = current;
		tween.from = start;
		tween.started = true;
	}

	public static void ShakeScale(GameObject target, Vector3 amount, float time)
	{
		Launch(target, Hash("amount", amount, "time", time), Kind.ShakeScale);
	}

	public static void PunchRotation(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.PunchRotation);
	}

	// Places the target at `percent` (0..1) along a Catmull-Rom curve through the path's world positions.
	public static void PutOnPath(GameObject target, Transform[] path, float percent)
	{
		int n = path.Length;
		Vector3[] pts = new Vector3[n + 2];
		for (int i = 0; i < n; i++)
			pts[i + 1] = path[i].position;
		pts[0] = n > 1 ? pts[1] + (pts[1] - pts[2]) : pts[1];
		pts[n + 1] = n > 1 ? pts[n] + (pts[n] - pts[n - 1]) : pts[n];
		int sections = Math.Max(n - 1, 1);
		float t = Mathf.Clamp01(percent) * sections;
		int s = Math.Min((int)t, sections - 1);
		float u = t - s;
		Vector3 a = pts[s], b = pts[Math.Min(s + 1, n + 1)], c = pts[Math.Min(s + 2, n + 1)], d = pts[Math.Min(s + 3, n + 1)];
		target.transform.position = ((b * 3f - c * 3f + d - a) * (u * u * u) + (a * 2f - b * 5f + c * 4f - d) * (u * u)
			+ (c - a) * u + b * 2f) * 0.5f;
	}

	// As in iTween, a new tween of the same kind as a running one on the object replaces it, unless its
	// arguments are the same, when the running one goes on and the new one is dropped (a detached tween is returned).
	static iTween Launch(GameObject target, Hashtable args, Kind kind)
	{
		bool same = false;
		foreach (iTween running in target.GetComponents<iTween>())
		{
			if (running.kind != kind) continue;
			if (Same(running.args, args)) same = true;
			else Destroy(running);
		}
		iTween tween = target.AddComponent<iTween>();
		if (same) Destroy(tween);
		tween.kind = kind;
		tween.args = args;
		// Only these keys are read, plus the position, rotation, scale, amount, x/y/z and
		// oncomplete keys read elsewhere. Other iTween keys, such as speed, onstart, onupdate or
		// ignoretimescale, have no effect here, unlike in iTween.
		if (args.Contains("time")) tween.duration = Num(args["time"]);
		if (args.Contains("delay")) tween.delay = Num(args["delay"]);
		// Only enum values are accepted for easetype and looptype, and a string would make these
		// casts throw. iTween also takes the ease or loop type by its name as a string.
		if (args.Contains("easetype")) tween.ease = (EaseType)args["easetype"];
		if (args.Contains("looptype")) tween.loopType = (LoopType)args["looptype"];
		if (args.Contains("loopcount")) tween.loopCount = (int)Num(args["loopcount"]);
		if (args.Contains("islocal")) tween.isLocal = (bool)args["islocal"];
		return tween;
	}

	static bool Same(Hashtable a, Hashtable b)
	{
		if (a.Count != b.Count) return false;
		foreach (DictionaryEntry e in a)
			if (!b.Contains(e.Key) || !Equals(e.Value, b[e.Key])) return false;
		return true;
	}

	static float Num(object value)
	{
		return Convert.ToSingle(value);
	}

	// The value a To-tween ends at: `key` (a Vector3) or the x/y/z keys over `current`; only the given axes change.
	Vector3 Target(Vector3 current, string key)
	{
		if (args.Contains(key))
			return (Vector3)args[key];
		mask = Vector3.zero;
		if (args.Contains("x")) { current.x = Num(args["x"]); mask.x = 1f; }
		if (args.Contains("y")) { current.y = Num(args["y"]); mask.y = 1f; }
		if (args.Contains("z")) { current.z = Num(args["z"]); mask.z = 1f; }
		return current;
	}

	// The amount a By-tween adds: `amount` or the x/y/z keys.
	Vector3 Amount()
	{
		if (args.Contains("amount"))
			return (Vector3)args["amount"];
		Vector3 amount = Vector3.zero;
		if (args.Contains("x")) amount.x = Num(args["x"]);
		if (args.Contains("y")) amount.y = Num(args["y"]);
		if (args.Contains("z")) amount.z = Num(args["z"]);
		return amount;
	}

	Vector3 ReadPosition()
	{
		return isLocal ? transform.localPosition : transform.position;
	}

	void WritePosition(Vector3 value)
	{
		if (isLocal) transform.localPosition = value; else transform.position = value;
	}

	Vector3 ReadRotation()
	{
		return isLocal ? transform.localEulerAngles : transform.eulerAngles;
	}

	void Begin()
	{
		started = true;
		switch (kind)
		{
			case Kind.MoveTo:
				from = ReadPosition();
				to = Target(from, "position");
				break;
			case Kind.RotateTo:
				from = ReadRotation();
				to = Target(from, "rotation");
				to = new Vector3(from.x + Mathf.DeltaAngle(from.x, to.x), from.y + Mathf.DeltaAngle(from.y, to.y),
					from.z + Mathf.DeltaAngle(from.z, to.z));
				break;
			case Kind.ScaleTo:
			case Kind.ShakeScale:
				from = transform.localScale;
				to = kind == Kind.ScaleTo ? Target(from, "scale") : Amount();
				break;
			case Kind.MoveBy:
				to = Amount();
				break;
			case Kind.RotateBy:
				to = Amount() * 360f;
				break;
			case Kind.PunchRotation:
				from = transform.localEulerAngles;
				to = Amount();
				break;
		}
	}

	void Update()
	{
		if (delay > 0f)
		{
			delay -= Time.deltaTime;
			if (delay > 0f) return;
			elapsed = -delay;
			delay = 0f;
		}
		else
		{
			elapsed += Time.deltaTime;
		}
		if (!started) Begin();

		bool passEnded = duration <= 0f || elapsed >= duration;
		float t = passEnded ? 1f : elapsed / duration;
		Apply(reverse ? 1f - t : t);
		if (!passEnded) return;

		if (loopType != LoopType.none)
		{
			if (loopType == LoopType.pingPong) reverse = !reverse;
			else if (kind == Kind.MoveBy || kind == Kind.RotateBy) last = Vector3.zero; // keep going from here
			loopsDone++;
			int passes = loopType == LoopType.pingPong ? 2 * loopCount : loopCount;
			if (loopCount <= 0 || loopsDone < passes)
			{
				elapsed = duration > 0f ? elapsed - duration : 0f;
				return;
			}
		}
		Complete();
	}

	void Apply(float t)
	{
		switch (kind)
		{
			case Kind.MoveTo:
				WritePosition(Mix(ReadPosition(), Lerp(from, to, Ease(ease, t))));
				break;
			case Kind.RotateTo:
				Vector3 angles = Mix(ReadRotation(), Lerp(from, to, Ease(ease, t)));
				if (isLocal) transform.localEulerAngles = angles; else transform.eulerAngles = angles;
				break;
			case Kind.ScaleTo:
				transform.localScale = Mix(transform.localScale, Lerp(from, to, Ease(ease, t)));
				break;
			case Kind.ShakeScale:
				float fade = 1f - t;
				transform.localScale = from + new Vector3(to.x * UnityEngine.Random.Range(-1f, 1f) * fade,
					to.y * UnityEngine.Random.Range(-1f, 1f) * fade, to.z * UnityEngine.Random.Range(-1f, 1f) * fade);
				break;
			case Kind.MoveBy:
				transform.Translate(Step(to * Ease(ease, t)));
				break;
			case Kind.RotateBy:
				transform.Rotate(Step(to * Ease(ease, t)));
				break;
			case Kind.PunchRotation:
				transform.localEulerAngles = from + to * Punch(t);
				break;
		}
	}

	static Vector3 Lerp(Vector3 a, Vector3 b, float t)
	{
		return a + (b - a) * t;
	}

	// The change since the last frame of a By tween.
	Vector3 Step(Vector3 value)
	{
		Vector3 delta = value - last;
		last = value;
		return delta;
	}

	Vector3 Mix(Vector3 current, Vector3 value)
	{
		return new Vector3(mask.x != 0f ? value.x : current.x, mask.y != 0f ? value.y : current.y,
			mask.z != 0f ? value.z : current.z);
	}

	void Complete()
	{
		Destroy(this);
		if (!args.Contains("oncomplete")) return;
		GameObject receiver = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
		if (receiver != null)
			receiver.SendMessage((string)args["oncomplete"], args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
	}

	// A decaying shake: starts and ends at 0, first swing towards +1.
	static float Punch(float t)
	{
		if (t <= 0f || t >= 1f) return 0f;
		return Mathf.Sin(t * Mathf.PI * 6f) * (1f - t);
	}

	static float Ease(EaseType type, float t)
	{
		switch (type)
		{
			case EaseType.easeInCubic: return t * t * t;
			case EaseType.easeOutCubic: return 1f - Mathf.Pow(1f - t, 3f);
			case EaseType.easeOutExpo: return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
			case EaseType.easeOutBounce: return Bounce(t);
			default: return t;
		}
	}

	static float Bounce(float t)
	{
		if (t < 1f / 2.75f) return 7.5625f * t * t;
		if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
		if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
		t -= 2.625f / 2.75f;
		return 7.5625f * t * t + 0.984375f;
	}
}
