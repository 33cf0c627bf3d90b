/*
 * Runs the in-level play screen for classic, dare and fight puzzle levels: it wires the buttons,
 * keeps a play timer and a step counter, drives help playback, and submits results to the server
 * when the puzzle is solved. The base view's overridden hooks load the level info, look up
 * widgets, bind handlers and framework events, and draw the static labels; InitCompleted then
 * opens the target view. A play timer is created on the first start, drives labelTimeUpdate every
 * frame and is destroyed in ReSetAllData, and the IsCreatTimer and ryTimer fields track it
 * together. Button handlers read the rotate manager's flags and the countdown manager's step and
 * time roofs, and dare levels offer to buy more of either when it runs out. A
 * Logic_MagicCubeFinish event reaches McFinish, which picks the fight, after-buy or normal pass
 * request and opens the matching finish view from the reply.
 */
using Rycommon;
using System;
using System.Collections.Generic;
using System.Linq;
using static Com.Dorvilio.Model.McProtobufMessage;
using Implement.Manager;
using Implement.Mc.AbsBaseClass;
using Implement.View;
using Rycommon.BaseType.InheritEnum;
using Rycommon.Debug;
using Rycommon.Event;
using Velmelor.Enum;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.Net;
using Velmelor.Timer;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.View;
using Velmelor.View.Ngui;
using UnityEngine;

namespace Implement
{

    public class ViewPlayClassic : RyViewBase
    {
        /// <summary>
        /// Timer name handed to the looping tip label created in InitClickTargetTipsLabel.
        /// </summary>
        readonly string CLICK_TARGET_TIMER_NAME = "CLICK_TARGET_TIMER_NAME";
        MonoLoopTipsLabel MonoLooplabel;
        /// <summary>
        /// Passed as the frequency argument of the once-only play timer built in
        /// OnClickButtonStartPlaying. When that timer completes, its callback removes the per-frame
        /// label update.
        /// </summary>
        float TimeFrequency = 720000;
        /// <summary>
        /// These shared framework managers are resolved once, when the instance is constructed.
        /// Their flags (isRotating, isFinish, IsHelping, IsAllowStart, isHelp) and the countdown
        /// roofs are the state this view reads to decide what each button does.
        /// </summary>
        readonly McRotateManager mcRotateManager = RyAbsFrame.GetRyManager<McRotateManager>();
        readonly FightManager fightManager = RyAbsFrame.GetRyManager<FightManager>();
        McCountDownManager countDownManager = RyAbsFrame.GetRyManager<McCountDownManager>();
        McLevelManager mcLevelManager = RyAbsFrame.GetRyManager<McLevelManager>();
        /// <summary>
        /// Used when the timer is created, and again through timerInfo when ReSetAllData issues
        /// Timer_Destroy.
        /// </summary>
        string ClassicLevelTimerName = "Classic_level_timer";

        /// <summary>
        /// ThreadStatic gives each thread its own cached field. Instance creates a view the first
        /// time it is read on a thread and returns that same object afterwards.
        /// </summary>
        [ThreadStatic]
        static ViewPlayClassic _instance;


        /// <summary>
        /// Private, so instances come only from Instance. Passes the prefab name, a false flag, the
        /// view type and the view id to the base.
        /// </summary>
        private ViewPlayClassic()
            : base("view_play_classic", false, RyViewType.Normal, ImplViewId.ViewPlayClassic)
        {

        }

        /// <summary>
        /// Shows the hint that points the player to the formula reference. This happens only on
        /// classic levels that have an extra formula list stored and are not in free play; every
        /// other case hides the tips widget.
        /// </summary>
        void InitClickTargetTipsLabel()
        {
            if (mcLevelDataInfo.LevelType == PassLevelType.Classisc)
            {
                // The key is built from the asset name and the level index. For example, asset
                // "mc_a" at level 5 reads "ExtraClassicFormula_mc_a_5".
                var temp = (RyAbsFrame.GetRyData<ExtraData>().GetData<Dto_ExtraClassicFormulaList>("ExtraClassicFormula_" + mcLevelDataInfo.McAssetName + "_" + mcLevelDataInfo.LevelIndex));
                var isFreePlay = RyAbsFrame.GetRyData<ExtraData>().GetData<bool>("IsCurrentClassicFreePlay");
                // A missing list, or the free-play flag being set (CloseClean saves it back as
                // false), hides the hint and skips creating the label.
                if (temp == null || isFreePlay)
                {
                    widget_target_click_tips.gameObject.SetActive(false);
                    return;
                }

                MonoLooplabel = McUsing.CreatMonoLoopTipsLabel(label_target_click_tips, CLICK_TARGET_TIMER_NAME, "遇到困难，请点我参考本关卡用到的公式。");
                // Registering the label with AddAutoDestroyObject ties its lifetime to this view.
                // OnClickButtonHelp stops it once help starts.
                AddAutoDestroyObject(MonoLooplabel);
            }
            else
            {
                widget_target_click_tips.gameObject.SetActive(false);
            }
        }


        public static ViewPlayClassic Instance
        {
            get { return _instance ?? (_instance = new ViewPlayClassic()); }
        }
        /// <summary>
        /// Set in InitData from the data the view was opened with. Almost every branch in this
        /// class switches on its LevelType and reads McAssetName and LevelIndex.
        /// </summary>
        public McLevelDataInfo mcLevelDataInfo { get; private set; }
        //ui
        RyUEButton button_help;
        RyUEButton button_return;
        RyUEButton button_target;
        RyUEButton button_go_front;
        RyUEButton button_go_back;
        RyUEButton button_restart;
        RyUEButton button_pause;
        RyUEButton button_start;
        RyUEButton button_stamina_add;
        RyUEButton button_test_2;
        RyUEButton button_test_3;
        RyUEButton button_save_slot;
        RyUEButton button_skin;
        RyUEButton button_go_back_formula;
        RyUEButton button_go_front_formula;
        RyUEButton button_sprite_notice;
        UITexture texture_target;
        RyLabel label_mc_name;
        UIWidget widget_help;
        UILabel label_time_num;
        UILabel label_target_click_tips;
        UILabel label_steps_num;
        UILabel label_time_num_title;
        UILabel label_time_num_aim;
        RyLabel label_time_num_aim_title;
        UILabel label_step;
        UILabel label_target_title_eng;
        UILabel label_target_title;
        UILabel label_stamina_value;
        RyLabel label_level_index;
        UIWidget widget_admin;
        UIWidget widget_target_click_tips;
        UILabel label_notice;
        UISprite sprite_horn;
        LoopNotice loopNotice;
        UIScrollView scroll_view_loop_notice;
        /// <summary>
        /// Null until the first start creates it, and null again after ReSetAllData. RunTime is
        /// multiplied by 100 and truncated to give the int times shown in labels and sent to the
        /// server.
        /// </summary>
        RyTimer ryTimer;
        /// <summary>
        /// Written by OnClickTarget: it records whether the start button is visible, meaning
        /// whether play is paused when the target view opens.
        /// </summary>
        public bool isStartOrPause;
        /// <summary>
        /// Last pass payload, built in OnDareBuySuccess or OnPassClassicAndDare. The success
        /// handlers read its PassLevelType and McName when the reply arrives, so it is assigned
        /// before the request is sent.
        /// </summary>
        Com.Dorvilio.Model.McProtobufMessage.DtoPass dtoPass;
        RyCreateTimerInfo timerInfo;
        /// <summary>
        /// Set by TimmerCreatCallBack. Cleared by TimmerCompletedCallBack, ReSetAllData and
        /// CleanInstance. Most timer calls here check this flag instead of testing ryTimer for
        /// null.
        /// </summary>
        bool IsCreatTimer;
        /// <summary>
        /// Position tween on label_notice that scrolls the notice text; InitNoticeTween recomputes
        /// its endpoints.
        /// </summary>
        TweenPosition NoticeTween;


        #region logic
        /// <summary>
        /// Read-through properties, so the button handlers always see the rotate manager's current
        /// state.
        /// </summary>
        bool isRotating { get { return mcRotateManager.isRotating; } }
        bool isFinish { get { return mcRotateManager.isFinish; } }
        bool isHelping { get { return mcRotateManager.IsHelping; } }
        bool isAllowStart { get { return mcRotateManager.IsAllowStart; } }
        bool isHelp { get { return mcRotateManager.isHelp; } }
        #endregion

        #region onbuttonclick

