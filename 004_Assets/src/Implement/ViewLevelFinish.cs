/*
 * Runs the screen shown when a cube level ends, for both a win and a loss. InitData takes the
 * McLevelFinishData from the opening event. The element and event setup methods bind the interface
 * objects and the buttons. DrawFixedView fills in the stars, times, steps and targets, then
 * ShowBreakAndLevelUpdate pushes the popups that apply onto ShowWidgetStack and fills in the
 * rewards. InitCompleted opens the top popup, and each tap on the ensure button closes it and
 * opens the next one; after a new cube is unlocked, closing the last popup saves the scene state
 * and moves to the item display. The return, restart and map buttons issue frame events, and
 * OnClickReturn first asks the server for level data unless the match is Dare PvP.
 */
using System.Collections.Generic;
using static Com.Dorvilio.Model.McProtobufMessage;
using Implement.Mc.AbsBaseClass;
using Rycommon;
using Rycommon.BaseType.InheritEnum;
using Rycommon.Debug;
using Rycommon.Event;
using Velmelor.Enum;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.Il8n;
using Velmelor.Net;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.View.Ngui;
using Share_mc.Protocol;
using UnityEngine;
using System.Linq;

namespace Implement
{
    //过关界面
    public sealed class ViewLevelFinish : RyViewBase
    {
        /// <summary>
        /// Private, so the view is only created through Instance; the base call supplies the view's
        /// resource name, view type and view id.
        /// </summary>
        private ViewLevelFinish() : base("view_level_finish", false, Velmelor.View.RyViewType.Normal, Implement.View.ImplViewId.ViewLevelFinish, ViewHasFixedType.NotHave) { }

        /// <summary>
        /// ThreadStatic gives each thread its own field, so reading Instance from another thread
        /// would build a separate view object.
        /// </summary>
        [System.ThreadStatic]
        private static ViewLevelFinish _instance;

        //过关数据
        private McLevelFinishData mcLevelFinishData;
        #region element

        //展示界面
        private UIWidget widget_level_win, widget_level_lose, widget_result_dare, widget_result_classic;

        /// <summary>
        /// These are the popups ShowBreakAndLevelUpdate may queue; SetWidgetBackgroundColor needs
        /// each of them to have child objects named from the widget's own name.
        /// </summary>
        private UIWidget widget_level_title, widget_is_unlock_mc, widget_single_break, widget_avr_break, widget_grade_up;

        //按钮
        private RyUEButton
            button_return,
            button_restart_win,
            button_restart_lose,
            button_return_to_map,
            button_share,
            button_back,
            button_widget_ensure;

        //nui 组件相关
        private UITexture texture_level_lose, texture_level_finish_effect, texture_QR_code,texture_widget_light_effect;

        /// <summary>
        /// On a loss, DrawFixedView hides these labels; on a Dare level, label_time and label_steps
        /// are re-set with formatted text.
        /// </summary>
        private UILabel label_time, label_steps, label_pass_award;

        //关卡管理
        private McLevelManager mcLevelManager;

        #endregion

        /// <summary>
        /// sprite_lose and texture_level_lose are alternatives: the sprite is shown for the Chinese
        /// localization and the texture for the others.
        /// </summary>
        private UISprite sprite_lose, sprite_star_left, sprite_star_mid, sprite_star_right;
        /// <summary>
        /// These are not bound in InitFixdeElement; each one is taken from the return value of
        /// SetRyLabelForIl8n when its text is set in DrawFixedView or ShowBreakAndLevelUpdate.
        /// </summary>
        private RyLabel label_message_title, label_break_record_average, label_break_record, label_level_title_up,label_get_match_data;

        private UILabel label_grade_up,label_unlock_mc;

        //奖励显示
        private UISprite sprite_gold_award,
            sprite_intellect_award,
            sprite_exp_award,
            sprite_rank_award;

        /// <summary>
        /// Each reward has an amount label written as "x" plus the number and a count label that
        /// shows the remaining times; the count label is hidden in Dare PvP.
        /// </summary>
        private UILabel label_gold_award, label_gold_award_count,
            label_intellect_award, label_intellect_award_count,
            label_exp_award, label_exp_award_count,
            label_rank_award, label_rank_award_count;

        //记录成功与失败时背景特效
        private readonly Color dare_BackgroundColor = new Color(0.439f, 0.047f, 0.662f, 0.9f);
        /// <summary>
        /// Both colors are applied by SetWidgetBackgroundColor to Dare popups only; Classic popups
        /// get white with fixed alphas instead.
        /// </summary>
        private readonly Color dare_TitleBackgroundColor = Color.white;

        /// <summary>
        /// Maps the success flag to a texture resource under texture/view/; DrawFixedView looks it
        /// up in its failure branch.
        /// </summary>
        private readonly Dictionary<bool, string> textureNameDictionary = new Dictionary<bool, string>()
        {
            {true,"pic_select_success"},
            {false,"pic_select_fail"}
        };

        /// <summary>
        /// Last in, first out: ShowBreakAndLevelUpdate pushes grade-up, average record, single
        /// record, unlock and level-title in that order, so the level-title popup shows first and
        /// grade-up last. For example, with only grade-up and unlock queued, unlock opens first.
        /// InitData makes a new stack on each opening.
        /// </summary>
        private Stack<UIWidget> ShowWidgetStack;

        /// <summary>
        /// Sprite names for a lit and an unlit star, used by OneStar, TwoStar and ThreeStar.
        /// </summary>
        private const string StarOn = "star", StarOff = "star_gray";
        /// <summary>
        /// Prefixes joined with the widget name minus "widget_": for widget_grade_up the children
        /// looked up are texture_color_background_grade_up and sprite_title_background_grade_up.
        /// </summary>
        const string teName = "texture_color_background_",titleName="sprite_title_background_";

