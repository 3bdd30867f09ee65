/*
 * Base for ON/OFF toggle buttons. usarItem holds the state and SetTextoBoton writes "ON" or "OFF"
 * into the OnOff label. Start seeds the state from the gamepad flag, and subclasses may reload it
 * from their own setting after calling base.Start.
 */
using UnityEngine;

using UnityEngine.UI;

public class MenuButtonSwitch : MenuButton
{
    public Text OnOff;
    protected bool usarItem;

    protected override void Start()
    {
        base.Start();
        usarItem = Global.IsUsandoMando();
        SetTextoBoton();
    }

    protected virtual void SetTextoBoton()
    {
        string estado = "OFF";
        if (usarItem)
        {
            estado = "ON";
        }

        OnOff.text = estado;
    }
}
