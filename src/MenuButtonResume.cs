/*
 * Resume button. While the player is alive, a completed fill goes to Cabina's back-button handler.
 * After death, it instead locks the cursor choice and starts a screen fade. In iOS mode the
 * container is moved down 50 units.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuButtonResume : MenuButton
{
    public RectTransform contBoton;
    Cabina cabina;

    void Awake()
    {
        // Cabina is looked up in Awake, so it is set before Start and before any fill can
        // complete.
        cabina = GameObject.FindGameObjectWithTag("Player").GetComponent<Cabina>();
    }

    protected override void Start()
    {
        base.Start();

        if (controlCursor.iOS_mode)
        {
            Vector3 posCont = contBoton.anchoredPosition3D;
            posCont.y -= 50.0f;
            contBoton.anchoredPosition3D = posCont;
        }
    }

    protected override void AccionBoton()
    {
        base.AccionBoton();

        if (!cabina.IsPlayerMuerto())
        {
            cabina.HandleOnBackButton();
        }
        else
        {
            controlCursor.OpcionEscogida();
            screenFader.FadeIn(false, true);
        }
    }
}
