// Runs the DebugHelper library on the engine stand-in: Display and Monitor on one object, the
// toggles on, some logs, a few frames; then prints what Display drew and the two files.
using System;
using System.IO;
using System.Net.Sockets;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Engine.SetFolders(AppContext.BaseDirectory, Path.Combine(Path.GetTempPath(), "debughelper-example"));
        GameObject go = new GameObject("Debug", typeof(Display), typeof(Monitor));
        Display display = go.GetComponent<Display>();
        display.position = new Vector2(0, 200);//the window's lower edge
        display.size = new Vector2(400, 200);//ten 20px rows
        Print.logToggle = Display.logToggle = Display.displayToggle = Display.synchroToggle = true;
        Engine.Frame();//Start: Monitor clears log.txt

        for (int i = 1; i <= 8; i++)
            Print.Log("line " + i);
        Print.LogWarning("a warning");
        Print.LogError("an error");
        Print.LogException(new SocketException((int)SocketError.ConnectionRefused));
        for (int i = 0; i < 3; i++)
            Engine.Frame();

        string history = Path.Combine(Application.persistentDataPath, "history.txt");
        Logger.Save(history);

        Console.WriteLine("== Display draws");
        foreach (var label in GUI.Drawn)
            Console.WriteLine("y=" + label.Key.y + " " + label.Value);
        Console.WriteLine("== " + history);
        Console.Write(File.ReadAllText(history));
        Console.WriteLine("== " + Monitor.writePath);
        Console.Write(File.ReadAllText(Monitor.writePath));
    }
}
