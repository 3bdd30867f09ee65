/*
 * Picks pooled space backdrops around the player and runs the warp-tunnel transition between them.
 * Scene indices are drawn without repeats from a pool that refills when empty; in demo mode they
 * come from a separate demo pool. The warp coroutine fades the tunnel tint in, hides asteroids and
 * planets partway through, despawns the old backdrop, and either spawns a new one or ends the
 * demo. It then re-enables the asteroids, optionally starts an enemy wave and fades the tint back
 * out. The isWarping flag and the planet radius list are exposed to other components through
 * getters.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SceneControl : MonoBehaviour {

	/// <summary>
	/// Each prefab must contain a Skybox component somewhere in its children, even an inactive one,
	/// because CambioFondoEscena reads its material without a null check.
	/// </summary>
	public Transform[] spaceScenes;
	public ScreenShipAnims screensAnims;
	public Transform warpTunnel;
	public EnemyControl enemyControl;
	public Transform player;
	public SU_AsteroidField asteroidField;
	public AudioSource audioWarp;
	/// <summary>
	/// Indices into spaceScenes, used only while the cockpit reports demo mode.
	/// </summary>
	public int[] demoSceneIndex;
	public FadeScreen fadeScreen;

	/// <summary>
	/// Passed as the scene-change flag by the public EfectoWarp overloads. While it is false, those
	/// warps play the tunnel but keep the current backdrop.
	/// </summary>
	private bool cambiarEscenaInicio;
	private float tiempoWarp = 1.5f;
	private List<InfoPlanetas> infoPlanetas = new List<InfoPlanetas>();
	/// <summary>
	/// Pool of spaceScenes indices not yet drawn in the current round.
	/// </summary>
	private List<int> currentScenes = new List<int>();
	private List<int> currentScenesDemo = new List<int>();
	private Cabina cabina;
	private Transform currentSpaceScene;
	private Material matWarp;
	private bool isWarping;
	private Transform escenaInicial;
	private GeneraAsteroides asteroides;
	private SU_Planet[] planetas;
	
	/// <summary>
	/// Refills the pool with every index. For example, three prefabs give [0, 1, 2].
	/// </summary>
	private void IniRandomLevels(){
		int numScenes = spaceScenes.Length;
		for (int i=0; i<numScenes; i++) {
			currentScenes.Add(i);
		}
	}

	private void IniDemoLevels(){
		int numScenes = demoSceneIndex.Length;
		for (int i=0; i<numScenes; i++) {
			currentScenesDemo.Add(demoSceneIndex[i]);
		}
	}

	/// <summary>
	/// Draws without replacement. With a pool of [4, 7], Random.Range(0, 2) returning 1 yields 7
	/// and leaves [4]. The next call yields 4, and the call after that refills the pool.
	/// </summary>
	private int GetIndexNextSceneDemo(){
		if (currentScenesDemo.Count==0) {
			IniDemoLevels();
		}
		int indCesta = Random.Range (0, currentScenesDemo.Count);
		int item = currentScenesDemo[indCesta];
		currentScenesDemo.RemoveAt (indCesta);
		
		return item;	
	}

	/// <summary>
	/// The normal pool is refilled before the demo check, so in demo mode it stays untouched and
	/// only the demo pool is consumed.
	/// </summary>
	private int GetIndexNextScene(){
		if (currentScenes.Count == 0) {
			IniRandomLevels();
		}
		if (cabina.isDemo) {
			return GetIndexNextSceneDemo ();
		}

		int indCesta = Random.Range (0, currentScenes.Count);
		int item = currentScenes[indCesta];
		currentScenes.RemoveAt (indCesta);
		
		return item;
	}

	/// <summary>
	/// Awake runs before Start, so cabina is set before Start draws the first scene index through
	/// GetIndexNextScene.
	/// </summary>
	void Awake(){
		asteroides = GameObject.FindGameObjectWithTag("Asteroides").GetComponent<GeneraAsteroides>();
		cabina = player.GetComponent<Cabina>();
	}

	void Start(){
		// Renderer.material returns this renderer's own material instance, so tint changes affect
		// only the tunnel.
		matWarp = warpTunnel.GetComponentInChildren<Renderer>().material;
		// The first backdrop is spawned without calling asteroides.RandomRotacion.
		CambioFondoEscena (false);
		// Hides the tunnel and zeroes its alpha, so the first warp fades in from fully
		// transparent.
		ResetWarp ();
	}

	public void SetCambiarEscenaInicio(bool cambiarEscena){
		cambiarEscenaInicio = cambiarEscena;
	}

	private void ResetWarp(){
		warpTunnel.gameObject.SetActive(false);

		Color colorWarp = matWarp.GetColor ("_TintColor");
		colorWarp.a = 0;
		matWarp.SetColor ("_TintColor", colorWarp);
	}
	
	public void EfectoWarpLlegada() {
		StartCoroutine (WarpEffectCorto ());
	}

	public void EfectoWarp(bool spawnEnemigos) {
		StartCoroutine (WarpEffect (cambiarEscenaInicio, spawnEnemigos));
	}

	public void EfectoWarp() {
		EfectoWarp (true);
	}

	public void EfectoWarp(bool spawnEnemigos, float tiempoWaitIni) {
		StartCoroutine (WarpEffect (cambiarEscenaInicio, spawnEnemigos, tiempoWaitIni));
	}

	/// <summary>
	/// Always changes the backdrop and spawns enemies after the default 3 s wait, whatever
	/// cambiarEscenaInicio holds.
	/// </summary>
	public void CambioEscena() {
		StartCoroutine (WarpEffect (true, true));
	}

	/// <summary>
	/// Spawns the next backdrop at the player's pose and registers its planets. It then copies the
	/// backdrop's skybox material into the global render settings and deactivates that Skybox
	/// object.
	/// </summary>
	private void CambioFondoEscena(bool reposicionar){
		if (reposicionar) {
			asteroides.RandomRotacion (player.position);
		}
		
		currentSpaceScene = F3DPool.instance.Spawn(spaceScenes[GetIndexNextScene()], player.position, player.rotation, null);

		planetas = currentSpaceScene.GetComponentsInChildren<SU_Planet>();
		ActivarPlanetas();

		Skybox skyboxComp = currentSpaceScene.GetComponentInChildren<Skybox>(true);
		RenderSettings.skybox = skyboxComp.material;
		skyboxComp.gameObject.SetActive(false);
	}

	public bool IsWarping(){
		return isWarping;
	}

	public List<InfoPlanetas> GetInfoPlanetas(){
		return infoPlanetas;
	}

	/// <summary>
	/// The radius is the half-diagonal of the world bounding box, so extents of (3, 4, 0) give 5.
	/// Entries are appended to infoPlanetas.
	/// </summary>
	private void ActivarPlanetas(){
		int numPlanetas = planetas.Length;
		for (int i=0; i<numPlanetas; i++) {
			planetas[i].Activar();
			float nextRadio = planetas[i].GetComponent<Renderer>().bounds.extents.magnitude;
			infoPlanetas.Add (new InfoPlanetas(nextRadio, planetas[i].transform.position));
		}
	}

	private void DesactivarPlanetas(){
		int numPlanetas = planetas.Length;
		for (int i=0; i<numPlanetas; i++) {
			planetas[i].Desactivar();
		}
	}

	/// <summary>
	/// Lerp clamps t to 1, so alpha reaches 0 once t hits 1, about 3 s with tiempoWarp at 1.5. The
	/// loop keeps writing 0 until t reaches 3, about 9 s. The tunnel object is left active
	/// afterwards.
	/// </summary>
	private IEnumerator WarpEffectCorto() {
		warpTunnel.gameObject.SetActive(true);
		Color colorMat = matWarp.GetColor ("_TintColor");
		float alpha = 0.2f;
		float t = 0;
		while (t < tiempoWarp*2) {
			float nextAlpha = Mathf.Lerp (alpha, 0, t);
			colorMat.a = nextAlpha;
			
			matWarp.SetColor ("_TintColor", colorMat);
			
			yield return null;
			t += Time.deltaTime  / (tiempoWarp*2);
		}
	}

	private IEnumerator WarpEffect (bool cambiarEscena, bool spawnEnemigos) {
		yield return StartCoroutine(WarpEffect(cambiarEscena, spawnEnemigos, 3));
	}

	/// <summary>
	/// The initial wait applies only when the scene changes. A dead player aborts the coroutine
	/// before any UI, audio or tint change. isDemoEnd is read once so the same branch holds for the
	/// whole run.
	/// </summary>
	private IEnumerator WarpEffect (bool cambiarEscena, bool spawnEnemigos, float tiempoWaitIni) {
		if (cambiarEscena) {
			yield return new WaitForSeconds(tiempoWaitIni);
		}

		if (cabina.IsPlayerMuerto()) {
			yield break;
		}

		screensAnims.ModoWarping ();

		isWarping = true;
		bool isDemoEnd = cabina.IsDemoFinalizada();

		warpTunnel.gameObject.SetActive(true);

		audioWarp.Play();
		if (!cambiarEscena) {
			// For a warp without a scene change, the sound is cut 4.8 s later on the DSP clock.
			audioWarp.SetScheduledEndTime(AudioSettings.dspTime + 4.8);
		}

		Color colorMat = matWarp.GetColor ("_TintColor");
		float alpha = colorMat.a;
		float finalAlpha = 0.1f;
		if (cambiarEscena) {
			finalAlpha = 0.15f;
		}
		// The counter advances by deltaTime / 2.25 and runs until 2.25, about 5 s. Alpha reaches
		// finalAlpha after about 2.25 s, when t is 1. The halfway test (t above 1.125) fires after
		// about 2.5 s, when alpha is already at its final value.
		float tiempoTotalWarp = tiempoWarp * 1.5f;
		bool desactivadoFondo = false;
		
		for (float t = 0; t < tiempoTotalWarp; t += Time.deltaTime / tiempoTotalWarp) {
			float nextAlpha = Mathf.Lerp (alpha, finalAlpha, t);
			colorMat.a = nextAlpha;

			matWarp.SetColor ("_TintColor", colorMat);

			if (cambiarEscena && !desactivadoFondo && t > tiempoTotalWarp*0.5f) {
				asteroides.gameObject.SetActive(false);
				DesactivarPlanetas();
				desactivadoFondo = true;
			}
			
			yield return null;
		}

		// The old backdrop is released before a new one is spawned. When the demo has ended, no
		// new backdrop is spawned; the cockpit is told the demo is over and the screen fades.
		if (cambiarEscena) {
			if (currentSpaceScene!=null) {
				F3DPool.instance.Despawn(currentSpaceScene);
			} else if (escenaInicial!=null) {
				escenaInicial.gameObject.SetActive(false);
				escenaInicial = null;
			}
			if (!isDemoEnd) {
				CambioFondoEscena (true);
			} else {
				cabina.DemoEnd();
				fadeScreen.FadeIn(false, false);
			}
		} 

		// Asteroids come back here because they were disabled only on a scene change. The wave
		// starts only when the caller asked for enemies.
		if (!isDemoEnd) {
			asteroides.gameObject.SetActive(true);
			if (spawnEnemigos) {
				enemyControl.ComienzaOleada();
			}
		}
		

		// Fades out from the alpha just reached. With the 2.025 s constant, alpha is 0 after about
		// 2 s and the loop ends after about 4 s.
		alpha = colorMat.a;
		float tiempoFinalWarp = tiempoWarp * 1.35f;
		for (float t = 0; t < tiempoFinalWarp; t += Time.deltaTime / tiempoFinalWarp ) {
			float nextAlpha = Mathf.Lerp (alpha, 0, t);
			colorMat.a = nextAlpha;
			
			matWarp.SetColor ("_TintColor", colorMat);
			
			yield return null;
		}

		// isWarping is cleared only after the fade-out finishes, so turrets that check IsWarping
		// hold fire for the whole transition.
		ResetWarp ();
		isWarping = false;
	}

	/// <summary>
	/// Snapshot of a planet's radius and position taken when its backdrop was spawned.
	/// </summary>
	public class InfoPlanetas {
		private float radio;
		private Vector3 posicion;
		public InfoPlanetas(float nuevoRadio, Vector3 nuevaPos){
			radio = nuevoRadio;
			posicion=nuevaPos;
		}

		public float GetRadio(){
			return radio;
		}

		public Vector3 GetPosicion(){
			return posicion;
		}
	}
}