        void OnClickSkin()
        {
            // The asset name tells the skin view which puzzle's skins to list.
            this.ExIssueEvent(EventCode.View_OpenMcSkin, mcLevelDataInfo.McAssetName);
        }
        /// <summary>
        /// 处理暂停按钮点击
        /// </summary>
        void OnClickButtonPause()
        {
            //匹配关卡暂停、帮助点击
            if (isHelping || isHelp)
            {
                // During help playback only the pause event and the button swap happen. The finish
                // and timer checks below are skipped, so this works even before any timer exists.
                RyAbsFrame.StaticIssueEvent(EventCode.Logic_McPlay_Pause);
                button_pause.gameObject.SetActive(false);
                button_start.gameObject.SetActive(true);
                return;
            }

            //非完成状态
            if (isFinish)
                return;

            //timer状态
            if (!IsCreatTimer || ryTimer.RunTime == 0)
                return;

            if (!isHelping && isAllowStart)
            {
                if (IsCreatTimer)
                {
                    ryTimer.Stop();
                }

                RyAbsFrame.StaticIssueEvent(EventCode.Logic_McPlay_Pause);
                button_pause.gameObject.SetActive(false);
                button_start.gameObject.SetActive(true);
                // Free view is switched off while paused. TimeStatusRevival, CheckAllowFreeView
                // and the start handler switch it back on.
                ScenePyraminx.Instance.IsAllowFreeView = false;
            }
        }
        /// <summary>
        /// 处理开始游戏点击
        /// </summary>
        public void OnClickButtonStartPlaying()
        {
            // Ignores calls while the view is closed or hidden. This also covers calls made in
            // code, such as from CheatMcFinish or a buy-dialog confirm.
            if (ViewRoot == null || !ViewRoot.activeInHierarchy)
                return;

            // A finished puzzle can be started again only while help mode is on.
            if (isFinish && !isHelp)
                return;

            if (mcRotateManager.IsAllowStart)
            {
                RyAbsFrame.StaticIssueEvent(EventCode.Logic_McPlay_Start);
                // When the guide view is showing, start only toggles the buttons and free view; no
                // timer is created.
                bool isInGuidecomplete = McViewGuide.Instance.ViewRoot != null && McViewGuide.Instance.ViewRoot.activeInHierarchy;

                if (isInGuidecomplete)
                {
                    ScenePyraminx.Instance.IsAllowFreeView = true;
                    button_pause.gameObject.SetActive(true);
                    button_start.gameObject.SetActive(false);
                }
                else if (!isHelp && !isHelping)
                {
                    // The timer is created once per play. TimmerCreatCallBack sets IsCreatTimer,
                    // so later starts skip this block and reuse ryTimer until ReSetAllData
                    // destroys it. This is the only place labelTimeUpdate is subscribed to the
                    // per-frame update.
                    if (!IsCreatTimer)
                    {
                        timerInfo = new RyCreateTimerInfo(ClassicLevelTimerName, TimmerCreatCallBack, TimmerCompletedCallBack, TimeFrequency, 0, RyTimerType.ONCE);
                        ryTimer = new RyTimer(timerInfo);
                        // The timer is registered with the framework through the Timer_Create
                        // event rather than started here; SetTimerToggle below starts it.
                        RyAbsFrame.StaticIssueEvent(RyEventCode.Timer_Create, ryTimer.TimerInfo);

                        RyAbsFrame.RyMonoAssist.EventUpdate += labelTimeUpdate;
                    }

                    if (!isFinish && !isHelp)
                    {
                        SetTimerToggle(true);
                        ScenePyraminx.Instance.IsAllowFreeView = true;
                    }
                    button_pause.gameObject.SetActive(true);
                    button_start.gameObject.SetActive(false);
                }
                // In help mode, start asks the manager to continue help playback. ShowStartOrPause
                // is passed so the manager can swap the buttons when playback changes state.
                if (isHelping || isHelp)
                {
                    mcRotateManager.RequestMcHelp(ShowStartOrPause);
                }
            }
        }

        void OnClickTarget()
        {
            // The timer is stopped first because OnClickButtonPause returns early, without
            // stopping it, when the puzzle is finished.
            if (IsCreatTimer)
            {
                ryTimer.Stop();
            }
            OnClickButtonPause();
            // Records whether play ended up paused. TimeStatusRevival later uses the visible start
            // button in the same way to decide whether to resume or stay stopped.
            isStartOrPause = button_start.gameObject.activeInHierarchy;
            // Each level type opens its own target view; dare passes the level type and fight
            // passes the asset name.
            if (mcLevelDataInfo.LevelType == PassLevelType.Classisc)
            {
                this.ExIssueEvent(EventCode.View_OpenPlayTarget);
            }
            else if (mcLevelDataInfo.LevelType == PassLevelType.Dare)
            {
                this.ExIssueEvent(EventCode.View_OpenPlayTargetShort, mcLevelDataInfo.LevelType);
            }
            else if (mcLevelDataInfo.LevelType == PassLevelType.Fight)
            {
                this.ExIssueEvent(EventCode.View_OpenPlayTargetFight, mcLevelDataInfo.McAssetName);
            }
        }
        /// <summary>
        /// 点击重新开始游戏
        /// </summary>
        void OnClickButtonRestart()
        {
            // A restart is refused while a rotation is in progress.
            if (isRotating)
                return;
            ScenePyraminx.Instance.IsAllowFreeView = true;
            if (mcLevelDataInfo.LevelType != PassLevelType.Fight)
            {
                if (mcLevelDataInfo.LevelType == PassLevelType.Classisc)
                {
                    // Classic restarts re-enter the level on the server. CreatDtoPass(false)
                    // leaves SpendTime unset, so no timer needs to exist. The success reply
                    // carries the updated user extension; Pass_StaminaNotEnough is answered with a
                    // dialog.
                    RyAbsProtocol.Init(Share_mc.Protocol.McLogicCode.Pass_EnterLevel, CreatDtoPass(false)).SendProtocol(p =>
                    {
                        p.ErrorCode.Swith(p)
                            .Case(RyErrorCode.Common_Success.Value, s =>
                            {
                                var dtoUserExtend = s.GetMessage<Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend>();
                                RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend = dtoUserExtend;
                                // The formula dictionary is rebuilt from the level table before
                                // the redraw. ReSetForReStart then resets the timer, the labels
                                // and the puzzle.
                                RyAbsFrame.GetRyManager<McFormulaManager>().CleanDic();
                                SetFormulaDic();
                                DrawFixedView();
                                ReSetForReStart();
                            })
                            .Case(Share_mc.Protocol.McErrorCode.Pass_StaminaNotEnough.Value, n =>
                            {
                                this.CreateDialogView("没有足够体力");
                            }).Default();
                    });
                }
                else if (mcLevelDataInfo.LevelType == PassLevelType.Dare)
                {
                    var dtoPass = CreatDtoPass(false);
                    // Dare restarts go through the level manager's stamina request. The first
                    // callback gets the reply; the second runs when the request is refused, and
                    // shows the dialog.
                    mcLevelManager.SendStaminaProtocol(dtoPass, p =>
                    {
                        var dtoEnterDare = p.GetMessage<Com.Dorvilio.Model.McProtobufMessage.DtoEnterDare>();
                        // A reply without a DtoEnterDare message leaves the view untouched.
                        if (dtoEnterDare != null)
                        {
                            // OnMcReStart runs before the redraw, so the labels drawn by
                            // DrawFixedView and ReSetAllData read the countdown manager's state
                            // after that call.
                            countDownManager.OnMcReStart();
                            RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend = dtoEnterDare.UserExtend;
                            DrawFixedView();
                            ReSetForReStart();
                        }
                    }, () =>
                    {
                        this.CreateDialogView("没有足够体力");
                    });
                }
            }
            else
            {
                // Fights make no server call here. DrawFixedView disables the restart button for
                // fights, so this branch is reached through the View_PlayClassicReset event
                // handled in ViewReset.
                ReSetForReStart();
            }
        }

        /// <summary>
        /// 点击重新开始游戏处理方法
        /// </summary>
        public void ReSetForReStart()
        {
            // Acts only when IsHelpingOrRotating returns true; otherwise the call does nothing.
            if (mcRotateManager.IsHelpingOrRotating())
            {

                widget_help.gameObject.SetActive(false);
                button_pause.gameObject.SetActive(false);
                button_start.gameObject.SetActive(true);

                // Data is reset before the manager restarts, so the timer and its per-frame update
                // are already gone when the puzzle returns to its start.
                ReSetAllData();
                mcRotateManager.Restart();
            }
        }

        private void ReSetAllData()
        {
            // Turns corner rotation back on, since the dare buy dialogs switch it off.
            mcRotateManager.SetAllowRotateCorner(true);

            // The update handler is removed before the timer is destroyed, and ryTimer is set to
            // null only at the end. labelTimeUpdate reads ryTimer every frame, so this order keeps
            // it from running against a null timer.
            if (IsCreatTimer)
            {
                RyAbsFrame.RyMonoAssist.EventUpdate -= labelTimeUpdate;
                this.ExIssueEvent(RyEventCode.Timer_Destroy, timerInfo);
                IsCreatTimer = false;
            }

            // Dare levels show their remaining budgets (time roof and step roof) instead of zeros.
            if (mcLevelDataInfo.LevelType != PassLevelType.Dare)
            {
                label_time_num.text = "00:00.00";
                label_steps_num.text = "0";
            }
            else
            {
                DrawTimeLeft();
                DrawStepLeft();
            }
            ryTimer = null;
        }
        /// <summary>
        /// 处理帮助按钮点击
        /// </summary>
        void OnClickButtonHelp()
        {
            // Help is offered only when the manager allows it. The looping formula hint is stopped
            // so it does not keep cycling during playback.
            if (mcRotateManager.IsAllowHelp())
            {
                if (MonoLooplabel != null)
                    MonoLooplabel.Stop();
                SendHelpProtocol();
                ScenePyraminx.Instance.IsAllowFreeView = true;
            }
        }

        public void SendHelpProtocol()
        {
            // Help playback replaces normal play: the timer is stopped and its per-frame update
            // removed. The timer is not destroyed, so IsCreatTimer keeps its value.
            mcRotateManager.RequestMcHelp(ShowStartOrPause);
            if (IsCreatTimer)
            {
                ryTimer.Stop();
            }
            RyAbsFrame.RyMonoAssist.EventUpdate -= labelTimeUpdate;


            // Pause is shown because playback is running, and the time and step labels are zeroed
            // for it.
            button_start.gameObject.SetActive(false);
            button_pause.gameObject.SetActive(true);

            label_time_num.text = "00:00.00";
            label_steps_num.text = "0";

            // Shown here; ReSetForReStart hides it again.
            widget_help.gameObject.SetActive(true);

        }

        void OnClickGoBack()
        {
            // Step-by-step help navigation. The formula variants take ShowStartOrPause so the
            // manager can swap the buttons.
            mcRotateManager.HelpGoBack();
        }
        void OnClickGoFront()
        {
            mcRotateManager.HelpGoFront();
        }

        void OnClickGoBackFormula()
        {
            mcRotateManager.HelpGoBackFormula(ShowStartOrPause);
        }
        void OnClickGoFrontFormula()
        {
            mcRotateManager.HelpGoFrontFormula(ShowStartOrPause);
        }

        #endregion

        #region OnToggle

