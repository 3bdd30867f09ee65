// Stand-in for the Unity engine: Time, the yield instructions of coroutines, and Input.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

public static class Time
{
    public static float timeScale = 1f;
    public static float fixedDeltaTime = 0.02f;
    public static float time { get; internal set; }
    public static float deltaTime { get; internal set; }
    public static float unscaledDeltaTime { get; internal set; }
    public static float realtimeSinceStartup { get; internal set; }
    public static int frameCount { get; internal set; }
}

public class YieldInstruction
{
}

public sealed class WaitForSeconds : YieldInstruction
{
    internal readonly float seconds;

    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

/// <summary>A running routine: waits one frame on null, scaled seconds on WaitForSeconds, or another coroutine or load to end.</summary>
public sealed class Coroutine : YieldInstruction
{
    internal readonly MonoBehaviour owner;
    readonly IEnumerator routine;
    internal bool done;
    int waitFrame;
    float waitUntil;

    internal Coroutine(MonoBehaviour owner, IEnumerator routine)
    {
        this.owner = owner;
        this.routine = routine;
    }

    internal bool Ready() => routine.Current switch
    {
        Coroutine c => c.done,
        AsyncOperation a => a.isDone,
        _ => Time.frameCount > waitFrame && Time.time >= waitUntil,
    };

    internal void Resume()
    {
        if (!EngineHost.Run(owner, () => done = !routine.MoveNext()) || done)
        {
            done = true;
            return;
        }
        waitFrame = Time.frameCount;
        waitUntil = routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0f;
    }
}

public class AsyncOperation : YieldInstruction
{
    internal int sceneIndex;

    public bool isDone { get; internal set; }
    public float progress { get; internal set; }
    public bool allowSceneActivation { get; set; } = true;
}

public enum KeyCode { Escape, S, W }

/// <summary>Keys held by the host; a key is "down" in the first frame it is held.</summary>
public static class Input
{
    internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
    internal static readonly HashSet<KeyCode> previous = new HashSet<KeyCode>();

    public static bool GetKey(KeyCode key) => held.Contains(key);
    public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !previous.Contains(key);
}
