// Stand-in for the phone's Java bridge (UnityEngine.AndroidJavaObject, AndroidJavaClass). No Java
// runs: each object records the calls made on it, static fields read from a small table of the
// Android constants the game uses, and every call is also kept in one log, in order.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        static readonly Dictionary<string, object> statics = new Dictionary<string, object>
        {
            { "android.content.Intent.ACTION_SEND", "android.intent.action.SEND" },
            { "android.content.Intent.EXTRA_SUBJECT", "android.intent.extra.SUBJECT" },
            { "android.content.Intent.EXTRA_TEXT", "android.intent.extra.TEXT" },
        };

        /// <summary>Every call made on any object, in order.</summary>
        public static readonly List<(AndroidJavaObject target, string method, object[] args)> log = new List<(AndroidJavaObject, string, object[])>();

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public string className { get; }
        public readonly List<(string method, object[] args)> calls = new List<(string, object[])>();

        public void Call(string methodName, params object[] args)
        {
            calls.Add((methodName, args));
            log.Add((this, methodName, args));
        }

        /// <summary>A call that returns an object answers with this object, as a builder does.</summary>
        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return this is T self ? self : default;
        }

        /// <summary>The current activity is a new activity object; the Android constants come from the table.</summary>
        public T GetStatic<T>(string fieldName)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject("android.app.Activity");
            return statics.TryGetValue(className + "." + fieldName, out var v) ? (T)v : default;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