        /// <summary>
        /// Runs every frame while subscribed. intTime is RunTime times 100, truncated; RunTime
        /// 12.345 gives 1234. TimeRoof and the saved slot time use the same unit.
        /// </summary>
        void labelTimeUpdate()
        {
            int intTime = (int)(ryTimer.RunTime * 100);


            // Dare counts down from TimeRoof and clamps at zero. For example, TimeRoof 6000 with
            // intTime 6050 shows 0.
            if (mcLevelDataInfo.LevelType == PassLevelType.Dare)
            {
                int leftTime = countDownManager.TimeRoof - intTime;
                if (leftTime < 0)
                    leftTime = 0;
                label_time_num.text = McUsing.ChangeToStringTime(leftTime);
                // Stop is called first, so once RunToggle reads false, later frames skip this
                // block and only redraw the label.
                if (countDownManager.TimeRoof <= intTime && ryTimer.RunToggle)
                {
                    ryTimer.Stop();
                    // Builds the buy dialog. The first callback buys time; the second gives up and
                    // opens the level-finish view with a failed result.
                    DareBuyDialogInfo temp = new DareBuyDialogInfo(true, () =>
                    {
                        // isSetTimeRoof marks that this run used purchased time, so McFinish later
                        // sends the pass through OnDareBuySuccess.
                        countDownManager.isSetTimeRoof = true;
                        // 3000 is added in the same scaled unit as intTime. BuyTimeRoof's result
                        // only decides whether the float tip is shown.
                        if (countDownManager.BuyTimeRoof(3000))
                        {
                            this.CreateFloatTipView("成功新增30秒");
                            RyDebuger.LogError("承购购买30秒");
                        }
                        mcRotateManager.SetAllowRotateCorner(true);

                        // The start path reuses the existing timer: IsCreatTimer is still set and
                        // RunTime is not zero, so SetTimerToggle calls Start instead of creating a
                        // new timer.
                        OnClickButtonStartPlaying();
                        // intTime is the value captured when time ran out. A new roof of 9000
                        // against an expiry at 6050 shows 2950.
                        int leftTimeAfterBuy = countDownManager.TimeRoof - intTime;
                        if (leftTimeAfterBuy < 0)
                            leftTimeAfterBuy = 0;
                        label_time_num.text = McUsing.ChangeToStringTime(leftTimeAfterBuy);
                        // The finish check runs again because McFinish returns early while
                        // countDownManager.isAskingBuy is true.
                        mcRotateManager.RequestCheckMcFinish();
                    }, () =>
                    {
                        var finishData = new McLevelFinishData(CreatDtoPass(true), null, false);

                        RyAbsFrame.StaticIssueEvent(EventCode.View_OpenLevelFinish, finishData);
                    });

                    // The dialog does not open right away. The binding is registered as a
                    // step-finish event, so it runs when the current move completes, and only if
                    // the puzzle is not solved by then.
                    var bindingEvent = new UpdateList.BindingEvent("购买时间", () =>
                   {
                       if (!mcRotateManager.isFinish)
                       {
                           mcRotateManager.SetAllowRotateCorner(false);
                           OnClickButtonPause();
                           countDownManager.RequestBuyWindow(temp);
                       }
                   }, true);

                    mcRotateManager.BindingStepFinishEvent(bindingEvent);
                }
            }
            else if (mcLevelDataInfo.LevelType == PassLevelType.Fight && !fightManager.IsSponsor)
            {
                int leftTime = countDownManager.TimeRoof - intTime;
                if (leftTime <= 0 && ryTimer.RunToggle)
                {
                    ryTimer.Stop();
                    leftTime = 0;
                    label_time_num.text = McUsing.ChangeToStringTime(leftTime);
                    var id = fightManager.SelectedRecord.Id;
                    // On success, the fight record is removed, the local result is finished with
                    // the sponsor's spend time, the user data is stored, and the HTTP module is
                    // force-closed before the fight finish view opens.
                    RyAbsProtocol.Init(Share_mc.Protocol.McLogicCode.Fight_Quit).AppendData("id", id).SetIsCloseOpsat(false).SendProtocol(p =>
                    {
                        p.ErrorCode.Swith(p).Case(RyErrorCode.Common_Success.Value, s =>
                        {
                            fightManager.DelOneAcceot(id);
                            this.ExIssueEvent(EventCode.View_FightUpdate);

                            fightManager.FinishLocalFight(fightManager.SelectedRecord.SponsorSpendTime);
                            fightManager.isCountDownLose = true;
                            //准备结算页面的数据
                            var dtoUserExtend = s.GetMessage<Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend>();
                            RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend = dtoUserExtend;
                            //连接也是同时断开的
                            RyAbsFrame.GetRyModule<Velmelor.Net.RyAbsHttpModule>().ForceClose();

                            RyAbsFrame.StaticIssueEvent(EventCode.View_OpenFightFinish, fightManager.LocalFightResult);
                        }).Default();
                    });
                }
                else
                {
                    label_time_num.text = McUsing.ChangeToStringTime(leftTime < 0 ? 0 : leftTime);
                }
            }
            else
            {
                // Classic levels and fight sponsors count up from zero, or from the saved slot
                // time.
                label_time_num.text = McUsing.ChangeToStringTime(intTime);
            }
        }

        /// <summary>
        /// Every caller in this file passes true. A timer for a level loaded from a save slot that
        /// has not run yet starts from the slot time; otherwise Start is called on the existing
        /// timer.
        /// </summary>
        void SetTimerToggle(bool isstart)
        {
            if (!isstart && ryTimer.RunToggle)
                ryTimer.Stop();
            if (isstart && IsCreatTimer && !ryTimer.RunToggle && mcLevelManager.isLevelLoad && ryTimer.RunTime == 0)
            {
                // Slot times are stored in the scaled unit, so dividing by 100 converts them back.
                // A stored 4520 starts the timer at 45.2.
                var time = (mcLevelManager.loadSlotCellData.Time) / 100f;
                ryTimer.StartByCoverTime(time);
            }
            else
            {
                ryTimer.Start();
            }
        }


        void McStepMove(RyEventData eventData)
        {
            // Dare shows remaining steps against a budget; other modes show the number of moves
            // recorded in PathOfPlay_list.
            if (mcLevelDataInfo.LevelType == PassLevelType.Dare)
            {
                DareAskBuyStep();
            }
            else
            {
                label_steps_num.text = mcRotateManager.PathOfPlay_list.Count.ToString();
            }
        }

        /// <summary>
        /// Draws StepRoof minus the moves made. The buy dialog opens only at exactly zero, for
        /// example after the 40th move when StepRoof is 40, and only if the puzzle is not finished.
        /// </summary>
        void DareAskBuyStep()
        {
            label_steps_num.text = (countDownManager.StepRoof - mcRotateManager.PathOfPlay_list.Count).ToString();
            if (countDownManager.StepRoof - mcRotateManager.PathOfPlay_list.Count == 0 && !mcRotateManager.isFinish)
            {
                // While the dialog is up, play is paused and corner rotation is turned off; the
                // confirm callback turns both back on.
                OnClickButtonPause();
                DareBuyDialogInfo temp = new DareBuyDialogInfo(false, () =>
                {
                    // Buys 10 more steps. isSetStepRoof is set whatever the purchase returns,
                    // which sends a later finish through OnDareBuySuccess.
                    if (countDownManager.BuyStepRoof(10))
                    {
                        this.CreateFloatTipView("成功新增10个步数");
                        RyDebuger.LogError("成功购买10步数");
                    }

                    countDownManager.isSetStepRoof = true;
                    mcRotateManager.SetAllowRotateCorner(true);
                    label_steps_num.text = (countDownManager.StepRoof - mcRotateManager.PathOfPlay_list.Count).ToString();
                    OnClickButtonStartPlaying();
                    mcRotateManager.RequestCheckMcFinish();
                }, () =>
                {
                    // Giving up submits the current run with a failed flag and opens the finish
                    // view.
                    var finishData = new McLevelFinishData(CreatDtoPass(true), null, false);

                    RyAbsFrame.StaticIssueEvent(EventCode.View_OpenLevelFinish, finishData);
                });

                mcRotateManager.SetAllowRotateCorner(false);

                countDownManager.RequestBuyWindow(temp);
            }
        }

        /// <summary>
        /// Both draw helpers do nothing outside dare levels.
        /// </summary>
        private void DrawTimeLeft()
        {
            if (mcLevelDataInfo.LevelType != PassLevelType.Dare)
                return;
            label_time_num.text = McUsing.ChangeToStringTime(countDownManager.TimeRoof);
        }

        private void DrawStepLeft()
        {
            if (mcLevelDataInfo.LevelType != PassLevelType.Dare)
                return;
            label_steps_num.text = countDownManager.StepRoof.ToString();
        }

        /// <summary>
        /// Fills the localized labels. The level index label shows the level number for classic,
        /// the difficulty name for dare, and is hidden for fight.
        /// </summary>
        private void SetAllIl8nLabel()
        {
            SetRyLabelForIl8n("label_save_slot", "存档");

            SetRyLabelForIl8n("label_help_title", "帮助");
            SetRyLabelForIl8n("label_restart_title", "重开");
            SetRyLabelForIl8n("label_start_title", "开始");
            SetRyLabelForIl8n("label_pause_title", "暂停");
            SetRyLabelForIl8n("label_stamina", "体力");

            // An empty name lookup is only logged; the empty text is still applied to the label.
            var moluname_cn = RyAbsFrame.GetRyData<McDetailData>().GetCHNByAssest(mcLevelDataInfo.McAssetName);
            if (moluname_cn.IsNullOrEmpty())
                RyDebuger.LogError("魔方名为空");
            SetRyLabelForIl8n("label_mc_name", moluname_cn);

            var modename_cn = RyAbsFrame.GetRyData<McDetailData>().GetTypeCHN(mcLevelDataInfo.LevelType);
            if (modename_cn.IsNullOrEmpty())
                RyDebuger.LogError("模式为空！");
            SetRyLabelForIl8n("label_level_type", modename_cn);

            if (mcLevelDataInfo.LevelType == PassLevelType.Classisc)
            {
                label_level_index = SetRyLabelForIl8n("label_level_index", "关卡：{0}", mcLevelDataInfo.LevelIndex.ToString());
            }
            else if (mcLevelDataInfo.LevelType == PassLevelType.Dare)
            {
                var diffname_cn = RyAbsFrame.GetRyData<McDetailData>().GetDiffcultyCHN(mcLevelDataInfo.LevelIndex);
                if (diffname_cn.IsNullOrEmpty())
                    RyDebuger.LogError("难度为空");
                label_level_index = SetRyLabelForIl8n("label_level_index", "难度：{0}", diffname_cn);
            }
            else if (mcLevelDataInfo.LevelType == PassLevelType.Fight)
            {
                label_level_index = SetRyLabelForIl8n("label_level_index", "1");
                label_level_index.SetActive(false);
            }

            // The Chinese language version shows the Chinese target title; every other version
            // shows the English one.
            var temp = RyAbsFrame.GetRyModule<Velmelor.Il8n.RyAbsIl8NModule>().CurrentVersion;
            switch (temp)
            {
                case RyIl8nVersion.Chinese:
                    label_target_title.gameObject.SetActive(true);
                    label_target_title_eng.gameObject.SetActive(false);
                    break;
                default:
                    label_target_title.gameObject.SetActive(false);
                    label_target_title_eng.gameObject.SetActive(true);
                    break;
            }
        }
        #endregion