        public static ViewLevelFinish Instance
        {
            // Created lazily and then reused, so every later opening on the same thread runs its
            // Init methods against this same object.
            get { return _instance ?? (_instance = new ViewLevelFinish()); }
        }

        /// <summary>
        /// 播放胜利的声音特效
        /// </summary>
        void PlaySuccessSE()
        {
            McUsing.SendSoundEffect(this, "level_success");
        }

        /// <summary>
        /// 播放失败的声音特效
        /// </summary>
        void PlayLoseSE()
        {
            McUsing.SendSoundEffect(this, "level_lose");
        }

        /// <summary>
        /// 返回地图
        /// </summary>
        void OnClickReturnToMap()
        {
            // Closes this view and the classic play view, creates the loading view, and only then
            // asks to enter the cube select scene.
            RyAbsFrame.StaticIssueEvent(EventCode.View_LevelFinishReturn, this);
            RyAbsFrame.StaticIssueEvent(EventCode.View_PlayClassicReturn, ViewPlayClassic.Instance);
            RyAbsFrame.StaticIssueEvent(RyEventCode.View_CreateLoading);
            this.ExIssueEvent(EventCode.Scene_Enter_Mc_Select);
        }

        /// <summary>
        /// 返回界面
        /// </summary>
        void OnClickReturn()
        {
            // Closes this view and the play view the same way the map button does, before the
            // rotation data is cleared.
            RyAbsFrame.StaticIssueEvent(EventCode.View_LevelFinishReturn, this);
            RyAbsFrame.StaticIssueEvent(EventCode.View_PlayClassicReturn,ViewPlayClassic.Instance);
            //清除数据
            var mMcRotateManager = RyAbsFrame.GetRyManager<McRotateManager>();
            // Clears the rotation manager's data and initial path before the select level flow
            // starts.
            mMcRotateManager.CleanAllData(false);
            mMcRotateManager.ClearInitPath();

            // Any pass type other than Classisc is sent as DareMode.
            McMode type = mcLevelFinishData.dtoPass.PassLevelType == PassLevelType.Classisc
                ? McMode.ClassicsMode
                : McMode.DareMode;

            // Request body holding the cube asset name and the mode as an int, for
            // Pass_LastMcData.
            var selectMc = new DtoSelectMc()
            {
                Mc = mcLevelFinishData.dtoPass.McName,
                Mode = (int)type,
            };
            // Dare PvP skips the server request and goes straight to level selection.
            if (!mcLevelManager.isDarePvP)
            {
                // The callback runs when the response arrives. Only the Common_Success case has a
                // handler, and Default(null) gives other error codes none, so OpenSelectLevel is
                // reached only after a successful reply.
                RyAbsProtocol.Init(McLogicCode.Pass_LastMcData, selectMc).SendProtocol(p =>
                {
                    p.ErrorCode.Swith(p).Case(RyErrorCode.Common_Success.Value, (s) =>
                    {
                        //成功则保存关卡信息
                        if (type == McMode.DareMode)
                        {

                            //解Protobuf
                            DtoMcLevel dtoMcLevel = s.GetMessage<DtoMcLevel>();
                            // Stores the decoded Dare level data on the select level scene before
                            // it opens.
                            SceneSelectLevel.Instance.SaveDtoMcLevel(dtoMcLevel);
                        }
                        else if (type == McMode.ClassicsMode)
                        {
                            // A Classic reply is decoded as DtoMcLevelClassic and converted with
                            // ToDtoMcLevel, so the select scene receives one type for both modes.
                            DtoMcLevelClassic mcLevelClassic = s.GetMessage<DtoMcLevelClassic>();
                            // Called with both flags false for this cube before the level data is
                            // saved.
                            RyAbsFrame.GetRyData<StaticClassicLevelData>().SaveClassicIntroduceAndSolveIdea(false, false,
                                selectMc.Mc);
                            DtoMcLevel dtoMcLevel = mcLevelClassic.ToDtoMcLevel();
                            SceneSelectLevel.Instance.SaveDtoMcLevel(dtoMcLevel);
                        }

                        // Runs inside the success handler, so in the non-PvP path the scene change
                        // happens only after the level data is saved.
                        OpenSelectLevel();
                    }).Default(null);
                });
            }
            else
            {
                OpenSelectLevel();
            }
        }

