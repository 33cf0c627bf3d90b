/*
 * Extension helpers that send app requests, timers, dialogs, float tips and event listening
 * through the event module taken from RyAbsFrame, so callers never touch that module themselves.
 * Most helpers pack their arguments into a data object and issue an event code. Others cover small
 * GameObject and Transform tasks and turn 0–255 integer channels into Unity Colors.
 */
using Velmelor.Enum;
using Velmelor.Frame;
using Velmelor.Net;
using System;
using System.Collections.Generic;
using UnityEngine;
using Rycommon.Event;
using Velmelor.Timer;
using Velmelor.View;

namespace Velmelor.Extend
{
    public static class RyUnityExtend
    {
        static RyCreateTimerCallback funcCallBack;
        public static void SafeSelfDestroy(this GameObject go)
        {
            // Unity's overloaded equality also treats an already destroyed object as null, so this
            // check skips both cases.
            if (go != null)
            {
                UnityEngine.GameObject.Destroy(go);
            }
        }

        /// <summary>  
        /// 为该gameobject添加component时，如果原来有，则删除  
        /// </summary>  
        public static T AddComponentDeleteExist<T>(this GameObject targetGo) where T : Component
        {
            T com = targetGo.GetComponent<T>();
            // An existing component of the same type is destroyed before a new one is added, so
            // the caller gets a fresh instance.
            if (com != null)
            {
                UnityEngine.GameObject.Destroy(com);
            }

            com = targetGo.AddComponent<T>();
            return com;
        }

        /// <summary>
        /// 请求操作
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="protocol"></param>
        public static void RequestOpsat(this object obj, RyAbsProtocol protocol)
        {
            // Sends the protocol as event data with obj as sender and no reply callback.
            RyAbsFrame.GetRyModule<RyAbsEventModule>().HandleEvent(RyEventCode.App_Opsat, null, obj, protocol);
        }

        public static void SetInterVal(this object obj, float time, Action<RyTimer> tick)
        {
            // The key joins the current time text with the interval, so it changes from call to
            // call.
            var key = DateTime.Now+"Interval"+time;
            // TimerCreateCallback is the creation callback; it starts the timer it receives. The
            // tick action runs as the timer fires, with the timer type set to ONCE.
            var timerCreate = new RyCreateTimerInfo(key, TimerCreateCallback, tick, time, 0, RyTimerType.ONCE, null, null);

            // Timer creation goes through the event module like every other request here; the
            // sender is null.
            ExIssueEvent(null, RyEventCode.Timer_Create, timerCreate);
        }

        private static void TimerCreateCallback(RyTimer ryTimer)
        {
            ryTimer.Start();

        }

        /// <summary>
        /// 监听事件
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="ryEventCode"></param>
        /// <param name="ryEventDelegate"></param>
        public static void ExWatchEvent(this object obj, RyEventCode ryEventCode, RyEventDelegate ryEventDelegate)
        {
            // The listener is registered under obj.ToString(), so objects with equal string forms
            // share that key.
            RyAbsFrame.GetRyModule<RyAbsEventModule>().AddEvent(ryEventCode, ryEventDelegate, obj.ToString());
        }

        /// <summary>
        /// 发布数据
        /// </summary>
        /// <param name="ryEventCode"></param>
        /// <param name="data"></param>
        /// <param name="sender"></param>
        public static void ExIssueEvent(this object sender, RyEventCode ryEventCode, object data = null, RyEventCallback ryEventCallback = null)
        {
            RyAbsFrame.GetRyModule<RyAbsEventModule>().HandleEvent(ryEventCode, ryEventCallback, sender, data);
        }

        public static void ExRemoveEvent(this object obj, RyEventCode ryEventCode, RyEventDelegate ryEventDelegate)
        {
            RyAbsEventModule ryAbsEventModule = RyAbsFrame.GetRyModule<RyAbsEventModule>();
            // Removal passes null instead of the obj.ToString() key that ExWatchEvent uses.
            ryAbsEventModule.RemoveEvent(ryEventCode, ryEventDelegate, null);
        }

        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            // Runs eagerly, unlike LINQ; a null source throws at enumeration.
            foreach (var item in source)
            {
                action(item);
            }
        }

        public static void SetLocalPostion(this Transform transform,float x,float y,float z = 0)
        {
            transform.localPosition = new Vector3(x, y, z);
        }

        public static void CreateDialogView(this object obj, string message, string title = null, EventDelegate.Callback skip = null, EventDelegate.Callback ensure = null, bool hasConfirm = true, bool hasCancel = false, bool isBanClickRootClose = true)
        {
            // All dialog options are packed into one info object and issued as View_CreateDialog.
            RyViewDialogInfo ryViewDialogInfo = new RyViewDialogInfo(message, title, skip, ensure, hasConfirm, hasCancel, isBanClickRootClose);

            ExIssueEvent(obj,RyEventCode.View_CreateDialog, ryViewDialogInfo);
        }

        public static void CreateFloatTipView(this object obj,string message)
        {
            ExIssueEvent(obj, RyEventCode.View_CreateFloatTip, message);
        }

        public static Color ConvertListIntToColor(List<int> listInt)
        {
            // listInt needs at least four entries on a 0–255 scale; for example [255,128,0,255]
            // gives (1, 0.502, 0, 1).
            var r = listInt[0] / 255.0f;
            var g = listInt[1] / 255.0f;
            var b = listInt[2] / 255.0f;

            var a = listInt[3] / 255.0f;

            Color color = new Color(r, g, b, a);

            return color;
        }
        public static Color ConvertListIntToColorNoAlpha(List<int> listInt)
        {
            // Only the first three entries are read, and alpha is fixed at 1.
            var r = listInt[0] / 255.0f;
            var g = listInt[1] / 255.0f;
            var b = listInt[2] / 255.0f;


            Color color = new Color(r, g, b, 1);

            return color;
        }
        public static Color ConvertListIntToColor(int r, int g, int b, int a = 255)
        {
            // With the default a = 255, alpha becomes 1.0 (opaque).
            var r1 = r / 255.0f;
            var g1 = g / 255.0f;
            var b1 = b / 255.0f;

            var a1 = a / 255.0f;

            Color color = new Color(r1, g1, b1, a1);

            return color;
        }

    }
}
