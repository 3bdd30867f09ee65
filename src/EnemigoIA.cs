using UnityEngine;

/// <summary>
/// Enemy fighter, and the base of DestructorIA and Torretas: seeks the player, fires bursts of
/// laser shots from its mount points while the player is ahead and in range, and is destroyed
/// once when its VidaEnemigos runs out.
/// </summary>
public class EnemigoIA : MonoBehaviour {

	public GameObject[] laserShotPrefab;
	public int levelNave;
	public Transform[] weaponMountPoints;
	public Transform[] explosionEffect;
	public Transform[] itemsDrop;
	public float probItem = 0.3f;
	public int puntos = 100;
	public float minTimeAtaque = 1f;
	public float maxTimeAtaque = 2.5f;
	public float minTimePausa = 1.5f;
	public float maxTimePausa = 3f;
	public float cadenciaDisparo = 0.2f;
	public float distanciaAtaque = 250f;
	public float anguloAtaque = 15f;

	protected EnemyControl enemyControl;
	protected SceneControl sceneControl;
	protected Cabina cabina;
	protected Transform navePlayer;
	protected AISteering_Seek seekPlayer;
	protected float tiempoDispara;

	private bool isDestruyendo;
	private bool atacando;
	private float tiempoPausa;
	private float tiempoSiguienteDisparo;
	private int socket;

	protected virtual void Awake() {
		enemyControl = GameObject.FindGameObjectWithTag ("EnemyControl").GetComponent<EnemyControl> ();
		sceneControl = GameObject.FindGameObjectWithTag ("SceneControl").GetComponent<SceneControl> ();
		GameObject player = GameObject.FindGameObjectWithTag ("Player");
		cabina = player.GetComponent<Cabina> ();
		navePlayer = player.transform;
		seekPlayer = GetComponent<AISteering_Seek> ();
	}

	protected virtual void Start() {
		seekPlayer.target = navePlayer;
	}

	protected virtual void Update() {
		if (cabina.IsPlayerMuerto () || sceneControl.IsWarping ()) {
			atacando = false;
			return;
		}

		Vector3 relativoPlayer = navePlayer.position - transform.position;
		bool isEnRango = Vector3.Distance (transform.position, navePlayer.position) < distanciaAtaque
			&& Vector3.Angle (relativoPlayer, transform.forward) < anguloAtaque;

		if (!atacando) {
			// A burst lasts minTimeAtaque to maxTimeAtaque, then a pause before the next one.
			if (isEnRango && Time.time > tiempoPausa) {
				atacando = true;
				tiempoDispara = Time.time + Random.Range (minTimeAtaque, maxTimeAtaque);
			}
		} else if (!isEnRango || Time.time > tiempoDispara) {
			atacando = false;
			tiempoPausa = Time.time + Random.Range (minTimePausa, maxTimePausa);
		} else if (Time.time > tiempoSiguienteDisparo) {
			// One shot per mount point in turn.
			Transform mount = weaponMountPoints [socket];
			F3DPool.instance.Spawn (laserShotPrefab [levelNave].transform, mount.position + mount.forward, mount.rotation, null);
			socket = (socket + 1) % weaponMountPoints.Length;
			tiempoSiguienteDisparo = Time.time + cadenciaDisparo;
		}
	}

	public bool IsDestruyendo() {
		return isDestruyendo;
	}

	/// <summary>
	/// The hit of a shot or missile. Read here, not in Awake, since Torretas skips the base Awake.
	/// </summary>
	public void Impacto(float dmg) {
		if (!isDestruyendo && GetComponent<VidaEnemigos> ().Damage (dmg)) {
			Destruir (transform.rotation);
		}
	}

	public virtual void Destruir(Quaternion rotation) {
		if (isDestruyendo) {
			return;
		}
		isDestruyendo = true;
		atacando = false;

		Vector3 posicion = transform.position;
		F3DPool.instance.Spawn (explosionEffect [Random.Range (0, explosionEffect.Length)], posicion, rotation, null);
		if (itemsDrop.Length > 0 && Random.value < probItem) {
			F3DPool.instance.Spawn (itemsDrop [Random.Range (0, itemsDrop.Length)], posicion, Quaternion.identity, null);
		}
		navePlayer.GetComponent<PuntosPlayer> ().SumaPuntos (puntos);
		enemyControl.NaveDestruida ();
		F3DPool.instance.Despawn (transform);
	}

	/// <summary>
	/// EnemyControl calls it after taking the ship from the pool: a destroyed ship starts whole
	/// again, its turrets too. Not an OnEnable: DestructorIA's own OnEnable would hide it.
	/// </summary>
	public void Reiniciar() {
		if (!isDestruyendo) {
			return;
		}
		isDestruyendo = false;
		VidaEnemigos[] vidas = GetComponentsInChildren<VidaEnemigos> ();
		for (int i = 0; i < vidas.Length; i++) {
			vidas [i].Reset ();
			vidas [i].ResetFuegos ();
		}
	}
}
