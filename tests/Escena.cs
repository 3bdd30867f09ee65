// Every test runs the scenes as the start lays them out, one engine at a time, with fresh saved
// settings and a fixed random seed; an exception that the engine logged fails the test.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Escena : IDisposable
{
    protected readonly List<string> log = new List<string>();

    protected void Cargar(int escena, bool tutorial = false, bool gearVR = false, bool demo = false)
    {
        EngineHost.Reset();
        EngineHost.Log = log.Add;
        EngineHost.DataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        UnityEngine.Random.InitState(7);
        if (!tutorial)
        {
            Global.TutorialMostrado();
        }
        Scenes.GearVR = gearVR;
        Scenes.Demo = demo;
        Scenes.Register();
        EngineHost.LoadScene(escena);
    }

    protected static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    protected static void Run(float seconds)
    {
        EngineHost.Run(seconds);
    }

    public void Dispose()
    {
        Assert.DoesNotContain(log, l => l.StartsWith("Exception"));
        EngineHost.Log = Console.WriteLine;
    }
}
