// Stand-in for the PlayHaven SDK (the ad service is not available here): a content request for a
// placement is answered on the next frame as loaded; showing content displays nothing and uses it up.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class PlayHaven
{
	static readonly HashSet<string> loaded = new HashSet<string>();

	public static void OpenSession(string token)
	{
		Debug.Log("PlayHaven: open session");
	}

	public static void PreloadContent(string placement, Action<string> loadedAnswer)
	{
		ServiceClock.After(0f, () => { loaded.Add(placement); loadedAnswer(placement); });
	}

	public static void ShowContent(string placement)
	{
		Debug.Log("PlayHaven: ShowContent(" + placement + ")" + (loaded.Remove(placement) ? "" : " (not loaded)"));
	}
}
