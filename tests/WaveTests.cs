// Scene 2 as the start joins it, with the host's input: waves and warp, tutorial, pause, game over,
// demo, black holes, camera shake and steering.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Drives scene 2 through the host: each test loads it with Cargar, advances time with Run or
/// single frames with EngineHost.Step, feeds input (the Escape key, head or camera rotation), and
/// then asserts on live objects, the HUD and the host log. The static helpers look objects up
/// afresh on every access, so after a restart they already point into the new scene. Limpiar ends a
/// wave, Oleadas records which space scene shows after each cleared wave, Mirar aims the view at a
/// menu button and holds it there, and Atras presses back.
/// </summary>
public class WaveTests : Escena
{
    static Cabina Cab => Find<Cabina>();
    static SceneControl Sc => Find<SceneControl>();
    static int Ola => Find<EnemyControl>().GetOleada();
    /// <summary>
    /// Index in spaceScenes of the scene whose Skybox material is the active skybox, or -1 if none
    /// matches; true includes inactive children, so hidden scenes are searched too.
    /// </summary>
    static int Fondo => Array.FindIndex(Sc.spaceScenes, s => s.GetComponentInChildren<Skybox>(true).material == RenderSettings.skybox);
    static string Imagen => Path.Combine(Application.persistentDataPath, "imagen.png");

    /// <summary>
    /// Hits every enemy for 1e4, which the tests use to clear the current wave.
    /// </summary>
    static void Limpiar() => Object.FindObjectsOfType<EnemigoIA>().ToList().ForEach(e => e.Impacto(1e4f));

    /// <summary>
    /// Returns n + 1 indices: the scene shown after 0.5 s, then the one shown 13 s after each
    /// cleared wave. The first test shows a warp completes within about 13.1 s.
    /// </summary>
    static int[] Oleadas(int n)
    {
        Run(0.5f);
        return new[] { Fondo }.Concat(Enumerable.Range(0, n).Select(i => { Limpiar(); Run(13f); return Fondo; })).ToArray();
    }

    /// <summary>
    /// On Gear VR the head rotation is relative to the parent h, so the target rotation is composed
    /// with h's inverse; otherwise h is turned directly. The view is then held for s seconds so the
    /// gaze can trigger the button.
    /// </summary>
    static void Mirar<T>(GameObject menu, float s = 1.6f) where T : MenuButton
    {
        Transform b = menu.GetComponentInChildren<T>().transform, h = Camera.main.transform.parent;
        Quaternion q = Quaternion.LookRotation(b.position - h.position);
        if (Cab.isGearVR) EngineHost.HeadRotation = Quaternion.Inverse(h.rotation) * q; else h.rotation = q;
        Run(s);
    }

    /// <summary>
    /// Holds Escape for s seconds, releases it, and steps one frame so the release is read. The
    /// Gear VR test uses 0.3 s as a short press and 1 s as a long one.
    /// </summary>
    static void Atras(float s = 0.1f)
    {
        EngineHost.SetKey(KeyCode.Escape, true);
        Run(s);
        EngineHost.SetKey(KeyCode.Escape, false);
        EngineHost.Step();
    }

    static void Morir() => Find<VidaPlayer>().Impacto(1000f);

    /// <summary>
    /// Average alpha over all Graphics under c: 1 when fully shown, 0 when hidden.
    /// </summary>
    static float Alfa(Component c) => c.GetComponentsInChildren<Graphic>().Average(g => g.canvasRenderer.GetAlpha());

