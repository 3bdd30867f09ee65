/*
 * Exit button: a completed fill sets the parent Animator's "menuConfirmar" bool to true. In iOS
 * mode, Start deactivates the button's container object, so the button is never shown there.
 */
using UnityEngine;

public class MenuButtonExit : MenuButton
{
    public GameObject contBoton;

    Animator animPanel;

    protected override void Start()
    {
        base.Start();
        animPanel = GetComponentInParent<Animator>();

        if (controlCursor.iOS_mode)
        {
            contBoton.SetActive(false);
        }
    }

    protected override void AccionBoton()
    {
        base.AccionBoton();
        animPanel.SetBool("menuConfirmar", true);
    }
}
