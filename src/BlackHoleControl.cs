/*
 * At start, spawns numBlackHole unrotated copies of the prefab from the shared pool, at random
 * points within distanceFromPlayer units of the world origin.
 */
using UnityEngine;

public class BlackHoleControl : MonoBehaviour {

	public Transform prefabBlackHole;
	public int numBlackHole = 3;
	public float distanceFromPlayer = 80f;

	void Start() {
		for (int i = 0; i < numBlackHole; i++) {
			Vector3 randomSphere = Random.insideUnitSphere * distanceFromPlayer;
			F3DPool.instance.Spawn (prefabBlackHole, randomSphere, Quaternion.identity);
		}
	}
}
