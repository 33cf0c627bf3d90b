/*
 * Sets up the application frame. McFrame is a per-thread singleton that overrides the RyAbsFrame
 * setup hooks, registering one module per service (view, scene, asset, log, music, event, local
 * data, Il8N, socket, video, input, timer and HTTP), then the data classes and the managers.
 * InitData also sends a load request for the main scene through the registered event module, so it
 * relies on the event service already being set. At start-up the frame either plays an intro video
 * and waits for it to end, or issues View_InitFirst at once. A flag keeps that event from being
 * raised again after the video has been skipped.
 */
using UnityEngine;
using DG.Tweening;
using Rycommon.Frame;
using System;
using Velmelor.Frame;
using Velmelor.Data;
using Velmelor.View;
using Velmelor.Asset;
using Velmelor.Video;
using static Com.Dorvilio.Model.McProtobufMessage;
using Implement.Manager;
using Implement.Mc.AbsBaseClass;
using Manager;
using Velmelor.Manager;
using Velmelor.Extend;
using Rycommon.Event;
using Velmelor.Il8n;
using Rycommon.Debug;
using Velmelor.Net;
using Velmelor;
using Share_mc.Protocol;
using Velmelor.Input;
using Action = System.Action;

namespace Implement
{
    public sealed class McFrame : RyAbsFrame
    {
        /// <summary>
        /// [ThreadStatic] gives each thread its own copy of this field, so each thread that reads
        /// Instance creates and keeps its own McFrame.
        /// </summary>
        [ThreadStatic]
        private static McFrame m_Instance;
        /// <summary>
        /// Set when the video is skipped; OnStartVideoPlayOver checks it so that View_InitFirst is
        /// issued only once.
        /// </summary>
        private bool isInitFirstVIew;

        /// <summary>
        /// Private, so instances come only from Instance.
        /// </summary>
        private McFrame()
        {

        }

        public static McFrame Instance
        {
            get
            {
                return m_Instance ?? (m_Instance = new McFrame());
            }
        }

        protected override void InitViewService()
        {
            McViewModule.SetToFrame();
        }

        protected override void InitSceneService()
        {
            McSceneModule.SetToFrame();
        }

        protected override void InitAssetService()
        {
            McAbsAssetModule.SetToFrame();
        }

        protected override void InitLogService()
        {
            McConsoleModule.SetToFrame();
        }

        protected override void InitMusicService()
        {
            McMusicModule.SetToFrame();
        }

        protected override void InitEventService()
        {
            McEventModule.SetToFrame();
        }

        protected override void InitLocalDataService()
        {
            McLocalDataModule.SetToFrame();
        }

        protected override void InitIl8NService()
        {
            McIl8NModule.SetToFrame();
        }


        protected override void InitSocketService()
        {
            // Registers the socket module, then creates a SocketDispatcher and calls Init on it;
            // the dispatcher is not kept in a field here.
            McSocketModule.SetToFrame();
            SocketDispatcher dispathcer = new SocketDispatcher();
            dispathcer.Init();
        }

        protected override void InitVideoService()
        {
            // Unlike the other services, the video service is a plain RyAbsVideoModule created and
            // registered directly.
            RyAbsFrame.SetRyModule<RyAbsVideoModule>(new RyAbsVideoModule());
        }

        protected override void InitInputService()
        {
            McInputModule.SetToFrame();
        }

        protected override void InitTimerService()
        {
            McTimerModule.SetToFrame();
        }

        protected override void InitHttpService()
        {
            McHttpModule.SetToFrame();
        }

