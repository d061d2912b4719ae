// Stand-in for the Unity engine's physics: plain 2D physics (a non-kinematic Rigidbody2D falls by gravity
// and moves by its velocity and angular velocity each fixed step; forces and torques change them by mass;
// it rests on the road and the ground under it, falls over from its end and stops against what is too
// high to step onto; a wheel joint's motor drives its body while it rests; no other contact response),
// contacts from overlapping bounds of live colliders sent as OnCollisionEnter2D / OnTriggerEnter2D to
// the scripts of each collider's object and body, bounds raycasts, and the same for 3D raycasts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode2D { Force, Impulse }
	public enum ForceMode { Force, Impulse }

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity;
		public bool isKinematic;
		public float mass = 1, gravityScale = 1;
		public Vector2 centerOfMass;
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
		public Vector2 point;
		public Collider2D collider, otherCollider;
	}

	public class Collision2D
	{
		public Collider2D collider, otherCollider;
		public ContactPoint2D[] contacts;
		public GameObject gameObject => collider.gameObject;
	}

	public struct RaycastHit2D
	{
		public Vector2 point;
		public Collider2D collider;
	}

	public struct JointMotor2D { public float motorSpeed, maxMotorTorque; }

	public class Joint2D : Behaviour
	{
		public Rigidbody2D connectedBody;
	}
	public class HingeJoint2D : Joint2D { }
	public class WheelJoint2D : Joint2D
	{
		public JointMotor2D motor;
		public bool useMotor;
	}

	public static class Physics2D
	{
		static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		public static Vector2 gravity = new Vector2(0, -9.81f);
		/// <summary>How near two colliders count as touching, so a body resting on the road keeps touching it.</summary>
		const float Skin = 0.01f;
		internal static void Reset() => touching.Clear();

		static Collider2D[] Colliders() => Object.FindObjectsOfType<Collider2D>();

		internal static void Step(float dt)
		{
			var cols = Colliders();
			var own = cols.Select(c => c.attachedRigidbody).ToArray();
			// Each collider moves with the body that carries it: its own, or for a kinematic part (a wheel) the body it is on.
			var carriers = own.Select(r => r == null ? null : Carrier(r) ?? r).ToArray();
			int groundMask = LayerMask.GetMask("Road", "Ground");
			var ground = cols.Where((c, i) => own[i] == null && !c.isTrigger && (groundMask & 1 << c.gameObject.layer) != 0).Select(c => (c, c.bounds)).ToArray();
			foreach (var body in Object.FindObjectsOfType<Rigidbody2D>())
			{
				if (body.isKinematic) continue;
				var shape = cols.Where((c, i) => !c.isTrigger && ReferenceEquals(carriers[i], body)).ToArray();
				var was = shape.Length > 0 ? Union(shape) : default;
				body.velocity += gravity * body.gravityScale * dt;
				body.transform.position += (Vector3)(body.velocity * dt);
				if (body.angularVelocity != 0) body.transform.Rotate(0, 0, body.angularVelocity * dt, Space.World);
				if (shape.Length == 0) continue;
				var under = Rest(body, shape, Block(body, shape, was, ground), ground, dt);
				if (under != null) Drive(body, shape[0], under, dt);
			}
			var bounds = cols.Select(c => c.bounds).ToArray();
			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < cols.Length; i++)
				for (int j = i + 1; j < cols.Length; j++)
				{
					Collider2D a = cols[i], b = cols[j];
					if ((own[i] == null && own[j] == null) || (carriers[i] != null && ReferenceEquals(carriers[i], carriers[j]))) continue;
					// An earlier message of this step may have switched one of them off or sent it back to its pool.
					if (!Touch(bounds[i], bounds[j]) || !Live(a) || !Live(b)) continue;
					var key = (a, b);
					now.Add(key);
					if (touching.Contains(key)) continue;
					Vector3 lo = Vector3.Max(bounds[i].min, bounds[j].min), hi = Vector3.Min(bounds[i].max, bounds[j].max);
					Vector2 point = (lo + hi) / 2;
					Contact(a, b, point, own[i]);
					Contact(b, a, point, own[j]);
				}
			touching.Clear();
			touching.UnionWith(now);
		}

		static bool Live(Collider2D c) => c && c.enabled && c.gameObject.activeInHierarchy;
		static bool Touch(Bounds a, Bounds b) =>
			a.min.x <= b.max.x + Skin && a.max.x >= b.min.x - Skin && a.min.y <= b.max.y + Skin && a.max.y >= b.min.y - Skin;

		/// <summary>The non-kinematic body a kinematic one rides on (the car a wheel is on), or the body itself.</summary>
		static Rigidbody2D Carrier(Rigidbody2D r)
		{
			for (var t = r.transform; t != null; t = t.parent)
				if (t.GetComponent<Rigidbody2D>() is Rigidbody2D b && !b.isKinematic) return b;
			return null;
		}

		static Bounds Union(Collider2D[] shape)
		{
			var b = shape[0].bounds;
			foreach (var c in shape) { b.Encapsulate(c.bounds.min); b.Encapsulate(c.bounds.max); }
			return b;
		}

		/// <summary>A body that moves into the side of a road or ground collider too high to step onto (its top above
		/// the body's own top) is put back against it and stops moving that way. Returns the body's bounds after.</summary>
		static Bounds Block(Rigidbody2D body, Collider2D[] shape, Bounds was, (Collider2D, Bounds)[] ground)
		{
			var b = Union(shape);
			foreach (var (g, gb) in ground)
			{
				if (gb.max.y <= b.max.y || gb.min.y > b.center.y) continue;
				float back = was.max.x <= gb.min.x && b.max.x > gb.min.x ? gb.min.x - b.max.x - Skin / 2
					: was.min.x >= gb.max.x && b.min.x < gb.max.x ? gb.max.x - b.min.x + Skin / 2 : 0;
				if (back == 0) continue;
				body.transform.position += new Vector3(back, 0, 0);
				body.velocity = new Vector2(0, body.velocity.y);
				b = Union(shape);
			}
			return b;
		}

		/// <summary>A body whose lowest point has reached the road or ground under it is lifted onto its top (at most
		/// to its own middle in a step, so it takes steps and comes up out of what it was put in) and stops falling;
		/// landing less than 60 degrees off, it settles level and stops spinning; on its end (60 to 120 degrees off)
		/// gravity turns it over toward the side it leans to. Takes the body's bounds; returns what it rests on.</summary>
		static Collider2D Rest(Rigidbody2D body, Collider2D[] shape, Bounds b, (Collider2D, Bounds)[] ground, float dt)
		{
			Collider2D under = null;
			float top = float.NegativeInfinity;
			foreach (var (g, gb) in ground)
			{
				if (gb.max.x <= b.min.x || gb.min.x >= b.max.x || gb.max.y < b.min.y - Skin || gb.min.y > b.center.y) continue;
				if (gb.max.y > top) { top = gb.max.y; under = g; }
			}
			if (under == null) return null;
			float off = Mathf.DeltaAngle(0, body.transform.eulerAngles.z);
			if (Mathf.Abs(off) < 60)
			{
				body.transform.rotation = Quaternion.identity;
				body.angularVelocity = 0;
				b = Union(shape);
			}
			else if (Mathf.Abs(off) < 120)
				body.angularVelocity += Mathf.Sign(off) * (Mathf.Abs(off) < 90 ? -1 : 1) * -gravity.y * body.gravityScale * Mathf.Rad2Deg * dt;
			float lift = Mathf.Min(top, b.center.y) - b.min.y;
			if (lift > 0) body.transform.position += new Vector3(0, lift, 0);
			if (body.velocity.y < 0) body.velocity = new Vector2(body.velocity.x, 0);
			return under;
		}

		/// <summary>On the ground, each wheel joint's motor moves the body's speed toward the motor's speed along the road
		/// (the motor turns its wheel in degrees a second, backwards for forwards), by its torque over the body's mass a
		/// second; a speed of 0 brakes. A body without a motor slows by the friction of what it slides on.</summary>
		static void Drive(Rigidbody2D body, Collider2D own, Collider2D under, float dt)
		{
			var v = body.velocity;
			var motors = body.GetComponents<WheelJoint2D>().Where(j => j.enabled && j.useMotor && j.connectedBody != null).ToArray();
			foreach (var j in motors)
			{
				var wheel = j.connectedBody.GetComponent<CircleCollider2D>();
				float speed = -j.motor.motorSpeed * (wheel != null ? wheel.radius : 1) * 0.017375f;
				v.x = Mathf.MoveTowards(v.x, speed, j.motor.maxMotorTorque / Mathf.Max(body.mass, 1e-4f) * dt);
			}
			if (motors.Length == 0)
				v.x = Mathf.MoveTowards(v.x, 0, Mathf.Sqrt(Friction(own) * Friction(under)) * -gravity.y * body.gravityScale * dt);
			body.velocity = v;
		}
		static float Friction(Collider2D c) => c.sharedMaterial != null ? c.sharedMaterial.friction : 0.4f;

		static void Contact(Collider2D own, Collider2D other, Vector2 point, Rigidbody2D ownBody)
		{
			bool trigger = own.isTrigger || other.isTrigger;
			var targets = new List<GameObject> { own.gameObject };
			if (ownBody != null && !ReferenceEquals(ownBody.gameObject, own.gameObject)) targets.Add(ownBody.gameObject);
			object arg = trigger ? other : (object)new Collision2D
			{
				collider = other, otherCollider = own,
				contacts = new[] { new ContactPoint2D { point = point, collider = other, otherCollider = own } }
			};
			foreach (var g in targets)
				Engine.Send(g, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", arg);
		}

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
					best = new RaycastHit2D { collider = c, point = origin + direction * t };
				}
			}
			return best;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1;
		public void AddForce(Vector3 f, ForceMode mode = ForceMode.Force) => velocity += f / mass * (mode == ForceMode.Impulse ? 1 : Time.fixedDeltaTime);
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
		public Vector3 point;
		public Collider collider;
	}

	public static class Physics
	{
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance = float.PositiveInfinity, int layerMask = -1)
		{
			direction = direction.normalized;
			var hits = new List<RaycastHit>();
			foreach (var c in Object.FindObjectsOfType<Collider>())
				if ((layerMask & (1 << c.gameObject.layer)) != 0 && RayBox(origin, direction, c.bounds, out float t) && t <= distance)
					hits.Add(new RaycastHit { collider = c, point = origin + direction * t });
			return hits.ToArray();
		}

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
