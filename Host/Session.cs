/*
 * Drives the game from text commands, in place of the phone. Boot creates the Launcher object and
 * runs a frame, and after that Execute takes one line at a time. A line that starts with "{" goes
 * whole to CallQuery on AndroidCallUnity. Any other line is a command word and an argument that
 * waits, clicks UI, sends tap, pinch or drag gestures to InputController, holds a key, pauses,
 * resumes or prints the screen. Objects are looked up by full path, path ending or name among all
 * objects, active or not, and Show prints every enabled Text and Image with its path.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// One run of the game as the phone runs it: Unity makes the first scene's object with Launcher
/// and runs frames; the Android side sends messages to AndroidCallUnity and the user touches the
/// screen. Each command runs at least one frame.
/// </summary>
public class Session
{
    /// <summary>
    /// Receives the Show listing and the error lines; the session writes to it but never closes it.
    /// </summary>
    private readonly TextWriter output;

    public Session(TextWriter output)
    {
        this.output = output;
    }

    public void Boot()
    {
        new GameObject("Launcher", typeof(Launcher));
        Engine.Frame();
    }

    public void Quit()
    {
        Engine.Quit();
    }

    public void Execute(string line)
    {
        line = line.Trim();
        // A blank line does nothing and runs no frame.
        if (line.Length == 0)
            return;
        if (line.StartsWith("{"))
        {
            // The whole line, braces included, is the CallQuery argument; it is never split into a
            // command.
            GameObject.Find("AndroidCallUnity").SendMessage("CallQuery", line);
            Engine.Frame();
            return;
        }
        int space = line.IndexOf(' ');
        string command = space < 0 ? line : line.Substring(0, space);
        // Only the first space splits: "drag 10 -5" gives command "drag" and argument "10 -5", and
        // a bare word gets an empty argument.
        string arg = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
        switch (command)
        {
            case "wait":
                // The argument must be a number, as in "wait 1.5"; an empty or non-numeric one
                // throws FormatException.
                Engine.Run(Number(arg));
                break;
            case "click":
                Click(arg);
                break;
            case "tap":
                // The target is found by path or name first, then as a child of the avatar; if
                // neither exists, the gesture still goes out with no selection.
                Gesture("OnTap", new TapGesture { Selection = FindAny(arg) ?? AvatarPart(arg), LastTapTime = Time.time });
                break;
            case "pinch":
                Continuous("OnPinch", p => new PinchGesture { Phase = p, Delta = Number(arg), Gap = 300f });
                break;
            case "drag":
                string[] d = arg.Split(' ');
                Vector2 move = new Vector2(Number(d[0]), Number(d[1]));
                // Two fingers: the camera turns only while two touches are down.
                Continuous("OnDrag", p =>
                {
                    // Two touches 300 pixels apart around the screen centre are held again before
                    // each phase.
                    Engine.HoldTouches(new Vector2(Screen.width / 2f - 150f, Screen.height / 2f), new Vector2(Screen.width / 2f + 150f, Screen.height / 2f));
                    return new DragGesture { Phase = p, DeltaMove = move };
                });
                break;
            case "key":
                // The name must match a KeyCode member exactly, as in "key Escape", or Enum.Parse
                // throws.
                Engine.HoldKey((KeyCode)Enum.Parse(typeof(KeyCode), arg));
                Engine.Frame();
                break;
            case "pause":
                Engine.Pause(true);
                break;
            case "resume":
                Engine.Pause(false);
                Engine.Frame();
                break;
            case "show":
                output.Write(Show());
                break;
            default:
                output.WriteLine("unknown command: " + line);
                break;
        }
    }

    private static float Number(string text)
    {
        // Invariant culture makes "0.5" parse the same whatever the host's locale.
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    /// <summary>An object of that path or name, active or not.</summary>
    private static GameObject FindAny(string path)
    {
        foreach (GameObject go in Engine.AllGameObjects())
        {
            string p = PathOf(go);
            // The first object in AllGameObjects order that matches wins; the leading slash keeps
            // "Panel/OK" from matching "Canvas/MyPanel/OK".
            if (p == path || p.EndsWith("/" + path) || go.name == path)
                return go;
        }
        return null;
    }

    /// <summary>A collider of the pet's avatar: the placeholder avatar adds the part it lacks.</summary>
    private static GameObject AvatarPart(string name)
    {
        Player player = PlayerDict.player;
        if (player == null || player.avatar == null)
            return null;
        Transform part = player.avatar.transform.Find(name);
        return part != null ? part.gameObject : null;
    }

    private void Click(string path)
    {
        GameObject go = FindAny(path);
        // FindAny also returns inactive objects, so this check is what refuses to click them.
        if (go == null || !go.activeInHierarchy)
        {
            output.WriteLine("nothing to click at " + path);
            return;
        }
        foreach (Button button in go.GetComponents<Button>())
            button.onClick.Invoke();
        foreach (IPointerClickHandler handler in go.GetComponents<IPointerClickHandler>())
            handler.OnPointerClick(new PointerEventData(EventSystem.current));
        Engine.Frame();
    }

    /// <summary>Hands a gesture to InputController as the plug-in's recognisers do.</summary>
    private void Gesture(string message, object gesture)
    {
        InputController input = UnityEngine.Object.FindObjectOfType<InputController>();
        GlobalTouchFilterDelegate filter = FingerGestures.GlobalTouchFilter;
        // The message goes out only if an InputController exists and the global touch filter, when
        // set, accepts finger 0 at the screen centre; the frame runs either way.
        if (input != null && (filter == null || filter(0, new Vector2(Screen.width / 2f, Screen.height / 2f))))
            input.gameObject.SendMessage(message, gesture);
        Engine.Frame();
    }

    private void Continuous(string message, Func<ContinuousGesturePhase, object> make)
    {
        // The phases go in order, each in its own frame, so a pinch or drag takes three frames.
        Gesture(message, make(ContinuousGesturePhase.Started));
        Gesture(message, make(ContinuousGesturePhase.Updated));
        Gesture(message, make(ContinuousGesturePhase.Ended));
    }

    private static string PathOf(GameObject go)
    {
        string path = go.name;
        for (Transform t = go.transform.parent; t != null; t = t.parent)
            path = t.name + "/" + path;
        return path;
    }

    /// <summary>The screen: every active Text and Image, with its path.</summary>
    public static string Show()
    {
        StringBuilder sb = new StringBuilder();
        foreach (GameObject go in Engine.AllGameObjects())
        {
            if (!go.activeInHierarchy)
                continue;
            // GetComponents, not GetComponent: a placeholder would add what GetComponent asks for.
            foreach (Text text in go.GetComponents<Text>())
            {
                if (text.enabled)
                    sb.AppendLine(PathOf(go) + " \"" + text.text + "\"");
            }
            foreach (Image image in go.GetComponents<Image>())
            {
                if (image.enabled)
                    sb.AppendLine(PathOf(go) + " [" + (image.sprite != null ? image.sprite.name : string.Empty) + "]");
            }
        }
        return sb.ToString();
    }
}
