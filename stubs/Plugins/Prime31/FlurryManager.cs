// Stand-in for Prime31's FlurryManager (the Flurry ad SDK is not available here): the native side would
// send spaceDidReceiveAd / spaceDidFailToReceiveAd (the ad space name) to this component, which raises
// the matching event. Nothing sends them unless a caller does.
using System;
using UnityEngine;

public class FlurryManager : MonoBehaviour
{
	public static event Action<string> spaceDidReceiveAdEvent;
	public static event Action<string> spaceDidFailToReceiveAdEvent;

	public void spaceDidReceiveAd(string space)
	{
		if (spaceDidReceiveAdEvent != null) spaceDidReceiveAdEvent(space);
	}

	public void spaceDidFailToReceiveAd(string space)
	{
		if (spaceDidFailToReceiveAdEvent != null) spaceDidFailToReceiveAdEvent(space);
	}
}
