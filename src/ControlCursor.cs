/*
 * Moves a gaze cursor to where the main camera's forward ray hits layer mask 32 within 100 units.
 * It calls a MenuButton once when the gaze enters it and once when it leaves, and it keeps a
 * chosen-option flag that other code sets, reads and resets.
 */
using UnityEngine;

public class ControlCursor : MonoBehaviour {

	public bool usarEnPausa;
	public bool iOS_mode;
	public bool gearVR_mode = true;

	private float multPausa = 1f;
	private bool opcionEscogida;
	private Transform cTransform;
	private MenuButton botonActual;

	void Start () {
		cTransform = transform;
		if (usarEnPausa) {
			// Offsets a slowed time scale: at timeScale 0.0001 the lerp factor matches unpaused
			// play.
			multPausa = 10000f;
		}
	}

	public void OpcionEscogida() {
		opcionEscogida = true;
	}

	public bool IsOpcionEscogida() {
		return opcionEscogida;
	}

	public void ResetOpcionEscogida() {
		opcionEscogida = false;
	}

	void Update () {
		RaycastHit hit;
		MenuButton boton = null;
		if (Physics.Raycast (Camera.main.transform.position, 
			Camera.main.transform.forward, out hit, 100f, 32)) {
			// Cursor moviéndose
			cTransform.position = Vector3.Lerp (cTransform.position, hit.point, multPausa*Time.deltaTime*15f);
			boton = hit.collider.GetComponent<MenuButton> ();
		}
		// Tells a button once when the gaze enters it and once when it leaves.
		if (boton != botonActual) {
			if (botonActual != null) botonActual.OnCursorExit ();
			if (boton != null) boton.OnCursorStay ();
			botonActual = boton;
		}
	}
}
