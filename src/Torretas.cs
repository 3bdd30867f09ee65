/*
 * Enemy turret that turns smoothly toward the player's ship every frame. It fires from its mount
 * points in rotation when no obstacle blocks the line, the ship is within 350 units and 5 degrees
 * of its forward axis, and no warp is running. A burst lasts until a random attack time passes or
 * the ship leaves range. Only a timed-out burst triggers a random reload delay. With usarTimer
 * set, Dispara is also registered as an F3DTime timer, which Stop removes.
 */
using UnityEngine;

public class Torretas : EnemigoIA {
	
	public bool forzarSoloUnEje;
	public Transform target;
	public Transform muzzleFlash;
	public float minTimeRecarga = 2f;
	public float maxTimeRecarga = 3f;
	public bool mostrarMuzzleFlash = true;
	public float minAlturaDisparo = 100;
	public float maxAlturaDisparo = 100;
	/// <summary>
	/// Maximum angle, in degrees, between the turret's forward axis and the ship for IsEnRango to
	/// pass.
	/// </summary>
	public float minAnguloDisparo = 5;

	protected float tiempoRecarga;
	protected bool isDisparando;
	protected int curSocket;

	private Transform cTransform;
	private int timerID = -1;
	public bool usarTimer = true;
	private float distanciaDisparo = 350;
	
	public float delayRotacion = 0.35f;

	/// <summary>
	/// Replaces the base Awake without calling it and only looks up the two controllers by tag.
	/// </summary>
	protected override void Awake(){
		enemyControl = GameObject.FindGameObjectWithTag("EnemyControl").GetComponent<EnemyControl>();
		sceneControl = GameObject.FindGameObjectWithTag("SceneControl").GetComponent<SceneControl>();
	}

	protected override void Start () 
	{
		target = enemyControl.playerNave;
		cTransform = transform;
	}

	protected virtual bool IsEnRango(){
		Vector3 relativoPlayer = target.position - cTransform.position;
		Vector3 forwardTorreta = cTransform.forward;

		return Vector3.Distance(cTransform.position, target.position) < distanciaDisparo && Vector3.Angle (relativoPlayer, forwardTorreta) < minAnguloDisparo;
	}

	/// <summary>
	/// Cycles through mount points: with three mounts the socket goes 0, 1, 2, 0.
	/// </summary>
	protected void AdvanceSocket()
	{
		curSocket++;
		
		if( curSocket > weaponMountPoints.Length - 1 )
		{
			curSocket = 0;
		}
	}

	protected virtual void Stop(){
		if (timerID!=-1) {
			F3DTime.time.RemoveTimer(timerID);
			timerID =-1;
		}
	}


	protected virtual void Dispara()
	{
		// Random.onUnitSphere has components in [-1, 1], so as Euler angles each shot deviates by
		// at most about 1 degree per axis.
		Quaternion randomRotation = Quaternion.Euler(Random.onUnitSphere);

		Vector3 position = weaponMountPoints[curSocket].position;
		Quaternion rotation = weaponMountPoints[curSocket].rotation;
		if (mostrarMuzzleFlash) {
			F3DPool.instance.Spawn(muzzleFlash, position, rotation, null);

		}
		// The shot spawns 1 unit ahead of the mount along its forward axis.
		F3DPool.instance.Spawn(laserShotPrefab[levelNave].transform, position + weaponMountPoints[curSocket].forward, rotation * randomRotation, null);

		AdvanceSocket();
	}

	/// <summary>
	/// The aim point's height is clamped around the turret. A turret at y 0 with both limits at 100
	/// aims at y 100 when the ship is at 250. Slerp moves only a fraction of deltaTime ×
	/// delayRotacion per frame, about 0.006 at 60 fps, so turning is gradual.
	/// </summary>
	protected virtual Vector3 ApuntarPlayer(){
		Vector3 puntoApuntado = target.position;
		puntoApuntado.y = Mathf.Clamp(puntoApuntado.y, cTransform.position.y-minAlturaDisparo, cTransform.position.y+maxAlturaDisparo);
		
		Vector3 relative = puntoApuntado - cTransform.position;
		Quaternion rotation = Quaternion.LookRotation(relative);

		Quaternion rotacionSuave = Quaternion.Slerp (cTransform.rotation, rotation, Time.deltaTime * delayRotacion);
		cTransform.rotation = rotacionSuave;
		if (forzarSoloUnEje) {
			Vector3 localEulerAngles = cTransform.localEulerAngles;
			// Zeroing local x and z leaves only yaw, so the turret turns horizontally.
			localEulerAngles.x = localEulerAngles.z = 0;
			cTransform.localEulerAngles = localEulerAngles;
		}
		
		return puntoApuntado;
	}

	protected bool ExisteObstaculo(){
		RaycastHit hit;
		
		// The ray tests only layers 21 and 25 along the current mount's axis, with unlimited
		// range. A hit also ends any active burst.
		if( Physics.Raycast(weaponMountPoints[curSocket].position, weaponMountPoints[curSocket].forward, out hit, Mathf.Infinity,
		                    (1 << 21) | (1 << 25) ) )
		{
			if (isDisparando) {
				Stop();
				isDisparando = false;
			}
			return true;
		}
		return false;
	}

	public override void Destruir(Quaternion rotation){
		int randomItem = Random.Range(0, itemsDrop.Length);
		int randomExplosion = Random.Range(0, explosionEffect.Length);
		
		F3DPool.instance.Spawn(explosionEffect[randomExplosion], cTransform.position, rotation, null);
		
		if (isDisparando) {
			Stop();
			isDisparando = false;
		}
		
		gameObject.SetActive(false);
	}

	public void Destruir(){
		Destruir (Quaternion.identity);
	}

	protected override void Update()
	{
		Vector3 puntoApuntado = ApuntarPlayer();
		
		// Nothing happens while a reload delay is pending or the line is blocked.
		if ( !ExisteObstaculo() && Time.time > tiempoRecarga) {
			bool isEnRango = IsEnRango();
			if (!isDisparando && !sceneControl.IsWarping() && isEnRango && Vector3.Angle(puntoApuntado - cTransform.position, cTransform.forward) < 30){
			    if (usarTimer) {
					timerID = F3DTime.time.AddTimer(0.5f, Dispara);
				}
			    Dispara();
			    tiempoDispara = Time.time + Random.Range(minTimeAtaque, maxTimeAtaque);
			    isDisparando= true;
			} else if (isDisparando) {
				// Leaving range stops the burst without a reload delay; only running past
				// tiempoDispara sets one.
				if (!isEnRango || Time.time > tiempoDispara) {
					if (Time.time > tiempoDispara) {
						tiempoRecarga = Time.time + Random.Range(minTimeRecarga, maxTimeRecarga);
					}
			    	Stop();
					isDisparando = false;
				}
			}
		}
	}
}
