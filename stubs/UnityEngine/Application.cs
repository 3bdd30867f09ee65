// Stand-in for the Unity engine: Application and Cursor.
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static int targetFrameRate = -1;

        /// <summary>There is no splash screen here.</summary>
        public static bool isShowingSplashScreen => false;

        /// <summary>The host's data folder, created on first use.</summary>
        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(EngineHost.DataPath);
                return EngineHost.DataPath;
            }
        }

        /// <summary>Ends the host's loop.</summary>
        public static void Quit() => EngineHost.Quit();

        /// <summary>No browser or store here: the address is printed.</summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
    }

    public enum CursorLockMode
    {
        None,
        Locked
    }

    public static class Cursor
    {
        public static CursorLockMode lockState;
    }
}
