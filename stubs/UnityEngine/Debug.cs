// Stand-in for the Unity engine's Debug: writes to the console (standard error, so standard output
// keeps what the game tells Android) and raises Application.logMessageReceived. Not Unity: just
// enough to run the project.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Write(message, LogType.Log, Environment.StackTrace);
        }

        public static void LogWarning(object message)
        {
            Write(message, LogType.Warning, Environment.StackTrace);
        }

        public static void LogError(object message)
        {
            Write(message, LogType.Error, Environment.StackTrace);
        }

        public static void LogException(Exception exception)
        {
            Write(exception.GetType().Name + ": " + exception.Message, LogType.Exception, exception.StackTrace ?? string.Empty);
        }

        private static void Write(object message, LogType type, string stackTrace)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.Error.WriteLine(type == LogType.Log ? text : type + ": " + text);
            if (type == LogType.Exception)
                Console.Error.WriteLine(stackTrace);
            Application.RaiseLog(text, stackTrace, type);
        }
    }
}
