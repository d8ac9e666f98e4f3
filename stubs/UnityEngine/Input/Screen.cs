// Stand-in for UnityEngine.Screen (Unity engine, not available outside Unity).
namespace UnityEngine
{
	/// The screen size in pixels: 1280 x 720.
	public static class Screen
	{
		internal static int w = 1280, h = 720;

		public static int width { get { return w; } }

		public static int height { get { return h; } }
	}
}
