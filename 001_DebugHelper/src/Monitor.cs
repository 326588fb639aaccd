/*
 * Captures Unity error and exception messages, each with its stack trace, and appends them to
 * log.txt under persistentDataPath. Start deletes any previous file and subscribes LogCallback.
 * Update and OnApplicationQuit flush pending lines through Write, and OnDestroy unsubscribes. A
 * separate capped list filled by Print can be drawn in red by _OnGUI. writePath stays empty until
 * Start runs.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// 监控器
/// </summary>
public class Monitor : MonoBehaviour
{
    private static List<string> printInfos = new List<string>();
    public static int printCountLimit = 20;
    private static List<string> writeInfos = new List<string>();
    public static string writePath = "";//输出路径

    private void Start()
    {
        writePath = Application.persistentDataPath + "/log.txt";
        if (File.Exists(writePath))//输出日志真机上信息
        {
            File.Delete(writePath);
        }
        Application.logMessageReceived += LogCallback;
    }

    private void Update()
    {
        Write();
    }

    private void OnDestroy()
    {
        Application.logMessageReceived -= LogCallback;
    }

    private void OnApplicationQuit()
    {
        Write();
    }

    private void _OnGUI()
    {
        GUI.color = Color.red;
        for (int i = 0; i < printInfos.Count; i++)
        {
            GUILayout.Label(printInfos[i]);
        }
    }

    //Update log
    private void LogCallback(string condition, string stackTrace, LogType type)
    {
        // Only errors and exceptions are kept; the message and the stack trace are stored as two
        // separate lines.
        if (type == LogType.Error || type == LogType.Exception)
        {
            writeInfos.Add(condition);
            writeInfos.Add(stackTrace);
        }
    }

    /// <summary>
    /// 打印
    /// </summary>
    public static void Print(string content)
    {
        if (Application.isPlaying)
        {
            // The cap is checked before adding, so the list can hold printCountLimit + 1 entries,
            // e.g. 21 with the default of 20.
            if (printInfos.Count > printCountLimit)
                printInfos.RemoveAt(0);
            printInfos.Add(content);
        }
    }

    public static void Write()
    {
        if (writeInfos.Count > 0)
        {
            // Iterates over a copy so lines can be removed from the list inside the loop; the file
            // is opened in append mode once per line.
            foreach (var line in writeInfos.ToArray())
            {
                using (StreamWriter writer = new StreamWriter(writePath, true, Encoding.UTF8))
                {
                    writer.WriteLine(line);
                }
                // Remove deletes the first equal string, which is the one just written.
                writeInfos.Remove(line);
            }
        }
    }
}
