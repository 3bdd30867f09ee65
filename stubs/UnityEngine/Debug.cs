// Stand-in for the Unity engine: Debug (writes through the host's log).
namespace UnityEngine;

public static class Debug
{
    public static void Log(object message) => EngineHost.Log?.Invoke(message?.ToString() ?? "Null");
    public static void LogWarning(object message) => Log("Warning: " + (message ?? "Null"));
    public static void LogError(object message) => Log("Error: " + (message ?? "Null"));
}
