// The start: plays the host's part (the Unity player and the Android side) and no more.
// dotnet run --project Host -- [--answer method=value]...
using System;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] != "--answer")
                continue;
            string[] kv = args[++i].Split(new[] { '=' }, 2);
            AndroidJavaObject.Answers[kv[0]] = kv.Length > 1 ? kv[1] : string.Empty;
        }
        Session session = new Session(Console.Out);
        session.Boot();
        string line;
        while ((line = Console.ReadLine()) != null)
            session.Execute(line);
        session.Quit();
        return 0;
    }
}
