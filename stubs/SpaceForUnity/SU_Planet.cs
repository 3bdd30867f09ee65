// Stand-in for Space for Unity: SU_Planet, shown and hidden by its Renderer (the object stays active).
using UnityEngine;

public class SU_Planet : MonoBehaviour
{
    public void Activar() => GetComponent<Renderer>().enabled = true;
    public void Desactivar() => GetComponent<Renderer>().enabled = false;
}