        /// <summary>
        /// Builds the McLevelDataInfo for Scene_EnterSelectLevel from the select asset name, the
        /// pass type and a level index chosen by outcome and mode.
        /// </summary>
        void OpenSelectLevel()
        {
            //回到图片选关界面，需要包含魔方名字，模式，关卡数
            McLevelDataInfo info;
            if (mcLevelFinishData.IsSuccess)
            {
                // After a win the next level is selected: finishing level 4 gives 5. Dare replaces
                // this with the manager's RequestNextLevelIndex.
                var levelIndex = mcLevelFinishData.dtoPass.LevelIndex+1;
                if (mcLevelFinishData.dtoPass.PassLevelType == PassLevelType.Dare)
                {
                    levelIndex = mcLevelManager.RequestNextLevelIndex();
                }
                // Outside PvP the select scene remembers the level just finished; in PvP it
                // remembers the computed next index.
                SceneSelectLevel.Instance.LastLevelIndex = !mcLevelManager.isDarePvP ? mcLevelFinishData.dtoPass.LevelIndex : levelIndex;
                info = new McLevelDataInfo(GetLevelSelectAssestName(mcLevelFinishData.dtoPass.McName), mcLevelFinishData.dtoPass.PassLevelType, levelIndex);
            }
            else
            {
                // After a loss a Classic level stays on the same index, while Dare still asks the
                // manager for its next index.
                var levelIndex = mcLevelFinishData.dtoPass.LevelIndex;
                if (mcLevelFinishData.dtoPass.PassLevelType == PassLevelType.Dare)
                {
                    levelIndex = mcLevelManager.RequestNextLevelIndex() ;
                }
                info = new McLevelDataInfo(GetLevelSelectAssestName(mcLevelFinishData.dtoPass.McName), mcLevelFinishData.dtoPass.PassLevelType, levelIndex);
            }
            //是否要前往未通关的最高关卡
            if (mcLevelFinishData.dtoPass.PassLevelType == PassLevelType.Classisc&&mcLevelManager.isSelectMaxLevel)
            {
                info.LevelIndex = mcLevelManager.MaxLevelFInish(mcLevelFinishData.IsSuccess);
                // On a win in this mode the finished level index is also sent with
                // Pass_UpdateLastMc; the reply is only logged, and the scene change below does not
                // wait for it.
                if (mcLevelManager.isSelectMaxLevel && mcLevelFinishData.IsSuccess)
                {
                    //已经过本地文本数据更新到服务器
                    var type = PassLevelType.Classisc;
                    var selectMc = DtoFactory.CreateDtoSelectMc(mcLevelFinishData.dtoPass.McName, (int)type,
                        mcLevelFinishData.dtoPass.LevelIndex);
                    // Reset() is called on the protocol before SendProtocol.
                    RyAbsProtocol.Init(McLogicCode.Pass_UpdateLastMc, selectMc)
                        .Reset()
                        .SendProtocol(p =>
                        {
                            p.ErrorCode.Swith(p).Case(RyErrorCode.Common_Success.Value, s =>
                            {
                                RyDebuger.LogError(
                                    string.Format(
                                        "更新关卡,模式{0}，魔方{1}，关卡数：{2}",
                                        type,
                                        RyAbsFrame.GetRyData<McDetailData>().GetCHNByAssest(mcLevelFinishData.dtoPass.McName),
                                        mcLevelFinishData.dtoPass.LevelIndex));
                            }).Default(null);
                        });
                }
            }
            // Hands the info to the select level scene; every branch above ends here.
            RyAbsFrame.StaticIssueEvent(EventCode.Scene_EnterSelectLevel, info);
        }

        /// <summary>
        /// Closes this view and sends the play view a reset event with false.
        /// </summary>
        void OnClickRestart()
        {
            // Closes this view before the play view is reset.
            RyAbsFrame.StaticIssueEvent(EventCode.View_LevelFinishReturn, this);
            RyAbsFrame.StaticIssueEvent(EventCode.View_PlayClassicReset, false);//重置界面状态
        }

        /// <summary>
        /// Builds the select screen asset name from the cube name and mode: with mcName "mc_a",
        /// Classic gives "mc_a_ice_level_select" and Dare gives "mc_a_fire_level_select". Any other
        /// type leaves the middle part empty, giving "mc_a__level_select".
        /// </summary>
        string GetLevelSelectAssestName(string mcName)
        {
            string type = string.Empty;
            if (mcLevelFinishData.dtoPass.PassLevelType == PassLevelType.Classisc)
            {
                type = "ice";
            }
            if (mcLevelFinishData.dtoPass.PassLevelType == PassLevelType.Dare)
            {
                type = "fire";
            }
            return mcName + "_" + type + "_level_select";
        }

        /// <summary>
        /// Runs on every opening. mcLevelFinishData is replaced only when Data is a RyEventData
        /// whose payload is McLevelFinishData; otherwise it keeps its last value. The draw methods
        /// read it directly, so the opening event must carry it.
        /// </summary>
        protected override void InitData()
        {
            mcLevelManager = RyAbsFrame.GetRyManager<McLevelManager>();
            // A fresh stack on each opening, so popups queued during an earlier opening do not
            // carry over.
            ShowWidgetStack = new Stack<UIWidget>();
            RyEventData data = this.Data as RyEventData;
            if (data != null)
            {
                mcLevelFinishData = data.Data as McLevelFinishData;
            }
        }

        protected override void InitExternalUiElement()
        {
        }

