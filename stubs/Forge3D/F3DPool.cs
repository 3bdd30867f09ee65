// Stand-in for Forge3D: F3DPool, which reuses despawned copies of each prefab.
using System.Collections.Generic;
using UnityEngine;

public class F3DPool : MonoBehaviour
{
    public static F3DPool instance;

    readonly Dictionary<Transform, List<Transform>> copies = new();

    void Awake() => instance = this;

    public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot) => Spawn(prefab, pos, rot, null);

    public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot, Transform parent)
    {
        if (prefab == null) return null;
        if (!copies.TryGetValue(prefab, out List<Transform> list)) copies[prefab] = list = new List<Transform>();
        list.RemoveAll(t => t == null);

        Transform copy = list.Find(t => !t.gameObject.activeSelf);
        if (copy == null)
        {
            copy = Instantiate(prefab, pos, rot);
            list.Add(copy);
            copy.SetParent(parent, true);
            return copy;
        }
        // A reused copy gets its pose first, so its OnEnable sees it.
        copy.SetParent(parent, true);
        (copy.position, copy.rotation) = (pos, rot);
        copy.gameObject.SetActive(true);
        return copy;
    }

    public void Despawn(Transform copy)
    {
        if (copy != null) copy.gameObject.SetActive(false);
    }
}