    [Fact]
    public void Wave_ClearedWarpsToNewScene_HudShowsIt_NextWaveComes()
    {
        Cargar(2);
        Run(0.5f);
        int fondo = Fondo;
        var hud = Sc.screensAnims;
        Transform rocas = Find<GeneraAsteroides>().transform;
        Limpiar();
        Run(3.2f);
        // At 3.2 s after clearing, the warp is under way: its text shows while the score and
        // health HUD are hidden.
        Assert.True(Sc.IsWarping() && hud.warpingText.enabled && !hud.puntosText.enabled && !hud.vidaUI.gameObject.activeSelf);
        Run(5.4f);
        Assert.Equal((2, 4), (Ola, Object.FindObjectsOfType<EnemigoIA>().Length));
        Assert.NotEqual(fondo, Fondo);
        // One visible planet on even scene indices and two on odd ones, e.g. index 3 gives 1 + 1 =
        // 2.
        Assert.Equal(1 + Fondo % 2, Object.FindObjectsOfType<SU_Planet>().Count(p => p.GetComponent<Renderer>().enabled));
        Assert.InRange(Vector3.Distance(rocas.position, Cab.transform.position), 0f, 10f); // 10 units/s since the swap
        Run(4.5f);
        // At about 13.1 s after clearing, the warp has ended and the HUD is back.
        Assert.False(Sc.IsWarping() || hud.warpingText.enabled || !hud.puntosText.enabled || !hud.vidaUI.gameObject.activeSelf);
    }

    [Fact]
    public void SpaceScenes_NoneRepeatsUntilAllFiveWereSeen_ThenOneComesBack()
    {
        Cargar(2);
        // The first five scenes, sorted, are exactly 0..4; Oleadas(5) yields six values, and the
        // sixth is a repeat.
        Assert.Equal(Enumerable.Range(0, 5), Oleadas(5).Take(5).OrderBy(i => i));
        Assert.Equal(6, Ola); // the pool's copy of a scene shown before, and its wave
    }

    [Fact]
    public void Warp_CancelledIfThePlayerDiedDuringTheWait()
    {
        Cargar(2);
        Run(0.5f);
        int fondo = Fondo;
        Limpiar();
        Run(1f);
        Morir();
        Run(11f);
        // Dying 1 s into the wait leaves the wave and the background unchanged even 12 s later.
        Assert.Equal((1, fondo), (Ola, Fondo));
    }

    [Fact]
    public void Tutorial_PointsAtHealthThenScore_ThenWarps_NotShownAgain()
    {
        Cargar(2, tutorial: true);
        Tutorial tut = Find<Tutorial>();
        // At 17 s the first message points at health, with only arrow 0 visible; at 27.5 s the
        // second points at the score.
        Run(17f);
        Assert.StartsWith("This is the indicator", tut.textComp.text);
        Assert.Equal((1f, 0f), (Alfa(tut.flechas[0]), Alfa(tut.flechas[1])));
        Run(10.5f);
        Assert.StartsWith("Here are the game points", tut.textComp.text);
        Assert.Equal((0f, 1f), (Alfa(tut.flechas[0]), Alfa(tut.flechas[1])));
        Assert.True(Global.ShouldMostrarTutorial());
        // At 41.5 s the tutorial object is gone and the flag cleared, but wave 1 only starts by
        // 48.5 s; a reload then skips the tutorial.
        Run(14f);
        Assert.Null(Find<Tutorial>());
        Assert.Equal((false, 0), (Global.ShouldMostrarTutorial(), Ola));
        Run(7f);
        Assert.Equal(1, Ola);
        EngineHost.LoadScene(2);
        Run(0.5f);
        Assert.True(Find<Tutorial>() == null && Ola == 1);
    }

    [Fact]
    public void Pause_BackToggles_ButtonsRunAtPauseSpeedOnlyInPauseMode()
    {
        Cargar(2);
        Run(0.5f);
        Atras();
        // Pause slows time to 0.0001 rather than stopping it, shows the restart canvas and hides
        // the cockpit.
        Assert.True(Time.timeScale == 0.0001f && Cab.canvasRestart.activeSelf && !Cab.cockpit.gameObject.activeSelf);
        Atras();
        Assert.Equal(1f, Time.timeScale);
        Atras();
        // With pause mode forced off, 3 s of gaze on Resume leaves the menu open; forced back on,
        // two frames with the gaze still there resume play.
        Cab.controlPausa.ForzarModoPausa(false);
        Mirar<MenuButtonResume>(Cab.canvasRestart, 3f);
        Assert.True(Cab.canvasRestart.activeSelf);
        Cab.controlPausa.ForzarModoPausa(true);
        EngineHost.Step(2);
        Assert.False(Cab.canvasRestart.activeSelf || Time.timeScale < 1f);
        Atras();
        Mirar<MenuButtonToMenu>(Cab.canvasRestart, 2.8f);
        Assert.Equal(1, EngineHost.SceneIndex);
    }

