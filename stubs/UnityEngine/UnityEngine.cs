// Stand-in for Unity's engine module, used only outside Unity: just the members that
// src/AIAssembly.cs, the example and the tests call. Inside a Unity project the engine's own
// module takes its place and this folder is left out.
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

		public float magnitude
		{
			get { return Mathf.Sqrt(x * x + y * y + z * z); }
		}

		/// <summary>
		/// A vector of near-zero length gives the zero vector, not NaN.
		/// </summary>
		public Vector3 normalized
		{
			get
			{
				float m = magnitude;
				return m > 1e-5f ? 1 / m * this : new Vector3(0, 0, 0);
			}
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(float d, Vector3 a)
		{
			return new Vector3(d * a.x, d * a.y, d * a.z);
		}
	}

	public static class Mathf
	{
		public const float PI = (float)System.Math.PI;

		public static float Sqrt(float f) { return (float)System.Math.Sqrt(f); }
		public static float Abs(float f) { return System.Math.Abs(f); }
		public static float Pow(float f, float p) { return (float)System.Math.Pow(f, p); }
		public static float Sin(float f) { return (float)System.Math.Sin(f); }
		public static float Cos(float f) { return (float)System.Math.Cos(f); }
		public static float Tan(float f) { return (float)System.Math.Tan(f); }
		public static float Atan(float f) { return (float)System.Math.Atan(f); }
		public static float Atan2(float y, float x) { return (float)System.Math.Atan2(y, x); }
	}

	public static class Time
	{
		/// <summary>Unity's default fixed step, in seconds.</summary>
		public static float fixedDeltaTime = 0.02f;
	}

	public static class Random
	{
		private static readonly System.Random random = new System.Random();

		/// <summary>A whole number from min to max, max excluded.</summary>
		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}

		/// <summary>A number from min to max, both ends included.</summary>
		public static float Range(float min, float max)
		{
			return min + (max - min) * (float)(random.Next(int.MaxValue) / (double)(int.MaxValue - 1));
		}
	}
}
