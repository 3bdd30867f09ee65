// Scene 1, the menu, laid out as its scene file would be: the Cardboard rig (a plain head in Gear
// VR), a canvas 4 units ahead whose buttons are picked by gaze (its centre left clear, so the menu
// idles until looked at), the notice, the screen fade, the hangar crew and the music. The canvas is
// the store window (MenuMarket), and the gaze cursor sits under it: the one ControlCursor that the
// buttons lock and the store unlocks.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class MenuScene
{
    public static void Build()
    {
        ControlMenu control = Lay.Obj("ControlMenu").Add<ControlMenu>(c => c.isDemo = Scenes.Demo);

        // The rig: head tracking turns the head (in Gear VR the engine turns the camera, and there
        // is no Cardboard); W and S walk it (debug).
        GameObject rig = Lay.Obj("Rig");
        GameObject head = Lay.Obj("Head", rig.transform);
        if (!Scenes.GearVR)
        {
            rig.Add<Cardboard>();
            head.Add<CardboardHead>();
        }
        rig.Add<DebugCaminar>(d => d.head = head.transform);
        GameObject cam = Lay.Obj("MainCamera", head.transform, default(Vector3), "MainCamera");
        cam.Add<Camera>();
        Image fade = Lay.Img("Fade", cam.transform, new Vector3(0f, 0f, 0.5f));
        fade.color = new Color(0f, 0f, 0f, 0f);
        fade.gameObject.Add<FadeScreen>();

        // Short silent tracks; the source loops, so a track plays its loopAudio times (4 s or more).
        GameObject music = Lay.Obj("Music");
        AudioSource source = music.Add<AudioSource>(a => a.loop = true);
        music.Add<ControlMusica>(m =>
        {
            m.musicas = new[] { Lay.Clip("Menu1", 4f), Lay.Clip("Menu2", 5f), Lay.Clip("Menu3", 3f) };
            m.loopAudio = new[] { 2, 1, 2 };
        });

        // A world canvas: 100 canvas units a metre, the units the buttons' own shifts are in.
        GameObject canvas = Lay.Ui("Menu", null, new Vector3(0f, 0f, 4f));
        canvas.transform.localScale = Vector3.one * 0.01f;
        ControlCursor cursor = Lay.Img("Cursor", canvas.transform).gameObject.Add<ControlCursor>(c => c.gearVR_mode = Scenes.GearVR);
        control.demoImg = Lay.Img("Demo", canvas.transform, new Vector3(0f, 300f, 0f)).gameObject;
        control.demoImg.SetActive(false);

        // One panel animator over both submenus: indiceMenu picks the submenu, menuConfirmar its question.
        GameObject panel = Lay.Ui("Panel", canvas.transform);
        panel.Add<Animator>();

        // Main submenu with the exit question.
        Transform main = Lay.Ui("Main", panel.transform).transform;
        Button<MenuButtonPlay>("Play", main, -1f, 1f, cursor, (b, r) => { b.musica = source; b.contBoton = r; });
        Button<MenuButtonSettings>("Settings", main, 0f, 1f, cursor, (b, r) => b.contBoton = r);
        Button<MenuButtonExit>("Exit", main, 1f, 1f, cursor, (b, r) => b.contBoton = r.gameObject);
        Button<MenuButtonYes>("ExitYes", main, 1f, 2f, cursor, (b, r) => b.opcion = MenuButtonYes.ConfirmarOpcion.SalirJuego);
        Button<MenuButtonCancel>("ExitCancel", main, 2f, 2f, cursor);

        // Settings submenu with the VR-off question, and the way back.
        Transform settings = Lay.Ui("Settings", panel.transform).transform;
        Button<MenuButtonSettings>("Back", settings, -2f, -1f, cursor, (b, r) => { b.contBoton = r; b.indiceMenu = 0; b.modificarBoton = false; });
        DetectaMando icon = Lay.Img("GamepadIcon", settings, new Vector3(-200f, -200f, 0f)).gameObject.Add<DetectaMando>();
        Button<MenuButtonGamepad>("Gamepad", settings, -1f, -1f, cursor, (b, r) => { b.OnOff = OnOff(r); b.contBoton = r; b.iconoMando = icon; });
        Button<MenuButtonVR>("VR", settings, 0f, -1f, cursor, (b, r) => { b.OnOff = OnOff(r); b.contBoton = r.gameObject; });
        Button<MenuButtonYes>("VRYes", settings, 0f, -2f, cursor, (b, r) => b.opcion = MenuButtonYes.ConfirmarOpcion.DisableVR);
        Button<MenuButtonCancel>("VRCancel", settings, 1f, -2f, cursor);
        Button<MenuButtonTutorial>("Tutorial", settings, 1f, -1f, cursor, (b, r) => { b.OnOff = OnOff(r); b.contBoton = r; });

        GameObject store = Lay.Ui("Store", canvas.transform);
        Button<MenuButtonMarket>("Market", store.transform, 2f, 0f, cursor);
        canvas.Add<MenuMarket>(m =>
        {
            m.botonesMenu = new[] { main.gameObject, settings.gameObject, store };
            m.mensajeVentana = Lay.Txt("Window", canvas.transform, "Store");
        });

        GameObject notice = Lay.Ui("Notice", canvas.transform, new Vector3(0f, -300f, 0f));
        Lay.Img("NoticeBack", notice.transform);
        Lay.Img("NoticeIcon", notice.transform);
        Lay.Txt("NoticeText", notice.transform, "Notice");
        notice.Add<MessageXDA>();

        // The hangar crew: one walks between its points, one talks.
        GameObject walker = Lay.Obj("Operario", null, new Vector3(-3f, -1.7f, 8f));
        walker.Add<NavMeshAgent>(a => a.speed = 1.5f);
        walker.Add<Animator>();
        walker.Add<OperarioIA>(o => o.posNavPoints = new[]
        {
            Lay.Obj("NavPoint0", null, new Vector3(-5f, -1.7f, 10f)).transform,
            Lay.Obj("NavPoint1", null, new Vector3(3f, -1.7f, 9f)).transform,
            Lay.Obj("NavPoint2", null, new Vector3(0f, -1.7f, 12f)).transform
        });
        GameObject talker = Lay.Obj("OperarioHablando", null, new Vector3(4f, -1.7f, 9f));
        talker.Add<Animator>();
        talker.Add<OperarioHablando>();
    }

    static Text OnOff(Transform cont)
    {
        return Lay.Txt("OnOff", cont, "");
    }

    /// <summary>A gaze button at (x, y) metres on its panel; its fill Image is its contBoton.</summary>
    static void Button<T>(string name, Transform panel, float x, float y, ControlCursor cursor, Action<T, RectTransform> set = null) where T : MenuButton
    {
        T b = Lay.Button<T>(name, panel, new Vector3(x, y, 0f) * 100f, 25f, cursor);
        set?.Invoke(b, (RectTransform)b.transform.parent);
    }
}
