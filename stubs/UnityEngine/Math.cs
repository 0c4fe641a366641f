// Stand-in for the Unity engine: its math types (vectors, rotations, colours, rectangles, Mathf, Random).
using System;
using System.Linq;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static Vector2 zero => new Vector2(0, 0);
		public static Vector2 one => new Vector2(1, 1);

		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		public static bool operator ==(Vector2 a, Vector2 b) => new Vector3(a.x, a.y, 0) == new Vector3(b.x, b.y, 0);
		public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public override bool Equals(object other) => other is Vector2 v && this == v;
		public override int GetHashCode() => (x, y).GetHashCode();
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 down => new Vector3(0, -1, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 back => new Vector3(0, 0, -1);

		/// <summary>
		/// Any index other than 0 or 1 gives z in this stub, unlike Unity, which throws an
		/// IndexOutOfRangeException for an index outside 0 to 2.
		/// </summary>
		public float this[int i] => i == 0 ? x : i == 1 ? y : z;
		public float sqrMagnitude => x * x + y * y + z * z;
		public float magnitude => (float)Math.Sqrt(sqrMagnitude);
		public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

		public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator *(float d, Vector3 a) => a * d;
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		// As in Unity, vectors closer than 1e-5 are equal.
		public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 1e-10f;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
		public override bool Equals(object other) => other is Vector3 v && this == v;
		public override int GetHashCode() => (x, y, z).GetHashCode();
		public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			float half = angle * Mathf.Deg2Rad / 2;
			Vector3 v = axis * (float)Math.Sin(half);
			return new Quaternion(v.x, v.y, v.z, (float)Math.Cos(half));
		}

		// Unity's order: z first, then x, then y.
		public static Quaternion Euler(float x, float y, float z) => AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
		public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);
		public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

		public Vector3 eulerAngles
		{
			get
			{
				Vector3 right = this * Vector3.right, up = this * Vector3.up, forward = this * Vector3.forward;
				float ex, ey, ez = 0;
				if (Math.Abs(forward.y) < 0.99999f)
				{
					ex = (float)Math.Asin(-forward.y);
					ey = (float)Math.Atan2(forward.x, forward.z);
					ez = (float)Math.Atan2(right.y, up.y);
				}
				else
				{
					ex = forward.y < 0 ? Mathf.PI / 2 : -Mathf.PI / 2;
					ey = (float)Math.Atan2(-right.z, right.x);
				}
				return new Vector3(Degrees(ex), Degrees(ey), Degrees(ez));
			}
		}

		static float Degrees(float radians) => (radians * Mathf.Rad2Deg % 360 + 360) % 360;

		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
		{
			// A zero forward leaves z, x and y all zero, so the trace is 0 and the last branch
			// returns (0, 0, 0.5, 0), which is not a unit quaternion, unlike Unity, which logs a
			// message and returns the identity.
			Vector3 z = forward.normalized, x = Vector3.Cross(upwards, z).normalized, y = Vector3.Cross(z, x);
			float trace = x.x + y.y + z.z, s;
			if (trace > 0)
			{
				s = (float)Math.Sqrt(trace + 1) * 2;
				return new Quaternion((y.z - z.y) / s, (z.x - x.z) / s, (x.y - y.x) / s, s / 4);
			}
			if (x.x > y.y && x.x > z.z)
			{
				s = (float)Math.Sqrt(1 + x.x - y.y - z.z) * 2;
				return new Quaternion(s / 4, (y.x + x.y) / s, (z.x + x.z) / s, (y.z - z.y) / s);
			}
			if (y.y > z.z)
			{
				s = (float)Math.Sqrt(1 + y.y - x.x - z.z) * 2;
				return new Quaternion((y.x + x.y) / s, s / 4, (z.y + y.z) / s, (z.x - x.z) / s);
			}
			s = (float)Math.Sqrt(1 + z.z - x.x - y.y) * 2;
			return new Quaternion((z.x + x.z) / s, (z.y + y.z) / s, s / 4, (x.y - y.x) / s);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3(q.x, q.y, q.z), t = Vector3.Cross(u, v) * 2;
			return v + t * q.w + Vector3.Cross(u, t);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) : this(r, g, b, 1) { }

		public static Color white => new Color(1, 1, 1);
		public static Color black => new Color(0, 0, 0);

		public static bool operator ==(Color x, Color y) => new Vector3(x.r, x.g, x.b) == new Vector3(y.r, y.g, y.b) && Math.Abs(x.a - y.a) < 1e-5f;
		public static bool operator !=(Color x, Color y) => !(x == y);
		public override bool Equals(object other) => other is Color c && this == c;
		public override int GetHashCode() => (r, g, b, a).GetHashCode();
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180;
		public const float Rad2Deg = 180 / PI;

		public static float Clamp01(float value) => Math.Clamp(value, 0, 1);
		public static float Cos(float f) => (float)Math.Cos(f);
		public static float Max(float a, float b) => Math.Max(a, b);
		public static float Pow(float f, float p) => (float)Math.Pow(f, p);
		public static int RoundToInt(float f) => (int)Math.Round(f);

		// Two-dimensional gradient noise on a fixed permutation, in 0..1.
		static readonly int[] permutation = Permutation();

		static int[] Permutation()
		{
			var random = new System.Random(0);
			int[] p = Enumerable.Range(0, 256).OrderBy(i => random.Next()).ToArray();
			return p.Concat(p).ToArray();
		}

		public static float PerlinNoise(float x, float y)
		{
			int xi = (int)Math.Floor(x) & 255, yi = (int)Math.Floor(y) & 255;
			float xf = x - (float)Math.Floor(x), yf = y - (float)Math.Floor(y);
			float u = Fade(xf), v = Fade(yf);
			int[] p = permutation;
			float bottom = Lerp(Gradient(p[p[xi] + yi], xf, yf), Gradient(p[p[xi + 1] + yi], xf - 1, yf), u);
			float top = Lerp(Gradient(p[p[xi] + yi + 1], xf, yf - 1), Gradient(p[p[xi + 1] + yi + 1], xf - 1, yf - 1), u);
			// The result is clamped to 0..1 in this stub, while Unity's PerlinNoise can return
			// values slightly below 0 or above 1.
			return Clamp01((Lerp(bottom, top, v) + 1) / 2);
		}

		static float Fade(float t) => t * t * t * (t * (t * 6 - 15) + 10);
		static float Lerp(float a, float b, float t) => a + (b - a) * t;
		static float Gradient(int hash, float x, float y) => ((hash & 1) == 0 ? x : -x) + ((hash & 2) == 0 ? y : -y);
	}

	public static class Random
	{
		internal static System.Random random = new System.Random();

		/// <summary>
		/// NextDouble is below 1, so max is reached only through float rounding, unlike Unity's
		/// float Range, which includes max.
		/// </summary>
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
		public static int Range(int min, int max) => max > min ? random.Next(min, max) : min;
	}
}
