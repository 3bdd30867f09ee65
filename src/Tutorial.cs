/*
 * Runs the first-play tutorial overlay. Start hides the arrows, text box and message, or disables
 * the whole canvas when Global says the tutorial should not be shown. ComenzarTutorial then plays
 * a fixed timed sequence: the background fades in, the life panel and points panel are each
 * explained while an arrow blinks, and a hyperspace message appears. Finally everything fades out,
 * the crosshair returns, a scene-changing warp is started and the tutorial is recorded as shown.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Tutorial : MonoBehaviour {
	public SceneControl sceneControl;

	public Transform[] flechas;
	public Text textComp;
	public Image fondoScreen;
	public Image crosshair;
	public Image[] rectPanelVida;
	public Image[] rectPanelPuntos;
	public Text textPanelVida;
	public Text textPanelPuntos;

	private string[] mensajes = {"This is the indicator of the integrity of your ship. Every time you suffer damage will go down. Avoid being destroyed.",
								"Here are the game points indicator and the number of guided missiles that you have left.",
								"Be ready for hyperspace..."};
	private float tiempoFade = 0.5f;
	private Material matFondoScreen;


	private Image[] flechaDer;
	private Image[] flechaIzq;
	private Image[] cuadroTexto;
	private Canvas canvas;

	private void Awake () {
		flechaDer = flechas[0].GetComponentsInChildren<Image>();
		flechaIzq = flechas[1].GetComponentsInChildren<Image>();
		// Collects every Image on this object and its children. Start hides only the first two,
		// and both arrow arrays need at least two images.
		cuadroTexto = GetComponentsInChildren<Image>();
		canvas = GetComponentInParent<Canvas>();
	}

	private void Start () {
		matFondoScreen = fondoScreen.material;

		for (int i=0; i<2; i++) {
			// A zero duration hides the element immediately.
			flechaDer[i].CrossFadeAlpha(0, 0, false);
			flechaIzq[i].CrossFadeAlpha(0, 0, false);
			cuadroTexto[i].CrossFadeAlpha(0, 0, false);
		}
		textComp.CrossFadeAlpha(0, 0, false);

		matFondoScreen.SetFloat("_Fade", 0);

		if (Global.ShouldMostrarTutorial()) {
			crosshair.CrossFadeAlpha(0, 0, false);
		} else {
			canvas.gameObject.SetActive(false);
		}

	}

	public void ComenzarTutorial(){
		StartCoroutine(ComienzaTutorial());
	}

	/// <summary>
	/// Toggles between the two endpoints: 0 gives 1, and any other value gives 0.
	/// </summary>
	private float NextFade(float currFade) 
	{
		if (currFade == 0)
		{
			return 1;
		}
		else
		{
			return 0;
		}
	}
	
	
	private IEnumerator CambiarTexto(float tiempoFade, string nuevoTexto){
		yield return StartCoroutine(CambiarTexto(tiempoFade, nuevoTexto, true));
	}

	/// <summary>
	/// An empty string keeps the current text but still fades it back in.
	/// </summary>
	private IEnumerator CambiarTexto(float tiempoFade, string nuevoTexto, bool usarFadeOut){
		if (usarFadeOut) {
		textComp.CrossFadeAlpha(0, tiempoFade, false);
			yield return new WaitForSeconds(tiempoFade);
		}

		if (nuevoTexto != String.Empty) {
			textComp.text = nuevoTexto;
		}
		textComp.CrossFadeAlpha(1, tiempoFade, false);

	}

	/// <summary>
	/// Starting from 0, the seven toggles give 1, 0, 1, 0, 1, 0, 1, so the arrow and panel end
	/// visible. The blink takes 7 × tiempoFade, or 3.5 s at 0.5.
	/// </summary>
	private IEnumerator FadeFlecha(Image[] flecha, float tiempoFade, Image[] rectPanelScreen, Text textScreen)
	{
		float nextFade = 0;
		int i;
		for (int iteraciones = 0; iteraciones < 7; iteraciones++ ) 
		{
			nextFade = NextFade(nextFade);
			
			for (i=0; i<flecha.Length; i++) {
				flecha[i].CrossFadeAlpha(nextFade, tiempoFade, false);
			}

			for (i=0; i<rectPanelScreen.Length; i++) {
				rectPanelScreen[i].CrossFadeAlpha(nextFade, tiempoFade, false);
			}

			textScreen.CrossFadeAlpha(nextFade, tiempoFade, false);

			yield return new WaitForSeconds(tiempoFade);
		}
	}
	
	
	
	
	
	/// <summary>
	/// Moves the shader's _Fade value to the target over about one second.
	/// </summary>
	private IEnumerator FadeFondoScreen(float finalAlpha){
		float alpha = matFondoScreen.GetFloat("_Fade");
		for (float t = 0; t < 1; t += Time.deltaTime / 1)
		{
			float nextAlpha = Mathf.Lerp (alpha, finalAlpha, t);
			matFondoScreen.SetFloat("_Fade", nextAlpha);
			yield return null;
		}
	}
	
	
	
	private void FadeVentanaTexto(float alpha, float tiempoFade){
		for (int i=0; i<cuadroTexto.Length; i++) {
			cuadroTexto[i].CrossFadeAlpha(alpha, tiempoFade, false);
		}
	}
	
	
	private IEnumerator ComienzaTutorial(){

		yield return new WaitForSeconds(4);

		yield return StartCoroutine(FadeFondoScreen(1));
		FadeVentanaTexto(1, tiempoFade);
		yield return new WaitForSeconds(tiempoFade);
		yield return StartCoroutine(CambiarTexto(tiempoFade, String.Empty));
	
		yield return new WaitForSeconds(6);

		yield return StartCoroutine(CambiarTexto (tiempoFade, mensajes[0]));
		yield return StartCoroutine (FadeFlecha (flechaDer, tiempoFade, rectPanelVida, textPanelVida));
		
		yield return new WaitForSeconds(6);

		// Only the arrow fades out; the highlighted panel stays at full alpha.
		for (int i=0; i<flechaDer.Length; i++) {
			flechaDer[i].CrossFadeAlpha(0, tiempoFade, false);
		}

		yield return StartCoroutine(CambiarTexto (tiempoFade, mensajes[1]));
		yield return new WaitForSeconds(tiempoFade);
		yield return StartCoroutine(FadeFlecha (flechaIzq, tiempoFade, rectPanelPuntos, textPanelPuntos));

		yield return new WaitForSeconds(6);

		for (int i=0; i<flechaIzq.Length; i++) {
			flechaIzq[i].CrossFadeAlpha(0, tiempoFade, false);
		}
		
		yield return new WaitForSeconds(tiempoFade);
		yield return StartCoroutine(CambiarTexto(tiempoFade, mensajes[2]));

		yield return new WaitForSeconds(4);

		textComp.CrossFadeAlpha(0, tiempoFade, false);
		yield return new WaitForSeconds(tiempoFade);
		FadeVentanaTexto(0, tiempoFade);
		
		yield return new WaitForSeconds(tiempoFade);
		yield return StartCoroutine(FadeFondoScreen(0));
		crosshair.CrossFadeAlpha(1, 0.75f, false);
		yield return new WaitForSeconds(0.75f);

		// The flag must be set before EfectoWarp so this warp changes the backdrop. It waits 1.5 s
		// and spawns enemies.
		sceneControl.SetCambiarEscenaInicio(true);
		sceneControl.EfectoWarp(true, 1.5f);
		Global.TutorialMostrado();
		canvas.gameObject.SetActive(false);
	}

}
