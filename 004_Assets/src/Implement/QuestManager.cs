/*
 * Keeps the client's quest state for daily, flash and grow-up quests and turns quest records into
 * aspect objects that react to protocols before and after they are sent. On registration it scans
 * the executing assembly for IAopQuestBefore and IAopQuestAfter types, creates each once to read
 * its questType and questTargetType, and indexes the type under that pair. Each loop update
 * replaces the quest lists, rebuilds the daily dictionary and, when the daily set is empty or new,
 * creates an aspect per quest whose pair is registered; OpsatAopBefore and OpsatAopAfter events
 * then run those aspects. Per-quest done events patch single entries, cell clicks route by status
 * to a jump or an award request, and changes recompute the red-point counts. OnReturnInit clears
 * the aspects, the daily dictionary and the counters.
 */
using System.Collections.Generic;
using static Com.Dorvilio.Model.McProtobufMessage;
using Rycommon.Debug;
using Velmelor.Manager;
using System;
using System.Linq;
using System.Reflection;
using Rycommon.Utility;
using Share_mc.Protocol;
using Velmelor.Net;
using Rycommon;
using Rycommon.BaseType.InheritEnum;
using Rycommon.Event;
using Velmelor;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.LocalData;
using Velmelor.UIExtendFrame.Ngui;
using Implement.View;
using UnityEngine;

namespace Implement {
    /// <summary>
    /// One manager per thread, reached through Instance and registered once with the frame by
    /// SetToFrame.
    /// </summary>
    public class QuestManager : RyAbsManager {

        /// <summary>
        /// ThreadStatic gives each thread its own field, so reading Instance on another thread
        /// builds a separate manager with empty state.
        /// </summary>
        [ThreadStatic]
        private static QuestManager _instance;
        /// <summary>
        /// Aspects built from current quest records; CreatAopFromDic appends to these lists and
        /// OnReturnInit empties them, while OpsatAopBefore and OpsatAopAfter run them in insertion
        /// order.
        /// </summary>
        private List<IAopQuestBefore> questBefores = new List<IAopQuestBefore>();
        private List<IAopQuestAfter> questAfters = new List<IAopQuestAfter>();
        /// <summary>
        /// Maps quest type, then target type, to the aspect class to create. When two classes
        /// report the same pair, AddTypeToDic keeps the first one it meets and skips the rest.
        /// </summary>
        private Dictionary<QuestType, Dictionary<QuestTargetType, System.Type>> QuestInstanceBeforeDic = new Dictionary<QuestType, Dictionary<QuestTargetType, System.Type>>();
        private Dictionary<QuestType, Dictionary<QuestTargetType, System.Type>> QuestInstanceAfterDic = new Dictionary<QuestType, Dictionary<QuestTargetType, System.Type>>();
        private StaticQuestData staticQuestData;

        //key===>日常任务类型(不同类型通过ID来区分),就是QuestTargetType
        private Dictionary<QuestTargetType, List<DtoDailyQuest>> DailyQuestDictionary = new Dictionary<QuestTargetType, List<DtoDailyQuest>>();

        //没有跳转界面的任务类型，需要走其他途径配表  ，接收礼物和解锁新美眉
        public readonly List<string> NoJumpTypeList = new List<string>() { "GetGifts" , "UnlockNewMc" };

        //成长任务-关于美眉
        private List<LD_StaticGrowUpAboutMcRuleTable> StaticGrowUpAboutMcRuleTableList;
        //各类任务List
        public List<DtoDailyQuest> DailyQuestList;//每日任务任务
        public List<DtoQuestInfo> FlashQuestList;//限时任务
        public List<DtoGrowUpReachLevelInfo> GrowUpQuestReachLevelList;//成长任务=》达到等级相关就是个称号
        public List<DtoMcGrowUpInfo> GrowUpQuestAboutMcList;//成长任务=》关于美眉

        //成长任务=》达到等级相关
        private class ReachLevelTableAndDto {
            public DtoGrowUpReachLevelInfo DtoReachLevelInfo;//通过这个是不是空来判断是否达到了那个等级
            public LD_McTitleTable TitleTable;

