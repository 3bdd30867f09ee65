/*
 * Timed overlay message. Start makes every child Image and the first child Text transparent at
 * once. After a 2 s delay, Mostrar fades them in over 1 s, keeps them shown for 7 s, fades them
 * out over 1 s and then deactivates this object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using UnityEngine.UI;

public class MessageXDA : MonoBehaviour
{
    Image[] imagenes;
    Text texto;

    void Awake()
    {
        imagenes = GetComponentsInChildren<Image>();
        texto = GetComponentInChildren<Text>();
    }

    void Start()
    {
        int numImgs = imagenes.Length;
        for (int i = 0; i < numImgs; i++)
        {
            // A zero duration applies the alpha immediately, so the message starts hidden without
            // changing the elements' colors.
            imagenes[i].CrossFadeAlpha(0.0f, 0.0f, false);
        }
        texto.CrossFadeAlpha(0.0f, 0.0f, false);
    }

    public void Mostrar()
    {
        StartCoroutine(Mostrando(2.0f));
    }

    IEnumerator Mostrando(float delay)
    {
        yield return new WaitForSeconds(delay);

        //Mostramos la imagen y el texto
        float tiempoAnim = 1.0f;
        int numImgs = imagenes.Length;
        for (int i = 0; i < numImgs; i++)
        {
            imagenes[i].CrossFadeAlpha(1.0f, tiempoAnim, false);
        }
        texto.CrossFadeAlpha(1.0f, tiempoAnim, false);

        // This wait covers the 1 s fade-in plus 7 s on screen. From Mostrar to deactivation the
        // total is 2 + 8 + 1 = 11 s.
        yield return new WaitForSeconds(tiempoAnim + 7.0f);

        StartCoroutine(Ocultar(tiempoAnim, true));
    }

    IEnumerator Ocultar(float tiempo, bool disable)
    {
        int numImgs = imagenes.Length;
        for (int i = 0; i < numImgs; i++)
        {
            imagenes[i].CrossFadeAlpha(0.0f, tiempo, false);
        }
        texto.CrossFadeAlpha(0.0f, tiempo, false);

        yield return new WaitForSeconds(tiempo);

        if (disable)
        {
            gameObject.SetActive(false);
        }
    }
}
