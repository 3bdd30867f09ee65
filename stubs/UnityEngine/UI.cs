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
        public Vector3 anchoredPosition3D
        {
            get => localPosition;
            set => localPosition = value;
        }
    }
}

namespace UnityEngine.UI
{
    using System;

    public abstract class Graphic : Behaviour
    {
        static Material defaultMaterial;

        [SerializeField] Color m_Color = Color.white;
        [SerializeField] Material m_Material;
        [NonSerialized] CanvasRenderer canvasRendererComp;
        [NonSerialized] float fadeFrom, fadeTo, fadeDuration, fadeElapsed;
        [NonSerialized] bool fading, fadeUnscaled;

        public virtual Color color
        {
            get => m_Color;
            set => m_Color = value;
        }

        /// <summary>The material set, or one default shared by every graphic (no copy).</summary>
        public virtual Material material
        {
            get => m_Material ?? (defaultMaterial ??= new Material());
            set => m_Material = value;
        }

        public CanvasRenderer canvasRenderer
        {
            get
            {
                if (canvasRendererComp == null)
                {
                    canvasRendererComp = GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>();
                }
                return canvasRendererComp;
            }
        }

        /// <summary>Tweens the canvas renderer's alpha to alpha over duration seconds (0: at once).</summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            fading = false;
            if (duration <= 0f)
            {
                canvasRenderer.SetAlpha(alpha);
                return;
            }
            fadeFrom = canvasRenderer.GetAlpha();
            fadeTo = alpha;
            fadeDuration = duration;
            fadeElapsed = 0f;
            fadeUnscaled = ignoreTimeScale;
            fading = true;
        }

        internal override void EngineUpdate()
        {
            if (!fading)
            {
                return;
            }
            fadeElapsed += fadeUnscaled ? Time.unscaledDeltaTime : Time.deltaTime;
            float t = Mathf.Clamp01(fadeElapsed / fadeDuration);
            canvasRenderer.SetAlpha(Mathf.Lerp(fadeFrom, fadeTo, t));
            fading = t < 1f;
        }
    }

    public class Image : Graphic
    {
        [SerializeField] float m_FillAmount = 1f;

        public float fillAmount
        {
            get => m_FillAmount;
            set => m_FillAmount = Mathf.Clamp01(value);
        }
    }

    public class Text : Graphic
    {
        [SerializeField] string m_Text = "";

        public virtual string text
        {
            get => m_Text;
            set => m_Text = value;
        }
    }
}
