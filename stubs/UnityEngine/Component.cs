// Stand-in for the Unity engine: Component, Behaviour and MonoBehaviour with its coroutines.
using System.Collections;

namespace UnityEngine;

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public string tag { get => gameObject.tag; set => gameObject.tag = value; }

    public override string name
    {
        get => gameObject.name;
        set => gameObject.name = value;
    }

    /// <summary>Called by the engine once a frame, after LateUpdate, while active (and enabled).</summary>
    internal virtual void EngineUpdate()
    {
    }

    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public T[] GetComponents<T>() => gameObject.GetComponents<T>();
    public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
    public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
    public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
    public T[] GetComponentsInParent<T>(bool includeInactive = false) => gameObject.GetComponentsInParent<T>(includeInactive);
    public bool CompareTag(string otherTag) => gameObject.CompareTag(otherTag);

    public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
    {
        gameObject.SendMessageUpwards(methodName, value, options);
    }
}

public class Behaviour : Component
{
    bool isEnabled = true;

    public bool enabled
    {
        get => isEnabled;
        set
        {
            if (isEnabled == value)
            {
                return;
            }
            isEnabled = value;
            if (this is MonoBehaviour mb && mb.awoken && gameObject.activeInHierarchy && !EngineHost.Suspended)
            {
                EngineHost.Send(mb, value ? "OnEnable" : "OnDisable");
            }
        }
    }
}

public class MonoBehaviour : Behaviour
{
    internal bool awoken;
    internal bool started;

    /// <summary>Runs the routine up to its first yield now; the engine resumes it each frame.</summary>
    public Coroutine StartCoroutine(IEnumerator routine)
    {
        // Nothing here checks that the object is active, whereas Unity refuses to start a
        // coroutine on an inactive GameObject and logs an error.
        var c = new Coroutine(this, routine);
        EngineHost.coroutines.Add(c);
        c.Resume();
        return c;
    }

    public void StopAllCoroutines() => EngineHost.coroutines.FindAll(c => c.owner == this).ForEach(c => c.done = true);
}
