// Scene 2, the game, as its scene file would lay it out: the player ship (guns, sight, HUD,
// tutorial, menus), the Cardboard rig or the Gear VR head, the controls, and the pool's prefabs.
// Layers: 0 the player, 5 menu buttons, 21 the destroyer and turrets, 23 fighters, 25 asteroids.
using UnityEngine;
using UnityEngine.UI;
using EZCameraShake;

public static class GameScene
{
    const int Destroyer = 21, Fighters = 23, Obstacles = 25;
    /// <summary>
    /// Each mask sets one bit per layer a projectile may hit. PlayerHits is 2^21 + 2^23 + 2^25 =
    /// 44040192, which covers the destroyer, the fighters and the asteroids. EnemyHits is 2^0 +
    /// 2^25 = 33554433, which covers the player and the asteroids. The enemy mask therefore leaves
    /// out layers 21 and 23, and the player mask leaves out layer 0.
    /// </summary>
    const int PlayerHits = (1 << Destroyer) | (1 << Fighters) | (1 << Obstacles), EnemyHits = (1 << 0) | (1 << Obstacles);

    /// <summary>
    /// Objects are built in dependency order. Prefabs come first so that ships, turrets and scripts
    /// can be handed them, then the player ship and its UI, then the controllers that take
    /// references to all of these. Scripts that refer to each other are wired only after both
    /// exist.
    /// </summary>
    public static void Build()
    {
        // Prefabs: shots, missiles, effects, pickups, ships, space scenes, black hole.
        Transform playerShot = Shot("PlayerShot", 400f, 10f, 1.5f, PlayerHits).transform;
        // Shot takes speed, damage, lifetime and mask: 400, 10 and 1.5 for the player's shot, 250,
        // 1 and 2 for this laser. The laser stays a GameObject because Arm stores it in
        // laserShotPrefab, a GameObject array, and every fighter and the destroyer share this one
        // prefab.
        GameObject enemyLaser = Shot("EnemyLaser", 250f, 1f, 2f, EnemyHits);
        // Missile takes speed, damage and mask. The player's missile flies at 80 for 50 damage and
        // a silo's at 45 for 2, and Missile gives both a turn rate of 90.
        Transform playerMissile = Missile("PlayerMissile", 80f, 50f, PlayerHits);
        Transform siloMissile = Missile("SiloMissile", 45f, 2f, EnemyHits);
        Transform explosion = Lay.Prefab("Explosion").transform;
        Transform muzzleFlash = Lay.Prefab("MuzzleFlash").transform;
        GameObject shield = Lay.Prefab("ItemShield"), rocket = Lay.Prefab("ItemMissile");
        shield.Mesh(Color.white).enabled = false;
        shield.Add<ItemEscudo>();
        rocket.Mesh(Color.white).enabled = false;
        rocket.Add<ItemMisil>(i => i.rotarHaciaPlayer = true);
        // These same two pickups reach every fighter and the destroyer through Arm as itemsDrop.
        Transform[] items = { shield.transform, rocket.transform };
        // Fighter takes health, speed, then points: 250, 12 and 100 for the Fighter, 150, 16 and
        // 150 for the Interceptor. The two Transforms become EnemyControl.prefabsNaves further
        // down.
        Transform[] fighters = { Fighter("Fighter", 250f, 12f, 100, enemyLaser, explosion, items), Fighter("Interceptor", 150f, 16f, 150, enemyLaser, explosion, items) };

        // The destroyer has a radius of 20, is not kinematic (unlike fighters and turrets), has
        // health 400 and speed 8, and sits on layer 21 tagged Enemy. Ship also gives it four
        // hidden fires keyed to the thresholds 75, 50, 25 and 15.
        GameObject ship = Ship(Lay.Prefab("Destroyer", Destroyer, "Enemy"), 20f, false, 400f, 8f);
        // These are three explosion points, Blast0 to Blast2, spread across the hull, which
        // DestructorIA receives as posExplosiones.
        Transform[] blasts = Points(ship.transform, "Blast", V(-8f, 5f, 10f), V(8f, -5f, -10f), V(0f, 10f, 0f));
        // The destroyer gets the shared laser but an empty mount array, and its guns are on the
        // child turrets built next. Its item chance is 1 and it is worth 1000 points.
        Arm(ship.Add<DestructorIA>(d => { d.posExplosiones = blasts; d.prefabExplosiones = new[] { explosion }; d.puntos = 1000; d.probItem = 1f; }),
            enemyLaser, new Transform[0], explosion, items);
        for (int i = 0; i < 3; i++)
        {
            bool beam = i == 2; // two gun turrets on top, a laser turret below
            // Gun turrets sit at x = 20 * i - 10, so -10 and 10, at y 23. The laser turret sits at
            // y -23. Each is a kinematic sphere of radius 2.5 on the destroyer's layer 21, which
            // PlayerHits includes.
            GameObject t = Body(Lay.Obj((beam ? "LaserTurret" : "Turret") + i, ship.transform, beam ? V(0f, -23f, 0f) : V(20f * i - 10f, 23f, 0f), null, Destroyer), 2.5f, true);
            // Turrets get 100 health and no fire objects, so Fires gives them an empty threshold
            // array as well.
            Fires(t, 100f, 0);
            // A TorretasLaser is held as Torretas so that both kinds go through the same Arm call
            // and field settings below.
            Torretas turret = beam ? t.Add<TorretasLaser>() : t.Add<Torretas>();
            // Shot is called once per turret, so each turret gets its own projectile prefab with
            // lifetime 2 and the enemy mask. A beam has speed 200 and damage 3, and a shot has 250
            // and 2. There are two cannons at x -0.6 and 0.6, 2.6 ahead, and no item drops.
            Arm(turret, Shot(beam ? "TurretBeam" : "TurretShot", beam ? 200f : 250f, beam ? 3f : 2f, 2f, EnemyHits),
                Points(t.transform, "Cannon", V(-0.6f, 0f, 2.6f), V(0.6f, 0f, 2.6f)), explosion, new Transform[0]);
            turret.muzzleFlash = muzzleFlash;
            // A laser turret's beams last the burst and go on its Stop, which would not end a timer.
            turret.usarTimer = !beam;
        }
        // The silo sits on the destroyer at (0, 12, -10), with outlets one unit to either side.
        GameObject silo = Lay.Obj("MissileSilo", ship.transform, V(0f, 12f, -10f));
        Transform[] outlets = Points(silo.transform, "Outlet", V(-1f, 0f, 0f), V(1f, 0f, 0f));
        foreach (Transform o in outlets)
        {
            // Euler(-90, 0, 0) turns each outlet's forward axis from +z to +y, so the outlets face
            // up out of the silo.
            o.localRotation = Quaternion.Euler(-90f, 0f, 0f);
        }
        silo.Add<SiloMisiles>(s => { s.salidaMisiles = outlets; s.missilePrefab = siloMissile; });

        var spaceScenes = new Transform[5];
        // There are five backdrops, each with its own skybox material and one or two planets.
        for (int i = 0; i < spaceScenes.Length; i++)
        {
            spaceScenes[i] = Lay.Prefab("SpaceScene" + i).transform;
            Lay.Obj("Skybox", spaceScenes[i]).Add<Skybox>(k => k.material = new Material());
            // p runs up to i % 2, so even scenes get one planet and odd scenes get two. Scenes 1
            // and 3 add Planet1 at x 500 beside Planet0 at x -400.
            for (int p = 0; p <= i % 2; p++)
            {
                // Planets sit 1200 ahead, and their height steps 100 per scene, from -200 in scene
                // 0 to 200 in scene 4. Scale is 150 + 50 * i, so scene 3's planets are scaled 300
                // at height 100.
                GameObject planet = Lay.Obj("Planet" + p, spaceScenes[i], V(p == 0 ? -400f : 500f, 100f * (i - 2), 1200f));
                planet.transform.localScale = Vector3.one * (150f + 50f * i);
                planet.Mesh(Color.white);
                planet.Add<SU_Planet>();
            }
        }
        GameObject blackHole = Lay.Prefab("BlackHole");
        blackHole.Mesh(Color.black);

        // The player ship, its sight, guns and warp tunnel.
        GameObject player = Lay.Obj("Player", null, default(Vector3), "Player");
        Transform pt = player.transform;
        player.Sphere(3f);
        player.Add<Rigidbody>(r => { r.isKinematic = true; r.angularDrag = 5f; }); // a released stick stops the turn within a second
        GameObject cockpit = Lay.Obj("Cockpit", pt);
        cockpit.Mesh(Color.white);
        GameObject tunnel = Lay.Obj("WarpTunnel", pt);
        // The tint starts at alpha 0, and SceneControl later receives this object as warpTunnel.
        tunnel.Mesh(Color.white).sharedMaterial.SetColor("_TintColor", new Color(0.4f, 0.7f, 1f, 0f));
        GameObject guns = Lay.Obj("Guns", pt);
        // The two sockets sit 1.5 to either side, 0.5 below and 3.5 ahead, and every shot they
        // fire uses the playerShot prefab.
        guns.Add<F3DFXController>(f => { f.shotPrefab = playerShot; f.sockets = Points(guns.transform, "Socket", V(-1.5f, -0.5f, 3.5f), V(1.5f, -0.5f, 3.5f)); });

        // HUD: health and score panels, missile icons, sights, warp lights.
        GameObject hud = Lay.Ui("HUD", pt, V(0f, -0.6f, 1.5f));
        // The HUD is a child hung 1.5 ahead of and 0.6 below the ship's origin, so it moves with
        // the ship.
        Canvas hudCanvas = hud.Add<Canvas>();
        Transform healthPanel = Lay.Ui("HealthPanel", hud.transform, V(-0.4f, 0f, 0f)).transform;
        Image healthBar = Lay.Img("HealthBar", healthPanel);
        Text healthLabel = Lay.Txt("HealthLabel", healthPanel, "INTEGRITY");
        Transform scorePanel = Lay.Ui("ScorePanel", hud.transform, V(0.4f, 0f, 0f)).transform;
        Text score = Lay.Txt("Score", scorePanel, "0");
        Text scoreLabel = Lay.Txt("ScoreLabel", scorePanel, "POINTS");
        GameObject missiles = Lay.Ui("Missiles", scorePanel);
        // Three missiles to start with; pickups light the three spare icons, which start as used.
        Image[] rocketIcons = Imgs("Rocket", missiles.transform, 6);
        // The same dimmed colour is handed to ControlMisilesUI as rocketUsado, so the spare icons
        // start out in the colour the script knows as used.
        Color usado = new Color(0.3f, 0.3f, 0.3f, 0.5f);
        // Icons 3 to 5 are dimmed, and icons 0 to 2 keep their default colour.
        for (int i = 3; i < rocketIcons.Length; i++)
        {
            rocketIcons[i].color = usado;
        }
        ControlMisilesUI missilesUI = missiles.Add<ControlMisilesUI>(m => { m.rockets = rocketIcons; m.rocketUsado = usado; });
        Image crosshair = Lay.Img("Crosshair", hud.transform);
        Image missileLock = Lay.Img("MissileLock", hud.transform);
        missileLock.gameObject.Add<Animator>();
        Text warping = Lay.Txt("Warping", hud.transform, "WARPING");
        Image warpingImg = Lay.Img("WarpingIcon", hud.transform);
        warping.enabled = warpingImg.enabled = false;
        Image[] lights = Imgs("Light", hud.transform, 3);
        foreach (Image l in lights)
        {
            // Alpha 0, so the three warp lights start unseen, and ScreenShipAnims holds them as
            // lucesPanel.
            l.color = new Color(0.2f, 0.8f, 1f, 0f);
        }
        ScreenShipAnims anims = hud.Add<ScreenShipAnims>(s =>
        {
            s.vidaUI = healthPanel; s.puntosText = score; s.warpingText = warping; s.warpingImg = warpingImg;
            s.lucesPanel = lights; s.colorFinWrap = new Color(1f, 0.5f, 0f, 0.5f);
        });

        // Tutorial: a dimmed backdrop, a text box and two blinking arrows.
        GameObject tutorialCanvas = Lay.Ui("TutorialCanvas", pt, V(0f, 0f, 2f));
        tutorialCanvas.Add<Canvas>();
        Image backdrop = Lay.Img("Backdrop", tutorialCanvas.transform);
        // The right arrow comes first and the left second, each with a child Tip image, and
        // Tutorial receives them in this order as flechas.
        Transform[] arrows = { Lay.Img("ArrowRight", tutorialCanvas.transform).transform, Lay.Img("ArrowLeft", tutorialCanvas.transform).transform };
        foreach (Transform a in arrows)
        {
            Lay.Img("Tip", a);
        }
        // The Tutorial script is added to this object further down, once SceneControl exists.
        GameObject tutorial = Lay.Img("Tutorial", tutorialCanvas.transform).gameObject;
        Lay.Img("TextFrame", tutorial.transform);
        Text tutorialText = Lay.Txt("Text", tutorial.transform, "Welcome, pilot.");

        // Menus, hidden until Cabina shows one, 20 units ahead of the ship; no button straight ahead.
        ControlCursor cursor;
        // Menu returns the canvas inactive and gives back its cursor through out. The variable is
        // reused for each menu, so each menu's buttons are tied to that menu's own cursor.
        GameObject pause = Menu("PauseMenu", pt, true, out cursor);
        // The pause menu's buttons and cursor get usarEnPausa true, while the game-over and demo
        // menus pass false.
        var resume = Button<MenuButtonResume>(pause, "Resume", V(-6f, 0f, 0f), cursor, true);
        var toMenu = Button<MenuButtonToMenu>(pause, "ToMenu", V(6f, 0f, 0f), cursor, true);
        // pauseControl is kept for Cabina.controlPausa, and the RESUME label is a child of the
        // Resume button.
        ControlRestart pauseControl = pause.Add<ControlRestart>(c =>
        {
            c.botonesMenu = new MenuButton[] { resume, toMenu };
            c.textoTitulo = Lay.Txt("Title", pause.transform, "PAUSE");
            c.textoResume = Lay.Txt("Label", resume.transform, "RESUME");
        });
        GameObject over = Menu("GameOverMenu", pt, false, out cursor);
        // This one Text serves as both Cabina.score and the Share button's puntos, so the score
        // shared is the one shown on game over.
        Text finalScore = Lay.Txt("Score", over.transform, "0");
        Button<MenuButtonResume>(over, "Resume", V(-6f, 0f, 0f), cursor, false);
        Button<MenuButtonToMenu>(over, "ToMenu", V(6f, 0f, 0f), cursor, false);
        Button<MenuButtonShare>(over, "Share", V(0f, -6f, 0f), cursor, false, b => { b.imagen = new Texture2D(8, 8); b.puntos = finalScore; });
        GameObject demo = Menu("DemoEndMenu", pt, false, out cursor);
        Lay.Txt("Title", demo.transform, "Thanks for playing the demo");
        // The exit button receives the demo menu's own Canvas, which Menu added.
        Button<MenuButtonSalirDemo>(demo, "Exit", V(0f, -6f, 0f), cursor, false, b => b.canvasDemo = demo.GetComponent<Canvas>());

        // The view: the Cardboard rig, or the Gear VR head on the ship (no Cardboard then).
        Cardboard cardboard = null;
        // Exactly one of head and headGear is set below and the other stays null, and Cabina
        // receives both.
        Transform head = null, headGear = null;
        if (Scenes.GearVR)
        {
            // HeadGear is a child of the ship, so on Gear VR the view is carried by the ship's own
            // transform.
            headGear = Lay.Obj("HeadGear", pt).transform;
        }
        else
        {
            // The Cardboard rig is a root object, not a child of the ship, and its CardboardHead
            // is given the ship as its target.
            GameObject rig = Lay.Obj("CardboardMain");
            cardboard = rig.Add<Cardboard>();
            rig.Add<FollowNavePlayerCardboard>();
            head = Lay.Obj("Head", rig.transform).transform;
            head.gameObject.Add<CardboardHead>(h => h.target = pt);
            head.gameObject.Add<ControlRotarCabeza>();
        }
        // The ?? operator picks whichever object the branch made. It tests the plain reference,
        // which is enough here because the unused variable is a real null.
        GameObject cam = Lay.Obj("MainCamera", headGear ?? head, default(Vector3), "MainCamera");
        cam.Add<Camera>();
        cam.Add<CameraShaker>();
        ShakeCustom shake = cam.Add<ShakeCustom>();
        // A canvas half a unit in front of the camera holds the restart backdrop and the fade
        // image, and the fade image starts fully clear.
        Transform screen = Lay.Ui("Screen", cam.transform, V(0f, 0f, 0.5f)).transform;
        screen.gameObject.Add<Canvas>();
        Image restartBackdrop = Lay.Img("RestartBackdrop", screen);
        Image fadeImage = Lay.Img("FadeScreen", screen);
        fadeImage.color = Color.clear;
        // Both Cabina and SceneControl receive this one FadeScreen.
        FadeScreen fade = fadeImage.gameObject.Add<FadeScreen>();

        // The ship's own scripts.
        Cabina cabina = player.Add<Cabina>(c =>
        {
            // Cabina gets all three menus and the view objects here, but its enemyControl can only
            // be set at the end, after EnemyControl exists.
            c.canvasRestart = pause; c.canvasGameOver = over; c.canvasDemo = demo; c.controlPausa = pauseControl;
            c.spaceParticles = Lay.Obj("SpaceParticles", pt); c.score = finalScore; c.level = Lay.Txt("Wave", over.transform, "0");
            c.fondoCanvasRestart = restartBackdrop; c.cockpit = cockpit.transform; c.head = head; c.headGear = headGear;
            c.prefabExplosion = Lay.Prefab("PlayerExplosion").transform; c.canvasCabina = new[] { hudCanvas };
            c.tutorial = tutorialCanvas; c.extraScreens = new Transform[0]; c.ajusteObjMando = new[] { crosshair.transform };
            c.fadeScreen = fade; c.cardBoard = cardboard; c.isGearVR = Scenes.GearVR; c.isDemo = Scenes.Demo;
        });
        player.Add<AtacarEnemigo>(a =>
        {
            // The Mirilla point is one unit ahead. The rocket muzzles sit 1.5 to either side, 1
            // below and 2 ahead, and the missile beep plays at volume 0.3.
            a.mirilla = Lay.Obj("Mirilla", pt, V(0f, 0f, 1f)).transform; a.misilCrosshair = missileLock; a.controlMisilesUI = missilesUI;
            a.muzzleRocket = Points(pt, "RocketMuzzle", V(-1.5f, -1f, 2f), V(1.5f, -1f, 2f)); a.beepMisil = Lay.Obj("Beep", pt).Audio(0.3f);
        });
        // The player's missiles use the playerMissile prefab, whose mask hits layers 21, 23 and
        // 25.
        player.Add<EnemigoMisiles>(m => m.missilePrefab = playerMissile);
        // The Animator is added to the score Text's object, and PuntosPlayer holds it as
        // animPuntos.
        player.Add<PuntosPlayer>(p => { p.puntosPlayer = score; p.animPuntos = score.gameObject.Add<Animator>(); });
        // VidaPlayer gets the health bar image, a pickup sound at volume 1 and the camera's
        // ShakeCustom.
        player.Add<VidaPlayer>(v => { v.indicadorVida = healthBar; v.audioMisil = Lay.Obj("MissilePickup", pt).Audio(1f); v.shakeCamara = shake; });
        // The OVR menu exists only on Gear VR and is given the Cabina it works with.
        if (Scenes.GearVR)
        {
            Lay.Obj("OVRMenu").Add<OVRCustomMenu>(m => m.cabina = cabina);
        }

        // The controls of the scene.
        GameObject pool = Lay.Obj("F3D");
        pool.Add<F3DPool>();
        pool.Add<F3DTime>();
        GameObject field = Lay.Obj("Asteroids", null, default(Vector3), "Asteroides");
        field.Add<GeneraAsteroides>();
        for (int i = 0; i < 6; i++)
        {
            // Six rocks sit 60 degrees apart starting at 15 degrees, on a circle of radius 150,
            // with height 40 * (i % 3 - 1), so -40, 0, 40 twice. For i = 1, a = 75 degrees, giving
            // x ≈ 38.8, z ≈ 144.9 and y = 0.
            float a = (15f + 60f * i) * Mathf.Deg2Rad;
            // Each rock is on layer 25, which both PlayerHits and EnemyHits include.
            GameObject rock = Lay.Obj("Asteroid" + i, field.transform, V(150f * Mathf.Cos(a), 40f * (i % 3 - 1), 150f * Mathf.Sin(a)), null, Obstacles);
            rock.Sphere(8f);
            rock.Mesh(Color.white);
        }
        // SceneControl is created before Tutorial and EnemyControl because both take it, and its
        // own fields wait until EnemyControl exists.
        GameObject sceneGo = Lay.Obj("SceneControl", null, default(Vector3), "SceneControl");
        SceneControl scene = sceneGo.Add<SceneControl>();
        Tutorial tut = tutorial.Add<Tutorial>(t =>
        {
            t.sceneControl = scene; t.flechas = arrows; t.textComp = tutorialText; t.fondoScreen = backdrop; t.crosshair = crosshair;
            // Each panel gets two frame images, HealthFrame0 and HealthFrame1 or ScoreFrame0 and
            // ScoreFrame1, for Tutorial to work with.
            t.rectPanelVida = Imgs("HealthFrame", healthPanel, 2); t.rectPanelPuntos = Imgs("ScoreFrame", scorePanel, 2);
            t.textPanelVida = healthLabel; t.textPanelPuntos = scoreLabel;
        });
        EnemyControl enemies = Lay.Obj("EnemyControl", null, default(Vector3), "EnemyControl").Add<EnemyControl>(e =>
        {
            e.playerNave = pt; e.sceneControl = scene; e.tutorial = tut; e.prefabsNaves = fighters; e.prefabDestructor = ship.transform;
        });
        // SceneControl and EnemyControl refer to each other, so SceneControl is wired here, after
        // both exist.
        scene.spaceScenes = spaceScenes; scene.screensAnims = anims; scene.warpTunnel = tunnel.transform; scene.enemyControl = enemies;
        // SU_AsteroidField goes on the same object as GeneraAsteroides, and the warp sound plays
        // at volume 6.
        scene.player = pt; scene.asteroidField = field.Add<SU_AsteroidField>(); scene.audioWarp = sceneGo.Audio(6f);
        scene.demoSceneIndex = new[] { 0, 2, 3, 4 }; scene.fadeScreen = fade;
        // For the same reason, Cabina, made before EnemyControl, gets its reference only now.
        cabina.enemyControl = enemies;

        GameObject music = Lay.Obj("Music");
        music.Audio(1f);
        music.Add<ControlMusica>(m => { m.musicas = new[] { Lay.Clip("Track0", 95f), Lay.Clip("Track1", 120f) }; m.loopAudio = new[] { 1, 2 }; });
        // The black-hole prefab is the black mesh made among the prefabs at the top.
        Lay.Obj("BlackHoles").Add<BlackHoleControl>(b => b.prefabBlackHole = blackHole.transform);
    }