        /// <summary>
        /// Each lookup is by object name, so every name here must match a child of the view's
        /// prefab.
        /// </summary>
        protected override void InitFixdeElement()
        {
            button_restart_win = GetElement<RyUEButton>("button_restart_win");
            button_restart_lose = GetElement<RyUEButton>("button_restart_lose");
            button_return = GetElement<RyUEButton>("button_return");
            button_return_to_map = GetElement<RyUEButton>("button_return_to_map");
            button_share = GetElement<RyUEButton>("button_share");
            button_back = GetElement<RyUEButton>("button_back");
            widget_level_lose = GetElement<UIWidget>("widget_level_lose");
            widget_level_win = GetElement<UIWidget>("widget_level_win");
            texture_level_finish_effect = GetElement<UITexture>("texture_level_finish_effect");
            label_steps = GetElement<UILabel>("label_steps");
            label_time = GetElement<UILabel>("label_time");

            widget_result_classic = GetElement<UIWidget>("widget_result_classic");
            widget_result_dare = GetElement<UIWidget>("widget_result_dare");
            texture_QR_code = GetElement<UITexture>("texture_QR_code");
            texture_level_lose = GetElement<UITexture>("texture_level_lose");
            texture_widget_light_effect = GetElement<UITexture>("texture_widget_light_effect");
            label_pass_award = GetElement<UILabel>("label_pass_award");

            sprite_lose = GetElement<UISprite>("sprite_lose");
            sprite_star_left = GetElement<UISprite>("sprite_star_left");
            sprite_star_mid = GetElement<UISprite>("sprite_star_mid");
            sprite_star_right = GetElement<UISprite>("sprite_star_right");
            // Sets the localized text of the return label by its object name; no field keeps the
            // label.
            SetRyLabelForIl8n("label_return", "返回");

            sprite_gold_award = GetElement<UISprite>("sprite_gold_award");
            label_exp_award = GetElement<UILabel>("label_exp_award");
            label_exp_award_count = GetElement<UILabel>("label_exp_award_count");
            sprite_intellect_award = GetElement<UISprite>("sprite_intellect_award");
            label_intellect_award = GetElement<UILabel>("label_intellect_award");
            label_intellect_award_count = GetElement<UILabel>("label_intellect_award_count");
            sprite_exp_award = GetElement<UISprite>("sprite_exp_award");
            label_gold_award = GetElement<UILabel>("label_gold_award");
            label_gold_award_count = GetElement<UILabel>("label_gold_award_count");
            sprite_rank_award = GetElement<UISprite>("sprite_rank_award");
            label_rank_award = GetElement<UILabel>("label_rank_award");
            label_rank_award_count = GetElement<UILabel>("label_rank_award_count");

            label_grade_up = GetElement<UILabel>("label_grade_up");
            label_unlock_mc = GetElement<UILabel>("label_unlock_mc");

            widget_level_title = GetElement<UIWidget>("widget_level_title");
            widget_is_unlock_mc = GetElement<UIWidget>("widget_is_unlock_mc");
            widget_single_break = GetElement<UIWidget>("widget_single_break");
            widget_avr_break = GetElement<UIWidget>("widget_avr_break");

            widget_grade_up = GetElement<UIWidget>("widget_grade_up");

            button_widget_ensure = GetElement<RyUEButton>("button_widget_ensure");
        }


        protected override void InitDynamicElement()
        {
        }

        /// <summary>
        /// Two buttons share each handler: both restart buttons call OnClickRestart, and
        /// button_return and button_back both call OnClickReturn.
        /// </summary>
        protected override void RegisterFixedEvent()
        {
            button_restart_win.OnClicked = OnClickRestart;
            button_restart_lose.OnClicked = OnClickRestart;
            button_return.OnClicked = OnClickReturn;
            button_return_to_map.OnClicked = OnClickReturnToMap;
            button_share.OnClicked = OnShareClick;
            button_back.OnClicked = OnClickReturn;
            button_widget_ensure.OnClicked = OnWidgetEnsureClick;
        }

        protected override void RegisterDynamicEvent()
        {
        }

        protected override void RegisterExternalEvent()
        {
        }

