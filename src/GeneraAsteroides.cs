using UnityEngine;

/// <summary>
/// The asteroid field (tag Asteroides), moved to the player at each scene change.
/// </summary>
public class GeneraAsteroides : MonoBehaviour {

	public void RandomRotacion(Vector3 posicion) {
		transform.position = posicion;
		transform.rotation = Quaternion.Euler (Random.Range (0f, 360f), Random.Range (0f, 360f), Random.Range (0f, 360f));
	}
}
