// Stand-in for the GameAnalytics service (GA, GA_API, GA_Design), written from the game's one call
// GA.API.Design.NewEvent(string): it logs and records the design event names; nothing is sent.
using System.Collections.Generic;
using UnityEngine;

public class GA
{
	public static readonly List<string> DesignEvents = new List<string>();

	public static GA_API API { get; } = new GA_API();

	public static void Reset()
	{
		DesignEvents.Clear();
	}
}

public class GA_API
{
	public GA_Design Design = new GA_Design();
}

public class GA_Design
{
	public void NewEvent(string eventName)
	{
		Debug.Log("GA: design event " + eventName);
		GA.DesignEvents.Add(eventName);
	}
}
