/*
 * Missile launcher that waits 2 s, then fires a guided missile from each exit point in turn, 0.35
 * s apart. After each round it pauses 2 s and repeats for as long as the object runs. Every
 * missile is aimed at the Cabina found in the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SiloMisiles : F3DMissileLauncher {

	public Transform[] salidaMisiles;

	protected override void Start () {
		base.Start ();

		// Set after base.Start so these values replace whatever the base class configured.
		missileType = F3DMissile.MissileType.Guided;
		target = FindObjectOfType<Cabina> ().transform;

		StartCoroutine (Disparando ());
	}

	private IEnumerator Disparando(){
		yield return new WaitForSeconds(2);

		while (true) {
			for (int i=0; i<salidaMisiles.Length; i++) {
				DisparaMisiles(salidaMisiles[i].position, salidaMisiles[i].rotation);
				yield return new WaitForSeconds(0.35f);
			}
			yield return new WaitForSeconds(2);
		}

	}

	/// <summary>
	/// The missile comes from the pool and is reconfigured on each spawn, because pooled instances
	/// keep their earlier settings.
	/// </summary>
	private void DisparaMisiles(Vector3 positionSalida, Quaternion rotationSalida){
		Transform nextMissile = F3DPool.instance.Spawn(missilePrefab, positionSalida, rotationSalida, null);
		
		if (nextMissile != null)
		{
			F3DMissile nextMissileComponent = nextMissile.GetComponent<F3DMissile>();
			nextMissileComponent.missileType = missileType;
			
			if (target != null)
			{
				nextMissileComponent.target = target;
				
			}
		}
	}

}
