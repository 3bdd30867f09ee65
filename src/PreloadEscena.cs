/*
 * Loading screen. After the splash screen ends, it loads scene indiceEscenaLoad asynchronously,
 * shows progress on an optional fill bar and can warm up a shader variant collection. It then
 * either activates the scene itself or leaves activation to a later LoadSpace call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

using UnityEngine.SceneManagement;

public class PreloadEscena : MonoBehaviour
{
    /// <summary>
    /// While scene activation is held back, Unity's async load progress stops at 0.9, so reaching
    /// this value means the scene is loaded and waiting.
    /// </summary>
    const float PRELOAD_COMPLETE = 0.9f;

    public int indiceEscenaLoad = 2;
    public bool loadShaders = true;
    public bool allowActivation;
    public ShaderVariantCollection shaderVariant;
    public Image loadingBar;

    AsyncOperation async;
    Camera cameraLoading;

    void Start()
    {
        StartCoroutine(LoadScene());
    }

	/// <summary>
	/// Requires LoadScene to have passed its LoadSceneAsync call; before that, async is still null.
	/// </summary>
	public void LoadSpace()
    {
        async.allowSceneActivation = true;
    }

    IEnumerator LoadScene()
    {
        // Wait until Application is finished showing Splash Screen.
        while (Application.isShowingSplashScreen)
        {
            yield return null;
        }

        //Iniciamos la carga asíncorona del juego
        async = SceneManager.LoadSceneAsync(indiceEscenaLoad);
        async.allowSceneActivation = allowActivation;

        if (loadingBar != null)
        {
            // The isDone check ends the wait when activation was allowed from the start and the
            // load finished outright.
            while (async.isDone == false && async.progress < PRELOAD_COMPLETE)
            {
                loadingBar.fillAmount = async.progress;
                yield return null;
            }
        }
        else
        {
            while (async.isDone == false && async.progress < PRELOAD_COMPLETE)
            {
                yield return null;
            }
        }

        // Warm-up runs after the scene data is loaded and before activation, so the cost lands on
        // the loading screen.
        if (loadShaders)
        {
            //Warm Up de los shaders, así no tenemos los efectos de lag al mostrarlos por primera vez
            shaderVariant.WarmUp();
        }

        if (loadingBar != null)
        {
            // The bar is set to full here because progress itself never passes 0.9 before
            // activation.
            loadingBar.fillAmount = 1.0f;
        }

        if (allowActivation)
        {
            async.allowSceneActivation = true;
        }
    }
}
