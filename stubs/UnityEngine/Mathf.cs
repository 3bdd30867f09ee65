// Stand-in for the Unity engine: Mathf.
using System;

namespace UnityEngine;

public static class Mathf
{
    public const float Infinity = float.PositiveInfinity;
    public const float Deg2Rad = (float)(Math.PI / 180.0);
    public const float Rad2Deg = (float)(180.0 / Math.PI);

    public static float Abs(float f) => Math.Abs(f);
    public static float Min(float a, float b) => a < b ? a : b;
    public static float Max(float a, float b) => a > b ? a : b;
    public static float Sin(float f) => (float)Math.Sin(f);
    public static float Cos(float f) => (float)Math.Cos(f);
    public static float Sqrt(float f) => (float)Math.Sqrt(f);
    public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
    public static float Clamp01(float v) => Clamp(v, 0f, 1f);
    public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);

    // Smooth 2D gradient noise, roughly in 0..1 (Unity's is a Perlin noise in 0..1).
    public static float PerlinNoise(float x, float y)
    {
        int xi = (int)Math.Floor(x), yi = (int)Math.Floor(y);
        float xf = x - xi, yf = y - yi;
        float u = Fade(xf), v = Fade(yf);
        float a = Lerp(Grad(xi, yi, xf, yf), Grad(xi + 1, yi, xf - 1f, yf), u);
        float b = Lerp(Grad(xi, yi + 1, xf, yf - 1f), Grad(xi + 1, yi + 1, xf - 1f, yf - 1f), u);
        // The result is clamped to 0..1 here, whereas Unity's PerlinNoise can return values
        // slightly outside that range.
        return Clamp01(0.5f + 0.5f * Lerp(a, b, v) * 1.41421356f);
    }

    static float Fade(float t) => t * t * t * (t * (t * 6f - 15f) + 10f);

    static float Grad(int ix, int iy, float dx, float dy)
    {
        uint h = (uint)(ix * 374761393 + iy * 668265263);
        h = (h ^ (h >> 13)) * 1274126177u;
        float ang = (h ^ (h >> 16)) / (float)uint.MaxValue * 6.2831853f;
        return Cos(ang) * dx + Sin(ang) * dy;
    }
}
