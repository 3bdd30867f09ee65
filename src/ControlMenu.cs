/*
 * Menu scene setup. It caps the frame rate at 60 and sets the time scale back to 1, since pause
 * leaves it near zero. It then shows the demo badge and can optionally wipe all PlayerPrefs.
 */
using UnityEngine;

public class ControlMenu : MonoBehaviour {

	public bool isDemo;
	public GameObject demoImg;
	public bool borrarAllPrefs;

	void Awake() {
		Application.targetFrameRate = 60;
		Time.timeScale = 1f;
	}

	void Start() {
		if (isDemo) {
			demoImg.SetActive (true);
		}

		if (borrarAllPrefs) {
			PlayerPrefs.DeleteAll ();
			Debug.LogWarning ("PLAYERPREFS BORRADO!");
		}
	}
}
