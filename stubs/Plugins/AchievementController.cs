// Stand-in for the achievements / leaderboard sign-in service (AchievementController), written from the game's
// calls. Nobody is ever signed in; it logs and records what it was asked.
using System.Collections.Generic;
using UnityEngine;

public static class AchievementController
{
	public static readonly List<string> Unlocked = new List<string>();
	public static int SignInRequests;
	public static int AchievementsShown;
	public static int LeaderBoardsShown;

	public static void Reset()
	{
		Unlocked.Clear(); SignInRequests = AchievementsShown = LeaderBoardsShown = 0;
	}

	public static bool IsLoggedIn()
	{
		return false;
	}

	public static void SignIn()
	{
		Debug.Log("Achievements: sign-in requested (no service here)");
		SignInRequests++;
	}

	public static void DisplayAchievement()
	{
		Debug.Log("Achievements: show achievements");
		AchievementsShown++;
	}

	public static void DisplayLeaderBoard(string id)
	{
		Debug.Log("Achievements: show leaderboard " + id);
		LeaderBoardsShown++;
	}

	public static void UnlockAchievement(string id)
	{
		Debug.Log("Achievements: unlock " + id);
		Unlocked.Add(id);
	}
}
