// Stand-in for the EasyTouch plug-in (EasyTouch, BaseFinger, Gesture) plus EasyTouchHost, the entry the player uses to
// play a one-finger tap or swipe: the static gesture events are raised in EasyTouch's order, and picking is a raycast
// from Camera.main at the finger's position.
using System;
using UnityEngine;

public class EasyTouch : MonoBehaviour
{
    public enum SwipeDirection
    {
        None,
        Left,
        Right,
        Up,
        Down,
        Other,
    }

    internal enum EvtType
    {
        On_TouchStart,
        On_TouchDown,
        On_TouchUp,
        On_SimpleTap,
        On_SwipeStart,
        On_Swipe,
        On_SwipeEnd,
        On_DragStart,
        On_Drag,
        On_DragEnd,
    }

    public delegate void TouchStartHandler(Gesture gesture);
    public delegate void TouchDownHandler(Gesture gesture);
    public delegate void TouchUpHandler(Gesture gesture);
    public delegate void SimpleTapHandler(Gesture gesture);
    public delegate void LongTapHandler(Gesture gesture);
    public delegate void SwipeStartHandler(Gesture gesture);
    public delegate void SwipeHandler(Gesture gesture);
    public delegate void SwipeEndHandler(Gesture gesture);
    public delegate void DragStartHandler(Gesture gesture);
    public delegate void DragHandler(Gesture gesture);
    public delegate void DragEndHandler(Gesture gesture);

    public static event TouchStartHandler On_TouchStart;
    public static event TouchDownHandler On_TouchDown;
    public static event TouchUpHandler On_TouchUp;
    public static event SimpleTapHandler On_SimpleTap;
    /// <summary>长按（替身的玩家不做长按，从不触发）</summary>
    public static event LongTapHandler On_LongTap;
    public static event SwipeStartHandler On_SwipeStart;
    public static event SwipeHandler On_Swipe;
    public static event SwipeEndHandler On_SwipeEnd;
    public static event DragStartHandler On_DragStart;
    public static event DragHandler On_Drag;
    public static event DragEndHandler On_DragEnd;

    /// <summary>按下中的 0 号手指（抬起后为 null）</summary>
    internal static BaseFinger finger;

    /// <summary>
    /// 手指当前位置下的物体；手指不在屏幕上时为 null
    /// </summary>
    public static GameObject GetCurrentPickedObject(int fingerIndex, bool isTwoFinger = false)
    {
        // isTwoFinger is ignored in this stub, while in EasyTouch it asks for the pick at the
        // two-finger position.
        BaseFinger f = finger;
        if (f == null || fingerIndex != f.fingerIndex)
        {
            return null;
        }
        if (f.position == f.startPosition)
        {
            return f.pickedObject;
        }
        // This raycasts from Camera.main against all layers and hits 3D colliders only, whereas
        // EasyTouch uses its own camera list and pickable layers and can also pick 2D colliders.
        Camera cam = Camera.main;
        if (cam == null)
        {
            return null;
        }
        RaycastHit hit;
        return Physics.Raycast(cam.ScreenPointToRay(f.position), out hit) ? hit.collider.gameObject : null;
    }

    internal static SwipeDirection GetSwipe(Vector2 start, Vector2 end)
    {
        const float swipeTolerance = 0.85f;
        Vector2 linear = (end - start).normalized;
        if (linear == Vector2.zero) return SwipeDirection.None;
        if (Vector2.Dot(linear, Vector2.up) >= swipeTolerance) return SwipeDirection.Up;
        if (Vector2.Dot(linear, -Vector2.up) >= swipeTolerance) return SwipeDirection.Down;
        if (Vector2.Dot(linear, Vector2.right) >= swipeTolerance) return SwipeDirection.Right;
        if (Vector2.Dot(linear, -Vector2.right) >= swipeTolerance) return SwipeDirection.Left;
        return SwipeDirection.Other;
    }

    internal static void Raise(EvtType evt)
    {
        Gesture g = finger.GetGesture();
        switch (evt)
        {
            case EvtType.On_TouchStart: if (On_TouchStart != null) On_TouchStart(g); break;
            case EvtType.On_TouchDown: if (On_TouchDown != null) On_TouchDown(g); break;
            case EvtType.On_TouchUp: if (On_TouchUp != null) On_TouchUp(g); break;
            case EvtType.On_SimpleTap: if (On_SimpleTap != null) On_SimpleTap(g); break;
            case EvtType.On_SwipeStart: if (On_SwipeStart != null) On_SwipeStart(g); break;
            case EvtType.On_Swipe: if (On_Swipe != null) On_Swipe(g); break;
            case EvtType.On_SwipeEnd: if (On_SwipeEnd != null) On_SwipeEnd(g); break;
            case EvtType.On_DragStart: if (On_DragStart != null) On_DragStart(g); break;
            case EvtType.On_Drag: if (On_Drag != null) On_Drag(g); break;
            case EvtType.On_DragEnd: if (On_DragEnd != null) On_DragEnd(g); break;
        }
    }
}

