/*
 * Passes the pause-mode flag to each menu button of the restart screen, in array order.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControlRestart : MonoBehaviour {

	public MenuButton[] botonesMenu;
	public Text textoTitulo;
	public Text textoResume;

	public void ForzarModoPausa(bool isEnPausa) {
		for (int i = 0; i < botonesMenu.Length; i++) {
			botonesMenu [i].ForzarModoPausa (isEnPausa);
		}
	}
}
