// Stand-in for the Unity engine's math types (UnityEngine.dll): only the members that src/ and the
// engine stand-in use. Quaternion just holds Euler angles.
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public float this[int i] { get { return i == 0 ? x : i == 1 ? y : z; } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Quaternion {
		public Vector3 eulerAngles;
		public static Quaternion identity { get { return new Quaternion(); } }
		public static Quaternion Euler(float x, float y, float z) { return Euler(new Vector3(x, y, z)); }
		public static Quaternion Euler(Vector3 e) {
			return new Quaternion { eulerAngles = new Vector3(Wrap(e.x), Wrap(e.y), Wrap(e.z)) };
		}
		static float Wrap(float a) { return (a % 360 + 360) % 360; }
		// Each angle turns the shorter way round.
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) {
			Vector3 d = b.eulerAngles - a.eulerAngles;
			return Euler(a.eulerAngles + new Vector3(Wrap(d.x + 180) - 180, Wrap(d.y + 180) - 180, Wrap(d.z + 180) - 180) * t);
		}
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
	}

	public static class Mathf {
		public const float Infinity = float.PositiveInfinity;
		public static float Min(float a, float b) { return Math.Min(a, b); }
		public static float Max(float a, float b) { return Math.Max(a, b); }
		public static float Abs(float f) { return Math.Abs(f); }
	}

	public static class Random {
		static System.Random source = new System.Random();
		public static float value { get { return (float)source.NextDouble(); } }
		public static int Range(int min, int max) { return source.Next(min, max); }
	}
}
