/*
 * Drives the level-select scene for one cube: the scene root turns about the world Y axis, and
 * each turn of RotationPreLevelDrag degrees moves LevelIndex by one. A swipe sets a signed target
 * angle, and DoRotate advances it on fixed updates. At each level step it updates the view, the
 * saved index and the planes, and when the turn ends it reports the level reached to the server. A
 * swipe that is not allowed plays an elastic bounce instead, and selecting a level sends a stamina
 * request before raising the play-scene event. InitData must run before InitCompleted, which may
 * start the one-time entry rotation.
 */
using System;
using static Com.Dorvilio.Model.McProtobufMessage;
using DG.Tweening;
using Implement.Mc.AbsBaseClass;
using Manager;
using Rycommon;
using Rycommon.BaseType.InheritEnum;
using Rycommon.Debug;
using Rycommon.Event;
using Velmelor.Asset;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.Input;
using Velmelor.Net;
using Velmelor.Scene;
using Velmelor.View;
using Share_mc.Protocol;
using UnityEngine;

namespace Implement
{
    public sealed class SceneSelectLevel : RySceneBase
    {
        /// <summary>
        /// ThreadStatic gives one lazily created instance per thread, built by Instance through the
        /// private constructor.
        /// </summary>
        [ThreadStatic] private static SceneSelectLevel _instance;
        /// <summary>
        /// Level currently facing the camera; it moves by one per level step of rotation and is
        /// clamped to MaxLevelIndex by CheckIfAllowRotate.
        /// </summary>
        public int LevelIndex = 1;
        /// <summary>
        /// Level shown before this opening; AutoRotateEffect compares it with LevelIndex to pick
        /// the entry turn, and the initial -1 there means no turn.
        /// </summary>
        public int LastLevelIndex = -1;
        private string currentMcName = string.Empty;
        /// <summary>
        /// Swipe permissions: a left swipe (index rising) needs IsAllowRight and a right swipe
        /// needs IsAllowLeft; CheckSwipe and CheckIfAllowRotate recompute both.
        /// </summary>
        private bool IsAllowRight = true;
        private bool IsAllowLeft = true;
        private bool IsAddEvent;

        public McLevelDataInfo mcLevelDataInfo;
        /// <summary>
        /// Makes the entry turn run once per opening until CloseClean clears it.
        /// </summary>
        private bool isDoneAutoRotateEffect;
        /// <summary>
        /// Set while a turn runs and taken as a lock when a level is opened; swipes are ignored
        /// while it is set.
        /// </summary>
        public bool isRotating;
        /// <summary>
        /// Signed degrees of the current turn; its sign sets the direction and the +1 or -1 step of
        /// LevelIndex, and zero means idle.
        /// </summary>
        private int angle;
        /// <summary>
        /// Degrees turned so far in the current turn, one per step of ControlRotateSpeed.
        /// </summary>
        private int tempRotation;
        private int MaxLevelIndex;

        private McRotateManager mcRotateManager = RyAbsFrame.GetRyManager<McRotateManager>();
        private StaticClassicLevelData classicLevelData = RyAbsFrame.GetRyData<StaticClassicLevelData>();

        private string IDAndAssestName;

        private bool IsSendStaminaProtocol;

        /// <summary>
        /// Degrees per level, read from the cube's detail entry in InitData.
        /// </summary>
        private int RotationPreLevelDrag;

        /// <summary>
        /// True through both bounce tweens; it blocks swipes and keeps LevelIndexChange from moving
        /// the index.
        /// </summary>
        private bool isElasticBack;

        /// <summary>
        /// Set only for the entry turn, so every level step plays the turn sound; swipe turns play
        /// it once in LeftOrRight.
        /// </summary>
        private bool isAutoPlaySE;

        /// <summary>
        /// Index a swipe would reach, computed by CheckSwipe; the bounce uses it to choose its tip.
        /// </summary>
        private int NextLevel;
        private McRotateManager mcrotanamager = RyAbsFrame.GetRyManager<McRotateManager>();

        private SceneSelectLevel() : base("scene_select_level", false)
        {
        }

        public static SceneSelectLevel Instance
        {
            get { return _instance ?? (_instance = new SceneSelectLevel()); }
        }

        public override ushort SceneID
        {
            get { return 3; }
        }
        /// <summary>
        /// Server progress for the cube: levels above Max + 1 can't be reached or opened, and
        /// Current is the level last reported, updated by CheckAndSendPro on success.
        /// </summary>
        public DtoMcLevel dtoMcLevel { get; private set; }