        protected override void DrawFixedView()
        {
            // The QR code stays hidden until OnShareClick shows it.
            texture_QR_code.gameObject.SetActive(false);
            // Binds the match prompt here because its visibility is decided further down, from the
            // level index.
            label_get_match_data = SetRyLabelForIl8n("label_get_match_data","玩家匹配成功，到挑战模式开战吧！");
            //根据胜利或者失败修改纹理
            if (mcLevelFinishData.IsSuccess)
            {
                // On a win the scene allows free view and bans the over-UI state; CloseClean
                // clears the ban again.
                ScenePyraminx.Instance.IsAllowFreeView = true;
                ScenePyraminx.Instance.isBanOverUI = true;
                texture_level_finish_effect.gameObject.SetActive(false);
                PlaySuccessSE();
                // Only 1, 2 or 3 stars change the sprites; any other count leaves the stars as the
                // prefab has them.
                switch (mcLevelFinishData.starCount)
                {
                    case 1:
                        OneStar();
                        break;
                    case 2:
                        TwoStar();
                        break;
                    case 3:
                        ThreeStar();
                        break;
                }
            }
            else
            {
                //显示背景特效
                string effectName = textureNameDictionary[mcLevelFinishData.IsSuccess];

                texture_level_finish_effect.mainTexture =
                    Resources.Load(string.Format("texture/view/{0}", effectName)) as Texture;

                // The Chinese localization shows the lose sprite and the other versions show the
                // lose texture; the two are never both active.
                var version = RyAbsFrame.GetRyModule<RyAbsIl8NModule>().CurrentVersion;
                if (version == RyIl8nVersion.Chinese)
                {
                    texture_level_lose.gameObject.SetActive(false);
                    sprite_lose.gameObject.SetActive(true);
                }
                else
                {
                    texture_level_lose.gameObject.SetActive(true);
                    sprite_lose.gameObject.SetActive(false);
                }

                // A loss shows no time, step count or reward heading.
                label_time.gameObject.SetActive(false);
                label_steps.gameObject.SetActive(false);
                label_pass_award.gameObject.SetActive(false);

                PlayLoseSE();
            }


            //判断框显示
            if (mcLevelFinishData.IsSuccess)
            {
                // The win and lose frames are set as exclusive opposites of IsSuccess.
                widget_level_win.gameObject.SetActive(true);
                widget_level_lose.gameObject.SetActive(false);
            }
            else
            {
                widget_level_win.gameObject.SetActive(false);
                widget_level_lose.gameObject.SetActive(true);
            }

            // Kept in a field because InitCompleted and OnWidgetEnsureClick show and hide this
            // title with the popup sequence.
            label_message_title = SetRyLabelForIl8n("label_message_title", "恭喜你");
            SetRyLabelForIl8n("label_widget_ensure", "点击屏幕继续");
            SetRyLabelForIl8n("label_pass_award", "过关奖励");
            SetRyLabelForIl8n("label_restart_lose", "重新开始");
            SetRyLabelForIl8n("label_return_to_map", "返回地图");
            SetRyLabelForIl8n("label_restart_win", "重新开始");
            SetRyLabelForIl8n("label_share", "分享好友");

            // Turns the cube asset name into its display name for the name label.
            var mcChineName = RyAbsFrame.GetRyData<McDetailData>().GetCHNByAssest(mcLevelFinishData.dtoPass.McName);
            SetRyLabelForIl8n("label_mc_name", mcChineName);
            SetRyLabelForIl8n("label_pass", "胜利");
            // Plain values for label_steps and label_time; a Dare level overwrites both with
            // formatted text further down.
            label_steps.text = mcLevelFinishData.dtoPass.SpendStep.ToString();
            label_time.text = mcLevelFinishData.dtoPass.SpendTime.ChangeToStringTime();

            // True only for a Classic level whose index equals the cube's highest Classic level
            // index, which shows the match prompt.
            var match = mcLevelFinishData.dtoPass.PassLevelType == PassLevelType.Classisc && mcLevelFinishData.dtoPass.LevelIndex == RyAbsFrame.GetRyData<StaticClassicLevelData>().GetMaxLevelIndex(mcLevelFinishData.dtoPass.McName);
            label_get_match_data.SetActive(match);
            // The Classic and Dare panels are exclusive; any other pass type leaves both as the
            // prefab has them.
            if (mcLevelFinishData.dtoPass.PassLevelType == PassLevelType.Classisc)
            {
                widget_result_classic.gameObject.SetActive(true);
                widget_result_dare.gameObject.SetActive(false);

                SetRyLabelForIl8n("label_time_classic", "时间: {0}", mcLevelFinishData.dtoPass.SpendTime.ChangeToStringTime());
                SetRyLabelForIl8n("label_steps_classic", "步数: {0}", mcLevelFinishData.dtoPass.SpendStep.ToString());
            }

            if (mcLevelFinishData.dtoPass.PassLevelType == PassLevelType.Dare)
            {
                // Dare targets come from the countdown manager's step and time roofs.
                var mcCountDownManager = RyAbsFrame.GetRyManager<McCountDownManager>();

                widget_result_classic.gameObject.SetActive(false);
                widget_result_dare.gameObject.SetActive(true);

                SetRyLabelForIl8n("label_time", "时间: {0}", mcLevelFinishData.dtoPass.SpendTime.ChangeToStringTime());
                SetRyLabelForIl8n("label_steps", "步数: {0}", mcLevelFinishData.dtoPass.SpendStep.ToString());

                // When a step roof was set, the target shows the original roof plus the bought
                // steps, for example "目标: 30 + 额外: 5"; otherwise only StepRoof is shown.
                if (mcCountDownManager.isSetStepRoof)
                {
                    SetRyLabelForIl8n("label_target_steps", "目标: {0} + 额外: {1}",
                        mcCountDownManager.OriginalStepRoof.ToString(),
                        mcCountDownManager.BuyStep.ToString());
                }
                else
                {
                    SetRyLabelForIl8n("label_target_steps", "目标: {0}", mcCountDownManager.StepRoof.ToString());
                }

                // Time targets follow the same rule, using OriginalTimeRoof plus BuyTime or else
                // TimeRoof.
                if (mcCountDownManager.isSetTimeRoof)
                {
                    SetRyLabelForIl8n("label_target_time", "目标: {0} + 额外: {1}",
                        mcCountDownManager.OriginalTimeRoof.ChangeToStringTime(),
                        mcCountDownManager.BuyTime.ChangeToStringTime());
                }
                else
                {
                    SetRyLabelForIl8n("label_target_time", "目标: {0}", mcCountDownManager.TimeRoof.ChangeToStringTime());
                }


                // A Dare PvP win offers no restart button.
                if (mcLevelManager.isDarePvP)
                {
                    button_restart_win.gameObject.SetActive(false);
                }
            }
            // Runs last, so the popup stack is filled before InitCompleted reads it.
            ShowBreakAndLevelUpdate();
        }

