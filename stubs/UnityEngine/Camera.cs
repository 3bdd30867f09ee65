// Stand-in for the Unity engine: Camera.
using System.Linq;

namespace UnityEngine
{
    /// <summary>A camera renders nothing here; it is a point of view.</summary>
    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));
    }
}
