// Scene 2 as the start joins it: the ship, its weapons and health, the enemies.
using System.Linq;
using UnityEngine;
using Xunit;

public class FlightTests : Escena
{
    /// <summary>
    /// Player 0's input. The tests press button 4 for missiles and button 2 for guns, and tilt axes
    /// 0 and 1 to steer.
    /// </summary>
    static Rewired.Player Pad => Rewired.ReInput.players.GetPlayer(0);
    static Transform Nave => Find<Cabina>().transform;
    /// <summary>
    /// FindChild gives null when no child is named Asteroid1, so a renamed rock makes the first use
    /// of Roca throw a NullReferenceException rather than fail an assert.
    /// </summary>
    static Transform Roca => Find<GeneraAsteroides>().transform.FindChild("Asteroid1");
    /// <summary>
    /// A prefab reference, not a live object: the tests make destroyers from it through Spawn.
    /// </summary>
    static Transform Destructor => Find<EnemyControl>().prefabDestructor;

    /// <summary>
    /// Loads scene 2. With mando it then releases the pad, turns the gamepad setting on, toggles
    /// the VR setting and loads scene 2 again, so the scene starts under those settings. Two steps
    /// let the scene's objects start. Then every EnemigoIA is moved to (0, 0, -5000), so none takes
    /// part until a test places one with Poner.
    /// </summary>
    void Jugar(bool mando = false)
    {
        Cargar(2);
        if (mando)
        {
            // The pad is released before the reload, so the new scene starts from a neutral stick
            // with no button held.
            Pad.SetButton(4, false);
            Pad.SetAxis(0, 0f);
            Pad.SetAxis(1, 0f);
            Global.ActivarMando();
            Global.SwitchUsarVR();
            EngineHost.LoadScene(2);
        }
        EngineHost.Step(2);
        foreach (var e in Object.FindObjectsOfType<EnemigoIA>()) e.transform.position = Z(-5000f);
    }

    /// <summary>
    /// Z(150) is (0, 0, 150). The tests use it for points on the world Z axis and Vector3.right for
    /// points off to the side.
    /// </summary>
    static Vector3 Z(float z) => Vector3.forward * z;

    /// <summary>
    /// Moves c's object to the ship's position plus off and turns it to face back toward the ship:
    /// Poner(x, Z(150)) puts x 150 units along +Z, facing -Z. It returns c so a caller can keep it
    /// or set a field on it, as probItem is set below.
    /// </summary>
    static T Poner<T>(T c, Vector3 off) where T : Component
    {
        c.transform.position = Nave.position + off;
        c.transform.rotation = Quaternion.LookRotation(-off);
        return c;
    }

    /// <summary>
    /// Takes an instance of prefab from F3DPool at the origin and then places it with Poner, so a
    /// pooled object that was used before gets the same placement as a new one.
    /// </summary>
    static Transform Spawn(Transform prefab, Vector3 off) => Poner(F3DPool.instance.Spawn(prefab, Vector3.zero, Quaternion.identity), off);

    /// <summary>
    /// Only objects named exactly n followed by "(Clone)" are counted.
    /// </summary>
    static Transform[] Copias(string n) => Object.FindObjectsOfType<Transform>().Where(t => t.name == n + "(Clone)").ToArray();

    // Per gun, the new shots within 12 units of it.
    static int[] Tiros(string nombre, float segundos, params Transform[] armas)
    {
        var n = new int[armas.Length];
        // fin is fixed once from Time.time at the start. antes is refreshed after each pass, so
        // every frame is compared with the one just before it.
        for (var (antes, fin) = (Copias(nombre), Time.time + segundos); Time.time < fin; antes = Copias(nombre))
        {
            EngineHost.Step();
            foreach (Transform t in Copias(nombre).Except(antes))
                for (int i = 0; i < armas.Length; i++) n[i] += Vector3.Distance(t.position, armas[i].position) < 12f ? 1 : 0;
        }
        return n;
    }

