using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in is one world per process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the program the way the example does, from a clean state: no objects, no saved prefs, and the
/// game's statics back to their first values, and the service stand-ins' records cleared.
/// </summary>
static class Play
{
	static Dictionary<FieldInfo, object> firstValues;

	public static void Fresh()
	{
		Host.Reset();
		if (firstValues == null)
		{
			firstValues = new Dictionary<FieldInfo, object>();
			foreach (Type t in typeof(Constant).Assembly.GetTypes())
			{
				if (t.IsGenericTypeDefinition) continue;
				RuntimeHelpers.RunClassConstructor(t.TypeHandle);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly) firstValues[f] = Copy(f.GetValue(null));
			}
		}
		foreach (KeyValuePair<FieldInfo, object> v in firstValues) v.Key.SetValue(null, Copy(v.Value));
		foreach (Type t in typeof(ObjectPool).Assembly.GetTypes())
		{
			MethodInfo reset = t.GetMethod("Reset", BindingFlags.Static | BindingFlags.Public, Type.EmptyTypes);
			if (t.Namespace != "UnityEngine" && reset != null) reset.Invoke(null, null);
		}
	}

	static object Copy(object value)
	{
		if (value is Array a) return a.Clone();
		if (value is IList && value.GetType().IsGenericType) return Activator.CreateInstance(value.GetType(), value);
		return value;
	}

	/// <summary>A first launch: the splash, then the main menu.</summary>
	public static void Start()
	{
		Fresh();
		Program.Start();
	}

	/// <summary>A first launch, then straight into a level scene, as the upgrade screen's next button does.</summary>
	public static void Level(int episode, int level)
	{
		Start();
		Constant.CURRENT_EPISODE = episode;
		Constant.CURRENT_LEVEL = level;
		Application.LoadLevel("ep" + episode + "lvl" + level);
		// Loaded at the end of this frame; its objects start in the next.
		Host.Step();
		Host.Step();
	}

	/// <summary>A button, as the example's `tap` presses it: only a button the screen has, then two frames (a level
	/// it asks for is loaded at the end of the first and starts in the second).</summary>
	public static void Tap(string obj, string message)
	{
		Program.Command("tap " + obj + " " + message);
	}

	/// <summary>What a won level does: the HUD shows the level complete panel.</summary>
	public static void Win()
	{
		GameObject.Find("HUD").GetComponent<HUDScript>().showLevelCompletePanel();
		Host.Step();
	}

	public static string Text(string name)
	{
		return GameObject.Find(name).GetComponent<TextMesh>().text;
	}

	/// <summary>The store's own callback for a completed purchase (StoreKit calls it; nothing in the game can).</summary>
	public static void StorePaid(string productId)
	{
		GameObject.Find("StoreKitManager").SendMessage("productsPurchaseSuccessEvent", productId);
		Host.Step();
	}
}
