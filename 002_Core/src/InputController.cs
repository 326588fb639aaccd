/*
 * Relays FingerGestures tap, pinch and drag gestures to C# events. Start first installs a global
 * filter that drops touches over UI elements.
 */
using UnityEngine;

public class InputController : SingletonMono<InputController>
{
    public delegate void OnTapDelegate(TapGesture gesture);

    public delegate void OnPinchDelegate(PinchGesture gesture);

    public delegate void OnDragDelegate(DragGesture gesture);

    float mLastTapTime;

    public event OnTapDelegate OnTapEvent;

    public event OnPinchDelegate OnPinchEvent;
    public event OnDragDelegate OnDragEvent;

    void Start()
    {
        FingerGestures.GlobalTouchFilter = ShouldProcessTouch;
    }

    bool ShouldProcessTouch(int fingerIndex, Vector2 position)
    {
        return !EventHelper.IsPointerOverUIObject();
    }

    protected void OnTap(TapGesture gesture)
    {
        // Taps within 0.25 s of the last accepted tap are dropped. Accepted at 1.00, a tap at 1.20
        // is ignored and one at 1.30 passes. Only accepted taps move mLastTapTime.
        if (gesture.LastTapTime - mLastTapTime < 0.25f)
        {
            return;
        }
        else
        {
            mLastTapTime = gesture.LastTapTime;
        }

        if (OnTapEvent != null)
        {
            OnTapEvent(gesture);
        }
    }

    protected void OnPinch(PinchGesture gesture)
    {
        if (OnPinchEvent != null)
        {
            OnPinchEvent(gesture);
        }
    }

    protected void OnDrag(DragGesture gesture)
    {
        if (gesture.Phase == ContinuousGesturePhase.Started)
        {
            Debug.LogError("Started");
        }
        if (OnDragEvent != null)
        {
            OnDragEvent(gesture);
        }
    }
}
