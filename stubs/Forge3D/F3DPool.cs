// Stand-in for Forge3D: F3DPool, which reuses despawned copies of each prefab.
using System.Collections.Generic;
using UnityEngine;

public class F3DPool : MonoBehaviour
{
    public static F3DPool instance;

    readonly Dictionary<Transform, List<Transform>> copies = new Dictionary<Transform, List<Transform>>();

    void Awake()
    {
        instance = this;
    }

    public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
    {
        return Spawn(prefab, pos, rot, null);
    }

    public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot, Transform parent)
    {
        if (prefab == null)
        {
            return null;
        }
        List<Transform> list;
        if (!copies.TryGetValue(prefab, out list))
        {
            list = new List<Transform>();
            copies[prefab] = list;
        }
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
        copy.position = pos;
        copy.rotation = rot;
        copy.gameObject.SetActive(true);
        return copy;
    }

    public void Despawn(Transform copy)
    {
        if (copy != null)
        {
            copy.gameObject.SetActive(false);
        }
    }
}
