// A stand-in for the Unity engine's vector and rotation math; rotations are handed on to System.Numerics.
using System;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public float magnitude { get { return MathF.Sqrt(x * x + y * y); } }

		public void Normalize()
		{
			// This stub divides even a zero vector by its magnitude and gives NaN, unlike Unity,
			// which sets a vector too small to normalize to zero.
			float m = magnitude;
			x /= m;
			y /= m;
		}

		public static Vector2 operator -(Vector2 a, Vector2 b)
		{
			return new Vector2(a.x - b.x, a.y - b.y);
		}

		public static implicit operator Vector2(Vector3 v)
		{
			return new Vector2(v.x, v.y);
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public float magnitude { get { return MathF.Sqrt(sqrMagnitude); } }
		public float sqrMagnitude { get { return Dot(this, this); } }

		public static float Dot(Vector3 a, Vector3 b)
		{
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		public static Vector3 Cross(Vector3 a, Vector3 b)
		{
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		// Turns a towards b by t of the angle between them, and blends their lengths.
		public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
		{
			// This stub does not clamp t, unlike Unity's Vector3.Slerp, which clamps t to 0
			// through 1.
			float ma = a.magnitude, mb = b.magnitude;
			Vector3 ua = a / ma, ub = b / mb;
			float cos = Math.Clamp(Dot(ua, ub), -1f, 1f);
			Vector3 side = ub - ua * cos;
			if (ma < 1e-5f || mb < 1e-5f || side.magnitude < 1e-5f)
				return a + (b - a) * t;
			float angle = MathF.Acos(cos) * t;
			return (ua * MathF.Cos(angle) + side / side.magnitude * MathF.Sin(angle)) * (ma + (mb - ma) * t);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator -(Vector3 a)
		{
			return new Vector3(-a.x, -a.y, -a.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 operator *(float d, Vector3 a)
		{
			return a * d;
		}

		public static Vector3 operator /(Vector3 a, float d)
		{
			return new Vector3(a.x / d, a.y / d, a.z / d);
		}
	}

	// Angles in degrees, and rotations composed as in Unity: a * b turns by b first.
	public struct Quaternion
	{
		N.Quaternion q;
		const float Rad = MathF.PI / 180f;

		Quaternion(N.Quaternion q)
		{
			this.q = q;
		}

		internal static Quaternion identity { get { return new Quaternion(N.Quaternion.Identity); } }

		// Turns about z, then x, then y.
		public static Quaternion Euler(float x, float y, float z)
		{
			return new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * Rad, x * Rad, z * Rad));
		}

		internal static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			return new Quaternion(N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(To(axis)), angle * Rad));
		}

		internal static Quaternion Inverse(Quaternion r)
		{
			return new Quaternion(N.Quaternion.Inverse(r.q));
		}

		// Faces forward, with the world's up above.
		internal static Quaternion LookRotation(Vector3 forward)
		{
			N.Vector3 f = N.Vector3.Normalize(To(forward));
			N.Vector3 r = N.Vector3.Normalize(N.Vector3.Cross(N.Vector3.UnitY, f));
			N.Vector3 u = N.Vector3.Cross(f, r);
			return new Quaternion(N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1)));
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			return new Quaternion(N.Quaternion.Slerp(a.q, b.q, Math.Clamp(t, 0f, 1f)));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(a.q * b.q);
		}

		public static Vector3 operator *(Quaternion r, Vector3 v)
		{
			N.Vector3 w = N.Vector3.Transform(To(v), r.q);
			return new Vector3(w.X, w.Y, w.Z);
		}

		static N.Vector3 To(Vector3 v)
		{
			return new N.Vector3(v.x, v.y, v.z);
		}
	}

	public static class Mathf
	{
		public const float PI = MathF.PI;

		public static float Abs(float f)
		{
			return Math.Abs(f);
		}

		public static float Min(float a, float b)
		{
			return Math.Min(a, b);
		}

		public static float Pow(float f, float p)
		{
			return MathF.Pow(f, p);
		}

		public static float Asin(float f)
		{
			return MathF.Asin(f);
		}
	}
}
