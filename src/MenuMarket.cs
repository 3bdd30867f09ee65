/*
 * Market confirmation window. ActivarBotones(false) hides the buttons and starts a countdown that
 * rewrites the message each second, then opens the store page and resets the window. ResetWindow
 * shows the buttons again and restores the text saved in Start. It also clears the cursor's chosen
 * flag, so menu buttons can fill again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using UnityEngine.UI;

public class MenuMarket : MonoBehaviour
{
    public GameObject[] botonesMenu;
    public Text mensajeVentana;

    ControlCursor controlCursor;
    string mensajeOrig;
    string mensajeEsperaMarket = "Please take off your device from your cardboard glasses to continue, Google play will open in ";
    /// <summary>
    /// Countdown start value. The loop also shows 0, so 5 gives six one-second steps, about 6 s
    /// before the store opens.
    /// </summary>
    int segundosCuentaAtras = 5;

    void Start()
    {
        mensajeOrig = mensajeVentana.text;
        controlCursor = GetComponentInChildren<ControlCursor>();
    }

    public void ActivarBotones(bool activar)
    {
        for (int i = 0; i < botonesMenu.Length; i++)
        {
            botonesMenu[i].SetActive(activar);
        }

        // Only hiding starts the countdown; ResetWindow calls this with true, so the reset does
        // not start it again.
        if (!activar)
        {
            mensajeVentana.text = "Please take off your device from your cardboard glasses to continue, Google play will open in";
            StartCoroutine(CuentaAtrasMarket());
        }
    }

    void ResetWindow()
    {
        ActivarBotones(true);
        mensajeVentana.text = mensajeOrig;
        controlCursor.ResetOpcionEscogida();
    }

    IEnumerator CuentaAtrasMarket()
    {
        for (int i = segundosCuentaAtras; i >= 0; i--)
        {
            string segundos = " seconds";
            // Only 1 uses the singular, so 0 shows as "0 seconds".
            if (i == 1)
            {
                segundos = " second";
            }
            mensajeVentana.text = mensajeEsperaMarket + i + segundos;
            yield return new WaitForSeconds(1.0f);
        }

        Application.OpenURL("market://details?id=com.example.vrspacelastmission");
        // Resetting after OpenURL puts the window back in its original state with working buttons.
        ResetWindow();
    }
}
