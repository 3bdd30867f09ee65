using UnityEngine;

/// <summary>
/// Keeps the Cardboard rig at the ship's position under head control; Cabina turns it off under
/// gamepad.
/// </summary>
public class FollowNavePlayerCardboard : MonoBehaviour {

	private Transform navePlayer;
	private Transform cTransform;

	void Start() {
		navePlayer = GameObject.FindGameObjectWithTag ("Player").transform;
		cTransform = transform;
	}

	// After Cabina's Update has moved the ship.
	void LateUpdate() {
		cTransform.position = navePlayer.position;
	}
}
