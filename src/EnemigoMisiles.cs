using UnityEngine;

/// <summary>
/// The player's missile launcher: AtacarEnemigo fires a guided missile from a muzzle at the
/// target under the sight.
/// </summary>
public class EnemigoMisiles : F3DMissileLauncher {

	protected override void Start () {
		base.Start ();
		missileType = F3DMissile.MissileType.Guided;
	}

	public void DisparaMisiles(Vector3 positionSalida, Transform objetivo) {
		Transform nextMissile = F3DPool.instance.Spawn(missilePrefab, positionSalida, transform.rotation, null);

		if (nextMissile != null) {
			F3DMissile nextMissileComponent = nextMissile.GetComponent<F3DMissile>();
			nextMissileComponent.missileType = missileType;
			nextMissileComponent.target = objetivo;
		}
	}
}
