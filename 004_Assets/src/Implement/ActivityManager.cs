/*
 * Keeps the player's activity list and quest states on the client, counts quests that are done but
 * not yet claimed as a red-point total, and sends a quest button press either to that quest type's
 * handler or to an award claim request. Quest handlers are built once by reflection over the
 * IActivityQuest types in the executing assembly and keyed by their activityType. The list is
 * replaced whenever a Data_LoopUpdate event arrives and cleared on App_ReturnInit. It is also
 * edited locally when CheckUnlockMc matches or an award is granted, and each change recounts the
 * red points and raises an update event. It also downloads the small activity images and calls one
 * callback after every download has ended.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using static Com.Dorvilio.Model.McProtobufMessage;
using Rycommon;
using Rycommon.Attribute;
using Rycommon.BaseType.InheritEnum;
using Rycommon.Debug;
using Rycommon.Event;
using Rycommon.Utility;
using Velmelor.Data;
using Velmelor.Enum;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.Il8n;
using Velmelor.LocalData;
using Velmelor.Manager;
using Velmelor.Net;
using Share_mc.Protocol;
using UnityEngine;
using Implement.View;
using Velmelor.View;
using Object = UnityEngine.Object;

namespace Implement
{
    public sealed class ActivityManager : RyAbsManager
    {
        [ThreadStatic]
        private static ActivityManager _instance;

        public static ActivityManager Instance
        {
            get { return _instance ?? (_instance = new ActivityManager()); }
        }

        /// <summary>
        /// Only the first call initializes the shared instance and registers it with the frame;
        /// later calls only log, so Init and event registration do not run twice.
        /// </summary>
        public static void SetToFrame()
        {
            //SetToFrame调用之前先判断一下，防止重复初始化和设置
            if (!RyAbsFrame.IsSetManager<ActivityManager>())
            {
                var activityManager = Instance;

                activityManager.Init();

                RyAbsFrame.SetRyManager(activityManager);
            }
            else
            {
                RyDebuger.Log(Instance + " is Inited");
            }
        }

        /// <summary>
        /// The field initializer runs once when the instance is created, so the server URL is read
        /// at that point; image names are appended to this prefix.
        /// </summary>
        private readonly string ActivityAssetRootPath = RyAppDataModel.ServerUrl + "ActivityLittleIMG/";

        public List<LocalActivityTexture> LocalActivityTextureList = new List<LocalActivityTexture>();

        public List<DtoActivityInfo> ActivityList = new List<DtoActivityInfo>();

        private List<LD_ActivityQuestNameTable> Ld_ActivityQuestNameTableList;

        /// <summary>
        /// Holds one handler per ActivityType. OnClickActivityQuestEnsure indexes it directly, so
        /// every quest type that can be in NotFinish state needs a handler here.
        /// </summary>
        public Dictionary<ActivityType, IActivityQuest> ActivityQuestDic = new Dictionary<ActivityType, IActivityQuest>();

        /// <summary>
        /// Number of quests in Finish status (done but award not yet claimed) across all
        /// activities, recomputed by UpdateRedPoint.
        /// </summary>
        public int RedPointNum;

        private ActivityManager()
        {
        }

        /// <summary>
        /// 是否存在首充活动
        /// </summary>
        public bool isHaveFirstPayActivity => ActivityList.Any(ac => ac.ActivityQuestList.Any(quest => quest.ActivityQuestEnumNum == (int) ActivityType.FirstPay));

        protected override void RegisterCareEvent()
        {
            // The name table is loaded here so that GetActivityQuestName can search it.
            Ld_ActivityQuestNameTableList = RyLocalDataWrapper<LD_ActivityQuestNameTable>.AllData;

            this.ExWatchEvent(RyEventCode.App_ReturnInit, OnReturnInit);

            this.ExWatchEvent(EventCode.Data_LoopUpdate, OnLoopUpdate);

            GetInterfaceAndInit();

        }

        private void GetInterfaceAndInit()
        {
            ActivityQuestDic = new Dictionary<ActivityType, IActivityQuest>();

            // Each type found must have a parameterless constructor for Activator.CreateInstance.
            // Dictionary.Add throws if two classes report the same activityType, so only one class
            // may handle each type.
            var typeDictionary = RyReflection.GetTypeDictionary<IActivityQuest>(Assembly.GetExecutingAssembly());

            foreach (var type in typeDictionary.Values)
            {
                var quest = Activator.CreateInstance(type) as IActivityQuest;
                ActivityQuestDic.Add(quest.activityType, quest);
            }
        }

        void OnLoopUpdate(RyEventData eventData)
        {
            var LoopData = eventData.Data as DtoLoopUpdate;

            // The server snapshot replaces the whole list rather than merging with it, so local
            // edits from CheckUnlockMc or award claims are overwritten by the next loop update.
            ActivityList = LoopData.ActivityInfoList;

            UpdateRedPoint();

            this.ExIssueEvent(EventCode.Data_ActivityAllQuestUpdate, null);

        }

        public void UpdateRedPoint()
        {
            if (ActivityList.Count == 0)
            {

                RedPointNum = 0;
            }
            else
            {
                // Sums the Finish quests of every activity; NotFinish and GotAward quests are not
                // counted. For example, activities with 1 and 2 Finish quests give RedPointNum 3.
                int num = 0;
                ActivityList.ForEach(activity =>
                {
                    num += activity.ActivityQuestList.FindAll(ac => ac.Status == QuestStatus.Finish).Count;
                });

                RedPointNum = num;
            }

        }


        void OnReturnInit(RyEventData eventData)
        {
            RedPointNum = 0;
            ActivityList.Clear();
        }

        /// <summary>
        /// Asks the server for a quest's award. Other error codes fall through to Default(null).
        /// </summary>
        void RequestGetActivityAward(DtoActivityQuestInfo info)
        {
            RyAbsProtocol.Init(McLogicCode.Activity_RequestGetAward, info).SetIsCloseOpsat(false).SendProtocol(protocol =>
          {
              protocol.ErrorCode.Swith(protocol)
                  .Case(RyErrorCode.Common_Success.Value, s =>
                  {
                      // The quest is set to GotAward before the recount, so the claimed quest
                      // drops out of the red-point total before listeners are told.
                      info.Status = QuestStatus.GotAward;
                      UpdateRedPoint();
                      this.ExIssueEvent(EventCode.Data_ActivityQuestDataUpdate, info);
                      var userExtend = s.GetMessage<DtoUserExtend>();
                      // Replaces the stored user extension data with the copy returned by the
                      // server.
                      RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend = userExtend;

                      //刷新完本地数据后关闭http
                      RyAbsFrame.GetRyModule<RyAbsHttpModule>().ForceClose();

                      var awardInfos = McUsing.GetListByAwardNum(0, info.GoldAward, info.IntellectAward, info.StaminaAward, info.ItemAwardList);

                      this.ExIssueEvent(EventCode.View_OpenShowAwards, awardInfos);



                  }).Case(McErrorCode.Activity_RecordNotExit.Value, ne =>
                  {
                      // A missing record only closes the connection and shows a floating tip; the
                      // quest state is left as it was.
                      RyAbsFrame.GetRyModule<RyAbsHttpModule>().ForceClose();

                      this.ExIssueEvent(RyEventCode.View_CreateFloatTip, "记录不存在");
                  }).Default(null);
          });

        }


        /// <summary>
        /// For NotFinish, the activity view id and the quest are saved in ExtraData under ComeFrom
        /// and ComeFromData before the quest's handler takes over. Finish claims the award, and any
        /// other status does nothing.
        /// </summary>
        public void OnClickActivityQuestEnsure(DtoActivityQuestInfo info)
        {
            //GoToDo
            if (info.Status == QuestStatus.NotFinish)
            {
                RyAbsFrame.GetRyData<ExtraData>().SaveData("ComeFrom", ImplViewId.ViewActivity.Literals, true);
                RyAbsFrame.GetRyData<ExtraData>().SaveData("ComeFromData", info, true);

                ActivityQuestDic[(ActivityType)info.ActivityQuestEnumNum].GoDoQuest(info);
            }
            //GetAward
            else if (info.Status == QuestStatus.Finish)
            {
                RequestGetActivityAward(info);
            }

        }

        /// <summary>
        /// Matches the enum member's name against EnumName in the local table and returns an empty
        /// string when no row matches. For example, the value of ActivityType.FirstPay looks up the
        /// row whose EnumName is "FirstPay".
        /// </summary>
        public string GetActivityQuestName(int typeNum)
        {
            var type = ((ActivityType)typeNum).ToString();

            var ld = Ld_ActivityQuestNameTableList.Find(item => item.EnumName.Equals(type));

            return ld == null ? string.Empty : ld.ContentChn;
        }

        public string GetActivityMcName(int activityID)
        {
            // Uses the first activity with that ID.
            var ac = ActivityList.Find(activity => activity.ActivityID == activityID);

            return ac.McName;
        }


        public void GetActivityTexture(Action onFinish)
        {
            var il8NVersion = RyAbsFrame.GetRyModule<RyAbsIl8NModule>().CurrentVersion;

            // The list is rebuilt on each call. It only includes activities whose ActivityTexture
            // is non-empty and not the literal "NULL".
            LocalActivityTextureList = ActivityList.Where(ac => !ac.ActivityTexture.IsNullOrEmpty() && !ac.ActivityTexture.Equals("NULL")).Select(ac => new LocalActivityTexture(ac, il8NVersion)).ToList();

            // With no images to fetch, onFinish runs at once, so callers get their callback either
            // way.
            if (LocalActivityTextureList.Count == 0)
            {
                if (onFinish != null)
                    onFinish();
                return;
            }

            // Each download coroutine decrements this shared counter when it ends, whether or not
            // it succeeded, so onFinish runs once after the last one. For example, three entries
            // count 3, 2, 1, 0 and fire on the third finish.
            int remaining = LocalActivityTextureList.Count;
            LocalActivityTextureList.ForEach(lat =>
            {
                RyAbsFrame.StaticStartCoroutine(GetActivityLittleTexture(lat, texture =>
                {
                    lat.texture = texture;
                }, () =>
                {
                    if (--remaining == 0 && onFinish != null)
                        onFinish();
                }));
            });



        }

        /// <summary>
        /// Affects activities with this McName whose UnLockMc quest is still NotFinish. Each one
        /// has that quest marked Finish and its FinishAllActivityQuest counter advanced. That
        /// counter quest becomes Finish only when progress equals TargetNum exactly. Red points and
        /// listeners are updated only if at least one activity matched.
        /// </summary>
        public void CheckUnlockMc(string mcName)
        {
            var list = ActivityList.FindAll(ac => ac.McName.Equals(mcName) && ac.ActivityQuestList.Any(at => at.ActivityQuestEnumNum == (int)ActivityType.UnLockMc && at.Status == QuestStatus.NotFinish));

            if (list.Count > 0)
            {


                list.ForEach(ac =>
                {
                    var activityQuest = ac.ActivityQuestList.Find(aq => aq.ActivityQuestEnumNum == (int)ActivityType.UnLockMc);

                    activityQuest.Progess = activityQuest.Progess + 1;

                    activityQuest.Status = QuestStatus.Finish;

                    var welfareQuest = ac.ActivityQuestList.Find(aq => aq.ActivityQuestEnumNum == (int) ActivityType.FinishAllActivityQuest);

                    if (welfareQuest != null)
                    {
                        welfareQuest.Progess = welfareQuest.Progess + 1;

                        if (welfareQuest.Progess == welfareQuest.TargetNum)
                        {
                            welfareQuest.Status = QuestStatus.Finish;
                        }
                    }
                });
                
                RyAbsFrame.GetRyManager<ActivityManager>().UpdateRedPoint();

                this.ExIssueEvent(EventCode.Data_ActivityAllQuestUpdate, null);
            }
        }

        IEnumerator GetActivityLittleTexture(LocalActivityTexture lat, Action<Texture> onGetTexture, Action onAllFinish)
        {
            var url = ActivityAssetRootPath + lat.textureName;
            var www = new WWW(url);
            yield return www;

            if (www.error == null && www.texture != null)
            {
                var loadTexture = www.texture;
                // Removes the root URL prefix from the name, so root plus "a.png" is named
                // "a.png".
                loadTexture.name = url.Replace(ActivityAssetRootPath, string.Empty);
                onGetTexture(loadTexture);
            }

            if (onAllFinish != null)
            {
                onAllFinish();
            }
        }
    }




}
