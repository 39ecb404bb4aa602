// Part of the Unity engine stand-in: Screen, a portrait phone screen by default (settable by the host).
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get; set; } = 640;
		public static int height { get; set; } = 1136;
		public static float dpi { get; set; } = 326f;
	}
}
