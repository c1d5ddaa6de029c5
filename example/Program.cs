using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start: plays the host's part. It builds the scenes, opens the splash, runs frames and reads
/// typed commands from standard input, one a line, until `quit` or the end of the input.
/// </summary>
public static class Program
{
	const string Help = "commands: tap OBJECT MESSAGE | on OBJECT | press X Y | move X Y | release | wait SECONDS | show | quit";

	/// <summary>The buttons the screens have, as OBJECT MESSAGE: all that `tap` reaches.</summary>
	static readonly HashSet<string> Buttons = new HashSet<string>
	{
		"MainMenu ButtonPlayNewGamePresssed", "MainMenu ButtonPlayPresssed", "MainMenu DialogYesBtnAction",
		"MainMenu DialogNoBtnAction", "MainMenu ButtonFacebookPresssed", "MainMenu ButtonSoundPresssed",
		"MainMenu ButtonAdsPresssed", "MainMenu ButtonHelpPresssed", "MainMenu ButtonStorePresssed",
		"MainMenu StartGateMovement", "MainMenu OnAchievemtsPressed", "MainMenu OnLeaderBoardPressed",
		"EpisodeMenu EpisodePressed", "EpisodeMenu BackButtonPresses",
		"LevelMenu LevelButtonPress", "LevelMenu DownButtonPressed", "LevelMenu UpButtonPressed",
		"LevelMenu BackButtonPresses", "LevelMenu showComingSoonTxt",
		"UpgradeMenu RateOfFireButtonAction", "UpgradeMenu BulletDamageButtonAction",
		"UpgradeMenu TrainHealthUpgradeButtonAction", "UpgradeMenu MaxGernadePayLoadButtonAction",
		"UpgradeMenu GernadeDamageButtonAction", "UpgradeMenu DialogYesBtnAction", "UpgradeMenu DialogNoBtnAction",
		"UpgradeMenu nextbuttonPressed", "UpgradeMenu BackButtonPressed",
		"Store OnLeftPressed", "Store OnRightPressed", "Store OnWeaponSelectPressed", "Store OnBuyPressed",
		"Store OnPlayPressed", "Store OnRestorePurchasePressed", "Store OnAdsRemovedPressed", "Store BackButtonPressed",
		"InAppPanel Offer1Selected", "InAppPanel Offer2Selected", "InAppPanel Offer3Selected", "InAppPanel Offer4Selected",
		"InAppPanel Offer5Selected", "InAppPanel Offer6Selected", "InAppPanel restorePurchase", "InAppPanel removeADs",
		"InAppPanel nextbuttonPressed", "InAppPanel BackButtonPressed",
		"HUD onPausePressed", "HUD onHunterPressed", "HUD onRefillBullets",
		"PausePanel onResumePressed", "PausePanel onRetryPressed", "PausePanel onBackPressed", "PausePanel onUpgradePressed",
		"PausePanel onAirStrikePressed",
		"LevelCompletePanel onNextPressed", "LevelCompletePanel onRetryPressed", "LevelCompletePanel onBackPressed",
		"LevelCompletePanel onUpgradePressed", "LevelCompletePanel onRateUsPressed",
		"RateUs onYesPressed", "RateUs onNoPressed", "RateUs onMayBePressed",
		"LevelFailPanel onRetryPressed", "LevelFailPanel onBackPressed",
		"BuyHommingPanel OnYesPressed", "BuyHommingPanel OnNoPressed", "btnGernade onGernadePressed",
	};

	/// <summary>The objects a level builds switched off, which `on` switches on as a scene does when it shows them.</summary>
	static readonly HashSet<string> Switches = new HashSet<string> { "HeroTankControls", "WaterHose", "OldEnemySpawner", "SceneSwitcher", "Balloon" };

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
			if (!Buttons.Contains(w[1] + " " + w[2]))
			{
				Console.WriteLine("no button " + w[2] + " on " + w[1]);
				return true;
			}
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
		else if (w[0] == "on" && w.Length == 2)
		{
			GameObject go = null;
			foreach (GameObject g in Host.SceneObjects)
			{
				if (g.name == w[1] && Switches.Contains(g.name))
				{
					go = g;
				}
			}
			if (go == null)
			{
				Console.WriteLine("nothing to switch on named " + w[1]);
				return true;
			}
			go.SetActive(true);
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

	/// <summary>The loaded level, every shown text, the labels drawn in the last frame and the saved cash and coins.</summary>
	static void Show()
	{
		Console.WriteLine("level " + Application.loadedLevelName);
		foreach (GameObject go in Host.SceneObjects)
		{
			TextMesh text = go.GetComponent<TextMesh>();
			if (go.activeInHierarchy && text != null && text.color.a > 0)
			{
				Console.WriteLine("text " + go.name + ": " + text.text);
			}
		}
		foreach (string label in Host.Labels)
		{
			Console.WriteLine("label " + label);
		}
		Console.WriteLine("cash " + PreferenceManager.GetCash() + " coins " + PreferenceManager.GetGameCoins());
	}
}
