// Stand-in for Forge3D: F3DProjectile, a laser shot that flies forward and hits the first collider.
using UnityEngine;

public class F3DProjectile : MonoBehaviour
{
    public float speed = 300f;
    public float damage = 10f;
    public float lifeTime = 2f;
    // All layers but UI (5).
    public int layerMask = ~(1 << 5);

    float age;

    void OnEnable()
    {
        age = 0f;
    }

    void Update()
    {
        Fly(transform, speed, damage, layerMask, lifeTime, ref age);
    }

    // Moves a shot along its forward; on a hit it sends Impacto(damage) and returns to the pool,
    // as it does when its lifetime is over. Shared with F3DMissile.
    internal static void Fly(Transform shot, float speed, float damage, int mask, float lifeTime, ref float age)
    {
        float step = speed * Time.deltaTime;
        RaycastHit hit;
        if (Physics.Raycast(shot.position, shot.forward, out hit, step, mask))
        {
            hit.transform.SendMessageUpwards("Impacto", damage, SendMessageOptions.DontRequireReceiver);
            F3DPool.instance.Despawn(shot);
            return;
        }
        shot.position += shot.forward * step;
        age += Time.deltaTime;
        if (age >= lifeTime)
        {
            F3DPool.instance.Despawn(shot);
        }
    }
}