        #region interface
        /// <summary>
        /// Callback for the help requests. The ViewRoot check keeps a late callback from touching
        /// the buttons after the view is closed.
        /// </summary>
        public void ShowStartOrPause(bool isShowStart)
        {
            if (ViewRoot == null)
                return;
            button_start.gameObject.SetActive(isShowStart);
            button_pause.gameObject.SetActive(!isShowStart);
        }

        /// <summary>
        /// Lets other code pause or resume the play timer. Does nothing until a timer has been
        /// created; the start button is shown when time stops.
        /// </summary>
        public void ChangeTimeStatus(bool isStartTime)
        {
            if (!IsCreatTimer)
                return;
            ShowStartOrPause(!isStartTime);
            if (isStartTime)
            {
                SetTimerToggle(true);
            }
            else
            {
                ryTimer.Stop();
            }
        }

        /// <summary>
        /// Free view is allowed when no timer exists, no time has elapsed, or help is active. A
        /// visible start button means the player was paused, so the timer stays stopped; otherwise
        /// it resumes.
        /// </summary>
        public void TimeStatusRevival()
        {
            ScenePyraminx.Instance.IsAllowFreeView = !IsCreatTimer || ryTimer.RunTime == 0 || isHelp;
            if (!IsCreatTimer || isFinish || isHelp)
                return;
            if (button_start.gameObject.activeSelf)
                ryTimer.Stop();
            else
                SetTimerToggle(true);
        }

        /// <summary>
        /// Only ever turns free view on, for a play whose timer has not started counting.
        /// </summary>
        public void CheckAllowFreeView()
        {
            if (!IsCreatTimer || ryTimer.RunTime == 0)
                ScenePyraminx.Instance.IsAllowFreeView = true;
        }

        #endregion

        #region View状态

        protected override void InitData()
        {
            // The view is opened with an RyEventData carrying an McLevelDataInfo. The current loop
            // notice is taken from its manager, so DrawLoopNotice has one before any notice event
            // arrives.
            var temp = Data as RyEventData;
            if (temp == null)
                RyDebuger.LogError("数据为空");
            mcLevelDataInfo = temp.GetEventData<McLevelDataInfo>();
            loopNotice = RyAbsFrame.GetRyManager<LoopNoticeManager>().CurrentLoopNotice;
        }

        protected override void InitExternalUiElement()
        {
        }

        /// <summary>
        /// Looks up widgets by element name. button_sprite_notice is bound to the element named
        /// sprite_loop_notice_rect, and NoticeTween is read from the label_notice object.
        /// </summary>
        protected override void InitFixdeElement()
        {
            widget_help = this.GetElement<UIWidget>("widget_help");
            label_time_num = this.GetElement<UILabel>("label_time_num");
            label_steps_num = this.GetElement<UILabel>("label_steps_num");
            label_target_title = this.GetElement<UILabel>("label_target_title");
            label_target_title_eng = this.GetElement<UILabel>("label_target_title_eng");
            label_stamina_value = this.GetElement<UILabel>("label_stamina_value");

            label_notice = this.GetElement<UILabel>("label_notice");
            NoticeTween = this.label_notice.GetComponent<TweenPosition>();

            button_restart = this.GetElement<RyUEButton>("button_restart");
            button_target = this.GetElement<RyUEButton>("button_target");
            button_help = this.GetElement<RyUEButton>("button_help");
            button_go_back = this.GetElement<RyUEButton>("button_go_back");
            button_go_front = this.GetElement<RyUEButton>("button_go_front");
            button_start = this.GetElement<RyUEButton>("button_start");
            button_pause = this.GetElement<RyUEButton>("button_pause");
            button_return = this.GetElement<RyUEButton>("button_return");
            button_go_back_formula = this.GetElement<RyUEButton>("button_go_back_formula");
            button_go_front_formula = this.GetElement<RyUEButton>("button_go_front_formula");

            button_stamina_add = this.GetElement<RyUEButton>("button_stamina_add");
            texture_target = this.GetElement<UITexture>("texture_target");
            label_time_num_aim = this.GetElement<UILabel>("label_time_num_aim");
            label_step = this.GetElement<UILabel>("label_step");
            label_time_num_title = this.GetElement<UILabel>("label_time_num_title");
            label_target_click_tips = this.GetElement<UILabel>("label_target_click_tips");
            button_test_2 = this.GetElement<RyUEButton>("button_test_2");
            button_test_3 = this.GetElement<RyUEButton>("button_test_3");
            button_skin = this.GetElement<RyUEButton>("button_skin");
            button_save_slot = this.GetElement<RyUEButton>("button_save_slot");
            button_sprite_notice = this.GetElement<RyUEButton>("sprite_loop_notice_rect");
            scroll_view_loop_notice = this.GetElement<UIScrollView>("scroll_view_loop_notice");
            sprite_horn = this.GetElement<UISprite>("sprite_horn");
            widget_admin = this.GetElement<UIWidget>("widget_admin");
            widget_target_click_tips = this.GetElement<UIWidget>("widget_target_click_tips");
        }

        protected override void InitDynamicElement()
        {
        }

        protected override void RegisterFixedEvent()
        {
            // Fight levels bind a separate return handler that runs the fight quit or return flow
            // instead of going back to level select.
            button_target.OnClicked = OnClickTarget;

            button_help.OnClicked = OnClickButtonHelp;
            button_sprite_notice.OnClicked = OnLabelNoticeClick;

            button_stamina_add.OnClicked = OnClickStaminaAdd;
            if (mcLevelDataInfo.LevelType == PassLevelType.Fight)
            {
                button_return.OnClicked = OnClickButtonReturn_Fight;
            }
            else
            {
                button_return.OnClicked = OnClickButtonReturn;
            }

            // Saving to a slot pauses first, then records the elapsed time in the scaled unit. It
            // takes this from the live timer; if there is no timer, from the loaded slot's time;
            // otherwise it uses 0.
            button_save_slot.OnClicked = () =>
            {
                OnClickButtonPause();
                int costTime;
                if (ryTimer != null)
                {
                    costTime = (int)(ryTimer.RunTime * 100);
                }
                else
                {
                    costTime = mcLevelManager.isLevelLoad ? mcLevelManager.loadSlotCellData.Time : 0;
                }
                mcRotateManager.costTime = costTime;
                this.ExIssueEvent(EventCode.View_OpenSavedSlot);
            };

            // button_test_2 forces a finish through CheatMcFinish; button_test_3 has an empty
            // handler.
            button_test_2.OnClicked = () =>
            {
                CheatMcFinish();
            };
            button_test_3.OnClicked = () =>
            {
            };

            button_go_back.OnClicked = OnClickGoBack;
            button_go_front.OnClicked = OnClickGoFront;
            button_restart.OnClicked = OnClickButtonRestart;
            button_start.OnClicked = OnClickButtonStartPlaying;
            button_pause.OnClicked = OnClickButtonPause;
            button_go_back_formula.OnClicked = OnClickGoBackFormula;
            button_go_front_formula.OnClicked = OnClickGoFrontFormula;
            button_skin.OnClicked = OnClickSkin;
        }

        protected override void RegisterDynamicEvent()
        {
            // Every watch added here is removed in CloseClean. The user data handler keeps the
            // stamina label current.
            RyAbsFrame.StaticWatchEvent(EventCode.Logic_MagicCubeMoveStep, McStepMove);
            RyAbsFrame.StaticWatchEvent(EventCode.Logic_MagicCubeFinish, McFinish);
            RyAbsFrame.StaticWatchEvent(EventCode.View_PlayClassicReset, ViewReset);
            RyAbsFrame.StaticWatchEvent(EventCode.Data_LoopNoticeSplitecompletel, OnLoopNotice);
            RyAbsFrame.StaticWatchEvent(EventCode.View_PlayClassicChooseSkinChangeTargetTexture, OnChooseSkinChangeTargetTexture);
            RyAbsFrame.GetRyData<AbsUserData>().EventDataChanged += OnUserExtendChange;
        }


        protected override void RegisterExternalEvent()
        {
        }

        #endregion

        #region fixedView