    [Fact]
    public void GearVR_ShortPressPauses_LongOpensHeadsetMenu_WorksAtGameOver()
    {
        Cargar(2, gearVR: true);
        Run(0.5f);
        Atras(0.3f);
        // A short press pauses, and a long press logs the platform menu while the pause canvas
        // stays open.
        Atras(1f); // held past 0.75 s
        Assert.True(Cab.canvasRestart.activeSelf);
        Assert.Contains(log, l => l.StartsWith("OVRPlatformMenu"));
        Mirar<MenuButtonResume>(Cab.canvasRestart);
        Assert.False(Cab.canvasRestart.activeSelf);
        Morir();
        // At game over a short press shows the restart canvas alongside the game-over canvas.
        Atras(0.3f);
        Assert.True(Cab.canvasGameOver.activeSelf && Cab.canvasRestart.activeSelf);
    }

    [Fact]
    public void GameOver_BackIgnored_ShareSendsScore_ResumeRestarts_ToMenu()
    {
        Cargar(2);
        Run(0.5f);
        Cabina cab = Cab;
        Find<EnemigoIA>().Impacto(1e4f);
        Morir();
        Atras();
        // At game over, back opens nothing and time keeps its normal scale.
        Assert.True(cab.canvasGameOver.activeSelf && !cab.canvasRestart.activeSelf && Time.timeScale == 1f);
        Assert.Equal((Find<PuntosPlayer>().puntosPlayer.text, "1"), (cab.score.text, cab.level.text));
        Mirar<MenuButtonShare>(cab.canvasGameOver);
        Assert.Contains(log, l => l.StartsWith("startActivity: android.intent.action.SEND")
            && l.Contains("Can you beat my " + cab.score.text + " points?") && l.Contains("STREAM = file://" + Imagen));
        Mirar<MenuButtonResume>(cab.canvasGameOver, 2.8f);
        // Resume reloads the scene, so the captured cab compares equal to null while Cab finds the
        // new, living one.
        Assert.True(cab == null && !Cab.IsPlayerMuerto());
        Morir();
        // An image file that already exists is left as it is, yet the share intent is sent again,
        // giving two STREAM lines.
        File.WriteAllBytes(Imagen, new byte[] { 1 });
        Mirar<MenuButtonShare>(Cab.canvasGameOver);
        Assert.Equal(new byte[] { 1 }, File.ReadAllBytes(Imagen));
        Assert.Equal(2, log.Count(l => l.Contains("STREAM = file://" + Imagen)));
        Mirar<MenuButtonToMenu>(Cab.canvasGameOver, 2.8f);
        Assert.Equal(1, EngineHost.SceneIndex);
    }

    [Fact]
    public void Demo_OnlyItsScenes_ThenTheEndScreen_ExitFadesAndQuits()
    {
        Cargar(2, demo: true);
        int[] vistas = Oleadas(2);
        // Three different scenes, none of them index 1.
        Assert.True(vistas.Distinct().Count() == 3 && !vistas.Contains(1));
        Limpiar();
        // After the third wave is cleared, the demo end screen replaces the warp: the wave stays 3
        // and no enemies spawn.
        Run(8.5f);
        Assert.True(Cab.canvasDemo.activeSelf);
        Assert.Equal((3, 0), (Ola, Object.FindObjectsOfType<EnemigoIA>().Length));
        Mirar<MenuButtonSalirDemo>(Cab.canvasDemo);
        // Exit starts a fade first; the quit request comes only after the next second.
        Assert.True(Alfa(Cab.canvasDemo.transform) < 1f && !EngineHost.QuitRequested);
        Run(1f);
        Assert.True(EngineHost.QuitRequested);
    }

    [Fact]
    public void BlackHoles_ThreePlacedWithin80Units()
    {
        Cargar(2);
        EngineHost.Step();
        var at = Object.FindObjectsOfType<MeshRenderer>().Where(r => r.name == "BlackHole(Clone)").Select(r => r.transform.position);
        // One frame is enough to place three black holes at distinct points, all within 80 units
        // of the origin.
        Assert.Equal(3, at.Distinct().Count());
        Assert.All(at, p => Assert.True(p.magnitude <= 80f));
    }

