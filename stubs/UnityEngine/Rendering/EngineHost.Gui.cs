// Host-side part of the GUI and rendering stand-ins (not Unity API): button clicks and slider values.
namespace UnityEngine
{
	public static partial class EngineHost
	{
		/// <summary>Raised with the label of a click that no GUI.Button took in its frame.</summary>
		public static event System.Action<string> ClickMissed;

		/// <summary>Clicks the OnGUI button with that label: the next frame's GUI.Button drawn with it returns true once.</summary>
		public static void Click(string label)
		{
			GUI.pendingClicks.Add(label);
		}

		internal static void RaiseClickMissed(string label)
		{
			ClickMissed?.Invoke(label);
		}

		/// <summary>Moves the index-th GUILayout.HorizontalSlider of the next OnGUI pass (0: the first drawn) to value.</summary>
		public static void SetSlider(int index, float value)
		{
			GUI.pendingSliders[index] = value;
		}
	}
}
