/*
 * Component that only adds a "Control Script/Rift Mouse Look" entry to the component menu; it has
 * no behavior.
 */
using UnityEngine;

[AddComponentMenu("Control Script/Rift Mouse Look")]
public class VRMouseLook : MonoBehaviour {
}
