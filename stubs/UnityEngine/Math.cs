// A plain stand-in for the Unity engine's math types, not the engine: only the members that the game's
// scripts call.
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero {
			get { return new Vector2(0, 0); }
		}

		public float magnitude {
			get { return (float)Math.Sqrt(x * x + y * y); }
		}

		// A vector too short to have a direction becomes zero.
		public void Normalize() {
			float length = magnitude;
			this = length > 1e-5f ? new Vector2(x / length, y / length) : zero;
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude {
			get { return (float)Math.Sqrt(x * x + y * y + z * z); }
		}

		public Vector3 normalized {
			get {
				Vector3 unit = this;
				unit.Normalize();
				return unit;
			}
		}

		public void Normalize() {
			float length = magnitude;
			this = length > 1e-5f ? this * (1 / length) : new Vector3();
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public override string ToString() {
			return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color red {
			get { return new Color(1, 0, 0, 1); }
		}

		public static Color blue {
			get { return new Color(0, 0, 1, 1); }
		}
	}

	public static class Mathf {
		public static float Abs(float f) {
			return Math.Abs(f);
		}

		public static float Min(float a, float b) {
			return Math.Min(a, b);
		}
	}

	public static class Random {
		static System.Random random = new System.Random();

		// An int from min up to, not including, max.
		public static int Range(int min, int max) {
			return random.Next(min, max);
		}

		public static Vector3 insideUnitSphere {
			get {
				Vector3 point;
				do {
					point = new Vector3(Next(), Next(), Next());
				} while (point.magnitude > 1);
				return point;
			}
		}

		static float Next() {
			return (float)random.NextDouble() * 2 - 1;
		}
	}
}
