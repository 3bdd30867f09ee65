// Stand-in for the Unity engine: AndroidJavaObject and AndroidJavaClass.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// The Java the share button uses: java.io.File (exists looks at the real file), Intent,
    /// Uri.fromFile, and UnityPlayer.currentActivity, whose startActivity prints the intent: the
    /// phone's share sheet is the host's.
    /// </summary>
    public class AndroidJavaObject
    {
        readonly string className;
        readonly string value; // a File's path, a Uri's text
        string action, type;
        readonly Dictionary<string, object> extras = new Dictionary<string, object>();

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
                    return (T)(object)this;
                case "android.content.Intent.setType":
                    type = (string)args[0];
                    return (T)(object)this;
                case "android.content.Intent.putExtra":
                    extras[(string)args[0]] = args[1];
                    return (T)(object)this;
                case "android.app.Activity.startActivity":
                    var intent = (AndroidJavaObject)args[0];
                    string text = "startActivity: " + intent.action + " " + intent.type;
                    foreach (var extra in intent.extras)
                    {
                        text += "\n  " + extra.Key + " = " + extra.Value;
                    }
                    Debug.Log(text);
                    return default;
            }
            throw Unknown(methodName);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            if (className + "." + methodName == "android.net.Uri.fromFile")
            {
                return (T)(object)new AndroidJavaObject("android.net.Uri", "file://" + args[0]);
            }
            throw Unknown(methodName);
        }

        /// <summary>Intent.ACTION_SEND and EXTRA_* hold Android's values.</summary>
        public T GetStatic<T>(string fieldName)
        {
            switch (className + "." + fieldName)
            {
                case "com.unity3d.player.UnityPlayer.currentActivity":
                    return (T)(object)new AndroidJavaObject("android.app.Activity");
                case "android.content.Intent.ACTION_SEND":
                    return (T)(object)"android.intent.action.SEND";
            }
            if (className == "android.content.Intent" && fieldName.StartsWith("EXTRA_"))
            {
                return (T)(object)("android.intent.extra." + fieldName.Substring(6));
            }
            throw Unknown(fieldName);
        }

        Exception Unknown(string member) => new NotSupportedException("No Java here for " + className + "." + member);

        /// <summary>As Java's toString: a File's path, a Uri's text.</summary>
        public override string ToString() => value ?? className;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
