/*
 * Wraps Unity's Debug logging behind a single static logToggle, so nothing is logged while it is
 * off. MergeDateTime prefixes each message with the current local time and also pushes the stamped
 * text into Display. Error text is additionally queued in Logger. Colored messages wrap the text
 * in a rich-text color tag before stamping.
 */
using System;
using System.Net.Sockets;
using UnityEngine;

/// <summary>
/// 打印
/// </summary>
public class Print
{
    public static bool logToggle;//日志开关

    /// <summary>
    /// 拼接时间信息
    /// </summary>
    /// <param name="text"></param>
    public static string MergeDateTime(string text)
    {
        // DateTime.Now.ToString() uses the current culture's format, so the stamp layout varies by
        // locale.
        var str = "[" + DateTime.Now.ToString() + "] " + text;
        Display.Push(str);
        return str;
    }

    /// <summary>
    /// 拼接颜色信息
    /// </summary>
    /// <param name="text"></param>
    /// <param name="color"></param>
    public static string ToHtmlString(string text, Color color)
    {
        // Each channel is scaled to 0–255 and written as two hex digits, so Color(1, 0.5f, 0, 1)
        // gives "#ff7f00ff".
        string colorStr = string.Format("#{0}{1}{2}{3}",
            Convert.ToString((int)(color.r * 255), 16).PadLeft(2, '0'),
            Convert.ToString((int)(color.g * 255), 16).PadLeft(2, '0'),
            Convert.ToString((int)(color.b * 255), 16).PadLeft(2, '0'),
            Convert.ToString((int)(color.a * 255), 16).PadLeft(2, '0')
        );
        return string.Format("<color={0}>{1}</color>", colorStr, text);
    }

    /// <summary>
    /// 打印
    /// </summary>
    /// <param name="text"></param>
    public static void Log(string text)
    {
        if (logToggle)
        {
            Debug.Log(MergeDateTime(text));
        }
    }

    /// <summary>
    /// 打印
    /// </summary>
    /// <param name="text"></param>
    public static void Log(string text, Color color)
    {
        if (logToggle)
        {
            Debug.Log(MergeDateTime(ToHtmlString(text, color)));
        }
    }

    /// <summary>
    /// 打印错误
    /// </summary>
    /// <param name="text"></param>
    public static void LogError(string text)
    {
        if (logToggle)
        {
            var str = MergeDateTime(text);
            // Logger receives the text without the timestamp, while Display and Debug get the
            // stamped string.
            Logger.Push(text);
            Debug.LogError(str);
        }
    }

    /// <summary>
    /// 打印警告
    /// </summary>
    /// <param name="text"></param>
    public static void LogWarning(string text)
    {
        if (logToggle)
        {
            Debug.LogWarning(MergeDateTime(text));
        }
    }

    /// <summary>
    /// 打印异常
    /// </summary>
    /// <param name="e"></param>
    public static void LogException(Exception e)
    {
        if (logToggle)
        {
            // For socket exceptions an extra error line with the numeric and enum codes is logged
            // before the full exception text, so two entries result.
            if (e is SocketException se)
            {
                LogError("(" + se.ErrorCode + ")" + se.SocketErrorCode.ToString());
            }
            LogError(e.ToString());
        }
    }
}
