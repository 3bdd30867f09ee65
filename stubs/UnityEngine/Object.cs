// Stand-in for the Unity engine: Object, with Destroy, Instantiate, FindObjectOfType and the
// "destroyed equals null" rule.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    internal bool destroyed;

    public virtual string name { get; set; } = "";

    static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
    public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);
    public static implicit operator bool(Object o) => !IsNull(o);
    public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
    public override int GetHashCode() => base.GetHashCode();
    /// <summary>
    /// The short type name is used here, whereas Unity writes the full name, such as
    /// UnityEngine.GameObject.
    /// </summary>
    public override string ToString() => name + " (" + GetType().Name + ")";

    public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

    /// <summary>Components on active objects only.</summary>
    public static T[] FindObjectsOfType<T>() where T : Object =>
        EngineHost.Objects().Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<T>()).ToArray();

    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
    {
        return Clone(original, go =>
        {
            go.transform.position = position;
            go.transform.rotation = rotation;
        });
    }

    public static T Instantiate<T>(T original) where T : Object => Clone(original, null);

    /// <summary>
    /// Copies the GameObject tree of original with new components: public and [SerializeField]
    /// fields are copied (an engine component's whole state), and references into the copied
    /// tree point at the copies. A prefab is an inactive GameObject, so the copy is made active.
    /// </summary>
    static T Clone<T>(T original, Action<GameObject> place) where T : Object
    {
        GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
        var map = new Dictionary<Object, Object>();
        GameObject copy;
        using (EngineHost.Suspend())
        {
            copy = CloneTree(source, map);
            copy.SetActive(false);
            foreach (var pair in map.Where(p => p.Key is Component).ToList())
            {
                CopyFields((Component)pair.Key, (Component)pair.Value, map);
            }
            copy.name = source.name + "(Clone)";
            place?.Invoke(copy);
        }
        // The copy is always made active here, even when the original is inactive, whereas Unity's
        // Instantiate keeps the original's active state.
        copy.SetActive(true);
        return (T)map[original];
    }

    static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
    {
        var go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
        go.SetActive(source.activeSelf);
        map[source] = go;
        foreach (Component c in source.components)
        {
            map[c] = go.AddComponent(c.GetType());
        }
        go.transform.localPosition = source.transform.localPosition;
        go.transform.localRotation = source.transform.localRotation;
        go.transform.localScale = source.transform.localScale;
        foreach (Transform child in source.transform.children)
        {
            CloneTree(child.gameObject, map).transform.SetParent(go.transform, false);
        }
        return go;
    }

    static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
    {
        if (from is Behaviour b)
        {
            ((Behaviour)to).enabled = b.enabled;
        }
        bool native = from.GetType().Namespace?.StartsWith("UnityEngine") == true;
        for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Transform); t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if ((native || f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)))
                {
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }
    }

    static object Remap(object value, Dictionary<Object, Object> map)
    {
        if (value is Object o)
        {
            return map.TryGetValue(o, out Object copy) ? copy : o;
        }
        if (value is Array array)
        {
            var result = (Array)array.Clone();
            for (int i = 0; i < result.Length; i++)
            {
                result.SetValue(Remap(result.GetValue(i), map), i);
            }
            return result;
        }
        if (value is IList list && value.GetType().IsGenericType)
        {
            var result = (IList)Activator.CreateInstance(value.GetType());
            foreach (object item in list)
            {
                result.Add(Remap(item, map));
            }
            return result;
        }
        // Any other reference, such as an instance of a serializable class, is shared with the
        // original here, whereas Unity's Instantiate copies such objects by value.
        return value;
    }
}

public class SerializeField : Attribute
{
}

public class RangeAttribute : Attribute
{
    /// <summary>
    /// The bounds are dropped here, whereas Unity's RangeAttribute keeps them as its min and max
    /// fields.
    /// </summary>
    public RangeAttribute(float min, float max)
    {
    }
}

public class AddComponentMenu : Attribute
{
    public AddComponentMenu(string menuName)
    {
    }
}

public enum Space { World, Self }

public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