    [Theory, InlineData(false), InlineData(true)]
    public void HeadFlight_EasesTowardHead_RigFollows(bool gearVR)
    {
        Cargar(2, gearVR: gearVR);
        var mirar = Quaternion.Euler(-20f, 90f, 0f);
        if (gearVR) EngineHost.HeadRotation = mirar; else Find<Cabina>().head.rotation = mirar;
        Run(0.5f);
        Assert.InRange(Quaternion.Angle(Nave.rotation, mirar), 25f, 45f);
        Run(2f);
        Assert.True(Quaternion.Angle(Nave.rotation, mirar) < 2f && Nave.position.x > 10f);
        if (!gearVR) Assert.Equal(Nave.position, Find<Cardboard>().transform.position);
    }

    [Fact]
    public void AutoFire_OnAnEnemy_Damages()
    {
        Jugar();
        var caza = Poner(Find<VidaEnemigos>(), Z(150f));
        Run(0.8f);
        Assert.True(caza.vida < caza.GetMaxVida() - 30f);
        Poner(caza, Vector3.right * 150f);
        Assert.Equal(0, Tiros("PlayerShot", 1f, Nave)[0]);
    }

    [Fact]
    public void Missiles_LockFire_NoneLeftUntilPickup_GunRate()
    {
        Jugar();
        var atacar = Find<AtacarEnemigo>();
        var (ui, mira) = (atacar.controlMisilesUI, atacar.misilCrosshair);
        Run(1f);
        Assert.Equal(0f, mira.fillAmount);
        Poner(Roca, Z(400f));
        Run(2.1f);
        Assert.Equal(ui.rocketUsado, ui.rockets[2].color);
        Run(8f);
        var porSegundo = Enumerable.Range(0, 8).Select(_ => Tiros("PlayerShot", 1f, Nave)[0]).ToArray();
        Assert.True(ui.rockets.All(r => r.color.Equals(ui.rocketUsado)) && mira.fillAmount == 0f && porSegundo.Max() >= 8 && porSegundo.Min() <= 5);
        Spawn(Find<EnemigoIA>().itemsDrop[1], Z(10f));
        Run(1f);
        Assert.True(!ui.rockets[0].color.Equals(ui.rocketUsado) && mira.fillAmount > 0f);
    }

    [Fact]
    public void Gamepad_Button4Missile_Button2Guns_AxesTurn_CameraFollows()
    {
        Jugar(mando: true);
        var atacar = Find<AtacarEnemigo>();
        var caza = Poner(Find<EnemigoIA>(), Z(150f));
        Run(0.5f);
        // Pressing button 4 starts the lock: one step later the beep plays and the crosshair is
        // not yet full. Released, the lock fills within 1.5 s and nothing is launched. Pressed
        // again for 1.1 s, it launches a missile aimed at the fighter.
        Pad.SetButton(4, true);
        EngineHost.Step();
        Assert.True(atacar.beepMisil.isPlaying && atacar.misilCrosshair.fillAmount < 1f);
        Pad.SetButton(4, false);
        Run(1.5f);
        Assert.True(atacar.misilCrosshair.fillAmount == 1f && Find<F3DMissile>() == null);
        Pad.SetButton(4, true);
        Run(1.1f);
        Assert.Equal(caza.transform, Find<F3DMissile>().target);
        Pad.SetButton(4, false);
        Run(3f);
        Pad.SetButton(4, true);
        EngineHost.Step();
        Poner(caza, Vector3.right * 150f); // the lock is lost during the launch delay: the missile leaves unguided
        Run(1.1f);
        Assert.True(Object.FindObjectsOfType<F3DMissile>().Any(m => m.target == null) && atacar.controlMisilesUI.rockets[1].color.Equals(atacar.controlMisilesUI.rocketUsado));
        // Holding button 2 must give 8 to 10 shots near the ship in a second; released, it must
        // give none.
        Pad.SetButton(2, true);
        Assert.InRange(Tiros("PlayerShot", 1f, Nave)[0], 8, 10);
        Pad.SetButton(2, false);
        Assert.Equal(0, Tiros("PlayerShot", 1f, Nave)[0]);
        // Axis 0 at 1 and axis 1 at 0.3 for 0.1 s must swing the nose right and down and lean the
        // ship's up vector toward +X, while the head stays on the ship.
        Pad.SetAxis(0, 1f);
        Pad.SetAxis(1, 0.3f);
        Run(0.1f);
        var cabeza = Find<Cabina>().head;
        Assert.True(Nave.forward.x > 0.2f && Nave.forward.y < -0.2f && (Nave.rotation * Vector3.up).x > 0.1f);
        // Position is compared with Vector3's ==, which accepts a gap under 1e-5.
        Assert.True(cabeza.position == Nave.position && cabeza.rotation.Equals(Nave.rotation));
        Pad.SetAxis(0, 0f);
        Pad.SetAxis(1, 0f);
        Run(1f);
        var rumbo = Nave.rotation;
        Run(0.5f);
        Assert.True(Quaternion.Angle(rumbo, Nave.rotation) < 1f); // a released stick stops the turn
        Pad.SetButton(2, true);
        EngineHost.Step();
        Find<VidaPlayer>().Impacto(100f); // fire held through death, then pressed again, fires nothing
        Assert.Equal(0, Tiros("PlayerShot", 0.5f, Nave)[0]);
        Pad.SetButton(2, false);
        EngineHost.Step();
        Pad.SetButton(2, true);
        Assert.Equal(0, Tiros("PlayerShot", 0.5f, Nave)[0]);
        Pad.SetButton(2, false);
    }