            /// <summary>
            /// dto defaults to null, which the click handler reads as a level not reached yet;
            /// OnLoopUpdate and OnReachLevelDoneOne fill it in later.
            /// </summary>
            public ReachLevelTableAndDto(LD_McTitleTable table, DtoGrowUpReachLevelInfo dto = null) {
                DtoReachLevelInfo = dto;
                TitleTable = table;
            }
        }

        /// <summary>
        /// Keyed by LD_McTitleTable.Index and filled in RegisterCareEvent. Lookups by
        /// TitleTabelIndex elsewhere use the indexer, which throws KeyNotFoundException for an
        /// index missing from the table.
        /// </summary>
        private Dictionary<int, ReachLevelTableAndDto> ReachLevelTableAndDtoDic = new Dictionary<int, ReachLevelTableAndDto>();

        public int DailyRedPoint;
        public int GrowUpRedPoint;
        public int FlashRedPoint;

        /// <summary>
        /// Total badge count, e.g. 2 finished daily + 1 grow-up + 0 flash gives 3.
        /// </summary>
        public int AddUpRedPoind {
            get {
                return DailyRedPoint + GrowUpRedPoint + FlashRedPoint;
            }
        }


        /// <summary>
        /// Counts quests in Finish status, which are done but not yet claimed. All four lists must
        /// be set, which first happens in OnLoopUpdate; a null list makes FindAll throw. With two
        /// reach-level and one about-Mc quest in Finish, GrowUpRedPoint is 3. RedPoint_TaskUpdate
        /// is issued after all counters are set.
        /// </summary>
        private void CalRedPoint() {
            List<DtoDailyQuest> daily = DailyQuestList.FindAll(da => da.Status == QuestStatus.Finish);
            DailyRedPoint = daily.Count;
            List<DtoGrowUpReachLevelInfo> reach = GrowUpQuestReachLevelList.FindAll(rl => rl.Status == QuestStatus.Finish);
            List<DtoMcGrowUpInfo> mc = GrowUpQuestAboutMcList.FindAll(am => am.Status == QuestStatus.Finish);
            GrowUpRedPoint = reach.Count + mc.Count;

            List<DtoQuestInfo> flash = FlashQuestList.FindAll(flash1 => flash1.Status == QuestStatus.Finish);
            FlashRedPoint = flash.Count;

            this.ExIssueEvent(EventCode.RedPoint_TaskUpdate);
        }

        private QuestManager() {

        }



        /// <summary>
        /// 在第一次登陆的时候会调用到
        /// </summary>
        public static QuestManager Instance {
            get {
                // Creates the manager lazily on first read; the constructor is private, so this is
                // the only way to get one.
                return _instance ?? (_instance = new QuestManager());
            }
        }

        public static void SetToFrame() {
            // Guards against a second registration; a repeat call only logs and leaves the
            // existing manager as it is.
            if (!RyAbsFrame.IsSetManager<QuestManager>()) {
                var manager = Instance;
                manager.Init();
                RyAbsFrame.SetRyManager(manager);
            }
            else {
                RyDebuger.Log(Instance + " is Inited");
            }
        }


        protected override void RegisterCareEvent() {
            // Must come before any aspect is created, since CreatAopFromDic for flash quests asks
            // staticQuestData for the target type.
            staticQuestData = RyAbsFrame.GetRyData<StaticQuestData>();
            // Builds both type dictionaries before the loop-update handler is subscribed, so the
            // first update already finds the aspect classes.
            GetQuestByReflection();

            this.ExWatchEvent(EventCode.Logic_OpsatAopBefore, OpsatAopBefore);
            this.ExWatchEvent(EventCode.Logic_OpsatAopAfter, OpsatAopAfter);
            this.ExWatchEvent(Rycommon.Event.RyEventCode.App_ReturnInit, OnReturnInit);
            this.ExWatchEvent(EventCode.Data_LoopUpdate, OnLoopUpdate);

            this.ExWatchEvent(EventCode.Quest_FlashDoneOne, OnFlashDoneOne);
            this.ExWatchEvent(EventCode.Quest_GrowUpAboutMcDoneOne, OnQuestDoneOne);
            this.ExWatchEvent(EventCode.Quest_GrowUpReachLevelDoneOne, OnReachLevelDoneOne);
            this.ExWatchEvent(EventCode.Quest_DailyDoneOne, OnDailyDoneOne);


            // Rebuilt with null dtos each time this runs; ToDictionary throws ArgumentException if
            // two title rows share an Index.
            ReachLevelTableAndDtoDic = RyLocalDataWrapper<LD_McTitleTable>.AllData.ToDictionary(item => item.Index, item => new ReachLevelTableAndDto(item));
            StaticGrowUpAboutMcRuleTableList = RyLocalDataWrapper<LD_StaticGrowUpAboutMcRuleTable>.AllData;
        }


