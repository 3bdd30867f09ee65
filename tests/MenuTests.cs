// Scenes 0 and 1 as the start lays them out: the loading, and the menu picked by gaze (the host
// turns the head toward a button), its settings, store, notice, crew, music and debug walk.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Escena
{
    /// <summary>
    /// The camera's parent stands for the head. Mirar turns it outside Gear VR, and its position is
    /// the point aimed from.
    /// </summary>
    static Transform Head => Camera.main.transform.parent;

    /// <summary>
    /// Returns the first T that cual accepts, or the first T when cual is null. First throws
    /// InvalidOperationException when none matches. With several matches the FindObjectsOfType
    /// order decides, as for the unfiltered MenuButtonCancel in the exit test.
    /// </summary>
    static T Boton<T>(Func<T, bool> cual = null) where T : MenuButton
    {
        return UnityEngine.Object.FindObjectsOfType<T>().First(b => cual == null || cual(b));
    }

    /// <summary>
    /// The confirm button whose opcion is the given one.
    /// </summary>
    static MenuButtonYes Yes(MenuButtonYes.ConfirmarOpcion opcion) => Boton<MenuButtonYes>(y => y.opcion == opcion);

    /// <summary>Turns the head (in Gear VR the headset) toward the button (straight ahead, at no button, for null), then runs.</summary>
    static void Mirar(Component boton, float segundos = 1.6f)
    {
        // LookRotation points the head's forward at the button, so the aim works wherever the head
        // stands. The default of 1.6 s is just past the 1.5 s fill the gaze test shows, so a plain
        // Mirar both fills and runs the button.
        Quaternion q = boton == null ? Quaternion.identity : Quaternion.LookRotation(boton.transform.position - Head.position);
        if (Scenes.GearVR) EngineHost.HeadRotation = q; else Head.rotation = q;
        Run(segundos);
    }

    /// <summary>
    /// GetComponentsInParent starts with the button's own object, so [1] is the second Image found
    /// going up, read here as the gaze ring. It throws IndexOutOfRangeException when fewer than two
    /// Images are found.
    /// </summary>
    static float Relleno(MenuButton b) => b.GetComponentsInParent<Image>()[1].fillAmount;

    /// <summary>
    /// Gamepad, VR and tutorial states in that order, for example "OFF ON ON".
    /// </summary>
    static string Ajustes() => Boton<MenuButtonGamepad>().OnOff.text + " " + Boton<MenuButtonVR>().OnOff.text + " " + Boton<MenuButtonTutorial>().OnOff.text;

    /// <summary>
    /// The picture the loading scene writes in the persistent data folder.
    /// </summary>
    static string Imagen => Path.Combine(Application.persistentDataPath, "imagen.png");

    [Fact]
    public void Loading_BarFollowsTheLoad_ShadersWarmed_SharePictureWritten_MenuComes()
    {
        Cargar(0);
        Image bar = Find<PreloadEscena>().loadingBar;
        ShaderVariantCollection shaders = Find<PreloadEscena>().shaderVariant;
        Run(0.25f);
        Assert.InRange(bar.fillAmount, 0.3f, 0.6f);
        Assert.Equal(new byte[] { 0x89, 0x50, 0x4E, 0x47 }, File.ReadAllBytes(Imagen).Take(4).ToArray());
        Run(0.5f);
        Assert.True(shaders.isWarmedUp);
        Assert.Equal(1, EngineHost.SceneIndex);
        Assert.NotNull(Find<ControlMenu>());
    }

    [Fact]
    public void Loading_HeldBack_WaitsWithAFullBar_UntilLoadSpace_KeepsAnExistingPicture()
    {
        Cargar(0);
        PreloadEscena preload = Find<PreloadEscena>();
        preload.allowActivation = false;
        File.WriteAllBytes(Imagen, new byte[] { 1 });
        Run(2f);
        Assert.Equal(0, EngineHost.SceneIndex);
        Assert.Equal(1f, preload.loadingBar.fillAmount);
        Assert.Equal(new byte[] { 1 }, File.ReadAllBytes(Imagen));
        preload.LoadSpace();
        EngineHost.Step();
        Assert.Equal(1, EngineHost.SceneIndex);
    }

    [Fact]
    public void MenuStart_ShowsDemoBadge_ResetsTimeScale_ClearsSettingsWhenAsked()
    {
        Cargar(1, demo: true);
        EngineHost.Step();
        Assert.True(Find<ControlMenu>().demoImg.activeSelf);
        Global.ActivarMando();
        Time.timeScale = 0.0001f;
        EngineHost.LoadScene(1);
        Assert.Equal(1f, Time.timeScale);
        Find<ControlMenu>().borrarAllPrefs = true;
        EngineHost.Step();
        Assert.False(Global.IsUsandoMando());
        Assert.Contains("Warning: PLAYERPREFS BORRADO!", log);
    }

    [Fact]
    public void Gaze_FillsInAboutOneAndAHalfSeconds_ThenRuns_DrainsWhenLookingAway()
    {
        Cargar(1);
        MenuButtonTutorial tutorial = Boton<MenuButtonTutorial>();
        Mirar(tutorial, 0.7f);
        Assert.InRange(Relleno(tutorial), 0.4f, 0.55f);
        Assert.Equal("OFF", tutorial.OnOff.text);
        Mirar(tutorial, 0.8f);
        Assert.Equal("ON", tutorial.OnOff.text);
        Assert.True(Vector3.Distance(Find<ControlCursor>().transform.position, tutorial.transform.position) < 0.3f);
        Mirar(null, 0.3f);
        Assert.Equal(0f, Relleno(tutorial));
    }

    [Fact]
    public void Gaze_IdleMenuAndAnEarlyLookAway_RunNothing()
    {
        Cargar(1);
        Run(2f);
        Assert.All(UnityEngine.Object.FindObjectsOfType<MenuButton>(), b => Assert.Equal(0f, Relleno(b)));
        MenuButtonGamepad pad = Boton<MenuButtonGamepad>();
        Mirar(pad, 1f);
        Mirar(null, 2f);
        Assert.Equal(0f, Relleno(pad));
        Assert.Equal("OFF", pad.OnOff.text);
        Assert.False(Global.IsUsandoMando());
    }

    [Theory, InlineData(false), InlineData(true)]
    public void Play_LocksTheMenu_FadesScreenAndMusic_LoadsTheGame(bool gearVR)
    {
        Cargar(1, gearVR: gearVR);
        EngineHost.Step();
        Assert.Equal(gearVR, Find<MenuButtonVR>() == null); // hidden in Gear VR
        MenuButtonPlay play = Boton<MenuButtonPlay>();
        MenuButtonSettings settings = Boton<MenuButtonSettings>();
        Mirar(play, 1.5f);
        Assert.True(Find<ControlCursor>().IsOpcionEscogida());
        Mirar(settings, 0.5f);
        Assert.Equal(0f, Relleno(settings));
        Assert.True(play.musica.volume <= 0f);
        Assert.InRange(Find<FadeScreen>().GetComponent<Image>().color.a, 0.3f, 0.9f);
        Run(0.6f);
        Assert.Equal(2, EngineHost.SceneIndex);
    }

    [Fact]
    public void Settings_SwitchesThePanelsSubmenu_BackReturns()
    {
        Cargar(1);
        Animator panel = Boton<MenuButtonVR>().GetComponentInParent<Animator>();
        Mirar(Boton<MenuButtonSettings>(s => s.indiceMenu == 1));
        Assert.Equal(1, panel.GetInteger("indiceMenu"));
        Mirar(Boton<MenuButtonSettings>(s => s.indiceMenu == 0));
        Assert.Equal(0, panel.GetInteger("indiceMenu"));
    }

    [Fact]
    public void Gamepad_Toggles_ShowsOnAndIcon_ActivarDesactivarSetIt()
    {
        Cargar(1);
        MenuButtonGamepad pad = Boton<MenuButtonGamepad>();
        Image icon = pad.iconoMando.GetComponent<Image>();
        Mirar(pad);
        Assert.Equal("ON", pad.OnOff.text);
        Assert.True(icon.enabled && Global.IsUsandoMando());
        pad.DesactivarMando();
        Assert.Equal("OFF", pad.OnOff.text);
        Assert.False(icon.enabled || Global.IsUsandoMando());
        pad.ActivarMando();
        Assert.True(icon.enabled && Global.IsUsandoMando());
    }

    [Fact]
    public void VR_OffAsks_CancelKeepsIt_YesTurnsItOff_OnIsDirect_CardboardFollows()
    {
        Cargar(1);
        MenuButtonVR vr = Boton<MenuButtonVR>();
        Animator panel = vr.GetComponentInParent<Animator>();
        Cardboard cardboard = Find<Cardboard>();
        Mirar(vr);
        Assert.True(panel.GetBool("menuConfirmar"));
        Mirar(Boton<MenuButtonCancel>(c => c.name == "VRCancel"));
        Assert.False(panel.GetBool("menuConfirmar"));
        Assert.True(cardboard.VRModeEnabled && Global.IsUsandoVR());
        Mirar(vr);
        Mirar(Yes(MenuButtonYes.ConfirmarOpcion.DisableVR));
        Assert.False(panel.GetBool("menuConfirmar"));
        Assert.Equal("OFF", vr.OnOff.text);
        Assert.False(cardboard.VRModeEnabled || Global.IsUsandoVR());
        Mirar(vr);
        Assert.False(panel.GetBool("menuConfirmar"));
        Assert.True(cardboard.VRModeEnabled && Global.IsUsandoVR());
    }

    [Fact]
    public void Tutorial_Toggles()
    {
        Cargar(1);
        MenuButtonTutorial tutorial = Boton<MenuButtonTutorial>();
        Mirar(tutorial);
        Assert.Equal("ON", tutorial.OnOff.text);
        Assert.True(Global.ShouldMostrarTutorial());
    }

    [Fact]
    public void Settings_DefaultsAndChangesOutliveAReload()
    {
        Cargar(1, tutorial: true);
        EngineHost.Step();
        Assert.Equal("OFF ON ON", Ajustes());
        Assert.True(Global.SwitchUsarMando());
        Assert.False(Global.SwitchUsarVR());
        Assert.False(Global.SwitchTutorial());
        EngineHost.LoadScene(1);
        EngineHost.Step();
        Assert.Equal("ON OFF OFF", Ajustes());
        Assert.False(Find<Cardboard>().VRModeEnabled);
    }

    [Fact]
    public void Exit_Asks_CancelCloses_YesFadesAndQuits()
    {
        Cargar(1);
        Animator panel = Boton<MenuButtonExit>().GetComponentInParent<Animator>();
        Mirar(Boton<MenuButtonExit>());
        Assert.True(panel.GetBool("menuConfirmar"));
        Mirar(Boton<MenuButtonCancel>());
        Assert.False(panel.GetBool("menuConfirmar"));
        Mirar(Yes(MenuButtonYes.ConfirmarOpcion.SalirJuego));
        Assert.False(EngineHost.QuitRequested);
        Assert.True(Find<FadeScreen>().GetComponent<Image>().color.a > 0f);
        Run(1.2f);
        Assert.True(EngineHost.QuitRequested);
    }

    [Fact]
    public void Store_HidesButtons_CountsDown_OpensTheStore_WindowComesBack()
    {
        Cargar(1);
        MenuMarket market = Find<MenuMarket>();
        string window = market.mensajeVentana.text;
        Mirar(Boton<MenuButtonMarket>());
        Assert.All(market.botonesMenu, b => Assert.False(b.activeSelf));
        Assert.EndsWith("open in 5 seconds", market.mensajeVentana.text);
        Run(6f);
        Assert.Contains(log, l => l.StartsWith("OpenURL: market://details?id="));
        Assert.All(market.botonesMenu, b => Assert.True(b.activeSelf));
        Assert.Equal(window, market.mensajeVentana.text);
        Assert.False(Find<ControlCursor>().IsOpcionEscogida());
    }

    [Fact]
    public void Notice_FadesIn_Stays_FadesOut_Hides()
    {
        Cargar(1);
        EngineHost.Step();
        MessageXDA notice = Find<MessageXDA>();
        Graphic[] parts = notice.GetComponentsInChildren<Graphic>();
        Assert.All(parts, g => Assert.Equal(0f, g.canvasRenderer.GetAlpha()));
        notice.Mostrar();
        Run(2.5f);
        Assert.All(parts, g => Assert.InRange(g.canvasRenderer.GetAlpha(), 0.4f, 0.6f));
        Run(7f);
        Assert.All(parts, g => Assert.Equal(1f, g.canvasRenderer.GetAlpha()));
        Run(1f);
        Assert.All(parts, g => Assert.InRange(g.canvasRenderer.GetAlpha(), 0.4f, 0.6f));
        Run(0.7f);
        Assert.False(notice.gameObject.activeSelf);
    }

    [Fact]
    public void Crew_WalksBetweenRandomPointsAndWaits_TalkerChangesPose()
    {
        // Runs until Time.time reaches 30. It records the walker's position at each step where
        // isAndando goes from true to false, and every change of the talker's indiceAnim.
        Cargar(1);
        OperarioIA walker = Find<OperarioIA>();
        Animator anim = walker.GetComponent<Animator>();
        Animator talker = Find<OperarioHablando>().GetComponent<Animator>();
        EngineHost.Step();
        var poses = new List<int> { talker.GetInteger("indiceAnim") };
        var stops = new List<Vector3>();
        // walking starts true, so a walker already standing at the first step records that spot as
        // a stop.
        for (bool walking = true; Time.time < 30f; )
        {
            EngineHost.Step();
            if (walking && !anim.GetBool("isAndando"))
            {
                stops.Add(walker.transform.position);
            }
            walking = anim.GetBool("isAndando");
            if (talker.GetInteger("indiceAnim") != poses[poses.Count - 1])
            {
                poses.Add(talker.GetInteger("indiceAnim"));
            }
        }
        Assert.True(stops.Count >= 2);
        // Every stop must be within 0.01 units of one of posNavPoints.
        Assert.All(stops, s => Assert.Contains(walker.posNavPoints, p => Vector3.Distance(p.position, s) < 0.01f));
        // stops.Skip(1).Zip(stops) pairs each stop with the one before it: for stops [a, b, c] the
        // pairs are (b, a) and (c, b). So two stops in a row must be more than 1 unit apart.
        Assert.All(stops.Skip(1).Zip(stops), p => Assert.True(Vector3.Distance(p.First, p.Second) > 1f));
        // At least 5 poses means the talker changed pose at least 4 times.
        Assert.True(poses.Count >= 5);
    }

    [Fact]
    public void Music_PlaysTracksInTurnWithFades_NeverOneTwice()
    {
        Cargar(1);
        AudioSource source = Find<ControlMusica>().GetComponent<AudioSource>();
        EngineHost.Step();
        // The volume one step in must be exactly 0.365f.
        Assert.Equal(0.365f, source.volume);
        var tracks = new List<AudioClip> { source.clip };
        // Stepping up to Time.time 40, the source must never stop. Each clip change must follow a
        // step whose volume was under 0.002, that is, a fade out.
        while (Time.time < 40f)
        {
            float volume = source.volume;
            EngineHost.Step();
            Assert.True(source.isPlaying);
            if (source.clip != tracks[tracks.Count - 1])
            {
                Assert.True(volume < 0.002f);
                tracks.Add(source.clip);
            }
        }
        Assert.True(tracks.Count >= 4);
        // Clips are compared by reference, so the same clip twice in a row fails, while a repeat
        // after another track is allowed.
        Assert.All(tracks.Skip(1).Zip(tracks), p => Assert.NotSame(p.First, p.Second));
    }

    [Fact]
    public void DebugWalk_WAndSWalkAlongTheHeadAtAFixedHeight()
    {
        Cargar(1);
        Transform rig = Find<DebugCaminar>().transform;
        Head.rotation = Quaternion.Euler(-60f, 0f, 0f);
        EngineHost.SetKey(KeyCode.W, true);
        Run(1f);
        EngineHost.SetKey(KeyCode.W, false);
        Assert.Equal(0f, rig.position.y, 4);
        Assert.Equal(1f, rig.position.z, 2);
        EngineHost.SetKey(KeyCode.S, true);
        Run(0.5f);
        EngineHost.SetKey(KeyCode.S, false);
        Assert.Equal(0.5f, rig.position.z, 2);
    }
}
