// Stand-in for the Unity engine: Material, Renderer, MeshRenderer, Bounds, Skybox, RenderSettings, ShaderVariantCollection.
using System;
using System.Collections.Generic;

namespace UnityEngine;

// Named shader colours and floats; an unset one reads zero.
public class Material : Object
{
    readonly Dictionary<string, Color> colors = new();
    readonly Dictionary<string, float> floats = new();

    public Material() { }

    public Material(Material source)
    {
        colors = new(source.colors);
        floats = new(source.floats);
    }

    public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
    public Color GetColor(string name) => colors.TryGetValue(name, out Color c) ? c : Color.clear;
    public void SetColor(string name, Color value) => colors[name] = value;
    public float GetFloat(string name) => floats.TryGetValue(name, out float f) ? f : 0f;
    public void SetFloat(string name, float value) => floats[name] = value;
}

public class Renderer : Component
{
    public bool enabled = true;
    Material m_Material;
    [NonSerialized] bool instanced; // a copied renderer makes its own copy on first read

    public Material sharedMaterial
    {
        get => m_Material;
        set => (m_Material, instanced) = (value, false);
    }

    // As Unity: the first read swaps in a copy of the shared material, for this renderer only.
    public Material material
    {
        get
        {
            if (!instanced)
            {
                m_Material = m_Material != null ? new Material(m_Material) : new Material();
                instanced = true;
            }
            return m_Material;
        }
    }

    // A unit mesh: centred on the object, sized by its world scale.
    public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
}

public class MeshRenderer : Renderer { }

public struct Bounds
{
    public Vector3 center, extents;

    public Bounds(Vector3 center, Vector3 size) => (this.center, extents) = (center, size * 0.5f);
}

public class Skybox : Behaviour
{
    public Material material;
}

public static class RenderSettings
{
    public static Material skybox;
}

public class ShaderVariantCollection : Object
{
    public bool isWarmedUp { get; private set; }

    // No renderer here, so nothing to warm.
    public void WarmUp() => isWarmedUp = true;
}
