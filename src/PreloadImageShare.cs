/*
 * At Start, writes imagen as a PNG to the same persistent path the share button reads, but only
 * when no file exists there yet.
 */
using UnityEngine;
using System.IO;

public class PreloadImageShare : MonoBehaviour
{
    public Texture2D imagen;

    void Start()
    {
        string path = Application.persistentDataPath + "/imagen.png";
        AndroidJavaObject f = new AndroidJavaObject("java.io.File", path);
        bool exist = f.Call<bool>("exists");

        if (!exist)
        {
            byte[] bytes = imagen.EncodeToPNG();
            File.WriteAllBytes(path, bytes);
        }
    }
}
