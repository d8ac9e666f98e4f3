// Stand-in for UnityEngine.Component and Behaviour (Unity engine, not available outside Unity).
using System;

namespace UnityEngine
{
	public partial class Component : Object
	{
		internal GameObject go;
		internal bool awoken;
		internal bool started;
		internal bool enableCalled;
		internal bool dying;

		public GameObject gameObject { get { return go; } }

		public Transform transform { get { return go.transform; } }

		public override string name
		{
			get { return go != null ? go.name : base.name; }
			set { if (go != null) go.name = value; else base.name = value; }
		}

		public string tag
		{
			get { return go.tag; }
			set { go.tag = value; }
		}

		public T GetComponent<T>() { return go.GetComponent<T>(); }

		public Component GetComponent(Type type) { return go.GetComponent(type); }

		public Component GetComponent(string type) { return go.GetComponent(type); }

		public T[] GetComponents<T>() { return go.GetComponents<T>(); }

		public T GetComponentInChildren<T>(bool includeInactive = false) { return go.GetComponentInChildren<T>(includeInactive); }

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }

		public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			go.SendMessage(methodName, value, options);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			go.SendMessage(methodName, null, options);
		}

		/// <summary>Engine hook for stand-in components: first time live on an active object.</summary>
		internal virtual void EngineAwake() { }

		/// <summary>Engine hook for stand-in components: once a frame after Update and coroutines.</summary>
		internal virtual void EngineUpdate() { }

		/// <summary>Engine hook for stand-in components: when destroyed.</summary>
		internal virtual void EngineOnDestroy() { }
	}

	public class Behaviour : Component
	{
		[SerializeField] bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value)
					return;
				m_Enabled = value;
				Engine.EnabledChanged(this);
			}
		}

		public bool isActiveAndEnabled { get { return m_Enabled && go != null && go.activeInHierarchy; } }
	}
}
