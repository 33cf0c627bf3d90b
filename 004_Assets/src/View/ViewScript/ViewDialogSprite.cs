/*
 * Picture-viewing dialog that reuses the shared dialog layout; InitData takes its RyViewDialogInfo
 * from the event payload, and drawing is left to the base class.
 */
using System;
using Rycommon;
using Rycommon.Event;
using Velmelor.View.Ngui;

namespace View.ViewScript
{
    /// <summary>
    /// 查看图片的Package(恶恶)
    /// </summary>
    public sealed class ViewDialogSprite : RyViewDialog
    {
        [ThreadStatic]
        private static ViewDialogSprite _instance;

        public ViewDialogSprite()
        {
        }

        public static ViewDialogSprite Instance
        {
            get { return _instance ?? (_instance = new ViewDialogSprite()); }
        }

        protected override void InitData()
        {
            var data = Data as RyEventData;
            // A payload of any other type leaves DialogInfo null because of the as cast.
            DialogInfo = data.Data as Velmelor.View.RyViewDialogInfo;
        }

        protected override void InitFixdeElement()
        {
            base.InitFixdeElement();
        }

        protected override void DrawFixedView()
        {
            base.DrawFixedView();
            
        }
    }
}
