/*
 * Turns input-module gestures into logic events about rotating parts. One of three modes is chosen
 * with SendGameObject, SendVector2 or SendGestrue; the modes differ in the drag payload sent and
 * in whether touch down and touch up are forwarded. OnEnable fetches the input module, so a mode
 * can be chosen only after the component is enabled. Each mode stores its matching unsubscriber in
 * remove, and Remove calls only the one stored by the most recent mode.
 */
using UnityEngine;

using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.Input;
using System.Collections.Generic;
using System;

public class CornerRotateCell : MonoBehaviour {
    /// <summary>
    /// 移除发送
    /// </summary>
    private Action remove;
    private RyAbsInputModule inputModule;

    /// <summary>
    /// When false, every handler stops sending. isOverUI also blocks sending, except in the
    /// GameObject drag handler and the touch-up handler.
    /// </summary>
    public bool allowSend = true;
   

    void On_DragStart(Gesture gesture)
    {
        if (gesture.touchCount > 1) return;

        //如果app状态为引导，则启动点击无效
        if (RyApp.Status == RyAppStatus.Guide)
            return;

        if (!allowSend || UICamera.isOverUI) return;
  
        if (gesture.pickedObject != null)
        {
            this.ExIssueEvent(EventCode.Logic_PickRotatePart, gesture.pickedObject);
        }
    }

    void On_Drag_V2(Gesture gesture)
    {
        if (gesture.touchCount > 1) return;

        //如果app状态为引导，则启动点击无效
        if (RyApp.Status == RyAppStatus.Guide)
            return;

        if (!allowSend || UICamera.isOverUI) return;

        // The drag start and the current screen position go out as a two-item list, in that order.
        this.ExIssueEvent(EventCode.Logic_DragRotatePart, new List<Vector2>()
        {
            gesture.startPosition,
            gesture.position
        });
    }

    void On_Drag_Gesture(Gesture gesture)
    {
        if (gesture.touchCount > 1) return;

        //如果app状态为引导，则启动点击无效
        if (RyApp.Status == RyAppStatus.Guide)
            return;

        if (!allowSend || UICamera.isOverUI) return;
        this.ExIssueEvent(EventCode.Logic_DragRotatePart, gesture);
    }

    void On_Drag_GameObject(Gesture gesture)
    {
    
        if (gesture.touchCount > 1) return;
       
        //如果app状态为引导，则启动点击无效
        if (RyApp.Status == RyAppStatus.Guide)
            return;
        if (!allowSend) return;

       
        // This mode sends whatever object is under the finger now, and sends nothing when the
        // finger is over no object.
        var goP = gesture.GetCurrentPickedObject();
        
        if (goP != null)
        {
           
            this.ExIssueEvent(EventCode.Logic_DragRotatePart, goP);
        }
    }

    /// <summary>
    /// Gates only touch down and touch up; drags are not affected. OnEnable sets it back to true.
    /// </summary>
    private bool isAbleToSendTouchEffect = true;
    public void StopSendTouchUAndDown()
    {
        isAbleToSendTouchEffect = false;
    }

    public void StartSendTouchUpAndDown()
    {
        isAbleToSendTouchEffect = true;
    }

    void On_TouchDown_Gesture(Gesture gesture) {
        if (!isAbleToSendTouchEffect) return;

        //检查手指个数，多指不处理
        if (gesture.touchCount > 1)
            return;

        //如果app状态为引导，则启动点击无效
        if (RyApp.Status == RyAppStatus.Guide)
            return;

        if (!allowSend || UICamera.isOverUI) return;
        this.ExIssueEvent(EventCode.Logic_TouchDownRotatePart, gesture);
    }

    /// <summary>
    /// Unlike touch down, this handler does not check UICamera.isOverUI.
    /// </summary>
    void On_TouchUp_ALL(Gesture gesture) {
        if (!isAbleToSendTouchEffect) return;

        if (gesture.touchCount > 1) return;

        //如果app状态为引导，则启动点击无效
        if (RyApp.Status == RyAppStatus.Guide)
            return;

        if (!allowSend) return;
        this.ExIssueEvent(EventCode.Logic_TouchUpRotatePart, gesture);
    }

    public void SendGameObject()
    {
        // Choosing a new mode replaces remove, so subscriptions from an earlier mode that were not
        // removed stay attached.
        remove = RemoveSendGameObject;
        inputModule.On_DragStart += On_DragStart;
        inputModule.On_Drag += On_Drag_GameObject;
        inputModule.On_TouchDown += On_TouchDown_Gesture;
        inputModule.On_TouchUp += On_TouchUp_ALL;
    }

    /// <summary>
    /// The Vector2 mode forwards no touch down or touch up events.
    /// </summary>
    public void SendVector2()
    {
        remove = RemoveSendVector2;
        inputModule.On_DragStart += On_DragStart;
        inputModule.On_Drag += On_Drag_V2;
    }

    public void SendGestrue()
    {
        remove = RemoveSendGestrue;
        inputModule.On_DragStart += On_DragStart;
        inputModule.On_Drag += On_Drag_Gesture;
        inputModule.On_TouchDown += On_TouchDown_Gesture;
        inputModule.On_TouchUp += On_TouchUp_ALL;
    }

    private void RemoveSendGestrue()
    {
        inputModule.On_DragStart -= On_DragStart;
        inputModule.On_Drag -= On_Drag_Gesture;
        inputModule.On_TouchDown -= On_TouchDown_Gesture;
        inputModule.On_TouchUp -= On_TouchUp_ALL;
    }

    private void RemoveSendVector2()
    {
        inputModule.On_DragStart -= On_DragStart;
        inputModule.On_Drag -= On_Drag_V2;
    }

    private void RemoveSendGameObject()
    {
        inputModule.On_DragStart -= On_DragStart;
        inputModule.On_Drag -= On_Drag_GameObject;
        inputModule.On_TouchDown -= On_TouchDown_Gesture;
        inputModule.On_TouchUp -= On_TouchUp_ALL;
    }

    public void Remove()
    {
        if (remove != null)
            remove();
    }

    void OnEnable()
    {
        inputModule = RyApp.GetRyModule<RyAbsInputModule>();
        isAbleToSendTouchEffect = true;
    }
}
