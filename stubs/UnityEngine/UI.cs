// Stand-in for the Unity engine: UI (Graphic, Image, Text, Canvas, CanvasRenderer, RectTransform).
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
    }

    /// <summary>Keeps the alpha a Graphic is drawn with.</summary>
    public class CanvasRenderer : Component
    {
        float alpha = 1f;

        public float GetAlpha() => alpha;

        public void SetAlpha(float value) => alpha = value;
    }

    public class RectTransform : Transform
    {
        /// <summary>Anchors and pivot centred: the local position.</summary>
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

        /// <summary>The material set, or one default shared by every graphic (no copy).</summary>
        public Material material { get => m_Material ?? (defaultMaterial ??= new Material()); set => m_Material = value; }

        public CanvasRenderer canvasRenderer => GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>();

        /// <summary>Tweens the canvas renderer's alpha over duration seconds (0: at once).</summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            fadeFrom = canvasRenderer.GetAlpha();
            fadeTo = alpha;
            fadeDuration = duration;
            fadeElapsed = 0f;
            fadeUnscaled = ignoreTimeScale;
            fading = true;
            if (duration <= 0f)
            {
                EngineUpdate();
            }
        }

        internal override void EngineUpdate()
        {
            if (fading)
            {
                fadeElapsed += fadeUnscaled ? Time.unscaledDeltaTime : Time.deltaTime;
                float t = fadeDuration > 0f ? Mathf.Clamp01(fadeElapsed / fadeDuration) : 1f;
                canvasRenderer.SetAlpha(Mathf.Lerp(fadeFrom, fadeTo, t));
                fading = t < 1f;
            }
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
