/*
 * A grid item component that holds its wrap and data indices plus its bound data. It forwards
 * presses and clicks to delegates assigned from outside, passing itself so a handler can read
 * those fields.
 */
using Velmelor.Extend;
using Velmelor.Frame;
using UnityEngine;

namespace Velmelor.UIExtendFrame.Ngui
{
    public class GridItemBase : MonoBehaviour
    {
        /// <summary>
        /// 索引
        /// </summary>
        public int wrapIndex;

        /// <summary>
        /// 数据索引
        /// </summary>
        public int DataIndex;

        /// <summary>
        /// 数据
        /// </summary>
        public object data;

        /// <summary>
        /// 按下事件
        /// </summary>
        public OnItemPress OnItemPress;

        public SRGrid srgrid;

        /// <summary>
        /// 点击事件
        /// </summary>
        public OnItemClick OnItemClick;

        private void OnPress()
        {
            // With no press handler the press is ignored silently, whereas a click with no handler
            // logs a warning.
            if (OnItemPress != null)
            {
                OnItemPress(this);
            }
        }

        private void OnClick()
        {
            if (OnItemClick != null)
            {
                OnItemClick(this);
            }
            else if (OnItemClick == null)
            {
                Rycommon.Debug.RyDebuger.LogWarning("OnItemClick is Null!");
            }
        }
    }
}