        /// <summary>
        /// Replaces the stored flash entry whose Id matches the event's record, then refreshes red
        /// points and tells the view; an Id not in the list is ignored.
        /// </summary>
        private void OnFlashDoneOne(RyEventData eventData) {
            DtoQuestInfo dto = eventData.Data as DtoQuestInfo;
            int index = FlashQuestList.FindIndex((item) => {
                return item.Id == dto.Id;
            });
            if (index != -1) {

                FlashQuestList[index] = dto;
                CalRedPoint();
                this.ExIssueEvent(EventCode.Data_FlashQuestUpdate);
            }
        }
        /// <summary>
        /// Same replace-by-Id as the flash handler, but only red points are recomputed; no
        /// list-update event is issued here.
        /// </summary>
        private void OnQuestDoneOne(RyEventData eventData) {
            DtoMcGrowUpInfo dto = eventData.Data as DtoMcGrowUpInfo;
            int index = GrowUpQuestAboutMcList.FindIndex(item => item.Id == dto.Id);
            if (index != -1) {

                GrowUpQuestAboutMcList[index] = dto;
                CalRedPoint();
            }
        }

        private void OnReachLevelDoneOne(RyEventData eventData) {
            DtoGrowUpReachLevelInfo dto = eventData.Data as DtoGrowUpReachLevelInfo;
            int index = GrowUpQuestReachLevelList.FindIndex(item => item.Id == dto.Id);
            if (index != -1) {
                GrowUpQuestReachLevelList[index] = dto;
                // Keeps the title dictionary pointing at the new record so OnClickGrowUpReachLevel
                // sees the updated status.
                ReachLevelTableAndDtoDic[dto.TitleTabelIndex].DtoReachLevelInfo = dto;
                CalRedPoint();
            }
        }

        private void OnDailyDoneOne(RyEventData eventData) {
            DtoDailyQuest dto = eventData.Data as DtoDailyQuest;
            int index = DailyQuestList.FindIndex((item) => {
                return item.Id == dto.Id;
            });
            if (index != -1) {
                DailyQuestList[index] = dto;
                CalRedPoint();
                this.ExIssueEvent(EventCode.Data_DailyQuestUpdate);
            }
        }

        //获取所有继承了IAopQuestBefore或者IAopQuestAfter接口的类型
        private void GetQuestByReflection() {
            // Only types in the executing assembly are found; aspect classes defined elsewhere are
            // never registered.
            Assembly asm = Assembly.GetExecutingAssembly();


            Dictionary<string, System.Type> beforeTypeDic = asm.GetTypeDictionary<IAopQuestBefore>();
            Dictionary<string, System.Type> afterTypeDic = asm.GetTypeDictionary<IAopQuestAfter>();

            AddTypeToDic<IAopQuestBefore>(beforeTypeDic, ref QuestInstanceBeforeDic);
            AddTypeToDic<IAopQuestAfter>(afterTypeDic, ref QuestInstanceAfterDic);


        }


        /// <summary>
        /// Creates a throwaway instance of each type just to read its keys, so every aspect class
        /// needs a parameterless constructor or Activator.CreateInstance throws. A pair already
        /// present is skipped, so each pair maps to exactly one type.
        /// </summary>
        private void AddTypeToDic<T>(Dictionary<string, System.Type> dic, ref Dictionary<QuestType, Dictionary<QuestTargetType, System.Type>> questInstanceDic) where T : IAbsAopQuest {

            foreach (var kv in dic) {

                object obj = Activator.CreateInstance(kv.Value);
                T quest = (T)obj;
                if (!questInstanceDic.ContainsKey(quest.questType)) {
                    questInstanceDic.Add(quest.questType, new Dictionary<QuestTargetType, System.Type>() { { quest.questTargetType, kv.Value } });
                }
                else if (!questInstanceDic[quest.questType].ContainsKey(quest.questTargetType)) {
                    questInstanceDic[quest.questType].Add(quest.questTargetType, kv.Value);
                }
            }
        }

