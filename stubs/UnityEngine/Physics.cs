// Stand-in for the Unity engine's physics: enabled box colliders whose world boxes overlap, one of
// them on a non-kinematic rigidbody, get OnCollisionEnter/OnCollisionExit (OnTriggerEnter for a
// trigger) once a frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		internal bool enabledValue = true;
		public bool isTrigger;

		public bool enabled
		{
			get { return enabledValue; }
			set { enabledValue = value; }
		}

		internal Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parentValue)
				{
					Rigidbody body = t.GetComponent<Rigidbody>();
					if (body != null) return body;
				}
				return null;
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public Vector3 center;

		internal void WorldBounds(out Vector3 min, out Vector3 max)
		{
			min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			max = -min;
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = center + new Vector3((i & 1) == 0 ? -size.x : size.x, (i & 2) == 0 ? -size.y : size.y, (i & 4) == 0 ? -size.z : size.z) * 0.5f;
				Vector3 w = transform.TransformPoint(corner);
				min = new Vector3(System.Math.Min(min.x, w.x), System.Math.Min(min.y, w.y), System.Math.Min(min.z, w.z));
				max = new Vector3(System.Math.Max(max.x, w.x), System.Math.Max(max.y, w.y), System.Math.Max(max.z, w.z));
			}
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	public class Collision
	{
		internal Collider other;
		public Collider collider { get { return other; } }
		public GameObject gameObject { get { return other.gameObject; } }
		public Transform transform { get { return other.transform; } }
	}

	public struct RaycastHit
	{
		public Vector3 point;
	}

	internal static class Physics
	{
		static readonly Dictionary<long, KeyValuePair<BoxCollider, BoxCollider>> contacts = new Dictionary<long, KeyValuePair<BoxCollider, BoxCollider>>();

		public static void Clear() { contacts.Clear(); }

		static bool Active(BoxCollider c)
		{
			return !c.destroyed && c.enabledValue && c.gameObject.activeInHierarchy;
		}

		public static void Step()
		{
			// Only box colliders are gathered and tested, unlike Unity, which also pairs sphere,
			// capsule and mesh colliders.
			List<BoxCollider> all = new List<BoxCollider>();
			foreach (GameObject go in Host.SceneObjects())
				foreach (Component c in go.components)
					if (c is BoxCollider && Active((BoxCollider)c)) all.Add((BoxCollider)c);
			HashSet<long> now = new HashSet<long>();
			for (int i = 0; i < all.Count; i++)
			{
				for (int j = i + 1; j < all.Count; j++)
				{
					BoxCollider a = all[i], b = all[j];
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if (ra != null && ra == rb) continue;
					bool trigger = a.isTrigger || b.isTrigger;
					bool dynamic = (ra != null && !ra.isKinematic) || (rb != null && !rb.isKinematic);
					if (!(trigger ? (ra != null || rb != null) : dynamic) || !Overlap(a, b)) continue;
					long key = a.order < b.order ? ((long)a.order << 32) | (uint)b.order : ((long)b.order << 32) | (uint)a.order;
					now.Add(key);
					if (contacts.ContainsKey(key)) continue;
					contacts[key] = new KeyValuePair<BoxCollider, BoxCollider>(a, b);
					if (trigger) { Notify(a, b, "OnTriggerEnter", true); Notify(b, a, "OnTriggerEnter", true); }
					else { Notify(a, b, "OnCollisionEnter", false); Notify(b, a, "OnCollisionEnter", false); }
				}
			}
			foreach (long key in new List<long>(contacts.Keys))
			{
				if (now.Contains(key)) continue;
				KeyValuePair<BoxCollider, BoxCollider> pair = contacts[key];
				contacts.Remove(key);
				// A trigger pair that separates is dropped with no message, unlike Unity, which
				// sends OnTriggerExit; a pair in which either side is no longer active also gets
				// no exit here.
				if (pair.Key.isTrigger || pair.Value.isTrigger || !Active(pair.Key) || !Active(pair.Value)) continue;
				Notify(pair.Key, pair.Value, "OnCollisionExit", false);
				Notify(pair.Value, pair.Key, "OnCollisionExit", false);
			}
		}

		static bool Overlap(BoxCollider a, BoxCollider b)
		{
			Vector3 amin, amax, bmin, bmax;
			a.WorldBounds(out amin, out amax);
			b.WorldBounds(out bmin, out bmax);
			return amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y && amin.z <= bmax.z && bmin.z <= amax.z;
		}

		static void Notify(BoxCollider self, BoxCollider other, string message, bool trigger)
		{
			if (!Active(self)) return;
			object arg = trigger ? (object)other : new Collision { other = other };
			List<GameObject> targets = new List<GameObject> { self.gameObject };
			Rigidbody body = self.attachedRigidbody;
			if (body != null && body.gameObject != self.gameObject) targets.Add(body.gameObject);
			foreach (GameObject go in targets)
				foreach (Component c in go.components.ToArray())
					if (c.Live) Messages.Engine(c, message, arg, true);
		}
	}
}