        private void AddSwipe()
        {
        }

        private void OnSwipe(Gesture gesture)
        {
            // Ignored in guide mode, over UI, or while a turn or bounce runs.
            if (RyApp.Status == RyAppStatus.Guide) return;
            if (isRotating | isElasticBack) return;
            if (UICamera.isOverUI) return;
            // Permissions are recomputed for the target first: with LevelIndex 4 and Max 2, a left
            // swipe targets 5 > 3, IsAllowRight goes false and the root bounces instead of
            // turning.
            CheckSwipe(gesture.swipe);
            if (gesture.swipe == EasyTouch.SwipeDirection.Left)
            {
                if (IsAllowRight)
                {
                    LeftOrRight(true);
                }
                else
                {
                    ShowDoTweenGoOut(false);
                }
            }

            if (gesture.swipe == EasyTouch.SwipeDirection.Right)
            {
                if (IsAllowLeft)
                {
                    LeftOrRight(false);
                }
                else
                {
                    ShowDoTweenGoOut(true);
                }
            }
        }

        /// <summary>
        /// Bounce amplitude, 30% of a level step in integer math: 30 degrees per level gives 30 * 3
        /// / 10 = 9.
        /// </summary>
        private int LimitAngle { get { return RotationPreLevelDrag * 3 / 10; } }

        /// <summary>
        /// Starts a one-level turn: angle becomes a full step, positive for a left swipe so
        /// LevelIndex rises; ControlRotateSpeed does the turning on later fixed updates.
        /// </summary>
        private void LeftOrRight(bool isLeft)
        {
            if (isLeft) { IsAllowLeft = true; }
            else { IsAllowRight = true; }

            angle = isLeft ? RotationPreLevelDrag : -RotationPreLevelDrag;

            PlayTurnSoundEffect();
            isElasticBack = false;
            isRotating = true;
        }



        /// <summary>
        /// Bounce for a blocked swipe: the root turns LimitAngle away over 0.5 s, then
        /// ShowDoTweenGoBack turns it back by the same amount using the same ratio.
        /// </summary>
        private void ShowDoTweenGoOut(bool isLeft)
        {
            isRotating = true;
            isElasticBack = true;
            int ratio = isLeft ? 1 : -1;
            var targe = Root.transform.eulerAngles - new Vector3(0, LimitAngle * ratio, 0);
            DOTween.To(() => Root.transform.rotation, x => Root.transform.rotation = x, targe, 0.5f)
                .OnComplete(() =>
                {
                    ShowDoTweenGoBack(ratio);
                }).Play();
        }

        private void ShowDoTweenGoBack(int ratio)
        {
            DOTween.To(() => Root.transform.rotation, x => Root.transform.rotation = x,
                            Root.transform.eulerAngles + new Vector3(0, LimitAngle * ratio, 0), 0.5f)
                .SetEase(Ease.InOutBack).OnComplete(() =>
                {
                    isElasticBack = false;

                    // After the bounce a tip gives the reason: the target level is not yet open
                    // while the cube has further levels, or the cube's last level is already
                    // shown.
                    if (LevelIndex < MaxLevelIndex && NextLevel != 0)
                        RyUnityExtend.CreateFloatTipView(this, "请完成当前关卡以解锁下一关。");
                    else if (LevelIndex == MaxLevelIndex)
                        RyUnityExtend.CreateFloatTipView(this, "已经是此魔方最后一关");
                }).Play();


        }

        private void DoRotate()
        {
            ControlRotateSpeed();
        }

        /// <summary>
        /// Turns the root at most 5 degrees per fixed update, one degree per step; the axis Y
        /// component carries the sign of angle, so the direction follows it. With 30 degrees per
        /// level and angle 30, the turn takes six fixed updates and the index steps once, at
        /// tempRotation 30.
        /// </summary>
        private void ControlRotateSpeed()
        {
            for (int i = 0; i < 5; i++)
            {
                if (isRotating && angle != 0)
                {
                    Root.transform.RotateAround(new Vector3(0, 0, 0), new Vector3(0, angle, 0), 1);
                    tempRotation++;
                    // Each full level step of degrees moves the index by one, so a multi-level
                    // entry turn steps it several times.
                    if (tempRotation % RotationPreLevelDrag == 0)
                    {
                        if (isAutoPlaySE) PlayTurnSoundEffect();
                        LevelIndexChange();
                    }

                    // End of turn: the state resets before CheckAndSendPro so the next turn counts
                    // from zero, and with angle 0 the else branch keeps isRotating cleared on
                    // later ticks.
                    if (tempRotation == Math.Abs(angle))
                    {
                        angle = 0;
                        tempRotation = 0;
                        isRotating = false;
                        isAutoPlaySE = false;
                        CheckAndSendPro();
                        return;
                    }
                }
                else if (angle == 0)
                {
                    isRotating = false;
                    break;
                }
            }
        }