public class BaseFinger
{
    public int fingerIndex;
    public int touchCount;
    public Vector2 startPosition;
    public Vector2 position;
    public Vector2 deltaPosition;
    public GameObject pickedObject;

    public Gesture GetGesture()
    {
        // Only these fields are filled; EasyTouch's Gesture also carries timing, swipe length and
        // vector, and two-finger data.
        return new Gesture
        {
            fingerIndex = fingerIndex,
            touchCount = touchCount,
            startPosition = startPosition,
            position = position,
            deltaPosition = deltaPosition,
            pickedObject = pickedObject,
            swipe = EasyTouch.GetSwipe(startPosition, position),
        };
    }
}

public class Gesture : BaseFinger
{
    public EasyTouch.SwipeDirection swipe;

    /// <summary>手指当前位置下的物体（拖动中会变）</summary>
    public GameObject GetCurrentPickedObject(bool isTwoFinger = false)
    {
        return EasyTouch.GetCurrentPickedObject(fingerIndex, isTwoFinger);
    }
}

public static class EasyTouchHost
{
    /// <summary>一次滑动分成的帧数</summary>
    private const int SwipeSteps = 10;

    /// <summary>
    /// 单指轻点：picked 是 screenPos 处拾取到的物体（可为 null）。
    /// 事件顺序：On_TouchStart、On_TouchDown、On_SimpleTap、On_TouchUp；处理函数抛出异常时记日志并结束这次手势（同 Unity 一帧中断）。
    /// </summary>
    public static void Tap(GameObject picked, Vector2 screenPos)
    {
        EasyTouch.finger = new BaseFinger { touchCount = 1, startPosition = screenPos, position = screenPos, pickedObject = picked };
        try
        {
            EasyTouch.Raise(EasyTouch.EvtType.On_TouchStart);
            EasyTouch.Raise(EasyTouch.EvtType.On_TouchDown);
            EasyTouch.Raise(EasyTouch.EvtType.On_SimpleTap);
            EasyTouch.Raise(EasyTouch.EvtType.On_TouchUp);
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
        finally
        {
            EasyTouch.finger = null;
        }
    }

    /// <summary>
    /// 单指从 start 滑过 delta（屏幕像素）：起点拾取到物体时是拖动（Drag 事件），否则是滑动（Swipe 事件）。
    /// 事件顺序：On_TouchStart、On_TouchDown、On_SwipeStart/On_DragStart，之后每一步 On_TouchDown 和 On_Swipe/On_Drag
    /// （共 10 步，每步一帧，deltaPosition 合计为 delta），最后 On_SwipeEnd/On_DragEnd、On_TouchUp。
    /// </summary>
    public static void Swipe(GameObject picked, Vector2 start, Vector2 delta)
    {
        bool drag = picked != null;
        var f = new BaseFinger { touchCount = 1, startPosition = start, position = start, pickedObject = picked };
        EasyTouch.finger = f;
        try
        {
            EasyTouch.Raise(EasyTouch.EvtType.On_TouchStart);
            EasyTouch.Raise(EasyTouch.EvtType.On_TouchDown);
            EasyTouch.Raise(drag ? EasyTouch.EvtType.On_DragStart : EasyTouch.EvtType.On_SwipeStart);
            Vector2 step = delta / SwipeSteps;
            for (int i = 1; i <= SwipeSteps; ++i)
            {
                f.position = start + delta * ((float)i / SwipeSteps);
                f.deltaPosition = step;
                EasyTouch.Raise(EasyTouch.EvtType.On_TouchDown);
                EasyTouch.Raise(drag ? EasyTouch.EvtType.On_Drag : EasyTouch.EvtType.On_Swipe);
                // EasyTouch raises one drag step a frame
                FrameHost.Step();
            }
            EasyTouch.Raise(drag ? EasyTouch.EvtType.On_DragEnd : EasyTouch.EvtType.On_SwipeEnd);
            f.deltaPosition = Vector2.zero;
            EasyTouch.Raise(EasyTouch.EvtType.On_TouchUp);
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
        finally
        {
            EasyTouch.finger = null;
        }
    }
}
