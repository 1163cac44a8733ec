// Stand-in for the Unity engine, which is not rebuilt here: its vector, rotation and Mathf
// arithmetic, with angles in degrees and Euler angles in the engine's order: Z, then X, then Y.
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

    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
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

    public static Vector3 zero => new Vector3(0f, 0f, 0f);
    public static Vector3 one => new Vector3(1f, 1f, 1f);
    public static Vector3 forward => new Vector3(0f, 0f, 1f);

    /// <summary>
    /// Any index other than 0 or 1 gives z here, while Unity throws for an index outside 0 to 2.
    /// </summary>
    public float this[int axis] => axis == 0 ? x : axis == 1 ? y : z;
    public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
    /// <summary>
    /// Only an exact zero length gives zero here; Unity's normalized also gives zero for lengths
    /// below 1e-5.
    /// </summary>
    public Vector3 normalized => magnitude == 0f ? zero : this * (1f / magnitude);

    public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
  }

  public struct Quaternion
  {
    public float x;
    public float y;
    public float z;
    public float w;

    public Quaternion(float x, float y, float z, float w)
    {
      this.x = x;
      this.y = y;
      this.z = z;
      this.w = w;
    }

    public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

    /// <summary>
    /// A zero quaternion gives NaN components here, whereas Unity's normalize returns identity.
    /// </summary>
    internal Quaternion normalized
    {
      get
      {
        float n = (float)Math.Sqrt(x * x + y * y + z * z + w * w);
        return new Quaternion(x / n, y / n, z / n, w / n);
      }
    }

    // Z first, then X, then Y.
    public static Quaternion Euler(float x, float y, float z)
    {
      const float half = (float)Math.PI / 360f;
      return new Quaternion(0f, Mathf.Sin(y * half), 0f, Mathf.Cos(y * half))
        * new Quaternion(Mathf.Sin(x * half), 0f, 0f, Mathf.Cos(x * half))
        * new Quaternion(0f, 0f, Mathf.Sin(z * half), Mathf.Cos(z * half));
    }

    // The angles that Euler takes back to this rotation, each in 0..360.
    public Vector3 eulerAngles
    {
      get
      {
        float m00 = 1f - 2f * (y * y + z * z), m02 = 2f * (x * z + w * y), m10 = 2f * (x * y + w * z);
        float m11 = 1f - 2f * (x * x + z * z), m12 = 2f * (y * z - w * x), m20 = 2f * (x * z - w * y), m22 = 1f - 2f * (x * x + y * y);
        float sinX = Mathf.Clamp(-m12, -1f, 1f);
        if (Math.Abs(sinX) > 0.99999f) return Degrees(Math.Asin(sinX), Math.Atan2(-m20, m00), 0.0);
        return Degrees(Math.Asin(sinX), Math.Atan2(m02, m22), Math.Atan2(m10, m11));
      }
    }

    static Vector3 Degrees(double x, double y, double z) => new Vector3(Degrees(x), Degrees(y), Degrees(z));

    static float Degrees(double radians)
    {
      float degrees = (float)(radians * 180.0 / Math.PI) % 360f;
      if (degrees <= 0f) degrees += 360f;
      return degrees >= 360f ? degrees - 360f : degrees;
    }

    // Turns the forward axis toward forward, keeping up up.
    public static Quaternion LookRotation(Vector3 forward)
    {
      var f = forward.normalized;
      return Euler((float)(Math.Asin(-f.y) * 180.0 / Math.PI), (float)(Math.Atan2(f.x, f.z) * 180.0 / Math.PI), 0f);
    }

    public static Quaternion Inverse(Quaternion q)
    {
      float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
      return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
    }

    public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
      a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
      a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
      a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
      a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
      var r = q * new Quaternion(v.x, v.y, v.z, 0f) * Inverse(q);
      return new Vector3(r.x, r.y, r.z);
    }
  }

  public static class Mathf
  {
    // Halves go to the even neighbour.
    public static float Round(float f) => (float)Math.Round(f);
    public static float Floor(float f) => (float)Math.Floor(f);
    public static float Sin(float f) => (float)Math.Sin(f);
    public static float Cos(float f) => (float)Math.Cos(f);
    public static float Sqrt(float f) => (float)Math.Sqrt(f);
    public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
    public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
    public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0f, 1f);

    // The short way round.
    public static float LerpAngle(float a, float b, float t)
    {
      float delta = ((b - a) % 360f + 360f) % 360f;
      if (delta > 180f) delta -= 360f;
      return a + delta * Clamp(t, 0f, 1f);
    }
  }
}
