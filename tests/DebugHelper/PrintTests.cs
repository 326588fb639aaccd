/*
 * Tests Print's log switch and colour markup, and Logger's bounded buffer and file save.
 * DisplayTests checks Display's entry limit. Capture records every Unity log message raised while
 * an action runs, as "type:text", and always unsubscribes. DebugHelperTests reuses it. Logger and
 * Display are static, so each test restores their limit of 9999 and its switches when it ends.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class PrintTests
{
    internal static List<string> Capture(System.Action action)
    {
        List<string> lines = new List<string>();
        // LogType prints as its name, so a captured warning reads "Warning:" followed by the
        // message as Print formatted it, for example "Warning:[...] shown".
        Application.LogCallback cb = (condition, stack, type) => lines.Add(type + ":" + condition);
        Application.logMessageReceived += cb;
        try
        {
            action();
        }
        finally
        {
            Application.logMessageReceived -= cb;
        }
        return lines;
    }

    [Fact]
    public void LogIsGatedByLogToggleAndTimestamped()
    {
        Print.logToggle = false;
        // With the switch off, nothing reaches Unity's log, not even an error.
        Assert.Empty(Capture(() => Print.LogError("hidden")));

        Print.logToggle = true;
        List<string> lines = Capture(() => Print.LogWarning("shown"));
        Print.logToggle = false;

        Assert.Single(lines);
        // The bracketed part before the text is the timestamp Print adds, which the pattern
        // accepts in any form.
        Assert.Matches(@"^Warning:\[.+\] shown$", lines[0]);
    }

    [Fact]
    public void ToHtmlStringTruncatesChannelsAndKeepsAlpha()
    {
        // Each channel is scaled to 0..255 and truncated: 0.5 * 255 = 127.5 becomes 127, or 7f. So
        // (0.5, 1, 0, 0) gives 7f ff 00 00, with alpha written last even when it is zero.
        Assert.Equal("<color=#7fff0000>hi</color>", Print.ToHtmlString("hi", new Color(0.5f, 1f, 0f, 0f)));
    }

    [Fact]
    public void LoggerKeepsTheNewestEntriesAndSaveOverwrites()
    {
        string path = Path.Combine(Path.GetTempPath(), "logger-test.txt");
        File.WriteAllText(path, "old content that is longer than the new one\n");
        Logger.logCountLimit = 2;
        Logger.Push("a");
        Logger.Push("b");
        // With a limit of 2, pushing a, b and c drops a, the oldest entry.
        Logger.Push("c");
        Logger.Save(path);
        // The old file is longer, so an exact match shows that Save replaces the whole file rather
        // than writing over its start.
        Assert.Equal("b\nc\n", File.ReadAllText(path));

        // A negative limit becomes 0, which keeps everything.
        Logger.logCountLimit = -1;
        Logger.Push("d");
        Logger.Push("e");
        Logger.Save(path);
        // b and c are still in the static buffer from the first half, and with no limit d and e
        // are added after them.
        Assert.Equal("b\nc\nd\ne\n", File.ReadAllText(path));
        // The clamped value is what Logger keeps, so reading the limit back gives 0, not -1.
        Assert.Equal(0, Logger.logCountLimit);
        Logger.logCountLimit = 9999;
    }
}

public class DisplayTests
{
    [Fact]
    public void DisplayKeepsTheNewestEntriesUpToItsLimit()
    {
        // Five lines under a limit of 3 leave line3 to line5. With following on, all three are
        // drawn in the single frame.
        Display.logCountLimit = 3;
        for (int i = 1; i <= 5; i++)
            Display.Push("line" + i);
        Display.logToggle = Display.displayToggle = Display.synchroToggle = true;
        GameObject go = new GameObject("display", typeof(Display));
        Engine.Frame();
        Display.logToggle = Display.displayToggle = Display.synchroToggle = false;
        Display.logCountLimit = 9999;
        Object.DestroyImmediate(go);

        // GUI.Drawn still holds the labels of the last frame after the window has been destroyed.
        List<string> drawn = GUI.Drawn.ConvertAll(d => d.Value);
        Assert.Equal(new[] { "line3", "line4", "line5" }, drawn);
    }
}
