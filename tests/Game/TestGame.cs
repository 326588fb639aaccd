using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// The one booted game that the job tests share: Launcher on the stand-in, user 7, a fresh
/// persistent folder, and everything the game tells Android recorded.
/// </summary>
public static class TestGame
{
    /// <summary>Every Android call: class.method(args).</summary>
    public static readonly List<string> Calls = new List<string>();

    /// <summary>Every message the game sent with receiveMessage, as JSON.</summary>
    public static readonly List<JObject> Sent = new List<JObject>();

    /// <summary>The exceptions logged while the game booted.</summary>
    public static readonly List<string> BootExceptions = new List<string>();

    private static Session session;

    public static readonly string Persistent = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    public static Session Session
    {
        get
        {
            if (session == null)
            {
                Engine.SetFolders(AppContext.BaseDirectory, Persistent);
                AndroidJavaObject.Answers["getUserId"] = "7";
                AndroidJavaObject.Listener = Record;
                Application.LogCallback log = (text, stack, type) =>
                {
                    if (type == LogType.Exception)
                        BootExceptions.Add(text);
                };
                Application.logMessageReceived += log;
                session = new Session(TextWriter.Null);
                session.Boot();
                session.Execute("wait 3");
                Application.logMessageReceived -= log;
            }
            return session;
        }
    }

    private static void Record(string className, string method, object[] args)
    {
        Calls.Add(method + "(" + string.Join(",", Array.ConvertAll(args, a => Convert.ToString(a))) + ")");
        if (method == "receiveMessage")
            Sent.Add(JObject.Parse((string)args[0]));
    }

    /// <summary>Runs a Host command and returns the messages the game sent meanwhile.</summary>
    public static List<JObject> Run(params string[] commands)
    {
        Session s = Session;
        int from = Sent.Count;
        foreach (string c in commands)
            s.Execute(c);
        return Sent.GetRange(from, Sent.Count - from);
    }

    /// <summary>A message from Android; a null body leaves MsgBody out.</summary>
    public static string Message(int id, string body = "", bool back = true)
    {
        JObject message = new JObject { ["MsgId"] = id, ["MsgBack"] = back };
        if (body != null)
            message["MsgBody"] = body;
        return message.ToString(Newtonsoft.Json.Formatting.None);
    }

    /// <summary>
    /// A new role's clock (the managers' timers) runs from its intro on, which Android starts with
    /// 1300: plays it when that has not happened yet, and waits till it is over.
    /// </summary>
    public static void PlayIntro()
    {
        Run("wait 0");
        if (!SingletonMono<GameController>.Instance().IsScene)
            Run(Message(1300));
        for (int i = 0; i < 60 && CartoonManager.IsCartoon; i++)
            Run("wait 1");
    }

    /// <summary>The body of the message: a JSON object or array.</summary>
    public static JToken Body(JObject message)
    {
        return JToken.Parse((string)message["MsgBody"]);
    }

    public static List<JObject> WithId(this List<JObject> messages, int id)
    {
        return messages.FindAll(m => (int)m["MsgId"] == id);
    }
}
