/*
 * Missile pickup that keeps the parent's spawn delay, homing movement and despawn. On reach it
 * plays a pickup sound and notifies AtacarEnemigo instead of restoring health.
 */
using UnityEngine;

public class ItemMisil : ItemEscudo
{
    AtacarEnemigo atacarEnemigo;

    protected override void Awake()
    {
        base.Awake();
        // base.Awake must run first because it sets vidaPlayer, which this lookup uses.
        atacarEnemigo = vidaPlayer.GetComponent<AtacarEnemigo>();
    }

    protected override void AccionItem()
    {
        if (!cabina.IsPlayerMuerto())
        {
            vidaPlayer.SonidoMisilCogido();
            atacarEnemigo.MisilCogido();
        }
        F3DPool.instance.Despawn(transform);
    }
}
