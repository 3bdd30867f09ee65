// Stand-in for AISteering: AISteering_Seek, steering toward its target.
using UnityEngine;

public class AISteering_Seek : MonoBehaviour
{
    public Transform target;
    public float weighting = 1f;

    internal Vector3 Steering() => target == null ? Vector3.zero : (target.position - transform.position).normalized;
}