        /// <summary>
        /// Redraws all static content. It is also called after a server-confirmed restart, so the
        /// stamina and labels show the new user data.
        /// </summary>
        protected override void DrawFixedView()
        {
            SetRyLabelForIl8n("label_skin", "皮肤");
            InitClickTargetTipsLabel();
            if (mcLevelDataInfo.LevelType == PassLevelType.Dare)
            {
                label_steps_num.text = countDownManager.StepRoof.ToString();
            }
            else
            {
                // Non-dare modes start the time label at the saved slot time when the level was
                // loaded from a slot.
                label_time_num.text = mcLevelManager.isLevelLoad ? McUsing.ChangeToStringTime(mcLevelManager.loadSlotCellData.Time) : "00:00.00";
            }

            SetAllIl8nLabel();
            SetTargetTexture();

            label_stamina_value.text = RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend.StaminaCount.ToString();

            // The save slot button appears only on classic levels whose index equals the puzzle's
            // maximum level index.
            bool isShowLevelSave = mcLevelDataInfo.LevelIndex == RyAbsFrame.GetRyData<StaticClassicLevelData>().GetMaxLevelIndex(mcLevelDataInfo.McAssetName) && mcLevelDataInfo.LevelType == PassLevelType.Classisc;
            button_save_slot.gameObject.SetActive(isShowLevelSave);
            var temp = RyAbsFrame.GetRyData<StaticClassicLevelData>().GetMaxLevelIndex(mcLevelDataInfo.McAssetName);
            if (mcLevelDataInfo.LevelType == PassLevelType.Classisc)
            {
                if (mcLevelDataInfo.LevelIndex == temp)
                {
                    // The skin whose ItemExtra equals (McID − 1) × 100 is excluded; McID 3 gives
                    // "200". On the classic max level, the skin button appears only if another
                    // skin for this puzzle exists. Dare and fight levels always show it.
                    var oriSkinID = (((RyAbsFrame.GetRyData<McDetailData>().GetMcID(mcLevelDataInfo.McAssetName) - 1) * 100)).ToString();
                    var list = RyAbsFrame.GetRyData<StaticItemData>().SkinList.FindAll(skin => skin.Mc.Equals(mcLevelDataInfo.McAssetName) && !skin.ItemExtra.Equals(oriSkinID));
                    button_skin.gameObject.SetActive(list.Count > 0);
                }
                else
                {
                    button_skin.gameObject.SetActive(false);
                }
            }
            else
            {
                button_skin.gameObject.SetActive(true);
            }
            // Accept side of a fight: label_time_num_aim_title is assigned before SetTimeAimData,
            // which toggles it. The opponent's time is shown as the target.
            if (mcLevelDataInfo.LevelType == PassLevelType.Fight && !fightManager.IsSponsor)
            {
                label_time_num_aim_title = this.SetRyLabelForIl8n("label_time_num_aim_title", "对手:");
                var temp1 = fightManager.FighterTime;
                SetTimeAimData(temp1);
                label_time_num_title.gameObject.SetActive(false);
                label_time_num_title.text = McUsing.GetIl8N("剩余时间：");
                label_step.text = McUsing.GetIl8N("步数");
                label_steps_num.text = "0";
            }
            else
            {
                if (mcLevelDataInfo.LevelType == PassLevelType.Dare)
                {
                    label_step.text = McUsing.GetIl8N("剩余步数");
                    label_time_num_title.text = McUsing.GetIl8N("剩余时间：");
                    label_time_num_title.gameObject.SetActive(true);

                    label_steps_num.text = countDownManager.StepRoof.ToString();
                    label_time_num.text = McUsing.ChangeToStringTime(countDownManager.TimeRoof);
                }
                else
                {
                    label_time_num_title.text = McUsing.GetIl8N("时间：");
                    label_steps_num.text = mcLevelDataInfo.LevelType == PassLevelType.Fight ? "0" : (mcLevelManager.isLevelLoad ? mcRotateManager.PathOfPlay_list.Count.ToString() : "0");
                    label_step.text = McUsing.GetIl8N("步数");
                }
            }

            // Help is disabled for a puzzle that the rotate manager reports as new; restart is
            // disabled for fights.
            if (mcRotateManager.CheckIsNewMc(mcLevelDataInfo.McAssetName))
            {
                McUsing.GetUiButton(button_help).isEnabled = false;
            }
            else
            {
                McUsing.GetUiButton(button_help).isEnabled = true;
            }

            if (mcLevelDataInfo.LevelType == PassLevelType.Fight)
            {
                McUsing.GetUiButton(button_restart).isEnabled = false;
            }
            else
            {
                McUsing.GetUiButton(button_restart).isEnabled = true;
            }

            JudgeIsAdmin();
        }

        void OnClickStaminaAdd()
        {
            this.ExIssueEvent(EventCode.View_OpenShop, Com.Dorvilio.Model.McProtobufMessage.CurrencyType.Stamina);
        }
        void JudgeIsAdmin()
        {
            // The admin widget is shown only when running in the Unity editor on Windows.
            bool isAdmin = UnityEngine.Application.platform == UnityEngine.RuntimePlatform.WindowsEditor;
            this.widget_admin.gameObject.SetActive(isAdmin);
        }

        private void OnChooseSkinChangeTargetTexture(RyEventData eventData)
        {
            // A payload that is not a texture gives null and clears the target texture.
            var temp = eventData.Data as UnityEngine.Texture;
            texture_target.mainTexture = temp;
        }

        #endregion

        protected override void DrawDynamicView()
        {
        }

        protected override void InitCompleted()
        {

            // The base completion runs first. For classic, the formula dictionary is filled before
            // the target view opens.
            base.InitCompleted();

            if (mcLevelDataInfo.LevelType == PassLevelType.Classisc)
            {
                SetFormulaDic();
            }

            // Outside the guide, classic and dare levels open their target view at once through
            // OnClickTarget, which also pauses. Fights show the target only to the sponsor.
            if (RyApp.Status != RyAppStatus.Guide)
            {
                if (mcLevelDataInfo.LevelType == PassLevelType.Classisc || mcLevelDataInfo.LevelType == PassLevelType.Dare)
                {
                    OnClickTarget();
                }
                else
                {
                    if (fightManager.IsSponsor)
                    {
                        this.ExIssueEvent(EventCode.View_OpenPlayTargetFight, mcLevelDataInfo.McAssetName);
                    }
                }
            }

            DrawLoopNotice();
        }



        protected override void CloseClean()
        {
            // Undoes RegisterDynamicEvent and the per-frame update, and ReSetAllData destroys the
            // timer. The free-play flag is saved back as false, so InitClickTargetTipsLabel reads
            // false the next time.
            RyAbsFrame.ExRemoveEvent(EventCode.Logic_MagicCubeFinish, McFinish);
            RyAbsFrame.ExRemoveEvent(EventCode.Logic_MagicCubeMoveStep, McStepMove);
            RyAbsFrame.ExRemoveEvent(EventCode.View_PlayClassicReset, ViewReset);
            RyAbsFrame.ExRemoveEvent(EventCode.View_PlayClassicChooseSkinChangeTargetTexture, OnChooseSkinChangeTargetTexture);
            RyAbsFrame.GetRyManager<McFormulaManager>().CleanDic();
            ReSetAllData();
            RyAbsFrame.RyMonoAssist.EventUpdate -= labelTimeUpdate;
            RyAbsFrame.ExRemoveEvent(EventCode.Data_LoopNoticeSplitecompletel, OnLoopNotice);
            RyAbsFrame.GetRyData<AbsUserData>().EventDataChanged -= OnUserExtendChange;
            RyAbsFrame.GetRyData<ExtraData>().SaveData("IsCurrentClassicFreePlay", false, false);
        }

        protected override void CleanInstance()
        {
            // IsCreatTimer is cleared after the base clean, so the next start creates a fresh
            // timer.
            base.CleanInstance();
            IsCreatTimer = false;
        }
        #region 监听

        private void ViewReturnAndReSetScene()
        {
            // Clears the puzzle state, closes the scene and shows loading before asking the server
            // for the puzzle's last level data.
            mcRotateManager.CleanAllData();
            mcRotateManager.ClearInitPath();
            RyAbsFrame.StaticIssueEvent(EventCode.View_PlayClassicReturn, this);
            RyAbsFrame.StaticIssueEvent(RyEventCode.View_CreateLoading);
            this.ExIssueEvent(RyEventCode.Scene_Close, ScenePyraminx.Instance);
            McLevelDataInfo tempLevelInfo = null;
            if (mcLevelDataInfo.LevelType == PassLevelType.Classisc)
            {
                // Classic returns to the level chosen on the select scene. If the max level was
                // selected, it returns to the level from MaxLevelFInish(false) instead.
                var isSelectMaxLevel = RyAbsFrame.GetRyManager<McLevelManager>().isSelectMaxLevel;
                var temp = !isSelectMaxLevel ? SceneSelectLevel.Instance.LevelIndex : RyAbsFrame.GetRyManager<McLevelManager>().MaxLevelFInish(false);
                tempLevelInfo = new McLevelDataInfo(GetLevelSelectAssestName(mcLevelDataInfo.McAssetName), mcLevelDataInfo.LevelType, temp);
            }
            else if (mcLevelDataInfo.LevelType == PassLevelType.Dare)
            {
                mcLevelManager.isLevelSuccess = false;
                // Dare returns to the next level index from the manager; an index of 0 becomes 1.
                int tempInt = mcLevelManager.RequestNextLevelIndex();
                tempLevelInfo = new McLevelDataInfo(GetLevelSelectAssestName(mcLevelDataInfo.McAssetName), mcLevelDataInfo.LevelType, tempInt == 0 ? 1 : tempInt);
            }

            // Any type other than classic is sent as DareMode. Fight levels bind
            // OnClickButtonReturn_Fight, so only classic and dare reach this method through the
            // return button.
            var type = mcLevelDataInfo.LevelType == PassLevelType.Classisc ? McMode.ClassicsMode : McMode.DareMode;

            var selectMc = new DtoSelectMc() { Mc = mcLevelDataInfo.McAssetName, Mode = (int)type };

            RyAbsProtocol.Init(Share_mc.Protocol.McLogicCode.Pass_LastMcData, selectMc).SendProtocol(p =>
            {
                p.ErrorCode.Swith(p).Case(RyErrorCode.Common_Success.Value, s =>
                {
                    // The reply message type depends on the mode. Classic replies are converted
                    // with ToDtoMcLevel before being stored on the level select scene.
                    if (type == McMode.DareMode)
                    {
                        var temp = s.GetMessage<Com.Dorvilio.Model.McProtobufMessage.DtoMcLevel>();
                        SceneSelectLevel.Instance.SaveDtoMcLevel(temp);
                    }
                    else if (type == McMode.ClassicsMode)
                    {
                        var temp = s.GetMessage<Com.Dorvilio.Model.McProtobufMessage.DtoMcLevelClassic>();
                        RyAbsFrame.GetRyData<StaticClassicLevelData>().SaveClassicIntroduceAndSolveIdea(false, false, selectMc.Mc);
                        var temp1 = McUsing.ToDtoMcLevel(temp);
                        SceneSelectLevel.Instance.SaveDtoMcLevel(temp1);
                    }

                    // The view closes and level select is entered only after a successful reply;
                    // other codes go to Default.
                    CloseAndReturn();
                    RyAbsFrame.StaticIssueEvent(EventCode.Scene_EnterSelectLevel, tempLevelInfo);
                }).Default();
            });
        }

