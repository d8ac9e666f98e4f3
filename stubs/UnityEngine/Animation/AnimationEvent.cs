// Stand-in for UnityEngine.AnimationEvent (Unity engine, not available outside Unity).
using System;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>A named call placed at a time on a clip; its one parameter is chosen by the receiver's signature.</summary>
	public sealed class AnimationEvent
	{
		public float time;
		public string functionName;
		public string stringParameter;

		/// <summary>Sends this event to every MonoBehaviour on the object that has a method of that name.</summary>
		internal void Send(GameObject go)
		{
			if (go == null || string.IsNullOrEmpty(functionName))
				return;
			foreach (Component c in go.GetComponents<MonoBehaviour>())
			{
				MethodInfo m = c == null ? null : Engine.FindMethod(c.GetType(), functionName, 1);
				if (m != null)
					Engine.Call(c, functionName, Argument(m.GetParameters()), true);
			}
		}

		object Argument(ParameterInfo[] ps)
		{
			if (ps.Length == 0)
				return null;
			Type t = ps[0].ParameterType;
			if (t == typeof(AnimationEvent))
				return this;
			return t == typeof(string) ? stringParameter : null;
		}
	}
}
