using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's health and its HUD indicator. The enemies' shots and missiles send Impacto; a hit
/// shakes the camera, and at zero the ship explodes.
/// </summary>
public class VidaPlayer : MonoBehaviour {

	public float vida = 100f;
	public Image indicadorVida;
	public AudioSource audioMisil;
	public ShakeCustom shakeCamara;

	private float maxVida;
	private Cabina cabina;

	void Awake() {
		maxVida = vida;
		cabina = GetComponent<Cabina> ();
	}

	private void ActualizarIndicador() {
		indicadorVida.fillAmount = vida / maxVida;
	}

	/// <summary>
	/// porcentaje is a share of the maximum, e.g. 0.2 adds 20 of 100, capped at the maximum.
	/// </summary>
	public void RestaurarVida(float porcentaje) {
		vida = Mathf.Min (vida + maxVida * porcentaje, maxVida);
		ActualizarIndicador ();
	}

	public void SonidoMisilCogido() {
		audioMisil.Play ();
	}

	public void Impacto(float dmg) {
		if (cabina.IsPlayerMuerto ()) {
			return;
		}

		vida = Mathf.Max (vida - dmg, 0f);
		ActualizarIndicador ();
		if (vida > 0f) {
			shakeCamara.Shake ();
		} else {
			cabina.SetPlayerMuerto (true);
		}
	}
}
