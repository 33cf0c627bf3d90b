/*
 * A singleton top-layer NGUI view that shows one short message and then closes itself. The data
 * passed on opening is either a plain string or an Il8nString: InitData keeps whichever it is,
 * DrawFixedView writes it into label_float_tip, InitCompleted starts a timer whose tick calls
 * CloseAndReturn, and CloseClean clears both message fields so the next opening starts empty.
 */
using Rycommon;
using Velmelor.Extend;
using Velmelor.Asset;
using Velmelor.Frame;
using Velmelor.Timer;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.View;
using UnityEngine;
using System;
using Implement;

namespace Velmelor.View.Ngui
{
    /// <summary>
    /// 视图 
    /// 中央信息窗
    /// </summary>
    public sealed class RyViewFloatTip : RyViewBase
    {
        /// <summary>
        /// 静态实例
        /// </summary>
        [ThreadStatic]
        private static RyViewFloatTip _instance;


        
        /// <summary>
        /// 提示文字
        /// </summary>
        private Il8nString tipIl8nMessage;
        /// <summary>
        /// Plain-text message; when it is non-empty it takes precedence over tipIl8nMessage.
        /// </summary>
        private string tipMessage;


        /// <summary>
        /// ui
        /// <para>提示文字</para>
        /// </summary>
        private UILabel label_float_tip;

        /// <summary>
        /// 构造方法
        /// </summary>
        private RyViewFloatTip() : base("view_float_tip", false, RyViewType.Top, RyViewId.ViewFloatTip,
            ViewHasFixedType.Ignore, false, false, false, null)
        {
            
        }

        /// <summary>
        /// 实例
        /// </summary>
        public static RyViewFloatTip Instance
        {
            // Lazily creates the instance on first access; because the backing field is
            // ThreadStatic, each thread that reads this property gets its own instance.
            get
            {
                if (_instance == null)
                {
                    _instance = new RyViewFloatTip();
                }
                return _instance;
            }
        }

        /// <summary>
        /// 初始化 某些视图数据
        /// </summary>
        protected override void InitData()
        {
            // An as-cast yields null when Data is not of that type, so Data holding a string fills
            // tipMessage and Data holding an Il8nString fills tipIl8nMessage; an empty string
            // counts as no plain message.
            tipMessage = Data as string;
            if (tipMessage.IsNullOrEmpty())
            {
                tipIl8nMessage = Data as Il8nString;
            }
        }

        /// <summary>
        /// 初始化 外界依赖的 元素
        /// </summary>
        protected override void InitExternalUiElement()
        {
            
        }

        /// <summary>
        /// 初始化 固化元素
        /// </summary>
        protected override void InitFixdeElement()
        {
            label_float_tip = GetElement<UILabel>("label_float_tip");
        }

        /// <summary>
        /// 初始化 动态元素
        /// </summary>
        protected override void InitDynamicElement()
        {
            
        }

        /// <summary>
        /// 事件监听注册 固有元素
        /// </summary>
        protected override void RegisterFixedEvent()
        {
        }

        /// <summary>
        /// 事件监听注册 动态
        /// </summary>
        protected override void RegisterDynamicEvent()
        {
        }

        /// <summary>
        /// 事件监听注册 外界
        /// </summary>
        protected override void RegisterExternalEvent()
        {
        }

        /// <summary>
        /// 绘制 固化的视图
        /// </summary>
        protected override void DrawFixedView()
        {
            // The plain string wins; otherwise the localized main string and its parameters are
            // passed on.
            if (!tipMessage.IsNullOrEmpty())
            {
                SetRyLabelForIl8n("label_float_tip", tipMessage);
            }
            else
            {
                SetRyLabelForIl8n("label_float_tip", tipIl8nMessage.MainString,
                    tipIl8nMessage.ParamsString);
            }
        }

        /// <summary>
        /// 绘制 数据驱动的视图
        /// </summary>
        protected override void DrawDynamicView()
        {
            
        }

        /// <summary>
        /// 每次关闭清理数据
        /// </summary>
        protected override void CloseClean()
        {
            // Both fields are reset so that a later opening with an Il8nString is not shadowed by
            // plain text left over from this opening.
            tipMessage = string.Empty;
            tipIl8nMessage = null;
        }

        private void OnTIck(RyTimer timer)
        {
            // The first tick closes the view and returns it.
            CloseAndReturn();
        }

        protected override void InitCompleted()
        {
            base.InitCompleted();
            // Schedules OnTIck with a 0.5 interval once initialization has completed, so the tip
            // stays visible only until that first tick.
            this.SetInterVal(0.5f, OnTIck);

        }
    }
}
