/*
 * Switches the cockpit screen into warp mode: it hides the score and life UI, shows the warp label
 * and image, and starts a coroutine. The coroutine brightens the panel lights one after another,
 * recolors the warp image and lights, and then restores everything. Start records the original
 * colors used for that restore, so lucesPanel needs at least one element.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ScreenShipAnims : MonoBehaviour {

	public Transform vidaUI;
	public Text puntosText;
	public Text warpingText;
	public Image warpingImg;
	public Image[] lucesPanel;
	public Color colorFinWrap;

	private Color origColorLuces;
	private Color origColorWarp;
	private GameObject parentWarping;

	private void Start(){
		origColorLuces = lucesPanel[0].color;
		origColorWarp = warpingImg.color;
	}

	public void ModoWarping(){

		puntosText.enabled = false;
		warpingText.enabled = true;
		vidaUI.gameObject.SetActive(false);
		warpingImg.enabled=true;


		StartCoroutine (AnimWarping ());
	}

	/// <summary>
	/// Each light rises from alpha 0 in 0.015 steps, one step per frame, until it reaches 0.5,
	/// which takes 34 frames per light. At the end all lights get the first light's original color.
	/// </summary>
	private IEnumerator AnimWarping(){

		for (int i=0; i<lucesPanel.Length; i++) {
			Color colorPanel = lucesPanel[i].color;
			
			float alpha = 0;
			while (alpha < 0.5f) {
				colorPanel.a = alpha;
				lucesPanel[i].color = colorPanel;
				yield return null;
				alpha += 0.015f;
			}
		}

		yield return new WaitForSeconds(0.65f);

		warpingImg.color = colorFinWrap;
		
		yield return new WaitForSeconds(0.35f);

		for (int i=0; i<lucesPanel.Length; i++) {
			lucesPanel[i].color = colorFinWrap;
			yield return new WaitForSeconds(0.35f);
		}
		

		for (int i=0; i<lucesPanel.Length; i++) {
			lucesPanel[i].color = origColorLuces;
		}

		puntosText.enabled = true;
		warpingText.enabled = false;
		vidaUI.gameObject.SetActive(true);
		warpingImg.enabled=false;
		warpingImg.color = origColorWarp;
	}

}
