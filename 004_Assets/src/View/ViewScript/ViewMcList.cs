/*
 * Singleton popup that lists puzzles in the order of McDetailData.AfterSortCellDatas and hands the
 * picked name back to its caller. The caller puts a ViewMcListInfo inside the RyEventData it opens
 * the view with. InitData stores it, DrawFixedView builds the grid and attaches a McCell to each
 * item, and OnChooseMc and CloseCompleted invoke its two callbacks.
 */
using Implement;
using Implement.View;
using Implement.View.ViewCell;
using Rycommon.Event;
using Velmelor.Frame;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.View.Ngui;
using System;
using UnityEngine;
#pragma warning disable 649

namespace View.ViewScript
{
    public sealed class ViewMcList : RyViewBase
    {
        //******************* 私有字段 *********************** //
        [ThreadStatic]
        private static ViewMcList _instance;                                // 静态实例

        private Rygrid rygrid_mc_list;

        /// <summary>
        /// Null when the event data carries no ViewMcListInfo; then choices are ignored and no
        /// close callback runs.
        /// </summary>
        private ViewMcListInfo ViewInfo;

        /// <summary>
        /// 私有构造方法
        /// </summary>
        private ViewMcList()
            : base("view_mc_list", false, Velmelor.View.RyViewType.Popup, ImplViewId.ViewMcList, ViewHasFixedType.Have, false, true)
        {
        }

        /// <summary>
        /// 单例
        /// </summary>
        public static ViewMcList Instance
        {
            get { return _instance ?? (_instance = new ViewMcList()); }
        }

        private void SetMcGrid()
        {
            var mcNames = RyAbsFrame.GetRyData<McDetailData>().AfterSortCellDatas;
            rygrid_mc_list.SetTemplate(mcNames, "button_mc_cell", "button_mc_cell");
            rygrid_mc_list.OnItemClick = OnChooseMc;

            // Adds and initialises a McCell only on items that lack one, so items already set up
            // are left untouched.
            for (int i = 0; i < rygrid_mc_list.transform.childCount; i++)
            {
                var item = rygrid_mc_list.transform.GetChild(i);
                var script = item.GetComponent<McCell>();
                if (script == null)
                {
                    script = item.gameObject.AddComponent<McCell>();
                    script.Init(ViewRoot.name);
                }
            }
        }

        private void OnChooseMc(GridItemBase itemBase)
        {
            // Item data must be a McCellData; otherwise mcCellData is null and reading McName
            // below throws.
            var mcCellData = itemBase.data as McCellData;
            // Without an OnChooseMc callback the click does nothing and the popup stays open.
            if (ViewInfo != null && ViewInfo.OnChooseMc != null)
            {
                McUsing.SendSoundEffect(this, "soundeffect_click_new");
                // The popup starts closing before the callback, so a callback that opens another
                // view does so after this one has begun to close.
                CloseAndReturn();
                ViewInfo.OnChooseMc(mcCellData.McName);
            }
        }

        /// <summary>
        /// 〖必须重写〗数据初始化回调。此方法仅执行一次
        /// </summary>
        protected override void InitData()
        {
            // Data must be an RyEventData; its payload is read with as, so any other payload
            // leaves ViewInfo null.
            var eventData = Data as RyEventData;
            ViewInfo = eventData.Data as ViewMcListInfo;
        }

        /// <summary>
        /// 〖必须重写〗通用元素初始化回调。此方法仅执行一次
        /// </summary>
        protected override void InitExternalUiElement()
        {
        }

        /// <summary>
        /// 〖必须重写〗固定元素初始化回调。
        /// </summary>
        protected override void InitFixdeElement()
        {
            rygrid_mc_list = GetElement<Rygrid>("rygrid_mc_list");
        }

        /// <summary>
        /// 〖必须重写〗动态元素初始化回调。
        /// </summary>
        protected override void InitDynamicElement()
        {
        }

        /// <summary>
        /// 〖必须重写〗固定事件注册回调。
        /// </summary>
        protected override void RegisterFixedEvent()
        {
        }

        /// <summary>
        /// 〖必须重写〗动态事件注册回调。
        /// </summary>
        protected override void RegisterDynamicEvent()
        {
        }

        /// <summary>
        /// 〖必须重写〗通用事件监听注册回调。
        /// </summary>
        protected override void RegisterExternalEvent()
        {
        }

        /// <summary>
        /// 〖必须重写〗固定方法。
        /// <para>此方法会阻断后续逻辑（后续逻辑将在动画结束后调用）</para>
        /// <para>如果无需此功能，请勿做任何操作或重写动画回调</para>
        /// </summary>
        protected override void DrawFixedView()
        {
            SetMcGrid();
            SetRyLabelForIl8n("label_fight_mc_list_title", "魔方列表");
        }

        /// <summary>
        /// 〖必须重写〗需要执行的动态方法，动态方法将在固定方法之后被调用。
        /// </summary>
        protected override void DrawDynamicView()
        {
        }

        protected override void CloseCompleted()
        {
            // OnClose is optional and is skipped when the caller passed none.
            if (ViewInfo != null && ViewInfo.OnClose != null)
            {
                ViewInfo.OnClose();
            }
        }
    }
}
