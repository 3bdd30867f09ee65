using UnityEngine;

public static class AISteeringExtensions
{
    /// <summary>
    /// returns the portion of Vector3 v perpendicular to Vector3 u
    /// Can be useful for obstacle detection
    /// </summary>
    public static Vector3 perpendicularComponent(this Vector3 v, Vector3 u)
    {
        // Example: v=(3,4,0) and u=(0,2,0) give (3,0,0). A zero u normalizes to zero, so v is
        // returned unchanged.
        return v - Vector3.Dot(v, u.normalized) * u.normalized;
    }


    /// <summary>
    /// returns the portion of Vector3 v parallel to Vector3 u
    /// Needed for Flee As Far As Possible (false setting)
    /// </summary>
    public static Vector3 parallelComponent(this Vector3 v, Vector3 u)
    {
        // The same example gives (0,4,0). A zero u gives a zero vector.
        return Vector3.Dot(v, u.normalized) * u.normalized;
    }
}
