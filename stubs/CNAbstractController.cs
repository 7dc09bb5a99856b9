// Stand-in for the CN touch controls' base class, written from CNTouchpad and CNThrowableTouchpad
// (not the library itself): it captures a finger and hands that finger's moves to the control.
using System;
using UnityEngine;

public abstract class CNAbstractController : MonoBehaviour
{
    int fingerId;

    public event Action<Vector2> ControllerMoved;
    public event Action FingerLifted;

    public Vector2 CurrentAxisValues { get; set; }
    public bool IsCurrentlyTweaking { get; set; }

    // The camera that the control sits under, else the main camera.
    public Camera ParentCamera
    {
        get
        {
            for (Transform t = transform.parent; t; t = t.parent)
                if (t.GetComponent<Camera>()) return t.GetComponent<Camera>();
            return Camera.main;
        }
    }

    // The captured finger's touch, or else a touch that begins now, which is then captured.
    protected bool IsTouchCaptured(out Touch touch)
    {
        if (IsCurrentlyTweaking && FindFinger(out touch)) return true;
        for (int i = 0; i < Input.touchCount; i++)
        {
            touch = Input.GetTouch(i);
            if (touch.phase != TouchPhase.Began) continue;
            fingerId = touch.fingerId;
            IsCurrentlyTweaking = true;
            return true;
        }
        touch = new Touch();
        return false;
    }

    // True when the captured finger moved (the control is tweaked) or lifted (the control resets).
    protected bool TweakIfNeeded()
    {
        Touch touch;
        if (!IsCurrentlyTweaking) return false;
        if (!FindFinger(out touch) || touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
        {
            ResetControlState();
            return true;
        }
        if (touch.phase != TouchPhase.Moved) return false;
        TweakControl(touch.position);
        return true;
    }

    bool FindFinger(out Touch touch)
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            touch = Input.GetTouch(i);
            if (touch.fingerId == fingerId) return true;
        }
        touch = new Touch();
        return false;
    }

    protected abstract void TweakControl(Vector2 touchPosition);

    protected virtual void ResetControlState()
    {
        IsCurrentlyTweaking = false;
        CurrentAxisValues = Vector2.zero;
        OnFingerLifted();
    }

    protected void OnControllerMoved(Vector2 axisValues) { if (ControllerMoved != null) ControllerMoved(axisValues); }

    protected void OnFingerLifted() { if (FingerLifted != null) FingerLifted(); }
}
