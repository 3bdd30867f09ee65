/*
 * Score display. SumaPuntos parses the label as an int, writes the sum back and fires the
 * "isPuntuando" trigger; for example, "120" plus 30 becomes "150". int.Parse throws if the label
 * text is not a whole number.
 */
using UnityEngine;
using UnityEngine.UI;

public class PuntosPlayer : MonoBehaviour
{
    public Text puntosPlayer;
    public Animator animPuntos;

    public void SumaPuntos(int puntos)
    {
        int actual = int.Parse(puntosPlayer.text);
        puntosPlayer.text = "" + (actual + puntos);

        animPuntos.SetTrigger("isPuntuando");
    }
}