    static Vector3 V(float x, float y, float z) => new Vector3(x, y, z);

    /// <summary>
    /// This makes a projectile prefab whose F3DProjectile fields all come from the arguments, and
    /// the callers here pass only PlayerHits or EnemyHits as the mask.
    /// </summary>
    static GameObject Shot(string name, float speed, float damage, float life, int mask)
    {
        GameObject go = Lay.Prefab(name);
        go.Add<F3DProjectile>(p => { p.speed = speed; p.damage = damage; p.lifeTime = life; p.layerMask = mask; });
        return go;
    }

    /// <summary>
    /// Only speed, damage and mask vary, and the turn rate is fixed at 90 for every missile.
    /// </summary>
    static Transform Missile(string name, float speed, float damage, int mask)
    {
        GameObject go = Lay.Prefab(name);
        go.Add<F3DMissile>(m => { m.speed = speed; m.damage = damage; m.turnRate = 90f; m.layerMask = mask; });
        return go.transform;
    }

    /// <summary>
    /// This adds one child per position, named name plus its index (Socket0, Socket1) and in the
    /// order given. An empty at gives an empty array.
    /// </summary>
    static Transform[] Points(Transform parent, string name, params Vector3[] at)
    {
        var points = new Transform[at.Length];
        for (int i = 0; i < at.Length; i++)
        {
            points[i] = Lay.Obj(name + i, parent, at[i]).transform;
        }
        return points;
    }

