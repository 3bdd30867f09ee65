// Stand-in for the Unity engine: AndroidJavaObject and AndroidJavaClass.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine;

// The Java the share button uses: File (exists looks at the real file), Intent, Uri.fromFile and
// UnityPlayer.currentActivity, whose startActivity prints the intent (the share sheet is the host's).
public class AndroidJavaObject
{
    readonly string className;
    readonly string value; // a File's path, a Uri's text
    string action, type;
    readonly Dictionary<string, object> extras = new();

    public AndroidJavaObject(string className, params object[] args)
    {
        this.className = className;
        value = args.Length > 0 ? args[0].ToString() : null;
    }

    public void Call(string methodName, params object[] args) => Call<object>(methodName, args);

    public T Call<T>(string methodName, params object[] args)
    {
        switch (className + "." + methodName)
        {
            case "java.io.File.exists":
                return (T)(object)File.Exists(value);
            case "android.content.Intent.setAction":
                action = (string)args[0];
                break;
            case "android.content.Intent.setType":
                type = (string)args[0];
                break;
            case "android.content.Intent.putExtra":
                extras[(string)args[0]] = args[1];
                break;
            case "android.app.Activity.startActivity":
                var intent = (AndroidJavaObject)args[0];
                string text = "startActivity: " + intent.action + " " + intent.type;
                foreach (var extra in intent.extras) text += "\n  " + extra.Key + " = " + extra.Value;
                Debug.Log(text);
                return default;
            default:
                throw Unknown(methodName);
        }
        return (T)(object)this; // an Intent's setters return the Intent
    }

    public T CallStatic<T>(string methodName, params object[] args) =>
        className + "." + methodName == "android.net.Uri.fromFile"
            ? (T)(object)new AndroidJavaObject("android.net.Uri", "file://" + args[0]) : throw Unknown(methodName);

    // Intent.ACTION_SEND and EXTRA_* hold Android's values.
    public T GetStatic<T>(string fieldName) => (T)((className + "." + fieldName) switch
    {
        "com.unity3d.player.UnityPlayer.currentActivity" => (object)new AndroidJavaObject("android.app.Activity"),
        "android.content.Intent.ACTION_SEND" => "android.intent.action.SEND",
        _ when className == "android.content.Intent" && fieldName.StartsWith("EXTRA_") => "android.intent.extra." + fieldName.Substring(6),
        _ => throw Unknown(fieldName),
    });

    Exception Unknown(string member) => new NotSupportedException("No Java here for " + className + "." + member);

    // As Java's toString: a File's path, a Uri's text.
    public override string ToString() => value ?? className;
}

public class AndroidJavaClass : AndroidJavaObject
{
    public AndroidJavaClass(string className) : base(className) { }
}
