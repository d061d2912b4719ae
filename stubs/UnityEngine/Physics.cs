// Stand-in for the Unity engine's physics: plain 2D physics (a non-kinematic Rigidbody2D moves by its
// velocity and angular velocity each fixed step; forces and torques change them by mass; no gravity and
// no contact response; joints and motors only hold their values), contacts from overlapping collider
// bounds sent as OnCollisionEnter2D / OnTriggerEnter2D, bounds raycasts, and the same for 3D raycasts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode2D { Force, Impulse }
	public enum ForceMode { Force, Impulse, VelocityChange, Acceleration }

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity;
		public bool isKinematic;
		public float mass = 1, gravityScale = 1, drag, angularDrag = 0.05f;
		public bool fixedAngle, simulated = true;
		public Vector2 centerOfMass;
		public Vector2 position { get => transform.position; set => transform.position = new Vector3(value.x, value.y, transform.position.z); }
		public float rotation { get => transform.eulerAngles.z; set => transform.rotation = Quaternion.Euler(0, 0, value); }
		public void AddForce(Vector2 f) => AddForce(f, ForceMode2D.Force);
		public void AddForce(Vector2 f, ForceMode2D mode) => velocity += f / Mathf.Max(mass, 1e-4f) * (mode == ForceMode2D.Impulse ? 1 : Time.fixedDeltaTime);
		public void AddTorque(float t) => AddTorque(t, ForceMode2D.Force);
		public void AddTorque(float t, ForceMode2D mode) => angularVelocity += t / Mathf.Max(mass, 1e-4f) * Mathf.Rad2Deg * (mode == ForceMode2D.Impulse ? 1 : Time.fixedDeltaTime);
	}

	public class PhysicsMaterial2D : Object { public float friction = 0.4f, bounciness; }

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;
		public PhysicsMaterial2D sharedMaterial;
		public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
		protected virtual Vector2[] Corners() => new[] { Vector2.zero };
		public Bounds bounds
		{
			get
			{
				var pts = Corners().Select(p => transform.TransformPoint(p + offset)).ToArray();
				var b = new Bounds(pts[0], Vector3.zero);
				foreach (var p in pts) b.Encapsulate(p);
				return b;
			}
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		protected override Vector2[] Corners() => new[] { new Vector2(-size.x / 2, -size.y / 2), new Vector2(size.x / 2, -size.y / 2), new Vector2(size.x / 2, size.y / 2), new Vector2(-size.x / 2, size.y / 2) };
	}
	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		protected override Vector2[] Corners() => new[] { new Vector2(-radius, -radius), new Vector2(radius, radius), new Vector2(-radius, radius), new Vector2(radius, -radius) };
	}

	public struct ContactPoint2D
	{
		public Vector2 point, normal;
		public Collider2D collider, otherCollider;
	}

	public class Collision2D
	{
		public Collider2D collider, otherCollider;
		public ContactPoint2D[] contacts;
		public Vector2 relativeVelocity;
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
		public Rigidbody2D rigidbody => collider.attachedRigidbody;
	}

	public struct RaycastHit2D
	{
		public Vector2 point, normal;
		public float distance, fraction;
		public Collider2D collider;
		public Transform transform => collider != null ? collider.transform : null;
		public Rigidbody2D rigidbody => collider != null ? collider.attachedRigidbody : null;
		public static implicit operator bool(RaycastHit2D h) => h.collider != null;
	}

	public struct JointMotor2D { public float motorSpeed, maxMotorTorque; }

	public class Joint2D : Behaviour
	{
		public Rigidbody2D connectedBody;
	}
	public class HingeJoint2D : Joint2D
	{
		public JointMotor2D motor;
		public bool useMotor;
	}
	public class WheelJoint2D : Joint2D
	{
		public JointMotor2D motor;
		public bool useMotor;
	}

	public static class Physics2D
	{
		static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		public static Vector2 gravity = new Vector2(0, -9.81f);
		internal static void Reset() => touching.Clear();

		static Collider2D[] Colliders() => Object.FindObjectsOfType<Collider2D>();

		internal static void Step(float dt)
		{
			foreach (var body in Object.FindObjectsOfType<Rigidbody2D>())
			{
				if (body.isKinematic || !body.simulated) continue;
				body.transform.position += (Vector3)(body.velocity * dt);
				if (!body.fixedAngle && body.angularVelocity != 0) body.transform.Rotate(0, 0, body.angularVelocity * dt, Space.World);
			}
			var cols = Colliders();
			var bounds = cols.Select(c => c.bounds).ToArray();
			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < cols.Length; i++)
				for (int j = i + 1; j < cols.Length; j++)
				{
					Collider2D a = cols[i], b = cols[j];
					Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if ((ra == null && rb == null) || (ra != null && ReferenceEquals(ra, rb))) continue;
					if (!bounds[i].Intersects(bounds[j])) continue;
					var key = (a, b);
					now.Add(key);
					if (touching.Contains(key)) continue;
					Vector3 lo = Vector3.Max(bounds[i].min, bounds[j].min), hi = Vector3.Min(bounds[i].max, bounds[j].max);
					Vector2 point = (lo + hi) / 2;
					Contact(a, b, point, ra, rb);
					if (a && b) Contact(b, a, point, rb, ra);
				}
			touching.Clear();
			touching.UnionWith(now);
		}
		static void Contact(Collider2D own, Collider2D other, Vector2 point, Rigidbody2D ownBody, Rigidbody2D otherBody)
		{
			if (!own || !other) return;
			bool trigger = own.isTrigger || other.isTrigger;
			var targets = new List<GameObject> { own.gameObject };
			if (ownBody != null && !ReferenceEquals(ownBody.gameObject, own.gameObject)) targets.Add(ownBody.gameObject);
			object arg;
			if (trigger) arg = other;
			else
			{
				Vector2 rel = (otherBody != null ? otherBody.velocity : Vector2.zero) - (ownBody != null ? ownBody.velocity : Vector2.zero);
				arg = new Collision2D
				{
					collider = other, otherCollider = own, relativeVelocity = rel,
					contacts = new[] { new ContactPoint2D { point = point, normal = ((Vector2)(own.bounds.center - other.bounds.center)).normalized, collider = other, otherCollider = own } }
				};
			}
			foreach (var g in targets) Engine.Send(g, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", arg);
		}

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => Raycast(origin, direction, float.PositiveInfinity, -1);
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) => Raycast(origin, direction, distance, -1);
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			var best = new RaycastHit2D();
			float bestT = float.PositiveInfinity;
			direction = direction.normalized;
			foreach (var c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				if (Physics.RayBox(origin, direction, c.bounds, out float t) && t <= distance && t < bestT)
				{
					bestT = t;
					best = new RaycastHit2D { collider = c, point = origin + direction * t, distance = t, fraction = float.IsInfinity(distance) ? 0 : t / distance, normal = -direction };
				}
			}
			return best;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public bool isKinematic;
		public float mass = 1;
		public void AddForce(Vector3 f, ForceMode mode = ForceMode.Force) => velocity += f / mass * (mode == ForceMode.Impulse || mode == ForceMode.VelocityChange ? 1 : Time.fixedDeltaTime);
		public void AddExplosionForce(float force, Vector3 position, float radius)
		{
			Vector3 d = transform.position - position;
			if (d.magnitude <= radius) AddForce(d.normalized * force * (1 - d.magnitude / radius), ForceMode.Impulse);
		}
	}

	public class Collider : Behaviour
	{
		public bool isTrigger;
		public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
	}
	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		public override Bounds bounds => new Bounds(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale));
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform => collider != null ? collider.transform : null;
	}

	public static class Physics
	{
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance = float.PositiveInfinity, int layerMask = -1)
		{
			direction = direction.normalized;
			var hits = new List<RaycastHit>();
			foreach (var c in Object.FindObjectsOfType<Collider>())
				if ((layerMask & (1 << c.gameObject.layer)) != 0 && RayBox(origin, direction, c.bounds, out float t) && t <= distance)
					hits.Add(new RaycastHit { collider = c, point = origin + direction * t, distance = t, normal = -direction });
			return hits.ToArray();
		}
		public static RaycastHit[] RaycastAll(Ray ray, float distance = float.PositiveInfinity, int layerMask = -1) => RaycastAll(ray.origin, ray.direction, distance, layerMask);

		// Slab test of a ray against a box, in x and y (z too when the box has depth).
		internal static bool RayBox(Vector3 o, Vector3 d, Bounds b, out float t)
		{
			float tmin = 0, tmax = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				if (i == 2 && b.extents.z == 0 && d.z == 0) break;
				float lo = b.min[i], hi = b.max[i];
				if (Mathf.Abs(d[i]) < 1e-8f) { if (o[i] < lo || o[i] > hi) { t = 0; return false; } continue; }
				float t1 = (lo - o[i]) / d[i], t2 = (hi - o[i]) / d[i];
				if (t1 > t2) (t1, t2) = (t2, t1);
				tmin = Mathf.Max(tmin, t1); tmax = Mathf.Min(tmax, t2);
				if (tmin > tmax) { t = 0; return false; }
			}
			t = tmin;
			return true;
		}
	}
}
