// Stand-in for the Unity engine (UnityEngine.dll): vectors, quaternions, colours, rects, Mathf, Random, LayerMask.
using System;

namespace UnityEngine {

/// <summary>
/// Imitates Unity's value types and math helpers with plain float and double arithmetic. Quaternion
/// builders go through D, which normalises in double and gives identity near zero length. Camera
/// and BoxCollider turn vectors with q * v. Color and Vector2 compare with a small squared
/// tolerance, and every ToString uses the invariant culture. Random wraps one System.Random, and
/// the seed setter replaces it.
/// </summary>
public struct Vector2 {
	public float x, y;
	public Vector2(float x, float y) { this.x = x; this.y = y; }
	public static Vector2 zero { get { return new Vector2(0, 0); } }
	public float sqrMagnitude { get { return x * x + y * y; } }
	public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
	public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
	public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
	public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
	internal static bool Same(Vector2 a, Vector2 b) { return (a - b).sqrMagnitude < 9.99999944E-11f; }
	public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	public override string ToString() { return string.Format(Mathf.Inv, "({0:F1}, {1:F1})", x, y); }
}

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public Vector3(float x, float y) { this.x = x; this.y = y; z = 0; }
	public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
	public static Vector3 one { get { return new Vector3(1, 1, 1); } }
	public static Vector3 up { get { return new Vector3(0, 1, 0); } }
	public static Vector3 down { get { return new Vector3(0, -1, 0); } }
	public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
	public static Vector3 back { get { return new Vector3(0, 0, -1); } }
	public static Vector3 right { get { return new Vector3(1, 0, 0); } }
	public float sqrMagnitude { get { return x * x + y * y + z * z; } }
	public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
	public Vector3 normalized { get { float m = magnitude; return m > 1E-05f ? this * (1 / m) : zero; } }
	public void Normalize() { this = normalized; }
	public static float Magnitude(Vector3 v) { return v.magnitude; }
	public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
	public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { t = Mathf.Clamp01(t); return a + (b - a) * t; }
	internal static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
	internal static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
	internal static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
	internal float this[int i] { get { return i == 0 ? x : i == 1 ? y : z; } }
	// Unity's critically damped spring (Game Programming Gems 4, 1.10), per axis.
	public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime, float maxSpeed, float deltaTime) {
		smoothTime = Math.Max(0.0001f, smoothTime);
		float omega = 2f / smoothTime, x = omega * deltaTime, exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
		Vector3 change = current - target, originalTo = target;
		float maxChange = maxSpeed * smoothTime;
		if (change.sqrMagnitude > maxChange * maxChange) change = change.normalized * maxChange;
		target = current - change;
		Vector3 temp = (currentVelocity + omega * change) * deltaTime;
		currentVelocity = (currentVelocity - omega * temp) * exp;
		Vector3 output = target + (change + temp) * exp;
		if (Dot(originalTo - current, output - originalTo) > 0) { output = originalTo; currentVelocity = (output - originalTo) * (1 / deltaTime); }
		return output;
	}
	public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
	public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	public static Vector3 operator *(float d, Vector3 a) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	public override string ToString() { return string.Format(Mathf.Inv, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
}

// Unity's quaternion: q * v rotates v; Euler(x, y, z) turns about Z, then X, then Y (left-handed axes, same algebra).
public struct Quaternion {
	public float x, y, z, w;
	public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
	static Quaternion D(double x, double y, double z, double w) {
		double n = Math.Sqrt(x * x + y * y + z * z + w * w);
		return n < 1e-12 ? identity : new Quaternion((float)(x / n), (float)(y / n), (float)(z / n), (float)(w / n));
	}
	public static Quaternion AngleAxis(float angle, Vector3 axis) {
		double m = axis.magnitude, h = angle * Math.PI / 360;
		if (m < 1e-9) return identity;
		double s = Math.Sin(h) / m;
		return D(axis.x * s, axis.y * s, axis.z * s, Math.Cos(h));
	}
	public static Quaternion Euler(float x, float y, float z) {
		double hx = x * Math.PI / 360, hy = y * Math.PI / 360, hz = z * Math.PI / 360;
		double sx = Math.Sin(hx), cx = Math.Cos(hx), sy = Math.Sin(hy), cy = Math.Cos(hy), sz = Math.Sin(hz), cz = Math.Cos(hz);
		// qy * qx * qz
		return D(cy * sx * cz + sy * cx * sz, sy * cx * cz - cy * sx * sz, cy * cx * sz - sy * sx * cz, cy * cx * cz + sy * sx * sz);
	}
	public static Quaternion Euler(Vector3 e) { return Euler(e.x, e.y, e.z); }
	public Vector3 eulerAngles {
		get {
			double X = x, Y = y, Z = z, W = w, n = X * X + Y * Y + Z * Z + W * W;
			if (n < 1e-12) return Vector3.zero;
			double s = 2 / n;
			double m12 = s * (Y * Z - W * X), m02 = s * (X * Z + W * Y), m22 = 1 - s * (X * X + Y * Y);
			double m10 = s * (X * Y + W * Z), m11 = 1 - s * (X * X + Z * Z), m00 = 1 - s * (Y * Y + Z * Z), m20 = s * (X * Z - W * Y);
			double ex, ey, ez;
			if (Math.Abs(m12) >= 1 - 1e-6) { ex = m12 < 0 ? 90 : -90; ey = Math.Atan2(-m20, m00) * 180 / Math.PI; ez = 0; }
			else { ex = Math.Asin(-m12) * 180 / Math.PI; ey = Math.Atan2(m02, m22) * 180 / Math.PI; ez = Math.Atan2(m10, m11) * 180 / Math.PI; }
			return new Vector3(Angle360(ex), Angle360(ey), Angle360(ez));
		}
		set { this = Euler(value); }
	}
	// [0, 360), rounded to 1e-4 degree so that float noise does not hide whole angles
	static float Angle360(double a) {
		a = Math.Round(a, 4) % 360;
		if (a < 0) a += 360;
		return a >= 360 ? 0 : (float)a;
	}
	internal static Quaternion Norm(Quaternion q) { return D(q.x, q.y, q.z, q.w); }
	internal static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }
	internal static Quaternion FromToRotation(Vector3 from, Vector3 to) {
		Vector3 f = from.normalized, t = to.normalized;
		double d = Vector3.Dot(f, t);
		if (d < -0.999999) {
			Vector3 axis = Vector3.Cross(Vector3.right, f);
			if (axis.sqrMagnitude < 1e-6f) axis = Vector3.Cross(Vector3.up, f);
			return AngleAxis(180, axis);
		}
		Vector3 c = Vector3.Cross(f, t);
		return D(c.x, c.y, c.z, 1 + d);
	}
	public void SetFromToRotation(Vector3 fromDirection, Vector3 toDirection) { this = FromToRotation(fromDirection, toDirection); }
	public static Quaternion LookRotation(Vector3 forward) { return LookRotation(forward, Vector3.up); }
	internal static Quaternion LookRotation(Vector3 forward, Vector3 up) {
		Vector3 f = forward.normalized;
		if (f.sqrMagnitude < 1e-10f) return identity;
		Vector3 r = Vector3.Cross(up, f);
		if (r.sqrMagnitude < 1e-10f) r = Vector3.Cross(Math.Abs(f.x) < 0.9f ? Vector3.right : Vector3.forward, f);
		r = r.normalized;
		Vector3 u = Vector3.Cross(f, r);
		// rotation matrix with columns r, u, f
		double m00 = r.x, m11 = u.y, m22 = f.z, tr = m00 + m11 + m22;
		if (tr > 0) { double s = Math.Sqrt(tr + 1) * 2; return D((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, 0.25 * s); }
		if (m00 > m11 && m00 > m22) { double s = Math.Sqrt(1 + m00 - m11 - m22) * 2; return D(0.25 * s, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s); }
		if (m11 > m22) { double s = Math.Sqrt(1 + m11 - m00 - m22) * 2; return D((u.x + r.y) / s, 0.25 * s, (f.y + u.z) / s, (f.x - r.z) / s); }
		{ double s = Math.Sqrt(1 + m22 - m00 - m11) * 2; return D((f.x + r.z) / s, (f.y + u.z) / s, 0.25 * s, (r.y - u.x) / s); }
	}
	public static Quaternion Lerp(Quaternion a, Quaternion b, float t) {
		t = Mathf.Clamp01(t);
		double sign = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0 ? -1 : 1;
		return D(a.x + (sign * b.x - a.x) * t, a.y + (sign * b.y - a.y) * t, a.z + (sign * b.z - a.z) * t, a.w + (sign * b.w - a.w) * t);
	}
	public static Quaternion operator *(Quaternion a, Quaternion b) {
		double ax = a.x, ay = a.y, az = a.z, aw = a.w;
		return new Quaternion((float)(aw * b.x + ax * b.w + ay * b.z - az * b.y), (float)(aw * b.y + ay * b.w + az * b.x - ax * b.z),
			(float)(aw * b.z + az * b.w + ax * b.y - ay * b.x), (float)(aw * b.w - ax * b.x - ay * b.y - az * b.z));
	}
	public static Vector3 operator *(Quaternion q, Vector3 v) {
		double x2 = q.x * 2.0, y2 = q.y * 2.0, z2 = q.z * 2.0, xx = q.x * x2, yy = q.y * y2, zz = q.z * z2, xy = q.x * y2, xz = q.x * z2, yz = q.y * z2;
		double wx = q.w * x2, wy = q.w * y2, wz = q.w * z2;
		return new Vector3((float)((1 - (yy + zz)) * v.x + (xy - wz) * v.y + (xz + wy) * v.z),
			(float)((xy + wz) * v.x + (1 - (xx + zz)) * v.y + (yz - wx) * v.z),
			(float)((xz - wy) * v.x + (yz + wx) * v.y + (1 - (xx + yy)) * v.z));
	}
	public override string ToString() { return string.Format(Mathf.Inv, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w); }
}

public struct Color {
	public float r, g, b, a;
	public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	public Color(float r, float g, float b) : this(r, g, b, 1) {}
	public static Color white { get { return new Color(1, 1, 1); } }
	public static Color red { get { return new Color(1, 0, 0); } }
	public static Color green { get { return new Color(0, 1, 0); } }
	public static Color blue { get { return new Color(0, 0, 1); } }
	public static Color yellow { get { return new Color(1, 0.92156863f, 0.015686275f); } }
	public static Color cyan { get { return new Color(0, 1, 1); } }
	public static Color magenta { get { return new Color(1, 0, 1); } }
	public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }
	public static Color Lerp(Color a, Color b, float t) {
		t = Mathf.Clamp01(t);
		return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
	}
	public static bool operator ==(Color x, Color y) {
		float dr = x.r - y.r, dg = x.g - y.g, db = x.b - y.b, da = x.a - y.a;
		return dr * dr + dg * dg + db * db + da * da < 9.99999944E-11f;
	}
	public static bool operator !=(Color x, Color y) { return !(x == y); }
	public override bool Equals(object o) { return o is Color && this == (Color)o; }
	public override int GetHashCode() { return r.GetHashCode() ^ (g.GetHashCode() << 2) ^ (b.GetHashCode() >> 2) ^ (a.GetHashCode() >> 1); }
	public override string ToString() { return string.Format(Mathf.Inv, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
}

public struct Rect {
	public float x, y, width, height;
	public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	public override string ToString() { return string.Format(Mathf.Inv, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height); }
}

// An axis-aligned box in world space (Collider.bounds).
public struct Bounds {
	public Vector3 center;
	internal Vector3 extents;
	internal Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
	public Vector3 size { get { return extents * 2; } }
	public Vector3 min { get { return center - extents; } }
	internal Vector3 max { get { return center + extents; } }
	internal bool Intersects(Bounds o) {
		Vector3 a = min, b = max, c = o.min, d = o.max;
		return a.x <= d.x && b.x >= c.x && a.y <= d.y && b.y >= c.y && a.z <= d.z && b.z >= c.z;
	}
	public override string ToString() { return "Center: " + center + ", Extents: " + extents; }
}

public struct LayerMask {
	int mask;
	public int value { get { return mask; } set { mask = value; } }
	public static implicit operator int(LayerMask m) { return m.mask; }
	public static implicit operator LayerMask(int i) { LayerMask m; m.mask = i; return m; }
}

public static class Mathf {
	internal static readonly IFormatProvider Inv = System.Globalization.CultureInfo.InvariantCulture;
	public const float PI = (float)Math.PI;
	public const float Infinity = float.PositiveInfinity;
	public static float Abs(float f) { return Math.Abs(f); }
	public static float Acos(float f) { return (float)Math.Acos(f); }
	public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
	public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
	public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
	public static int RoundToInt(float f) { return (int)Math.Round(f); }
	public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
	internal static float Clamp01(float v) { return v < 0 ? 0 : v > 1 ? 1 : v; }
	public static int Max(int a, int b) { return a > b ? a : b; }
}

public static class Random {
	static System.Random rng = new System.Random();
	static int seedValue;
	// Unity 4 API; the host sets it for repeatable runs.
	public static int seed { get { return seedValue; } set { seedValue = value; rng = new System.Random(value); } }
	/// <summary>
	/// NextDouble stays below 1, so in this stub value never reaches 1, unlike Unity, whose
	/// Random.value can return 1.0.
	/// </summary>
	public static float value { get { return (float)rng.NextDouble(); } }
	// float range: max inclusive; int range: max exclusive (max returned when min >= max)
	public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
	public static int Range(int min, int max) { return min >= max ? min : rng.Next(min, max); }
}

}