        /// <summary>
        /// Queues the popups that apply and fills in the reward rows; a loss returns at once,
        /// leaving the stack empty.
        /// </summary>
        void ShowBreakAndLevelUpdate()
        {
            if(!mcLevelFinishData.IsSuccess)
                return;

            var user = RyAbsFrame.GetRyData<AbsUserData>();

            // IsRankUp returns a grade only when the current rank award raises the rank; a
            // non-null grade fills the grade popup and queues it.
            var reGrade = RyAbsFrame.GetRyData<StaticGradeData>().IsRankUp(mcLevelManager.CurrentRankSAward);
            if (reGrade != null)
            {
                var gradeDesc = reGrade.GetGradeDesc();
                label_grade_up.text = McUsing.GetIl8N("段位提升");
                var sprite_grade_logo = GetElement<UISprite>("sprite_rank_logo");
                var sprite_stars = GetElement<UISprite>("sprite_star");
                var sprite_grade_nums = GetElement<UISprite>("sprite_rank_num");
                var label_grade_title = GetElement<UILabel>("label_rank_desc");

                label_grade_title.text = McUsing.GetIl8N(gradeDesc.GradeLevel);

                McUsing.SetRankStarsAndNum(sprite_grade_logo, sprite_stars, sprite_grade_nums, gradeDesc);

                ShowWidgetStack.Push(widget_grade_up);
            }

            // A world average record replaces the country one: the bonus shown is
            // CurrentBaseRankAward times 5 for world and times 3 for country, so a base of 4 shows
            // 20 or 12. Non-PvP Dare on mc_double_triangle with a residue count of -1 shows the
            // message without a bonus.
            if (mcLevelFinishData.breakCountryAverageBest)
            {
                if (mcLevelFinishData.breakWorldAverageBest)
                {
                    if (!mcLevelManager.isDarePvP && mcLevelFinishData.dtoPass.McName.Equals("mc_double_triangle") &&
                        mcLevelFinishData.dtoPass.PassLevelType == PassLevelType.Dare && mcLevelManager.residueMcDoubleTriangleScoreCount == -1)
                    {
                        label_break_record_average = SetRyLabelForIl8n("label_break_record_average", "恭喜你打破了世界平均纪录！");
                    }
                    else
                    {
                        label_break_record_average = SetRyLabelForIl8n("label_break_record_average", "恭喜你打破了世界平均纪录！\n\n\n额外获得{0}段位分", (mcLevelManager.CurrentBaseRankAward * 5).ToString());
                    }
                }
                else
                {
                    if (!mcLevelManager.isDarePvP && mcLevelFinishData.dtoPass.McName.Equals("mc_double_triangle") &&
                        mcLevelFinishData.dtoPass.PassLevelType == PassLevelType.Dare && mcLevelManager.residueMcDoubleTriangleScoreCount == -1)
                    {
                        label_break_record_average = SetRyLabelForIl8n("label_break_record_average", "恭喜你打破了国家平均纪录！");
                    }
                    else
                    {
                        label_break_record_average = SetRyLabelForIl8n("label_break_record_average", "恭喜你打破了国家平均纪录！\n\n\n额外获得{0}段位分", (mcLevelManager.CurrentBaseRankAward * 3).ToString());
                    }
                }
                label_break_record_average.SetActive(true);

                ShowWidgetStack.Push(widget_avr_break);
            }
            // The single record popup uses the same world over country choice and the same 5x or
            // 3x bonus as the average record popup.
            if (mcLevelFinishData.breakCountryBest)
            {
                if (mcLevelFinishData.breakWorldBest)
                {
                    if (!mcLevelManager.isDarePvP && mcLevelFinishData.dtoPass.McName.Equals("mc_double_triangle") &&
                        mcLevelFinishData.dtoPass.PassLevelType == PassLevelType.Dare && mcLevelManager.residueMcDoubleTriangleScoreCount == -1)
                    {
                        label_break_record = SetRyLabelForIl8n("label_break_record", "恭喜你打破了世界纪录！");
                    }
                    else
                    {
                        label_break_record = SetRyLabelForIl8n("label_break_record", "恭喜你打破了世界纪录！\n\n\n额外获得{0}段位分", (mcLevelManager.CurrentBaseRankAward * 5).ToString());
                    }
                }
                else
                {
                    if (!mcLevelManager.isDarePvP && mcLevelFinishData.dtoPass.McName.Equals("mc_double_triangle") &&
                        mcLevelFinishData.dtoPass.PassLevelType == PassLevelType.Dare &&
                        mcLevelManager.residueMcDoubleTriangleScoreCount == -1)
                    {
                        label_break_record = SetRyLabelForIl8n("label_break_record", "恭喜你打破了国家纪录！");
                    }
                    else
                    {
                        label_break_record = SetRyLabelForIl8n("label_break_record", "恭喜你打破了国家纪录！\n\n\n额外获得{0}段位分", (mcLevelManager.CurrentBaseRankAward * 3).ToString());
                    }
                }
                label_break_record.SetActive(true);

                ShowWidgetStack.Push(widget_single_break);
            }
            // A non-empty unlockMc shows the new cube's texture and name, calls DataChange on the
            // cube data, and queues the unlock popup.
            if (!mcLevelFinishData.unlockMc.IsNullOrEmpty())
            {
                var texture_new_mc = GetElement<UITexture>("texture_new_mc");
                texture_new_mc.mainTexture = RyAbsFrame.GetRyData<McDetailData>().GetMcTexture(mcLevelFinishData.unlockMc);
                label_unlock_mc.gameObject.SetActive(true);
                label_unlock_mc.text = McUsing.GetIl8N("解锁新魔方:{0}",RyAbsFrame.GetRyData<McDetailData>().GetCHNByAssest(mcLevelFinishData.unlockMc));
                RyAbsFrame.GetRyData<McDetailData>().DataChange();

                //展示新的魔方动作
                ShowWidgetStack.Push(widget_is_unlock_mc);
            }
            // "noup" is the value for no change: the level popup needs newlevel to be neither null
            // nor "noup", and the title line is added only when newTitle passes the same test.
            if (mcLevelFinishData.newlevel!=null&&mcLevelFinishData.newlevel!="noup")
            {
                if (mcLevelFinishData.newTitle != null&&mcLevelFinishData.newTitle!="noup")
                {
                    label_level_title_up = SetRyLabelForIl8n("label_level_title_up", "恭喜等级提升,{0}->{1} \n\n\n 获得新称号:{2}",
                        user.OriExpLevel.ToString(), user.DtoUserExtend.ExpLevel.ToString(), user.DtoUserExtend.McTitle);
                }
                else
                {
                    label_level_title_up = SetRyLabelForIl8n("label_level_title_up", "恭喜等级提升,{0}->{1}", user.OriExpLevel.ToString(), user.DtoUserExtend.ExpLevel.ToString());
                }
                label_level_title_up.SetActive(true);
                ShowWidgetStack.Push(widget_level_title);
            }

            // With no award object the reward rows are left untouched, but the popups queued above
            // still show.
            if (mcLevelFinishData.PassLevelAward == null)
                return;

            // Each reward row is shown only for a nonzero amount; its remaining count is shown
            // outside PvP and hidden in PvP.
            if (mcLevelFinishData.PassLevelAward.GoldAward != 0)
            {
                sprite_gold_award.gameObject.SetActive(true);
                label_gold_award.text = "x" + mcLevelFinishData.PassLevelAward.GoldAward;
                if (!mcLevelManager.isDarePvP)
                {
                    SetRyLabelForIl8n("label_gold_award_count", "剩余次数:{0}",
                        mcLevelFinishData.residueGoldCount.ToString());
                }
                else
                {
                    label_gold_award_count.gameObject.SetActive(false);
                }
            }
            else
            {
                sprite_gold_award.gameObject.SetActive(false);
            }

            if (mcLevelFinishData.PassLevelAward.IntellectAward != 0)
            {
                sprite_intellect_award.gameObject.SetActive(true);
                label_intellect_award.text = "x" + mcLevelFinishData.PassLevelAward.IntellectAward;
                if (!mcLevelManager.isDarePvP)
                {
                    SetRyLabelForIl8n("label_intellect_award_count", "剩余次数:{0}",
                        mcLevelFinishData.residueIntellectCount.ToString());
                }
                else
                {
                    label_intellect_award_count.gameObject.SetActive(false);
                }
            }
            else
            {
                sprite_intellect_award.gameObject.SetActive(false);
            }

            if (mcLevelFinishData.PassLevelAward.ExpAward != 0)
            {
                sprite_exp_award.gameObject.SetActive(true);
                label_exp_award.text = "x" + mcLevelFinishData.PassLevelAward.ExpAward;
                if (!mcLevelManager.isDarePvP)
                {
                    SetRyLabelForIl8n("label_exp_award_count", "剩余次数:{0}",
                        mcLevelFinishData.residueExpCount.ToString());
                }
                else
                {
                    label_exp_award_count.gameObject.SetActive(false);
                }
            }
            else
            {
                sprite_exp_award.gameObject.SetActive(false);
            }

            //段位的话从修改好的本地保存中获取
            if (mcLevelManager.CurrentRankSAward != 0)
            {
                sprite_rank_award.gameObject.SetActive(true);
                label_rank_award.text = "x" + mcLevelManager.CurrentRankSAward;
                if (!mcLevelManager.isDarePvP && mcLevelFinishData.dtoPass.McName.Equals("mc_double_triangle") &&
                    mcLevelFinishData.dtoPass.PassLevelType == PassLevelType.Dare && mcLevelManager.residueMcDoubleTriangleScoreCount != -1)
                {
                    SetRyLabelForIl8n("label_rank_award_count", "剩余次数:{0}",
                        mcLevelManager.residueMcDoubleTriangleScoreCount.ToString());
                }
                else
                {
                    label_rank_award_count.gameObject.SetActive(false);
                }
            }
            else
            {
                sprite_rank_award.gameObject.SetActive(false);
            }
        }

