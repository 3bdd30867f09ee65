// Stand-in for the Unity engine: Random (one seedable generator, so tests can repeat a run).
namespace UnityEngine;

public static class Random
{
    static System.Random rng = new System.Random();

    public static void InitState(int seed) => rng = new System.Random(seed);

    // 0..1, both ends included, as Unity.
    public static float value => (float)(rng.Next() / (double)(int.MaxValue - 1));

    // min inclusive, max exclusive (min when the range is empty).
    public static int Range(int min, int max) => max > min ? rng.Next(min, max) : min;

    // Both ends inclusive.
    public static float Range(float min, float max) => min + (max - min) * value;

    public static Vector3 onUnitSphere
    {
        get
        {
            float z = Range(-1f, 1f), a = Range(0f, 6.2831853f), r = Mathf.Sqrt(1f - z * z);
            return new(r * Mathf.Cos(a), r * Mathf.Sin(a), z);
        }
    }

    public static Vector3 insideUnitSphere => onUnitSphere * (float)System.Math.Cbrt(value);
}
