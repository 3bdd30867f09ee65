/*
 * Quit button for the demo canvas. A completed fill locks the cursor choice and fades every
 * collected Image and Text under canvasDemo to transparent over tiempoFade seconds. Once the same
 * time has passed, it quits the application.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class MenuButtonSalirDemo : MenuButton
{
    public Canvas canvasDemo;
    Image[] listaElementosCanvas;
    Text[] textosBtn;
    public float tiempoFade = 1.0f;

    protected override void Start()
    {
        base.Start();

        // Both lists are gathered once here. GetComponentsInChildren skips inactive children, so
        // those are not faded.
        listaElementosCanvas = canvasDemo.GetComponentsInChildren<Image>();
        textosBtn = canvasDemo.GetComponentsInChildren<Text>();
    }

    protected override void AccionBoton()
    {
        base.AccionBoton();

        controlCursor.OpcionEscogida();

        for (int i = 0; i < listaElementosCanvas.Length; i++)
        {
            listaElementosCanvas[i].CrossFadeAlpha(0.0f, tiempoFade, false);
        }

        for (int i = 0; i < textosBtn.Length; i++)
        {
            textosBtn[i].CrossFadeAlpha(0.0f, tiempoFade, false);
        }

        StartCoroutine(DelayExit());
    }

    IEnumerator DelayExit()
    {
        // Waiting tiempoFade lets the fade finish before quitting. With the default 1.0, the exit
        // comes one second after the fill completes.
        yield return new WaitForSeconds(tiempoFade);
        Application.Quit();
    }
}