        protected override void InitData()
        {
            // Asks for the scene_main scene asset by sending an Asset_Load event with this request
            // as its data, before any data class is registered.
            RyAssetRequest request = new RyAssetRequest(RyAssetType.Scene, "scene_main", "scene_main");
            GetRyModule<RyAbsEventModule>().HandleEvent(RyEventCode.Asset_Load, null, this, request);
            // Global and sensitive-word data register themselves; every other data class is handed
            // to RyDataLauncher through its singleton Instance.
            RyGlobalData.SetToFrame();
            RySensitiveWordData.SetToFrame();
            RyDataLauncher<StaticClassicLevelData>.SetToFrame(StaticClassicLevelData.Instance);
            RyDataLauncher<StaticResolutionData>.SetToFrame(StaticResolutionData.Instance);
            RyDataLauncher<StaticUrlData>.SetToFrame(StaticUrlData.Instance);
            RyDataLauncher<StaticShopData>.SetToFrame(StaticShopData.Instance);
            RyDataLauncher<StaticTaskDay>.SetToFrame(StaticTaskDay.Instance);

            RyDataLauncher<McCameraData>.SetToFrame(McCameraData.Instance);
            RyDataLauncher<Implement.Data.McAllPartsData.McAllPartsData>.SetToFrame(Implement.Data.McAllPartsData.McAllPartsData.Instance);
            RyDataLauncher<McDetailData>.SetToFrame(McDetailData.Instance);

            // User, mail, friend, task and billboard data each get both an online and an offline
            // instance; RyDataLauncher decides which one is used.
            RyDataLauncher<AbsUserData>.SetToFrame(UserDataOnline.Instance, UserDataOffLine.Instance);
            RyDataLauncher<AbsMailData>.SetToFrame(MailDataOnline.Instance, MailDataOffline.Instance);
            RyDataLauncher<AbsFriendData>.SetToFrame(FriendDataOnline.Instance, FriendDataOffline.Instance);

            RyDataLauncher<McFormulaData>.SetToFrame(McFormulaData.Instance);

            RyDataLauncher<AbsTaskData>.SetToFrame(TaskDataOnline.Instance, TaskDataOffline.Instance);
            RyDataLauncher<AbsBillboardData>.SetToFrame(BillboardDataOnline.Instance, BillboardDataOffline.Instance);
            RyDataLauncher<SkinData>.SetToFrame(SkinData.Instance);

            RyDataLauncher<McMatchingData>.SetToFrame(McMatchingData.Instance);
            RyDataLauncher<StaticMcSeriesData>.SetToFrame(StaticMcSeriesData.Instance);
            RyDataLauncher<StaticMcTitleData>.SetToFrame(StaticMcTitleData.Instance);
            RyDataLauncher<ExtraData>.SetToFrame(ExtraData.Instance);
            RyDataLauncher<StaticVrRoomData>.SetToFrame(StaticVrRoomData.Instance);
            RyDataLauncher<McThridHeadData>.SetToFrame(McThridHeadData.Instance);

            RyDataLauncher<StaticGradeData>.SetToFrame(StaticGradeData.Instance);

            RyDataLauncher<McCustomFormulaData>.SetToFrame(McCustomFormulaData.Instance);
            RyDataLauncher<GetGoodsData>.SetToFrame(GetGoodsData.Instance);
            RyDataLauncher<PayPlatformSwitchData>.SetToFrame(PayPlatformSwitchData.Instance);
            RyDataLauncher<TipsData>.SetToFrame(TipsData.Instance);


            RyDataLauncher<StaticQuestData>.SetToFrame(StaticQuestData.Instance);
            RyDataLauncher<StaticItemData>.SetToFrame(StaticItemData.Instance);
            RyDataLauncher<NoticeData>.SetToFrame(NoticeData.Instance);
            RyDataLauncher<McWrongControlTipsData>.SetToFrame(McWrongControlTipsData.Instance);

        }

        protected override void InitManager()
        {
            // Each manager registers itself with the frame through its static SetToFrame.
            TaskManager.SetToFrame();
            McCameraManager.SetToFrame();
            McRotateManager.SetToFrame();
            HeartbeatManager.SetToFrame();
            FightManager.SetToFrame();
            UpdateStaminaManager.SetToFrame();
            TweenManager.SetToFrame();
            global::Manager.McSceneClickManager.SetToFrame();
            McGuideManager.SetToFrame();
            LoopNoticeManager.SetToFrame();
            McFormulaManager.SetToFrame();
            RyCustomHeadManager.SetToFrame();
            McSkinManager.SetToFrame();
            McLevelManager.SetToFrame();
            McVisualManager.SetToFrame();

            McCountDownManager.SetToFrame();
            McSelectMcManager.SetToFrame();

            McVrRoomManager.SetToFrame();
            LoginChanelTypeManager.SetToFrame();

            McFormulaTranscribeManager.SetToFrame();
            McCustomFormulaManager.SetToFrame();
            PayManager.SetToFrame();
            QuestManager.SetToFrame();
            ActivityManager.SetToFrame();
            ItemManager.SetToFrame();
            FilmRECManager.SetToFrame();
            NoticeManager.SetToFrame();
            RegularNextViewManager.SetToFrame();

            ClickEffectViewBottomManager.SetToFrame();
            FormulaImgManager.SetToFrame();
            RuntimeVoiceManager.SetToFrame();
            McEndLessManager.SetToFrame();
        }

        protected override void AppStart()
        {
            // Base start-up runs first; the runtime config then decides whether the intro video
            // plays.
            base.AppStart();

            Debug.Log("准备进入开场视频播放函数");
            if (U3dRunTimeConfiger.Instance.RtConfig.IsPlayStartVideo)
            {
                Debug.Log("移动平台视频播放");
                // The configured path has no extension, so .mp4 is appended; OnStartVideoPlayOver
                // is passed as the callback for the end of playback.
                GetRyModule<RyAbsVideoModule>().Play(U3dRunTimeConfiger.Instance.RtConfig.StartVideoPath + ".mp4",
                    OnStartVideoPlayOver);
            }
            else
            {
                Velmelor.Frame.RyAbsFrame.StaticIssueEvent(RyEventCode.View_InitFirst, null);
            }
        }

        /// <summary>
        /// Skips the intro. The flag is set before Stop, so an end-of-video callback that arrives
        /// afterwards returns without raising View_InitFirst a second time.
        /// </summary>
        private void OnClickExitPlayVideo()
        {
            isInitFirstVIew = true;
            GetRyModule<RyAbsVideoModule>().Stop();
            Velmelor.Frame.RyAbsFrame.StaticIssueEvent(RyEventCode.View_InitFirst, null);
        }

        /// <summary>
        /// Stops the player and issues View_InitFirst once the video has ended, unless the skip
        /// path has already done so.
        /// </summary>
        private void OnStartVideoPlayOver()
        {
            if (isInitFirstVIew)
            {
                return;
            }

            GetRyModule<RyAbsVideoModule>().Stop();
            if (!isInitFirstVIew)
            {
                Velmelor.Frame.RyAbsFrame.StaticIssueEvent(RyEventCode.View_InitFirst, null);
            }
        }
    }
}
