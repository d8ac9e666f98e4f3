// Stand-in for UnityEngine.Input (Unity engine, not available outside Unity).
using System.Collections.Generic;

namespace UnityEngine
{
	/// Touches, mouse and keys of the current frame, as the host set them (EngineHost.SetTouches, SetMouse, PressKey).
	public static class Input
	{
		internal static readonly List<Touch> touchList = new List<Touch>();
		internal static Vector3 mouse;
		internal static bool mouseHeld, mouseWasHeld;
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysHeld = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();

		public static Touch[] touches { get { return touchList.ToArray(); } }

		public static int touchCount { get { return touchList.Count; } }

		public static Touch GetTouch(int index) { return touchList[index]; }

		public static Vector3 mousePosition { get { return mouse; } }

		/// Only the left button (0) is driven by the host.
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }

		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseHeld && !mouseWasHeld; }

		public static bool GetMouseButtonUp(int button) { return button == 0 && !mouseHeld && mouseWasHeld; }

		public static bool GetKey(KeyCode key) { return keysHeld.Contains(key); }

		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }

		internal static void PressKey(KeyCode key)
		{
			keysDown.Add(key);
			keysHeld.Add(key);
		}

		/// Called by the core at the end of each frame: a key pressed this frame is released next frame,
		/// the mouse state becomes the previous one, ended touches go and the rest stand still.
		internal static void EndFrame()
		{
			keysUp.Clear();
			foreach (KeyCode k in keysDown)
			{
				keysUp.Add(k);
				keysHeld.Remove(k);
			}
			keysDown.Clear();
			mouseWasHeld = mouseHeld;
			touchList.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
			for (int i = 0; i < touchList.Count; i++)
				touchList[i] = new Touch { fingerId = touchList[i].fingerId, position = touchList[i].position, phase = TouchPhase.Stationary };
		}

		/// Sets this frame's touches; each one's deltaPosition is taken from that finger's last position.
		internal static void SetTouches(Touch[] list)
		{
			var last = new Dictionary<int, Vector2>();
			foreach (Touch t in touchList)
				last[t.fingerId] = t.position;
			touchList.Clear();
			foreach (Touch t in list)
			{
				Touch n = t;
				n.deltaPosition = t.phase != TouchPhase.Began && last.TryGetValue(t.fingerId, out Vector2 p) ? t.position - p : Vector2.zero;
				touchList.Add(n);
			}
		}
	}
}
