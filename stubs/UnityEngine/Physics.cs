// Stand-in for Unity's physics: box and sphere colliders, Rigidbody moved by velocity and gravity,
// Physics.Raycast and OverlapSphere, trigger and collision enter messages each fixed step, and the
// few 2D types the menus use (BoxCollider2D size, Collider2D.Distance, Physics2D.gravity).
using System.Collections.Generic;

namespace UnityEngine
{
	public abstract class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		// The Rigidbody on this object or the nearest parent, as in Unity.
		internal Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody body = t.gameObject.GetComponent<Rigidbody>();
					if (body) return body;
				}
				return null;
			}
		}

		// Distance along a ray with a normalized direction to where it enters the shape; false
		// when it misses or starts inside.
		internal abstract bool RayHit(Vector3 origin, Vector3 direction, out float distance);
		internal abstract bool OverlapsSphere(Vector3 center, float radius);
		internal abstract void WorldBounds(out Vector3 min, out Vector3 max);

		internal static Vector3 WorldScale(Transform t)
		{
			Vector3 p = t.position;
			return new Vector3((t.TransformPoint(Vector3.right) - p).magnitude,
				(t.TransformPoint(Vector3.up) - p).magnitude,
				(t.TransformPoint(Vector3.forward) - p).magnitude);
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		Vector3 Min { get { return center - size / 2; } }
		Vector3 Max { get { return center + size / 2; } }

		// Slab test in the transform's local space; the ray's parameter is the same there.
		internal override bool RayHit(Vector3 origin, Vector3 direction, out float distance)
		{
			Vector3 o = transform.InverseTransformPoint(origin);
			Vector3 d = transform.InverseTransformPoint(origin + direction) - o;
			Vector3 min = Min, max = Max;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			bool hit = Slab(o.x, d.x, min.x, max.x, ref near, ref far)
				&& Slab(o.y, d.y, min.y, max.y, ref near, ref far)
				&& Slab(o.z, d.z, min.z, max.z, ref near, ref far)
				&& near <= far && near >= 0;
			distance = near;
			return hit;
		}

		static bool Slab(float o, float d, float min, float max, ref float near, ref float far)
		{
			if (System.Math.Abs(d) < 1e-9f) return o >= min && o <= max;
			float t1 = (min - o) / d, t2 = (max - o) / d;
			if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
			if (t1 > near) near = t1;
			if (t2 < far) far = t2;
			return true;
		}

		// The box point nearest the sphere's center, found in local space, compared in world space.
		internal override bool OverlapsSphere(Vector3 sphereCenter, float radius)
		{
			Vector3 p = transform.InverseTransformPoint(sphereCenter);
			Vector3 min = Min, max = Max;
			Vector3 nearest = new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));
			return (transform.TransformPoint(nearest) - sphereCenter).magnitude < radius;
		}

		internal override void WorldBounds(out Vector3 min, out Vector3 max)
		{
			min = new Vector3(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity);
			max = -min;
			Vector3 lo = Min, hi = Max;
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = transform.TransformPoint(new Vector3((i & 1) == 0 ? lo.x : hi.x, (i & 2) == 0 ? lo.y : hi.y, (i & 4) == 0 ? lo.z : hi.z));
				min = new Vector3(System.Math.Min(min.x, corner.x), System.Math.Min(min.y, corner.y), System.Math.Min(min.z, corner.z));
				max = new Vector3(System.Math.Max(max.x, corner.x), System.Math.Max(max.y, corner.y), System.Math.Max(max.z, corner.z));
			}
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
		internal float WorldRadius
		{
			get { Vector3 s = WorldScale(transform); return radius * System.Math.Max(s.x, System.Math.Max(s.y, s.z)); }
		}

		internal override bool RayHit(Vector3 origin, Vector3 direction, out float distance)
		{
			Vector3 oc = origin - WorldCenter;
			float r = WorldRadius;
			float b = Vector3.Dot(oc, direction);
			float c = Vector3.Dot(oc, oc) - r * r;
			float disc = b * b - c;
			distance = disc < 0 ? 0 : -b - (float)System.Math.Sqrt(disc);
			return c > 0 && disc >= 0 && distance >= 0;
		}

		internal override bool OverlapsSphere(Vector3 sphereCenter, float sphereRadius)
		{
			return (WorldCenter - sphereCenter).magnitude < WorldRadius + sphereRadius;
		}

		internal override void WorldBounds(out Vector3 min, out Vector3 max)
		{
			float r = WorldRadius;
			min = WorldCenter - new Vector3(r, r, r);
			max = WorldCenter + new Vector3(r, r, r);
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool useGravity = true;
		public Vector3 velocity;

		// Mass is 1, so a force changes velocity by force * fixed step.
		public void AddForce(Vector3 force)
		{
			if (!isKinematic) velocity += force * Time.fixedDeltaTime;
		}
		public void AddRelativeForce(Vector3 force) { AddForce(transform.TransformDirection(force)); }

		// Pushes away from the position, falling off linearly to nothing at the radius.
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
		{
			Vector3 away = transform.position - explosionPosition;
			float distance = away.magnitude;
			if (explosionRadius > 0 && distance > explosionRadius) return;
			float falloff = explosionRadius > 0 ? 1 - distance / explosionRadius : 1;
			AddForce(away.normalized * (explosionForce * falloff));
		}

		/// <summary>
		/// Bodies move by velocity and gravity alone, with no mass, drag or contact response, so
		/// they pass through each other; Unity's solver pushes colliding bodies apart.
		/// </summary>
		internal void Move(float dt)
		{
			if (useGravity) velocity += Physics.gravity * dt;
			transform.position += velocity * dt;
		}
	}

	/// <summary>
	/// Only the other collider is recorded, with no contact points, impulse or relative velocity as
	/// in Unity's Collision.
	/// </summary>
	public class Collision
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject
		{
			get { Rigidbody body = collider.attachedRigidbody; return body ? body.gameObject : collider.gameObject; }
		}
	}

	public struct RaycastHit
	{
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider ? collider.transform : null; } }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		// Pairs of colliders that overlapped at the last step, so Enter fires once per start of overlap.
		static HashSet<(Collider, Collider)> overlapping = new HashSet<(Collider, Collider)>();

		static List<Collider> ActiveColliders()
		{
			var found = new List<Collider>();
			foreach (GameObject go in Engine.ActiveGameObjects())
				foreach (Component c in go.components)
					if (c is Collider col && !col.destroyed && col.enabled) found.Add(col);
			return found;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			direction = direction.normalized;
			hitInfo = new RaycastHit();
			bool any = false;
			foreach (Collider c in ActiveColliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				if (!c.RayHit(origin, direction, out float d) || d > maxDistance) continue;
				if (any && d >= hitInfo.distance) continue;
				any = true;
				hitInfo = new RaycastHit { point = origin + direction * d, distance = d, collider = c };
			}
			return any;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return ActiveColliders().FindAll(c => c.OverlapsSphere(position, radius)).ToArray();
		}

		static bool Overlap(Collider a, Collider b)
		{
			if (b is SphereCollider sb) return a.OverlapsSphere(sb.WorldCenter, sb.WorldRadius);
			if (a is SphereCollider sa) return b.OverlapsSphere(sa.WorldCenter, sa.WorldRadius);
			// Two boxes: by the axis-aligned world bounds of each.
			a.WorldBounds(out Vector3 amin, out Vector3 amax);
			b.WorldBounds(out Vector3 bmin, out Vector3 bmax);
			return amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y && amin.z < bmax.z && bmin.z < amax.z;
		}

		// One fixed step: bodies move, then pairs that start to overlap get their Enter messages.
		internal static void Step(float dt)
		{
			foreach (GameObject go in Engine.ActiveGameObjects())
				foreach (Component c in go.components)
					if (c is Rigidbody body && !body.destroyed && !body.isKinematic) body.Move(dt);

			List<Collider> colliders = ActiveColliders();
			var bodies = colliders.ConvertAll(c => c.attachedRigidbody);
			var now = new HashSet<(Collider, Collider)>();
			var enters = new List<(Collider a, Collider b, bool trigger)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					Rigidbody ra = bodies[i], rb = bodies[j];
					if (a.gameObject == b.gameObject || (ra && ra == rb)) continue;
					bool trigger = a.isTrigger || b.isTrigger;
					bool reacts = trigger ? (ra || rb) : ((ra && !ra.isKinematic) || (rb && !rb.isKinematic));
					if (!reacts || !Overlap(a, b)) continue;
					now.Add((a, b));
					if (!overlapping.Contains((a, b)) && !overlapping.Contains((b, a))) enters.Add((a, b, trigger));
				}
			overlapping = now;

			// Only Enter messages go out, so there is no OnTriggerStay, OnTriggerExit,
			// OnCollisionStay or OnCollisionExit as Unity sends.
			foreach (var e in enters)
			{
				if (e.trigger)
				{
					Send(e.a, "OnTriggerEnter", e.b);
					Send(e.b, "OnTriggerEnter", e.a);
				}
				else
				{
					Send(e.a, "OnCollisionEnter", new Collision { collider = e.b });
					Send(e.b, "OnCollisionEnter", new Collision { collider = e.a });
				}
			}
		}

		// To the collider's object and, if elsewhere, to its Rigidbody's object.
		static void Send(Collider self, string message, object arg)
		{
			if (!self) return;
			self.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
			Rigidbody body = self.attachedRigidbody;
			if (body && body.gameObject != self.gameObject)
				body.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}

		internal static void Reset()
		{
			overlapping.Clear();
		}
	}

	// ---- 2D ----

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);
	}

	/// <summary>
	/// Only the distance is filled in, while Unity's ColliderDistance2D also gives the two points,
	/// a normal and isValid.
	/// </summary>
	public struct ColliderDistance2D
	{
		public float distance { get; internal set; }
	}

	public abstract class Collider2D : Component
	{
		internal abstract void WorldBounds(out Vector2 min, out Vector2 max);

		// Gap between the two shapes' world bounds; negative by the smaller overlap when they overlap.
		public ColliderDistance2D Distance(Collider2D collider)
		{
			WorldBounds(out Vector2 amin, out Vector2 amax);
			collider.WorldBounds(out Vector2 bmin, out Vector2 bmax);
			float dx = System.Math.Max(amin.x - bmax.x, bmin.x - amax.x);
			float dy = System.Math.Max(amin.y - bmax.y, bmin.y - amax.y);
			float d = dx > 0 && dy > 0 ? (float)System.Math.Sqrt(dx * dx + dy * dy) : System.Math.Max(dx, dy);
			return new ColliderDistance2D { distance = d };
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);

		internal override void WorldBounds(out Vector2 min, out Vector2 max)
		{
			Vector3 a = transform.TransformPoint(new Vector3(-size.x / 2, -size.y / 2, 0));
			Vector3 b = transform.TransformPoint(new Vector3(size.x / 2, size.y / 2, 0));
			min = new Vector2(System.Math.Min(a.x, b.x), System.Math.Min(a.y, b.y));
			max = new Vector2(System.Math.Max(a.x, b.x), System.Math.Max(a.y, b.y));
		}
	}

	/// <summary>
	/// Rigidbody2D has no members and is not simulated, so Physics2D.gravity moves nothing here,
	/// unlike Unity.
	/// </summary>
	public class Rigidbody2D : Component { }
}
