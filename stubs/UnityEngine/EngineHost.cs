// Stand-in for the Unity engine: the host side. The program that runs the game registers its
// scenes here, loads one, steps frames, holds keys and sets the head's rotation; the engine's
// life cycle (Awake, OnEnable, Start, FixedUpdate, Update, coroutines, LateUpdate) runs from here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class EngineHost
{
    public const float FrameTime = 1f / 60f;

    public static Action<string> Log = Console.WriteLine;
    public static string DataPath = Path.Combine(Path.GetTempPath(), "engine-data");
    public static Quaternion HeadRotation = Quaternion.identity;
    /// <summary>A build on the engine's own VR (Gear VR): the main camera turns with the tracked head, as in Unity.</summary>
    public static bool VRSupported;

    public static bool QuitRequested { get; private set; }
    public static int SceneIndex { get; private set; } = -1;
    public static string SceneName { get; private set; }

    static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
    static readonly List<GameObject> objects = new List<GameObject>();
    static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
    internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
    internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
    static int pendingScene = -1;
    static bool inFrame;
    static int suspended;
    static float fixedClock;

    internal static bool Suspended => suspended > 0;

    public static void RegisterScene(int index, string name, Action build) => scenes[index] = (name, build);

    /// <summary>Inside a frame the scene changes at its end; from the host, at once.</summary>
    public static void LoadScene(int index)
    {
        pendingScene = index;
        if (!inFrame)
        {
            LoadPending();
        }
    }

    public static void SetKey(KeyCode key, bool down)
    {
        if (down)
        {
            Input.held.Add(key);
        }
        else
        {
            Input.held.Remove(key);
        }
    }

    public static void Step(int frames = 1)
    {
        for (int i = 0; i < frames && !QuitRequested; i++)
        {
            Frame();
        }
    }

    public static void Run(float seconds) => Step((int)Math.Round(seconds / FrameTime));

    /// <summary>Empties the world and the clocks, for a new run.</summary>
    public static void Reset()
    {
        Clear();
        scenes.Clear();
        Time.time = Time.deltaTime = Time.unscaledDeltaTime = Time.realtimeSinceStartup = fixedClock = 0f;
        Time.frameCount = 0;
        Time.timeScale = 1f;
        Input.held.Clear();
        Input.previous.Clear();
        HeadRotation = Quaternion.identity;
        VRSupported = false;
        QuitRequested = false;
        SceneIndex = -1;
        SceneName = null;
    }

    internal static void Quit() => QuitRequested = true;

    internal static IDisposable Suspend()
    {
        suspended++;
        return new Resumer();
    }

    sealed class Resumer : IDisposable
    {
        public void Dispose() => suspended--;
    }

    internal static void Register(GameObject go) => objects.Add(go);
    internal static GameObject[] Objects() => objects.ToArray();

    static void Clear()
    {
        foreach (GameObject go in objects)
        {
            go.destroyed = true;
            go.components.ForEach(c => c.destroyed = true);
        }
        objects.Clear();
        coroutines.Clear();
        loads.Clear();
        Physics.contacts.Clear();
    }

    static void LoadPending()
    {
        int index = pendingScene;
        pendingScene = -1;
        Clear();
        SceneIndex = index;
        SceneName = scenes[index].name;
        using (Suspend())
        {
            scenes[index].build();
        }
        Refresh(objects);
    }

    /// <summary>The object and everything under it, depth first.</summary>
    internal static List<GameObject> Subtree(GameObject root)
    {
        var list = new List<GameObject> { root };
        root.transform.children.ForEach(c => list.AddRange(Subtree(c.gameObject)));
        return list;
    }

    internal static void ChangeHierarchy(GameObject root, Action change)
    {
        change();
        if (!Suspended)
        {
            Refresh(Subtree(root));
        }
    }

    /// <summary>
    /// Tells the scripts of each object whose active state changed: Awake (the first time) and
    /// OnEnable when it becomes active; OnDisable, and its coroutines end, when it stops.
    /// </summary>
    static void Refresh(IEnumerable<GameObject> gos)
    {
        foreach (GameObject go in gos.ToArray())
        {
            bool now = go.activeInHierarchy;
            if (now == go.live)
            {
                continue;
            }
            go.live = now;
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
            {
                if (now && !mb.awoken)
                {
                    Wake(mb);
                }
                else if (mb.awoken && mb.enabled)
                {
                    Send(mb, now ? "OnEnable" : "OnDisable");
                }
                if (!now)
                {
                    mb.StopAllCoroutines();
                }
            }
        }
    }

    internal static void Wake(MonoBehaviour mb)
    {
        mb.awoken = true;
        Send(mb, "Awake");
        if (mb.enabled && mb.gameObject.activeInHierarchy)
        {
            Send(mb, "OnEnable");
        }
    }

    /// <summary>The message method of the most derived class that declares it, as Unity finds it.</summary>
    static MethodInfo FindMessage(Type type, string name)
    {
        if (!messages.TryGetValue((type, name), out MethodInfo found))
        {
            for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            }
            messages[(type, name)] = found;
        }
        return found;
    }

    /// <summary>Calls a message method if the script has one; an exception is logged, as the engine does.</summary>
    internal static bool Send(MonoBehaviour mb, string name, object arg = null)
    {
        MethodInfo m = FindMessage(mb.GetType(), name);
        if (m == null)
        {
            return false;
        }
        Type p = m.GetParameters().FirstOrDefault()?.ParameterType;
        object[] args = p == null ? null : new[] { arg is IConvertible && !p.IsInstanceOfType(arg) ? Convert.ChangeType(arg, p) : arg };
        Run(mb, () => m.Invoke(mb, args));
        return true;
    }

    internal static bool Run(Object context, Action action)
    {
        try
        {
            action();
            return true;
        }
        catch (Exception e)
        {
            Log("Exception in " + context + ": " + (e is TargetInvocationException ? e.InnerException : e));
            return false;
        }
    }

    static IEnumerable<T> Live<T>() where T : Component =>
        Objects().Where(go => go.live).SelectMany(go => go.GetComponents<T>())
            .Where(c => c.gameObject.live && !c.destroyed && (!(c is Behaviour b) || b.enabled));

    static void Broadcast(string message)
    {
        foreach (MonoBehaviour mb in Live<MonoBehaviour>().Where(mb => mb.started))
        {
            Send(mb, message);
        }
    }

    static void Frame()
    {
        inFrame = true;
        Time.frameCount++;
        Time.unscaledDeltaTime = FrameTime;
        Time.realtimeSinceStartup += FrameTime;
        float dt = FrameTime * Time.timeScale;
        Time.time += dt;
        if (VRSupported && Camera.main != null)
        {
            Camera.main.transform.localRotation = HeadRotation;
        }

        MonoBehaviour[] starting;
        while ((starting = Live<MonoBehaviour>().Where(mb => !mb.started).ToArray()).Length > 0)
        {
            foreach (MonoBehaviour mb in starting)
            {
                mb.started = true;
                Send(mb, "Start");
            }
        }

        for (fixedClock += dt; fixedClock >= Time.fixedDeltaTime; fixedClock -= Time.fixedDeltaTime)
        {
            Time.deltaTime = Time.fixedDeltaTime;
            Broadcast("FixedUpdate");
            Physics.Step(Time.fixedDeltaTime);
        }
        Time.deltaTime = dt;

        Broadcast("Update");
        foreach (Coroutine c in coroutines.ToArray().Where(c => !c.done && c.Ready()))
        {
            c.Resume();
        }
        coroutines.RemoveAll(c => c.done);
        Broadcast("LateUpdate");
        foreach (Component c in Live<Component>())
        {
            Run(c, c.EngineUpdate);
        }

        // An asynchronous load takes about half a second, and holds at 0.9 until it may activate,
        // at the earliest a frame after it got there.
        foreach (AsyncOperation op in loads.ToArray())
        {
            bool loaded = op.progress >= 0.9f;
            op.progress = Math.Min(0.9f, op.progress + FrameTime * 1.8f);
            if (loaded && op.allowSceneActivation)
            {
                op.progress = 1f;
                op.isDone = true;
                loads.Remove(op);
                pendingScene = op.sceneIndex;
            }
        }

        Input.previous.Clear();
        Input.previous.UnionWith(Input.held);
        inFrame = false;
        if (pendingScene >= 0)
        {
            LoadPending();
        }
    }
}