        /// <summary>
        /// Fight exit: clears the rotate and fight data, closes the scene, and opens the billboard
        /// or the fight view depending on FightFrom.
        /// </summary>
        private void ViewReturn_Fight()
        {
            mcRotateManager.CleanAllData();
            fightManager.CleanAllData();
            mcRotateManager.ClearInitPath();
            RyAbsFrame.StaticIssueEvent(EventCode.View_PlayClassicReturn, null);
            this.ExIssueEvent(RyEventCode.Scene_Close, ScenePyraminx.Instance);
            switch (fightManager.FightFrom)
            {
                case "view_billboard":
                    RyAbsFrame.StaticIssueEvent(EventCode.View_OpenBillboard);
                    break;
                default:
                    RyAbsFrame.StaticIssueEvent(EventCode.View_OpenFight);
                    break;
            }
        }

        /// <summary>
        /// Builds the level-select asset name from the level type. For "mc_a", classic gives
        /// "mc_a_ice_level_select" and dare gives "mc_a_fire_level_select".
        /// </summary>
        private string GetLevelSelectAssestName(string mcName)
        {
            string temp = string.Empty;
            if (mcLevelDataInfo.LevelType == PassLevelType.Classisc)
                temp = "ice";
            if (mcLevelDataInfo.LevelType == PassLevelType.Dare)
                temp = "fire";
            return mcName + "_" + temp + "_level_select";
        }

        public void OnClickButtonReturn()
        {

            // Pauses first so time stops while the confirmation dialog is open. A finished puzzle
            // leaves without asking.
            OnClickButtonPause();
            if (!isFinish)
            {
                RyViewDialogInfo dialogViewInfo = new RyViewDialogInfo("点击确定退出", "退出", null, () => ViewReturnAndReSetScene(), true, true);
                RyAbsFrame.StaticIssueEvent(RyEventCode.View_CreateDialog, dialogViewInfo);

                if (IsCreatTimer)
                    ryTimer.Stop();
            }
            else
            {
                ViewReturnAndReSetScene();
            }
        }

        private void OnClickButtonReturn_Fight()
        {

            // A LevelIndex of 0 confirms and returns without a server call. A LevelIndex of -1
            // confirms and then sends Fight_Quit through SendFightQuit.
            if (isAllowStart || !isFinish)
            {
                RyViewDialogInfo dialogViewInfo = null;
                if (mcLevelDataInfo.LevelIndex == 0)
                {
                    dialogViewInfo = new RyViewDialogInfo("退出则无法发起挑战，是否退出", "退出", null, ViewReturn_Fight, true, false);
                }
                else if (mcLevelDataInfo.LevelIndex == -1)
                {
                    dialogViewInfo = new RyViewDialogInfo("退出直接判负，是否退出", "退出", null, SendFightQuit, true, false);
                }
                RyAbsFrame.StaticIssueEvent(RyEventCode.View_CreateDialog, dialogViewInfo);

                if (IsCreatTimer)
                    ryTimer.Stop();
            }
            else
            {
                ViewReturn_Fight();
            }

        }

        private void SendFightQuit()
        {
            // The fight record is removed locally only after the server confirms the quit.
            var id = fightManager.SelectedRecord.Id;
            RyAbsProtocol.Init(Share_mc.Protocol.McLogicCode.Fight_Quit)
                .AppendData("id", id).SendProtocol(p =>
                {
                    p.ErrorCode.Swith(p.ErrorCode).Case(RyErrorCode.Common_Success.Value, s =>
                    {
                        fightManager.DelOneAcceot(id);
                        this.ExIssueEvent(EventCode.View_FightUpdate);
                        ViewReturn_Fight();
                    }).Default();
                });
        }

        private void McFinish(RyEventData eventData)
        {
            // A finish reported while a buy dialog is pending is ignored. The buy confirm
            // callbacks call RequestCheckMcFinish to report it again.
            if (countDownManager.isAskingBuy)
            {
                return;
            }
            ryTimer.Stop();

            if (mcLevelDataInfo.LevelType == PassLevelType.Fight)
            {
                var isSponsor = fightManager.IsSponsor;
                if (isSponsor)
                {
                    OnPassFightSponsor();
                }
                else
                {
                    OnPassFightAccept();
                }
            }
            else
            {
                // If any steps or time were purchased, the pass goes through the after-buy request
                // instead of the normal Pass_Over.
                if (countDownManager.isSetStepRoof || countDownManager.isSetTimeRoof)
                {
                    OnDareBuySuccess();
                }
                else
                {
                    OnPassClassicAndDare();
                }
            }

        }

        private void OnDareBuySuccess()
        {
            // The request carries the current budgets, level index, scaled elapsed time, step
            // count, and the initial and played paths as JSON.
            var dtoNewPass = DtoFactory.CreateDtoReq_AfterBuyPass(mcLevelDataInfo.McAssetName, countDownManager.StepRoof, countDownManager.TimeRoof,
                mcLevelDataInfo.LevelIndex, (int)(ryTimer.RunTime * 100), mcRotateManager.PathOfPlay_list.Count,
                JsonUtility.ToJson(mcRotateManager.GetInitList()), JsonUtility.ToJson(mcRotateManager.GetPlayList()));
            // dtoPass is set before sending because OnBuyPassSuccess reads its level type.
            dtoPass = CreatDtoPass();
            RyAbsProtocol.Init(Share_mc.Protocol.McLogicCode.Pass_DarePassAfterBuy, dtoNewPass)
                .AppendData("difficulty", mcLevelManager.GetDiffculty(dtoNewPass.LevelIndex))
                .AppendData("playerMode", mcLevelManager.isDarePvP.ToString())
                .SendProtocol(p =>
                {
                    // Only Pass_SendAward is handled; other codes go to Default.
                    p.ErrorCode.Swith(p).Case(Share_mc.Protocol.McErrorCode.Pass_SendAward.Value, OnBuyPassSuccess).Default();
                });
        }

        private void OnBuyPassSuccess(RyAbsProtocol p)
        {
            // Optional reply fields are read by name as nullable values. newLevel and newTitle use
            // "noup" when nothing changed; otherwise newLevel is parsed as an int.
            var dtoPassLevelResult = p.GetMessage<Com.Dorvilio.Model.McProtobufMessage.DtoResp_PassLevelResult>();
            if (mcLevelDataInfo.LevelType == PassLevelType.Dare && dtoPassLevelResult != null && dtoPassLevelResult.MateList != null && dtoPassLevelResult.MateList.Count > 0)
            {
                RyAbsFrame.GetRyData<McMatchingData>().SaveData(dtoPassLevelResult.MateList, mcLevelDataInfo.McAssetName);
            }
            if (dtoPassLevelResult != null)
            {
                var temp = new McLevelFinishData(CreatDtoPass(), dtoPassLevelResult, true);
                var userData = RyAbsFrame.GetRyData<AbsUserData>();
                var newlevel = p.GetString("newLevel");
                var newTitle = p.GetString("newTitle");
                var breakCountryBest = p.GetBool("breakCountryBest");
                var breakCountryAverageBest = p.GetBool("breakCountryAverageBest");
                var breakWorldBest = p.GetBool("breakWorldBest");
                var breakWorldAverageBest = p.GetBool("breakWorldAverageBest");
                var unlockMcName = p.GetString("getMcName");
                var residueGoldCount = p.GetInt("residueGoldCount");
                var residueExpCount = p.GetInt("residueExpCount");
                var residueIntellectCount = p.GetInt("residueIntellectCount");
                var levelAward = p.GetInt("levelAward");
                // For mc_double_triangle, a missing residueScoreCount is stored as -1 and also
                // drops levelAward, so CurrentRankSAward becomes 0.
                if (mcLevelDataInfo.McAssetName.Equals("mc_double_triangle"))
                {
                    var residueScoreCount = p.GetInt("residueScoreCount");
                    var scoreCount = residueScoreCount.HasValue ? residueScoreCount.Value : -1;
                    mcLevelManager.residueMcDoubleTriangleScoreCount = scoreCount;
                    if (scoreCount == -1)
                    {
                        levelAward = null;
                    }
                }
                mcLevelManager.CurrentRankSAward = levelAward.HasValue ? levelAward.Value : 0;
                var levelSocre = p.GetInt("levelScore");
                var levelTitle = p.GetString("levelTitle");
                // Level score is the server's levelScore plus the award; 120 plus 15 stores 135.
                RyAbsFrame.GetRyData<AbsUserData>().DtoUserInfoStatistics.LevelSocre = levelSocre.Value + mcLevelManager.CurrentRankSAward;
                RyAbsFrame.GetRyData<AbsUserData>().DtoUserInfoStatistics.Level = levelTitle;
                RyAbsFrame.GetRyData<AbsUserData>().DataChange();
                temp.newlevel = newlevel;
                temp.newTitle = newTitle;
                if (!newlevel.Equals("noup"))
                {
                    // The previous level and title are kept in OriExpLevel and OriExpLevelTitle
                    // before being replaced.
                    userData.OriExpLevel = userData.DtoUserExtend.ExpLevel;
                    RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend.ExpLevel = int.Parse(newlevel);
                }
                if (!newTitle.Equals("noup"))
                {
                    userData.OriExpLevelTitle = userData.DtoUserExtend.McTitle;
                    RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend.McTitle = newTitle;
                }
                RyAbsFrame.GetRyData<AbsUserData>().DataChange();
                if (dtoPass.PassLevelType == PassLevelType.Dare)
                {
                    temp.breakCountryBest = breakCountryBest.Value;
                    temp.breakCountryAverageBest = breakCountryAverageBest.Value;
                    temp.breakWorldBest = breakWorldBest.Value;
                    temp.breakWorldAverageBest = breakWorldAverageBest.Value;
                }
                // A pass that used purchased steps or time is reported with 2 stars;
                // OnDareClassPassSuccess uses 3.
                temp.starCount = 2;
                if (!unlockMcName.IsNullOrEmpty())
                {
                    temp.unlockMc = unlockMcName;
                }
                if (residueExpCount.HasValue)
                {
                    temp.residueExpCount = residueExpCount.Value;
                }
                if (residueGoldCount.HasValue)
                {
                    temp.residueGoldCount = residueGoldCount.Value;
                }
                if (residueIntellectCount.HasValue)
                {
                    temp.residueIntellectCount = residueIntellectCount.Value;
                }
                // Awards are added to the local user data before the finish view opens.
                RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend.GoldCount += dtoPassLevelResult.GoldAward;
                RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend.IntellectCount += dtoPassLevelResult.IntellectAward;
                RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend.Exp += dtoPassLevelResult.ExpAward;
                RyAbsFrame.GetRyData<AbsUserData>().DataChange();
                RyAbsFrame.StaticIssueEvent(EventCode.View_OpenLevelFinish, temp);
            }
            else
            {
                RyDebuger.LogError("数据为空");
            }
        }