        /// <summary>
        /// Passes the protocol to each before-aspect in the order they were created; an empty list
        /// makes this a no-op.
        /// </summary>
        private void OpsatAopBefore(RyEventData eventData) {
            RyAbsProtocol protocol = eventData.Data as RyAbsProtocol;
            questBefores.ForEach(quest => {
                quest.AopHandle(protocol);
            });
        }
        private void OpsatAopAfter(RyEventData eventData) {
            RyAbsProtocol protocol = eventData.Data as RyAbsProtocol;
            questAfters.ForEach((quest) => {
                quest.AopHandle(protocol);
            });
        }

        /// <summary>
        /// Quest lists and title dictionary entries are not touched here; the next loop update
        /// replaces the lists.
        /// </summary>
        private void OnReturnInit(RyEventData eventData) {
            questBefores.Clear();
            questAfters.Clear();
            DailyQuestDictionary.Clear();
            DailyRedPoint = 0;
            GrowUpRedPoint = 0;
            FlashRedPoint = 0;
        }
        /// <summary>
        /// Replaces all four lists with the update's data, binds reach-level records to their title
        /// rows, decides whether to create aspects, then rebuilds the daily dictionary and notifies
        /// the views.
        /// </summary>
        private void OnLoopUpdate(RyEventData eventData) {
            DtoLoopUpdate loopUpdate = eventData.Data as DtoLoopUpdate;

            List<DtoDailyQuest> daily = loopUpdate.DailyQuestFinishList;
            DailyQuestList = daily;
            FlashQuestList = loopUpdate.FlashQuestFinishList;
            GrowUpQuestAboutMcList = loopUpdate.GrowUpQuestAboutMcList;
            GrowUpQuestReachLevelList = loopUpdate.GrowUpQuestReachLevel;

            GrowUpQuestReachLevelList.ForEach(grow => {
                ReachLevelTableAndDtoDic[grow.TitleTabelIndex].DtoReachLevelInfo = grow;
            });
            //创建新的Aop
            if (DailyQuestDictionary.Count == 0) {
                CreatNewAop(loopUpdate);
            }
            else if (daily.Count > 0) {
                // Only the first daily entry is checked against the previous set. If the old
                // dictionary held Id 5 under its type and the new first entry has Id 9, isNew is
                // true and aspects are built again. Enum.Parse throws ArgumentException on a name
                // that is not a QuestTargetType.
                QuestTargetType type = (QuestTargetType)Enum.Parse(typeof(QuestTargetType), daily[0].DailyQuestType);
                bool isNew = !DailyQuestDictionary.ContainsKey(type) || !DailyQuestDictionary[type].Exists(da => da.Id == daily[0].Id);
                if (isNew) {
                    CreatNewAop(loopUpdate);
                }
            }
            // Runs after the isNew check because that check must read the previous update's
            // dictionary before it is cleared.
            MakeDailyDic(daily);

            this.ExIssueEvent(EventCode.Quest_DailyNewData);
            CalRedPoint();
        }

        /// <summary>
        /// Reach-level grow-up quests get no aspects; only daily, flash and about-Mc lists are
        /// passed to CreatAop.
        /// </summary>
        private void CreatNewAop(DtoLoopUpdate loopUpdate) {
            CreatAop(loopUpdate.DailyQuestFinishList);
            CreatAop(loopUpdate.FlashQuestFinishList, QuestType.Flash);
            CreatAop(loopUpdate.GrowUpQuestAboutMcList, QuestType.GrowUp);
        }

