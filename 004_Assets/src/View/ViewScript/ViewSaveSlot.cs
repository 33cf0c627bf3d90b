/*
 * Shows the save slots for the current cube and lets the player save the running game into a slot,
 * overwrite an existing save, or buy one more slot with gold. After setup, InitCompleted asks the
 * server for the archives and the number of unlocked slots. CreatListSlot turns those into one
 * cell entry per slot plus a locked purchase cell, and SetRygrid binds that list to the grid. A
 * click either runs the purchase round trip, which raises slotCount and rebuilds the list, or
 * calls SaveSlot. SaveSlot snapshots moves, time and camera through CreatMcArchive and, on
 * success, patches the local cache and the clicked cell in place.
 */
using System.Linq;
using static Com.Dorvilio.Model.McProtobufMessage;
using Implement;
using Implement.Mc.AbsBaseClass;
using Implement.View;
using Rycommon;
using Rycommon.BaseType.InheritEnum;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.Net;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.View;
using Velmelor.View.Ngui;
using Share_mc.Protocol;
using System;
using System.Collections.Generic;
using Rycommon.Event;

namespace View.ViewScript {
    public sealed class ViewSaveSlot : RyViewBase {
        [ThreadStatic]
        static ViewSaveSlot _instance;

        /// <summary>
        /// Cell data for the grid: position i is slot index i, and while fewer than 9 slots are
        /// unlocked the last entry is the locked purchase cell.
        /// </summary>
        private List<LoadSlotCellData> _soltList;
        /// <summary>
        /// Archives returned by the server, kept locally; stays null until a successful query or
        /// the first save, and CreatListSlot treats null as no saves.
        /// </summary>
        private List<DtoBoth_McArchive> archives;

        private Rygrid rygrid_load_slot;
        private McRotateManager mcRotateManager = RyAbsFrame.GetRyManager<McRotateManager>();
        private McLevelManager mcLevelManager = RyAbsFrame.GetRyManager<McLevelManager>();
        private McVisualManager mcVisualManager = RyAbsFrame.GetRyManager<McVisualManager>();
        private UISprite sprite_mc;
        /// <summary>
        /// Unlocked slot count as reported by the server, or 0 if the reply lacks it; a purchase
        /// only raises it while it is below 9.
        /// </summary>
        private int slotCount;
        /// <summary>
        /// Name of the current cube, read in InitData; sent with the query and purchase requests
        /// and also used as the preview sprite name.
        /// </summary>
        string mcname;
        private ViewSaveSlot()
            : base("view_load_slot", false, RyViewType.Normal, ImplViewId.ViewSaveSlot,
                ViewHasFixedType.NotHave) {
        }

        public static ViewSaveSlot Instance {
            get { return _instance ?? (_instance = new ViewSaveSlot()); }
        }

        private void OnClickReturn() {
            CloseAndReturn();
        }

        /// <summary>
        ///     初始化一般数据
        /// </summary>
        protected override void InitData() {
            mcname = McLevelManager.Instance.currentMcName;
        }

        /// <summary>
        ///     初始化需要外部元素(其他View)的UICom
        /// </summary>
        protected override void InitExternalUiElement() {
        }

        /// <summary>
        ///     初始化自身UI部件
        /// </summary>
        protected override void InitFixdeElement() {
            rygrid_load_slot = GetElement<Rygrid>("rygrid_load_slot");
            sprite_mc = GetElement<UISprite>("sprite_mc");
        }

        /// <summary>
        ///     动态生成UI部件
        /// </summary>
        protected override void InitDynamicElement() {
        }

        /// <summary>
        ///     隶属于自身的基础性事件注册
        /// </summary>
        protected override void RegisterFixedEvent() {
        }

        /// <summary>
        ///     动态事件注册
        /// </summary>
        protected override void RegisterDynamicEvent() {
        }

        /// <summary>
        ///     外部事件注册
        /// </summary>
        protected override void RegisterExternalEvent() {
        }

        /// <summary>
        ///     Draws the fixed view.
        /// </summary>
        protected override void DrawFixedView() {
            sprite_mc.spriteName = mcname;
            SetRyLabelForIl8n("label_load_slot_title", "魔方存档");
            SetRyLabelForIl8n("label_slot_index_title", "编号");
            SetRyLabelForIl8n("label_slot_times_title", "已用时间");
            SetRyLabelForIl8n("label_slot_steps_title", "已用步数");
            SetRyLabelForIl8n("label_slot_creat_times_title", "创建时间");
        }

