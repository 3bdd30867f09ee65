// Stand-in for AISteering: AISteering_Vehicle, which turns and moves by its Seek behaviours.
using UnityEngine;

public class AISteering_Vehicle : MonoBehaviour
{
    public float maxSpeed = 20f;
    public float turnRate = 60f; // degrees per second
    public Vector3 vehicleForward; // kept equal to transform.forward

    AISteering_Seek[] behaviours;

    void Awake()
    {
        behaviours = GetComponents<AISteering_Seek>();
        vehicleForward = transform.forward;
    }

    // Speed follows the summed steering, up to maxSpeed: with all weightings 0 the vehicle stops.
    void Update()
    {
        Vector3 steering = Vector3.zero;
        foreach (AISteering_Seek b in behaviours)
        {
            if (b.enabled) steering += b.Steering() * b.weighting;
        }
        if (steering.sqrMagnitude > 0f)
        {
            Quaternion look = Quaternion.LookRotation(steering);
            transform.rotation = Quaternion.RotateTowards(transform.rotation, look, turnRate * Time.deltaTime);
        }
        transform.position += transform.forward * (maxSpeed * Mathf.Clamp01(steering.magnitude) * Time.deltaTime);
        vehicleForward = transform.forward;
    }
}
