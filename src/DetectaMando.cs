using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The gamepad icon of the settings menu.
/// </summary>
public class DetectaMando : MonoBehaviour
{
    public void ActivarImagen(bool activar)
    {
        GetComponent<Image>().enabled = activar;
    }
}
