/*
 * Destroyer enemy built on EnemigoIA. Its Update waits 3 s, then sets the seek weight to 0 within
 * 150 units of the player and back to the start value farther away. Below 60% health it starts a
 * loop of random explosion effects that runs until health reaches 0. Destroying it also destroys
 * its turrets once, and touching it kills the player and any enemy it hits.
 */
using UnityEngine;
using System.Collections;

public class DestructorIA : EnemigoIA {

	public Transform[] posExplosiones;
	public Transform[] prefabExplosiones;

	private Torretas[] torretas;
	private VidaEnemigos vidaNave;
	private float timeDelayMoverse;
	private bool isVidaBaja;
	private float origPesoAnim = 0.5f;

	protected override void Awake() {
		base.Awake ();
		vidaNave = GetComponent<VidaEnemigos> ();
		torretas = GetComponentsInChildren<Torretas> ();
	}

	protected override void Start() {
		base.Start ();
		// Stores the inspector seek weight so Update can restore it after setting it to zero near
		// the player.
		origPesoAnim = seekPlayer.weighting;

		timeDelayMoverse = Time.time + 3f;
	}

	/// <summary>
	/// On each enable, clears the low-health flag and turns every turret back on.
	/// </summary>
	void OnEnable () {
		isVidaBaja = false;
		if (torretas != null) {
			for (int i = 0; i < torretas.Length; i++) {
				torretas [i].gameObject.SetActive (true);
			}
		}
	}

	private IEnumerator OnExplosionesNave() {
		while (vidaNave.vida > 0f) {
			int i = Random.Range (0, posExplosiones.Length);
			// Always uses the first prefab; only the position is random.
			F3DPool.instance.Spawn(prefabExplosiones[0], posExplosiones[i].position, posExplosiones[i].rotation);
			yield return new WaitForSeconds (Random.Range(0.1f, 0.25f));
		}
	}

	public override void Destruir(Quaternion rotation) {
		// Turrets are destroyed only while IsDestruyendo is still false, so repeat calls skip
		// them.
		if (!IsDestruyendo ()) {
			for (int i = 0; i < torretas.Length; i++) {
				torretas [i].Destruir ();
			}
		}

		base.Destruir(rotation);
	}

	void OnTriggerEnter(Collider other) {
		if (other.CompareTag ("Player")) {
			cabina.SetPlayerMuerto (true);
		}
	}

	void OnCollisionEnter(Collision collision) {
		Transform o = collision.transform;
		if (o.CompareTag ("Player")) {
			cabina.SetPlayerMuerto (true);
		} else if (o.CompareTag ("Enemy")) {
			o.GetComponent<EnemigoIA>().Destruir(o.rotation);
		}
	}

	protected override void Update() {
		if (Time.time > timeDelayMoverse) {
			if (navePlayer != null) {
				float value = origPesoAnim;
				if (Vector3.Distance (transform.position, navePlayer.position) < 150f) {
					value = 0f;
				}
				seekPlayer.weighting = value;

				// isVidaBaja makes the explosion coroutine start only once per enable.
				if (!isVidaBaja && vidaNave.vida < vidaNave.GetMaxVida () * 0.6f) {
					StartCoroutine (OnExplosionesNave ());
					isVidaBaja = true;
				}
			}
		}
	}
}
