// Stand-in for the Unity engine: GameObject, its components, tags, layers and activation.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public sealed class GameObject : Object
{
    internal readonly List<Component> components = new List<Component>();
    bool active = true;
    internal bool live;

    public string tag = "Untagged";
    /// <summary>
    /// This is a plain field that takes any int, whereas Unity accepts only layers 0 to 31.
    /// </summary>
    public int layer;

    public GameObject(string name)
    {
        this.name = name;
        Attach(new Transform());
        EngineHost.Register(this);
        // Made while the game runs, it is live at once; a scene's objects go live when it is laid out.
        live = !EngineHost.Suspended;
    }

    public Transform transform { get; private set; }
    public bool activeSelf => active;
    public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    void Attach(Component c)
    {
        c.gameObject = this;
        if (c is Transform t)
        {
            transform = t;
        }
        components.Add(c);
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    /// <summary>A Transform type replaces the object's Transform (a RectTransform for UI).</summary>
    public Component AddComponent(Type type)
    {
        if (type == typeof(Transform))
        {
            return transform;
        }
        var c = (Component)Activator.CreateInstance(type, true);
        if (c is Transform t)
        {
            Transform old = transform;
            t.localPosition = old.localPosition;
            t.localRotation = old.localRotation;
            t.localScale = old.localScale;
            old.children.ToList().ForEach(child => child.SetParent(t, false));
            if (old.parentTransform != null)
            {
                old.parentTransform.children[old.parentTransform.children.IndexOf(old)] = t;
                t.parentTransform = old.parentTransform;
            }
            components.Remove(old);
            Attach(t);
            return t;
        }
        Attach(c);
        if (c is MonoBehaviour mb && activeInHierarchy && !EngineHost.Suspended)
        {
            EngineHost.Wake(mb);
        }
        return c;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public T[] GetComponents<T>() => components.OfType<T>().ToArray();
    public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
    public T GetComponentInParent<T>() => GetComponentsInParent<T>().FirstOrDefault();
    /// <summary>
    /// Any string compares here, whereas Unity logs an error when the tag is not defined in the
    /// project's tag list.
    /// </summary>
    public bool CompareTag(string otherTag) => tag == otherTag;

    /// <summary>Depth first, this object first; inactive objects only when asked.</summary>
    public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
        EngineHost.Subtree(this).Where(go => includeInactive || go.activeInHierarchy).SelectMany(go => go.GetComponents<T>()).ToArray();

    IEnumerable<GameObject> Ancestors()
    {
        for (Transform t = transform; t != null; t = t.parent)
        {
            yield return t.gameObject;
        }
    }

    /// <summary>This object first, then each parent; only active objects unless asked.</summary>
    public T[] GetComponentsInParent<T>(bool includeInactive = false) =>
        Ancestors().Where(go => includeInactive || go.activeInHierarchy).SelectMany(go => go.GetComponents<T>()).ToArray();

    public void SetActive(bool value)
    {
        if (active != value)
        {
            EngineHost.ChangeHierarchy(this, () => active = value);
        }
    }

    /// <summary>Calls the method on every script of this object and its parents.</summary>
    public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
    {
        bool received = false;
        foreach (MonoBehaviour mb in Ancestors().ToArray().SelectMany(go => go.GetComponents<MonoBehaviour>()))
        {
            received |= EngineHost.Send(mb, methodName, value);
        }
        if (!received && options == SendMessageOptions.RequireReceiver)
        {
            Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    /// <summary>
    /// An undefined tag just gives null here, whereas Unity throws for a tag that is not defined.
    /// </summary>
    public static GameObject FindGameObjectWithTag(string tag) => EngineHost.Objects().FirstOrDefault(go => go.tag == tag && go.activeInHierarchy);
}
