/*
 * Tracks an enemy's health and turns on fire effects as it falls below percentage thresholds.
 * gradoDmg pairs one-to-one with fuegos, and each newly crossed threshold lights a random fire
 * that is not yet lit. Damage subtracts a randomized amount and reports death.
 */
using System.Collections.Generic;
using UnityEngine;

public class VidaEnemigos : MonoBehaviour {
	public float vida = 100;
	public GameObject[] fuegos;
	public float[] gradoDmg = {75, 50, 25, 15};

	private List<int> indGradoDmg = new List<int>();
	private int currFuegos;
	private float maxVida;
	private bool configOk;

	private void Start(){
		maxVida = vida;
		if (gradoDmg.Length != fuegos.Length) {
			Debug.LogWarning("El num de fuegos ha de tener el mismo numero que los gradosDmg!. NAVE: " + transform.name);
		} else {
			GeneraIndicesFuego();
			configOk = true;
		}
	}

	private void GeneraIndicesFuego(){
		for (int i=0; i<fuegos.Length; i++) {
			indGradoDmg.Add(i);
		}
	}

	public void Reset(){
		vida = maxVida;
	}

	public float GetMaxVida(){
		return maxVida;
	}

	/// <summary>
	/// Expects descending thresholds and scans from the lowest one. With {75, 50, 25, 15} and 40%,
	/// the scan skips 15 and 25, matches 50 at index 1, and returns 2 fires.
	/// </summary>
	private int EncenderNumFuegos(float porcentaje){
		for (int i=gradoDmg.Length-1; i>=0; i--) {
			if (porcentaje < gradoDmg[i]) {
				return i+1;
			}
		}
		return 0;
	}

	/// <summary>
	/// Does not restore health; Reset must be called for that.
	/// </summary>
	public void ResetFuegos(){
		for (int i=0; i<fuegos.Length; i++) {
			fuegos[i].SetActive(false);
			indGradoDmg.Clear();
			GeneraIndicesFuego();
			currFuegos  = 0;
		}
	}

	private void AplicandoFuego(){
		// nuevo fuego
		if (configOk && vida > 0) {
			float porcentajeVida = (vida*100) / maxVida;
			int numFuegos = EncenderNumFuegos(porcentajeVida);

			// Lights only the fires not already lit, each drawn without repeats from the remaining
			// indices.
			for (int i=numFuegos-currFuegos; i>0; i--) {
				int indCesta = Random.Range (0, indGradoDmg.Count);
				int indFuego = indGradoDmg[indCesta];
				indGradoDmg.RemoveAt (indCesta);
				fuegos[indFuego].SetActive(true);
				currFuegos ++;
			}
		}
	}

	public bool Damage(float dmg){
		// The float Random.Range includes both ends, so a dmg of 20 removes between 15 and 25.
		vida -= Random.Range(dmg-5, dmg+5);
		AplicandoFuego();
		return (vida <= 0); 
	}

}