        /// <summary>
        ///     Draws the dynamic view.
        /// </summary>
        protected override void DrawDynamicView() {
        }



        protected override void CloseCompleted() {
        }

        /// <summary>
        /// Rebinds the grid to the current _soltList, then makes sure every child cell carries a
        /// McLoadSlotCell. The component is added and initialised only when missing, so calling
        /// this again after each change does not add it twice.
        /// </summary>
        private void SetRygrid() {
            rygrid_load_slot.SetTemplate(_soltList, "button_load_slot_cell", "button_load_slot_cell");
            rygrid_load_slot.OnItemClick = OnSlotItemClick;
            for (var i = 0; i < rygrid_load_slot.transform.childCount; i++) {
                var cellTran = rygrid_load_slot.transform.GetChild(i);
                var cell = cellTran.GetComponent<McLoadSlotCell>();
                if (cell == null) {
                    cell = cellTran.gameObject.AddComponent<McLoadSlotCell>();
                    cell.Init(ViewRoot.name);
                }
            }
        }

        protected override void InitCompleted() {
            base.InitCompleted();
            // Queries the server for this cube's archives; on success it caches them and the slot
            // count, then builds the cell list and the grid. Any other error code leaves the grid
            // unset.
            RyAbsProtocol.Init(McLogicCode.Pass_ArchiveQuery, null).AppendData("mcname", mcname).SendProtocol(protocol => {
                if (protocol.ErrorCode==RyErrorCode.Common_Success.Value) {
                    archives = protocol.GetMessage<List<DtoBoth_McArchive>>();
                    slotCount = protocol.GetInt("slotCount") ?? 0;
                    _soltList = CreatListSlot();
                    SetRygrid();
                }
            });
        }

        /// <summary>
        /// Runs after the server confirms a purchase: takes the 100 gold off the locally cached
        /// user data, notifies listeners through DataChange, unlocks one more slot and rebuilds the
        /// grid. At 9 slots it does nothing.
        /// </summary>
        void OnBuySlotSuccess(RyAbsProtocol protocol) {
            if (slotCount < 9) {
               RyUnityExtend.CreateFloatTipView(this,"购买成功");
                RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend.GoldCount -= 100;
                RyAbsFrame.GetRyData<AbsUserData>().DataChange();
                slotCount++;
                _soltList = CreatListSlot();
                SetRygrid();
            }
        }

        void OnGoldNotEnough(RyAbsProtocol protocol) {
            RyUnityExtend.CreateDialogView(this, "金币不足", null);
        }

        /// <summary>
        /// A locked cell offers to buy a slot. An unlocked cell saves into that slot, directly when
        /// it is empty or after an overwrite confirmation when it already holds an archive.
        /// </summary>
        void OnSlotItemClick(GridItemBase gridItemBase) {
            var slotCell=gridItemBase.data as LoadSlotCellData;
            if (slotCell!=null&&slotCell.IsUnlock==false)
            {
// Gold is read once, when the dialog is built, and the confirm callback compares that value with
// the 100-gold price.
int goldCount=RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend.GoldCount;
              RyViewDialogInfo dialogInfo=new RyViewDialogInfo(new Il8nString("是否花费{0}金币购买存档槽",100.ToString()),new Il8nString("购买存档槽"),null,()=>{
                   if (goldCount<100)
                   {
                          RyUnityExtend.CreateDialogView(this, "金币不足", null);
                   }
                   else{
                         // The reply is dispatched on its error code: success goes to
                         // OnBuySlotSuccess, the gold-not-enough code goes to OnGoldNotEnough, and
                         // any other code is ignored.
                         RyAbsProtocol.Init(McLogicCode.Pass_BuyArchiveSlot, null).AppendData("mcname", mcname).
                       SendProtocol(p =>p.ErrorCode.Swith(p).Case(RyErrorCode.Common_Success.Value, OnBuySlotSuccess).Case( McErrorCode.Pass_GoldNotEnough.Value, OnGoldNotEnough).Default(null));
                   }
           });
            this.ExIssueEvent(RyEventCode.View_CreateDialog,dialogInfo);
            return;
            }
     

            
            if (slotCell.McArchive==null)
            {
               SaveSlot(gridItemBase);  
            }
            else{
                var dialogInfo=new RyViewDialogInfo("是否覆盖存档","覆盖存档",null,()=>{
                      SaveSlot(gridItemBase); 
                });
                this.ExIssueEvent(RyEventCode.View_CreateDialog,dialogInfo);
            }

        } 