    [Fact]
    public void Fighters_SeekShoot_Burn_DieForPoints_ReturnWhole()
    {
        Jugar();
        var caza = Poner(Find<EnemigoIA>(), Vector3.right * 100f);
        Run(1f);
        Assert.True(Vector3.Distance(caza.transform.position, Nave.position) < 92f && Find<VidaPlayer>().vida < 100f);
        Poner(caza, Z(150f)).probItem = 1f;
        var vida = caza.GetComponent<VidaEnemigos>();
        while (vida.vida >= vida.GetMaxVida() / 2f) EngineHost.Step();
        Assert.Equal(2, vida.fuegos.Count(f => f.activeSelf));
        Run(2f);
        Assert.True(!caza.gameObject.activeSelf && Find<PuntosPlayer>().puntosPlayer.text == caza.puntos.ToString());
        Assert.True(Copias("Explosion").Length == 1 && Copias("ItemShield").Length + Copias("ItemMissile").Length == 1);
        Find<EnemyControl>().ComienzaOleada();
        Assert.True(caza.gameObject.activeSelf && vida.vida == vida.GetMaxVida() && !vida.fuegos.Any(f => f.activeSelf));
    }

    [Fact]
    public void Destroyer_BurnsBelow60_DiesWithItsTurrets()
    {
        Jugar();
        var d = Spawn(Destructor, Z(300f));
        var vida = d.GetComponent<VidaEnemigos>();
        while (vida.vida >= 0.6f * vida.GetMaxVida() || Time.time < 3.1f) EngineHost.Step();
        Assert.Empty(Copias("Explosion"));
        Run(0.5f);
        Assert.True(Copias("Explosion").Length >= 2);
        Run(6f);
        Assert.False(d.gameObject.activeSelf || d.GetComponentsInChildren<Torretas>().Any(t => t.gameObject.activeSelf));
    }

    [Fact]
    public void Destroyer_StopsWithin150_Rams_GameOverScoreWave()
    {
        Jugar();
        var caza = Find<EnemigoIA>();
        var d = Spawn(Destructor, new Vector3(100f, 0f, 200f));
        while (Vector3.Distance(d.position, Nave.position) >= 150f) EngineHost.Step();
        var parado = d.position;
        Run(0.5f);
        Assert.Equal(parado, d.position);
        // A fighter placed 25 units beside the destroyer must be inactive within 0.1 s. The
        // destroyer moved 25 units along +Z from the ship must then end the game within 0.5 s,
        // with the score equal to the fighter's points and level 1.
        caza.transform.position = d.position + Vector3.right * 25f;
        Run(0.1f);
        Assert.False(caza.gameObject.activeSelf);
        Poner(d, Z(25f));
        Run(0.5f);
        var cabina = Find<Cabina>();
        Assert.True(cabina.canvasGameOver.activeSelf && cabina.score.text == caza.puntos.ToString() && cabina.level.text == "1");
    }