        private void OnPassFightSponsor()
        {
            // Sponsor side: the initial path and the moves played are serialized to JSON and sent
            // with the opponent name, the elapsed time and the step count.
            var tempOriList = mcRotateManager.GetInitList();
            var oriListJson = JsonUtility.ToJson(tempOriList);
            var tempPlayList = new PathOfMcList(mcRotateManager.PathOfPlay_list.ToL_Dto());
            var playListJson = JsonUtility.ToJson(tempPlayList);
            var dtoFightSponsor = DtoFactory.CreateDtoFightSponsor(fightManager.FighterName, (int)(ryTimer.RunTime * 100),
                mcRotateManager.PathOfPlay_list.Count, oriListJson, mcLevelDataInfo.McAssetName, playListJson);
            RyAbsProtocol.Init(Share_mc.Protocol.McLogicCode.Fight_Sponsor, dtoFightSponsor)
                .AppendData("McName", dtoFightSponsor.McName)
                .SendProtocol(p =>
                {
                    p.ErrorCode.Swith(p.ErrorCode).Case(RyErrorCode.Common_Success.Value, s =>

                    {
                        // Success marks this player as sponsor, stores the user data and opens the
                        // sponsor view. A shortage of intellect or stamina shows a float tip
                        // instead.
                        fightManager.IsSponsor = true;
                        var temp = p.GetMessage<Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend>();
                        RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend = temp;
                        this.ExIssueEvent(EventCode.View_OpenFightSponsor, dtoFightSponsor);
                    })
                    .Case(Share_mc.Protocol.McErrorCode.Fight_IntellectNotEnough.Value, n => RyAbsFrame.StaticIssueEvent(RyEventCode.View_CreateFloatTip, "智力不足无法对战"))
                    .Case(Share_mc.Protocol.McErrorCode.Fight_StaminaNotEnough.Value, e => RyAbsFrame.StaticIssueEvent(RyEventCode.View_CreateFloatTip, "体力不足无法对战"))
                    .Default();
                });
        }

        private void OnPassFightAccept()
        {
            var tempPlayList = new PathOfMcList(mcRotateManager.PathOfPlay_list.ToL_Dto());
            var playListJson = JsonUtility.ToJson(tempPlayList);
            // Accept side: reports completion for the selected record, with the elapsed time, step
            // count and played path.
            var dtoFightCompleted = DtoFactory.CreateDtoFightCompleted(fightManager.SelectedRecord.Id, (int)(ryTimer.RunTime * 100),
                mcRotateManager.PathOfPlay_list.Count, true, playListJson);
            RyAbsProtocol.Init(Share_mc.Protocol.McLogicCode.Fight_Completed, dtoFightCompleted)
                .AppendData("McName", fightManager.SelectedRecord.McName)
                .SendProtocol(c =>
                {
                    c.ErrorCode.Swith(c).Case(RyErrorCode.Common_Success.Value, s =>
                    {
                        var dtoFightResult = s.GetMessage<Com.Dorvilio.Model.McProtobufMessage.DtoFightResult>();
                        RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend = dtoFightResult.UserExtend;
                        // The accepted record is removed and the fight list refreshed before the
                        // result view opens.
                        fightManager.IsSponsor = false;
                        fightManager.DelOneAcceot(dtoFightCompleted.Id);
                        this.ExIssueEvent(EventCode.View_FightUpdate);
                        RyAbsFrame.StaticIssueEvent(EventCode.View_OpenFightFinish, dtoFightResult);
                    }).Default();
                });
        }

        private void OnPassClassicAndDare()
        {
            // Classic sends isFreePlay, which is true when this level is the puzzle's max level
            // index; dare sends difficulty and player mode instead. Both send Pass_SendAward to
            // OnDareClassPassSuccess and answer Pass_Fail with a failed finish view.
            dtoPass = CreatDtoPass();
            if (dtoPass.PassLevelType != PassLevelType.Dare)
            {
                var levelIndex = RyAbsFrame.GetRyData<StaticClassicLevelData>().GetMaxLevelIndex(dtoPass.McName);
                var isFreePlay = mcLevelDataInfo.LevelIndex == levelIndex;
                RyAbsProtocol.Init(Share_mc.Protocol.McLogicCode.Pass_Over, dtoPass).AppendData("isFreePlay", isFreePlay)
                    .AppendData("McName", dtoPass.McName)
                    .SendProtocol(p =>
                    {
                        p.ErrorCode.Swith(p).Case(Share_mc.Protocol.McErrorCode.Pass_SendAward.Value, OnDareClassPassSuccess).Case(Share_mc.Protocol.McErrorCode.Pass_Fail.Value, f =>
                        {
                            var temp = new McLevelFinishData(dtoPass, null, false);
                            RyAbsFrame.StaticIssueEvent(EventCode.View_OpenLevelFinish, temp);
                        }).Default();
                    });
            }
            else
            {
                RyAbsProtocol.Init(Share_mc.Protocol.McLogicCode.Pass_Over, dtoPass)
                                  .AppendData("difficulty", mcLevelManager.GetDiffculty(dtoPass.LevelIndex))
                                  .AppendData("PlayerMode", mcLevelManager.isDarePvP.ToString())
                                  .AppendData("McName", dtoPass.McName)
                                  .SendProtocol(p =>
                                  {
                                      p.ErrorCode.Swith(p).Case(Share_mc.Protocol.McErrorCode.Pass_SendAward.Value, OnDareClassPassSuccess).Case(Share_mc.Protocol.McErrorCode.Pass_Fail.Value, f =>
                                       {
                                           var temp = new McLevelFinishData(dtoPass, null, false);
                                           RyAbsFrame.StaticIssueEvent(EventCode.View_OpenLevelFinish, temp);
                                       }).Default();
                                  });
            }
        }

        private void OnDareClassPassSuccess(RyAbsProtocol p)
        {
            var dtoPassLevelResult = p.GetMessage<Com.Dorvilio.Model.McProtobufMessage.DtoResp_PassLevelResult>();
            var userdata = RyAbsFrame.GetRyData<AbsUserData>();
            var newlevel = p.GetString("newLevel");
            var newTitle = p.GetString("newTitle");
            var breakCountryBest = p.GetBool("breakCountryBest");
            var breakCountryAverageBest = p.GetBool("breakCountryAverageBest");
            var breakWorldBest = p.GetBool("breakWorldBest");
            var breakWorldAverageBest = p.GetBool("breakWorldAverageBest");
            var unlockMcName = p.GetString("getMcName");
            var residueGoldCount = p.GetInt("residueGoldCount");
            var residueExpCount = p.GetInt("residueExpCount");
            var residueIntellectCount = p.GetInt("residueIntellectCount");
            var levelAward = p.GetInt("levelAward");
            if (mcLevelDataInfo.McAssetName.Equals("mc_double_triangle"))
            {
                var residueScoreCount = p.GetInt("residueScoreCount");
                var scoreCount = residueScoreCount.HasValue ? residueScoreCount.Value : -1;
                mcLevelManager.residueMcDoubleTriangleScoreCount = scoreCount;
                if (scoreCount == -1)
                {
                    levelAward = null;
                }
            }
            mcLevelManager.CurrentRankSAward = levelAward.HasValue ? levelAward.Value : 0;

            // Level score, title and the matching list are updated only for dare passes.
            if (dtoPass.PassLevelType == PassLevelType.Dare)
            {
                var levelSocre = p.GetInt("levelScore");
                var levelTitle = p.GetString("levelTitle");
                var temp = RyAbsFrame.GetRyData<AbsUserData>();
                temp.DtoUserInfoStatistics.LevelSocre = levelSocre.Value + mcLevelManager.CurrentRankSAward;
                temp.DtoUserInfoStatistics.Level = levelTitle;
                RyAbsFrame.GetRyData<AbsUserData>().DataChange();
                if (dtoPassLevelResult != null && dtoPassLevelResult.MateList != null && dtoPassLevelResult.MateList.Count > 0)
                {
                    RyAbsFrame.GetRyData<McMatchingData>().SaveData(dtoPassLevelResult.MateList, dtoPass.McName);
                }
            }
            if (dtoPassLevelResult != null)
            {
                // Unlike OnBuyPassSuccess, the awards here are added before the finish data is
                // built.
                RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend.GoldCount += dtoPassLevelResult.GoldAward;
                RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend.IntellectCount += dtoPassLevelResult.IntellectAward;
                RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend.Exp += dtoPassLevelResult.ExpAward;
                RyAbsFrame.GetRyData<AbsUserData>().DataChange();
                var temp = new McLevelFinishData(dtoPass, dtoPassLevelResult, true);
                temp.newlevel = newlevel;
                temp.newTitle = newTitle;
                if (!newlevel.Equals("noup"))
                {
                    userdata.OriExpLevel = userdata.DtoUserExtend.ExpLevel;
                    RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend.ExpLevel = int.Parse(newlevel);
                }
                if (!newTitle.Equals("noup"))
                {
                    userdata.OriExpLevelTitle = userdata.DtoUserExtend.McTitle;
                    RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend.McTitle = newTitle;
                }
                RyAbsFrame.GetRyData<AbsUserData>().DataChange();
                if (dtoPass.PassLevelType == PassLevelType.Dare)
                {
                    temp.breakCountryBest = breakCountryBest.Value;
                    temp.breakCountryAverageBest = breakCountryAverageBest.Value;
                    temp.breakWorldBest = breakWorldBest.Value;
                    temp.breakWorldAverageBest = breakWorldAverageBest.Value;
                }
                // A normal pass reports 3 stars.
                temp.starCount = 3;
                if (!unlockMcName.IsNullOrEmpty())
                {
                    temp.unlockMc = unlockMcName;
                }
                if (residueExpCount.HasValue)
                {
                    temp.residueExpCount = residueExpCount.Value;
                }
                if (residueGoldCount.HasValue)
                {
                    temp.residueGoldCount = residueGoldCount.Value;
                }
                if (residueIntellectCount.HasValue)
                {
                    temp.residueIntellectCount = residueIntellectCount.Value;
                }
                RyAbsFrame.StaticIssueEvent(EventCode.View_OpenLevelFinish, temp);
            }
            else
            {
                RyDebuger.LogError("数据为空");
            }
        }

