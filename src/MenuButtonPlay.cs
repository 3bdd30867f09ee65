/*
 * Play button. A completed fill locks the cursor choice, starts a screen fade and fades the music
 * out. In iOS mode the container is moved down 50 units.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MenuButtonPlay : MenuButton
{
    public AudioSource musica;
    public RectTransform contBoton;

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
        controlCursor.OpcionEscogida();
        screenFader.FadeIn(false, true);
        StartCoroutine(FadeMusicOut());
    }

    IEnumerator FadeMusicOut()
    {
        // Volume drops by 0.025 per frame, so a fade from full volume lasts 40 frames, about 0.67
        // s at 60 fps. AudioSource clamps volume at zero, which ends the loop.
        while (musica.volume > 0.0f)
        {
            musica.volume -= 0.025f;
            yield return null;
        }
    }
}
