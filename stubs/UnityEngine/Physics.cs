// Stand-in for the Unity engine: a light physics of spheres and circles. Raycasts and overlaps
// with layer masks; Rigidbody motion; trigger and collision messages when two colliders start to
// overlap on a fixed step.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public struct LayerMask
{
    int mask;

    public static implicit operator int(LayerMask m) => m.mask;
    public static implicit operator LayerMask(int m) => new LayerMask { mask = m };
}

public class Collider : Component
{
    public bool enabled = true;
    public bool isTrigger;

    public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
    internal virtual Vector3 Center => transform.position;
    internal virtual float Radius => 0f;
}

public class SphereCollider : Collider
{
    public Vector3 center;
    public float radius = 0.5f;

    internal override Vector3 Center => transform.TransformPoint(center);
    internal override float Radius => radius * Mathf.Max(Mathf.Abs(transform.lossyScale.x), Mathf.Max(Mathf.Abs(transform.lossyScale.y), Mathf.Abs(transform.lossyScale.z)));
}

public struct RaycastHit
{
    public Vector3 point;
    public float distance;
    public Collider collider;

    /// <summary>The Rigidbody's transform where the collider has one, as in Unity; null where nothing was hit.</summary>
    public Transform transform => collider == null ? null : collider.attachedRigidbody != null ? collider.attachedRigidbody.transform : collider.transform;
}

public class Collision
{
    public Collider collider;

    public Transform transform => collider.transform;
}

public class Rigidbody : Component
{
    public bool isKinematic;
    public Vector3 velocity;
    public Vector3 angularVelocity;
    public float angularDrag = 0.05f; // Unity's default
    const float MaxAngularVelocity = 7f; // Unity's default

    public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }

    /// <summary>A torque in local axes, for one fixed step, with unit inertia.</summary>
    public void AddRelativeTorque(Vector3 torque) => angularVelocity += transform.rotation * torque * Time.fixedDeltaTime;

    internal void Integrate(float dt)
    {
        if (isKinematic)
        {
            return;
        }
        transform.position += velocity * dt;
        angularVelocity = Vector3.ClampMagnitude(angularVelocity * (1f - angularDrag * dt), MaxAngularVelocity);
        float speed = angularVelocity.magnitude;
        if (speed > 0f)
        {
            transform.rotation = Quaternion.AngleAxis(speed * dt * Mathf.Rad2Deg, angularVelocity / speed) * transform.rotation;
        }
    }
}

public static class Physics
{
    internal static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

    static IEnumerable<Collider> Colliders(int layerMask) =>
        Object.FindObjectsOfType<Collider>().Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0);

    /// <summary>The nearest collider on the layers of the mask; one that the ray starts inside is not hit.</summary>
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
    {
        hitInfo = default(RaycastHit);
        Vector3 dir = direction.normalized;
        foreach (Collider c in Colliders(layerMask))
        {
            Vector3 toCenter = c.Center - origin;
            float r2 = c.Radius * c.Radius;
            float along = Vector3.Dot(toCenter, dir);
            float gap2 = toCenter.sqrMagnitude - along * along;
            float distance = along - Mathf.Sqrt(r2 - gap2);
            if (toCenter.sqrMagnitude > r2 && along >= 0f && gap2 <= r2 && distance <= maxDistance
                && (hitInfo.collider == null || distance < hitInfo.distance))
            {
                hitInfo = new RaycastHit { point = origin + dir * distance, distance = distance, collider = c };
            }
        }
        return hitInfo.collider != null;
    }

    public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) =>
        Colliders(layerMask).Where(c => Vector3.Distance(c.Center, position) <= c.Radius + radius).ToArray();

    /// <summary>
    /// Moves the rigidbodies, then sends OnTriggerEnter (either collider a trigger) or
    /// OnCollisionEnter to both sides of each pair that starts to overlap, where one side has a
    /// Rigidbody. Two kinematic bodies do not collide, as in Unity.
    /// </summary>
    internal static void Step(float dt)
    {
        foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody>())
        {
            rb.Integrate(dt);
        }
        Collider[] all = Colliders(~0).ToArray();
        var now = new HashSet<(Collider, Collider)>();
        for (int i = 0; i < all.Length; i++)
        {
            for (int j = i + 1; j < all.Length; j++)
            {
                Collider a = all[i], b = all[j];
                Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                bool trigger = a.isTrigger || b.isTrigger;
                if (ra == rb || Vector3.Distance(a.Center, b.Center) > a.Radius + b.Radius
                    || (!trigger && (ra == null || ra.isKinematic) && (rb == null || rb.isKinematic)))
                {
                    continue;
                }
                now.Add((a, b));
                if (contacts.Add((a, b)))
                {
                    Touch(a, b, trigger);
                    Touch(b, a, trigger);
                }
            }
        }
        contacts.IntersectWith(now);
    }

    static void Touch(Collider self, Collider other, bool trigger)
    {
        Rigidbody body = self.attachedRigidbody;
        var targets = body != null && body.gameObject != self.gameObject ? new[] { self.gameObject, body.gameObject } : new[] { self.gameObject };
        foreach (MonoBehaviour mb in targets.SelectMany(go => go.GetComponents<MonoBehaviour>()))
        {
            EngineHost.Send(mb, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? (object)other : new Collision { collider = other });
        }
    }
}

public class Collider2D : Behaviour
{
}

public class CircleCollider2D : Collider2D
{
    public float radius = 0.5f;
}

public static class Physics2D
{
    /// <summary>Circles in the XY plane that touch the given circle.</summary>
    public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask) =>
        Object.FindObjectsOfType<CircleCollider2D>()
            .Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 && Vector2.Distance(c.transform.position, point) <= c.radius + radius)
            .ToArray();
}
