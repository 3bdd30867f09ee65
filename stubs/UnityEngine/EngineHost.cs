// Stand-in for the Unity engine: the host side. The program that runs the game registers its
// scenes here, loads one, steps frames, holds keys and sets the head's rotation; the engine's
// life cycle (Awake, OnEnable, Start, FixedUpdate, Update, coroutines, LateUpdate) runs from here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        public const float FrameTime = 1f / 60f;

        public static Action<string> Log = Console.WriteLine;
        public static string DataPath = Path.Combine(Path.GetTempPath(), "engine-data");
        public static Quaternion HeadRotation = Quaternion.identity;

        public static bool QuitRequested { get; private set; }
        public static int SceneIndex { get; private set; } = -1;
        public static string SceneName { get; private set; }

        static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(GameObject go, float time)> toDestroy = new List<(GameObject, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static int pendingScene = -1;
        static bool inFrame;
        static int suspended;
        static float fixedClock;

        internal static bool Suspended
        {
            get { return suspended > 0; }
        }

        public static void RegisterScene(int index, string name, Action build)
        {
            scenes[index] = (name, build);
        }

        /// <summary>Inside a frame the scene changes at its end; from the host, at once.</summary>
        public static void LoadScene(int index)
        {
            if (inFrame)
            {
                pendingScene = index;
            }
            else
            {
                LoadNow(index);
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

        public static void Run(float seconds)
        {
            Step((int)Math.Round(seconds / FrameTime));
        }

        /// <summary>Empties the world and the clocks, for a new run.</summary>
        public static void Reset()
        {
            Clear();
            scenes.Clear();
            Time.time = Time.deltaTime = Time.unscaledDeltaTime = Time.unscaledTime = Time.realtimeSinceStartup = 0f;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            Time.fixedDeltaTime = 0.02f;
            fixedClock = 0f;
            Input.held.Clear();
            Input.previous.Clear();
            HeadRotation = Quaternion.identity;
            QuitRequested = false;
            SceneIndex = -1;
            SceneName = null;
        }

        internal static void Quit()
        {
            QuitRequested = true;
        }

        internal static IDisposable Suspend()
        {
            suspended++;
            return new Resumer();
        }

        sealed class Resumer : IDisposable
        {
            public void Dispose()
            {
                suspended--;
            }
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        internal static IEnumerable<GameObject> Objects()
        {
            return objects.Where(go => !go.destroyed).ToArray();
        }

        internal static void DestroyLater(GameObject go, float delay)
        {
            toDestroy.Add((go, Time.time + delay));
        }

        static void Clear()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            toDestroy.Clear();
            coroutines.Clear();
            loads.Clear();
            Physics.contacts.Clear();
            pendingScene = -1;
        }

        static void LoadNow(int index)
        {
            Clear();
            SceneIndex = index;
            SceneName = scenes[index].name;
            using (Suspend())
            {
                scenes[index].build();
            }
            Refresh(objects);
        }

        static List<GameObject> Subtree(GameObject root)
        {
            var list = new List<GameObject> { root };
            for (int i = 0; i < list.Count; i++)
            {
                list.AddRange(list[i].transform.children.Select(c => c.gameObject));
            }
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
        internal static bool Send(MonoBehaviour mb, string name, object arg = null, bool withArg = false)
        {
            MethodInfo m = FindMessage(mb.GetType(), name);
            if (m == null)
            {
                return false;
            }
            ParameterInfo[] ps = m.GetParameters();
            object[] args = null;
            if (ps.Length == 1)
            {
                Type p = ps[0].ParameterType;
                args = new[] { arg is IConvertible && !p.IsInstanceOfType(arg) ? Convert.ChangeType(arg, p) : arg };
            }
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
                Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                Log("Exception in " + context + ": " + inner);
                return false;
            }
        }

        static IEnumerable<MonoBehaviour> Live(bool startedOnly)
        {
            foreach (GameObject go in objects.ToArray())
            {
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (go.live && !mb.destroyed && mb.enabled && (mb.started || !startedOnly))
                    {
                        yield return mb;
                    }
                }
            }
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour mb in Live(true))
            {
                Send(mb, message);
            }
        }

        static void Frame()
        {
            inFrame = true;
            Time.frameCount++;
            Time.unscaledDeltaTime = FrameTime;
            Time.unscaledTime += FrameTime;
            Time.realtimeSinceStartup += FrameTime;
            float dt = FrameTime * Time.timeScale;
            Time.time += dt;

            MonoBehaviour[] starting;
            while ((starting = Live(false).Where(mb => !mb.started).ToArray()).Length > 0)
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
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!c.done && c.Ready())
                {
                    c.Resume();
                }
            }
            coroutines.RemoveAll(c => c.done);
            Broadcast("LateUpdate");
            foreach (GameObject go in objects.ToArray())
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (go.live && !c.destroyed && (!(c is Behaviour b) || b.enabled))
                    {
                        Run(c, c.EngineUpdate);
                    }
                }
            }

            foreach (AsyncOperation op in loads.ToArray())
            {
                op.progress = Math.Min(0.9f, op.progress + FrameTime * 1.8f);
                if (op.progress >= 0.9f && op.allowSceneActivation)
                {
                    op.progress = 1f;
                    op.isDone = true;
                    loads.Remove(op);
                    pendingScene = op.sceneIndex;
                }
            }

            foreach (var item in toDestroy.Where(d => d.time <= Time.time).ToArray())
            {
                toDestroy.Remove(item);
                Kill(item.go);
            }

            Input.previous.Clear();
            Input.previous.UnionWith(Input.held);
            inFrame = false;
            if (pendingScene >= 0)
            {
                LoadNow(pendingScene);
            }
        }

        static void Kill(GameObject root)
        {
            List<GameObject> tree = Subtree(root);
            root.transform.parentTransform?.children.Remove(root.transform);
            root.transform.parentTransform = null;
            foreach (GameObject go in tree)
            {
                go.destroyed = true;
            }
            Refresh(tree);
            foreach (GameObject go in tree)
            {
                foreach (Component c in go.components)
                {
                    if (c is MonoBehaviour mb && mb.awoken)
                    {
                        Send(mb, "OnDestroy");
                    }
                    c.destroyed = true;
                }
                objects.Remove(go);
            }
        }
    }
}
