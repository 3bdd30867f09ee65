using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/*!
 * @brief Allows the vehicle to obtain a list of vehicles it can see and react to.
 * @details The vision system relies heavily on both the dot product and the layer mask.
 * Please ensure that any vehicle the vehicle should react to is on the same layer. 
 * As this script uses Physics.OverlapSphere, larger visionDistance values will cause even bigger impacts on performance.
 * @sa AISteering_Vehicle, AISteering_Wander
 */ 
[AddComponentMenu("AISteering/Vision")]
public class AISteering_Vision : MonoBehaviour
{

    /// <summary>
    /// Gets a list of neighbouring vehicles.
    /// </summary>
    /// <value>The neighbours.</value>
    public List<AISteering_Vehicle> Neighbours { get { return neighbourList; } }
    List<AISteering_Vehicle> neighbourList;
    LayerMask layer;
    float sinVisionAngle;

    /// <summary>
    /// Angle from center of vision to vehicles outer vision. E.g. 180 would be in front on the vehicle, 360 would be all around.
    /// </summary>
    [Range(0.0f, 360.0f)]
    public float visionAngle = 270;

    /// <summary>
    /// How far can the vehicle see?
    /// </summary>
    public float visionDistance = 2;

    /// <summary>
    /// Does the sim use 2D physics
    /// </summary>
    public bool use2D = true;

    public float updateTime = 0.2f;

    void Start()
    {
        // Neighbours is null until Start runs.
        neighbourList = new List<AISteering_Vehicle>();
        // Dot threshold, computed once, so later visionAngle edits are ignored. 270 gives -0.5,
        // 180 gives 0 and 360 gives -1.
        sinVisionAngle = 1 - 2 * (visionAngle / 360.0f);
        // Only colliders on this object's own layer are found, which includes its own collider.
        layer = 1 << gameObject.layer;
        StartCoroutine(UpdateNeighbours());
    }

    IEnumerator UpdateNeighbours()
    {
        while (gameObject.activeSelf)
        {
            if (use2D)  GetNeighbours2D();
            else        GetNeighbours3D();
            // updateTime is re-read every loop, and Neighbours can be up to this long out of date.
            yield return new WaitForSeconds(updateTime); //This is to stop a call every frame, which would be quite intensive
        }
    }
    void GetNeighbours3D()
    {
        Collider[] hitColliders = Physics.OverlapSphere(transform.position, visionDistance, layer);
        // The same list instance is rebuilt in place, so a reference held from Neighbours changes
        // with it.
        neighbourList.Clear();
        for (int i = 0; i < hitColliders.Length; i++)
        {
            TestNeighbour(hitColliders[i].gameObject);
        }
    }

    void GetNeighbours2D()
    {
        Collider2D[] hitColliders = Physics2D.OverlapCircleAll(transform.position, visionDistance, layer);
        neighbourList.Clear();
        for (int i = 0; i < hitColliders.Length; i++)
        {
            TestNeighbour(hitColliders[i].gameObject);
        }
    }

    void TestNeighbour(GameObject gObject)
    {
        if (gObject == gameObject) return; //If the object found is itself, don't run any checks (and don't output error)
        AISteering_Vehicle vScript = gObject.GetComponent<AISteering_Vehicle>();
        if (vScript == null)
        {
            Debug.Log("Vision found gameobject without AISteering_Vehicle Script\nEnsure all objects in layer" + gameObject.layer + " have AI_Steering");
            return;
        }

        if (gObject != gameObject)
        {
            // A vehicle at exactly this position gives a zero direction and a dot of 0. It passes
            // whenever the threshold is negative.
            if (Vector3.Dot(GetComponent<AISteering_Vehicle>().vehicleForward, (gObject.transform.position - this.transform.position).normalized) > sinVisionAngle)
                neighbourList.Add(vScript);
        }
    }
}