    [Fact]
    public void Turrets_BurstReload_NotBlockedOrOutOfBand_Laser_Silo()
    {
        Jugar();
        Transform d = Spawn(Destructor, new Vector3(0f, 60f, 250f)), t0 = d.FindChild("Turret0");
        Roca.position = t0.position + t0.forward * 20f;
        Roca.SetParent(d, true);
        Run(0.1f);
        // After 0.1 s there must be exactly two turret beams, under Cannon0 and Cannon1, in the
        // order FindObjectsOfType returns them.
        Assert.Equal(new[] { "Cannon0", "Cannon1" }, Copias("TurretBeam").Select(b => b.parent.name));
        // Over seven one-second windows, the blocked Turret0 fires nothing and Turret1 fires at
        // most 2 a second. Some window after the first must have none.
        var porSegundo = Enumerable.Range(0, 7).Select(_ => Tiros("TurretShot", 1f, t0, d.FindChild("Turret1"))).ToArray();
        Assert.True(porSegundo.All(n => n[0] == 0) && porSegundo.Max(n => n[1]) == 2 && porSegundo.Skip(1).Any(n => n[1] == 0));
        // A silo missile must exist and target the ship.
        Assert.Equal(Nave, Copias("SiloMissile")[0].GetComponent<F3DMissile>().target);
        // The scene is loaded again for a second case. The ship faces arriba, about 60 degrees
        // above the horizon (atan(0.87 / 0.5)), and a destroyer 200 units along that line must get
        // no shot from Turret0 in 4 s.
        Jugar(mando: true);
        var arriba = new Vector3(0f, 0.87f, 0.5f);
        Nave.rotation = Quaternion.LookRotation(arriba);
        d = Spawn(Destructor, arriba * 200f);
        Assert.Equal(0, Tiros("TurretShot", 4f, d.FindChild("Turret0"))[0]);
    }

    [Fact]
    public void Health_HitsShake_Shield15To30Capped_ZeroExplodes()
    {
        Jugar();
        var vida = Find<VidaPlayer>();
        // The shake is stopped and 2.1 s are run, so reposo is taken at rest.
        vida.shakeCamara.Stop();
        Run(2.1f);
        var reposo = vida.shakeCamara.transform.localPosition;
        // A 40-point hit must move the shaking camera and leave the bar at 0.6, compared with ==
        // on floats, so exactly.
        vida.Impacto(40f);
        Run(0.2f);
        Assert.True(vida.shakeCamara.transform.localPosition != reposo && vida.indicadorVida.fillAmount == 0.6f);
        // One itemsDrop[0] pickup must raise the 60 left to between 75 and 90, a gain of 15 to 30.
        var escudo = Find<EnemigoIA>().itemsDrop[0];
        Spawn(escudo, Z(10f));
        Run(1f);
        Assert.InRange(vida.vida, 75f, 90f);
        // Two more shields go at 10 and 12 units. The one at 10 must have its renderer off one
        // step later, and after a second health must be capped at exactly 100.
        var copia = Spawn(escudo, Z(10f));
        Spawn(escudo, Z(12f));
        EngineHost.Step();
        Assert.False(copia.GetComponent<MeshRenderer>().enabled); // a reused pickup waits again
        Run(1f);
        Assert.Equal(100f, vida.vida);
        // A 100-point hit from full health must show game over at once, with no step, and leave
        // one PlayerExplosion clone.
        vida.Impacto(100f);
        Assert.True(Find<Cabina>().canvasGameOver.activeSelf && Copias("PlayerExplosion").Length == 1);
    }
}
