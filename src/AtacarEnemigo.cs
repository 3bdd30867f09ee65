/*
 * Drives the player ship's automatic gun and its lock-on missiles. Each physics step without a
 * gamepad, a ray from the sight does three things: it starts the shared FX gun on a hit, stops it
 * on a miss, and toggles low-rate fire every 2.15 to 3.75 s. Each frame, the missile crosshair
 * fills while the gun fires or, with a gamepad, while the sight is on target. A full fill, plus
 * button 4 on a gamepad, launches a missile after 1 s through a coroutine. The crosshair then
 * drains, and the ammo count and UI drop by one, until MisilCogido adds a missile back.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class AtacarEnemigo : MonoBehaviour {

	public Transform mirilla;
	public Image misilCrosshair;
	public ControlMisilesUI controlMisilesUI;
	public Transform[] muzzleRocket;
	public AudioSource beepMisil;

	public bool isDisparoActivado = true;
	public bool isMisilActivado = true;

	private float tiempoDispara;
	private bool isPlayerMuerto;
	private bool isFiring;
	private bool isLowRateDisparo;
	private bool vaciandoTarget;
	private bool delayDisparar;
	private float delayVaciarTarget;
	private float timeNoMisil;
	private Animator animCrosshairMisil;
	private bool misilDisparado;
	private int curSocket;
	/// <summary>
	/// Missiles in stock, and also the UI slot index plus one: with 3 left, the next shot greys
	/// slot 2.
	/// </summary>
	private int numMisilesDisp = 3;
	private bool rocketsDisponibles = true;
	private EnemigoMisiles controlMisiles;

	private Cabina cabina;
	private RaycastHit hit;
	private Rewired.Player rwInput;

	void Awake() {
		animCrosshairMisil = misilCrosshair.GetComponent<Animator> ();
		controlMisiles = GetComponent<EnemigoMisiles> ();
		cabina = GetComponent<Cabina> ();
	}

	void Start() {
		misilCrosshair.fillAmount = 0f;
		rwInput = cabina.GetRwPlayer ();
	}

	private void OnTargetEnemigo() {
		if (!misilDisparado) {
			// Bit mask of layers 21, 23 and 25. A miss on all of them stops the gun.
			if (Physics.Raycast (mirilla.position, mirilla.forward, out hit, Mathf.Infinity, (1 << 21) | (1 << 23) | (1 << 25))) {
				if (!isFiring) {
					isFiring = true;
					F3DFXController.instance.Fire ();
					// The next switch of fire rate falls 2.15 to 3.75 s from now.
					tiempoDispara = Time.time + Random.Range (2.15f, 3.75f);
				} else if (isFiring && Time.time > tiempoDispara) {
					isLowRateDisparo = !isLowRateDisparo;
					F3DFXController.instance.Stop ();
					F3DFXController.instance.Fire (isLowRateDisparo);
					tiempoDispara = Time.time + Random.Range (2.15f, 3.75f);
				}
			} else if (isFiring) {
				isFiring = false;
				F3DFXController.instance.Stop ();
			}
		}
	}

	private IEnumerator DispararMisil(float delay) {
		// Set first so that OnTargetEnemigo stops steering the gun until the crosshair has fully
		// drained.
		misilDisparado = true;

		if (isFiring) {
			isFiring = false;
			F3DFXController.instance.Stop ();
		} 

		yield return new WaitForSeconds (delay);

		// Targets whatever object the shared hit field holds once the delay ends.
		controlMisiles.DisparaMisiles (muzzleRocket [curSocket].position, hit.transform);
		controlMisilesUI.UsarMisil (numMisilesDisp-1);
		numMisilesDisp--;
	}

	public void MisilCogido() {
		numMisilesDisp++;
		controlMisilesUI.ReponerMisil (numMisilesDisp-1);
		rocketsDisponibles = true;
	}

	private void OnControlMisilTarget() {
		if (rocketsDisponibles) {
			if (vaciandoTarget) {
				// Drains at twice the fill speed, so a full crosshair empties in about 0.5 s.
				misilCrosshair.fillAmount -= Time.deltaTime * 2f;
				if (misilCrosshair.fillAmount <= 0f) {
					vaciandoTarget = false;
					misilDisparado = false;
					delayDisparar = false;
					misilCrosshair.CrossFadeAlpha (1f, 0.25f, false);
					// Blocks a new lock for 1.25 s after the crosshair drains.
					timeNoMisil = Time.time + 1.25f;
					// After the last missile the crosshair stays idle until MisilCogido sets
					// rocketsDisponibles again.
					if (numMisilesDisp == 0) {
						rocketsDisponibles = false;
					}
				}
			} else if (Time.time > timeNoMisil) {
				if ((isFiring || (cabina.usarMando && Physics.Raycast (mirilla.position, mirilla.forward, out hit, Mathf.Infinity, (1 << 21) | (1 << 23))))
					&& !vaciandoTarget && !delayDisparar) {
					if (!misilDisparado) {
						misilCrosshair.fillAmount += Time.deltaTime;
						bool isRewiredPlayerMando = cabina.usarMando;
						// Without a gamepad, a full crosshair fires at once. With one, it waits
						// for a press of button 4.
						if (misilCrosshair.fillAmount >= 1) {
							if (!isRewiredPlayerMando || rwInput.GetButtonDown (4)) {
								animCrosshairMisil.SetTrigger ("isParpadeando");
								StartCoroutine (DispararMisil (1f));
								delayVaciarTarget = Time.time + 1f;
								delayDisparar = true;
							}
						} else if (isRewiredPlayerMando && rwInput.GetButtonDown (4)) {
							// Pressing before the lock is full only plays a beep.
							beepMisil.Play ();
						}
					}
				} else if (Time.time > delayVaciarTarget && misilCrosshair.fillAmount > 0f) {
					misilCrosshair.CrossFadeAlpha (0f, 0.35f, false);
					vaciandoTarget = true;
				}
			}
		}
	}

	void Update() {
		if (isMisilActivado) {
			OnControlMisilTarget ();
		}
	}

	public void SetPlayerMuerto() {
		isPlayerMuerto = true;
		if (isFiring) {
			isFiring = false;
			F3DFXController.instance.Stop ();
		}
	}

	void FixedUpdate() {
		// Gamepad players fire by hand through Cabina, so auto-fire runs only without one.
		if(!cabina.usarMando && isDisparoActivado && !isPlayerMuerto) {
			OnTargetEnemigo ();
		} 
	}
}
