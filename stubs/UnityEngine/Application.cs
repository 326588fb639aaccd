// Stand-in for the Unity engine's Application and Screen: the player's folders (set by the host),
// platform, frame rate, log callback and the old LoadLevel calls. Not Unity: just enough to run
// the project.
using System;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
    }

    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4,
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        internal static string data = AppContext.BaseDirectory.TrimEnd('/', '\\');
        internal static string persistent = Path.GetFullPath("persistent");

        public static event LogCallback logMessageReceived;

        public static int targetFrameRate = 30;

        public static RuntimePlatform platform
        {
            // Always Android, whatever machine runs it, where Unity reports the platform it
            // actually runs on.
            get { return RuntimePlatform.Android; }
        }

        public static bool isPlaying
        {
            get { return true; }
        }

        public static bool isEditor
        {
            get { return false; }
        }

        public static string dataPath
        {
            get { return data; }
        }

        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(persistent);
                return persistent;
            }
        }

        public static string temporaryCachePath
        {
            get { return Path.Combine(persistentDataPath, "cache"); }
        }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            LogCallback handler = logMessageReceived;
            if (handler != null)
                handler(condition, stackTrace, type);
        }

        public static void LoadLevel(string name)
        {
            SceneManager.LoadScene(name);
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            return SceneManager.LoadSceneAsync(name);
        }

        public static AsyncOperation LoadLevelAdditiveAsync(string name)
        {
            return SceneManager.LoadSceneAsync(name, LoadSceneMode.Additive);
        }
    }

    public static class Screen
    {
        public static int width
        {
            // The screen is fixed at 1080 by 1920, where Unity reports the real screen; Session
            // aims its gestures and touches from these values.
            get { return 1080; }
        }

        public static int height
        {
            get { return 1920; }
        }

        public static bool fullScreen { get; set; }
    }
}
