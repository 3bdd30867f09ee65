// Stand-in for the Unity engine: Camera (renders nothing; a point of view).
using System.Linq;

namespace UnityEngine;

public class Camera : Behaviour
{
    // The first enabled camera on an active object tagged "MainCamera".
    public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));
}
