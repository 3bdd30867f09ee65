using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

/// <summary>
/// Fades the Image on this object to black (its color alpha 0 to 1) in about a second, then loads
/// a scene or quits. The first flag reverses the fade (black to clear).
/// </summary>
public class FadeScreen : MonoBehaviour
{
    public float tiempoFade = 1.0f;

    Image imagen;

    void Awake()
    {
        imagen = GetComponent<Image>();
    }

    /// <summary>
    /// Without a scene index the game (scene 2) is loaded.
    /// </summary>
    public void FadeIn(bool invertir, bool cargarEscena)
    {
        FadeIn(invertir, cargarEscena, 2, false);
    }

    public void FadeIn(bool invertir, bool cargarEscena, int escena, bool usarEnPausa)
    {
        StartCoroutine(Fade(invertir, cargarEscena, escena, usarEnPausa, false));
    }

    public void SalirJuego(bool usarEnPausa)
    {
        StartCoroutine(Fade(false, false, 0, usarEnPausa, true));
    }

    IEnumerator Fade(bool invertir, bool cargarEscena, int escena, bool usarEnPausa, bool salir)
    {
        // As in MenuButton: 10000 cancels the 0.0001 pause time scale.
        float multPausa = usarEnPausa ? 10000.0f : 1.0f;
        float inicio = invertir ? 1.0f : 0.0f;
        Color color = imagen.color;
        for (float t = 0.0f; t < 1.0f; t += Time.deltaTime * multPausa / tiempoFade)
        {
            color.a = Mathf.Lerp(inicio, 1.0f - inicio, t);
            imagen.color = color;
            yield return null;
        }
        color.a = 1.0f - inicio;
        imagen.color = color;

        if (salir)
        {
            Application.Quit();
        }
        else if (cargarEscena)
        {
            SceneManager.LoadScene(escena);
        }
    }
}
