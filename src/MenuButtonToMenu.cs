/*
 * Return-to-menu button. A completed fill locks the cursor choice and starts a screen fade,
 * passing 1 and usarEnPausa as extra arguments to FadeIn. In iOS mode the container is moved down
 * 60 units.
 */
using UnityEngine;

public class MenuButtonToMenu : MenuButton
{
    public RectTransform contBoton;

    protected override void Start()
    {
        base.Start();

        if (controlCursor.iOS_mode)
        {
            Vector3 posCont = contBoton.anchoredPosition3D;
            posCont.y -= 60.0f;
            contBoton.anchoredPosition3D = posCont;
        }
    }

    protected override void AccionBoton()
    {
        base.AccionBoton();

        controlCursor.OpcionEscogida();
        screenFader.FadeIn(false, true, 1, usarEnPausa);
    }
}
