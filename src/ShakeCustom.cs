/*
 * Wraps EZCameraShake's CameraShaker. Shake fires a one-shot shake scaled by a strength factor.
 * StartShake begins a sustained shake that Stop fades out over fadeOut seconds.
 */
using UnityEngine;
using EZCameraShake;

public class ShakeCustom : MonoBehaviour {
	public bool showGUI;
	public Vector3 posInf = new Vector3(0.25f, 0.25f, 0.25f);
	public Vector3 rotInf = new Vector3(1, 1, 1);
	public float magn = 1;
	public float rough = 1;
	public float fadeIn = 0.1f;
	public float fadeOut = 2;
	public bool startInicio = true;

	private bool showList;
	private bool modValues=true;
	private CameraShakeInstance shake;

	void Start(){
		if (startInicio) {
			StartShake ();
		}
        
	}
	
	delegate float Slider(float val, string prefix, float min, float max, int pad = 4);




	public void Shake(float fuerza){
		// The strength multiplies both magnitude and roughness: magn 1, rough 1 and fuerza 2 give
		// 2 and 2.
		CameraShakeInstance nextShake = CameraShaker.Instance.ShakeOnce(magn*fuerza, rough*fuerza, fadeIn, fadeOut);
		nextShake.PositionInfluence = posInf;
		nextShake.RotationInfluence = rotInf;
	}

	public void Shake(){
		Shake (1);
	}

	public void StartShake(){
		// DeleteOnInactive is false so the instance is kept after it goes inactive.
		shake = CameraShaker.Instance.StartShake(magn, rough, fadeIn);
		shake.DeleteOnInactive = false;
		shake.ScaleMagnitude = magn;
		shake.ScaleRoughness = rough;
		shake.PositionInfluence = posInf;
		shake.RotationInfluence = rotInf;
	}

	/// <summary>
	/// Needs a prior StartShake call, since shake is assigned only there.
	/// </summary>
	public void Stop(){
		shake.StartFadeOut(fadeOut);
	}
}
