// Stand-in for Forge3D: F3DMissileLauncher, the base of the game's missile launchers.
using UnityEngine;

public class F3DMissileLauncher : MonoBehaviour
{
    public Transform missilePrefab;
    public F3DMissile.MissileType missileType;
    public Transform target;

    protected virtual void Start() { }
}
