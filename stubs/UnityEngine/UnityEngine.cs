// A plain stand-in for the Unity engine, not Unity itself: only what this project calls, so that
// its code builds and runs on a machine without Unity. examples/Host plays the Unity player's part.
using System;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
    }

    public class GameObject : Object
    {
        public GameObject(string name)
        {
            this.name = name;
        }

        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            return new T { gameObject = this };
        }
    }

    public class MonoBehaviour : Object
    {
        public GameObject gameObject { get; internal set; }

        /// <summary>
        /// Calls the named method of this component, private ones too, as Unity calls Start and the
        /// frame hooks.
        /// </summary>
        public void SendMessage(string methodName)
        {
            Invoke(methodName, new object[0]);
        }

        public void SendMessage(string methodName, object value)
        {
            Invoke(methodName, new[] { value });
        }

        void Invoke(string methodName, object[] args)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public class TextAsset : Object
    {
        public byte[] bytes { get; internal set; }
    }

    public static class Application
    {
        public static string streamingAssetsPath { get; set; } = "Assets/StreamingAssets";
    }

    /// <summary>
    /// A bundle here is the folder at its path, and its assets are the files inside that folder.
    /// </summary>
    public class AssetBundle : Object
    {
        string path;

        public static AssetBundle LoadFromFile(string path)
        {
            return Directory.Exists(path) ? new AssetBundle { path = path } : null;
        }

        public Object LoadAsset(string name, Type type)
        {
            string file = Path.Combine(path, name);
            return File.Exists(file) ? new TextAsset { name = name, bytes = File.ReadAllBytes(file) } : null;
        }
    }

    /// <summary>
    /// Calls go to the stand-in class whose full name is the Java class's name; an unknown class or
    /// method throws, as it would on a phone.
    /// </summary>
    public class AndroidJavaObject
    {
        protected Type javaType;

        public void CallStatic(string methodName, params object[] args)
        {
            CallStatic<object>(methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            var method = javaType.GetMethod(methodName) ?? throw new MissingMethodException(javaType.FullName, methodName);
            return (T)method.Invoke(null, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
            javaType = typeof(AndroidJavaClass).Assembly.GetType(className, true);
        }
    }
}
