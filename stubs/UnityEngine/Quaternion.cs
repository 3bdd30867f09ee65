// Stand-in for the Unity engine: Quaternion (left-handed, Euler order Z, then X, then Y).
using System;
using System.Globalization;

namespace UnityEngine;

/// <summary>
/// Unity's Quaternion also defines == and !=, which treat rotations with a dot product near 1 as
/// equal; this stub defines neither.
/// </summary>
public struct Quaternion
{
    public float x, y, z, w;

    public Quaternion(float x, float y, float z, float w) => (this.x, this.y, this.z, this.w) = (x, y, z, w);

    public static Quaternion identity => new(0f, 0f, 0f, 1f);

    public static Quaternion AngleAxis(float angle, Vector3 axis)
    {
        Vector3 n = axis.normalized;
        float h = angle * Mathf.Deg2Rad * 0.5f, s = Mathf.Sin(h);
        return new(n.x * s, n.y * s, n.z * s, Mathf.Cos(h));
    }

    // q = qY * qX * qZ: rolls on Z first, then pitches on X, then yaws on Y.
    public static Quaternion Euler(float x, float y, float z) =>
        AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
    public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);

    // Degrees, each in 0..360.
    public Vector3 eulerAngles
    {
        // Unity also lets eulerAngles be set to rebuild the rotation; here the property is
        // read-only.
        get
        {
            float m12 = 2f * (y * z - w * x);
            if (Mathf.Abs(m12) < 0.99999f)
            {
                return new(Wrap((float)Math.Asin(-m12)),
                    Wrap((float)Math.Atan2(2f * (x * z + w * y), 1f - 2f * (x * x + y * y))),
                    Wrap((float)Math.Atan2(2f * (x * y + w * z), 1f - 2f * (x * x + z * z))));
            }
            // Looking straight up or down: the roll folds into the yaw.
            float ey = (float)Math.Atan2(-2f * (x * z - w * y), 1f - 2f * (y * y + z * z));
            return new(Wrap(m12 < 0f ? (float)Math.PI / 2f : -(float)Math.PI / 2f), Wrap(ey), 0f);
        }
    }

    static float Wrap(float rad)
    {
        float d = rad * Mathf.Rad2Deg % 360f + 360f;
        return d >= 360f ? d - 360f : d;
    }

    public static Quaternion LookRotation(Vector3 forward) => LookRotation(forward, Vector3.up);

    public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
    {
        Vector3 f = forward.normalized;
        // Unity also logs a message for a zero viewing vector before returning identity; this stub
        // returns identity silently.
        if (f == Vector3.zero) return identity;
        Quaternion q = FromToRotation(Vector3.forward, f);
        Vector3 r = Vector3.Cross(upwards, f);
        if (r.sqrMagnitude < 1e-12f) return q;
        // Roll about f until the turned up lies in the plane of f and upwards.
        Vector3 u = q * Vector3.up, want = Vector3.Cross(f, r);
        float roll = (float)Math.Atan2(Vector3.Dot(Vector3.Cross(u, want), f), Vector3.Dot(u, want));
        return AngleAxis(roll * Mathf.Rad2Deg, f) * q;
    }

    public static Quaternion FromToRotation(Vector3 from, Vector3 to)
    {
        Vector3 a = from.normalized, b = to.normalized;
        float d = Vector3.Dot(a, b);
        if (d < -0.999999f)
        {
            // Opposite: half a turn about any axis square to 'from'.
            Vector3 axis = Vector3.Cross(Vector3.right, a);
            return AngleAxis(180f, axis.sqrMagnitude < 1e-6f ? Vector3.Cross(Vector3.up, a) : axis);
        }
        Vector3 c = Vector3.Cross(a, b);
        return Normalize(new(c.x, c.y, c.z, 1f + d));
    }

    public static Quaternion Inverse(Quaternion q) => new(-q.x, -q.y, -q.z, q.w);

    public static float Dot(Quaternion a, Quaternion b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;

    // Degrees, 0..180.
    public static float Angle(Quaternion a, Quaternion b)
    {
        float d = Mathf.Min(Mathf.Abs(Dot(a, b)), 1f);
        return d > 1f - 1e-6f ? 0f : (float)Math.Acos(d) * 2f * Mathf.Rad2Deg;
    }

    // Normalized linear blend on the short way; t clamped to 0..1.
    public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
    {
        t = Mathf.Clamp01(t);
        return Normalize(Blend(a, 1f - t, b, Dot(a, b) < 0f ? -t : t));
    }

    public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => SlerpUnclamped(a, b, Mathf.Clamp01(t));

    static Quaternion SlerpUnclamped(Quaternion a, Quaternion b, float t)
    {
        float d = Dot(a, b);
        if (d < 0f)
        {
            d = -d;
            b = Blend(b, -1f, b, 0f);
        }
        if (d > 0.9995f) return Lerp(a, b, t);
        float th = (float)Math.Acos(d), s = Mathf.Sin(th);
        return Blend(a, Mathf.Sin((1f - t) * th) / s, b, Mathf.Sin(t * th) / s);
    }

    static Quaternion Blend(Quaternion a, float j, Quaternion b, float k) =>
        new(a.x * j + b.x * k, a.y * j + b.y * k, a.z * j + b.z * k, a.w * j + b.w * k);

    public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
    {
        float angle = Angle(from, to);
        return angle == 0f ? to : SlerpUnclamped(from, to, Mathf.Min(1f, maxDegreesDelta / angle));
    }

    static Quaternion Normalize(Quaternion q)
    {
        float m = Mathf.Sqrt(Dot(q, q));
        return m < 1e-6f ? identity : new(q.x / m, q.y / m, q.z / m, q.w / m);
    }

    // Composes: (a * b) applies b first, then a.
    public static Quaternion operator *(Quaternion a, Quaternion b) => new(
        a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
        a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
        a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
        a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

    // Rotates the vector: v + 2w(q x v) + 2 q x (q x v).
    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        Vector3 u = new(q.x, q.y, q.z), t = Vector3.Cross(u, v) * 2f;
        return v + t * q.w + Vector3.Cross(u, t);
    }

    public override string ToString() =>
        string.Format(CultureInfo.InvariantCulture, "({0:F5}, {1:F5}, {2:F5}, {3:F5})", x, y, z, w);
}
