// Stand-in for Forge3D: F3DProjectile, a laser shot that flies forward and hits the first collider.
using UnityEngine;

public class F3DProjectile : MonoBehaviour
{
    public float speed = 300f;
    public float damage = 10f;
    public float lifeTime = 2f;
    public int layerMask = ~(1 << 5); // all layers but UI (5)

    float age;

    void OnEnable() => age = 0f;

    void Update() => Fly(transform, speed, damage, layerMask, lifeTime, ref age);

    // Moves a shot forward (F3DMissile too): a hit gets Impacto(damage); a hit or old age despawns it.
    internal static void Fly(Transform shot, float speed, float damage, int mask, float lifeTime, ref float age)
    {
        float step = speed * Time.deltaTime;
        if (Physics.Raycast(shot.position, shot.forward, out RaycastHit hit, step, mask))
        {
            hit.transform.SendMessageUpwards("Impacto", damage, SendMessageOptions.DontRequireReceiver);
            F3DPool.instance.Despawn(shot);
            return;
        }
        shot.position += shot.forward * step;
        age += Time.deltaTime;
        if (age >= lifeTime) F3DPool.instance.Despawn(shot);
    }
}