    /// <summary>
    /// Sums the offset over 130 frames as a measure of total shaking and checks the transform
    /// returns to rest, so strength 3 must shake well beyond strength 1.
    /// </summary>
    static float Sacudida(ShakeCustom s, float fuerza)
    {
        s.Shake(fuerza);
        float suma = Enumerable.Range(0, 130).Sum(i => { EngineHost.Step(); return s.transform.localPosition.magnitude; });
        Assert.Equal(Vector3.zero, s.transform.localPosition);
        return suma;
    }

    [Fact]
    public void Shake_StartsAtStart_Stops_ShakesOnceScaled()
    {
        Cargar(2, tutorial: true); // no fighters to hit the ship
        Run(0.5f);
        ShakeCustom shake = Find<ShakeCustom>();
        // Shaking already runs at start; after Stop it settles to zero within 2.1 s.
        Assert.NotEqual(Vector3.zero, shake.transform.localPosition);
        shake.Stop();
        Run(2.1f);
        Assert.Equal(Vector3.zero, shake.transform.localPosition);
        Assert.True(Sacudida(shake, 3f) > 1.5f * Sacudida(shake, 1f));
    }

    /// <summary>
    /// Builds an object on layer capa with a 2D or 3D collider and either a steering vehicle or a
    /// bare Rigidbody.
    /// </summary>
    static GameObject Obj(Vector3 at, int capa, bool en2D, bool nave = true)
    {
        var go = new GameObject("V") { layer = capa };
        go.transform.position = at;
        go.AddComponent(en2D ? typeof(CircleCollider2D) : typeof(SphereCollider));
        go.AddComponent(nave ? typeof(AISteering_Vehicle) : typeof(Rigidbody));
        return go;
    }

    [Fact]
    public void Vision_ListsTheVehiclesItSees_In3DAnd2D()
    {
        Cargar(2);
        Vector3 a = Vector3.up * 5000f, b = a + Vector3.right * 1000f, z = Vector3.forward;
        var v3 = Obj(a, 9, false).AddComponent<AISteering_Vision>();
        (v3.use2D, v3.visionAngle, v3.visionDistance) = (false, 180f, 5f);
        Quaternion vuelta = Quaternion.Euler(0f, 180f, 0f); // the seen vehicles face -z: the eye's own heading counts
        GameObject delante = Obj(a + z * 4f, 9, false);
        delante.transform.rotation = Obj(a - z * 4f, 9, false).transform.rotation = vuelta;
        Obj(a + z * 20f, 9, false);
        Obj(a + z * 3f, 10, false);
        var v2 = Obj(b, 11, true).AddComponent<AISteering_Vision>();
        // The 2D eye ignores z, so this vehicle counts as 1 unit away; the one 10 units up is not
        // listed, and the bare Rigidbody is skipped with a log line.
        GameObject cerca = Obj(b + new Vector3(1f, 0f, 50f), 11, true);
        cerca.transform.rotation = vuelta;
        Obj(b + Vector3.up * 10f, 11, true);
        Obj(b + Vector3.right, 11, true, false);
        Run(0.3f);
        Assert.Same(delante, Assert.Single(v3.Neighbours).gameObject);
        Assert.Same(cerca, Assert.Single(v2.Neighbours).gameObject);
        Assert.Contains(log, l => l.StartsWith("Vision found gameobject without"));
    }

    [Fact]
    public void SteeringExtensions_SplitAlongAndAcross_ZeroAxisLeavesAllAcross()
    {
        Vector3 v = new Vector3(3f, 4f, 0f), u = new Vector3(0f, 2f, 0f);
        // For v = (3,4,0) and u = (0,2,0) the parallel part is the projection (0,4,0), and the
        // perpendicular part is the rest, (3,0,0); a zero axis gives a zero parallel part and
        // leaves all of v perpendicular.
        Assert.Equal((new Vector3(3f, 0f, 0f), new Vector3(0f, 4f, 0f), v, Vector3.zero),
            (v.perpendicularComponent(u), v.parallelComponent(u), v.perpendicularComponent(Vector3.zero), v.parallelComponent(Vector3.zero)));
    }
}
