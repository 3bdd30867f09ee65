/*
 * Gamepad toggle. Its state mirrors Global's gamepad flag, and a completed fill flips it through
 * Global.SwitchUsarMando. Every label refresh also updates the gamepad icon. ActivarMando and
 * DesactivarMando let other code force the state, updating the label before Global. In Gear VR
 * mode the container is raised 50 units.
 */
using UnityEngine;

public class MenuButtonGamepad : MenuButtonSwitch
{
    public RectTransform contBoton;
    public DetectaMando iconoMando;

    protected override void Start()
    {
        base.Start();
        usarItem = Global.IsUsandoMando();
        SetTextoBoton();

        if (controlCursor.gearVR_mode)
        {
            Vector3 posCont = contBoton.anchoredPosition3D;
            posCont.y += 50.0f;
            contBoton.anchoredPosition3D = posCont;
        }
    }

    protected override void AccionBoton()
    {
        base.AccionBoton();
        usarItem = Global.SwitchUsarMando();
        SetTextoBoton();
    }

    protected override void SetTextoBoton()
    {
        base.SetTextoBoton();
        // The icon is driven by the same usarItem value as the ON/OFF text, so the two always
        // match after a refresh.
        iconoMando.ActivarImagen(usarItem);
    }

    public void ActivarMando()
    {
        usarItem = true;
        SetTextoBoton();
        Global.ActivarMando();
    }

    public void DesactivarMando()
    {
        usarItem = false;
        SetTextoBoton();
        Global.DesactivarMando();
    }
}
