/*
 * Cancel button for a confirmation panel: a completed fill sets the parent Animator's
 * "menuConfirmar" bool to false.
 */
using UnityEngine;

public class MenuButtonCancel : MenuButton
{
    Animator animPanel;

    protected override void Start()
    {
        base.Start();
        animPanel = GetComponentInParent<Animator>();
    }

    protected override void AccionBoton()
    {
        base.AccionBoton();
        animPanel.SetBool("menuConfirmar", false);
    }
}
