// Stand-in for AISteering: AISteering_Seek, steering toward its target.
using UnityEngine;

public class AISteering_Seek : MonoBehaviour
{
    public Transform target;
    public float weighting = 1f;

    // The unit direction toward the target; zero without one.
    internal Vector3 Steering()
    {
        return target == null ? Vector3.zero : (target.position - transform.position).normalized;
    }
}
