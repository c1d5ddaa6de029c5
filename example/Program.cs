using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start: plays the host's part. It builds the scenes, opens the splash, runs frames and reads
/// typed commands from standard input, one a line, until `quit` or the end of the input.
/// </summary>
public static class Program
{
	const string Help = "commands: tap OBJECT MESSAGE | press X Y | move X Y | release | wait SECONDS | show | quit";

	/// <summary>Registers the scenes, loads the splash and runs a second of frames so the main menu is up.</summary>
	public static void Start()
	{
		Layouts.RegisterAll();
		Host.Load("Splash");
		Host.Run(1f);
	}

	public static void Main()
	{
		Start();
		string line;
		while ((line = Console.ReadLine()) != null && Command(line))
		{
		}
	}

	/// <summary>Runs one typed command; false when it is `quit`.</summary>
	public static bool Command(string line)
	{
		string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		float x, y;
		if (w.Length == 0)
		{
			return true;
		}
		if (w[0] == "quit" && w.Length == 1)
		{
			return false;
		}
		if (w[0] == "tap" && w.Length == 3)
		{
			// What a scene button does: the message goes to the named object's scripts.
			GameObject go = GameObject.Find(w[1]);
			if (go == null)
			{
				Console.WriteLine("no active object named " + w[1]);
				return true;
			}
			go.SendMessage(w[2]);
			// A level it asks for is loaded at the end of this frame and starts in the next.
			Host.Step();
			Host.Step();
		}
		else if ((w[0] == "press" || w[0] == "move") && w.Length == 3 && Number(w[1], out x) && Number(w[2], out y))
		{
			if (w[0] == "press")
			{
				Host.Press(x, y);
			}
			else
			{
				Host.Move(x, y);
			}
			Host.Step();
		}
		else if (w[0] == "release" && w.Length == 1)
		{
			Host.Release();
			Host.Step();
		}
		else if (w[0] == "wait" && w.Length == 2 && Number(w[1], out x))
		{
			Host.Run(x);
		}
		else if (w[0] == "show" && w.Length == 1)
		{
			Show();
		}
		else
		{
			Console.WriteLine(Help);
		}
		return true;
	}

	static bool Number(string s, out float f)
	{
		return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f);
	}

	/// <summary>The loaded level, every shown text and the saved cash and coins.</summary>
	static void Show()
	{
		Console.WriteLine("level " + Application.loadedLevelName);
		foreach (GameObject go in Host.SceneObjects)
		{
			TextMesh text = go.GetComponent<TextMesh>();
			if (go.activeInHierarchy && text != null)
			{
				Console.WriteLine("text " + go.name + ": " + text.text);
			}
		}
		Console.WriteLine("cash " + PreferenceManager.GetCash() + " coins " + PreferenceManager.GetGameCoins());
	}
}
