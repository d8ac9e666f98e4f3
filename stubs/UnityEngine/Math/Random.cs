// Stand-in for UnityEngine.Random (Unity engine, not available outside Unity): real math.
namespace UnityEngine
{
	/// Seedable random numbers with Unity's range rules.
	public static class Random
	{
		static System.Random rng = new System.Random();

		/// Host and tests: make the sequence repeatable.
		internal static void EngineSeed(int seed) { rng = new System.Random(seed); }

		/// 0..1, both ends included.
		static float Value01() { return rng.Next(0, (1 << 24) + 1) / (float)(1 << 24); }

		/// min..max, both ends included.
		public static float Range(float min, float max) { return min + (max - min) * Value01(); }

		/// min..max-1 (max excluded); min when they are equal; when max < min, max+1..min.
		public static int Range(int min, int max)
		{
			if (min < max)
				return min + rng.Next(max - min);
			if (min > max)
				return max + 1 + rng.Next(min - max);
			return min;
		}

		/// A uniformly distributed point inside the sphere of radius 1.
		public static Vector3 insideUnitSphere
		{
			get
			{
				Vector3 p;
				do
				{
					p = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
				}
				while (p.sqrMagnitude > 1f);
				return p;
			}
		}
	}
}
