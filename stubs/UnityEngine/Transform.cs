// Stand-in for the Unity engine: Transform, a pose in a tree of parents and children.
using System.Collections.Generic;

namespace UnityEngine;

public class Transform : Component
{
    internal Transform parentTransform;
    internal readonly List<Transform> children = new List<Transform>();

    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;
    public Vector3 localScale = Vector3.one;

    public Transform parent { get => parentTransform; set => SetParent(value); }
    public Vector3 forward => rotation * Vector3.forward;

    public Vector3 position
    {
        get => parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition);
        set => localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
    }

    public Quaternion rotation
    {
        get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
        set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
    }

    public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }

    /// <summary>
    /// Multiplies the scales axis by axis up the parent chain and ignores every rotation. Unity
    /// reads lossyScale from the world matrix, so under a rotated parent with non-uniform scale the
    /// two give different values.
    /// </summary>
    public Vector3 lossyScale => Scale(parentTransform == null ? Vector3.one : parentTransform.lossyScale, localScale);

    static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);

    public Vector3 TransformPoint(Vector3 p)
    {
        Vector3 local = localPosition + localRotation * Scale(p, localScale);
        return parentTransform == null ? local : parentTransform.TransformPoint(local);
    }

    public Vector3 InverseTransformPoint(Vector3 p)
    {
        Vector3 v = Quaternion.Inverse(localRotation) * ((parentTransform == null ? p : parentTransform.InverseTransformPoint(p)) - localPosition);
        return new Vector3(v.x / localScale.x, v.y / localScale.y, v.z / localScale.z);
    }

    public void SetParent(Transform newParent) => SetParent(newParent, true);

    /// <summary>With worldPositionStays false the local pose is kept, now relative to the new parent.</summary>
    public void SetParent(Transform newParent, bool worldPositionStays)
    {
        Vector3 pos = position;
        Quaternion rot = rotation;
        EngineHost.ChangeHierarchy(gameObject, () =>
        {
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
        });
        if (worldPositionStays)
        {
            position = pos;
            rotation = rot;
        }
    }

    public void Translate(Vector3 translation, Space relativeTo = Space.Self) =>
        position += relativeTo == Space.World ? translation : rotation * translation;

    public void LookAt(Vector3 worldPosition)
    {
        if ((worldPosition - position).sqrMagnitude > 0f)
        {
            rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up);
        }
    }

    /// <summary>A child by name, or by a path of names split by '/'.</summary>
    public Transform FindChild(string path)
    {
        Transform t = this;
        foreach (string part in path.Split('/'))
        {
            t = t?.children.Find(c => c.name == part);
        }
        return t;
    }
}
