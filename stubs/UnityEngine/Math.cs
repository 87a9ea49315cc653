// Stand-in for the Unity engine, which can't be had here: vectors, rotations and random numbers.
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

		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

		public float this[int i] {
			get => i == 0 ? x : i == 1 ? y : z;
			set {
				if (i == 0) x = value; else if (i == 1) y = value; else z = value;
			}
		}

		public void Normalize() => this = this / magnitude;

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
		public static Vector3 operator *(float f, Vector3 a) => a * f;
		public static Vector3 operator /(Vector3 a, float f) => new Vector3(a.x / f, a.y / f, a.z / f);
		public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
	}

	/// <summary>
	/// Holds its Euler angles; turns a vector about z, then x, then y, as Unity does.
	/// </summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion identity => new Quaternion();
		public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };

		public static Vector3 operator *(Quaternion q, Vector3 v) => Turn(Turn(Turn(v, q.eulerAngles.z, 0, 1), q.eulerAngles.x, 1, 2), q.eulerAngles.y, 2, 0);

		static Vector3 Turn(Vector3 v, float degrees, int from, int to)
		{
			double angle = degrees * Math.PI / 180;
			float c = (float)Math.Cos(angle), s = (float)Math.Sin(angle), a = v[from], b = v[to];
			v[from] = a * c - b * s;
			v[to] = a * s + b * c;
			return v;
		}
	}

	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity;
		public static float Sin(float f) => (float)Math.Sin(f);
		public static float Abs(float f) => Math.Abs(f);
		public static float Min(float a, float b) => Math.Min(a, b);
		public static float Max(float a, float b) => Math.Max(a, b);
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		/// <summary>
		/// The upper bound is excluded.
		/// </summary>
		public static int Range(int min, int max) => random.Next(min, max);
	}
}