        /// <summary>
        /// 检查并且发送解锁进度协议
        /// </summary>
        private void CheckAndSendPro()
        {
            // Sends nothing when the server already has this level as Current; success then sets
            // Current, so stopping again on the same level sends nothing more.
            if (LevelIndex == dtoMcLevel.Current) return;
            var mcName = RyAbsFrame.GetRyManager<McRotateManager>().GetStandardMcName(mcLevelDataInfo.McAssetName);

            // Only the classic level type maps to ClassicsMode; any other type is sent as
            // DareMode.
            var type = mcLevelDataInfo.LevelType == PassLevelType.Classisc ? McMode.ClassicsMode : McMode.DareMode;

            var Dto = DtoFactory.CreateDtoSelectMc(mcName, (int) type, LevelIndex);
            RyAbsProtocol
                .Init(McLogicCode.Pass_UpdateLastMc, Dto)
                .Reset(true)
                .SendProtocol(p =>
                {
                    // Only the success code updates Current; any other code leaves it unchanged
                    // here.
                    p.ErrorCode.Swith(p).Case(((RyUshortEnum) RyErrorCode.Common_Success).Value, s =>
                    {
                        RyDebuger.LogError(string.Format("更新关卡,模式{0}，魔方{1}，关卡数：{2}", type,
                            RyAbsFrame.GetRyData<McDetailData>().GetCHNByAssest(mcName), LevelIndex));
                        dtoMcLevel.Current = LevelIndex;
                    }).Default(null);
                });
        }

        /// <summary>
        /// aa is the sign of angle, +1 or -1, and angle is non-zero because only a running turn
        /// calls this. The index is clamped first, then the view, the saved index and the planes
        /// get it, with aa telling SetPlane the direction.
        /// </summary>
        private void LevelIndexChange()
        {
            if (isElasticBack) return;

            var aa = angle / Math.Abs(angle);

            LevelIndex += aa;
            CheckIfAllowRotate();
            ViewMcSelect.Instance.ShowTheLevelIndex();
            mcLevelManager.SaveLevelIndex(LevelIndex);
            mcLevelManager.SetPlane(LevelIndex, MaxLevelIndex, aa, mcLevelDataInfo.LevelType);
        }

        /// <summary>
        /// 检查是否到达左界或右界
        /// </summary>
        private void CheckIfAllowRotate()
        {
            // Both flags are reset first so that leaving an end re-enables that side; reaching
            // MaxLevelIndex clamps the index and blocks left swipes, and index 1 or below blocks
            // right swipes.
            IsAllowLeft = true;
            IsAllowRight = true;
            if (LevelIndex >= MaxLevelIndex)
            {
                LevelIndex = MaxLevelIndex;
                IsAllowRight = false;
            }
            else if (LevelIndex <= 1) { IsAllowLeft = false; }
        }

        private void CheckSwipe(EasyTouch.SwipeDirection swipeDirection)
        {
            // Only horizontal swipes change the permissions.
            if (swipeDirection != EasyTouch.SwipeDirection.Left && swipeDirection != EasyTouch.SwipeDirection.Right) return;
            int index = swipeDirection == EasyTouch.SwipeDirection.Left
                ? 1 //向左滑要向左旋转
                : -1; //右滑向右旋
            IsAllowLeft = true;
            IsAllowRight = true;

            NextLevel = LevelIndex + index;
            // The target is blocked above the open range (Max + 1) or above the cube's last level,
            // and at 0 or below, overriding the flags just reset.
            if (NextLevel > (dtoMcLevel.Max + 1) || NextLevel > MaxLevelIndex)
            {
                IsAllowRight = false;
            }
            else if (NextLevel <= 0)
            {
                IsAllowLeft = false;
            }
        }

