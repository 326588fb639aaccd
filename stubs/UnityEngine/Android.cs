// Stand-in for the Android side (a device, not rebuilt) behind Unity's AndroidJavaClass /
// AndroidJavaObject: every call is written as one line to standard output and handed to
// Listener; a call that returns a value answers what the host set in Answers for that method,
// else the type's default. Not Unity: just enough to run the project.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        /// <summary>Each call: class name, method name, arguments.</summary>
        public static Action<string, string, object[]> Listener;

        /// <summary>What a call of that method name returns, as text.</summary>
        public static readonly Dictionary<string, string> Answers = new Dictionary<string, string>();

        internal readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        protected static T Answer<T>(string className, string method, object[] args)
        {
            Record(className, method, args);
            string text;
            if (typeof(T) == typeof(AndroidJavaObject))
                return (T)(object)new AndroidJavaObject(className + "." + method);
            if (!Answers.TryGetValue(method, out text))
                return default(T);
            if (typeof(T) == typeof(string))
                return (T)(object)text;
            return (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);
        }

        protected static void Record(string className, string method, object[] args)
        {
            string[] parts = new string[args == null ? 0 : args.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                AndroidJavaObject o = args[i] as AndroidJavaObject;
                parts[i] = args[i] is string ? "\"" + args[i] + "\"" : o != null ? o.className : Convert.ToString(args[i], CultureInfo.InvariantCulture);
            }
            Console.Out.WriteLine("[Android] " + className + "." + method + "(" + string.Join(", ", parts) + ")");
            Console.Out.Flush();
            Action<string, string, object[]> l = Listener;
            if (l != null)
                l(className, method, args ?? new object[0]);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return Answer<T>(className, methodName, args);
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Record(className, methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return Answer<T>(className, methodName, args);
        }

        public T GetStatic<T>(string fieldName)
        {
            return Answer<T>(className, fieldName, null);
        }
    }
}
