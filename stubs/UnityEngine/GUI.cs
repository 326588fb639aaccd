// Stand-in for the Unity engine's immediate-mode GUI: GUI, GUILayout and Event. Nothing is drawn:
// the labels drawn in OnGUI are recorded for the frame, so a host can print them. Not Unity: just
// enough to run the project.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum EventType
    {
        Layout = 8,
        Repaint = 7,
    }

    public sealed class Event
    {
        public EventType type = EventType.Repaint;

        public static Event current { get; internal set; }
    }

    public static class GUI
    {
        /// <summary>The labels drawn in this frame's OnGUI calls, with their rectangles.</summary>
        public static readonly List<KeyValuePair<Rect, string>> Drawn = new List<KeyValuePair<Rect, string>>();

        public static Color color = Color.white;

        internal static void BeginFrame()
        {
            Drawn.Clear();
            Event.current = new Event();
        }

        public static void Label(Rect position, string text)
        {
            Drawn.Add(new KeyValuePair<Rect, string>(position, text));
        }

        public static bool Button(Rect position, string text)
        {
            Drawn.Add(new KeyValuePair<Rect, string>(position, text));
            return false;
        }
    }

    public static class GUILayout
    {
        public static void Label(string text)
        {
            GUI.Drawn.Add(new KeyValuePair<Rect, string>(new Rect(), text));
        }
    }
}
