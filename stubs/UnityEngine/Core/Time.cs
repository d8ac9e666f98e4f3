// Stand-in for UnityEngine.Time (Unity engine, not available outside Unity): stepped by the host.
namespace UnityEngine
{
	public static class Time
	{
		/// <summary>Like Unity's, the clock is kept in double precision; time is its float view.</summary>
		public static double timeAsDouble { get; private set; }
		public static float time { get { return (float)timeAsDouble; } }
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; private set; }

		internal static void Advance(float dt)
		{
			unscaledDeltaTime = dt;
			deltaTime = dt * timeScale;
			timeAsDouble += deltaTime;
			frameCount++;
		}
	}
}
