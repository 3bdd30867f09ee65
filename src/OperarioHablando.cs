/*
 * Idle talking animation. A coroutine loops for the object's lifetime, setting the Animator's
 * "indiceAnim" integer to one of three values every 4 to 7 seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OperarioHablando : MonoBehaviour
{
    Animator anim;
    int indActual = 0;

    void Start()
    {
        anim = GetComponent<Animator>();
        StartCoroutine(ControlConversacion());
    }

    IEnumerator ControlConversacion()
    {
        while (true)
        {
            // The int overload of Random.Range excludes the maximum, so this yields 0, 1 or 2. A
            // repeat of the current index is bumped to the next one, wrapping 2 to 0, so the value
            // always changes. For example, starting at 0 and drawing 0 gives 1.
            int indAnim = Random.Range(0, 3);
            if (indActual == indAnim)
            {
                indActual++;
                if (indActual >= 3)
                {
                    indActual = 0;
                }
            }
            else
            {
                indActual = indAnim;
            }

            anim.SetInteger("indiceAnim", indActual);

            yield return new WaitForSeconds(Random.Range(4.0f, 7.0f));
        }
    }
}
