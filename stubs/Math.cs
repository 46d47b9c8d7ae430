// Stand-in for the Unity engine: vectors, rotations and the small value types that src/ uses.
// Unity's conventions: y is up, z is forward, Euler angles in degrees, applied z, then x, then y.
using System;
using Numerics = System.Numerics;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		/// <summary>
		/// Internal here, while Unity's Vector3.magnitude is public to scripts.
		/// </summary>
		internal float magnitude { get { return (float)Math.Sqrt(Dot(this, this)); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this * (1 / m) : new Vector3(0, 0, 0); } }

		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Reflect(Vector3 inDirection, Vector3 inNormal) { return inDirection - inNormal * (2 * Dot(inDirection, inNormal)); }
	}

	public struct Quaternion
	{
		Numerics.Quaternion q;

		Quaternion(Numerics.Quaternion q) { this.q = q; }

		/// <summary>
		/// identity and Euler are internal here, while Unity makes both public.
		/// </summary>
		internal static readonly Quaternion identity = new Quaternion(Numerics.Quaternion.Identity);
		const float Radians = (float)(Math.PI / 180);

		internal static Quaternion Euler(Vector3 e)
		{
			return new Quaternion(Numerics.Quaternion.CreateFromYawPitchRoll(e.y * Radians, e.x * Radians, e.z * Radians));
		}

		/// <summary>Faces along forward, with no roll: yaw from x and z, pitch from the height.</summary>
		public static Quaternion LookRotation(Vector3 forward)
		{
			double flat = Math.Sqrt(forward.x * forward.x + forward.z * forward.z);
			return Euler(new Vector3((float)-Math.Atan2(forward.y, flat) / Radians, (float)Math.Atan2(forward.x, forward.z) / Radians, 0));
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			return new Quaternion(Numerics.Quaternion.Slerp(a.q, b.q, Mathf.Clamp01(t)));
		}

		internal Quaternion Times(Quaternion other) { return new Quaternion(q * other.q); }
		internal Quaternion inverse { get { return new Quaternion(Numerics.Quaternion.Conjugate(q)); } }

		internal Vector3 Rotate(Vector3 v)
		{
			var r = Numerics.Vector3.Transform(new Numerics.Vector3(v.x, v.y, v.z), q);
			return new Vector3(r.X, r.Y, r.Z);
		}

		internal Vector3 eulerAngles
		{
			get
			{
				Vector3 f = Rotate(Vector3.forward), r = Rotate(Vector3.right), u = Rotate(Vector3.up);
				return new Vector3(Degrees(Math.Asin(Math.Clamp(-f.y, -1, 1))), Degrees(Math.Atan2(f.x, f.z)), Degrees(Math.Atan2(r.y, u.y)));
			}
		}

		static float Degrees(double radians) { return (float)((radians / Radians % 360 + 360) % 360); }
	}

	public static class Mathf
	{
		public static float Clamp01(float value) { return Math.Clamp(value, 0, 1); }
	}

	public static class Random
	{
		/// <summary>A whole number from min up to, not including, max.</summary>
		public static int Range(int min, int max) { return max > min ? System.Random.Shared.Next(min, max) : min; }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color red { get { return new Color(1, 0, 0, 1); } }
		public static Color green { get { return new Color(0, 1, 0, 1); } }
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}
}
