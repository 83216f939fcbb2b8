// Stand-in for the Unity engine (UnityEngine): its vector, matrix and geometry values, only the members
// that the game's scripts call, with plain behaviour. Not Unity.
using System;
using System.Linq;
using System.Runtime.CompilerServices;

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
		/// <summary>
		/// Any index other than 0 or 1 gives z here, while Unity throws IndexOutOfRangeException
		/// for an index outside 0 to 2.
		/// </summary>
		public float this[int index] => index == 0 ? x : index == 1 ? y : z;
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 up => new Vector3(0, 1, 0);
		public float magnitude => MathF.Sqrt(Dot(this, this));
		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		// A zero vector stays zero.
		public static Vector3 Normalize(Vector3 value) => value.magnitude > 1e-5f ? value / value.magnitude : zero;
		internal static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		public override string ToString() => FormattableString.Invariant($"({x:F1}, {y:F1}, {z:F1})");
	}

	public struct Vector4
	{
		public float x, y, z, w;
		public Vector4(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}
		public static float Dot(Vector4 a, Vector4 b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
		public static Vector4 operator *(Vector4 a, float d) => new Vector4(a.x * d, a.y * d, a.z * d, a.w * d);
	}

	// A rotation, held as the directions it turns the x, y and z axes to.
	public struct Quaternion
	{
		Vector3 right, up, forward;
		public static Quaternion identity => new Quaternion { right = new Vector3(1, 0, 0), up = Vector3.up, forward = new Vector3(0, 0, 1) };
		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
		{
			var f = Vector3.Normalize(forward);
			var r = Vector3.Normalize(Vector3.Cross(upwards, f));
			return r.magnitude == 0 ? identity : new Quaternion { right = r, up = Vector3.Cross(f, r), forward = f };
		}
		// The vector in this rotation's own axes.
		internal Vector3 Unrotate(Vector3 v) => new Vector3(Vector3.Dot(v, right), Vector3.Dot(v, up), Vector3.Dot(v, forward));
		public override string ToString() => "forward " + forward + " up " + up;
	}

	[InlineArray(16)]
	struct Floats16 { float element; }

	public struct Matrix4x4
	{
		Floats16 m;
		// Column-major, as in Unity: index = row + 4 * column.
		public float this[int index] { get => m[index]; set => m[index] = value; }
		public float this[int row, int column] { get => m[row + 4 * column]; set => m[row + 4 * column] = value; }
		public static Matrix4x4 identity
		{
			get
			{
				var i = new Matrix4x4();
				i[0] = i[5] = i[10] = i[15] = 1;
				return i;
			}
		}
		public Matrix4x4 inverse
		{
			get
			{
				var a = new double[4, 8];
				for (int r = 0; r < 4; r++)
				{
					for (int c = 0; c < 4; c++) a[r, c] = this[r, c];
					a[r, r + 4] = 1;
				}
				for (int c = 0; c < 4; c++)
				{
					int p = c;
					for (int r = c + 1; r < 4; r++)
						if (Math.Abs(a[r, c]) > Math.Abs(a[p, c])) p = r;
					for (int k = 0; k < 8; k++) (a[c, k], a[p, k]) = (a[p, k], a[c, k]);
					double d = a[c, c];
					for (int k = 0; k < 8; k++) a[c, k] /= d;
					for (int r = 0; r < 4; r++)
					{
						double f = a[r, c];
						if (r != c)
							for (int k = 0; k < 8; k++) a[r, k] -= f * a[c, k];
					}
				}
				var inv = new Matrix4x4();
				for (int r = 0; r < 4; r++)
					for (int c = 0; c < 4; c++) inv[r, c] = (float)a[r, c + 4];
				return inv;
			}
		}
		float Row(int r, Vector4 v) => this[r, 0] * v.x + this[r, 1] * v.y + this[r, 2] * v.z + this[r, 3] * v.w;
		public static Vector4 operator *(Matrix4x4 a, Vector4 v) => new Vector4(a.Row(0, v), a.Row(1, v), a.Row(2, v), a.Row(3, v));
		public override string ToString()
		{
			var self = this;
			return string.Join("\n", Enumerable.Range(0, 4).Select(r =>
				string.Join("\t", Enumerable.Range(0, 4).Select(c => self[r, c].ToString("F5", System.Globalization.CultureInfo.InvariantCulture)))));
		}
	}

	public static class Mathf
	{
		public static float Sin(float f) => MathF.Sin(f);
		/// <summary>
		/// Both overloads use Math.Clamp, which throws ArgumentException when min exceeds max;
		/// Unity's Mathf.Clamp does not throw and then returns min or max.
		/// </summary>
		public static int Clamp(int value, int min, int max) => Math.Clamp(value, min, max);
		public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
		// 1 for zero and up, as in Unity.
		public static float Sign(float f) => f >= 0 ? 1 : -1;
	}

	public struct Plane
	{
		public Vector3 normal;
		public float distance;
		public void SetNormalAndPosition(Vector3 inNormal, Vector3 inPoint)
		{
			normal = Vector3.Normalize(inNormal);
			distance = -Vector3.Dot(normal, inPoint);
		}
	}

	public struct Ray { public Vector3 origin, direction; }

	/// <summary>
	/// This stub has no members; Unity's RaycastHit carries the hit point, normal, distance and
	/// collider.
	/// </summary>
	public struct RaycastHit { }

	public record struct Rect(float x, float y, float width, float height);

	public record struct Color(float r, float g, float b, float a);

	/// <summary>
	/// The second argument here is the half size, while Unity's Bounds constructor takes the full
	/// size.
	/// </summary>
	public record struct Bounds(Vector3 center, Vector3 extents)
	{
		// Unity's unit cube scaled by the transform's localScale, centred at its position.
		internal static Bounds Of(Transform t) => new Bounds(t.position, t.localScale / 2);

		/// <summary>
		/// Boxes that only touch do not intersect here because the test uses &gt;=, while Unity's
		/// Intersects counts touching boxes as intersecting.
		/// </summary>
		internal bool Intersects(Bounds o)
		{
			for (int i = 0; i < 3; i++)
				if (Math.Abs(center[i] - o.center[i]) >= extents[i] + o.extents[i]) return false;
			return true;
		}

		// The distance at which the ray enters these bounds; none when it misses or starts inside, surface included.
		internal float? Enter(Ray ray)
		{
			var dir = Vector3.Normalize(ray.direction);
			float near = 0, far = float.MaxValue;
			bool inside = true;
			for (int i = 0; i < 3; i++)
			{
				float o = ray.origin[i], lo = center[i] - extents[i], hi = center[i] + extents[i];
				if (o < lo || o > hi) inside = false;
				if (dir[i] == 0)
				{
					if (o < lo || o > hi) return null;
					continue;
				}
				float t1 = (lo - o) / dir[i], t2 = (hi - o) / dir[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return !inside && near <= far ? near : null;
		}
	}
}
