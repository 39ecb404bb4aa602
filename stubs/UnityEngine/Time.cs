// Part of the Unity engine stand-in: Time, a simulated clock advanced by EngineHost.Frame (never the wall clock).
namespace UnityEngine
{
	public static class Time
	{
		internal static double now, real;
		static float scale = 1f;

		public static float time { get { return (float)now; } }
		public static float deltaTime { get { return EngineHost.Step * scale; } }
		public static float unscaledDeltaTime { get { return EngineHost.Step; } }
		public static float fixedDeltaTime { get; set; } = EngineHost.Step;
		public static float realtimeSinceStartup { get { return (float)real; } }
		public static float timeScale { get { return scale; } set { scale = value < 0f ? 0f : value; } }
		public static int frameCount { get; internal set; }

		internal static void Reset() { now = real = 0; scale = 1f; frameCount = 0; fixedDeltaTime = EngineHost.Step; }
	}
}
