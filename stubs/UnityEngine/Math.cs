// Stand-in for the Unity engine (UnityEngine): vectors, quaternions, Mathf, Random, curves and small math types.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2 ( float x, float y ) { this.x = x; this.y = y; }

		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static Vector2 one { get { return new Vector2(1, 1); } }
		public static Vector2 up { get { return new Vector2(0, 1); } }
		public static Vector2 right { get { return new Vector2(1, 0); } }

		public float sqrMagnitude { get { return x * x + y * y; } }
		public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }
		public Vector2 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }

		public static float Dot ( Vector2 a, Vector2 b ) { return a.x * b.x + a.y * b.y; }

		public static float Angle ( Vector2 from, Vector2 to )
		{
			float d = (float)Math.Sqrt(from.sqrMagnitude * to.sqrMagnitude);
			return d < 1e-15f ? 0f : (float)Math.Acos(Mathf.Clamp(Dot(from, to) / d, -1f, 1f)) * Mathf.Rad2Deg;
		}

		public static float Distance ( Vector2 a, Vector2 b ) { return (a - b).magnitude; }

		public static Vector2 Lerp ( Vector2 a, Vector2 b, float t ) { t = Mathf.Clamp01(t); return a + (b - a) * t; }

		public static Vector2 operator + ( Vector2 a, Vector2 b ) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator - ( Vector2 a, Vector2 b ) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator - ( Vector2 a ) { return new Vector2(-a.x, -a.y); }
		public static Vector2 operator * ( Vector2 a, float d ) { return new Vector2(a.x * d, a.y * d); }
		public static Vector2 operator * ( float d, Vector2 a ) { return new Vector2(a.x * d, a.y * d); }
		public static Vector2 operator / ( Vector2 a, float d ) { return new Vector2(a.x / d, a.y / d); }
		public static bool operator == ( Vector2 a, Vector2 b ) { return (a - b).sqrMagnitude < 9.99999944E-11f; }
		public static bool operator != ( Vector2 a, Vector2 b ) { return !(a == b); }
		public static implicit operator Vector3 ( Vector2 v ) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2 ( Vector3 v ) { return new Vector2(v.x, v.y); }

		public override bool Equals ( object o ) { return o is Vector2 v && x == v.x && y == v.y; }
		public override int GetHashCode () { return HashCode.Combine(x, y); }
		public override string ToString () { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y); }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 ( float x, float y, float z ) { this.x = x; this.y = y; this.z = z; }

		public Vector3 ( float x, float y ) { this.x = x; this.y = y; z = 0; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 down { get { return new Vector3(0, -1, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }

		public static float Dot ( Vector3 a, Vector3 b ) { return a.x * b.x + a.y * b.y + a.z * b.z; }

		public static Vector3 Cross ( Vector3 a, Vector3 b )
		{
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public static Vector3 Scale ( Vector3 a, Vector3 b ) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

		public static float Distance ( Vector3 a, Vector3 b ) { return (a - b).magnitude; }

		public static Vector3 Lerp ( Vector3 a, Vector3 b, float t ) { t = Mathf.Clamp01(t); return a + (b - a) * t; }

		public static Vector3 operator + ( Vector3 a, Vector3 b ) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - ( Vector3 a, Vector3 b ) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator - ( Vector3 a ) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator * ( Vector3 a, float d ) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator * ( float d, Vector3 a ) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator / ( Vector3 a, float d ) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static bool operator == ( Vector3 a, Vector3 b ) { return (a - b).sqrMagnitude < 9.99999944E-11f; }
		public static bool operator != ( Vector3 a, Vector3 b ) { return !(a == b); }

		public override bool Equals ( object o ) { return o is Vector3 v && x == v.x && y == v.y && z == v.z; }
		public override int GetHashCode () { return HashCode.Combine(x, y, z); }
		public override string ToString () { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion ( float x, float y, float z, float w ) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		// Unity's order: z, then x, then y.
		public static Quaternion Euler ( Vector3 e ) { return Euler(e.x, e.y, e.z); }

		public static Quaternion Euler ( float x, float y, float z )
		{
			return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
		}

		public Vector3 eulerAngles
		{
			get
			{
				float m12 = 2 * (y * z - w * x);
				float ex, ey, ez;
				if ( Math.Abs(m12) < 0.99999f )
				{
					ex = (float)Math.Asin(-m12);
					ey = (float)Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
					ez = (float)Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
				}
				else
				{
					ex = m12 < 0 ? Mathf.PI / 2 : -Mathf.PI / 2;
					ey = (float)Math.Atan2(-2 * (x * z - w * y), 1 - 2 * (y * y + z * z));
					ez = 0;
				}
				return new Vector3(Deg(ex), Deg(ey), Deg(ez));
			}
			set { this = Euler(value); }
		}

		static float Deg ( float rad )
		{
			float d = rad * Mathf.Rad2Deg % 360f;
			return d < 0 ? d + 360f : d;
		}

		public static Quaternion AngleAxis ( float angle, Vector3 axis )
		{
			axis = axis.normalized;
			if ( axis.sqrMagnitude == 0 ) return identity;
			double h = angle * Mathf.Deg2Rad * 0.5;
			float s = (float)Math.Sin(h);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(h));
		}

		public static Quaternion FromToRotation ( Vector3 from, Vector3 to )
		{
			from = from.normalized;
			to = to.normalized;
			float d = Vector3.Dot(from, to);
			if ( d > 0.999999f ) return identity;
			if ( d < -0.999999f )
			{
				Vector3 axis = Vector3.Cross(Vector3.right, from);
				if ( axis.sqrMagnitude < 1e-6f ) axis = Vector3.Cross(Vector3.up, from);
				return AngleAxis(180f, axis);
			}
			Vector3 c = Vector3.Cross(from, to);
			float s = (float)Math.Sqrt((1 + d) * 2);
			return new Quaternion(c.x / s, c.y / s, c.z / s, s * 0.5f);
		}

		public static Quaternion LookRotation ( Vector3 forward, Vector3 up )
		{
			Vector3 f = forward.normalized;
			Vector3 r = Vector3.Cross(up, f);
			if ( r.sqrMagnitude < 1e-10f ) r = Vector3.Cross(Math.Abs(f.z) < 0.9f ? Vector3.forward : Vector3.right, f);
			r = r.normalized;
			Vector3 u = Vector3.Cross(f, r);
			float t = r.x + u.y + f.z, s;
			if ( t > 0 )
			{
				s = (float)Math.Sqrt(t + 1) * 2;
				return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4);
			}
			if ( r.x > u.y && r.x > f.z )
			{
				s = (float)Math.Sqrt(1 + r.x - u.y - f.z) * 2;
				return new Quaternion(s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
			}
			if ( u.y > f.z )
			{
				s = (float)Math.Sqrt(1 + u.y - r.x - f.z) * 2;
				return new Quaternion((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s);
			}
			s = (float)Math.Sqrt(1 + f.z - r.x - u.y) * 2;
			return new Quaternion((f.x + r.z) / s, (f.y + u.z) / s, s / 4, (r.y - u.x) / s);
		}

		public static Quaternion Lerp ( Quaternion a, Quaternion b, float t )
		{
			t = Mathf.Clamp01(t);
			if ( a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0 ) b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
			Quaternion q = new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t);
			float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return n < 1e-6f ? identity : new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
		}

		public static Quaternion Inverse ( Quaternion q )
		{
			float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
			return n == 0 ? identity : new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
		}

		public static Quaternion operator * ( Quaternion a, Quaternion b )
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * ( Quaternion q, Vector3 v )
		{
			float x2 = q.x * 2, y2 = q.y * 2, z2 = q.z * 2;
			float xx = q.x * x2, yy = q.y * y2, zz = q.z * z2, xy = q.x * y2, xz = q.x * z2, yz = q.y * z2;
			float wx = q.w * x2, wy = q.w * y2, wz = q.w * z2;
			return new Vector3(
				(1 - (yy + zz)) * v.x + (xy - wz) * v.y + (xz + wy) * v.z,
				(xy + wz) * v.x + (1 - (xx + zz)) * v.y + (yz - wx) * v.z,
				(xz - wy) * v.x + (yz + wx) * v.y + (1 - (xx + yy)) * v.z);
		}

		public override string ToString ()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w);
		}
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;

		public static float Abs ( float f ) { return Math.Abs(f); }
		public static int Abs ( int i ) { return Math.Abs(i); }
		public static float Atan2 ( float y, float x ) { return (float)Math.Atan2(y, x); }
		public static float Cos ( float f ) { return (float)Math.Cos(f); }
		public static float Sin ( float f ) { return (float)Math.Sin(f); }
		public static float Sqrt ( float f ) { return (float)Math.Sqrt(f); }
		public static float Clamp ( float v, float min, float max ) { return v < min ? min : v > max ? max : v; }
		public static int Clamp ( int v, int min, int max ) { return v < min ? min : v > max ? max : v; }
		public static float Clamp01 ( float v ) { return Clamp(v, 0f, 1f); }
		// The shortest turn from current to target, within -180 and 180.
		public static float DeltaAngle ( float current, float target ) { float d = (target - current) % 360f; if ( d < 0f ) d += 360f; return d > 180f ? d - 360f : d; }
		public static float Lerp ( float a, float b, float t ) { return a + (b - a) * Clamp01(t); }
		public static float Max ( float a, float b ) { return a > b ? a : b; }
		public static float Min ( float a, float b ) { return a < b ? a : b; }
		public static float Round ( float f ) { return (float)Math.Round(f); }
		public static int RoundToInt ( float f ) { return (int)Math.Round(f); }
		public static int CeilToInt ( float f ) { return (int)Math.Ceiling(f); }
	}

	public static class Random
	{
		/// <summary>
		/// Seeded with 1 here and again by Reset, so every run draws the same sequence, unlike
		/// Unity, whose generator starts from a seed that varies between runs.
		/// </summary>
		static System.Random r = new System.Random(1);

		internal static void Reset () { r = new System.Random(1); }

		/// <summary>
		/// NextDouble never returns 1, so value stays below 1 and the float Range never returns
		/// max, unlike Unity, where both ends are inclusive.
		/// </summary>
		public static float value { get { return (float)r.NextDouble(); } }

		public static float Range ( float min, float max ) { return min + (max - min) * (float)r.NextDouble(); }

		// The max is exclusive for ints.
		public static int Range ( int min, int max ) { return max > min ? r.Next(min, max) : min; }
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect ( float x, float y, float width, float height ) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray ( Vector3 origin, Vector3 direction ) { this.origin = origin; this.direction = direction.normalized; }

	}

	public struct LayerMask
	{
		public int value;

		public static implicit operator int ( LayerMask m ) { return m.value; }
		public static implicit operator LayerMask ( int v ) { return new LayerMask { value = v }; }
	}

	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;

		public Keyframe ( float time, float value ) : this(time, value, 0, 0) { }

		public Keyframe ( float time, float value, float inTangent, float outTangent )
		{
			this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
		}
	}

	[Serializable]
	public class AnimationCurve
	{
		Keyframe[] k;

		public AnimationCurve () : this(new Keyframe[0]) { }

		public AnimationCurve ( params Keyframe[] keys ) { this.keys = keys; }

		public Keyframe[] keys
		{
			get { return (Keyframe[])k.Clone(); }
			set { k = value == null ? new Keyframe[0] : (Keyframe[])value.Clone(); Array.Sort(k, ( a, b ) => a.time.CompareTo(b.time)); }
		}

		public int length { get { return k.Length; } }

		// Cubic Hermite between keys with their tangents; clamped outside the keys.
		public float Evaluate ( float t )
		{
			if ( k.Length == 0 ) return 0;
			if ( t <= k[0].time ) return k[0].value;
			if ( t >= k[k.Length - 1].time ) return k[k.Length - 1].value;
			int i = 1;
			while ( k[i].time < t ) i++;
			Keyframe a = k[i - 1], b = k[i];
			float dt = b.time - a.time;
			if ( dt <= 0 || float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent) ) return a.value;
			float s = (t - a.time) / dt, s2 = s * s, s3 = s2 * s;
			return (2 * s3 - 3 * s2 + 1) * a.value + (s3 - 2 * s2 + s) * a.outTangent * dt
				+ (-2 * s3 + 3 * s2) * b.value + (s3 - s2) * b.inTangent * dt;
		}
	}
}
