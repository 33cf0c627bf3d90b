/*
 * Shows a pressed-state effect widget under bottom buttons of the registered view that is on top.
 * On mouse down it turns on the matching effect widget for the pressed button, and on mouse up it
 * hides every effect widget of that view. Views register their widget lists when opened and must
 * remove them when closed. A stack of view names tracks which registered view is current, and
 * removal can take a name from the middle of the stack while keeping the others in order.
 */
using System;
using System.Collections.Generic;
using Rycommon;
using Rycommon.Debug;
using Rycommon.Event;
using Velmelor.Frame;
using Velmelor.Manager;
using Velmelor.View;
using UnityEngine;
using Object = UnityEngine.Object;
using Rect = UnityEngine.Rect;

namespace Implement
{
    public sealed class ClickEffectViewBottomManager : RyAbsManager
    {
        [ThreadStatic]
        private static ClickEffectViewBottomManager _instance;

        public static ClickEffectViewBottomManager Instance
        {
            get { return _instance ?? (_instance = new ClickEffectViewBottomManager()); }
        }

        public static void SetToFrame()
        {
            //SetToFrame调用之前先判断一下，防止重复初始化和设置
            if (!RyAbsFrame.IsSetManager<ClickEffectViewBottomManager>())
            {
                var bottomManager = Instance;

                bottomManager.Init();

                RyAbsFrame.SetRyManager(bottomManager);
            }
            else
            {
                RyDebuger.Log(Instance + " is Inited");
            }
        }

        private Dictionary<string, List<UIWidget>> BottomClickEffectDic = new Dictionary<string, List<UIWidget>>();

        /// <summary>
        /// Empty while no view is registered; mouse events then find no list and do nothing.
        /// </summary>
        private string CurrentView = string.Empty;

        private Stack<string> ViewStack = new Stack<string>();

        private ClickEffectViewBottomManager()
        {
        }


        protected override void RegisterCareEvent()
        {
            RyAbsFrame.StaticWatchEvent(EventCode.Logic_MouseDown, OnDown);
            RyAbsFrame.StaticWatchEvent(EventCode.Logic_MouseUp, OnUp);
        }

        private void OnDown(RyEventData eventData)
        {
            if (BottomClickEffectDic.ContainsKey(CurrentView))
            {
                var widgetName = eventData.Data as string;

                // Presses that carry no widget name are ignored.
                if(widgetName.IsNullOrEmpty())
                    return;

                var list = BottomClickEffectDic[CurrentView];

                // Derives the effect widget name from the button name, so "button_home" looks for
                // "widget_home_click_effect".
                var needClickEffectWidgetName = widgetName.Replace("button_", "widget_") + "_click_effect";

                var clickEffectWidget = list.Find(t => t.name.Equals(needClickEffectWidgetName));

                if (clickEffectWidget != null)
                {
                    clickEffectWidget.gameObject.SetActive(true);
                }
            }
        }

        private void OnUp(RyEventData eventData)
        {
            if (BottomClickEffectDic.ContainsKey(CurrentView))
            {
                var list = BottomClickEffectDic[CurrentView];

                list.ForEach(widget =>
                {
                    widget.gameObject.SetActive(false);
                });
            }
        }

        /// <summary>
        /// Throws if the view is still registered, so a view must call RemoveViewFromDic before it
        /// registers again. The new view goes on top and becomes current.
        /// </summary>
        public void RegisterViewIntoDic(string viewName, List<UIWidget> widgetList)
        {
            if (BottomClickEffectDic.ContainsKey(viewName))
            {
                throw new Exception(string.Format("{0}  这个视图关闭的时候并没有取消注册", viewName));
            }

            BottomClickEffectDic.Add(viewName, widgetList);

            ViewStack.Push(viewName);

            CurrentView = viewName;
        }

        /// <summary>
        /// Removes the widget list and the one matching stack entry, wherever it sits. Entries
        /// above it are popped into a temporary stack and pushed back in their old order. For
        /// example, with A, B, C (C on top), removing B leaves A, C with C current. An unknown name
        /// empties the stack into popped and restores it unchanged.
        /// </summary>
        public void RemoveViewFromDic(string viewName)
        {

            if (BottomClickEffectDic.ContainsKey(viewName))
            {
                BottomClickEffectDic.Remove(viewName);
            }

            Stack<string> popped = new Stack<string>();

            string curViewName = string.Empty;

            while (!curViewName.Equals(viewName))
            {
                if (ViewStack.Count == 0)
                {
                    break;
                }

                curViewName = ViewStack.Pop();

                if (!curViewName.Equals(viewName))
                {
                    popped.Push(curViewName);
                }
                else
                {
                    break;
                }
            }


            for (int i = 0, max = popped.Count; i < max; i++)
            {
                ViewStack.Push(popped.Pop());
            }

            // The current view becomes the new top of the stack, or empty when no views remain.
            CurrentView = ViewStack.Count == 0 ? string.Empty : ViewStack.Peek();

        }
    }
}
