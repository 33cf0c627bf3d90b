/*
 * Singleton view that lists puzzle detail cells in a grid and refreshes them from data changes and
 * server loop updates. DrawFixedView binds McDetailList to the grid and attaches a McDetailCell to
 * each item. The fixed-event hook subscribes to McDetailData changes and to Data_LoopUpdate, and
 * CloseClean removes both. A data change rebuilds the whole grid, while a loop update redraws only
 * the cells for puzzles that are currently free in the user's country or covered by an
 * ExperienceCard item.
 */
using Implement;
using Implement.View;
using Velmelor.Data;
using Velmelor.Frame;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.View.Ngui;
using System;
using System.Collections.Generic;
using UnityEngine;

#pragma warning disable 649
namespace View.ViewScript
{
    public sealed class ViewMcDetailList : RyViewBase
    {
        /// <summary>
        /// Passes the prefab name, the Normal view type, the view id and the fixed-part flag to the
        /// base; the constructor is private, so Instance is the only way to get the view.
        /// </summary>
        private ViewMcDetailList() : base("view_mc_detail_list", false, Velmelor.View.RyViewType.Normal, Implement.View.ImplViewId.ViewMcDetailList, ViewHasFixedType.Have) { }

        //******************* 私有字段 *********************** //
        [ThreadStatic]
        private static ViewMcDetailList _instance;                                // 静态实例

        private Rygrid rygrid_mc_list;

        /// <summary>
        /// Grid source; CallReDraw relies on its order matching the order of the grid's children.
        /// </summary>
        private List<McDetailCellData> McDetailList;

        private McDetailData mcDetailData;

        private readonly List<string> OldMcList;

        private RyUEButton button_return;

        /// <summary>
        /// 单例
        /// </summary>
        public static ViewMcDetailList Instance
        {
            get { return _instance ?? (_instance = new ViewMcDetailList()); }
        }

        private void SetMcGrid()
        {
            rygrid_mc_list.SetTemplate(McDetailList, "button_mc_cell", "button_mc_cell");
            rygrid_mc_list.OnItemClick = OnClickMcListItem;

            // Adds and initialises a McDetailCell only on children that lack one, so repeated
            // calls leave existing cells as they are.
            for (int i = 0; i < rygrid_mc_list.transform.childCount; i++)
            {
                var item = rygrid_mc_list.transform.GetChild(i);
                var script = item.GetComponent<McDetailCell>();
                if (script == null)
                {
                    script = item.gameObject.AddComponent<McDetailCell>();
                    script.Init(ViewRoot.name);
                }
            }
        }

        private void OnClickMcListItem(GridItemBase gridItemBase)
        {
            // Clicking an item only plays the click sound.
            McUsing.SendSoundEffect(this, "soundeffect_click_new");
        }

        /// <summary>
        /// 〖必须重写〗数据初始化回调。此方法仅执行一次
        /// </summary>
        protected override void InitData()
        {
            AssembleData();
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
            button_return = GetElement<RyUEButton>("button_return");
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
            // Both subscriptions are undone in CloseClean; keep the two places matched so no
            // handler outlives the view.
            RyAbsFrame.GetRyData<McDetailData>().EventDataChanged += OnDetailValueChange;
            RyAbsFrame.StaticWatchEvent(EventCode.Data_LoopUpdate, OnLoopUpdate);
            button_return.OnClicked = CloseAndReturn;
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
            SetRyLabelForIl8n("label_mc_list_title", "成就");
        }

        /// <summary>
        /// 〖必须重写〗需要执行的动态方法，动态方法将在固定方法之后被调用。
        /// </summary>
        protected override void DrawDynamicView()
        {
        }

        /// <summary>
        /// 〖必须重写〗执行关闭动作。子类在砍杀完成之后会调用此方法，此方法应在动画完成之后调用CloseCompleted来释放资源
        /// <para>如需重写，切勿在此方法完成释放资源操作，因为此时动画可能并未结束</para>
        /// <para>请手动调用CloseAndClear或重写动画回调</para>
        /// </summary>
        protected override void CloseCompleted()
        {
        }

        protected override void CloseClean()
        {
            // Base cleanup runs first, then the two subscriptions made in RegisterFixedEvent are
            // removed.
            base.CloseClean();
            RyAbsFrame.GetRyData<McDetailData>().EventDataChanged -= OnDetailValueChange;
            RyAbsFrame.ExRemoveEvent(EventCode.Data_LoopUpdate, OnLoopUpdate);
        }

        //消息处理

        private void AssembleData()
        {
        }

        private void OnDetailValueChange(RyDataBase dataBase)
        {
            mcDetailData = dataBase as McDetailData;
            // Reruns InitData, and through it AssembleData, before rebuilding, so the grid
            // reflects the changed data.
            InitData();
            SetMcGrid();
        }

        private void OnLoopUpdate(Rycommon.Event.RyEventData eventData)
        {
            var loopResp = eventData.Data as Com.Dorvilio.Model.McProtobufMessage.DtoLoopUpdate;
            var nationality = RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend.Nationality;
            // Keeps an entry when its Country is "All" or equals the user's nationality, and its
            // OverDate, parsed with DateTime.Parse and compared with local DateTime.Now, is still
            // ahead. For example, Country "All" with OverDate one day ahead passes, while a past
            // OverDate fails for any country. An OverDate that cannot be parsed throws.
            var limitMc = loopResp.LimitFreeMcList.FindAll((limit) =>
           {
               var dateOver = System.DateTime.Parse(limit.OverDate);
               var isOver = System.DateTime.Now > dateOver;
               if (limit.Country.Equals("All") || limit.Country.Equals(nationality))
               {
                   if (!isOver)
                   {
                       return true;
                   }
               }
               return false;
           });
            // An experience card names its puzzle in AdditionalRemark, which is matched against
            // McAssestName below.
            var experienceCards = loopResp.UserItems.FindAll(item => item.ItemName.Equals("ExperienceCard"));
            limitMc.ForEach((limit) =>
            {
                // FindIndex gives -1 for a puzzle that is not in the list, and CallReDraw ignores
                // that index.
                var i = McDetailList.FindIndex(detail => detail.McAssestName.Equals(limit.McName));
                CallReDraw(i);
            });
            experienceCards.ForEach((expC) =>
            {
                var i = McDetailList.FindIndex((detail) => detail.McAssestName.Equals(expC.AdditionalRemark));
                CallReDraw(i);
            });
        }

        public void CallReDraw(int index)
        {
            // Bounds check against the live children: with 5 children, indexes -1 and 5 both
            // return without drawing.
            if (index < 0 || index >= rygrid_mc_list.transform.childCount)
            {
                return;
            }
            var item = rygrid_mc_list.transform.GetChild(index);
            if (item == null)
            {
                return;
            }
            var script = item.GetComponent<McDetailCell>();
            // Children that never went through SetMcGrid have no McDetailCell and are skipped.
            if (script == null)
            {
                return;
            }
            script.ReDraw();
        }
    }
}
