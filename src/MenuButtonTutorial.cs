/*
 * Tutorial toggle. After base.Start, the state is replaced by Global.ShouldMostrarTutorial, and a
 * completed fill flips it through Global.SwitchTutorial before refreshing the label. In Gear VR
 * mode the container is raised 40 units.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuButtonTutorial : MenuButtonSwitch
{
    public RectTransform contBoton;

    protected override void Start()
    {
        base.Start();

        usarItem = Global.ShouldMostrarTutorial();
        SetTextoBoton();

        if (controlCursor.gearVR_mode)
        {
            Vector3 posCont = contBoton.anchoredPosition3D;
            posCont.y += 40.0f;
            contBoton.anchoredPosition3D = posCont;
        }
    }

    public void SwitchTutorial()
    {
        usarItem = Global.SwitchTutorial();
        SetTextoBoton();
    }

    protected override void AccionBoton()
    {
        SwitchTutorial();
    }
}