        /// <summary>
        /// Groups daily quests by the target type parsed from DailyQuestType and issues one
        /// Quest_DailyDataUpdate per quest, in list order.
        /// </summary>
        private void MakeDailyDic(List<DtoDailyQuest> daily) {
            DailyQuestDictionary.Clear();
            daily.ForEach(item => {
                QuestTargetType type = (QuestTargetType)Enum.Parse(typeof(QuestTargetType), item.DailyQuestType);
                if (DailyQuestDictionary.ContainsKey(type)) {
                    DailyQuestDictionary[type].Add(item);
                }
                else {
                    DailyQuestDictionary.Add(type, new List<DtoDailyQuest>() { item });
                }
                this.ExIssueEvent(EventCode.Quest_DailyDataUpdate, item);
            });
        }

        private void CreatAop(List<DtoQuestInfo> questList, QuestType type) {
            questList.ForEach(quest => {
                CreatAopFromDic(true, QuestInstanceBeforeDic, quest, type);
                CreatAopFromDic(false, QuestInstanceAfterDic, quest, type);
            });
        }

        private void CreatAop(List<DtoMcGrowUpInfo> questList, QuestType type) {
            questList.ForEach(quest => {
                CreatAopFromDic(true, QuestInstanceBeforeDic, quest, type);
                CreatAopFromDic(false, QuestInstanceAfterDic, quest, type);
            });
        }

        private void CreatAop(List<DtoDailyQuest> dailyQuests) {
            dailyQuests.ForEach(daily => {
                CreatAopFromDic(true, QuestInstanceBeforeDic, daily);
                CreatAopFromDic(false, QuestInstanceAfterDic, daily);
            });
        }

        /// <summary>
        /// Returns silently when the quest type or the resolved target type has no registered
        /// class. Otherwise creates a fresh instance, Init gives it the type, target and record,
        /// and it joins the before or after list by isBefore.
        /// </summary>
        private void CreatAopFromDic(bool isBefore, Dictionary<QuestType, Dictionary<QuestTargetType, System.Type>> dic, DtoQuestInfo info, QuestType type) {
            if (!dic.ContainsKey(type)) {
                return;
            }
            QuestTargetType targetType = staticQuestData.GetQuestTargetType(info, type);

            if (!dic[type].ContainsKey(targetType)) {
                return;
            }
            IAbsAopQuest quest = (Activator.CreateInstance(dic[type][targetType])) as IAbsAopQuest;
            quest.Init(type, targetType, info);

            if (isBefore) {
                questBefores.Add(quest as IAopQuestBefore);
            }
            else {
                questAfters.Add(quest as IAopQuestAfter);
            }
        }

        private void CreatAopFromDic(bool isBefore, Dictionary<QuestType, Dictionary<QuestTargetType, System.Type>> dic, DtoMcGrowUpInfo info, QuestType type) {
            if (!dic.ContainsKey(type)) {
                return;
            }
            // About-Mc quests carry the target type as an integer, cast straight to the enum.
            QuestTargetType targetType = (QuestTargetType)info.EnumNum;

            if (!dic[type].ContainsKey(targetType)) {
                return;
            }
            IAbsAopQuest quest = (Activator.CreateInstance(dic[type][targetType])) as IAbsAopQuest;
            quest.Init(type, targetType, info);
            if (isBefore) {
                questBefores.Add(quest as IAopQuestBefore);
            }
            else {
                questAfters.Add(quest as IAopQuestAfter);
            }
        }

        /// <summary>
        /// Daily quests are always filed under QuestType.Daily, with the target type parsed from
        /// the quest's DailyQuestType name.
        /// </summary>
        private void CreatAopFromDic(bool isBefore, Dictionary<QuestType, Dictionary<QuestTargetType, System.Type>> dic, DtoDailyQuest daily) {
            if (!dic.ContainsKey(QuestType.Daily)) {
                return;
            }
            QuestTargetType targetType = (QuestTargetType)Enum.Parse(typeof(QuestTargetType), daily.DailyQuestType);
            if (!dic[QuestType.Daily].ContainsKey(targetType)) {
                return;
            }
            IAbsAopQuest quest = (Activator.CreateInstance(dic[QuestType.Daily][targetType])) as IAbsAopQuest;
            quest.Init(QuestType.Daily, targetType, daily);

            if (isBefore) {
                questBefores.Add(quest as IAopQuestBefore);
            }
            else {
                questAfters.Add(quest as IAopQuestAfter);
            }
        }

