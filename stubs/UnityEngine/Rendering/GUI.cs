// Stand-in for UnityEngine.GUI, GUILayout and GUILayoutOption (Unity engine, not available outside Unity): holds values, draws nothing; clicks and slider values come from EngineHost.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		internal static readonly List<string> pendingClicks = new List<string>();
		internal static readonly Dictionary<int, float> pendingSliders = new Dictionary<int, float>();
		internal static int sliderIndex;

		/// <summary>True once, in the first call of the frame in which the host clicked this label.</summary>
		public static bool Button(Rect position, string text)
		{
			return pendingClicks.Remove(text);
		}

		/// <summary>After the frame's OnGUI pass: a click or slider value that no control took is dropped, as in Unity, and the slider count starts over.</summary>
		internal static void EndFrame()
		{
			foreach (string label in pendingClicks)
				EngineHost.RaiseClickMissed(label);
			pendingClicks.Clear();
			pendingSliders.Clear();
			sliderIndex = 0;
		}
	}

	public sealed class GUILayoutOption
	{
		internal readonly float width;

		internal GUILayoutOption(float width) { this.width = width; }
	}

	public static class GUILayout
	{
		public static void BeginArea(Rect screenRect) { }

		public static void EndArea() { }

		/// <summary>The host's value for this slider (by its order in the frame's OnGUI pass) once, clamped to the range; else value.</summary>
		public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options)
		{
			int index = GUI.sliderIndex++;
			if (!GUI.pendingSliders.Remove(index, out float set))
				return value;
			return Mathf.Clamp(set, Mathf.Min(leftValue, rightValue), Mathf.Max(leftValue, rightValue));
		}

		public static GUILayoutOption Width(float width) { return new GUILayoutOption(width); }
	}
}
