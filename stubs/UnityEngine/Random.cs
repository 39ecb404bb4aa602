// Part of the Unity engine stand-in: Random, seeded (0 by default) so runs repeat.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random rng = new System.Random(0);

		public static void InitState(int newSeed) { rng = new System.Random(newSeed); }

		// 0..1, both ends included.
		public static float value { get { return rng.Next(0, 0x1000001) / (float)0x1000000; } }

		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		public static float Range(float min, float max) { return min + (max - min) * value; }

		public static Vector3 insideUnitSphere
		{
			get
			{
				Vector3 p;
				do p = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f)); while (p.sqrMagnitude > 1f);
				return p;
			}
		}
	}
}
