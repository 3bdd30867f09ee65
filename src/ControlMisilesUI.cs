/*
 * Greys or restores missile icons by index. UsarMisil paints one with rocketUsado, and
 * ReponerMisil gives it back the color the first icon had at Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControlMisilesUI : MonoBehaviour {

	public Image[] rockets;
	public Color rocketUsado;

	private Color origColor;

	void Start() {
		origColor = rockets [0].color;
	}

	public void UsarMisil(int indMisil) {
		rockets [indMisil].color = rocketUsado;
	}

	public void ReponerMisil(int indMisil) {
		rockets [indMisil].color = origColor;
	}
}
