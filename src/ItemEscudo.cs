/*
 * Pooled pickup that waits a quarter second after each spawn, then drifts toward the player's
 * "Mirilla" child every frame. Once within distCoger it applies its effect and returns itself to
 * F3DPool. Awake resolves the player, renderer and Cabina references once, and OnEnable resets the
 * state on every reuse from the pool. If Cabina reports the player dead, the item despawns without
 * any effect. Subclasses override AccionItem to change the effect but keep the movement and pickup
 * test.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ItemEscudo : MonoBehaviour
{
    public bool rotarHaciaPlayer;

    /// <summary>
    /// Pickup radius in world units, measured from the item to the "Mirilla" transform rather than
    /// to the player root.
    /// </summary>
    float distCoger = 4.0f;
    protected VidaPlayer vidaPlayer;

    bool activado;
    protected Transform player;
    MeshRenderer render;
    protected Transform cTransform;
    protected Cabina cabina;

    protected virtual void Awake()
    {
        vidaPlayer = GameObject.FindGameObjectWithTag("Player").GetComponent<VidaPlayer>();
        player = vidaPlayer.transform.FindChild("Mirilla");
        render = GetComponent<MeshRenderer>();
        cabina = vidaPlayer.GetComponent<Cabina>();
    }

    protected virtual void OnEnable()
    {
        cTransform = transform;
        render.enabled = false;
        activado = false;
        StartCoroutine(DelayActivar());
    }

    /// <summary>
    /// The renderer and movement start disabled for a quarter second on each spawn, so an item is
    /// not seen or collected on its spawn frame.
    /// </summary>
    protected IEnumerator DelayActivar()
    {
        yield return new WaitForSeconds(0.25f);
        render.enabled = true;
        activado = true;
    }

    protected virtual void AccionItem()
    {
        if (!cabina.IsPlayerMuerto())
        {
            // The amount passed to RestaurarVida is random, between 0.15 and 0.3, on each pickup.
            vidaPlayer.RestaurarVida(Random.Range(0.15f, 0.3f));
        }
        // Despawn happens even when the player is dead, so the item never stays active after a
        // pickup check passes.
        F3DPool.instance.Despawn(transform);
    }

    void Update()
    {
        if (activado)
        {
            if (cabina.IsPlayerMuerto())
            {
                // Clearing activado before despawning stops any further Update work on this
                // instance until OnEnable runs again.
                activado = false;
                F3DPool.instance.Despawn(transform);
                return;
            }

            Vector3 distance = player.position - cTransform.position;
            // Moving by half the remaining offset per second gives an easing approach. At 20 units
            // away and 60 fps it moves about 0.17 units this frame, and the steps shrink as it
            // closes in.
            cTransform.Translate(distance * Time.deltaTime * 0.5f, Space.World);

            if (rotarHaciaPlayer)
            {
                cTransform.LookAt(player.position);
            }

            // This test runs after the move, so an item that crosses the radius this frame is
            // collected in the same frame.
            if (Vector3.Distance(transform.position, player.position) < distCoger)
            {
                AccionItem();
            }
        }
    }
}
