/*
 * Android share button. A completed fill builds a message that includes the shown score and makes
 * sure a PNG of imagen exists in persistent storage. It then starts an ACTION_SEND intent through
 * JNI from Unity's current activity. The intent carries a subject, title and text, plus the image
 * as a stream when the file exists.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class MenuButtonShare : MenuButton
{
    public Texture2D imagen;
    public Text puntos;

    protected override void AccionBoton()
    {
        base.AccionBoton();

        // The score is taken from the label text as is, so the message shows whatever puntos
        // currently displays.
        string message = "You must try #VRSpaceTLM! https://game.example/vrspace. Can you beat my " + puntos.text + " points?";
        string path = Application.persistentDataPath + "/imagen.png";
        AndroidJavaObject f = new AndroidJavaObject("java.io.File", path);
        bool exist = f.Call<bool>("exists");

        // The PNG is written only when missing, so a file already on disk is never replaced by a
        // newer imagen.
        if (!exist)
        {
            byte[] bytes = imagen.EncodeToPNG();
            File.WriteAllBytes(path, bytes);
        }

        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        // Intent setters return the Intent itself, which is why the generic Call is used; the
        // returned references are discarded.
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "image/*");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "VR Space: The Last Mission");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TITLE"), "VR Space: The Last Mission");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), message);

        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
        // Uri.fromFile builds a file URI pointing at the saved PNG.
        AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("fromFile", f);
        // The file is checked again after the possible write, so the stream extra is attached only
        // when the file really exists.
        exist = f.Call<bool>("exists");
        Debug.Log("File exist : " + exist);
        if (exist) intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);

        AndroidJavaClass unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject unityActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
        // The intent is started from the running Unity activity, which hands it to Android to
        // resolve a receiving app.
        unityActivity.Call("startActivity", intentObject);
    }
}
