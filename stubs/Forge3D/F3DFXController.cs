// Stand-in for Forge3D: F3DFXController, the player's guns.
using UnityEngine;

public class F3DFXController : MonoBehaviour
{
    public static F3DFXController instance;

    public Transform shotPrefab;
    // Muzzles fired in turn; without any, the shots leave from this transform.
    public Transform[] sockets;
    // Seconds between shots, normal and low rate.
    public float fireDelay = 0.1f, lowRateDelay = 0.2f;

    bool firing;
    float delay, nextShot;
    int curSocket;

    void Awake() => instance = this;

    public void Fire() => Fire(false);

    public void Fire(bool lowRate)
    {
        firing = true;
        delay = lowRate ? lowRateDelay : fireDelay;
        nextShot = Time.time;
    }

    public void Stop() => firing = false;

    void Update()
    {
        if (!firing || Time.time < nextShot) return;
        nextShot = Time.time + delay;
        Transform socket = transform;
        if (sockets != null && sockets.Length > 0)
        {
            socket = sockets[curSocket % sockets.Length];
            curSocket = (curSocket + 1) % sockets.Length;
        }
        F3DPool.instance.Spawn(shotPrefab, socket.position, transform.rotation);
    }
}
