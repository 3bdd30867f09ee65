// Stand-in for the Unity engine: UnityEngine.VR head tracking.
namespace UnityEngine.VR
{
    public enum VRNode
    {
        CenterEye
    }

    public static class InputTracking
    {
        /// <summary>The head rotation the host sets.</summary>
        public static Quaternion GetLocalRotation(VRNode node)
        {
            return EngineHost.HeadRotation;
        }
    }
}
