/*
 * Back-button handling for the Oculus platform menu: a short press goes to Cabina's back-button
 * handler and a long press shows the global menu.
 */
using UnityEngine;

public class OVRCustomMenu : OVRPlatformMenu
{
    public Cabina cabina;

    protected override void Update()
    {
        eBackButtonAction action = HandleBackButtonState();

        if (action == eBackButtonAction.SHORT_PRESS)
        {
            cabina.HandleOnBackButton();
        }
        else if (action == eBackButtonAction.LONG_PRESS)
        {
            ShowGlobalMenu();
        }
    }
}
