using UnityEngine;
using System.Collections;

/// <summary>
/// The waves: each spawns more ships ahead of the player, and a cleared wave warps to a new scene,
/// whose end starts the next wave. The first play runs the tutorial first.
/// </summary>
public class EnemyControl : MonoBehaviour {

	public Transform playerNave;
	public SceneControl sceneControl;
	public Tutorial tutorial;
	public Transform[] prefabsNaves;
	public Transform prefabDestructor;
	public int oleadasDestructor = 3;
	public int navesIniciales = 3;
	public int navesPorOleada = 1;
	public float distanciaSpawn = 300f;
	public float radioSpawn = 100f;
	public int oleadasDemo = 3;

	private int oleada;
	private int navesVivas;
	private Cabina cabina;

	void Awake() {
		cabina = playerNave.GetComponent<Cabina> ();
	}

	void Start() {
		StartCoroutine (Comenzar ());
	}

	// One frame late, so SceneControl's Start has set up the warp tunnel.
	private IEnumerator Comenzar() {
		yield return null;
		if (Global.ShouldMostrarTutorial ()) {
			// The tutorial's end starts the first warp, and that warp the first wave.
			tutorial.ComenzarTutorial ();
		} else {
			sceneControl.EfectoWarpLlegada ();
			ComienzaOleada ();
		}
	}

	public int GetOleada() {
		return oleada;
	}

	/// <summary>
	/// navesIniciales ships, navesPorOleada more each wave, and a destroyer every oleadasDestructor
	/// waves.
	/// </summary>
	public void ComienzaOleada() {
		oleada++;
		int numNaves = navesIniciales + (oleada - 1) * navesPorOleada;
		for (int i = 0; i < numNaves; i++) {
			SpawnNave (prefabsNaves [Random.Range (0, prefabsNaves.Length)]);
		}
		if (prefabDestructor != null && oleada % oleadasDestructor == 0) {
			SpawnNave (prefabDestructor);
		}
	}

	private void SpawnNave(Transform prefab) {
		Vector3 pos = playerNave.position + playerNave.forward * distanciaSpawn + Random.insideUnitSphere * radioSpawn;
		Transform nave = F3DPool.instance.Spawn (prefab, pos, Quaternion.LookRotation (playerNave.position - pos));
		nave.GetComponent<EnemigoIA> ().Reiniciar ();
		navesVivas++;
	}

	/// <summary>
	/// Told by EnemigoIA.Destruir. The last ship of a wave starts the warp; in a demo, after its
	/// last wave, that warp ends the demo.
	/// </summary>
	public void NaveDestruida() {
		if (navesVivas <= 0) {
			return;
		}
		navesVivas--;
		if (navesVivas == 0 && !cabina.IsPlayerMuerto ()) {
			if (cabina.isDemo && oleada >= oleadasDemo) {
				cabina.SetDemoEnded ();
			}
			sceneControl.CambioEscena ();
		}
	}
}
