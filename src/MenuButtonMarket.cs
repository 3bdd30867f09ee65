/*
 * Market button. A completed fill marks an option chosen, which freezes fills on buttons sharing
 * this cursor, and hides the market window's buttons, which starts its countdown. It also clears
 * its own fill so it shows empty when the window resets.
 */
using UnityEngine;

public class MenuButtonMarket : MenuButton
{
    MenuMarket menuMarket;

    protected override void Start()
    {
        base.Start();
        menuMarket = GetComponentInParent<MenuMarket>();
    }

    protected override void AccionBoton()
    {
        base.AccionBoton();

        controlCursor.OpcionEscogida();
        menuMarket.ActivarBotones(false);
        imagenBtn.fillAmount = 0.0f;
    }
}
