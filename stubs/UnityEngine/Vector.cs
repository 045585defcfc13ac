// Stand-in for the Unity engine: vectors and quaternions with Unity's formulas (left-handed, y up,
// Euler angles in degrees applied z, x, then y).
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y) { this.x = x; this.y = y; }

		public static Vector2 zero { get { return new Vector2 (0f, 0f); } }
		public static Vector2 one { get { return new Vector2 (1f, 1f); } }

		public float sqrMagnitude { get { return x * x + y * y; } }

		public void Set (float newX, float newY) { x = newX; y = newY; }

		public static Vector2 operator - (Vector2 a, Vector2 b) { return new Vector2 (a.x - b.x, a.y - b.y); }
		public static Vector2 operator / (Vector2 a, float d) { return new Vector2 (a.x / d, a.y / d); }
		public static bool operator == (Vector2 a, Vector2 b) { return (a - b).sqrMagnitude < 9.99999944E-11f; }
		public static bool operator != (Vector2 a, Vector2 b) { return !(a == b); }

		public override bool Equals (object other) { return other is Vector2 && this == (Vector2)other; }
		public override int GetHashCode () { return x.GetHashCode () ^ y.GetHashCode () << 2; }
		public override string ToString () { return string.Format (CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y); }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3 (0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3 (1f, 1f, 1f); } }
		public static Vector3 up { get { return new Vector3 (0f, 1f, 0f); } }
		public static Vector3 down { get { return new Vector3 (0f, -1f, 0f); } }
		public static Vector3 left { get { return new Vector3 (-1f, 0f, 0f); } }
		public static Vector3 right { get { return new Vector3 (1f, 0f, 0f); } }
		public static Vector3 forward { get { return new Vector3 (0f, 0f, 1f); } }
		public static Vector3 back { get { return new Vector3 (0f, 0f, -1f); } }

		/// <summary>
		/// Any index other than 0 or 1 gives z, and the indexer cannot be assigned. Unity throws
		/// IndexOutOfRangeException outside 0 to 2 and also has a setter.
		/// </summary>
		public float this [int i] { get { return i == 0 ? x : i == 1 ? y : z; } }

		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public Vector3 normalized { get { float m = magnitude; return m > 1E-05f ? this / m : zero; } }

		public void Set (float newX, float newY, float newZ) { x = newX; y = newY; z = newZ; }

		public static Vector3 Scale (Vector3 a, Vector3 b) { return new Vector3 (a.x * b.x, a.y * b.y, a.z * b.z); }
		public static float Dot (Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Cross (Vector3 a, Vector3 b) { return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
		public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 Min (Vector3 a, Vector3 b) { return new Vector3 (Math.Min (a.x, b.x), Math.Min (a.y, b.y), Math.Min (a.z, b.z)); }
		public static Vector3 Max (Vector3 a, Vector3 b) { return new Vector3 (Math.Max (a.x, b.x), Math.Max (a.y, b.y), Math.Max (a.z, b.z)); }

		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 d = target - current;
			float m = d.magnitude;
			return m <= maxDistanceDelta || m == 0f ? target : current + d / m * maxDistanceDelta;
		}

		public static float Angle (Vector3 from, Vector3 to)
		{
			float d = Mathf.Clamp (Dot (from.normalized, to.normalized), -1f, 1f);
			return (float)Math.Acos (d) * Mathf.Rad2Deg;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator / (Vector3 a, float d) { return new Vector3 (a.x / d, a.y / d, a.z / d); }
		public static bool operator == (Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 9.99999944E-11f; }
		public static bool operator != (Vector3 a, Vector3 b) { return !(a == b); }

		public override bool Equals (object other) { return other is Vector3 && this == (Vector3)other; }
		public override int GetHashCode () { return x.GetHashCode () ^ y.GetHashCode () << 2 ^ z.GetHashCode () >> 2; }
		public override string ToString () { return string.Format (CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion (0f, 0f, 0f, 1f); } }

		public static Quaternion AngleAxis (float angle, Vector3 axis)
		{
			axis = axis.normalized;
			float h = angle * Mathf.Deg2Rad * 0.5f, s = (float)Math.Sin (h);
			return new Quaternion (axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos (h));
		}

		public static Quaternion Euler (float x, float y, float z)
		{
			return AngleAxis (y, Vector3.up) * AngleAxis (x, Vector3.right) * AngleAxis (z, Vector3.forward);
		}

		public static Quaternion Euler (Vector3 euler) { return Euler (euler.x, euler.y, euler.z); }

		public Vector3 eulerAngles
		{
			get {
				float m02 = 2f * (x * z + w * y), m12 = 2f * (y * z - w * x), m22 = 1f - 2f * (x * x + y * y);
				float m10 = 2f * (x * y + w * z), m11 = 1f - 2f * (x * x + z * z);
				float m00 = 1f - 2f * (y * y + z * z), m20 = 2f * (x * z - w * y);
				float ex = (float)Math.Asin (Mathf.Clamp (-m12, -1f, 1f)), ey, ez;
				if (Math.Abs (m12) < 0.99999f) {
					ey = (float)Math.Atan2 (m02, m22);
					ez = (float)Math.Atan2 (m10, m11);
				} else {
					ey = (float)Math.Atan2 (-m20, m00);
					ez = 0f;
				}
				return new Vector3 (Wrap (ex * Mathf.Rad2Deg), Wrap (ey * Mathf.Rad2Deg), Wrap (ez * Mathf.Rad2Deg));
			}
		}

		static float Wrap (float a) { a = Mathf.Repeat (a, 360f); return a >= 359.9999f ? 0f : a; }

		public static Quaternion LookRotation (Vector3 forward) { return LookRotation (forward, Vector3.up); }

		public static Quaternion LookRotation (Vector3 forward, Vector3 upwards)
		{
			Vector3 f = forward.normalized;
			// A zero forward gives identity silently; Unity also returns identity but logs that
			// the look rotation viewing vector is zero.
			if (f.sqrMagnitude == 0f)
				return identity;
			Vector3 r = Vector3.Cross (upwards, f).normalized;
			if (r.sqrMagnitude == 0f)
				r = Vector3.Cross (Math.Abs (f.x) < 0.9f ? Vector3.right : Vector3.up, f).normalized;
			Vector3 u = Vector3.Cross (f, r);
			float trace = r.x + u.y + f.z;
			if (trace > 0f) {
				float s = (float)Math.Sqrt (trace + 1f) * 2f;
				return new Quaternion ((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, 0.25f * s);
			}
			if (r.x > u.y && r.x > f.z) {
				float s = (float)Math.Sqrt (1f + r.x - u.y - f.z) * 2f;
				return new Quaternion (0.25f * s, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
			}
			if (u.y > f.z) {
				float s = (float)Math.Sqrt (1f + u.y - r.x - f.z) * 2f;
				return new Quaternion ((u.x + r.y) / s, 0.25f * s, (f.y + u.z) / s, (f.x - r.z) / s);
			}
			float t = (float)Math.Sqrt (1f + f.z - r.x - u.y) * 2f;
			return new Quaternion ((f.x + r.z) / t, (f.y + u.z) / t, 0.25f * t, (r.y - u.x) / t);
		}

		public static Quaternion Inverse (Quaternion q)
		{
			float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
			return n == 0f ? q : new Quaternion (-q.x / n, -q.y / n, -q.z / n, q.w / n);
		}

		public static float Dot (Quaternion a, Quaternion b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }

		public static float Angle (Quaternion a, Quaternion b)
		{
			return (float)Math.Acos (Math.Min (Math.Abs (Dot (a, b)), 1f)) * 2f * Mathf.Rad2Deg;
		}

		public static Quaternion Lerp (Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01 (t);
			float sign = Dot (a, b) < 0f ? -1f : 1f;
			Quaternion q = new Quaternion (a.x + (sign * b.x - a.x) * t, a.y + (sign * b.y - a.y) * t, a.z + (sign * b.z - a.z) * t, a.w + (sign * b.w - a.w) * t);
			float n = (float)Math.Sqrt (Dot (q, q));
			return new Quaternion (q.x / n, q.y / n, q.z / n, q.w / n);
		}

		public static Quaternion operator * (Quaternion a, Quaternion b)
		{
			return new Quaternion (
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3 (q.x, q.y, q.z);
			Vector3 t = Vector3.Cross (u, v) * 2f;
			return v + t * q.w + Vector3.Cross (u, t);
		}

		public static bool operator == (Quaternion a, Quaternion b) { return Dot (a, b) > 0.999999f; }
		public static bool operator != (Quaternion a, Quaternion b) { return !(a == b); }

		public override bool Equals (object other) { return other is Quaternion && this == (Quaternion)other; }
		public override int GetHashCode () { return x.GetHashCode () ^ y.GetHashCode () << 2 ^ z.GetHashCode () >> 2 ^ w.GetHashCode () >> 1; }
		public override string ToString () { return string.Format (CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w); }
	}
}
