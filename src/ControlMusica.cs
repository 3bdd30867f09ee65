/*
 * Plays random music tracks back to back. Each track plays for loopAudio[i] clip lengths, then
 * fades out over its last 2 s, and the coroutine then starts itself again for the next track.
 */
using UnityEngine;
using System.Collections;

public class ControlMusica : MonoBehaviour {

	public AudioClip[] musicas;
	public int[] loopAudio; 
	public float volumen = 0.365f;
	private AudioSource audioSource;
	private int currentMusica;

	void Awake() {
		audioSource = GetComponent<AudioSource> ();
	}

	void Start() {
		if (musicas.Length != loopAudio.Length) {
				Debug.LogWarning ("La musica y loopAudio han de medir lo mismo!");
		}

		StartCoroutine (ReproduccionMusica ());
	}

	private IEnumerator ReproduccionMusica() {
		int nuevaMusica = Random.Range (0, musicas.Length);
		// A repeat pick moves to the next track instead, wrapping to 0. With two or more tracks,
		// the same one never plays twice in a row.
		if (currentMusica == nuevaMusica) {
			currentMusica++;
			if (currentMusica >= musicas.Length) {
				currentMusica = 0;
			}
		} else {
			currentMusica = nuevaMusica;
		}

		audioSource.clip = musicas [currentMusica];

		// Example: a 60 s clip with loopAudio 2 waits 118 s, leaving 2 s for the fade.
		float duracion = (audioSource.clip.length * loopAudio[currentMusica]) - 2f;
		audioSource.volume = volumen;
		audioSource.Play ();
		yield return new WaitForSeconds(duracion);

		while (audioSource.volume > 0f) {
			// Lowers the volume to 0 in the 2 s left, at any frame rate.
			audioSource.volume -= volumen * Time.deltaTime / 2f;
			yield return null;
		}
		audioSource.Stop ();

		StartCoroutine (ReproduccionMusica ());
	}
}
