// Stand-in for UnityEngine.AnimatorStateInfo (Unity engine, not available outside Unity).
namespace UnityEngine
{
	/// <summary>A snapshot of one Animator state; the default value (no state) matches no name.</summary>
	public struct AnimatorStateInfo
	{
		internal string stateName;
		internal float m_Length;

		/// <summary>Length of the state's clip in seconds.</summary>
		public float length { get { return m_Length; } }

		/// <summary>True for the state's short name or its "Base Layer." path.</summary>
		public bool IsName(string name)
		{
			return stateName != null && (name == stateName || name == "Base Layer." + stateName);
		}
	}
}