        protected override void DrawDynamicView()
        {
        }

        /// <summary>
        /// Stores the outcome on the level manager. A non-empty stack opens its top popup with the
        /// ensure button, title and light effect; an empty stack hides all three.
        /// </summary>
        protected override void InitCompleted()
        {
            mcLevelManager.isLevelSuccess = mcLevelFinishData.IsSuccess;
            if (ShowWidgetStack != null && ShowWidgetStack.Count > 0)
            {
                OpenWIdget(ShowWidgetStack.Peek());
                button_widget_ensure.gameObject.SetActive(true);
                label_message_title.SetActive(true);
                texture_widget_light_effect.gameObject.SetActive(true);
            }
            else
            {
                button_widget_ensure.gameObject.SetActive(false);
                label_message_title.SetActive(false);
                texture_widget_light_effect.gameObject.SetActive(false);
            }
        }


        /// <summary>
        /// Undoes the over-UI ban set in DrawFixedView on a win.
        /// </summary>
        protected override void CloseClean()
        {
            ScenePyraminx.Instance.isBanOverUI = false;
        }

        /// <summary>
        /// The three star helpers light one, two or all three star sprites from the left.
        /// </summary>
        void OneStar()
        {
            sprite_star_left.spriteName = StarOn;
            sprite_star_mid.spriteName = StarOff;
            sprite_star_right.spriteName = StarOff;
        }

        void TwoStar()
        {
            sprite_star_left.spriteName = StarOn;
            sprite_star_mid.spriteName = StarOn;
            sprite_star_right.spriteName = StarOff;
        }

        void ThreeStar()
        {
            sprite_star_left.spriteName = StarOn;
            sprite_star_mid.spriteName = StarOn;
            sprite_star_right.spriteName = StarOn;
        }

