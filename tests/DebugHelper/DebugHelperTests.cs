/*
 * Tests the debug helpers through a running engine: Display, the on-screen log window, Monitor,
 * which writes log.txt, and Print.LogException. Display, Print and Logger keep their switches and
 * limits in static fields, and every test shares those fields. So each test sets what it needs and
 * puts the values back in a finally block. DrawWindow does this for Display: it fills the log,
 * creates the window, runs the frames with a per-frame callback, and keeps the labels of the last
 * frame. It then resets everything before the next test. The Monitor test checks log.txt after
 * real Unity log calls, and the socket test reads lines captured through PrintTests.Capture.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

public class DebugHelperTests
{
    /// <summary>Display holds exactly lines 0..29 in a 200px window (ten rows) whose lower edge is
    /// y = 200; runs the frames and returns the labels drawn in the last one.</summary>
    private static List<KeyValuePair<Rect, string>> DrawWindow(bool follow, Action<int> beforeFrame, int frames)
    {
        // The caller's Print switch is saved here and put back in the finally block, so the window
        // runs with Print off whatever the test set before.
        bool print = Print.logToggle;
        Print.logToggle = false;
        Display.logCountLimit = 30;
        for (int i = 0; i < 30; i++)
            Display.Push(i.ToString());
        Display.logToggle = Display.displayToggle = true;
        Display.synchroToggle = follow;
        Engine.Frame();//mouse up, so the next hold is a fresh press
        GameObject go = new GameObject("display", typeof(Display));
        Display display = go.GetComponent<Display>();
        // This 200 by 200 window holds ten rows of 20px each, because 200 / 10 = 20. The follow
        // test relies on that: the tenth row is at y = 9 * 20 = 180.
        display.position = new Vector2(0, 200);
        display.size = new Vector2(200, 200);
        try
        {
            // beforeFrame runs before each frame, so in the drag tests the mouse position for
            // frame f is set before that frame reads it.
            for (int f = 0; f < frames; f++)
            {
                beforeFrame(f);
                Engine.Frame();
            }
            // GUI.Drawn is copied before the finally block destroys the window and resets the
            // toggles.
            return new List<KeyValuePair<Rect, string>>(GUI.Drawn);
        }
        finally
        {
            UnityEngine.Object.DestroyImmediate(go);
            // Turning all three switches off and restoring the limit of 9999 leaves Display as the
            // other tests expect to find it.
            Display.logToggle = Display.displayToggle = Display.synchroToggle = false;
            Display.logCountLimit = 9999;
            Print.logToggle = print;
        }
    }

    private static string[] Lines(int first, int count)
    {
        string[] lines = new string[count];
        for (int i = 0; i < count; i++)
            lines[i] = (first + i).ToString();
        return lines;
    }

    [Fact]
    public void DisplayFollowingDrawsTheNewestLinesUpFromTheLowerEdge()
    {
        // With following on, one frame is enough: the newest ten of the 30 lines, 20 to 29, fill
        // the rows from y 0 down to y 180.
        List<KeyValuePair<Rect, string>> drawn = DrawWindow(true, f => { }, 1);

        Assert.Equal(Lines(20, 10), drawn.ConvertAll(d => d.Value));
        Assert.Equal(0f, drawn[0].Key.y);
        Assert.Equal(180f, drawn[9].Key.y);
    }

    [Fact]
    public void DisplayDraggedWithTheMouseScrollsByPixelsAndStopsAtBothEnds()
    {
        // Press at y 0, then move up 110px: the view starts 5 rows and 10px down the list.
        float[] moved = { 0, 110 };
        List<KeyValuePair<Rect, string>> drawn = DrawWindow(false, f => Engine.HoldMouse(new Vector3(0, moved[f], 0)), 2);
        Assert.Equal(Lines(5, 10), drawn.ConvertAll(d => d.Value));
        // The partly scrolled-off first row is drawn 10px above the top of the window, which is
        // why its y is negative.
        Assert.Equal(-10f, drawn[0].Key.y);

        // Past the newest line the view stops at the last ten; past the first, at the first ten.
        float[] far = { 0, 5000 };
        Assert.Equal(Lines(20, 10), DrawWindow(false, f => Engine.HoldMouse(new Vector3(0, far[f], 0)), 2).ConvertAll(d => d.Value));
        // The lambdas capture the array itself, so changing far[1] turns the next run into a drag
        // of 5000px the other way.
        far[1] = -5000;
        Assert.Equal(Lines(0, 10), DrawWindow(false, f => Engine.HoldMouse(new Vector3(0, far[f], 0)), 2).ConvertAll(d => d.Value));
    }

    [Fact]
    public void MonitorClearsLogTxtAtStartAndKeepsOnlyErrorsAndExceptionsWithStackTraces()
    {
        // The file gets a stale line first, so the first assertion shows that the Monitor empties
        // log.txt rather than appending to it.
        string path = Path.Combine(Application.persistentDataPath, "log.txt");
        File.WriteAllText(path, "from the last run\n");
        GameObject go = new GameObject("monitor", typeof(Monitor));
        try
        {
            // This first frame lets the new Monitor start before any message is logged.
            Engine.Frame();
            Debug.Log("monitor info");
            Debug.LogWarning("monitor warning");
            Debug.LogError("monitor error");
            try
            {
                throw new InvalidOperationException("monitor boom");
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            Engine.Frame();
        }
        finally
        {
            UnityEngine.Object.DestroyImmediate(go);
        }

        string text = File.ReadAllText(path);
        Assert.DoesNotContain("from the last run", text);
        Assert.DoesNotContain("monitor info", text);
        Assert.DoesNotContain("monitor warning", text);
        // An error must be followed by its stack-trace lines ("at ..."), and one of them must
        // reach this test method. Info and warning lines must not appear at all.
        Assert.Matches(@"monitor error\r?\n(\s+at .*\r?\n)*\s+at DebugHelperTests\.Monitor", text);
        // An exception is written as its type name and message, and its trace also leads back to
        // this test method.
        Assert.Matches(@"InvalidOperationException: monitor boom\r?\n\s+at DebugHelperTests\.Monitor", text);
    }

    [Fact]
    public void LogExceptionWritesASocketErrorsCodesOnALineOfItsOwn()
    {
        Print.logToggle = true;
        List<string> socket = PrintTests.Capture(() => Print.LogException(new SocketException((int)SocketError.ConnectionRefused)));
        List<string> other = PrintTests.Capture(() => Print.LogException(new InvalidOperationException("other")));
        Print.logToggle = false;

        // A SocketException gives two lines: first its numeric code in parentheses with the
        // SocketError name (here ConnectionRefused), then the exception itself. Any other
        // exception gives a single line.
        Assert.Equal(2, socket.Count);
        Assert.Matches(@"^Error:\[.+\] \(\d+\)ConnectionRefused$", socket[0]);
        Assert.Matches(@"^Error:\[.+\] System\.Net\.Sockets\.SocketException", socket[1]);
        Assert.Single(other);
    }
}
