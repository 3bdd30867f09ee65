/*
 * Confirmation "yes" button whose effect is chosen per instance by opcion. SalirJuego locks the
 * cursor choice and calls the fader's SalirJuego with usarEnPausa. DisableVR flips VR through the
 * MenuButtonVR found in the scene and sets the parent Animator's "menuConfirmar" bool to false.
 */
using UnityEngine;

public class MenuButtonYes : MenuButton
{
    public enum ConfirmarOpcion
    {
        SalirJuego,
        DisableVR
    }

    public ConfirmarOpcion opcion;

    Animator animPanel;

    protected override void Start()
    {
        base.Start();
        animPanel = GetComponentInParent<Animator>();
    }

    protected override void AccionBoton()
    {
        base.AccionBoton();

        switch (opcion)
        {
            case ConfirmarOpcion.SalirJuego:
                controlCursor.OpcionEscogida();
                screenFader.SalirJuego(usarEnPausa);
                break;
            case ConfirmarOpcion.DisableVR:
                FindObjectOfType<MenuButtonVR>().SwitchVR();
                animPanel.SetBool("menuConfirmar", false);
                break;
        }
    }
}
