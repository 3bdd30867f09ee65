// Stand-in for EZCameraShake: CameraShakeInstance, one shake that fades in, holds or fades out.
using UnityEngine;

namespace EZCameraShake;

public class CameraShakeInstance
{
    public bool DeleteOnInactive = true;
    public float ScaleMagnitude = 1f;
    public float ScaleRoughness = 1f;
    public Vector3 PositionInfluence = new Vector3(0.15f, 0.15f, 0.15f);
    public Vector3 RotationInfluence = new Vector3(1f, 1f, 1f);

    readonly float magnitude, roughness, fadeInTime;
    float fadeOutTime, fade;
    bool fadingIn, sustain;
    float tick = Random.Range(0f, 100f);

    /// <summary>
    /// This constructor is internal here, so only code in this assembly such as CameraShaker can
    /// create one, whereas EZCameraShake's own constructors are public.
    /// </summary>
    internal CameraShakeInstance(float magnitude, float roughness, float fadeInTime, float fadeOutTime, bool sustain)
    {
        (this.magnitude, this.roughness, this.sustain) = (magnitude, roughness, sustain);
        (this.fadeInTime, this.fadeOutTime) = (fadeInTime, fadeOutTime);
        fadingIn = fadeInTime > 0f;
        fade = fadingIn ? 0f : 1f;
    }

    internal bool IsInactive => !fadingIn && !sustain && fade <= 0f;

    public void StartFadeOut(float fadeOutTime)
    {
        (this.fadeOutTime, fadingIn, sustain) = (fadeOutTime, false, false);
        if (fadeOutTime <= 0f) fade = 0f;
    }

    // Advances the shake and returns its offset this frame, each axis within +-magnitude/2.
    internal Vector3 Step(float dt)
    {
        if (fadingIn)
        {
            fade = Mathf.Min(1f, fade + dt / fadeInTime);
            fadingIn = fade < 1f;
        }
        else if (!sustain)
        {
            fade = fadeOutTime > 0f ? Mathf.Max(0f, fade - dt / fadeOutTime) : 0f;
        }
        tick += dt * roughness * ScaleRoughness;
        Vector3 noise = new Vector3(Mathf.PerlinNoise(tick, 0f), Mathf.PerlinNoise(0f, tick), Mathf.PerlinNoise(tick, tick));
        return (noise - new Vector3(0.5f, 0.5f, 0.5f)) * (magnitude * ScaleMagnitude * fade);
    }
}
