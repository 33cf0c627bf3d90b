/*
 * Shows the saved archives for the current name as a grid of slots and lets the player pick one to
 * load. InitData reads the name from McLevelManager. DrawFixedView uses that name as the sprite
 * name and sets the column titles. InitCompleted sends an archive query for the same name, so the
 * name must be set before it runs. A successful reply is turned into one cell per slot index and
 * bound to the grid. Clicking a filled, unlocked cell closes the view and passes that cell's data
 * back to McLevelManager to load.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace View.ViewScript
{
    //魔方载入存档的栏位视图。
    public sealed class ViewLoadSlot : Velmelor.View.Ngui.RyViewBase
    {
        [ThreadStatic]
        static ViewLoadSlot _instance;
        public static ViewLoadSlot Instance
        {
            // Creates the view on first access and reuses it afterwards; because the field is
            // [ThreadStatic], each thread gets its own instance.
            get { return _instance ?? (_instance = new ViewLoadSlot()); }
        }

        /// <summary>
        /// Holds one entry per slot index from 0 to slotCount-1, and is built only after a
        /// successful query that returned at least one archive.
        /// </summary>
        List<LoadSlotCellData> _soltList;
        List<Com.Dorvilio.Model.McProtobufMessage.DtoBoth_McArchive> archives;

        Velmelor.UIExtendFrame.Ngui.Rygrid rygrid_load_slot;

        UISprite sprite_mc;

        /// <summary>
        /// Comes from the reply's "slotCount" value, or 0 when that value is absent, and sets how
        /// many grid cells are built.
        /// </summary>
        int slotCount;
        string mcname;
        ViewLoadSlot()
            : base("view_load_slot", false, Velmelor.View.RyViewType.Normal, Implement.View.ImplViewId.ViewLoadSlot, ViewHasFixedType.Have, false, true, false, null)
        {
        }

        void OnClickReturn()
        {
            CloseAndReturn();
        }

        protected override void InitData()
        {
            // The query in InitCompleted sends this name and DrawFixedView shows it as the sprite,
            // so both depend on it being read here first.
            mcname = Velmelor.Frame.RyAbsFrame.GetRyManager<McLevelManager>().currentMcName;
        }

        protected override void InitExternalUiElement()
        {

        }

        protected override void InitFixdeElement()
        {
            rygrid_load_slot = GetElement<Velmelor.UIExtendFrame.Ngui.Rygrid>("rygrid_load_slot");
            sprite_mc = GetElement<UISprite>("sprite_mc");
        }

        protected override void InitDynamicElement()
        {

        }

        protected override void RegisterFixedEvent()
        {

        }

        protected override void RegisterDynamicEvent()
        {

        }

        protected override void RegisterExternalEvent()
        {

        }

        protected override void DrawFixedView()
        {
            sprite_mc.spriteName = mcname;

            SetRyLabelForIl8n("label_load_slot_title", "魔方存档");
            SetRyLabelForIl8n("label_slot_index_title", "编号");
            SetRyLabelForIl8n("label_slot_times_title", "已用时间");
            SetRyLabelForIl8n("label_slot_steps_title", "已用步数");
            SetRyLabelForIl8n("label_slot_creat_times_title", "创建时间");
        }

        protected override void DrawDynamicView()
        {

        }

        protected override void CloseCompleted()
        {

        }

        void SetRygrid()
        {
            rygrid_load_slot.SetTemplate(_soltList, "button_load_slot_cell", "button_load_slot_cell");
            rygrid_load_slot.OnItemClick = OnSlotItemClick;

            // Adds McLoadSlotCell only to children that lack one, so calling SetRygrid again
            // neither adds a second component nor re-runs Init.
            for (int i = 0; i < rygrid_load_slot.transform.childCount; i++)
            {
                var gridchild = rygrid_load_slot.transform.GetChild(i);
                var mclcell = gridchild.GetComponent<McLoadSlotCell>();
                if (mclcell == null)
                {
                    mclcell = gridchild.gameObject.AddComponent<McLoadSlotCell>();
                    mclcell.Init(ViewRoot.name);
                }
            }
           
        }

        protected override void InitCompleted()
        {
            base.InitCompleted();

            //此处向后台获取该栏位的存档数据。
            Velmelor.Net.RyAbsProtocol.Init(Share_mc.Protocol.McLogicCode.Pass_ArchiveQuery)
                .AppendData("mcname", mcname)
                .SendProtocol(protocol =>
                {
                    // Only the success code is handled; any other code leaves the grid empty and
                    // shows no message.
                    if (protocol.ErrorCode == Rycommon.BaseType.InheritEnum.RyErrorCode.Common_Success.Value)
                    {
                        //取出数据
                        archives = protocol.GetMessage<List<Com.Dorvilio.Model.McProtobufMessage.DtoBoth_McArchive>>();
                        slotCount = protocol.GetInt("slotCount") ?? 0;
                        // An empty or missing archive list shows a tip, and the grid is left
                        // unfilled.
                        if (archives == null || archives.Count == 0)
                        {
                            Velmelor.Extend.RyUnityExtend.CreateFloatTipView(this, "没有任何存档");
                        }
                        else
                        {
                            _soltList = CreatListSlot();
                            SetRygrid();
                        }

                    }
                });

        }

        //当单击指定的栏位的划块执行如下操作。
        void OnSlotItemClick(Velmelor.UIExtendFrame.Ngui.GridItemBase gridItemBase)
        {
            McUsing.SendSoundEffect(this, "soundeffect_click_new");
            var slotCell = gridItemBase.data as LoadSlotCellData;
            // Cells built by CreatListSlot are all unlocked, so this dialog appears only for cell
            // data with IsUnlock false.
            if (slotCell != null && !slotCell.IsUnlock)
            {
                Velmelor.Extend.RyUnityExtend.CreateDialogView(this, "该存档位还未解锁，请先解锁该存档位。", null, null, null, true, false, true);
                return;
            }

            if (slotCell.McArchive == null)
            {
                //这是个空档。
                Velmelor.Extend.RyUnityExtend.CreateFloatTipView(this, "空档案");
                return;
            }

            // The whole cell data, including its McArchive, is handed to the manager after the
            // view closes.
            CloseAndReturn();
            Velmelor.Frame.RyAbsFrame.GetRyManager<McLevelManager>().RequestLoadTheSlot(slotCell);
        }

        LoadSlotCellData loadSlotCreater(Com.Dorvilio.Model.McProtobufMessage.DtoBoth_McArchive McArchive)
        {
            // CreateTime is parsed with DateTime.Parse, so a string it cannot read throws here.
            return new LoadSlotCellData()
            {
                McArchive = McArchive,
                IsUnlock = true,
                McName = McArchive.McName,
                SlotCreateTime = DateTime.Parse(McArchive.CreateTime),
                Step = McArchive.Step,
                Time = McArchive.CostTime,
            };
        }

        List<LoadSlotCellData> CreatListSlot()
        {

            //创建一个默认的画框
            var arrayData = new LoadSlotCellData[slotCount];
            // For example, with slotCount 3 and archives at SlotIndex 0 and 2, index 1 gets an
            // empty unlocked cell whose null McArchive is reported as an empty archive when
            // clicked. Archives with an index outside 0 to slotCount-1 get no cell, and for
            // duplicate indexes Find takes the first in list order.
            for (int i = 0; i < slotCount; i++)
            {
                if (this.archives == null) { arrayData[i] = new LoadSlotCellData(); arrayData[i].IsUnlock = true; }
                else
                {
                    var archive = this.archives.Find(a => a.SlotIndex == i);
                    if (archive == null) { arrayData[i] = new LoadSlotCellData(); arrayData[i].IsUnlock = true; }
                    else
                    {
                        arrayData[i] = loadSlotCreater(archive);
                    }
                }
            }

            var SlotDataLst = arrayData.ToList();
            return SlotDataLst;
        }
    }
}

/// <summary>
/// Holds the data for one grid cell; a null McArchive marks an empty slot.
/// </summary>
public class LoadSlotCellData
{
    //创建时间
    public System.DateTime SlotCreateTime;
    //模型名
    public string McName;
    //步数
    public int Step;
    //时间
    public int Time;
    //是否解锁
    public bool IsUnlock;
    //该存档
    public Com.Dorvilio.Model.McProtobufMessage.DtoBoth_McArchive McArchive;
}
