// Stand-in for the Chartboost plugin's CBBinding (the Chartboost ad service is not available here):
// keeps the set of cached interstitial locations. A cache request is answered a moment later (from the
// next simulated frame on), a show consumes the cached interstitial; nothing is displayed.
using System.Collections.Generic;
using UnityEngine;

namespace Chartboost
{
	public class CBBinding
	{
		static readonly Dictionary<string, int> requested = new Dictionary<string, int>();

		public static void cacheInterstitial(string location)
		{
			Debug.Log("Chartboost: cacheInterstitial(" + location + ")");
			requested[location] = Time.frameCount;
		}

		public static bool hasCachedInterstitial(string location)
		{
			int at;
			return requested.TryGetValue(location, out at) && Time.frameCount > at;
		}

		public static void showInterstitial(string location)
		{
			Debug.Log("Chartboost: showInterstitial(" + location + ")" + (hasCachedInterstitial(location) ? "" : " (not cached)"));
			requested.Remove(location);
		}
	}
}
