using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Navigation button. A completed fill writes indiceMenu into the parent Animator's "indiceMenu"
/// integer, so one script can target different panels through its inspector value. Start moves the
/// container down 60 units in iOS mode unless modificarBoton is false.
/// </summary>
public class MenuButtonSettings : MenuButton
{
    public RectTransform contBoton;
    Animator animPanel;

    public int indiceMenu = 1;
    public bool modificarBoton = true;

    protected override void Start()
    {
        base.Start();
        animPanel = GetComponentInParent<Animator>();

        if (modificarBoton && controlCursor.iOS_mode)
        {
            Vector3 posCont = contBoton.anchoredPosition3D;
            posCont.y -= 60.0f;
            contBoton.anchoredPosition3D = posCont;
        }
    }

    protected override void AccionBoton()
    {
        base.AccionBoton();
        animPanel.SetInteger("indiceMenu", indiceMenu);
    }
}
