// Stand-in for the Unity engine: UI (Graphic, Image, Text, Canvas, CanvasRenderer, RectTransform).
namespace UnityEngine
{
    public class Canvas : Behaviour { }

    // Keeps the alpha a Graphic is drawn with.
    public class CanvasRenderer : Component
    {
        float alpha = 1f;

        public float GetAlpha() => alpha;
        public void SetAlpha(float value) => alpha = value;
    }

    public class RectTransform : Transform
    {
        // Anchors and pivot centred: the local position.
        public Vector3 anchoredPosition3D { get => localPosition; set => localPosition = value; }
    }
}

namespace UnityEngine.UI
{
    using System;

    public abstract class Graphic : Behaviour
    {
        static Material defaultMaterial;

        public Color color = Color.white;
        Material m_Material;
        [NonSerialized] float fadeFrom, fadeTo, fadeDuration, fadeElapsed;
        [NonSerialized] bool fading, fadeUnscaled;

        // The material set, or one default shared by every graphic (no copy).
        public Material material { get => m_Material ?? (defaultMaterial ??= new Material()); set => m_Material = value; }

        public CanvasRenderer canvasRenderer => GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>();

        // Tweens the canvas renderer's alpha over duration seconds (0: at once).
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            (fadeFrom, fadeTo, fadeDuration, fadeElapsed) = (canvasRenderer.GetAlpha(), alpha, duration, 0f);
            fadeUnscaled = ignoreTimeScale;
            fading = true;
            if (duration <= 0f) EngineUpdate();
        }

        internal override void EngineUpdate()
        {
            if (!fading) return;
            fadeElapsed += fadeUnscaled ? Time.unscaledDeltaTime : Time.deltaTime;
            float t = fadeDuration > 0f ? Mathf.Clamp01(fadeElapsed / fadeDuration) : 1f;
            canvasRenderer.SetAlpha(Mathf.Lerp(fadeFrom, fadeTo, t));
            fading = t < 1f;
        }
    }

    public class Image : Graphic
    {
        float m_FillAmount = 1f;

        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
    }

    public class Text : Graphic
    {
        public string text = "";
    }
}
