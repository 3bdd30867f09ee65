/*
 * Runs the player's cockpit: ship movement, pause, death and the end screens. Without a gamepad,
 * the ship flies forward at a fixed speed and eases its rotation toward the head pose each frame.
 * With one, the rigidbody takes velocity and torque from Rewired axes in FixedUpdate, and button 2
 * drives the gun. Awake reads the input and VR settings, and Start reparents aim objects and
 * disables the head-follow scripts that don't fit the chosen mode. Death and demo end both hide
 * the cockpit UI and show an end canvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class Cabina : MonoBehaviour {

	public GameObject canvasRestart;
	public GameObject canvasGameOver;
	public GameObject canvasDemo;
	public ControlRestart controlPausa;
	public EnemyControl enemyControl;
	public GameObject spaceParticles;
	public Text score;
	public Text level;

	public Image fondoCanvasRestart;

	public Transform cockpit;
	public Transform head;
	public Transform headGear;
	public Transform prefabExplosion;
	public Canvas[] canvasCabina;
	public GameObject tutorial;
	public Transform[] extraScreens;
	public Transform[] ajusteObjMando;
	public FadeScreen fadeScreen;
	public Cardboard cardBoard;

	public bool usarMando;
	public bool invertirEjeY;
	public bool lockCursor;
	public bool isGearVR;
	public bool usarMenuSettings = true;
	public bool isDemo;

	private ControlRotarCabeza rotarCabeza;
	private CardboardHead cardBoardHead;
	private Rigidbody rigidBody;
	private bool isPlayerMuerto;
	private AtacarEnemigo atacarEnemigo;
	private Transform cTransform;
	private Rewired.Player rwPlayer;
	public int playerId;
	private Vector2 moveVector;

	private float rollRate = 10f;
	private float yawRate = 30f;
	private float pitchRate = 100f;
	public float dirFuerza = 2f;
	public float velocidad = 10f;
	public float sensGamepad = 2.5f;
	private bool isFiring;
	private Material matFondoRestart;
	private bool isPausado;

	private PuntosPlayer puntosPlayer;

	private Transform headVR;
	private bool isDemoFinalizada;
	private bool mostrandoMenus;
	private float multEjeVertical = 1f;


	void Awake() {
		// Hack para movil y GVR
		Application.targetFrameRate = 60;

		rigidBody = GetComponent<Rigidbody> ();
		atacarEnemigo = GetComponent<AtacarEnemigo> ();
		puntosPlayer = GetComponent<PuntosPlayer> ();

		if (!isGearVR) {
			rotarCabeza = cardBoard.GetComponentInChildren<ControlRotarCabeza> ();
			cardBoardHead = head.GetComponent<CardboardHead> ();
			cardBoard.OnBackButton += HandleOnBackButton;
		}

		matFondoRestart = fondoCanvasRestart.material;

		if (usarMenuSettings) {
			// Menu settings override the inspector values of usarMando and VR mode.
			usarMando = Global.IsUsandoMando (); 
			if (!isGearVR) {
				cardBoard.VRModeEnabled = Global.IsUsandoVR (); 
			}
		}

		if (usarMando) {
			// rwPlayer is fetched only here, so every gamepad code path needs usarMando to be true
			// at Awake.
			rwPlayer = Rewired.ReInput.players.GetPlayer (playerId);
		}
	}

	void Start() {
		if (lockCursor) {
			Cursor.lockState = CursorLockMode.Locked;
		}

		if (invertirEjeY) {
			multEjeVertical = -1f;
		}

		cTransform = transform;
		// Kinematic when head-steered, since Update then sets position and rotation directly.
		// Physics moves the ship only with a gamepad.
		rigidBody.isKinematic = !usarMando;

		headVR = headGear;
		if (!isGearVR) {
			headVR = head;
		}
			
		if (!usarMando) {
			if (!isGearVR) {
				rotarCabeza.enabled = false;
				cardBoardHead.target = null;
			}

			// Parents each aim object to the head camera so it follows the gaze. The false
			// argument keeps their local offsets as they are.
			Transform t = headVR.GetComponentInChildren<Camera> ().transform;
			for (int i = 0; i < ajusteObjMando.Length; i++) {
				ajusteObjMando [i].SetParent (t, false);
			}
		} else {
			if (!isGearVR) {
				headVR.GetComponentInParent<FollowNavePlayerCardboard> ().enabled = false;

				if (!cardBoard.VRModeEnabled) {
					rotarCabeza.DesactivarRotacion ();
				} else {
					rotarCabeza.enabled = false;
				}
			}
		}
	}

	public Rewired.Player GetRwPlayer() {
		return rwPlayer;
	}

	// En el botón back del movil
	public void HandleOnBackButton() {
		// While an end menu is open, the back button does nothing, except on Gear VR or to leave
		// pause.
		if (mostrandoMenus && !isPausado && !isGearVR) {
			return;
		}
		
		isPausado = !isPausado;
		// Pause uses time scale 0.0001. A ControlCursor with usarEnPausa multiplies by 10000, so
		// 0.0001 × 10000 = 1 keeps it moving at normal speed.
		float mult = 0.0001f;
		if (!isPausado) {
			mult = 1f;
		}
		Time.timeScale = mult;
		MostrarCanvasRestart (isPausado, false);
	}

	public bool IsPlayerMuerto() {
		return isPlayerMuerto;
	}

	private void OnInputGamepad() {
		if (!isFiring) {
			// Button 2 starts fire on press and stops it on release or death.
			if (rwPlayer.GetButtonDown (2) && !isPlayerMuerto) {
				isFiring = true;
				F3DFXController.instance.Fire ();
			}
		} 

		if (isFiring && (rwPlayer.GetButtonUp (2) || isPlayerMuerto)) {
			isFiring = false;
			F3DFXController.instance.Stop ();
		}
	}

	void Update() {
		if (usarMando) {
			OnInputGamepad ();
		} else if(!isPlayerMuerto) {
			cTransform.position += cTransform.forward * Time.deltaTime * velocidad;
			Quaternion targetRotation;
			if (isGearVR) {
				targetRotation = UnityEngine.VR.InputTracking.GetLocalRotation (UnityEngine.VR.VRNode.CenterEye);
			} else {
				targetRotation = head.rotation;
			}

			// Moves deltaTime × dirFuerza of the way from the rigidbody rotation per frame: at 60
			// fps with dirFuerza 2, about 3.3% of the remaining angle.
			cTransform.rotation = Quaternion.Lerp (rigidBody.rotation, targetRotation, Time.deltaTime * dirFuerza);
		}
	}

	void FixedUpdate() {
		if (!isPlayerMuerto && usarMando) {
			rigidBody.velocity = transform.forward * velocidad;
			// Axis 3 adds roll on top of axis 0, which rolls and yaws together. Axis 1 pitches,
			// flipped by multEjeVertical when the Y axis is inverted.
			rigidBody.AddRelativeTorque (new Vector3 (0.0f, 0.0f, -rwPlayer.GetAxis(3)*100.0f));
			rigidBody.AddRelativeTorque(new Vector3(0.0f, 0.0f, -rwPlayer.GetAxis(0)*rollRate*sensGamepad));
			rigidBody.AddRelativeTorque(new Vector3(0.0f, rwPlayer.GetAxis(0)*yawRate*sensGamepad, 0.0f));
			rigidBody.AddRelativeTorque(new Vector3(rwPlayer.GetAxis(1)*multEjeVertical*pitchRate*sensGamepad, 0.0f, 0.0f));

		}
	}

	public void SetPlayerMuerto() {
		SetPlayerMuerto (false);
	}

	/// <summary>
	/// Showing a menu hides the cockpit, its canvases and the extra screens, and hiding it brings
	/// them back. isDemoEnd wins over isGameOver when picking the canvas.
	/// </summary>
	private void MostrarCanvasRestart(bool mostrarCanvas, bool isGameOver, bool isDemoEnd = false) {
		mostrandoMenus = mostrarCanvas;
		cockpit.gameObject.SetActive (!mostrarCanvas);
		for (int i = 0; i < canvasCabina.Length; i++) {
			canvasCabina [i].enabled = !mostrarCanvas;
		}

		for (int i = 0; i < extraScreens.Length; i++) {
			extraScreens [i].gameObject.SetActive (!mostrarCanvas);
		}

		if (isDemoEnd) {
			canvasDemo.SetActive (mostrarCanvas);
		} else if (!isGameOver) {
			canvasRestart.SetActive (mostrarCanvas);
		} else {
			canvasGameOver.SetActive (mostrarCanvas);
			// Copies the current score text and wave number onto the game-over canvas.
			score.text = puntosPlayer.puntosPlayer.text;
			level.text = enemyControl.GetOleada().ToString();
		}

		float fade = 0f;
		if (mostrarCanvas) {
			fade = 1f;
		} 
		// The background material's _Fade goes to 1 while a menu shows and to 0 when it hides.
		matFondoRestart.SetFloat ("_Fade", fade);
	}

	public void DemoEnd() {
		isPlayerMuerto = true;
		spaceParticles.SetActive (false);
		atacarEnemigo.SetPlayerMuerto ();
		
		// Passes isGameOver true, but isDemoEnd makes it show the demo canvas instead.
		MostrarCanvasRestart (true, true, true);
	}

	public void SetPlayerMuerto(bool explosion) {
		isPlayerMuerto = true;
		spaceParticles.SetActive (false);
		atacarEnemigo.SetPlayerMuerto ();

		if (explosion) {
			F3DPool.instance.Spawn(prefabExplosion, transform.position + transform.forward*3f, transform.rotation);
		}
		tutorial.SetActive (false);

		MostrarCanvasRestart (true, true);
	}

	public bool IsDemoFinalizada() {
		// True only in a demo build after SetDemoEnded.
		return isDemoFinalizada && isDemo;
	}

	public void SetDemoEnded() {
		isDemoFinalizada = true;
	}
}
