// Stand-in for the Kamcord gameplay-replay SDK (not available here): there is no recorder, so its views
// only log that they were asked for.
using UnityEngine;

public static class Kamcord
{
	public static void ShowView()
	{
		Debug.Log("Kamcord.ShowView()");
	}

	public static void ShowWatchView()
	{
		Debug.Log("Kamcord.ShowWatchView()");
	}
}
