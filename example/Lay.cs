// Helpers that lay out a scene in code, as the engine's scene files would: objects, components
// with their inspector values, colliders, UI, and blank placeholder art.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Lay
{
    public static GameObject Obj(string name, Transform parent = null, Vector3 position = default(Vector3), string tag = null, int layer = 0)
    {
        var go = new GameObject(name) { layer = layer };
        if (tag != null)
        {
            go.tag = tag;
        }
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        go.transform.localPosition = position;
        return go;
    }

    /// <summary>A prefab: an inactive object that the pool copies.</summary>
    public static GameObject Prefab(string name, int layer = 0, string tag = null)
    {
        GameObject go = Obj(name, null, default(Vector3), tag, layer);
        go.SetActive(false);
        return go;
    }

    public static T Add<T>(this GameObject go, Action<T> set = null) where T : Component
    {
        T c = go.AddComponent<T>();
        set?.Invoke(c);
        return c;
    }

    public static SphereCollider Sphere(this GameObject go, float radius, bool trigger = false)
    {
        return go.Add<SphereCollider>(c => { c.radius = radius; c.isTrigger = trigger; });
    }

    public static MeshRenderer Mesh(this GameObject go, Color color)
    {
        return go.Add<MeshRenderer>(r => r.sharedMaterial = new Material { color = color });
    }

    public static GameObject Ui(string name, Transform parent, Vector3 position = default(Vector3))
    {
        GameObject go = Obj(name, parent, position);
        go.Add<RectTransform>();
        return go;
    }

    public static Image Img(string name, Transform parent, Vector3 position = default(Vector3))
    {
        return Ui(name, parent, position).Add<Image>(i => i.material = new Material());
    }

    public static Text Txt(string name, Transform parent, string text)
    {
        return Ui(name, parent).Add<Text>(t => t.text = text);
    }

    /// <summary>A gaze button: an empty fill Image, and under it the button's own Image, a sphere on the UI layer (5) and the script.</summary>
    public static T Button<T>(string name, Transform parent, Vector3 at, float radius, ControlCursor cursor) where T : MenuButton
    {
        Image fill = Img(name + "Fill", parent, at);
        fill.fillAmount = 0f;
        GameObject button = Img(name, fill.transform).gameObject;
        button.layer = 5;
        button.Sphere(radius);
        return button.Add<T>(b => b.controlCursor = cursor);
    }

    /// <summary>A silent clip of the given length.</summary>
    public static AudioClip Clip(string name, float seconds)
    {
        return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
    }

    public static AudioSource Audio(this GameObject go, float seconds)
    {
        return go.Add<AudioSource>(a => a.clip = Clip(go.name, seconds));
    }
}
