// Stand-in for the Unity engine's value types: vectors, quaternions, colours, Mathf, Rect, Plane, Ray,
// Bounds and a seedable Random. Plain maths, written to behave as the engine's do.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new Vector2(0, 0);
		public static Vector2 one => new Vector2(1, 1);
		public static Vector2 up => new Vector2(0, 1);
		public static Vector2 down => new Vector2(0, -1);
		public static Vector2 right => new Vector2(1, 0);
		public static Vector2 left => new Vector2(-1, 0);
		public float magnitude => Mathf.Sqrt(x * x + y * y);
		public float sqrMagnitude => x * x + y * y;
		public Vector2 normalized { get { float m = magnitude; return m > 1e-5f ? new Vector2(x / m, y / m) : zero; } }
		public void Normalize() { this = normalized; }
		/// <summary>
		/// Any index other than 0 reads or writes y in this stub, unlike Unity, which throws
		/// IndexOutOfRangeException for an index outside 0 and 1.
		/// </summary>
		public float this[int i] { get => i == 0 ? x : y; set { if (i == 0) x = value; else y = value; } }
		public static float Dot(Vector2 a, Vector2 b) => a.x * b.x + a.y * b.y;
		public static float Distance(Vector2 a, Vector2 b) => (a - b).magnitude;
		public static float Angle(Vector2 a, Vector2 b)
		{
			float d = Mathf.Sqrt(a.sqrMagnitude * b.sqrMagnitude);
			return d < 1e-15f ? 0 : Mathf.Acos(Mathf.Clamp(Dot(a, b) / d, -1, 1)) * Mathf.Rad2Deg;
		}
		public static Vector2 Lerp(Vector2 a, Vector2 b, float t) { t = Mathf.Clamp01(t); return a + (b - a) * t; }
		public static Vector2 MoveTowards(Vector2 a, Vector2 b, float d) => (Vector2)Vector3.MoveTowards(a, b, d);
		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
		public static Vector2 operator -(Vector2 a) => new Vector2(-a.x, -a.y);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		public static Vector2 operator *(float d, Vector2 a) => new Vector2(a.x * d, a.y * d);
		public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
		public static bool operator ==(Vector2 a, Vector2 b) => (a - b).sqrMagnitude < 1e-10f;
		public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public override bool Equals(object o) => o is Vector2 v && x == v.x && y == v.y;
		public override int GetHashCode() => x.GetHashCode() ^ (y.GetHashCode() << 2);
		public override string ToString() => $"({x:F1}, {y:F1})";
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3(float x, float y) { this.x = x; this.y = y; z = 0; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 down => new Vector3(0, -1, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 left => new Vector3(-1, 0, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 back => new Vector3(0, 0, -1);
		public float magnitude => Mathf.Sqrt(x * x + y * y + z * z);
		public float sqrMagnitude => x * x + y * y + z * z;
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
		public void Normalize() { this = normalized; }
		public void Set(float nx, float ny, float nz) { x = nx; y = ny; z = nz; }
		/// <summary>
		/// Any index other than 0 or 1 reads or writes z in this stub, unlike Unity, which throws
		/// IndexOutOfRangeException for an index outside 0 to 2.
		/// </summary>
		public float this[int i]
		{
			get => i == 0 ? x : i == 1 ? y : z;
			set { if (i == 0) x = value; else if (i == 1) y = value; else z = value; }
		}
		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public static float Angle(Vector3 a, Vector3 b)
		{
			float d = Mathf.Sqrt(a.sqrMagnitude * b.sqrMagnitude);
			return d < 1e-15f ? 0 : Mathf.Acos(Mathf.Clamp(Dot(a, b) / d, -1, 1)) * Mathf.Rad2Deg;
		}
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { t = Mathf.Clamp01(t); return a + (b - a) * t; }
		public static Vector3 MoveTowards(Vector3 a, Vector3 b, float maxDelta)
		{
			Vector3 d = b - a;
			float m = d.magnitude;
			return m <= maxDelta || m == 0 ? b : a + d / m * maxDelta;
		}
		public static Vector3 Min(Vector3 a, Vector3 b) => new Vector3(Mathf.Min(a.x, b.x), Mathf.Min(a.y, b.y), Mathf.Min(a.z, b.z));
		public static Vector3 Max(Vector3 a, Vector3 b) => new Vector3(Mathf.Max(a.x, b.x), Mathf.Max(a.y, b.y), Mathf.Max(a.z, b.z));
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator *(float d, Vector3 a) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 1e-10f;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
		public override bool Equals(object o) => o is Vector3 v && x == v.x && y == v.y && z == v.z;
		public override int GetHashCode() => x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2);
		public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			axis = axis.normalized;
			float h = angle * Mathf.Deg2Rad * 0.5f, s = Mathf.Sin(h);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, Mathf.Cos(h));
		}
		// The engine's order: z first, then x, then y.
		public static Quaternion Euler(float x, float y, float z) =>
			AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
		public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);

		public Vector3 eulerAngles
		{
			get
			{
				// Rotation matrix entries needed for the Y-X-Z decomposition.
				float m12 = 2 * (y * z - w * x);
				float ex = Mathf.Asin(Mathf.Clamp(-m12, -1, 1));
				float ey, ez;
				if (Mathf.Abs(m12) < 0.9999f)
				{
					ey = Mathf.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
					ez = Mathf.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
				}
				else
				{
					ey = Mathf.Atan2(-2 * (x * z - w * y), 1 - 2 * (y * y + z * z));
					ez = 0;
				}
				return new Vector3(Mathf.Repeat(ex * Mathf.Rad2Deg, 360), Mathf.Repeat(ey * Mathf.Rad2Deg, 360), Mathf.Repeat(ez * Mathf.Rad2Deg, 360));
			}
			set { this = Euler(value); }
		}

		public static Quaternion Inverse(Quaternion q)
		{
			float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
			return n < 1e-12f ? identity : new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
		}
		public static float Dot(Quaternion a, Quaternion b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
		public static float Angle(Quaternion a, Quaternion b)
		{
			float d = Mathf.Min(Mathf.Abs(Dot(a, b)), 1);
			return d > 0.999999f ? 0 : Mathf.Acos(d) * 2 * Mathf.Rad2Deg;
		}
		public static Quaternion FromToRotation(Vector3 from, Vector3 to)
		{
			from = from.normalized; to = to.normalized;
			float d = Vector3.Dot(from, to);
			if (d < -0.999999f)
			{
				Vector3 axis = Vector3.Cross(Vector3.right, from);
				if (axis.sqrMagnitude < 1e-6f) axis = Vector3.Cross(Vector3.up, from);
				return AngleAxis(180, axis);
			}
			Vector3 c = Vector3.Cross(from, to);
			return Normalize(new Quaternion(c.x, c.y, c.z, 1 + d));
		}
		public static Quaternion LookRotation(Vector3 forward, Vector3 up)
		{
			Quaternion q1 = FromToRotation(Vector3.forward, forward);
			Vector3 newUp = q1 * Vector3.up;
			Vector3 right = Vector3.Cross(up, forward);
			Vector3 wantedUp = Vector3.Cross(forward, right);
			return FromToRotation(newUp, wantedUp) * q1;
		}
		public static Quaternion LookRotation(Vector3 forward) => LookRotation(forward, Vector3.up);
		static Quaternion Normalize(Quaternion q)
		{
			float n = Mathf.Sqrt(Dot(q, q));
			return n < 1e-12f ? identity : new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
		}
		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
			a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = 2 * Vector3.Cross(u, v);
			return v + q.w * t + Vector3.Cross(u, t);
		}
		public static bool operator ==(Quaternion a, Quaternion b) => Dot(a, b) > 0.999999f;
		public static bool operator !=(Quaternion a, Quaternion b) => !(a == b);
		public override bool Equals(object o) => o is Quaternion q && this == q;
		public override int GetHashCode() => x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode() ^ w.GetHashCode();
		public override string ToString() => $"({x:F1}, {y:F1}, {z:F1}, {w:F1})";
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) : this(r, g, b, 1) { }
		public static Color white => new Color(1, 1, 1, 1);
		public static Color black => new Color(0, 0, 0, 1);
		public static Color red => new Color(1, 0, 0, 1);
		public static Color green => new Color(0, 1, 0, 1);
		public static Color blue => new Color(0, 0, 1, 1);
		public static Color yellow => new Color(1, 0.92156863f, 0.015686275f, 1);
		public static Color Lerp(Color a, Color b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
		public static Color operator *(Color c, float d) => new Color(c.r * d, c.g * d, c.b * d, c.a * d);
		public static Color operator +(Color x, Color y) => new Color(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a);
		public static Color operator -(Color x, Color y) => new Color(x.r - y.r, x.g - y.g, x.b - y.b, x.a - y.a);
		/// <summary>
		/// This stub compares the four components exactly. Unity compares colours as Vector4
		/// values, so there two colours that differ by less than a tiny tolerance count as equal.
		/// </summary>
		public static bool operator ==(Color x, Color y) => x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a;
		public static bool operator !=(Color x, Color y) => !(x == y);
		public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
		public override bool Equals(object o) => o is Color c && this == c;
		public override int GetHashCode() => r.GetHashCode() ^ g.GetHashCode() ^ b.GetHashCode() ^ a.GetHashCode();
		public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
	}

	public struct Color32
	{
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static implicit operator Color32(Color c) => new Color32(
			(byte)Mathf.RoundToInt(Mathf.Clamp01(c.r) * 255), (byte)Mathf.RoundToInt(Mathf.Clamp01(c.g) * 255),
			(byte)Mathf.RoundToInt(Mathf.Clamp01(c.b) * 255), (byte)Mathf.RoundToInt(Mathf.Clamp01(c.a) * 255));
		public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;
		public static float Sin(float f) => (float)Math.Sin(f);
		public static float Cos(float f) => (float)Math.Cos(f);
		public static float Asin(float f) => (float)Math.Asin(f);
		public static float Acos(float f) => (float)Math.Acos(f);
		public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
		public static float Sqrt(float f) => (float)Math.Sqrt(f);
		public static float Pow(float f, float p) => (float)Math.Pow(f, p);
		public static float Abs(float f) => Math.Abs(f);
		public static int Abs(int f) => Math.Abs(f);
		public static float Min(float a, float b) => a < b ? a : b;
		public static int Min(int a, int b) => a < b ? a : b;
		public static float Max(float a, float b) => a > b ? a : b;
		public static int Max(int a, int b) => a > b ? a : b;
		public static float Sign(float f) => f >= 0 ? 1 : -1;
		public static float Floor(float f) => (float)Math.Floor(f);
		public static float Round(float f) => (float)Math.Round(f, MidpointRounding.ToEven);
		public static int RoundToInt(float f) => (int)Math.Round(f, MidpointRounding.ToEven);
		public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
		public static int Clamp(int v, int min, int max) => v < min ? min : v > max ? max : v;
		public static float Clamp01(float v) => Clamp(v, 0, 1);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
		public static float MoveTowards(float a, float b, float d) => Math.Abs(b - a) <= d ? b : a + Sign(b - a) * d;
		public static float Repeat(float t, float length) => Clamp(t - Floor(t / length) * length, 0, length);
		public static float DeltaAngle(float a, float b) { float d = Repeat(b - a, 360); return d > 180 ? d - 360 : d; }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float w, float h) { this.x = x; this.y = y; width = w; height = h; }
		public Vector2 center => new Vector2(x + width / 2, y + height / 2);
		public Vector2 size => new Vector2(width, height);
		public Vector2 position => new Vector2(x, y);
		public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
		public bool Contains(Vector3 p) => Contains((Vector2)p);
	}

	public struct Bounds
	{
		public Vector3 center, extents;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
		public Vector3 size => extents * 2;
		public Vector3 min => center - extents;
		public Vector3 max => center + extents;
		/// <summary>
		/// Only x and y are tested here, so two boxes that are apart on z still intersect. Unity
		/// tests all three axes.
		/// </summary>
		public bool Intersects(Bounds o) => min.x <= o.max.x && max.x >= o.min.x && min.y <= o.max.y && max.y >= o.min.y;
		/// <summary>
		/// Only x and y are tested here, so a point outside the box on z still counts as inside.
		/// Unity tests all three axes.
		/// </summary>
		public bool Contains(Vector3 p) => p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y;
		public void Encapsulate(Vector3 p) { Vector3 lo = Vector3.Min(min, p), hi = Vector3.Max(max, p); center = (lo + hi) / 2; extents = (hi - lo) / 2; }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct Plane
	{
		public Vector3 normal;
		public float distance;
		public Plane(Vector3 normal, Vector3 point) { this.normal = normal.normalized; distance = -Vector3.Dot(this.normal, point); }
		public void SetNormalAndPosition(Vector3 n, Vector3 point) { this = new Plane(n, point); }
		public bool Raycast(Ray ray, out float enter)
		{
			float vdot = Vector3.Dot(ray.direction, normal), ndot = -Vector3.Dot(ray.origin, normal) - distance;
			if (Mathf.Abs(vdot) < 1e-6f) { enter = 0; return false; }
			enter = ndot / vdot;
			return enter > 0;
		}
	}

	public static class Random
	{
		static System.Random rng = new System.Random();
		/// <summary>
		/// The generator here is System.Random, so a given seed yields a different sequence from
		/// the one the engine produces for the same seed.
		/// </summary>
		public static void InitState(int seed) { rng = new System.Random(seed); }
		/// <summary>
		/// NextDouble never reaches 1, so value lies in [0, 1) and the float Range never returns
		/// max. Unity documents both as inclusive of the upper bound.
		/// </summary>
		public static float value => (float)rng.NextDouble();
		public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
		public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
	}
}
