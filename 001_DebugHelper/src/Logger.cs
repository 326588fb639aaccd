/*
 * Collects error text in a static, size-capped queue and writes the whole queue to a file on
 * demand. Push appends and trims, and Save overwrites the target file in UTF-8 with every queued
 * entry in order. Failures are reported through Debug.LogException instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// 日志类
/// </summary>
public class Logger
{
    public static bool logToggle = false;//日志开关
    public static int logCountLimit = 9999;//日志条数限制
    private static Queue<string> logInfos = new Queue<string>();//日志队列

    /// <summary>
    /// 添加信息
    /// </summary>
    /// <param name="text"></param>
    public static void Push(string text)
    {
        // The newline is appended here so that Save can write entries back to back.
        logInfos.Enqueue(text + "\n");
        CheckInfo();
    }

    private static void CheckInfo()
    {
        if (logCountLimit < 0)
            logCountLimit = 0;
        // A limit of zero, including a negative limit reset to zero, disables trimming.
        if (logCountLimit > 0)
        {
            while (logInfos.Count > logCountLimit)
            {
                logInfos.Dequeue();
            }
        }
    }

    /// <summary>
    /// 保存到文件
    /// </summary>
    /// <param name="path"></param>
    public static void Save(string path)
    {
        try
        {
            if (!File.Exists(path))
            {
                File.Create(path).Dispose();
            }
            // Append is false, so earlier contents are replaced; the queue is not cleared, so
            // repeated saves rewrite every retained entry.
            using (StreamWriter sw = new StreamWriter(path, false, Encoding.UTF8))
            {
                foreach (var val in logInfos)
                {
                    sw.Write(val);
                }
                sw.Flush();
                sw.Close();
            }
        }
        catch (Exception ex)
        {
            Debug.LogException(ex);
        }
    }
}
