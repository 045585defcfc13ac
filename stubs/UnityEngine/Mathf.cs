// Stand-in for the Unity engine: Mathf, colours, rectangles, bounds, rays and the seedable Random.
using System;
using System.Globalization;

namespace UnityEngine
{
	public static class Mathf
	{
		public const float PI = 3.14159274f;
		public const float Infinity = float.PositiveInfinity;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;

		public static float Abs (float f) { return Math.Abs (f); }
		public static float Min (float a, float b) { return a < b ? a : b; }
		public static int Min (int a, int b) { return a < b ? a : b; }
		public static int Max (int a, int b) { return a > b ? a : b; }
		public static float Sign (float f) { return f >= 0f ? 1f : -1f; }
		public static float Pow (float f, float p) { return (float)Math.Pow (f, p); }
		public static float Sin (float f) { return (float)Math.Sin (f); }
		public static float Cos (float f) { return (float)Math.Cos (f); }
		public static float Tan (float f) { return (float)Math.Tan (f); }
		public static float Atan2 (float y, float x) { return (float)Math.Atan2 (y, x); }
		public static float Floor (float f) { return (float)Math.Floor (f); }
		public static float Round (float f) { return (float)Math.Round (f, MidpointRounding.ToEven); }
		public static int RoundToInt (float f) { return (int)Math.Round (f, MidpointRounding.ToEven); }

		public static float Clamp (float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		public static int Clamp (int value, int min, int max) { return value < min ? min : value > max ? max : value; }
		public static float Clamp01 (float value) { return Clamp (value, 0f, 1f); }

		public static float Lerp (float from, float to, float t) { return from + (to - from) * Clamp01 (t); }
		/// <summary>
		/// Unlike Unity, which clamps this result to the range 0 to length, nothing clamps it here,
		/// so float rounding can leave it just outside that range.
		/// </summary>
		public static float Repeat (float t, float length) { return t - Floor (t / length) * length; }

		public static float DeltaAngle (float current, float target)
		{
			float d = Repeat (target - current, 360f);
			return d > 180f ? d - 360f : d;
		}

		public static float LerpAngle (float a, float b, float t) { return a + DeltaAngle (a, b) * Clamp01 (t); }

		public static float MoveTowards (float current, float target, float maxDelta)
		{
			return Abs (target - current) <= maxDelta ? target : current + Sign (target - current) * maxDelta;
		}

		public static float MoveTowardsAngle (float current, float target, float maxDelta)
		{
			return MoveTowards (current, current + DeltaAngle (current, target), maxDelta);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color (float r, float g, float b) : this (r, g, b, 1f) { }

		public static Color red { get { return new Color (1f, 0f, 0f); } }
		public static Color green { get { return new Color (0f, 1f, 0f); } }
		public static Color blue { get { return new Color (0f, 0f, 1f); } }
		public static Color white { get { return new Color (1f, 1f, 1f); } }
		public static Color yellow { get { return new Color (1f, 0.921568632f, 0.0156862754f); } }
		public static Color gray { get { return new Color (0.5f, 0.5f, 0.5f); } }

		public static Color Lerp (Color a, Color b, float t)
		{
			t = Mathf.Clamp01 (t);
			return new Color (a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}

		/// <summary>
		/// Components are compared exactly here, whereas Unity counts two colours as equal when
		/// their difference is within a small epsilon.
		/// </summary>
		public static bool operator == (Color x, Color y) { return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a; }
		public static bool operator != (Color x, Color y) { return !(x == y); }
		public override bool Equals (object other) { return other is Color && this == (Color)other; }
		public override int GetHashCode () { return r.GetHashCode () ^ g.GetHashCode () << 2 ^ b.GetHashCode () >> 2 ^ a.GetHashCode () >> 1; }
		public override string ToString () { return string.Format (CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
	}

	public struct Rect
	{
		public float width, height;

		/// <summary>
		/// left and top are dropped here, while Unity's Rect keeps them as its x and y.
		/// </summary>
		public Rect (float left, float top, float width, float height) { this.width = width; this.height = height; }
	}

	public struct Bounds
	{
		Vector3 c, e;

		public Bounds (Vector3 center, Vector3 size) { c = center; e = size * 0.5f; }

		public Vector3 size { get { return e * 2f; } }
		public Vector3 min { get { return c - e; } }
		public Vector3 max { get { return c + e; } }

		public bool Intersects (Bounds o)
		{
			return min.x <= o.max.x && max.x >= o.min.x && min.y <= o.max.y && max.y >= o.min.y && min.z <= o.max.z && max.z >= o.min.z;
		}

		public void Encapsulate (Vector3 p)
		{
			Vector3 lo = Vector3.Min (min, p), hi = Vector3.Max (max, p);
			c = (lo + hi) * 0.5f;
			e = (hi - lo) * 0.5f;
		}

		public void Expand (float amount) { e += Vector3.one * (amount * 0.5f); }

		public float SqrDistance (Vector3 p) { return (Vector3.Max (min, Vector3.Min (max, p)) - p).sqrMagnitude; }

		public bool IntersectRay (Ray ray, out float distance)
		{
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			distance = 0f;
			for (int i = 0; i < 3; i++) {
				float o = ray.origin [i], d = ray.direction [i], lo = min [i], hi = max [i];
				if (Math.Abs (d) < 1E-12f) {
					if (o < lo || o > hi)
						return false;
					continue;
				}
				float t1 = (lo - o) / d, t2 = (hi - o) / d;
				near = Math.Max (near, Math.Min (t1, t2));
				far = Math.Min (far, Math.Max (t1, t2));
			}
			if (far < near || far < 0f)
				return false;
			distance = Math.Max (near, 0f);
			return true;
		}
	}

	public struct Ray
	{
		Vector3 o, d;

		public Ray (Vector3 origin, Vector3 direction) { o = origin; d = direction.normalized; }

		public Vector3 origin { get { return o; } }
		public Vector3 direction { get { return d; } }

		public Vector3 GetPoint (float distance) { return o + d * distance; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
	}

	public static class Random
	{
		/// <summary>
		/// Starts from seed 0, so every run gives the same sequence unless seed is set; Unity seeds
		/// its generator differently on each start.
		/// </summary>
		static System.Random rng = new System.Random (0);

		public static int seed { set { rng = new System.Random (value); } }

		/// <summary>
		/// NextDouble never returns 1, while Unity's Random.value can return 1.0.
		/// </summary>
		public static float value { get { return (float)rng.NextDouble (); } }

		public static float Range (float min, float max) { return min + (max - min) * (float)rng.NextDouble (); }

		public static int Range (int min, int max) { return max <= min ? min : rng.Next (min, max); }
	}
}
