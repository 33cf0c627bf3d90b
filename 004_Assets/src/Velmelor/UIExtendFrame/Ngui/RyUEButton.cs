/*
 * Relays NGUI's OnClick message: when the component is enabled and OnClicked is set, it publishes
 * SoundEffect_TryPlayClick with the object's name and then calls OnClicked.
 */
using Rycommon.Event;
using Velmelor.Frame;
using UnityEngine;

namespace Velmelor.UIExtendFrame.Ngui
{
    /// <summary>
    /// 封装NGUI按钮：点击时播放按钮音效并调用OnClicked
    /// </summary>
    public class RyUEButton : MonoBehaviour
    {
        /// <summary>
        /// 点击回调
        /// </summary>
        public EventDelegate.Callback OnClicked;

        private UIButton uiButton;

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="viewName">所在视图名</param>
        public void Init(string viewName)
        {
            uiButton = GetComponent<UIButton>();
        }

        public UIButton GetUiButton()
        {
            // Fetches the UIButton lazily, so this works even when Init was never called.
            if (uiButton == null)
            {
                uiButton = GetComponent<UIButton>();
            }
            return uiButton;
        }

        /// <summary>
        /// NGUI点击消息
        /// </summary>
        private void OnClick()
        {
            // A button with no OnClicked returns here, so it also plays no click sound.
            if (!enabled || OnClicked == null)
            {
                return;
            }
            RyAbsFrame.StaticIssueEvent(RyEventCode.SoundEffect_TryPlayClick, gameObject.name);
            OnClicked();
        }
    }
}