        /// <summary>
        /// Handles the level-selected event: a level past Max + 1 shows a tip and re-enables the
        /// click through TurnTheSwitch. Otherwise isRotating is taken as a lock and the stamina
        /// request for the level type is sent; a click during a turn is also handed back.
        /// </summary>
        private void OpenPlay(RyEventData eventData)
        {
            
            if (LevelIndex > dtoMcLevel.Max+1)
            {
                RyUnityExtend.CreateFloatTipView(this, "关卡未解锁");
                
                McSceneClickManager.Instance.TurnTheSwitch(AssetName,true);
                return;
            }
            
            if (!isRotating)
            {
                isRotating = true;
                if (mcLevelDataInfo.LevelType == PassLevelType.Classisc)
                {
                    SendClassicStamina();
                }
                else if (mcLevelDataInfo.LevelType == PassLevelType.Dare)
                {
                    if (!IsSendStaminaProtocol)
                    {
                        SendDareStamina();
                    }
                }
            }
            else
            {
                RyDebuger.Log("旋转中...不允许选关");
                McSceneClickManager.Instance.TurnTheSwitch(AssetName, true);
            }
        }

        private void SendClassicStamina()
        {
            PlayClickSoundEffect();

            //拿到classicLevelData
            var classicInfo = RyAbsFrame.GetRyData<StaticClassicLevelData>().allClassicLevelData
                .Find(a => a.AssetName == mcrotanamager.GetStandardMcName(mcLevelDataInfo.McAssetName) &&
                           a.LevelId == LevelIndex);

            if (classicInfo != null && !IsSendStaminaProtocol)
            {
                // Marks a request in flight so further clicks send nothing until a callback clears
                // it.
                IsSendStaminaProtocol = true;
                var dtoPass = CreatDtoPass(classicInfo);

                // The first callback runs on success and enters the level built from the table
                // row; the second restores the flags and clicks and raises a dialog whose confirm
                // opens the shop for Stamina.
                mcLevelManager.SendStaminaProtocol(dtoPass, s =>
                {
                    RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend = s.GetMessage<DtoUserExtend>();
                    IsSendStaminaProtocol = false;
                    McLevelDataInfo info = new McLevelDataInfo(classicInfo);
                    isRotating = false;
                    LastLevelIndex = info.LevelIndex;
                    mcLevelManager.isDarePvP = false;
                    OpenScenePlay(info);
                }, () =>
                {
                    IsSendStaminaProtocol = false;
                    isRotating = false;
                    RyAbsFrame.GetRyManager<McSceneClickManager>().SetLevelAllowClick(true);
                    RyViewDialogInfo Shop = new RyViewDialogInfo("前往商城", "没有足够体力", null,
                       () =>
                       {
                           RyUnityExtend.ExIssueEvent(this, EventCode.View_OpenShop, CurrencyType.Stamina, null);
                       }, true, false, true);

                    RyUnityExtend.ExIssueEvent(this, RyEventCode.View_CreateDialog, Shop, null);
                }, null);
            }
            else
            {
                RyDebuger.Log("找不到此魔方" + "    资源名：" + currentMcName + "关卡索引" + LevelIndex);
            }
        }

        private void SendDareStamina()
        {
            PlayClickSoundEffect();
            // The index is saved before sending. On success the returned user data and reward cap
            // are stored and the challenge level is entered; failure handling matches the classic
            // branch.
            mcLevelManager.SaveLevelIndex(LevelIndex);

            var dtoPass = CreatDtoPass(mcrotanamager.GetStandardMcName(mcLevelDataInfo.McAssetName), LevelIndex);

            mcLevelManager.SendStaminaProtocol(dtoPass, s =>
            {
                var dato = s.GetMessage<DtoEnterDare>();
                RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend = dato.UserExtend;
                RyAbsFrame.GetRyManager<McCountDownManager>().SetDareRoof(dato.DareAward);
                mcLevelManager.isDarePvP = false;
                string mcName = mcrotanamager.GetStandardMcName(mcLevelDataInfo.McAssetName);
                McLevelDataInfo info = new McLevelDataInfo(mcName, PassLevelType.Dare, LevelIndex, McLoadType.Normal);
                OpenScenePlay(info);
            }, () =>
            {
                IsSendStaminaProtocol = false;
                isRotating = false;
                RyAbsFrame.GetRyManager<McSceneClickManager>().SetLevelAllowClick(true);
                RyViewDialogInfo Shop = new RyViewDialogInfo("前往商城", "没有足够体力", null,
                       () =>
                       {
                           RyUnityExtend.ExIssueEvent(this, EventCode.View_OpenShop, CurrencyType.Stamina, null);
                       }, true, false, true);

                RyUnityExtend.ExIssueEvent(this, RyEventCode.View_CreateDialog, Shop, null);
            }, null);
        }

