// Stand-in for the PlayHaven content service (PlayHaven.PlayHavenManager), written from the game's calls.
// No content is shown: it logs and records the placement tags asked for.
using System.Collections.Generic;
using UnityEngine;

namespace PlayHaven
{
	public class PlayHavenManager
	{
		public static readonly PlayHavenManager instance = new PlayHavenManager();

		public readonly List<string> Requests = new List<string>();

		public static void Reset()
		{
			instance.Requests.Clear();
		}

		public int ContentRequest(string placement)
		{
			Debug.Log("PlayHaven: content request " + placement);
			Requests.Add(placement);
			return Requests.Count;
		}
	}
}
