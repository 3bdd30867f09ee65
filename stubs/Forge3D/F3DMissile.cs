// Stand-in for Forge3D: F3DMissile, which flies forward, a guided one turning toward its target.
using UnityEngine;

public class F3DMissile : MonoBehaviour
{
    public enum MissileType { Unguided, Guided, Predictive }

    public MissileType missileType;
    public Transform target;
    public float speed = 60f;
    public float turnRate = 120f; // degrees per second
    public float damage = 50f;
    public float lifeTime = 6f;
    public int layerMask = ~(1 << 5); // all layers but UI (5)

    float age;

    void OnEnable() => age = 0f;

    void Update()
    {
        // Predictive steers as Guided does.
        if (missileType != MissileType.Unguided && target != null && target.gameObject.activeInHierarchy)
        {
            Vector3 toTarget = target.position - transform.position;
            if (toTarget.sqrMagnitude > 0f)
            {
                Quaternion look = Quaternion.LookRotation(toTarget);
                transform.rotation = Quaternion.RotateTowards(transform.rotation, look, turnRate * Time.deltaTime);
            }
        }
        F3DProjectile.Fly(transform, speed, damage, layerMask, lifeTime, ref age);
    }
}