        /// <summary>
        /// Clears the locks and records LastLevelIndex, which AutoRotateEffect compares against on
        /// a later opening; the loading view is raised before the play event.
        /// </summary>
        private void OpenScenePlay(McLevelDataInfo mcLevel)
        {
            IsSendStaminaProtocol = false;
            isRotating = false;
            LastLevelIndex = LevelIndex;
            RyAbsFrame.StaticIssueEvent(RyEventCode.View_CreateLoading);
            RyAbsFrame.StaticIssueEvent(EventCode.Scene_EnterPlay, mcLevel);
        }

        /// <summary>
        /// Request body for a classic level, filled from its table row.
        /// </summary>
        private DtoPass CreatDtoPass(LD_ClassicLevelTable ldClassicLevelTable)
        {
            var dtoPass = new DtoPass
            {
                McName = ldClassicLevelTable.AssetName,
                PassLevelType = PassLevelType.Classisc,
                LevelIndex = ldClassicLevelTable.LevelId
            };
            return dtoPass;
        }

        /// <summary>
        /// Request body for a challenge level, filled from the given name and index.
        /// </summary>
        private DtoPass CreatDtoPass(string McName, int levelIndex)
        {
            var dtoPass = new DtoPass
            {
                McName = McName,
                PassLevelType = PassLevelType.Dare,
                LevelIndex = levelIndex
            };
            return dtoPass;
        }

        /// <summary>
        /// Picks the turn played on entry from LevelIndex and LastLevelIndex; ratio is the number
        /// of levels to turn, and zero or an early return means none. Example: LastLevelIndex 3 and
        /// LevelIndex 4 give ratio 1, LevelIndex drops to 3, and the turn steps it back to 4 so the
        /// move is animated.
        /// </summary>
        private void AutoRotateEffect()
        {
            // A classic cube whose only level is zero stays on 0 without turning.
            if (classicLevelData.isMcClassicLevelOnlyZero(mcRotateManager.GetStandardMcName(mcLevelDataInfo.McAssetName))
                && mcLevelDataInfo.LevelType == PassLevelType.Classisc)
            {
                LevelIndex = LastLevelIndex = 0;
                return;
            }
            else if (LevelIndex >= MaxLevelIndex && LastLevelIndex == MaxLevelIndex)
            {
                // Already on the last level and came from it: a tip, a clamp and no turn.
                RyAbsFrame.StaticIssueEvent(RyEventCode.View_CreateFloatTip, "已经是此魔方最后一关");
                LevelIndex = MaxLevelIndex;
                return;
            }
            else if (LevelIndex == -99 ||
                     ((LevelIndex == 0 || LevelIndex == 1) && LastLevelIndex == -99))
            {
                // The index restarts at 1; with Current above 1 it turns one level, e.g. Current 5
                // sets LastLevelIndex 4 and ratio 1, and the turn moves LevelIndex to 2.
                if (dtoMcLevel.Current == 0 || dtoMcLevel.Current == 1)
                {
                    ratio = 0;
                    LastLevelIndex = 1;
                }
                else
                {
                    ratio = 1;
                    LastLevelIndex = dtoMcLevel.Current - 1;
                }

                LevelIndex = 1;
            }
            else if (LevelIndex == 0 && LastLevelIndex != 0
                     && LastLevelIndex != -1 && LastLevelIndex != -99)
            {
                // Level 0 with a real previous level falls back to 1 without turning.
                RyDebuger.LogError("????????");
                LevelIndex = 1;
                ratio = 0;
            }
            else if (LastLevelIndex != -1)
            {
                // Turns by the difference; only a difference of exactly 1 steps the index back
                // first, and other differences turn onward from the current index.
                ratio = LevelIndex - LastLevelIndex;
                if (LevelIndex - LastLevelIndex == 1) LevelIndex--;
            }
            else
            {
                // LastLevelIndex -1, the initial value, means no entry turn.
                return;
            }

            if (ratio == 0) return;

            // angle is a whole number of level steps, so ControlRotateSpeed changes the index
            // ratio times.
            angle = RotationPreLevelDrag * (ratio);
            isRotating = true;
            isAutoPlaySE = true;
        }

