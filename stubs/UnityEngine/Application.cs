// Part of the Unity engine stand-in: Application (platform and reachability are set by the host; scenes are the host's).
using System;

namespace UnityEngine
{
	public static class Application
	{
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaCarrierDataNetwork;
		public static int targetFrameRate { get; set; } = -1;
		public static bool isPlaying { get { return true; } }

		// Host: builds the contents of an additively loaded scene, called when the load completes (next frame).
		public static Action<string> onLoadLevelAdditive;

		public static AsyncOperation LoadLevelAdditiveAsync(string levelName)
		{
			return new AsyncOperation(() => { if (onLoadLevelAdditive != null) onLoadLevelAdditive(levelName); });
		}
		public static void Quit() { Debug.Log("Application.Quit"); }
	}
}
