// Stand-in for the Unity engine: Camera.
namespace UnityEngine
{
    /// <summary>A camera renders nothing here; it is a point of view.</summary>
    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera c in Object.FindObjectsOfType<Camera>())
                {
                    if (c.enabled && c.CompareTag("MainCamera"))
                    {
                        return c;
                    }
                }
                return null;
            }
        }
    }
}
