// Stand-in for the FingerGestures plug-in (not served by any registry): the gesture types that the
// project's InputController receives, the global touch filter and the pixel-to-centimetre
// conversion. Recognising gestures from raw touches is the host's part here: it builds a gesture
// and hands it on as the plug-in's recognisers do (SendMessage "OnTap" / "OnPinch" / "OnDrag").
using UnityEngine;

public delegate bool GlobalTouchFilterDelegate(int fingerIndex, Vector2 position);

public static class FingerGestures
{
    /// <summary>When set, a touch it refuses reaches no gesture.</summary>
    public static GlobalTouchFilterDelegate GlobalTouchFilter;
}

public enum ContinuousGesturePhase
{
    None,
    Started,
    Updated,
    Ended,
}

public class TapGesture
{
    public GameObject Selection { get; set; }

    public float LastTapTime { get; set; }
}

public class PinchGesture
{
    public ContinuousGesturePhase Phase { get; set; }

    /// <summary>Change of the gap between the two fingers since the last update, in pixels.</summary>
    public float Delta { get; set; }

    /// <summary>Gap between the two fingers, in pixels.</summary>
    public float Gap { get; set; }
}

public class DragGesture
{
    public ContinuousGesturePhase Phase { get; set; }

    /// <summary>Movement since the last update, in pixels.</summary>
    public Vector2 DeltaMove { get; set; }
}

/// <summary>Casts rays from these cameras to find what a gesture touches.</summary>
public class ScreenRaycaster : MonoBehaviour
{
    public Camera[] Cameras;
}

public static class GestureUnits
{
    /// <summary>Dots per inch of the stand-in's screen.</summary>
    public const float ScreenDpi = 480f;

    /// <summary>Pixels to centimetres on the screen.</summary>
    public static float Centimeters(this float pixels)
    {
        return pixels / (ScreenDpi / 2.54f);
    }
}
