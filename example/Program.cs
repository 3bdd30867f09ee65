// The start. Does the engine's part: registers the scenes, loads the one given (0 where none is),
// runs the loop for the seconds given, prints the engine's log and, once a second, a status line
// read from the game's own objects. In the game a simple pilot turns the head toward the nearest
// enemy, as a player would look at it.
//   dotnet run --project example -- [scene] [seconds] [gearvr] [demo]
using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program
{
    public static int Main(string[] args)
    {
        int scene = args.Length > 0 ? int.Parse(args[0]) : 0;
        float seconds = args.Length > 1 ? float.Parse(args[1]) : 30f;
        Scenes.GearVR = args.Contains("gearvr");
        Scenes.Demo = args.Contains("demo");
        Scenes.Register();
        EngineHost.LoadScene(scene);
        for (int second = 1; second <= seconds && !EngineHost.QuitRequested; second++)
        {
            for (int frame = 0; frame < 60 && !EngineHost.QuitRequested; frame++)
            {
                Pilot();
                EngineHost.Step();
            }
            Console.WriteLine("[" + second + " s] " + Status());
        }
        Console.WriteLine(EngineHost.QuitRequested ? "The game quit." : "Stopped after " + seconds + " s.");
        return 0;
    }

    /// <summary>Turns the head toward the nearest live enemy fighter.</summary>
    static void Pilot()
    {
        Cabina cabina = Object.FindObjectOfType<Cabina>();
        if (cabina == null || cabina.usarMando)
        {
            return;
        }
        Vector3 from = cabina.transform.position;
        EnemigoIA target = Object.FindObjectsOfType<EnemigoIA>()
            .Where(e => !(e is Torretas) && !e.IsDestruyendo())
            .OrderBy(e => Vector3.Distance(e.transform.position, from)).FirstOrDefault();
        if (target != null)
        {
            Quaternion look = Quaternion.LookRotation(target.transform.position - from);
            if (cabina.isGearVR)
            {
                EngineHost.HeadRotation = look;
            }
            else
            {
                cabina.head.rotation = look;
            }
        }
    }

    public static string Status()
    {
        string line = "scene " + EngineHost.SceneIndex + " (" + EngineHost.SceneName + ")";
        Cabina cabina = Object.FindObjectOfType<Cabina>();
        if (cabina == null)
        {
            return line;
        }
        ControlMisilesUI misiles = Object.FindObjectOfType<ControlMisilesUI>();
        string menu = cabina.canvasDemo.activeSelf ? "demo end" : cabina.canvasGameOver.activeSelf ? "game over"
            : cabina.canvasRestart.activeSelf ? "pause" : "none";
        return line
            + " | wave " + Object.FindObjectOfType<EnemyControl>().GetOleada()
            + " | score " + cabina.GetComponent<PuntosPlayer>().puntosPlayer.text
            + " | health " + Math.Round(cabina.GetComponent<VidaPlayer>().vida)
            + " | enemies " + Object.FindObjectsOfType<EnemigoIA>().Count(e => !(e is Torretas) && !e.IsDestruyendo())
            + " | missiles " + misiles.rockets.Count(r => !r.color.Equals(misiles.rocketUsado))
            + " | menu " + menu;
    }
}
