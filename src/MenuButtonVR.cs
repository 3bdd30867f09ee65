/*
 * VR-mode toggle. Its state comes from Global and is pushed to the Cardboard component when one
 * exists. A completed fill turns VR on directly, but turning it off only sets the parent
 * Animator's "menuConfirmar" bool; MenuButtonYes then calls SwitchVR. In Gear VR mode the
 * container is hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuButtonVR : MenuButtonSwitch
{
    public GameObject contBoton;
    Cardboard cardboard;

    Animator animPanel;

    protected override void Start()
    {
        base.Start();

        animPanel = GetComponentInParent<Animator>();
        cardboard = FindObjectOfType<Cardboard>();
        usarItem = Global.IsUsandoVR();

        SetTextoBoton();
        // FindObjectOfType returns null when no Cardboard exists in the scene, so every write to
        // it is guarded.
        if (cardboard != null)
        {
            cardboard.VRModeEnabled = usarItem;
        }

        if (controlCursor.gearVR_mode)
        {
            contBoton.SetActive(false);
        }
    }

    public void SwitchVR()
    {
        usarItem = Global.SwitchUsarVR();
        SetTextoBoton();

        if (cardboard != null)
        {
            cardboard.VRModeEnabled = usarItem;
        }
    }

    protected override void AccionBoton()
    {
        if (!usarItem)
        {
            SwitchVR();
        }
        else
        {
            animPanel.SetBool("menuConfirmar", true);
        }
    }
}
