// Stand-in for the Vungle video-ad SDK (the ad service is not available here): a video is always
// ready; an incentivized play shows nothing, lasts 15 simulated seconds and then reports that the
// video was watched to the end.
using System;
using UnityEngine;

public static class Vungle
{
	public const float VideoSeconds = 15f;

	public static void Init(string appId)
	{
		Debug.Log("Vungle: init");
	}

	public static bool IsAdAvailable()
	{
		return true;
	}

	public static void PlayIncentivizedAd(Action<bool> finished)
	{
		Debug.Log("Vungle: playing an incentivized video");
		ServiceClock.After(VideoSeconds, () => finished(true));
	}
}
