// Stand-in for UnityEngine.Touch (Unity engine, not available outside Unity).
namespace UnityEngine
{
	/// One finger on the screen in this frame; positions in pixels from the bottom left.
	public struct Touch
	{
		public int fingerId { get; set; }

		public Vector2 position { get; set; }

		/// Movement since the previous frame (Input fills it in from the finger's last position).
		public Vector2 deltaPosition { get; set; }

		public TouchPhase phase { get; set; }
	}
}