        /// <summary>
        /// Level count of the entry turn, written only by AutoRotateEffect.
        /// </summary>
        private int ratio;
        /// <summary>
        /// Set in InitData; it saves the index, shows the level planes and sends stamina requests.
        /// </summary>
        private McLevelManager mcLevelManager;

        public void OnPvPEnter()
        {
            mcLevelManager.SaveLevelIndex(LevelIndex);
        }

        private void PlayTurnSoundEffect()
        {
            McUsing.SendSoundEffect(this, "sound_effect_level_turn_select"); //新音效(转盘滑动)
        }

        private void PlayClickSoundEffect()
        {
            McUsing.SendSoundEffect(this, "soundeffect_click_new"); //通用点击
        }
        
        public void SaveDtoMcLevel(DtoMcLevel mcLevel)
        {
            dtoMcLevel = mcLevel;
        }

        public void SetLastLevel(int num)
        {
            LastLevelIndex = num;
        }

        protected override void InitData()
        {
            mcLevelManager = RyAbsFrame.GetRyManager<McLevelManager>();
            // Data is read as McLevelDataInfo, and its index becomes the starting LevelIndex.
            mcLevelDataInfo = Data as McLevelDataInfo;
            ViewMcSelect.Instance.saveMcAssestName(mcrotanamager.GetStandardMcName(mcLevelDataInfo.McAssetName));

           
            LevelIndex = mcLevelDataInfo.LevelIndex;

            var mcDetail =
                RyAbsFrame.GetRyData<McDetailData>().AllMcDetails.Find(a =>
                    a.McAssestName.Equals(mcrotanamager.GetStandardMcName(mcLevelDataInfo.McAssetName)));

            // Without a matching detail entry RotationPreLevelDrag keeps its previous value.
            if (mcDetail != null)
                RotationPreLevelDrag = mcDetail.RotationPreLevel;


            if (mcLevelDataInfo.LevelType == PassLevelType.Classisc)
                MaxLevelIndex =
                    RyAbsFrame.GetRyData<StaticClassicLevelData>()
                        .GetMaxLevelIndex(mcrotanamager.GetStandardMcName(mcLevelDataInfo.McAssetName));
            else if (mcLevelDataInfo.LevelType == PassLevelType.Dare) MaxLevelIndex = 3; //魔王秘境固定只有3关
            // Clamps the incoming index and sets both swipe flags before any input arrives.
            CheckIfAllowRotate();
        }


        protected override void AddEvent()
        {
            // Keeps a repeated AddEvent from subscribing twice; CloseClean clears the flag and
            // unsubscribes through RemoveAllEvent.
            if (!IsAddEvent)
            {
                IsAddEvent = true;
                RyAbsFrame.StaticWatchEvent(EventCode.Logic_LevelSelected, OpenPlay);
                RyAbsFrame.RyMonoAssist.EventFixedUpdate += DoRotate;
                RyAbsFrame.GetRyModule<RyAbsInputModule>().On_Swipe += OnSwipe;
                EventModule.AddEvent(RyEventCode.App_ReturnInit, OnReturnInit, ToString());
            }
        }

        private void OnReturnInit(RyEventData eventData)
        {
            LastLevelIndex = 1;
            dtoMcLevel = null;
        }

        private void RemoveAllEvent()
        {
            RyAbsFrame.ExRemoveEvent(EventCode.Logic_LevelSelected, OpenPlay);
            RyAbsFrame.RyMonoAssist.EventFixedUpdate -= DoRotate;
            RyAbsFrame.GetRyModule<RyAbsInputModule>().On_Swipe -= OnSwipe;
        }

        protected override void CloseClean()
        {
            // Resets the flags so the next opening starts unlocked and plays the entry turn again,
            // drops the input and fixed-update handlers, and stops runtime voice.
            IsAddEvent = false;
            IsAllowLeft = true;
            IsAllowRight = true;
            IsSendStaminaProtocol = false;
            isElasticBack = false;
            isRotating = false;
            RemoveAllEvent();
            isDoneAutoRotateEffect = false;
            RyUnityExtend.ExIssueEvent(this, EventCode.Logic_StopRuntimVoice, null, null);
        }

