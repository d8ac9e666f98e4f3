// Stand-in for UnityEngine.Physics (Unity engine, not available outside Unity).
using System.Collections.Generic;

namespace UnityEngine
{
	/// Raycasts against Box, Sphere and Capsule colliders, and the physics step: Rigidbody motion and trigger messages.
	public static class Physics
	{
		/// Every layer but "Ignore Raycast" (2).
		public const int DefaultRaycastLayers = ~(1 << 2);

		internal static readonly List<Collider> colliders = new List<Collider>();
		internal static readonly List<Rigidbody> bodies = new List<Rigidbody>();
		static Dictionary<(int, int), (Collider, Collider)> pairs = new Dictionary<(int, int), (Collider, Collider)>();

		public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

		public static bool Raycast(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			return Raycast(ray, out RaycastHit _, maxDistance, layerMask);
		}

		/// The nearest hit along the ray (triggers included).
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			List<RaycastHit> hits = Cast(ray, maxDistance, layerMask);
			hitInfo = hits.Count > 0 ? hits[0] : default;
			return hits.Count > 0;
		}

		/// Every collider the ray hits, nearest first.
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			return Cast(ray, maxDistance, layerMask).ToArray();
		}

		static List<RaycastHit> Cast(Ray ray, float maxDistance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			Vector3 o = ray.origin, d = ray.direction.normalized;
			foreach (Collider c in colliders.ToArray())
			{
				if (!c.EngineLive || (layerMask & (1 << c.gameObject.layer)) == 0)
					continue;
				if (c.EngineRaycast(o, d, out float t, out Vector3 n) && t <= maxDistance)
					hits.Add(new RaycastHit { m_Collider = c, m_Point = o + d * t, m_Normal = n, m_Distance = t });
			}
			hits.Sort((a, b) => a.m_Distance.CompareTo(b.m_Distance));
			return hits;
		}

		/// One fixed step (called by the core after FixedUpdate): moves the Rigidbodies, then sends
		/// OnTriggerEnter/OnTriggerExit for pairs of live colliders where one is a trigger and one has a Rigidbody.
		internal static void EngineStep(float dt)
		{
			foreach (Rigidbody rb in bodies.ToArray())
				if (!rb.destroyed && rb.gameObject.activeInHierarchy)
					rb.EngineIntegrate(dt);
			List<Collider> live = new List<Collider>();
			List<(Vector3, Vector3)> box = new List<(Vector3, Vector3)>();
			foreach (Collider c in colliders)
				if (c.EngineLive)
				{
					c.EngineBounds(out Vector3 min, out Vector3 max);
					live.Add(c);
					box.Add((min, max));
				}
			var now = new Dictionary<(int, int), (Collider, Collider)>();
			for (int i = 0; i < live.Count; i++)
				for (int j = i + 1; j < live.Count; j++)
				{
					Collider a = live[i], b = live[j];
					if ((!a.isTrigger && !b.isTrigger) || a.gameObject == b.gameObject || !Overlap(a, box[i], b, box[j]))
						continue;
					Rigidbody ra = a.EngineBody(), rb = b.EngineBody();
					if ((ra == null && rb == null) || ra == rb)
						continue;
					if (a.GetInstanceID() > b.GetInstanceID())
						(a, b) = (b, a);
					now[(a.GetInstanceID(), b.GetInstanceID())] = (a, b);
				}
			var events = new List<(string, Collider, Collider)>();
			foreach (var p in now)
				if (!pairs.ContainsKey(p.Key))
					events.Add(("OnTriggerEnter", p.Value.Item1, p.Value.Item2));
			// A pair whose collider was disabled, deactivated or destroyed is dropped without a message, as in Unity.
			foreach (var p in pairs)
				if (!now.ContainsKey(p.Key) && p.Value.Item1.EngineLive && p.Value.Item2.EngineLive)
					events.Add(("OnTriggerExit", p.Value.Item1, p.Value.Item2));
			pairs = now;
			foreach (var (msg, a, b) in events)
			{
				Send(a, msg, b);
				Send(b, msg, a);
			}
		}

		/// To the collider's object and, if different, its Rigidbody's object.
		static void Send(Collider to, string msg, Collider other)
		{
			if (to == null || other == null)
				return;
			GameObject go = to.gameObject;
			Rigidbody rb = to.EngineBody();
			go.SendMessage(msg, other, SendMessageOptions.DontRequireReceiver);
			if (rb != null && rb.gameObject != go && rb.gameObject != null)
				rb.gameObject.SendMessage(msg, other, SendMessageOptions.DontRequireReceiver);
		}

		/// Exact for sphere-sphere and sphere-box, world bounding boxes otherwise.
		static bool Overlap(Collider a, (Vector3 min, Vector3 max) ba, Collider b, (Vector3 min, Vector3 max) bb)
		{
			if (ba.max.x < bb.min.x || bb.max.x < ba.min.x || ba.max.y < bb.min.y || bb.max.y < ba.min.y || ba.max.z < bb.min.z || bb.max.z < ba.min.z)
				return false;
			if (b is SphereCollider && !(a is SphereCollider))
				(a, b) = (b, a);
			if (!(a is SphereCollider sa))
				return true;
			sa.EngineSphere(out Vector3 c, out float r);
			if (b is SphereCollider sb)
			{
				sb.EngineSphere(out Vector3 c2, out float r2);
				return (c - c2).sqrMagnitude <= (r + r2) * (r + r2);
			}
			if (b is BoxCollider bx)
			{
				bx.EngineBox(out Vector3 bc, out Quaternion q, out Vector3 h);
				Vector3 l = Quaternion.Inverse(q) * (c - bc);
				Vector3 near = new Vector3(System.MathF.Max(-h.x, System.MathF.Min(h.x, l.x)), System.MathF.Max(-h.y, System.MathF.Min(h.y, l.y)), System.MathF.Max(-h.z, System.MathF.Min(h.z, l.z)));
				return (l - near).sqrMagnitude <= r * r;
			}
			return true;
		}
	}
}
