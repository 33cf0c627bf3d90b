/*
 * Forwards EasyTouch's static gesture events to this module's own events once Init has run. Each
 * lambda reads the event field when the gesture arrives, so handlers added after Init still
 * receive gestures.
 */
using System;
using Rycommon.Frame;

namespace Velmelor.Input
{
    /// <summary>
    /// 输入模块：监听EasyTouch的手势事件并转发给订阅者
    /// </summary>
    public abstract class RyAbsInputModule : RyAbsModule
    {
        public event Action<Gesture> On_TouchDown;
        public event Action<Gesture> On_TouchUp;
        public event Action<Gesture> On_SimpleTap;
        public event Action<Gesture> On_DragStart;
        public event Action<Gesture> On_Drag;
        public event Action<Gesture> On_SwipeStart;
        public event Action<Gesture> On_Swipe;
        public event Action<Gesture> On_SwipeEnd;

        protected override void ResetServiceId()
        {
            RyModuleId = RyModuleId.Input;
        }

        public override void Init()
        {
            base.Init();
            // Each Init call adds another set of lambdas to EasyTouch's static events, so running
            // Init twice forwards every gesture twice.
            EasyTouch.On_TouchDown += gesture => Issue(On_TouchDown, gesture);
            EasyTouch.On_TouchUp += gesture => Issue(On_TouchUp, gesture);
            EasyTouch.On_SimpleTap += gesture => Issue(On_SimpleTap, gesture);
            EasyTouch.On_DragStart += gesture => Issue(On_DragStart, gesture);
            EasyTouch.On_Drag += gesture => Issue(On_Drag, gesture);
            EasyTouch.On_SwipeStart += gesture => Issue(On_SwipeStart, gesture);
            EasyTouch.On_Swipe += gesture => Issue(On_Swipe, gesture);
            EasyTouch.On_SwipeEnd += gesture => Issue(On_SwipeEnd, gesture);
        }

        private static void Issue(Action<Gesture> handler, Gesture gesture)
        {
            // An event with no subscriber is null, so gestures are dropped until something
            // subscribes.
            if (handler != null)
            {
                handler(gesture);
            }
        }
    }
}
