// The scenes of the build, by index, as the engine's build settings list them. Gear VR and demo
// are options of the build, set as a build would set them; Gear VR runs on the engine's own VR.
using UnityEngine;

public static class Scenes
{
    public static bool GearVR;
    public static bool Demo;

    public static void Register()
    {
        EngineHost.VRSupported = GearVR;
        EngineHost.RegisterScene(0, "loading", LoadingScene.Build);
        EngineHost.RegisterScene(1, "menu", MenuScene.Build);
        EngineHost.RegisterScene(2, "game", GameScene.Build);
    }
}
