// Stand-in for the Unity engine: UnityEngine.VR head tracking.
namespace UnityEngine.VR;

public enum VRNode { CenterEye }

public static class InputTracking
{
    public static Quaternion GetLocalRotation(VRNode node) => EngineHost.HeadRotation;
}
