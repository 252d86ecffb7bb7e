// Stand-in for Unity's engine: values, random numbers and the log.
using System;
using System.Globalization;

namespace UnityEngine;

public struct Vector3 {
	public float x, y, z;

	public Vector3(float x, float y, float z) {
		this.x = x;
		this.y = y;
		this.z = z;
	}

	public static Vector3 up { get { return new Vector3(0, 1, 0); } }

	/// <summary>
	/// An index other than 0 or 1 gives z here, unlike Unity, which throws for indexes outside 0 to
	/// 2.
	/// </summary>
	public float this[int i] { get { return (i == 0) ? x : (i == 1) ? y : z; } }

	public static Vector3 operator +(Vector3 a, Vector3 b) {
		return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	}

	public static Vector3 operator -(Vector3 a, Vector3 b) {
		return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	}

	public override string ToString() {
		return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
	}
}

public struct Quaternion {
	public float x, y, z, w;

	public Quaternion(float x, float y, float z, float w) {
		this.x = x;
		this.y = y;
		this.z = z;
		this.w = w;
	}

	public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
}

public struct Color {
	public float r, g, b, a;

	public Color(float r, float g, float b, float a = 1) {
		this.r = r;
		this.g = g;
		this.b = b;
		this.a = a;
	}

	public static Color black { get { return new Color(0, 0, 0); } }
	public static Color white { get { return new Color(1, 1, 1); } }
	public static Color red { get { return new Color(1, 0, 0); } }
	public static Color green { get { return new Color(0, 1, 0); } }
	public static Color yellow { get { return new Color(1, 0.92f, 0.016f); } }
}

public struct Rect {
	public float x, y, width, height;

	public Rect(float x, float y, float width, float height) {
		this.x = x;
		this.y = y;
		this.width = width;
		this.height = height;
	}
}

public struct Bounds {
	public Vector3 size;
}

public struct Ray {
	public Vector3 origin, direction;

	public Ray(Vector3 origin, Vector3 direction) {
		this.origin = origin;
		this.direction = direction;
	}
}

public static class Mathf {
	public static int Min(int a, int b) {
		return Math.Min(a, b);
	}
}

public static class Random {
	static System.Random random = new System.Random();

	public static int Range(int min, int max) {
		return random.Next(min, max);
	}

	public static float Range(float min, float max) {
		// Never returns max, unlike Unity's float Range, which includes it.
		return min + (float)random.NextDouble() * (max - min);
	}

	public static float RandomRange(float min, float max) {
		return Range(min, max);
	}

	public static Quaternion rotation {
		get {
			float x = Range(-1f, 1f), y = Range(-1f, 1f), z = Range(-1f, 1f), w = Range(-1f, 1f);
			float n = MathF.Sqrt(x * x + y * y + z * z + w * w);
			return new Quaternion(x / n, y / n, z / n, w / n);
		}
	}
}

public static class Debug {
	public static void Log(object message) {
		Console.Error.WriteLine(message);
	}
}
