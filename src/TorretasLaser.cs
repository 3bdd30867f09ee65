/*
 * Laser variant of the turret: one Dispara call spawns a beam at every mount point at once, and
 * Stop despawns all of them.
 */
using UnityEngine;

public class TorretasLaser : Torretas {

	private Transform[] rayo;

	protected override void Start () {
		base.Start ();
		rayo = new Transform[weaponMountPoints.Length];
	}

	protected override void Dispara()
	{
		for (int i=0; i<weaponMountPoints.Length; i++) {
			curSocket = i;
			Vector3 positionSocket = weaponMountPoints[curSocket].position;

			if (muzzleFlash!=null) {
				F3DPool.instance.Spawn(muzzleFlash, weaponMountPoints[curSocket].position, weaponMountPoints[curSocket].rotation, null);
			}

			// The beam is parented to its mount so it follows the turret, and it is stored by
			// mount index so Stop can release it. curSocket ends at the last mount.
			rayo[curSocket] = F3DPool.instance.Spawn(laserShotPrefab[levelNave].transform, positionSocket + weaponMountPoints[curSocket].forward, transform.rotation, weaponMountPoints[curSocket]);

		}
	}

	protected override void Stop(){
		for (int i=0; i<rayo.Length; i++) {
			F3DPool.instance.Despawn(rayo[i]);
		}
		isDisparando = false;
	}
}