        /// <summary>
        /// Builds the pass payload from the rotate manager's paths. With isNeedTime false,
        /// SpendTime keeps its default, so callers can build the payload while ryTimer is null.
        /// </summary>
        private Com.Dorvilio.Model.McProtobufMessage.DtoPass CreatDtoPass(bool isNeedTime = true)
        {
            var initList = mcRotateManager.GetInitList();
            var playList = mcRotateManager.GetPlayList();
            var initListJson = JsonUtility.ToJson(initList);
            var playListJson = JsonUtility.ToJson(playList);
            var dtoPass = new Com.Dorvilio.Model.McProtobufMessage.DtoPass
            {
                McName = mcLevelDataInfo.McAssetName,
                SpendStep = mcRotateManager.PathOfPlay_list.Count,
                PassLevelType = mcLevelDataInfo.LevelType,
                InitPathList = initListJson,
                PlayPathList = playListJson,
                LevelIndex = mcLevelDataInfo.LevelIndex,
                Nationality = RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend.Nationality
            };
            if (isNeedTime)
            {
                // SpendTime uses the scaled unit: RunTime 45.2 gives 4520.
                dtoPass.SpendTime = (int)(ryTimer.RunTime * 100);
            }
            if (dtoPass.PassLevelType == PassLevelType.Classisc)
            {
                // Classic payloads are always marked as succeeded, including the Pass_EnterLevel
                // request sent on restart.
                dtoPass.ClassiscResult = Com.Dorvilio.Model.McProtobufMessage.ClassiscResult.Succeed;
            }

            return dtoPass;

        }

        /// <summary>
        /// 匹配对象的目标时间
        /// </summary>
        /// <param name="intData"></param>
        void SetTimeAimData(int intData = 0)
        {
            // A time of zero hides both the opponent time and its title.
            label_time_num_aim.gameObject.SetActive(intData != 0);
            label_time_num_aim_title.SetActive(intData != 0);

            if (intData == 0)
                return;

            var temp1 = McUsing.ChangeToStringTime(intData);
            label_time_num_aim.text = temp1;
        }

        /// <summary>
        /// Creation marks the timer as usable.
        /// </summary>
        private void TimmerCreatCallBack(RyTimer timer)

        {
            IsCreatTimer = true;
        }

        /// <summary>
        /// Completion removes the per-frame update and clears the flag, so the next start creates a
        /// new timer.
        /// </summary>
        private void TimmerCompletedCallBack(RyTimer timer)
        {
            RyAbsFrame.RyMonoAssist.EventUpdate -= labelTimeUpdate;
            IsCreatTimer = false;
        }


        /// <summary>
        /// The View_PlayClassicReset event takes the restart button path, including its server
        /// round trip for classic and dare.
        /// </summary>
        private void ViewReset(RyEventData eventData)
        {
            OnClickButtonRestart();
        }

        /// <summary>
        /// Classic uses this level's target number and passes whether it is the max level. Other
        /// modes use the max level's table entry and always pass true.
        /// </summary>
        private void SetTargetTexture()
        {
            var levelIndex = RyAbsFrame.GetRyData<StaticClassicLevelData>().GetMaxLevelIndex(mcLevelDataInfo.McAssetName);
            if (mcLevelDataInfo.LevelType == PassLevelType.Classisc)
            {
                var defaultLevel = RyAbsFrame.GetRyData<StaticClassicLevelData>().GetSingleClassicTable(mcLevelDataInfo.McAssetName, mcLevelDataInfo.LevelIndex);
                texture_target.mainTexture = RyAbsFrame.GetRyManager<McSkinManager>().GetCurrentSkinTexture(true, defaultLevel.LevelTargetNum, mcLevelDataInfo.LevelIndex == levelIndex);
            }
            else
            {
                var temp = RyAbsFrame.GetRyData<StaticClassicLevelData>().GetSingleClassicTable(mcLevelDataInfo.McAssetName, levelIndex);
                texture_target.mainTexture = RyAbsFrame.GetRyManager<McSkinManager>().GetCurrentSkinTexture(true, temp.LevelTargetNum, true);
            }
        }

        public Texture GetTextureName()
        {
            return texture_target.mainTexture;
        }

        void SetFormulaDic()
        {
            // The dictionary is always cleared. Only classic refills it, from the level's
            // comma-separated Formulas; "12,7" adds 12 and then 7.
            RyAbsFrame.GetRyManager<McFormulaManager>().CleanDic();
            if (mcLevelDataInfo.LevelType == PassLevelType.Classisc)
            {
                var currentRecordTemp = RyAbsFrame.GetRyData<StaticClassicLevelData>().GetSingleClassicTable(mcLevelDataInfo.McAssetName, mcLevelDataInfo.LevelIndex);
                currentRecordTemp.Formulas.Split(',').ToList().ForEach(f => { RyAbsFrame.GetRyManager<McFormulaManager>().AddNewDic(int.Parse(f)); });
            }
        }

        void SetButtonHelp(bool active)
        {
            McUsing.GetUiButton(button_help).isEnabled = active;
        }

        void SetButtonRestart(bool active)
        {
            McUsing.GetUiButton(button_restart).isEnabled = active;
        }

        #region cheat

        void CheatMcFinish()
        {
            // Handler for button_test_2. It forces start permission, and copies the initial path
            // into the played path when that is empty. If no timer exists it starts one, so the
            // finish handlers can read RunTime. Then it raises the finish event that McFinish
            // handles.
            if (!mcRotateManager.IsAllowStart)
            {
                mcRotateManager.IsAllowStart = true;
            }

            if (mcRotateManager.PathOfPlay_list == null || mcRotateManager.PathOfPlay_list.Count == 0)
            {
                mcRotateManager.PathOfPlay_list.AddRange(mcRotateManager.InitPath_list);
            }

            if (ryTimer == null)
            {
                OnClickButtonStartPlaying();
            }
            this.ExIssueEvent(EventCode.Logic_MagicCubeFinish);
        }
        #endregion

        System.Collections.IEnumerator InitNoticeTween()
        {
            // Waits until the end of the frame so the scroll view and label sizes include the new
            // text before they are measured.
            yield return new UnityEngine.WaitForEndOfFrame();

            NoticeTween.enabled = false;
            scroll_view_loop_notice.ResetPosition();
            float halfScrollViewWidth = scroll_view_loop_notice.panel.width / 2;
            // The text starts past the right edge (half the panel width plus the horn width plus
            // 4) and ends past the left edge, less its own width, moving at 80 units per second.
            // With center 0, panel width 400, horn 30 and label 500, it moves from 234 to -734
            // over 12.1 seconds.
            float fromPosX = scroll_view_loop_notice.bounds.center.x + halfScrollViewWidth + this.sprite_horn.width + 4f;
            float toPosX = scroll_view_loop_notice.bounds.center.x - halfScrollViewWidth - this.sprite_horn.width - 4f - this.label_notice.width;
            float time = (fromPosX - toPosX) / 80f;

            NoticeTween.from = new UnityEngine.Vector3(fromPosX, scroll_view_loop_notice.bounds.center.y);
            NoticeTween.to = new UnityEngine.Vector3(toPosX, scroll_view_loop_notice.bounds.center.y);
            NoticeTween.duration = time;
            NoticeTween.ResetToBeginning();
            NoticeTween.enabled = true;
            scroll_view_loop_notice.ResetPosition();
        }

        void OnLoopNotice(RyEventData eventData)
        {
            // A payload that is not a LoopNotice sets loopNotice to null.
            loopNotice = eventData.Data as LoopNotice;
            DrawLoopNotice();
        }

        void DrawLoopNotice()
        {
            var temp = RyAbsFrame.GetRyModule<Velmelor.Il8n.RyAbsIl8NModule>().CurrentVersion;

            // An empty title for the current language hides the notice strip. Otherwise the text
            // is set and the tween is restarted through the framework's coroutine runner.
            var title = loopNotice.GetTitle(temp);
            if (title.IsNullOrEmpty())
            {
                scroll_view_loop_notice.gameObject.SetActive(false);
            }
            else
            {
                scroll_view_loop_notice.gameObject.SetActive(true);
                label_notice.text = title;
                RyAbsFrame.StaticStartCoroutine(InitNoticeTween());
            }
        }

        private void OnUserExtendChange(Velmelor.Data.RyDataBase abs)
        {
            var temp = abs as AbsUserData;
            // Keeps the stamina label in step with every user data change.
            this.label_stamina_value.text = temp.DtoUserExtend.StaminaCount.ToString();
        }

        void OnLabelNoticeClick()
        {
            // Opens the full notice only when one has been received.
            if (loopNotice != null)
            {
                this.ExIssueEvent(EventCode.View_OpenLoopNoticeNoFixed, loopNotice);
            }
        }
        #endregion
    }
}
