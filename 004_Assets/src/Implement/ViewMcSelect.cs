/*
 * Drives the screen where the player picks an mc and then one of its levels, styled for either the
 * Classisc or the Dare level type chosen through McSceneClickManager. A single instance per thread
 * is reached through Instance, and the base view calls the overrides below. They assume that the
 * element lookups in InitFixdeElement have run before the event registration and drawing that read
 * those fields. State is shared through fields: mcLevelDataInfo picks between mc-choosing mode and
 * level-detail mode, McAssestName is set from outside by saveMcAssestName, and MatchingList feeds
 * the slide-in matching grid. Button handlers send server requests through RyAbsProtocol with
 * callbacks, or raise events through ExIssueEvent and StaticIssueEvent so that other views and
 * scenes take over.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Implement.Mc.AbsBaseClass;
using Implement.View;
using Manager;
using Rycommon;
using Rycommon.BaseType.InheritEnum;
using Rycommon.Debug;
using Rycommon.Event;
using Velmelor.Enum;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.Il8n;
using Velmelor.Net;
using Velmelor.Scene;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.View;
using Velmelor.View.Ngui;
using Share_mc.Protocol;
using UnityEngine;
using static Com.Dorvilio.Model.McProtobufMessage;


namespace Implement
{
    /// <summary>
    /// Sealed view with a private constructor, so every use goes through Instance; the InMcOrLevel
    /// method flips the same widgets between the mc list and the level detail.
    /// </summary>
    public sealed class ViewMcSelect : RyViewBase
    {
        /// <summary>
        /// ThreadStatic gives each thread its own m_Instance, so Instance creates a separate view
        /// on each thread that asks for one.
        /// </summary>
        [ThreadStatic]
        private static ViewMcSelect m_Instance;

        // Background
        private const string CLASSIC_MATCH_BACKGROUND = "matching_title_classic";
        private const string DARE_MATCH_BACKGROUND = "matching_title_dare";
        /// <summary>
        /// Arrow sprites are applied both to the buttons' normalSprite and to their front-ground
        /// sprites, so the two stay matched.
        /// </summary>
        private const string CLASSIC_MC_ARROW = "arrow_ice";
        private const string DARE_MC_ARROW = "arrow_fire";
        // Tips Background
        private const string CLASSIC_TIPS_BACKGROUND = "tip_classic_background";
        private const string DARE_TIPS_BACKGROUND = "tip_dare_background";

        private RyUEButton button_return;
        private RyUEButton button_load_slot;
        private RyUEButton button_matching_in_out;
        /// <summary>
        /// Null means the view was opened to choose an mc; non-null means a level is shown. Set
        /// from Data in InitData and overwritten in OnMatchingItemClick.
        /// </summary>
        McLevelDataInfo mcLevelDataInfo = null;
        private UILabel label_not_able;
        private UILabel label_level_type;
        private UILabel label_free_times;
        private UILabel label_charge_times;
        private UILabel label_loop_tips;
        private UILabel label_matching_title_chn;
        private UILabel label_matching_title_eng;
        private UILabel label_mc_type_detail;
        private RyLabel label_level_index;
        private RyLabel label_mc_name;
        private RyLabel rylabel_mc_type;
        private MonoLoopTipsLabel mono_loop_tips_label;
        /// <summary>
        /// Filled by saveMcAssestName for the current mc, read by SetMateGrid and ShowMateData, and
        /// emptied in CloseClean.
        /// </summary>
        private List<DtoResp_Mate> MatchingList = null;
        private Rygrid rygrid_matching;
        private UIWidget widget_formula_transcribe;
        private UIWidget widget_matching;
        private UIWidget widget_level_detail;
        private UIWidget widget_classic_detail;
        private UISprite sprite_system_level_background;
        private UISprite sprite_mc_select_label_background;
        private UISprite sprite_matching_background;
        private UISprite sprite_go_left_frontground;
        private UISprite sprite_go_right_frontground;
        private UISprite sprite_tips_background_right;
        private UISprite sprite_tips_background_left;
        private RyUEButton button_max_level;
        private RyUEButton button_go_left;
        private RyUEButton button_go_right;
        private RyUEButton button_formula_transcribe;
        private RyUEButton button_introduce;
        private RyUEButton button_solve_idea;
        private UILabel label_series_name;

        /// <summary>
        /// True from InitData until CloseClean, so outside code can tell whether this screen is
        /// active.
        /// </summary>
        public bool IsViewMcSelectOn; // 场景匹配页面
        /// <summary>
        /// Name of the selected mc; empty until saveMcAssestName is called, and used as the key for
        /// introduce, solve-idea, max level and matching lookups.
        /// </summary>
        private string McAssestName = string.Empty;
        private AnimAndPos Anim;
        /// <summary>
        /// Managers are fetched once, when the field initializers run, and reused by the handlers
        /// below.
        /// </summary>
        private McSelectMcManager mcSelectMcManager = RyAbsFrame.GetRyManager<McSelectMcManager>();
        private McLevelManager mcLevelManager = RyAbsFrame.GetRyManager<McLevelManager>();
        /// <summary>
        /// Tween durations in seconds for the matching panel animations built in InitAnimData.
        /// </summary>
        private const float AnimInTime = 0.8f;
        private const float AnimOutTime = 0.8f;
        /// <summary>
        /// True after the slide-in tween completes and false after the slide-out completes;
        /// OnClickMatchingInOut uses it to choose the direction.
        /// </summary>
        private bool isMatchingWidgetIn = false; // 已经展开
        /// <summary>
        /// Set by each tween's OnPlay and cleared by its OnComplete, so clicks arriving
        /// mid-animation are ignored.
        /// </summary>
        private bool isAnimPlaying = false; // 动画是否在播着

        /// <summary>
        /// Private so that only Instance can create the view.
        /// </summary>
        private ViewMcSelect() : base("view_mc_select", false, RyViewType.Normal, ImplViewId.ViewMcSelect, ViewHasFixedType.Have, true, false, true, null)
        {
        }

        public static ViewMcSelect Instance
        {
            get
            {
                // Lazily creates the view the first time it is read on a thread and then returns
                // the same object.
                return m_Instance ?? (m_Instance = new ViewMcSelect());
            }
        }

        protected override void InitData()
        {
            // The as cast yields null when Data is missing or of another type, which makes
            // DrawFixedView start in mc-choosing mode.
            mcLevelDataInfo = Data as McLevelDataInfo;
            IsViewMcSelectOn = true;
        }

        protected override void InitExternalUiElement()
        {
        }

        protected override void InitFixdeElement()
        {
            // Elements are looked up by their names in the layout. RegisterFixedEvent,
            // DrawFixedView and InitCompleted dereference these fields, so the lookups must
            // succeed first.
            button_return = GetElement<RyUEButton>("button_return");
            button_max_level = GetElement<RyUEButton>("button_max_level");
            button_load_slot = GetElement<RyUEButton>("button_load_slot");
            button_formula_transcribe = GetElement<RyUEButton>("button_formula_transcribe");
            button_go_left = GetElement<RyUEButton>("button_go_left");
            button_go_right = GetElement<RyUEButton>("button_go_right");
            button_matching_in_out = GetElement<RyUEButton>("button_matching_in_out");
            button_introduce = GetElement<RyUEButton>("button_introduce");
            button_solve_idea = GetElement<RyUEButton>("button_solve_idea");

            label_not_able = GetElement<UILabel>("label_not_able");
            label_series_name = GetElement<UILabel>("label_series_name");
            label_level_type = GetElement<UILabel>("label_level_type");
            label_mc_type_detail = GetElement<UILabel>("label_mc_type_detail");
            label_free_times = GetElement<UILabel>("label_free_times");
            label_charge_times = GetElement<UILabel>("label_charge_times");
            label_loop_tips = GetElement<UILabel>("label_loop_tips");
            label_matching_title_eng = GetElement<UILabel>("label_matching_title_eng");
            label_matching_title_chn = GetElement<UILabel>("label_matching_title_chn");
            rygrid_matching = GetElement<Rygrid>("rygrid_matching");
            widget_matching = GetElement<UIWidget>("widget_matching");
            widget_level_detail = GetElement<UIWidget>("widget_level_detail");
            widget_formula_transcribe = GetElement<UIWidget>("widget_formula_transcribe");
            widget_classic_detail = GetElement<UIWidget>("widget_classic_detail");

            sprite_system_level_background = GetElement<UISprite>("sprite_system_level_background");
            sprite_mc_select_label_background = GetElement<UISprite>("sprite_mc_select_label_background");
            sprite_matching_background = GetElement<UISprite>("sprite_matching_background");
            sprite_go_left_frontground = GetElement<UISprite>("sprite_go_left_frontground");
            sprite_go_right_frontground = GetElement<UISprite>("sprite_go_right_frontground");
            sprite_tips_background_right = GetElement<UISprite>("sprite_tips_background_right");
            sprite_tips_background_left = GetElement<UISprite>("sprite_tips_background_left");
        }

        protected override void InitDynamicElement()
        {
        }

        protected override void RegisterFixedEvent()
        {
            button_return.OnClicked = OnClickButtonReturn;
            button_max_level.OnClicked = OnClickMaxLevel;
            button_load_slot.OnClicked = OnClickButtonLoadSlot;
            // Both arrow handlers ask McSelectMcManager to step through the mc series and receive
            // the new series name in a callback, which is localized into label_series_name.
            button_go_left.OnClicked = () =>
            {
                RyAbsFrame.GetRyManager<McSelectMcManager>().OnGoRight((string s) =>
                {
                    this.label_series_name.text = s.GetIl8N();
                });
            };
            button_go_right.OnClicked = () =>
            {
                RyAbsFrame.GetRyManager<McSelectMcManager>().OnGoLeft((string s) =>
                {
                    this.label_series_name.text = s.GetIl8N();
                });
            };
            button_formula_transcribe.OnClicked = OnClickFormulaTranscribe;
            button_introduce.OnClicked = OnClickIntroduce;
            button_solve_idea.OnClicked = OnClickSolveIdea;
            button_matching_in_out.OnClicked = OnClickMatchingInOut;

            // Registers the grid so that it is destroyed together with the view.
            AddAutoDestroyObject(rygrid_matching);

            // SetRyLabelForIl8n writes the localized form of the given text into the named label
            // and returns that RyLabel; DrawFixedView keeps the returned objects.
            SetRyLabelForIl8n("label_level_index_title", "关卡");
            SetRyLabelForIl8n("label_introduce", "魔方介绍");

            SetRyLabelForIl8n("label_solve_idea", "破解进度");
        }

        protected override void RegisterDynamicEvent()
        {
        }

        protected override void RegisterExternalEvent()
        {
        }
        /// <summary>
        /// Gives both tip backgrounds the same sprite, classic when isClassic is true and dare
        /// otherwise.
        /// </summary>
        private void SetTipsBackgound(bool isClassic)
        {
            sprite_tips_background_left.spriteName = isClassic ? CLASSIC_TIPS_BACKGROUND : DARE_TIPS_BACKGROUND;
            sprite_tips_background_right.spriteName = isClassic ? CLASSIC_TIPS_BACKGROUND : DARE_TIPS_BACKGROUND;
        }
        /// <summary>
        /// Builds the static look from the selected level type: titles, backgrounds, arrow sprites,
        /// mc or level mode, visibility that depends on the level scene, and the formula transcribe
        /// counters.
        /// </summary>
        protected override void DrawFixedView()
        {
            widget_matching.gameObject.SetActive(false);
            string mcAssestName = string.Empty;
            // The level type is read from McSceneClickManager, not from mcLevelDataInfo, so the
            // styling follows the last scene click.
            PassLevelType levelType = RyAbsFrame.GetRyManager<McSceneClickManager>().SelectLevelType;
            string CHN_Name = RyAbsFrame.GetRyData<McDetailData>().GetTypeCHN(levelType);

            // An empty type name is only logged, and drawing continues with that empty text.
            if (RyCommonExtend.IsNullOrEmpty(CHN_Name))
            {
                RyDebuger.LogError("游戏类型为空！");
            }

            label_level_type.text = CHN_Name.GetIl8N();
            label_mc_type_detail.text = CHN_Name.GetIl8N();

            rylabel_mc_type = SetRyLabelForIl8n("label_mc_type", CHN_Name);
            // mcAssestName is still empty here, so the mc name label starts blank and hidden until
            // ShowTheLevelIndex fills it.
            label_mc_name = SetRyLabelForIl8n("label_mc_name", mcAssestName);
            label_mc_name.SetActive(false);
            label_level_index = SetRyLabelForIl8n("label_level_index", 1.ToString());
            label_level_index.SetActive(false);

            // Any type other than Classisc gets the dare tip background, even though only Dare is
            // handled in the branch below.
            SetTipsBackgound(levelType == PassLevelType.Classisc);

            // For a level type that is neither Classisc nor Dare, the title backgrounds and arrows
            // keep whatever sprites they already had.
            if (levelType == PassLevelType.Classisc)
            {
                // 经典页面
                this.sprite_system_level_background.spriteName = CLASSIC_MATCH_BACKGROUND;
                this.sprite_mc_select_label_background.spriteName = CLASSIC_MATCH_BACKGROUND;
                SetRyLabelForIl8n("label_system_level_title", "教学关卡");
                this.button_go_left.GetUiButton().normalSprite = CLASSIC_MC_ARROW;
                this.sprite_go_left_frontground.spriteName = CLASSIC_MC_ARROW;
                this.button_go_right.GetUiButton().normalSprite = CLASSIC_MC_ARROW;
                this.sprite_go_right_frontground.spriteName = CLASSIC_MC_ARROW;
            }
            else if (levelType == PassLevelType.Dare)
            {
                //挑战页面
                this.sprite_system_level_background.spriteName = DARE_MATCH_BACKGROUND;
                this.sprite_mc_select_label_background.spriteName = DARE_MATCH_BACKGROUND;
                SetRyLabelForIl8n("label_system_level_title", "系统关卡");
                this.button_go_left.GetUiButton().normalSprite = DARE_MC_ARROW;
                this.sprite_go_left_frontground.spriteName = DARE_MC_ARROW;
                this.button_go_right.GetUiButton().normalSprite = DARE_MC_ARROW;
                this.sprite_go_right_frontground.spriteName = DARE_MC_ARROW;
            }

            // 魔方页面&关卡页面的抉择页面
            InMcOrLevel(mcLevelDataInfo == null);

            // With level data present, the view goes straight to level detail. ShowTheLevelIndex
            // calls InMcOrLevel(false) itself, reversing the mode set just above.
            if (mcLevelDataInfo != null)
            {
                // 关卡页面
                ShowTheLevelIndex();
            }
            // Whether the select-level scene root is active decides the visibility of the mc name
            // and level index, which overrides what InMcOrLevel just set.
            GameObject selectLevelRoot = SceneSelectLevel.Instance.Root;
            bool isSelectLevelOn = selectLevelRoot != null && selectLevelRoot.activeInHierarchy;
            label_mc_name.SetActive(isSelectLevelOn);
            label_level_index.SetActive(isSelectLevelOn);
            // The series label always shows the manager's current series, even in level mode,
            // where ShowTheLevelIndex hides it.
            label_series_name.text = mcSelectMcManager.RequestSeriesName().GetIl8N();

            // 不常用的UI
            SetRyLabelForIl8n("label_max_level", "自由破解");
            // Starts hidden; ShowTheLevelIndex shows it for a classic mc whose unlocked max level
            // is 0.
            label_not_able.text = "经典关卡尚未启用，请先使用下方\"自由破解\"！".GetIl8N();
            label_not_able.gameObject.SetActive(false);
            // The formula transcribe widget appears only when the level scene is active and the
            // type is Classisc.
            widget_formula_transcribe.gameObject.SetActive(isSelectLevelOn && levelType == PassLevelType.Classisc);
            SetRyLabelForIl8n("label_load_slot", "读取存档");
            SetRyLabelForIl8n("label_matching_title", "玩家匹配");
            SetRyLabelForIl8n("label_formula_transcribe", "录制公式");
            // The {0} placeholder takes the remaining free count; for example, a FreeCountRest of
            // 2 fills the template with "2".
            label_free_times.text = "今日免费：{0}".GetIl8N(RyAbsFrame.GetRyData<McCustomFormulaData>().CustomFormulaFreeContent.FreeCountRest.ToString());
            int chargeCount = RyAbsFrame.GetRyData<McCustomFormulaData>().FormulaTranscribeChargeCount;
            // A paid count of 0 hides the paid label completely instead of showing zero.
            if (chargeCount == 0)
            {
                label_charge_times.gameObject.SetActive(false);
            }
            else
            {
                label_charge_times.gameObject.SetActive(true);
                label_charge_times.text = "剩余次数：{0}".GetIl8N(chargeCount.ToString());
            }
        }

        protected override void DrawDynamicView()
        {
        }

        /// <summary>
        /// Same test as the local variable in DrawFixedView, re-evaluated on each read;
        /// OnClickButtonReturn uses it to tell level mode from mc mode.
        /// </summary>
        bool isSelectLevelOn
        {
            get
            {
                return SceneSelectLevel.Instance.Root != null && SceneSelectLevel.Instance.Root.activeInHierarchy;
            }
        }

        /// <summary>
        /// Asks the server for saves of McLevelManager's current mc. On success a null list shows a
        /// "no save" tip and anything else opens the load slot view; other error codes do nothing.
        /// </summary>
        private void OnClickButtonLoadSlot()
        {
            string mcName = RyAbsFrame.GetRyManager<McLevelManager>().currentMcName;
            RyAbsProtocol.Init(McLogicCode.Pass_ArchiveQuery).AppendData("mcname", mcName).SendProtocol((RyAbsProtocol protocol) =>
            {
                if (protocol.ErrorCode == RyErrorCode.Common_Success.Value)
                {
                    List<DtoBoth_McArchive> data = protocol.GetMessage<List<DtoBoth_McArchive>>();
                    if (data == null)
                    {
                        this.CreateFloatTipView("没有存档");
                        return;
                    }
                    // A non-null but empty list still reaches this event.
                    this.ExIssueEvent(EventCode.View_OpenLoadSlot, data);
                }
            });
        }

        /// <summary>
        /// Opens the introduction only when StaticClassicLevelData has one for McAssestName;
        /// otherwise it shows a float tip.
        /// </summary>
        private void OnClickIntroduce()
        {
            StaticClassicLevelData staticClassicData = RyAbsFrame.GetRyData<StaticClassicLevelData>();
            if (staticClassicData.HasIntroduce(McAssestName))
            {
                this.ExIssueEvent(EventCode.View_OpenClassicMcIntroduce, McAssestName);
            }
            else
            {
                this.CreateFloatTipView("没有魔方结构介绍");
            }
        }

        /// <summary>
        /// Opens the classic level detail for McAssestName without first checking that an entry
        /// exists.
        /// </summary>
        private void OnClickSolveIdea()
        {
            this.ExIssueEvent(EventCode.View_OpenClassicLevelDetail, McAssestName);
        }

        /// <summary>
        /// Return has two kinds of paths. When ExtraData holds a ComeFrom value, it goes back to
        /// the main scene and reopens the activity, bag or task view it names. Otherwise it steps
        /// back from level detail to the mc list, or from the mc list to the main scene. Any
        /// rotation in progress blocks both of those steps, and a ComeFrom that matches none of the
        /// three views does nothing.
        /// </summary>
        private void OnClickButtonReturn()
        {
            string comeFrom = RyAbsFrame.GetRyData<ExtraData>().GetData<string>("ComeFrom");
            if (!comeFrom.IsNullOrEmpty())
            {
                if (comeFrom.Equals(ImplViewId.ViewActivity.Literals))
                {
                    RyAbsFrame.StaticIssueEvent(EventCode.Scene_EnterMain);
                    CloseAndReturn();
                    // The activity data is still read from ExtraData after CloseAndReturn, so
                    // closing this view does not need to keep it.
                    DtoActivityQuestInfo activityInfo = RyAbsFrame.GetRyData<ExtraData>().GetData<DtoActivityQuestInfo>("ComeFromData");

                    this.ExIssueEvent(EventCode.View_OpenActivity, activityInfo);
                }
                else if (comeFrom.Equals(ImplViewId.ViewBag.Literals))
                {
                    RyAbsFrame.StaticIssueEvent(EventCode.Scene_EnterMain);
                    CloseAndReturn();
                    // The bag is reopened only after a fresh item list arrives from the server;
                    // the tab saved under OriBagTab is then restored.
                    RyAbsProtocol.Init(McLogicCode.Item_GetAllItem).SendProtocol((RyAbsProtocol p) =>
                    {
                        DtoItemListAndPriceList message = p.GetMessage<DtoItemListAndPriceList>();
                        this.ExIssueEvent(EventCode.Data_GetUserAllItem, message);
                        this.ExIssueEvent(EventCode.View_OpenBag, message);
                        BagTabType type = RyAbsFrame.GetRyData<ExtraData>().GetData<BagTabType>("OriBagTab");
                        this.ExIssueEvent(EventCode.View_BagChangeTab, type);
                    });
                }
                else if (comeFrom.Equals(ImplViewId.ViewTask.Literals))
                {

                    RyAbsFrame.StaticIssueEvent(EventCode.Scene_EnterMain);
                    CloseAndReturn();
                    this.ExIssueEvent(EventCode.View_OpenTask);
                }
            }
            else if (isSelectLevelOn && !SceneSelectLevel.Instance.isRotating)
            {
                rylabel_mc_type.SetActive(true);
                rygrid_matching.gameObject.SetActive(false);
                RyAbsFrame.StaticIssueEvent(EventCode.Scene_Enter_Mc_Select);
                InMcOrLevel(true);
                button_max_level.gameObject.SetActive(false);
                button_load_slot.gameObject.SetActive(false);
                label_not_able.gameObject.SetActive(false);
                widget_matching.gameObject.SetActive(false);
                widget_formula_transcribe.gameObject.SetActive(false);
                button_go_right.gameObject.SetActive(true);
                button_go_left.gameObject.SetActive(true);
                label_series_name.gameObject.SetActive(true);
                label_series_name.text = mcSelectMcManager.RequestSeriesName().GetIl8N();
            }
            else if (!isSelectLevelOn && !mcSelectMcManager.isRotating)
            {
                button_max_level.gameObject.SetActive(false);
                button_load_slot.gameObject.SetActive(false);
                label_not_able.gameObject.SetActive(false);

                RyAbsFrame.StaticIssueEvent(RyEventCode.View_Close);
                RyAbsFrame.StaticIssueEvent(EventCode.Scene_EnterMain);

            }
        }
        /// <summary>
        /// Stores the mc name and origin in ExtraData before the request, so the transcribe flow
        /// can read where it was started from.
        /// </summary>
        private void OnClickFormulaTranscribe()
        {
            string mcName = RyAbsFrame.GetRyManager<McLevelManager>().currentMcName;
            RyAbsFrame.GetRyData<ExtraData>().SaveData("FormulaTranscribeMcName", mcName);
            RyAbsFrame.GetRyData<ExtraData>().SaveData("FormulaTranscribeComeFrom", McFormulaTranscribeManager.ComeFrom.SceneMcSelect);
            McCustomFormulaManager.Instance.DepotComeFrom = ViewCustomFormulaDepot.ComeFrom.SceneSelecetMc;
            RyAbsFrame.GetRyManager<McFormulaTranscribeManager>().RequestEnterFormulaTranscribe();
        }
        /// <summary>
        /// Opens the price list view and passes BuyItemCallBack as the action to run with the
        /// chosen price row.
        /// </summary>
        private void OnNeedToBuyTranscribeCount()
        {
            this.ExIssueEvent(EventCode.View_OpenCustomFormulaTrianscribePriceList, new Action<LD_CustomFormulaTranscribeCountPriceTable>(BuyItemCallBack));
        }

        /// <summary>
        /// Checks gold first, then intellect, against the user's balance and stops with a float tip
        /// at the first shortfall. Only then does it ask for confirmation.
        /// </summary>
        void BuyItemCallBack(LD_CustomFormulaTranscribeCountPriceTable priceTable)
        {
            var mainClientUserExtend = RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend;
            if (priceTable.Gold > mainClientUserExtend.GoldCount)
            {
                this.ExIssueEvent(RyEventCode.View_CreateFloatTip, "没有足够金币");
                return;
            }
            if (priceTable.Intellect > mainClientUserExtend.IntellectCount)
            {
                this.ExIssueEvent(RyEventCode.View_CreateFloatTip, "没有足够智力");
                return;
            }

            // Single-currency wording is used when exactly one price is non-zero. For example,
            // Gold 0, Intellect 50 and Count 3 give the arguments "50", "智力", "3". When both are
            // non-zero, or both are zero, the two-currency template is used, with intellect first.
            Il8nString buyTip = (priceTable.Gold == 0 && priceTable.Intellect != 0) || (priceTable.Intellect == 0 && priceTable.Gold != 0) ?
        //单种货币
        new Il8nString("是否花费{0}{1}购买{2}次", new string[] { priceTable.Gold == 0 ? priceTable.Intellect.ToString() : priceTable.Gold.ToString(), priceTable.Gold == 0 ? "智力" : "金币", priceTable.Count.ToString() }) :
        //双种货币
        new Il8nString("是否花费{0}{1}以及{2}{3}购买{4}次", new string[] { priceTable.Intellect.ToString(), "智力", priceTable.Gold.ToString(), "金币", priceTable.Count.ToString() });

            Il8nString title = new Il8nString("购买公式录制次数");
            //确认购买
            RyViewDialogInfo viewInfo = new RyViewDialogInfo(buyTip, title, null, () =>
            {
                RequestBuyTranscribeCount(priceTable);
            }, true, false);
            this.ExIssueEvent(RyEventCode.View_CreateDialog, viewInfo);
        }

        /// <summary>
        /// Sends the price row id. On success it adds table.Count to the local paid count,
        /// force-closes the HTTP module, cleans up the view and enters transcription. Every other
        /// error code falls to Default(null) and does nothing.
        /// </summary>
        void RequestBuyTranscribeCount(LD_CustomFormulaTranscribeCountPriceTable table)
        {
            RyAbsProtocol.Init(McLogicCode.CustomFormula_RequestBuyTranscribeCount).AppendData("id", table.id).SetIsCloseOpsat(false).SendProtocol(
            (RyAbsProtocol protocol) =>
            {
                protocol.ErrorCode.Swith(protocol)
                .Case(RyErrorCode.Common_Success.Value, (RyAbsProtocol s) =>
                {
                    RyAbsFrame.GetRyData<McCustomFormulaData>().OnBuyTranscribeCountSuccess(table.Count);
                    RyAbsFrame.GetRyModule<RyAbsHttpModule>().ForceClose();
                    CloseClean();
                    CloseClean();
                    OnAllowEnter();
                }).Default(null);
            }
            ); ;
        }
        /// <summary>
        /// Enters the formula transcribe scene for the current mc. It first saves a McLevelDataInfo
        /// rebuilt from SceneSelectLevel under the SceneMcSelect key, so the level can be rebuilt
        /// from it later.
        /// </summary>
        void OnAllowEnter()
        {
            CloseClean();
            this.ExIssueEvent(RyEventCode.View_CreateLoading);
            string mcName = RyAbsFrame.GetRyManager<McLevelManager>().currentMcName;
            RyAbsFrame.GetRyManager<McFormulaTranscribeManager>().SetComeFrom(McFormulaTranscribeManager.ComeFrom.SceneMcSelect);
            McCustomFormulaManager.Instance.DepotComeFrom = ViewCustomFormulaDepot.ComeFrom.SceneSelecetMc;
            // The level data comes from SceneSelectLevel, not from this view's mcLevelDataInfo, so
            // it reflects the level currently open in that scene.
            McLevelDataInfo m = new McLevelDataInfo(SceneSelectLevel.Instance.mcLevelDataInfo.McAssetName, SceneSelectLevel.Instance.mcLevelDataInfo.LevelType, SceneSelectLevel.Instance.LevelIndex, McLoadType.Normal);
            RyAbsFrame.GetRyData<ExtraData>().SaveData(McFormulaTranscribeManager.ComeFrom.SceneMcSelect.ToString(), m);
            this.ExIssueEvent(EventCode.Scene_EnterSceneFormulaTranscribe, mcName);
        }
        /// <summary>
        /// An empty name is logged but still stored. The matching records for the name are then
        /// fetched, so the grid follows the latest mc.
        /// </summary>
        public void saveMcAssestName(string mcName)
        {
            if (mcName.Equals(string.Empty))
            {
                RyDebuger.LogError("魔方名为空");
            }
            McAssestName = mcName;
            MatchingList = RyAbsFrame.GetRyData<McMatchingData>().GetDataByMcName(McAssestName);
        }

        /// <summary>
        /// Extends the base cleanup by marking the view off and emptying the matching list, so a
        /// reopen does not show stale records.
        /// </summary>
        protected override void CloseClean()
        {
            base.CloseClean();
            IsViewMcSelectOn = false;
            if (MatchingList != null)
                MatchingList.Clear();
        }

        /// <summary>
        /// Switches to level detail for McAssestName and SceneSelectLevel's current index. It hides
        /// the series arrows and name, then fills the level label by type: Classisc shows the
        /// number with free-play and load buttons, and Dare shows a difficulty name.
        /// </summary>
        public void ShowTheLevelIndex()
        {
            rylabel_mc_type.SetActive(false);
            int Level = SceneSelectLevel.Instance.LevelIndex;

            PassLevelType levelType = RyAbsFrame.GetRyManager<McSceneClickManager>().SelectLevelType;
            string mcName_simplyChn = RyAbsFrame.GetRyData<McDetailData>().GetCHNByAssest(McAssestName);
            label_mc_name.Text = mcName_simplyChn.GetIl8N();
            if (!label_mc_name.ActiveSelf)
                label_mc_name.SetActive(true);
            button_go_left.gameObject.SetActive(false);
            button_go_right.gameObject.SetActive(false);
            label_series_name.gameObject.SetActive(false);
            widget_level_detail.gameObject.SetActive(true);

            if (levelType == PassLevelType.Classisc)
            {
                widget_classic_detail.gameObject.SetActive(true);
                label_level_index.Text = Level.ToString();
                if (!label_level_index.ActiveSelf)
                    label_level_index.SetActive(true);
                button_max_level.gameObject.SetActive(true);
                button_load_slot.gameObject.SetActive(true);
                int unlockedMaxLevel = RyAbsFrame.GetRyData<StaticClassicLevelData>().GetMaxLevelIndex(McAssestName);
                // An unlocked max level of 0 shows the notice that classic levels are not yet
                // available.
                if (unlockedMaxLevel == 0)
                    label_not_able.gameObject.SetActive(true);

                widget_formula_transcribe.gameObject.SetActive(true);
            }
            else if (levelType == PassLevelType.Dare)
            {
                widget_classic_detail.gameObject.SetActive(false);
                // For Dare, the level index is turned into a difficulty name; an empty result is
                // only logged and then shown as empty text.
                string difficulty_chn = RyAbsFrame.GetRyData<McDetailData>().GetDiffcultyCHN(Level);
                if (RyCommonExtend.IsNullOrEmpty(difficulty_chn))
                {
                    RyDebuger.LogError("返回空值，检查传入的level是否正确");
                }

                button_max_level.gameObject.SetActive(false);
                button_load_slot.gameObject.SetActive(false);

                label_level_index.Text = difficulty_chn.GetIl8N();
                if (!label_level_index.ActiveSelf)
                    label_level_index.SetActive(true);
            }

            InMcOrLevel(false);
        }
        /// <summary>
        /// Marks the classic session as free play in ExtraData after McLevelManager has selected
        /// the max level.
        /// </summary>
        private void OnClickMaxLevel()
        {
            RyAbsFrame.GetRyManager<McLevelManager>().SelectMaxLevel(McAssestName);
            RyAbsFrame.GetRyData<ExtraData>().SaveData("IsCurrentClassicFreePlay", true);
        }
        /// <summary>
        /// 显示grid
        /// </summary>
        public void ShowMateData()
        {
            // Only Chinese shows the Chinese matching title; every other language shows the
            // English one. After filling the grid, head data is requested only when there are
            // records.
            RyIl8nVersion CurrentLanguage = RyAbsFrame.GetRyModule<RyAbsIl8NModule>().CurrentVersion;
            if (CurrentLanguage == RyIl8nVersion.Chinese)
            {
                label_matching_title_chn.gameObject.SetActive(true);
                label_matching_title_eng.gameObject.SetActive(false);
            }
            else
            {
                label_matching_title_chn.gameObject.SetActive(false);
                label_matching_title_eng.gameObject.SetActive(true);
            }

            SetMateGrid();
            if (MatchingList == null || MatchingList.Count == 0)
                return;
            RyAbsFrame.GetRyData<McMatchingData>().GetHead(MatchingList);
        }

        // 切换关卡页面还是魔方选择页面
        private void InMcOrLevel(bool isinMc)
        {
            // isinMc true hides the level labels and detail widget and moves the loop tips to y
            // -410; false shows them and moves the tips to y 455. The width is 492 in both modes.
            label_level_index.SetActive(!isinMc);
            label_mc_name.SetActive(!isinMc);
            widget_level_detail.gameObject.SetActive(!isinMc);
            if (isinMc)
            {
                label_loop_tips.transform.localPosition = new Vector3(0,-410);
                label_loop_tips.width = 492;
            }
            else
            {
                label_loop_tips.transform.localPosition = new Vector3(0, 455);
                label_loop_tips.width = 492;
            }
            // The loop tips helper is null until InitCompleted creates it, so a call before that
            // moves the label without restarting it.
            if (mono_loop_tips_label != null)
            {
                mono_loop_tips_label.ReStart();
            }
        }

        /// <summary>
        /// Hides the level-only buttons, builds the matching tweens, tries to start the guide for
        /// this view, and creates the loop tips helper that is destroyed along with the view.
        /// </summary>
        protected override void InitCompleted()
        {
            base.InitCompleted();
            button_load_slot.gameObject.SetActive(false);
            button_max_level.gameObject.SetActive(false);
            InitAnimData();
            RyAbsFrame.GetRyManager<McGuideManager>().TryStartGuide(RyViewId.Literals);
            this.mono_loop_tips_label = McUsing.CreatMonoLoopTipsLabel(label_loop_tips, ImplViewId.ViewMcSelect.Literals);
            AddAutoDestroyObject(this.mono_loop_tips_label);

        }

        /// <summary>
        /// 赋值给grid数据
        /// </summary>
        private void SetMateGrid()
        {
            // No records means the whole matching panel is hidden and the grid is left untouched.
            if (MatchingList == null || MatchingList.Count == 0)
            {
                widget_matching.gameObject.SetActive(false);
                return;
            }
            else
            {
                widget_matching.gameObject.SetActive(true);
            }

            string template = "button_matching_cell";
            rygrid_matching.gameObject.SetActive(true);
            // The same template name is passed for both template arguments.
            rygrid_matching.SetTemplate<DtoResp_Mate>(MatchingList, template, template);
            rygrid_matching.OnItemClick = OnMatchingItemClick;
            // Gives each grid cell a MatchingCell. Init runs only on cells that did not have one
            // yet, so reused cells are not initialized twice.
            int count = rygrid_matching.transform.childCount;
            for (int i = 0; i < count; i++)
            {
                Transform child = rygrid_matching.GetChild(i);
                MatchingCell script = child.GetComponent<MatchingCell>();
                if (script == null)
                {
                    script = child.gameObject.AddComponent<MatchingCell>();
                    script.Init(ViewRoot.name);
                }
            }
        }

        /// <summary>
        /// Starts a Dare PvP run on level index 2 at "Middle" difficulty, using the clicked
        /// record's time and steps as the target. Rewards and remaining counts from the reply are
        /// stored on McLevelManager; a stamina error shows a dialog instead, and other codes do
        /// nothing.
        /// </summary>
        private void OnMatchingItemClick(GridItemBase itemBase)
        {
            McRotateManager mcrotm = RyAbsFrame.GetRyManager<McRotateManager>();
            DtoResp_Mate  respMate = itemBase.data as DtoResp_Mate;
            RyDebuger.Log(string.Format("点击了名为 {0} ，用时 {1} 的匹配记录",respMate.UserName, respMate.SpendTime.ChangeToStringTime()));

            // The current level scene's info replaces the view's own, and the McAssetName used
            // below comes from it.
            mcLevelDataInfo = SceneSelectLevel.Instance.mcLevelDataInfo;

            DtoPass dtoPass = new DtoPass();
            dtoPass.PassLevelType = PassLevelType.Dare;
            dtoPass.McName = mcrotm.GetStandardMcName(mcLevelDataInfo.McAssetName);
            dtoPass.Nationality = RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend.Nationality;
            dtoPass.LevelIndex = 2;
            RyAbsProtocol.Init(McLogicCode.Pass_EnterLevel, dtoPass).AppendData("difficulty", "Middle").AppendData("playerMode", true).SendProtocol((RyAbsProtocol p) =>
            {
                p.ErrorCode.Swith(p).Case(((RyUshortEnum)RyErrorCode.Common_Success).Value, (RyAbsProtocol s) =>
                {
                    var intellectAward = s.GetInt("intellectAward");
                    var goldAward = s.GetInt("leftAward");
                    var expAward = s.GetInt("expAward");
                    var levelAward = s.GetInt("levelAward");
                    //全种剩余次数
                    var goldCount = s.GetInt("residueleftCount");
                    var intellectcount = s.GetInt("residueIntellectCount");
                    var expcount = s.GetInt("residueExpCount");

                    // Each reward or count missing from the reply is stored as 0.
                    mcLevelManager.CurrentIntellectAward = (intellectAward == null ? 0 : intellectAward.Value);
                    mcLevelManager.CurrentExpAward = (expAward == null ? 0 : expAward.Value);
                    mcLevelManager.CurrentGoldAward = (goldAward == null ? 0 : goldAward.Value);
                    mcLevelManager.CurrentRankSAward = (levelAward == null ? 0 : levelAward.Value);
                    mcLevelManager.residueExpCount = (expcount == null ? 0 : expcount.Value);
                    mcLevelManager.residueGoldCount = (goldCount == null ? 0 : goldCount.Value);
                    mcLevelManager.residueIntellectCount = (intellectcount == null ? 0 : intellectcount.Value);

                    DtoEnterDare message = s.GetMessage<DtoEnterDare>();
                    // The user's extended data is replaced with the copy returned by the server.
                    RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend = message.UserExtend;
                    //场景
                    RyAbsFrame.GetRyManager<McCountDownManager>().SetDareRoof_TimeNotHundred(respMate.SpendTime,respMate.SpendStep);
                    string standardMcName = mcrotm.GetStandardMcName(mcLevelDataInfo.McAssetName);
                    McLevelDataInfo newInfo = new McLevelDataInfo(standardMcName, PassLevelType.Dare, 2, McLoadType.Normal);
                    //把关卡信息传进去
                    RyAbsFrame.GetRyManager<McLevelManager>().isDarePvP = true;
                    SceneSelectLevel.Instance.OnPvPEnter();
                    RyAbsFrame.StaticIssueEvent(RyEventCode.View_CreateLoading);
                    RyAbsFrame.StaticIssueEvent(EventCode.Scene_EnterPlay, newInfo);
                }).Case(((RyUshortEnum)McErrorCode.Pass_StaminaNotEnough).Value, (RyAbsProtocol n) =>
                {
                    this.CreateDialogView("没有足够体力");
                }).Default(null);
            });
        }

        /// <summary>
        /// Places the matching panel at x = -Screen.width/2 and builds two paused tweens with
        /// auto-kill off, so each can be restarted any number of times. For example, a 1920-pixel
        /// screen starts the panel at -960, and an 800-wide background makes it slide in to 400.
        /// </summary>
        private void InitAnimData()
        {
            isMatchingWidgetIn = false;
            isAnimPlaying = false;
            int halfWidth = Screen.width / 2;
            widget_matching.transform.localPosition = new Vector3(-halfWidth, 0, 0);
            Vector3 SlideInPos = new Vector3(sprite_matching_background.width / 2f, 0, 0);
            Vector3 SlideOutPos = new Vector3(-halfWidth, 0, 0);

            Anim = new AnimAndPos(SlideOutPos, DOTween.To(() => widget_matching.transform.localPosition, (Vector3 r) => widget_matching.transform.localPosition = r, SlideInPos, AnimInTime)
                .SetAutoKill(false)
                .OnComplete(() =>
                {
                    isAnimPlaying = false;
                    isMatchingWidgetIn = true;
                })
                .OnPlay(() =>
                {
                    isAnimPlaying = true;
                })
                .SetEase(Ease.InOutQuint)
                .Pause(), DOTween.To(() => widget_matching.transform.localPosition, (Vector3 r) => widget_matching.transform.localPosition = r, SlideOutPos, AnimInTime)
                .SetAutoKill(false)
                .OnComplete(() =>
                {
                    isAnimPlaying = false;
                    isMatchingWidgetIn = false;
                })
                .OnPlay(() =>
                {
                    isAnimPlaying = true;
                })
                .SetEase(Ease.InOutQuint)
                .Pause());
        }

        /// <summary>
        /// Ignores clicks during an animation; otherwise it restarts the slide-out when the panel
        /// is in and the slide-in when it is out.
        /// </summary>
        private void OnClickMatchingInOut()
        {
            if (isAnimPlaying)
            {
                return;
            }
            if (isMatchingWidgetIn)
            {
                Anim.SlideOutAnim.Restart();
            }
            else
            {
                Anim.SlideInAnim.Restart();
            }
        }
    }
}
