/*
 * Keeps this transform fixed to its target once VR head rotation is turned off. Awake takes the
 * target from a CardboardHead on the same object, or else from the object tagged Player.
 */
using UnityEngine;

public class ControlRotarCabeza : MonoBehaviour {

	private CardboardHead head;
	private Transform target;
	private Transform cTransform;
	private bool isVRActivado = true;

	void Awake() {
		head = GetComponent<CardboardHead> ();
		if (head != null) {
			target = head.target;
		} else {
			target = GameObject.FindGameObjectWithTag ("Player").transform;
		}
	}

	void Start() {
		cTransform = transform;
	}

	public void DesactivarRotacion() {
		head.enabled = false;
		isVRActivado = false;
	}

	/// <summary>
	/// Copies the target in LateUpdate, after the Update calls of that frame have moved it.
	/// </summary>
	void LateUpdate () {
		if (!isVRActivado) {
			cTransform.position = target.position;
			cTransform.rotation = target.rotation;
		}
	}
}
