// Stand-in for the Unity engine (UnityEngine), which can't be had here: the math types the scripts call, handed on to System.Numerics.
using System;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public float magnitude => MathF.Sqrt(x * x + y * y);
		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		internal Vector3(N.Vector3 v) : this(v.X, v.Y, v.Z) { }
		internal N.Vector3 n => new N.Vector3(x, y, z);
		public float magnitude => n.Length();
		public static Vector3 zero => default;
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.n + b.n);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.n - b.n);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.n);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.n * d);
		/// <summary>
		/// Prints at most one decimal, for example (40, 0, 60), whereas Unity prints fixed decimals
		/// such as 40.0.
		/// </summary>
		public override string ToString() => $"({x:0.#}, {y:0.#}, {z:0.#})";

		public static Vector3 RotateTowards(Vector3 current, Vector3 target, float maxRadiansDelta, float maxMagnitudeDelta)
		{
			N.Vector3 from = N.Vector3.Normalize(current.n), to = N.Vector3.Normalize(target.n), axis = N.Vector3.Cross(from, to);
			var dir = MathF.Acos(Math.Clamp(N.Vector3.Dot(from, to), -1, 1)) <= maxRadiansDelta ? to
				: N.Vector3.Transform(from, N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis), maxRadiansDelta));
			float m = current.magnitude, t = target.magnitude;
			return new Vector3(dir * (t > m ? Math.Min(m + maxMagnitudeDelta, t) : Math.Max(m - maxMagnitudeDelta, t)));
		}
	}

	public struct Quaternion
	{
		const float Deg = MathF.PI / 180;
		internal N.Quaternion q;
		Quaternion(N.Quaternion q) { this.q = q; }
		public static Quaternion identity => new Quaternion(N.Quaternion.Identity);
		// Unity's order: about Z, then X, then Y, as yaw-pitch-roll.
		public static Quaternion Euler(float x, float y, float z) => new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * Deg, x * Deg, z * Deg));
		public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);
		public static Quaternion AngleAxis(float angle, Vector3 axis) => new Quaternion(N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis.n), angle * Deg));
		public static Quaternion LookRotation(Vector3 forward) => LookRotation(forward, Vector3.up);
		public static Quaternion LookRotation(Vector3 forward, Vector3 up)
		{
			var z = N.Vector3.Normalize(forward.n);
			var x = N.Vector3.Normalize(N.Vector3.Cross(up.n, z));
			var y = N.Vector3.Cross(z, x);
			return new Quaternion(N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1)));
		}
		public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection)
		{
			N.Vector3 a = N.Vector3.Normalize(fromDirection.n), b = N.Vector3.Normalize(toDirection.n);
			return new Quaternion(N.Quaternion.Normalize(new N.Quaternion(N.Vector3.Cross(a, b), 1 + N.Vector3.Dot(a, b))));
		}
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new Quaternion(N.Quaternion.Slerp(a.q, b.q, Math.Clamp(t, 0, 1)));
		public static Quaternion Inverse(Quaternion rotation) => new Quaternion(N.Quaternion.Inverse(rotation.q));
		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.q * b.q);
		public static Vector3 operator *(Quaternion rotation, Vector3 point) => new Vector3(N.Vector3.Transform(point.n, rotation.q));

		public Vector3 eulerAngles
		{
			get
			{
				var m = N.Matrix4x4.CreateFromQuaternion(q);
				bool gimbalLock = MathF.Abs(m.M32) > 0.9999f;
				return new Vector3(Degrees(MathF.Asin(Math.Clamp(-m.M32, -1, 1))),
					Degrees(gimbalLock ? MathF.Atan2(-m.M13, m.M11) : MathF.Atan2(m.M31, m.M33)),
					Degrees(gimbalLock ? 0 : MathF.Atan2(m.M12, m.M22)));
			}
		}
		static float Degrees(float radians) => ((radians / Deg) % 360 + 360) % 360;
	}

	public struct Matrix4x4
	{
		N.Matrix4x4 m;
		Matrix4x4(N.Matrix4x4 m) { this.m = m; }
		public static Matrix4x4 TRS(Vector3 position, Quaternion rotation, Vector3 scale)
			=> new Matrix4x4(N.Matrix4x4.CreateScale(scale.n) * N.Matrix4x4.CreateFromQuaternion(rotation.q) * N.Matrix4x4.CreateTranslation(position.n));
		public Matrix4x4 inverse { get { N.Matrix4x4.Invert(m, out var r); return new Matrix4x4(r); } }
		public Vector3 MultiplyVector(Vector3 vector) => new Vector3(N.Vector3.TransformNormal(vector.n, m));
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public Vector2 center => new Vector2(x + width / 2, y + height / 2);
		public bool Contains(Vector2 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
	}

	public static class Mathf
	{
		/// <summary>
		/// Math.Clamp throws when min is greater than max, whereas Unity's Mathf.Clamp never
		/// throws.
		/// </summary>
		public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
	}
}