        protected override void Load()
        {
            var mcLevelDataInfo = Data as McLevelDataInfo;

            if (mcLevelDataInfo != null) AssetName = mcLevelDataInfo.McAssetName;

            // The skin manager picks the scene name for this data, and the asset request calls
            // LoadCallback when loading finishes.
            string sceneName =
                RyAbsFrame.GetRyManager<McSkinManager>().CheckIfLevelSelect(mcLevelDataInfo);

            var reques = new RyAssetRequest(RyAssetType.Scene, sceneName,
                sceneName, LoadCallback, false, true, false);
            EventModule.HandleEvent(RyEventCode.Asset_Load, null, this, reques);
        }

        protected override void InitCompleted()
        {
            base.InitCompleted();
            string mcAssetName = mcrotanamager.GetStandardMcName(AssetName);
            // Key of the form "3,name_type" built from SceneID, the standard cube name and the
            // level type.
            IDAndAssestName = SceneID + "," + mcAssetName + "_" + mcLevelDataInfo.LevelType;

            CameraSettingInfo info = new CameraSettingInfo((int)SceneID, mcAssetName
                                       + "_" + mcLevelDataInfo.LevelType, true);

            RyAbsFrame.StaticIssueEvent(EventCode.Scene_In, info);

            RyAbsFrame.StaticIssueEvent(EventCode.View_OpenMcSelect, mcLevelDataInfo);
            mcLevelManager.InitLevelIndexPlane(Root, mcLevelDataInfo.LevelType);

            if (ViewMcSelect.Instance.IsViewMcSelectOn)
            {
                ViewMcSelect.Instance.ShowTheLevelIndex();
                // Direction 0 makes the planes show the current index without a step.
                mcLevelManager.SetPlane(LevelIndex, MaxLevelIndex, 0, mcLevelDataInfo.LevelType);
                if (mcLevelDataInfo.LevelType == PassLevelType.Dare) ViewMcSelect.Instance.ShowMateData();
            }

            bool isOpenDetailAndIntroduceView = true;

            // Replaces any existing platform tween on the root and sets its range to -3 to 3 at
            // speed 3.
            Tw_TopPlatform_main topPlatformMain
                = RyUnityExtend.AddComponentDeleteExist<Tw_TopPlatform_main>(Root);
            topPlatformMain.max = 3;
            topPlatformMain.min = -3;
            topPlatformMain.tweenSpeed = 3;

            // With this ExtraData flag set, a classic entry opens neither the detail view nor the
            // introduce view.
            var isIgnoreOpenView = RyAbsFrame.GetRyData<ExtraData>().GetData<bool>("IgnoreClassicDetailAndIntroduce");
            if (mcLevelDataInfo.LevelType == PassLevelType.Classisc)
            {
                var classicData = RyAbsFrame.GetRyData<StaticClassicLevelData>();

                if (!isIgnoreOpenView)
                {
                    // Records which views opened; it is saved under LevelSelectOpenOthersView.
                    PacketTData data = new PacketTData();
                    if (classicData.isSolveIdea(mcAssetName))
                    {
                        RyUnityExtend.ExIssueEvent(this, EventCode.View_OpenClassicLevelDetail,
                            mcAssetName);
                        isOpenDetailAndIntroduceView = false;
                        data.AddData("Solve", true);
                    }

                    if (classicData.isIntroduce(mcAssetName)
                        && classicData.HasIntroduce(mcAssetName))
                    {
                        RyUnityExtend.ExIssueEvent(this, EventCode.View_OpenClassicMcIntroduce,
                            mcAssetName);
                        isOpenDetailAndIntroduceView = false;
                        data.AddData("Introduces", true);
                    }

                    RyAbsFrame.GetRyData<ExtraData>().SaveData("LevelSelectOpenOthersView", data, false);
                }

            }


            // If either view opened, the entry turn waits for a later DoAutoRotateEffect call.
            if (isOpenDetailAndIntroduceView)
            {
                DoAutoRotateEffect();
            }
        }

        /// <summary>
        /// Runs the entry turn once per opening; CheckIfAllowRotate then sets the flags for the
        /// adjusted index.
        /// </summary>
        public void DoAutoRotateEffect()
        {
            if (!isDoneAutoRotateEffect)
            {
                isDoneAutoRotateEffect = true;
                AutoRotateEffect();
                CheckIfAllowRotate();
            }
        }
    }
}