        /// <summary>
        /// Each tap pops and closes the current popup, then opens the new top with Peek, so that
        /// popup stays on the stack until its own tap. An empty stack on entry only hides the
        /// button and title.
        /// </summary>
        void OnWidgetEnsureClick()
        {
            if (ShowWidgetStack == null || ShowWidgetStack.Count == 0)
            {
                button_widget_ensure.gameObject.SetActive(false);
                label_message_title.SetActive(false);
                return;
            }
                

            UIWidget last = ShowWidgetStack.Pop();
            CloseWidget(last);

            // After the last popup closes, the button, title and light effect are hidden; a new
            // cube unlock then leads to the item display.
            if (ShowWidgetStack == null || ShowWidgetStack.Count == 0)
            {
                button_widget_ensure.gameObject.SetActive(false);
                label_message_title.SetActive(false);
                texture_widget_light_effect.gameObject.SetActive(false);

                if(!mcLevelFinishData.unlockMc.IsNullOrEmpty())
                {
                    //刚解锁新魔方模型
                    var visualManager = RyAbsFrame.GetRyManager<McVisualManager>();
                    var rotateManager = RyAbsFrame.GetRyManager<McRotateManager>();
                    var data = RyAbsFrame.GetRyData<ExtraData>();

                    // The saved path lists the initial path entries first, followed by the moves
                    // made during play.
                    var lista = new List<DtoPathOfMc>();
                    lista.AddRange(rotateManager.InitPath_list);
                    lista.AddRange(rotateManager.PathOfPlay_list);

                    // Saves the cube rotation, the main camera position, rotation and size, and
                    // the path under fixed keys of ExtraData, each with true as the third
                    // argument.
                    data.SaveData<Vector3>("ItemShowFormScenePlay_Rotation", visualManager.GetEmptyParentRotation, true);
                    data.SaveData<Vector3>("ItemShowFormScenePlay_C_Position", Camera.main.transform.localPosition, true);
                    data.SaveData<Vector3>("ItemShowFormScenePlay_C_Rotation", Camera.main.transform.localRotation.eulerAngles, true);
                    data.SaveData<float>("ItemShowFromScenePlay_CameraSize", visualManager.GetCameraOrthograpcSize, true);
                    data.SaveData<List<DtoPathOfMc>>("ItemShowFromScenePlay_Path", lista, true);

                    rotateManager.SaveOriangleMaterials();

                    // Records the play scene id as the scene the item display was entered from.
                    data.SaveData<string>("ItemShowFrom",SceneID.SCENE_MC_PLAY.ToString(), true);

                    // First throws InvalidOperationException if no item in McList has a Mc equal
                    // to unlockMc.
                    var item = RyAbsFrame.GetRyData<StaticItemData>().McList.First(o => o.Mc.Equals(mcLevelFinishData.unlockMc));
                    RyAbsFrame.GetRyManager<ItemManager>().TryShowItemScene(item.ID);

                    var itemInfo = new ItemDialogInfo();
                    // The title is the localized "获得新魔方", a line break, and the localized display
                    // name of the new cube.
                    itemInfo.Title = McUsing.GetIl8N("获得新魔方")+"\r\n"+McUsing.GetIl8N(RyAbsFrame.GetRyData<McDetailData>().GetCHNByAssest(mcLevelFinishData.unlockMc));
                    itemInfo.SetNeedIl8n(false,false);
                    this.ExIssueEvent(EventCode.Logic_ViewItemShowButtonInfo,itemInfo);

                }
               
                return;
            }
                
            UIWidget next = ShowWidgetStack.Peek();
            OpenWIdget(next);
        }

        /// <summary>
        /// Colors the widget for the current mode, then activates it.
        /// </summary>
        void OpenWIdget(UIWidget widget, System.Action OnOpenFinish = null)
        {
            SetWidgetBackgroundColor(widget);
            widget.gameObject.SetActive(true);
        }

        void CloseWidget(UIWidget widget, System.Action OnCloseFinish = null)
        {
            widget.gameObject.SetActive(false);
        }

        /// <summary>
        /// Strips "widget_" from the widget name and finds the two children named with the
        /// prefixes. FindChild returns null when a child is missing, so every queued widget must
        /// have both. Classic uses white with alpha 215/255 and 160/255; Dare uses the two color
        /// fields.
        /// </summary>
        void SetWidgetBackgroundColor(UIWidget widget)
        {
            string widgetFlag = widget.name.Replace("widget_", string.Empty);

            UITexture texture_color = widget.transform.FindChild(teName + widgetFlag).GetComponent<UITexture>();
            UISprite texture_sprite = widget.transform.FindChild(titleName + widgetFlag).GetComponent<UISprite>();

            if (mcLevelFinishData.dtoPass.PassLevelType == PassLevelType.Classisc)
            {
                texture_color.color = Color.white;
                texture_color.alpha = 0.843137254902f;//215
                texture_sprite.color = Color.white;
                texture_sprite.alpha = 0.6274509804f;//160
            }
            else if (mcLevelFinishData.dtoPass.PassLevelType == PassLevelType.Dare)
            {
                texture_color.color = dare_BackgroundColor;
                texture_sprite.color = dare_TitleBackgroundColor;
            }
        }

        #region 二维码

        /// <summary>
        /// Joined with "chn" or "eng" to load the QR texture from Resources.
        /// </summary>
        private readonly string QrCodePath = "texture/5dx_it_42_QR_code/";

        /// <summary>
        /// Picks "chn" for the Chinese localization and "eng" for the others, then loads and shows
        /// the QR code. It is shown before the screenshot coroutine starts, so the capture can
        /// include it; once the screenshot finishes, ExecuteShare is called with three null
        /// arguments.
        /// </summary>
        public void OnShareClick()
        {
            string language = "chn";
            var type = RyAbsFrame.GetRyModule<RyAbsIl8NModule>().CurrentVersion;
            if (type != RyIl8nVersion.Chinese)
            {
                language = "eng";
            }

            var texture = Resources.Load<Texture2D>(QrCodePath + language);

            //获取二维码图片
            texture_QR_code.gameObject.SetActive(true);
            texture_QR_code.mainTexture = texture;

            // Init runs before Insatnce is read, and the screenshot coroutine is started through
            // the frame.
            ShareSdkUtil.Init();
            var sdkUtil = ShareSdkUtil.Insatnce;

            RyAbsFrame.StaticStartCoroutine(sdkUtil.ScreenShot(() => { sdkUtil.ExecuteShare(null,null, null); }));
        }
        #endregion

    }
}
