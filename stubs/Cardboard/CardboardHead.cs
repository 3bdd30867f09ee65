// Stand-in for the Cardboard SDK: CardboardHead. Head tracking is the host's: it turns this transform.
using UnityEngine;

public class CardboardHead : MonoBehaviour
{
    // When set, the head keeps the target's pose instead.
    public Transform target;

    void LateUpdate()
    {
        if (target != null) (transform.position, transform.rotation) = (target.position, target.rotation);
    }
}