        /// <summary>
        /// Sends the current game state as the archive for the clicked slot; the grid position
        /// doubles as the slot index.
        /// </summary>
        void SaveSlot(GridItemBase gridItemBase)
        {
        var archive = CreatMcArchive(gridItemBase.DataIndex);
          RyAbsProtocol.Init(McLogicCode.Pass_AddOrUpdateArchive, archive).SendProtocol(protocol => {
                if (protocol.ErrorCode==RyErrorCode.Common_Success.Value) {
               RyUnityExtend.CreateDialogView(this,"存档已保存",null); 
               if (archives == null)
                        this.archives = new List<DtoBoth_McArchive>() {archive};
               
               else
               {
                       // Drops any cached archive with the same slot index before adding, so the
                       // cache holds at most one archive per slot.
                       archives.RemoveAll(a => a.SlotIndex == archive.SlotIndex);
                       archives.Add(archive);
               }
                _soltList[gridItemBase.DataIndex].McArchive = archive;
         _soltList[gridItemBase.DataIndex].McName = archive.McName;
            // CreateTime was written with ToLongDateString in CreatMcArchive, so it is parsed back
            // from that format.
            _soltList[gridItemBase.DataIndex].SlotCreateTime = DateTime.Parse(archive.CreateTime);
              _soltList[gridItemBase.DataIndex].Step = archive.Step;
              _soltList[gridItemBase.DataIndex].Time = archive.CostTime;
                SetRygrid();
                }
            });  
        }
        /// <summary>
        /// Step is the number of moves played, and PathList holds the converted initial path
        /// followed by every played move. CameraRotation stores the x, y and z of the camera
        /// parent's rotation as three entries.
        /// </summary>
        DtoBoth_McArchive CreatMcArchive(int slotIndex) {

            var archive = new DtoBoth_McArchive();
            var req = new DtoReq_AddOrUpdateArchive();
            archive.McName = mcname;
            archive.Step = mcRotateManager.PathOfPlay_list.Count;
            archive.PathList.AddRange(McUsing.ToS_Dto(mcRotateManager.GetInitList().dtoPathOfMcs));
            archive.PathList.AddRange(mcRotateManager.PathOfPlay_list);
            archive.CostTime = mcRotateManager.costTime;
            archive.CreateTime = DateTime.Now.ToLongDateString();
            var cameraRotation = mcVisualManager.GetEmptyParentRotation;
            archive.SlotIndex = slotIndex;
            archive.CameraRotation.Add(cameraRotation.x);
            archive.CameraRotation.Add(cameraRotation.y);
            archive.CameraRotation.Add(cameraRotation.z);
            req.Archive = archive;
            req.TargetSlotIndex = slotIndex;
            return archive;
        }
        /// <summary>
        /// Maps a stored archive to an unlocked cell showing its name, creation time, steps and
        /// time.
        /// </summary>
        LoadSlotCellData loadSlotCreater(DtoBoth_McArchive McArchive)
        {
            return new LoadSlotCellData
            {
                McArchive = McArchive,
                IsUnlock = true,
                 McName= McArchive.McName,
                SlotCreateTime = DateTime.Parse(McArchive.CreateTime),
                 Step = McArchive.Step,
                  Time  = McArchive.CostTime,
            };
        }

        /// <summary>
        /// Fills one entry per unlocked slot from the archive whose SlotIndex matches that
        /// position, or leaves it as an empty unlocked cell. While fewer than 9 slots are unlocked,
        /// a locked purchase cell is appended.
        /// </summary>
        List<LoadSlotCellData> CreatListSlot()
        {
            // Example: slotCount 3 gives 4 entries, slots 0 to 2 plus the purchase cell at 3;
            // slotCount 9 gives exactly 9 with no purchase cell; slotCount 0 gives only the
            // purchase cell.
            var list = new LoadSlotCellData[slotCount == 9 ? slotCount : slotCount + 1];
            for (var i = 0; i < slotCount; i++)
            {
                if (archives == null)
                {
                    list[i] = new LoadSlotCellData();
                    list[i].IsUnlock = true;

                }
                    
                else
                {
                       var McArchive = archives.Find(a=> a.SlotIndex== i);
                    if (McArchive == null)
                    {
                        list[i] = new LoadSlotCellData();
                        list[i].IsUnlock = true;
                    }
                        
                    else
                        list[i] = loadSlotCreater(McArchive);
                }
            }
            if (slotCount < 9)
            {
                var Additem = new LoadSlotCellData();
                Additem.IsUnlock = false;

                list[slotCount] = Additem;
            }
            var soltList = list.ToList();
            return soltList;
        }
    }

}
