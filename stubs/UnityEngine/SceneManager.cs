// Stand-in for the Unity engine: SceneManager, loading the scenes the host registered.
namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    /// <summary>The scene changes at the end of the current frame.</summary>
    public static void LoadScene(int sceneBuildIndex)
    {
        EngineHost.LoadScene(sceneBuildIndex);
    }

    /// <summary>Progress climbs over half a second and holds at 0.9 while activation is held back.</summary>
    public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
    {
        var op = new AsyncOperation { sceneIndex = sceneBuildIndex };
        EngineHost.loads.Add(op);
        return op;
    }
}
