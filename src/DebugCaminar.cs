/*
 * Walks the object along the head's forward direction with W, and backward with S, at velocidad
 * units per second. Its height stays at the starting Y, so looking up or down never lifts or
 * lowers it.
 */
using UnityEngine;

public class DebugCaminar : MonoBehaviour {

	public Transform head;
	public float velocidad = 2f;
	private float origY;

	void Start() {
		origY = transform.position.y;
	}

	void Update() {
		if (Input.GetKey (KeyCode.W)) {
			Vector3 pos = transform.position + head.forward * Time.deltaTime * velocidad;
			pos.y = origY;
			transform.position = pos;
		} else if (Input.GetKey (KeyCode.S)) {
			Vector3 pos = transform.position - head.forward * Time.deltaTime * velocidad;
			pos.y = origY;
			transform.position = pos;
		}
	}
}
