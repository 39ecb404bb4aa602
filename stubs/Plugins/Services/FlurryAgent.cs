// Stand-in for the Flurry analytics SDK (not available here): a session is started and every event is
// kept in order and written to the log instead of being sent.
using System.Collections.Generic;
using UnityEngine;

public static class FlurryAgent
{
	public static readonly List<string> LoggedEvents = new List<string>();

	public static void StartSession(string apiKey)
	{
		Debug.Log("Flurry: session started");
	}

	public static void LogEvent(string eventName)
	{
		LoggedEvents.Add(eventName);
		Debug.Log("Flurry: event " + eventName);
	}
}
