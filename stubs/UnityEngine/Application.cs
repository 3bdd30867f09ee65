// Stand-in for the Unity engine: Application and Cursor.
using System.IO;

namespace UnityEngine;

public static class Application
{
    public static int targetFrameRate = -1;

    public static bool isShowingSplashScreen => false;

    // The host's data folder, created on first use.
    public static string persistentDataPath
    {
        get
        {
            Directory.CreateDirectory(EngineHost.DataPath);
            return EngineHost.DataPath;
        }
    }

    // Ends the host's loop.
    public static void Quit() => EngineHost.Quit();

    // No browser or store here: the address is printed.
    public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
}

public enum CursorLockMode { None, Locked }

public static class Cursor
{
    public static CursorLockMode lockState;
}
