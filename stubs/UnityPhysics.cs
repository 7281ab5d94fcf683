// Stand-in for the UnityEngine game engine's physics, plain: bodies fall under Physics.gravity, colliders overlap
// in the screen plane (x, y; z ignored), overlaps that start send OnTriggerEnter or OnCollisionEnter, with no
// collision response; Raycast finds the collider under a screen point.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force }

	public class PhysicMaterial : Object
	{
	}

	public class Rigidbody : Component
	{
		public float mass = 1f;
		public Vector3 velocity;

		/// <summary>ForceMode.Force: the velocity changes by force / mass over one fixed step.</summary>
		public void AddForce(Vector3 force, ForceMode mode)
		{
			// The velocity changes at once here; Unity applies an added force during the next
			// physics step.
			velocity = velocity + force / mass * Time.fixedDeltaTime;
		}
	}

	public abstract class Collider : Component
	{
		public bool isTrigger;
		public PhysicMaterial material;

		internal Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody rb = t.gameObject.rigidbody;
					if (rb != null) return rb;
				}
				return null;
			}
		}

		internal Vector3 Center { get { return transform.position; } }

		/// <summary>Half the width and height in the world, for boxes; for spheres the radius in x.</summary>
		internal abstract Vector2 Extent { get; }

		internal bool Contains(Vector2 p)
		{
			Vector2 e = Extent;
			float dx = p.x - Center.x, dy = p.y - Center.y;
			if (this is SphereCollider) return dx * dx + dy * dy <= e.x * e.x;
			return Math.Abs(dx) <= e.x && Math.Abs(dy) <= e.y;
		}

		internal static bool Overlap(Collider a, Collider b)
		{
			if (a is SphereCollider && b is SphereCollider)
			{
				float dx = a.Center.x - b.Center.x, dy = a.Center.y - b.Center.y, r = a.Extent.x + b.Extent.x;
				return dx * dx + dy * dy < r * r;
			}
			if (a is SphereCollider || b is SphereCollider)
			{
				Collider sphere = a is SphereCollider ? a : b, box = a is SphereCollider ? b : a;
				Vector2 e = box.Extent;
				float cx = Math.Max(box.Center.x - e.x, Math.Min(sphere.Center.x, box.Center.x + e.x));
				float cy = Math.Max(box.Center.y - e.y, Math.Min(sphere.Center.y, box.Center.y + e.y));
				float dx = sphere.Center.x - cx, dy = sphere.Center.y - cy, r = sphere.Extent.x;
				return dx * dx + dy * dy < r * r;
			}
			Vector2 ea = a.Extent, eb = b.Extent;
			return Math.Abs(a.Center.x - b.Center.x) < ea.x + eb.x && Math.Abs(a.Center.y - b.Center.y) < ea.y + eb.y;
		}
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;

		internal override Vector2 Extent
		{
			get
			{
				Vector3 s = transform.lossyScale;
				float r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
				return new Vector2(r, r);
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;

		public Vector3 extents { get { return size / 2f; } set { size = value * 2f; } }

		internal override Vector2 Extent
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Vector2(Math.Abs(size.x * s.x) / 2f, Math.Abs(size.y * s.y) / 2f);
			}
		}
	}

	public class Collision
	{
		readonly Collider other;

		internal Collision(Collider other) { this.other = other; }

		public GameObject gameObject { get { return other.gameObject; } }
		public Transform transform { get { return other.transform; } }
	}

	public struct RaycastHit
	{
		public Collider collider;

		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public class Physics
	{
		static readonly HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		/// <summary>The collider under the ray's screen point that is nearest the camera.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			Collider best = null;
			foreach (Collider c in Colliders())
				if (c.Contains(ray.origin) && (best == null || c.Center.z < best.Center.z)) best = c;
			hitInfo = new RaycastHit { collider = best };
			return best != null;
		}

		static Collider[] Colliders()
		{
			return Engine.SceneObjects().Where(go => go.active).SelectMany(go => go.components.OfType<Collider>()).ToArray();
		}

		internal static void Step(float dt)
		{
			foreach (GameObject go in Engine.SceneObjects())
			{
				Rigidbody rb = go.active ? go.rigidbody : null;
				if (rb == null) continue;
				rb.velocity = rb.velocity + gravity * dt;
				go.transform.position = go.transform.position + rb.velocity * dt;
			}
			Collider[] all = Colliders();
			HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
			List<KeyValuePair<Collider, Collider>> entered = new List<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < all.Length; i++)
			{
				for (int j = i + 1; j < all.Length; j++)
				{
					Rigidbody ra = all[i].attachedRigidbody, rb = all[j].attachedRigidbody;
					if ((ra == null && rb == null) || ra == rb || !Collider.Overlap(all[i], all[j])) continue;
					KeyValuePair<Collider, Collider> pair = new KeyValuePair<Collider, Collider>(all[i], all[j]);
					now.Add(pair);
					if (!touching.Contains(pair)) entered.Add(pair);
				}
			}
			touching.Clear();
			touching.UnionWith(now);
			foreach (KeyValuePair<Collider, Collider> pair in entered)
			{
				bool trigger = pair.Key.isTrigger || pair.Value.isTrigger;
				Enter(pair.Key, pair.Value, trigger);
				Enter(pair.Value, pair.Key, trigger);
			}
		}

		static void Enter(Collider self, Collider other, bool trigger)
		{
			if (self.destroyed || other.destroyed) return;
			if (trigger) Engine.Send(self.gameObject, "OnTriggerEnter", other);
			else Engine.Send(self.gameObject, "OnCollisionEnter", new Collision(other));
		}

		internal static void Reset()
		{
			touching.Clear();
			gravity = new Vector3(0f, -9.81f, 0f);
		}
	}
}
