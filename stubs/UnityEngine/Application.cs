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
		public static string loadedLevelName { get; set; } = "";

		// Host: builds the contents of an additively loaded scene, called when the load completes (next frame).
		public static Action<string> onLoadLevelAdditive;

		public static AsyncOperation LoadLevelAdditiveAsync(string levelName)
		{
			return new AsyncOperation(() => { if (onLoadLevelAdditive != null) onLoadLevelAdditive(levelName); });
		}
		public static void LoadLevel(string name) { Debug.Log("Application.LoadLevel(" + name + ") is not supported by the stand-in"); }
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
		public static void Quit() { Debug.Log("Application.Quit"); }
	}
}
