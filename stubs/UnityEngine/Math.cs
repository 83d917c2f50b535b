// Stand-in for the Unity engine, not the engine: vectors, rotations, colours and the maths the scripts call.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			return a + (b - a) * Math.Clamp(t, 0f, 1f);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public override string ToString() { return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		//z軸、x軸、y軸の順に回す
		public static Quaternion Euler(Vector3 euler)
		{
			return axis(new Vector3(0f, 1f, 0f), euler.y) * axis(Vector3.right, euler.x) * axis(new Vector3(0f, 0f, 1f), euler.z);
		}

		private static Quaternion axis(Vector3 a, float degrees)
		{
			float s = (float)Math.Sin(degrees * Mathf.Deg2Rad / 2f);
			return new Quaternion(a.x * s, a.y * s, a.z * s, (float)Math.Cos(degrees * Mathf.Deg2Rad / 2f));
		}

		public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0f) * Inverse(q);
			return new Vector3(r.x, r.y, r.z);
		}

		//0〜360度、Eulerと同じ順
		public Vector3 eulerAngles
		{
			get
			{
				Vector3 forward = this * new Vector3(0f, 0f, 1f), right = this * Vector3.right, up = this * new Vector3(0f, 1f, 0f);
				return new Vector3(degrees(Math.Asin(Math.Clamp(-forward.y, -1f, 1f))), degrees(Math.Atan2(forward.x, forward.z)), degrees(Math.Atan2(right.y, up.y)));
			}
		}

		private static float degrees(double radians)
		{
			float d = (float)radians * Mathf.Rad2Deg % 360f;
			return d < 0f ? d + 360f : d;
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
		public override string ToString() { return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
	}

	public struct Color32
	{
		public byte r, g, b, a;

		public Color32(byte r, byte g, byte b, byte a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = (float)Math.PI / 180f;
		public const float Rad2Deg = 180f / (float)Math.PI;
		public static float Abs(float f) { return Math.Abs(f); }
	}

	//決まった種から引くので毎回同じ並び
	public static class Random
	{
		/// <summary>
		/// Seeded with 0, so every run draws the same sequence; Unity seeds its Random differently
		/// at startup.
		/// </summary>
		private static readonly System.Random _random = new System.Random(0);
		public static float Range(float min, float max) { return min + (float)_random.NextDouble() * (max - min); }
	}
}
