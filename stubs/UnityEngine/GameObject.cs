// Stand-in for the Unity engine: GameObject, its components, tags, layers and activation.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;
        internal bool live;

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
            EngineHost.Register(this);
        }

        public Transform transform { get; private set; }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        void Attach(Component c)
        {
            c.gameObject = this;
            if (c is Transform t)
            {
                transform = t;
            }
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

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
                foreach (Transform child in old.children.ToArray())
                {
                    child.SetParent(t, false);
                }
                if (old.parentTransform != null)
                {
                    old.parentTransform.children[old.parentTransform.children.IndexOf(old)] = t;
                    t.parentTransform = old.parentTransform;
                }
                components.Remove(old);
                Attach(t);
                components.Remove(t);
                components.Insert(0, t);
                return t;
            }
            Attach(c);
            if (c is MonoBehaviour mb && activeInHierarchy && !EngineHost.Suspended)
            {
                EngineHost.Wake(mb);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        IEnumerable<GameObject> Tree(bool includeInactive)
        {
            if (includeInactive || activeInHierarchy)
            {
                yield return this;
            }
            foreach (Transform child in transform.children)
            {
                foreach (GameObject go in child.gameObject.Tree(includeInactive))
                {
                    yield return go;
                }
            }
        }

        IEnumerable<GameObject> Ancestors()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                yield return t.gameObject;
            }
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        }

        /// <summary>Depth first, this object first; inactive objects only when asked.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return Tree(includeInactive).SelectMany(go => go.components.OfType<T>()).ToArray();
        }

        public T GetComponentInParent<T>()
        {
            return GetComponentsInParent<T>().FirstOrDefault();
        }

        /// <summary>This object first, then each parent; only active objects.</summary>
        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            return Ancestors().Where(go => includeInactive || go.activeInHierarchy).SelectMany(go => go.components.OfType<T>()).ToArray();
        }

        public bool CompareTag(string otherTag)
        {
            return tag == otherTag;
        }

        public void SetActive(bool value)
        {
            if (active != value)
            {
                EngineHost.ChangeHierarchy(this, () => active = value);
            }
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (MonoBehaviour mb in GetComponents<MonoBehaviour>())
            {
                received |= EngineHost.Send(mb, methodName, value, true);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (GameObject go in Ancestors().ToArray())
            {
                foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
                {
                    received |= EngineHost.Send(mb, methodName, value, true);
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return EngineHost.Objects().Where(go => go.tag == tag && go.activeInHierarchy).ToArray();
        }
    }
}
