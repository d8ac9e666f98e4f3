// Stand-in for UnityEngine.Animator (Unity engine, not available outside Unity).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Keeps the playing state of layer 0, its normalized time and the float parameters. States are set by
	/// the host (EngineHost.AddState); a state the host did not define is made when first played, with no
	/// clip (1 second, no events). Clip events are sent to this object by name.
	/// </summary>
	public class Animator : Behaviour
	{
		[Serializable]
		internal class StateDef
		{
			public string name;
			public AnimationClip clip;

			internal float Length { get { return clip != null && clip.length > 0f ? clip.length : 1f; } }
			internal bool Loops { get { return clip != null && clip.Loops; } }
		}

		[SerializeField] internal List<StateDef> states = new List<StateDef>();
		[SerializeField] internal string defaultState;

		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		StateDef current, next;
		float currentTime, nextTime, fadeLeft;
		bool currentFresh, nextFresh;
		int version;

		public float speed { get; set; } = 1f;

		public void SetFloat(string name, float value)
		{
			floats[name] = value;
		}

		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
		{
			StateDef s = Find(stateName);
			if (s == current && next == null && float.IsNegativeInfinity(normalizedTime))
				return;
			Enter(s, float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime);
		}

		/// <summary>Blends into the state over transitionDuration, a fraction of the current state's length; the current state stays current until the blend ends.</summary>
		public void CrossFade(string stateName, float transitionDuration, int layer = -1, float normalizedTime = float.NegativeInfinity)
		{
			StateDef s = Find(stateName);
			float start = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime;
			if (current == null || transitionDuration <= 0f)
			{
				Enter(s, start);
				return;
			}
			next = s;
			nextTime = start;
			nextFresh = true;
			fadeLeft = transitionDuration * current.Length;
			version++;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return Info(current);
		}

		/// <summary>The state being blended into, or an empty info when no blend runs.</summary>
		public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex)
		{
			return Info(next);
		}

		internal string CurrentStateName { get { return current != null ? current.name : null; } }

		internal StateDef Find(string stateName)
		{
			StateDef s = states.Find(d => d.name == stateName);
			if (s == null)
			{
				s = new StateDef { name = stateName };
				states.Add(s);
			}
			return s;
		}

		static AnimatorStateInfo Info(StateDef s)
		{
			return s == null ? new AnimatorStateInfo() : new AnimatorStateInfo { stateName = s.name, m_Length = s.Length };
		}

		void Enter(StateDef s, float normalizedTime)
		{
			current = s;
			currentTime = normalizedTime;
			currentFresh = true;
			next = null;
			version++;
		}

		internal override void EngineAwake()
		{
			if (current == null && !string.IsNullOrEmpty(defaultState))
				Enter(Find(defaultState), 0f);
		}

		internal override void EngineUpdate()
		{
			if (current == null)
				return;
			float dt = Time.deltaTime * speed;
			int v = version;
			Advance(current, ref currentTime, ref currentFresh, dt);
			if (v != version)
				return;
			if (next != null)
			{
				Advance(next, ref nextTime, ref nextFresh, dt);
				if (v != version)
					return;
				fadeLeft -= dt;
				if (fadeLeft <= 0f)
				{
					current = next;
					currentTime = nextTime;
					currentFresh = nextFresh;
					next = null;
				}
			}
		}

		void Advance(StateDef s, ref float normalizedTime, ref bool fresh, float dt)
		{
			if (dt <= 0f)
				return;
			float length = s.Length;
			float from = normalizedTime * length;
			normalizedTime += dt / length;
			bool inclusive = fresh;
			fresh = false;
			if (s.clip != null)
				s.clip.FireEvents(gameObject, from, normalizedTime * length, inclusive, s.Loops);
		}
	}
}
