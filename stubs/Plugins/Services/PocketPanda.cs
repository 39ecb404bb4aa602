// Stand-in for the PocketPanda survey SDK (the survey service is not available here). Once started it
// always has a survey ready and, as the SDK polls its server, says so every 2 simulated seconds. A
// survey shown is answered in 20 simulated seconds and then reported as completed.
using System;
using UnityEngine;

public static class PocketPanda
{
	public const float SurveySeconds = 20f;
	static int session;

	/// <summary>A new start replaces the announcements of the one before.</summary>
	public static void Start(string appKey, Action onSurveyReady)
	{
		Announce(++session, onSurveyReady);
	}

	static void Announce(int of, Action onSurveyReady)
	{
		ServiceClock.After(2f, () => { if (of != session) return; onSurveyReady(); Announce(of, onSurveyReady); });
	}

	public static void ShowSurvey(Action completed)
	{
		Debug.Log("PocketPanda: showing a survey");
		ServiceClock.After(SurveySeconds, completed);
	}
}