    /// <summary>
    /// This adds a mesh, a sphere of the given radius and a Rigidbody. A kinematic body is not
    /// moved by physics forces, only by setting its pose.
    /// </summary>
    static GameObject Body(GameObject go, float radius, bool kinematic)
    {
        go.Mesh(Color.white);
        go.Sphere(radius);
        go.Add<Rigidbody>(r => r.isKinematic = kinematic);
        return go;
    }

    /// <summary>Health, with one hidden fire effect per damage threshold.</summary>
    static void Fires(GameObject go, float vida, int count)
    {
        // This makes count fire objects, each inactive at start, and a count of 0 gives none.
        var fires = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            fires[i] = Lay.Obj("Fire" + i, go.transform);
            fires[i].SetActive(false);
        }
        // The thresholds are always these four, so the fires and thresholds pair up only when
        // count is 4, the only non-zero count used here (from Ship).
        go.Add<VidaEnemigos>(v => { v.vida = vida; v.fuegos = fires; v.gradoDmg = count == 0 ? new float[0] : new[] { 75f, 50f, 25f, 15f }; });
    }

    /// <summary>A ship that seeks the player (the turn rate and weighting apply to the seek).</summary>
    static GameObject Ship(GameObject go, float radius, bool kinematic, float vida, float speed)
    {
        Body(go, radius, kinematic);
        // Every ship turns at 20, and only maxSpeed comes from the caller.
        go.Add<AISteering_Vehicle>(v => { v.maxSpeed = speed; v.turnRate = 20f; });
        go.Add<AISteering_Seek>();
        Fires(go, vida, 4);
        return go;
    }

    /// <summary>
    /// The single laser and explosion are wrapped in one-element arrays, while mounts and items go
    /// in as given, empty arrays included.
    /// </summary>
    static void Arm(EnemigoIA e, GameObject laser, Transform[] mounts, Transform explosion, Transform[] items)
    {
        e.laserShotPrefab = new[] { laser };
        e.weaponMountPoints = mounts;
        e.explosionEffect = new[] { explosion };
        e.itemsDrop = items;
    }

    static Transform Fighter(string name, float vida, float speed, int puntos, GameObject laser, Transform explosion, Transform[] items)
    {
        // Fighters are kinematic spheres of radius 8 on layer 23, tagged Enemy.
        GameObject go = Ship(Lay.Prefab(name, Fighters, "Enemy"), 8f, true, vida, speed);
        Transform[] mounts = Points(go.transform, "Gun", V(-2f, 0f, 4f), V(2f, 0f, 4f));
        // Each fighter has two guns, 2 to either side and 4 ahead, and is set to a cadenciaDisparo
        // of 0.5.
        Arm(go.Add<EnemigoIA>(e => { e.puntos = puntos; e.cadenciaDisparo = 0.5f; }), laser, mounts, explosion, items);
        return go.transform;
    }

    /// <summary>
    /// The images are named name plus index, such as Rocket0 to Rocket5, and returned in that
    /// order.
    /// </summary>
    static Image[] Imgs(string name, Transform parent, int count)
    {
        var images = new Image[count];
        for (int i = 0; i < count; i++)
        {
            images[i] = Lay.Img(name + i, parent);
        }
        return images;
    }

    static GameObject Menu(string name, Transform parent, bool pause, out ControlCursor cursor)
    {
        // The menu is placed 20 units ahead of parent and is inactive from the start, so it is
        // hidden until something activates it.
        GameObject menu = Lay.Ui(name, parent, V(0f, 0f, 20f));
        menu.Add<Canvas>();
        menu.SetActive(false);
        cursor = Lay.Img("Cursor", menu.transform).gameObject.Add<ControlCursor>(c => c.usarEnPausa = pause);
        return menu;
    }

    /// <summary>
    /// Lay.Button gets size 2 and the menu's cursor. The set callback runs last, after usarEnPausa,
    /// so it can override any field.
    /// </summary>
    static T Button<T>(GameObject menu, string name, Vector3 at, ControlCursor cursor, bool pause, System.Action<T> set = null) where T : MenuButton
    {
        T b = Lay.Button<T>(name, menu.transform, at, 2f, cursor);
        b.usarEnPausa = pause;
        set?.Invoke(b);
        return b;
    }
}