        /// <summary>
        /// Claims a flash reward. On success the user data is replaced, the record is marked
        /// GotAward in place, red points and views update, and the award is read from the static
        /// flash row whose Id equals info.QuestId. Any other error code does nothing here.
        /// </summary>
        private void RequestGetFlashAward(DtoQuestInfo info) {
            RyAbsProtocol.Init(McLogicCode.Quest_RequestGetFlash, info)
                .SetIsCloseOpsat(false)
                .SendProtocol((p) => {
                    if (p.ErrorCode == (ushort)RyErrorCode.Common_Success) {
                        DtoUserExtend dtoUserExtend = p.GetMessage<DtoUserExtend>();
                        RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend = dtoUserExtend;
                        LD_StaticFlashQuestTable table = staticQuestData.FlashTables.Find((item) => {
                            return item.Id == info.QuestId;
                        });
                        info.Status = QuestStatus.GotAward;
                        CalRedPoint();
                        this.ExIssueEvent(EventCode.Data_FlashQuestUpdate);
                        RyAbsFrame.GetRyModule<RyAbsHttpModule>().ForceClose();
                        List<AwardInfo> awards = McUsing.GetListByAwardNum(
                            table.ExpAward,
                            table.GoldAward,
                            table.IntellectAward,
                            table.StaminaAward
                        );
                        this.ExIssueEvent(EventCode.View_OpenShowAwards, awards);
                    }
                });
        }
        /// <summary>
        /// Claims a daily reward by sending the quest id. On success the award amounts come from
        /// the daily record itself, and OnScuess runs before the award view is opened.
        /// </summary>
        private void RequestGetDailyAward(DtoDailyQuest daily, Action OnScuess = null) {
            RyAbsProtocol.Init(McLogicCode.Quest_RequestGetDaily)
                .SetIsCloseOpsat(false)
                .AppendData("id", daily.Id)
                .SendProtocol((protocol) => {
                    if (protocol.ErrorCode == (ushort)RyErrorCode.Common_Success) {
                        DtoUserExtend dtoUserExtend = protocol.GetMessage<DtoUserExtend>();
                        RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend = dtoUserExtend;
                        daily.Status = QuestStatus.GotAward;
                        CalRedPoint();
                        this.ExIssueEvent(EventCode.Data_DailyQuestUpdate);
                        RyAbsFrame.GetRyModule<RyAbsHttpModule>().ForceClose();
                        List<AwardInfo> awards = McUsing.GetListByAwardNum(
                            daily.ExpAward,
                            daily.GoldAward,
                            daily.IntellectAward,
                            daily.StaminaAward
                        );
                        if (OnScuess != null)
                            OnScuess();

                        this.ExIssueEvent(EventCode.View_OpenShowAwards, awards);
                    }

                });
        }

        /// <summary>
        /// Routes a daily cell click by status: NotFinish jumps through the quest's aspect, Finish
        /// requests the reward, GotAward does nothing.
        /// </summary>
        public void OnDailyCellClick(GridItemBase itemBase, Action OnGetAwardSuccess = null) {
            DtoDailyQuest daily = itemBase.data as DtoDailyQuest;
            McUsing.SendSoundEffect(this, "soundeffect_click_new");
            switch (daily.Status) {
                case QuestStatus.NotFinish:
                    // The after-list is searched before the before-list; if neither holds an
                    // aspect for this Daily Id, an error is logged and no jump happens.
                    IAbsAopQuest quest= questAfters.Find(item => item.questType == QuestType.Daily && item.Id == daily.Id);
                    if (quest == null) {
                        quest = questBefores.Find(item => item.questType == QuestType.Daily && item.Id == daily.Id);
                        if (quest == null) {
                            RyDebuger.LogError(string.Format("找不到指定的切面，任务id为{0}", daily.Id));
                            return;
                        }
                    }
                    // Stores the task view as the jump origin before the aspect switches views.
                    RyAbsFrame.GetRyData<ExtraData>().SaveData("ComeFrom", ImplViewId.ViewTask.Literals);
                    quest.OnClickJump();
                    break;
                case QuestStatus.Finish:
                    RequestGetDailyAward(daily, OnGetAwardSuccess);
                    break;
                case QuestStatus.GotAward:
                    break;
            }
        }

