/*
 * A singleton top-layer NGUI view with no fixed part. Its only work is writing a
 * connecting-to-server message into label_opsat when the fixed view is drawn; every other
 * lifecycle hook is empty.
 */
using System;
using Implement;
using Velmelor.Extend;
using Velmelor.Enum;
using Velmelor.Frame;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.View;
using UnityEngine;

namespace Velmelor.View.Ngui
{
    /// <summary>
    /// 视图 
    /// 通讯视图
    /// </summary>
    public sealed class RyViewOPSAT : RyViewBase
    {
        /// <summary>
        /// 静态实例
        /// </summary>
        [ThreadStatic]
        private static RyViewOPSAT m_Instance;

        private RyViewOPSAT()
            : base("view_opsat", false, RyViewType.Top, RyViewId.ViewOpsat,
                ViewHasFixedType.NotHave, false, false, false, null)
        {}

        /// <summary>
        /// 实例
        /// </summary>
        public static RyViewOPSAT Instance
        {
            // The ?? operator assigns the field only when it is null, so the first read creates
            // the view; ThreadStatic makes that creation happen once per thread.
            get
            { return m_Instance ?? (m_Instance = new RyViewOPSAT()); }
        }

        protected override void InitData()
        {}

        protected override void InitExternalUiElement()
        {}

        protected override void InitFixdeElement()
        {}

        protected override void InitDynamicElement()
        {}

        protected override void RegisterFixedEvent()
        {}

        protected override void RegisterDynamicEvent()
        {}

        protected override void RegisterExternalEvent()
        {}

        protected override void DrawFixedView()
        {
            // The literal text is passed as it is to SetRyLabelForIl8n each time the fixed view is
            // drawn.
            SetRyLabelForIl8n("label_opsat", "努力连接服务器中");
        }

        protected override void DrawDynamicView()
        {
            
        }
    }
}
