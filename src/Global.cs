using UnityEngine;

/// <summary>
/// The menu settings, kept in PlayerPrefs so they outlive a run: gamepad off, VR on and the
/// tutorial due until changed. Each Switch returns the new state.
/// </summary>
public static class Global {

	private const string USAR_MANDO = "usarMando";
	private const string USAR_VR = "usarVR";
	private const string MOSTRAR_TUTORIAL = "mostrarTutorial";

	private static bool Leer(string clave, bool porDefecto) {
		if (!PlayerPrefs.HasKey (clave)) {
			return porDefecto;
		}
		return PlayerPrefs.GetInt (clave) == 1;
	}

	private static bool Guardar(string clave, bool valor) {
		PlayerPrefs.SetInt (clave, valor ? 1 : 0);
		return valor;
	}

	public static bool IsUsandoMando() {
		return Leer (USAR_MANDO, false);
	}

	public static bool SwitchUsarMando() {
		return Guardar (USAR_MANDO, !IsUsandoMando ());
	}

	public static void ActivarMando() {
		Guardar (USAR_MANDO, true);
	}

	public static void DesactivarMando() {
		Guardar (USAR_MANDO, false);
	}

	public static bool IsUsandoVR() {
		return Leer (USAR_VR, true);
	}

	public static bool SwitchUsarVR() {
		return Guardar (USAR_VR, !IsUsandoVR ());
	}

	public static bool ShouldMostrarTutorial() {
		return Leer (MOSTRAR_TUTORIAL, true);
	}

	public static bool SwitchTutorial() {
		return Guardar (MOSTRAR_TUTORIAL, !ShouldMostrarTutorial ());
	}

	public static void TutorialMostrado() {
		Guardar (MOSTRAR_TUTORIAL, false);
	}
}