        /// <summary>
        /// Same status routing as the daily click, using Flash aspects and the flash reward
        /// request.
        /// </summary>
        public void OnFlashCellClick(GridItemBase itemBase) {
            DtoQuestInfo quest = itemBase.data as DtoQuestInfo;
            McUsing.SendSoundEffect(this, "soundeffect_click_new");
            switch (quest.Status) {
                case QuestStatus.NotFinish:
                    IAbsAopQuest aop = questAfters.Find(item => item.questType == QuestType.Flash && item.Id == quest.Id);
                    if (aop == null) {
                        aop = questBefores.Find(item => item.questType == QuestType.Flash && item.Id == quest.Id);
                        if (aop == null) {
                            RyDebuger.LogError(string.Format("找不到指定的切面，任务id为{0}", quest.Id));
                            return;
                        }
                    }
                    RyAbsFrame.GetRyData<ExtraData>().SaveData("ComeFrom", ImplViewId.ViewTask.Literals, false);
                    aop.OnClickJump();
                    break;
                case QuestStatus.Finish:
                    RequestGetFlashAward(quest);
                    break;
                case QuestStatus.GotAward:
                    break;
            }
        }

        /// <summary>
        /// Claims or explains a reach-level title. A cell without a title row returns after the
        /// click sound.
        /// </summary>
        public void OnClickGrowUpReachLevel(GridItemBase itemBase) {
            LD_McTitleTable table = itemBase.data as LD_McTitleTable;
            McUsing.SendSoundEffect(this, "soundeffect_click_new");
            if (table == null)
                return;
            DtoGrowUpReachLevelInfo dto = ReachLevelTableAndDtoDic[table.Index].DtoReachLevelInfo;
            // A null dto means the level was not reached or no loop update has delivered it yet,
            // so only a tip is shown.
            if (dto == null) {
                this.ExIssueEvent(EventCode.View_CreateFloatTip, "请加油");
                RyDebuger.LogError("没有dto说明没有达到这个等级或者说到达了但是下一个循环没有来");
                return;
            }
            switch (dto.Status) {
                case QuestStatus.NotFinish:
                    this.ExIssueEvent(EventCode.View_CreateFloatTip, "请加油");
                    break;
                case QuestStatus.Finish:
                    RequestGetGrowUpReachLevel(dto);
                    break;
                case QuestStatus.GotAward:
                    this.ExIssueEvent(EventCode.View_CreateFloatTip, "已领取");
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// For NotFinish, EnumNum 14 opens the McName plus "_ice_level_select" level as Classisc,
        /// and 15 or 16 opens McName plus "_fire_level_select" as Dare; with McName "Abc" and 14
        /// the level is "Abc_ice_level_select". Other values do nothing on click.
        /// </summary>
        public void OnClickGrowUpAboutMc(GridItemBase itemBase) {
            DtoMcGrowUpInfo dto = itemBase.data as DtoMcGrowUpInfo;
            McUsing.SendSoundEffect(this, "soundeffect_click_new");
            switch (dto.Status) {
                case QuestStatus.NotFinish:

                    if (dto.EnumNum == 14) {
                        // The grow-up tab and jump origin are saved before the level request.
                        RyAbsFrame.GetRyData<ExtraData>().SaveData("TaskTab", ViewTaskTab.GrowUp);
                        RyAbsFrame.GetRyData<ExtraData>().SaveData("ComeFrom", ImplViewId.ViewTask.Literals);
                        McLevelDataInfo mcLevel = new McLevelDataInfo(dto.McName + "_ice_level_select", PassLevelType.Classisc, -99, McLoadType.Normal);
                        
                        RyAbsFrame.GetRyManager<global::Manager.McSceneClickManager>()
                                          .SendRequestMcLevel( mcLevel); 
                    }
                    else if (dto.EnumNum == 16 || dto.EnumNum == 15) {
                        RyAbsFrame.GetRyData<ExtraData>().SaveData("TaskTab", ViewTaskTab.GrowUp);
                        RyAbsFrame.GetRyData<ExtraData>().SaveData("ComeFrom", ImplViewId.ViewTask.Literals);
                        McLevelDataInfo mcLevel = new McLevelDataInfo(dto.McName + "_fire_level_select", PassLevelType.Dare, -99, McLoadType.Normal);
                       
                        RyAbsFrame.GetRyManager<global::Manager.McSceneClickManager>()
                                          .SendRequestMcLevel( mcLevel); 
                    }

                    break;
                case QuestStatus.Finish:
                    RequestGetGrowUpAboutMc(dto);
                    break;
                case QuestStatus.GotAward:
                    break;
            }

        }

        //领取成长任务达到等级
        private void RequestGetGrowUpReachLevel(DtoGrowUpReachLevelInfo info) {
            RyAbsProtocol.Init(McLogicCode.Quest_RequestGetGrowUpReachLevel)
                .SetIsCloseOpsat(false)
                .AppendData("index", info.Id)
                .SendProtocol(protocol => {
                    protocol.ErrorCode.Swith(protocol)
                        .Case((ushort)McErrorCode.Quest_GrowUpReachLevelDontExit, (de) => {
                            this.ExIssueEvent(EventCode.View_CreateFloatTip, "没有这个任务记录");
                        })
                        .Case((ushort)RyErrorCode.Common_Success, s => {
                            // The record is marked GotAward in place before red points are
                            // recomputed, so the count drops by one.
                            info.Status = QuestStatus.GotAward;

                            CalRedPoint();
                            this.ExIssueEvent(EventCode.Quest_GrowUpReachLevelUpdate, info);
                            DtoUserExtend dtoUserExtend = s.GetMessage<DtoUserExtend>();
                            RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend = dtoUserExtend;
                            RyAbsFrame.GetRyModule<RyAbsHttpModule>().ForceClose();
                            LD_McTitleTable titleTable = RyAbsFrame.GetRyData<StaticMcTitleData>()
                                                                   .McTitleList.Find(item => item.Index == info.TitleTabelIndex);

                            List<AwardInfo> awards = new List<AwardInfo>();
                            // A title with a named Mc award gives that single award; a title whose
                            // McAwardENG is "None" gives gold, intellect and stamina with no
                            // experience.
                            if (!titleTable.McAwardENG.Equals("None")) {
                                awards.Add(new AwardInfo(titleTable.McAwardENG));
                            }
                            else {
                                awards = McUsing.GetListByAwardNum(
                                   0,
                                   titleTable.Gold,
                                   titleTable.Intellect,
                                   titleTable.Stamina
                               );
                            }
                            this.ExIssueEvent(EventCode.View_OpenShowAwards, awards);
                        })
                        .Default();
                });
        }
        //领取成长任务关于美眉
        private void RequestGetGrowUpAboutMc(DtoMcGrowUpInfo info) {
            // Sends the whole record; on success marks it GotAward, refreshes red points and user
            // data, and reads the award from the rule row whose McName matches the record's.
            RyAbsProtocol.Init(McLogicCode.Quest_RequestGetGrowUpAboutMc, info)
                 .SetIsCloseOpsat(false)
                .SendProtocol(protocol => {
                    protocol.ErrorCode.Swith(protocol)
                        .Case((ushort)RyErrorCode.Common_Success, s => {
                            info.Status = QuestStatus.GotAward;
                            CalRedPoint();
                            this.ExIssueEvent(EventCode.Quest_GrowUpAboutMcUpdate, info);
                            DtoUserExtend dtoUserExtend = s.GetMessage<DtoUserExtend>();
                            RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend = dtoUserExtend;
                            RyAbsFrame.GetRyModule<RyAbsHttpModule>().ForceClose();
                            LD_StaticGrowUpAboutMcRuleTable staticGrow = StaticGrowUpAboutMcRuleTableList
                                                                        .Find(item => item.McName.Equals(info.McName));

                            List<AwardInfo> awards = McUsing.GetListByAwardNum(
                                   staticGrow.ExpAward,
                                   staticGrow.GoldAward,
                                   staticGrow.IntellectAward,
                                   staticGrow.StaminaAward
                            );
                            this.ExIssueEvent(EventCode.View_OpenShowAwards, awards);
                        })
                        .Default();
                }
               );
        }

    }
}
