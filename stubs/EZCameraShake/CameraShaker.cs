// Stand-in for EZCameraShake: CameraShaker, which moves the camera's local pose by the live shakes.
using System.Collections.Generic;
using UnityEngine;

namespace EZCameraShake;

public class CameraShaker : MonoBehaviour
{
    public static CameraShaker Instance;

    readonly List<CameraShakeInstance> shakes = new();
    Vector3 restPosition, restRotation;

    void Awake() => Instance = this;

    /// <summary>
    /// The rest pose here is the camera's local pose at Start. EZCameraShake instead adds the shake
    /// to public rest offsets that default to zero.
    /// </summary>
    void Start() => (restPosition, restRotation) = (transform.localPosition, transform.localEulerAngles);

    // Sustained: it fades in and holds until StartFadeOut.
    public CameraShakeInstance StartShake(float magnitude, float roughness, float fadeInTime) =>
        Add(new CameraShakeInstance(magnitude, roughness, fadeInTime, 0f, true));

    public CameraShakeInstance ShakeOnce(float magnitude, float roughness, float fadeInTime, float fadeOutTime) =>
        Add(new CameraShakeInstance(magnitude, roughness, fadeInTime, fadeOutTime, false));

    CameraShakeInstance Add(CameraShakeInstance shake)
    {
        shakes.Add(shake);
        return shake;
    }

    void Update()
    {
        Vector3 pos = Vector3.zero, rot = Vector3.zero;
        for (int i = shakes.Count - 1; i >= 0; i--)
        {
            CameraShakeInstance s = shakes[i];
            Vector3 a = s.Step(Time.deltaTime), p = s.PositionInfluence, r = s.RotationInfluence;
            pos += new Vector3(a.x * p.x, a.y * p.y, a.z * p.z);
            rot += new Vector3(a.x * r.x, a.y * r.y, a.z * r.z);
            if (s.IsInactive && s.DeleteOnInactive) shakes.RemoveAt(i);
        }
        transform.localPosition = restPosition + pos;
        transform.localEulerAngles = restRotation + rot;
    }
}
