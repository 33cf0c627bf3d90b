/*
 * Shows the short target panel over a level, adapting its pass-condition section to how the level
 * is passed. InitData reads a PassLevelType from the event data the view was opened with.
 * DrawFixedView sets the goal texture and the captions, then draws the section for that type: step
 * and time limits for Dare, a no-limit note for Classic, and for Fight the selected record's
 * accept time when the player is not the sponsor. Award rows follow the residue rules, with an
 * extra gate on the rank award for the mc_double_triangle asset. Closing asks ViewPlayClassic to
 * recheck free viewing.
 */
using System;
using static Com.Dorvilio.Model.McProtobufMessage;
using Implement.Manager;
using Implement.Mc.AbsBaseClass;
using Implement.View;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.View;
using Velmelor.View.Ngui;
using Rycommon.Event;

namespace Implement
{
    public sealed class ViewPlayTargetShort : RyViewBase
    {
        /// <summary>
        /// The base call registers this as a Top view named view_play_target_short under
        /// ImplViewId.ViewPlayTargetShort. Being private, the constructor leaves Instance as the
        /// only way in.
        /// </summary>
        private ViewPlayTargetShort() : base("view_play_target_short", false,
            RyViewType.Top, ImplViewId.ViewPlayTargetShort,ViewHasFixedType.NotHave,false,
            true, false)
        {
        }

        /// <summary>
        /// Per-thread singleton storage. A first Instance read on a new thread constructs a fresh
        /// view, and its field initializers fetch the managers at that time.
        /// </summary>
        [ThreadStatic] private static ViewPlayTargetShort m_Instance;

        public static ViewPlayTargetShort Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new ViewPlayTargetShort();
                }
                return m_Instance;
            }
        }

        /// <summary>
        /// Resolved when the instance is constructed and reused across opens. levelManager drives
        /// both the description text and the award rows.
        /// </summary>
        private McRotateManager mcRotateManager = RyAbsFrame.GetRyManager<McRotateManager>();
        private McLevelManager levelManager = RyAbsFrame.GetRyManager<McLevelManager>();

        private UILabel label_step_target, label_time_target;

        private RyLabel label_step_target_title, label_time_target_title, label_desc;

        private RyUEButton button_return;

        private UITexture texture_target;

        /// <summary>
        /// Set from the open event's data in InitData, then read once in DrawFixedView to choose
        /// which condition section to draw.
        /// </summary>
        private PassLevelType LevelType;
        
        /// <summary>
        /// InitFixdeElement does not fetch this field; SetAllIl8n assigns it from the return value
        /// of SetRyLabelForIl8n. The Draw methods that toggle it must therefore run after
        /// SetAllIl8n, which DrawFixedView ensures.
        /// </summary>
        private RyLabel label_no_pass_condition;
        private UISprite sprite_gold_award, sprite_exp_award, sprite_intellect_award,
            sprite_rank_award;
        private UILabel label_rank_award, label_gold_award, label_exp_award, label_intellect_award;

        private void SetAllIl8n()
        {
            SetRyLabelForIl8n("label_fighter_name_title",
                "对手:", new string[] { });

            SetRyLabelForIl8n("label_target_title",
                "目标", new string[] { });
            SetRyLabelForIl8n("label_pass_award_title",
                "过关奖励", new string[] { });

            SetRyLabelForIl8n("label_pass_condition",
                "过关条件", new string[]{});
            SetRyLabelForIl8n("label_return",
                "朕知道了", new string[] { });

            // The description switches on levelManager.isDarePvP, independently of LevelType.
            if (!levelManager.isDarePvP)
            {
                SetRyLabelForIl8n("label_desc",
                    "完成魔方", new string[] { });
            }
            else
            {
                SetRyLabelForIl8n("label_desc",
                    "挑战玩家", new string[] { });
            }

            label_no_pass_condition = SetRyLabelForIl8n("label_no_pass_condition",
                "无限制，自由破解。", new string[] { });
        }

        /// <summary>
        /// Dare levels show both limits from McCountDownManager: the step roof as a plain number,
        /// and the time roof formatted by McUsing.ChangeToStringTime.
        /// </summary>
        private void DrawDare()
        {
            McCountDownManager countDownManager=RyAbsFrame.GetRyManager<McCountDownManager>();

            SetRyLabelForIl8n("label_step_target"
                , "步数: {0}", new string[] { countDownManager.StepRoof.ToString() });
            SetRyLabelForIl8n("label_time_target"
                , "时间: {0}", new string[] { McUsing.ChangeToStringTime(countDownManager.TimeRoof) });

            label_no_pass_condition.SetActive(false);
        }

        /// <summary>
        /// Classic levels get no step or time line, so both limit labels are hidden and the
        /// no-limit note is shown instead.
        /// </summary>
        private void DrawClassic()
        {
            label_step_target.gameObject.SetActive(false);
            label_time_target.gameObject.SetActive(false);

            label_no_pass_condition.SetActive(true);
        }

        private void DrawFight()
        {
            label_no_pass_condition.SetActive(false);

            FightManager fightManager = RyAbsFrame.GetRyManager<FightManager>();
            // The step label is hidden in every fight. Only the time label depends on whether the
            // player is the sponsor.
            bool isSponsor=fightManager.IsSponsor;
            DtoFightRecord so = fightManager.SelectedRecord;
            label_step_target.gameObject.SetActive(false);
            // SelectedRecord is dereferenced only in this branch, so a sponsor can open the panel
            // without a selected record.
            if (!isSponsor)
            {
                SetRyLabelForIl8n("label_time_target",
                    "时间: {0}", new string[] {McUsing.ChangeToStringTime(so.AcceptSpendTime)});
            }
            else
            {
                label_time_target.gameObject.SetActive(false);
            }
        }

        protected override void InitData()
        {
            // The view must be opened with a RyEventData whose Data boxes a PassLevelType. Any
            // other payload makes the dereference or the unboxing cast throw.
            RyEventData ryData = Data as RyEventData;
            LevelType = (PassLevelType) ryData.Data;
        }

        protected override void InitExternalUiElement()
        {
        }

        protected override void InitFixdeElement()
        {
            label_step_target = GetElement<UILabel>("label_step_target");
            label_time_target = GetElement<UILabel>("label_time_target");
            texture_target = GetElement<UITexture>("texture_target");

            button_return = GetElement<RyUEButton>("button_return");

            label_gold_award = GetElement<UILabel>("label_gold_award");
            label_exp_award = GetElement<UILabel>("label_exp_award");
            label_intellect_award = GetElement<UILabel>("label_intellect_award");
            label_rank_award = GetElement<UILabel>("label_rank_award");

            sprite_gold_award = GetElement<UISprite>("sprite_gold_award");
            sprite_exp_award = GetElement<UISprite>("sprite_exp_award");
            sprite_intellect_award = GetElement<UISprite>("sprite_intellect_award");
            sprite_rank_award = GetElement<UISprite>("sprite_rank_award");
        }

        protected override void InitDynamicElement()
        {
        }

        protected override void RegisterFixedEvent()
        {
            button_return.OnClicked = OnClickWidgetRoot;
        }

        protected override void RegisterDynamicEvent()
        {
        }

        protected override void RegisterExternalEvent()
        {
        }

        protected override void DrawFixedView()
        {
            UnityEngine.Texture texture =
                ViewPlayClassic.Instance.GetTextureName();
            texture_target.mainTexture = texture;
            SetAllIl8n();

            // A value outside these three cases draws no condition section, leaving those labels
            // as the view defined them or as a previous open left them.
            switch (LevelType)
            {
                case PassLevelType.Classisc:
                    DrawClassic();
                    break;
                case PassLevelType.Dare:
                    DrawDare();
                    break;
                case PassLevelType.Fight:
                    DrawFight();
                    break;
            }

            // Compares the current level's asset name to a fixed literal. The result is used only
            // by the rank gate below.
            bool isDoubleTriangle =
                ViewPlayClassic.Instance.mcLevelDataInfo.McAssetName.Equals("mc_double_triangle");


            // As in the other award rows, a residue of zero or less hides the row. Otherwise the
            // label reads x plus the current award, for example x3 for an award of 3.
            if (levelManager.residueExpCount <= 0)
            {
                sprite_exp_award.gameObject.SetActive(false);
            }
            else
            {
                sprite_exp_award.gameObject.SetActive(true);
                label_exp_award.text = "x" + levelManager.CurrentExpAward;
            }

            if (levelManager.residueGoldCount <= 0)
            {
                sprite_gold_award.gameObject.SetActive(false);
            }
            else
            {
                sprite_gold_award.gameObject.SetActive(true);
                label_gold_award.text = "x" + levelManager.CurrentGoldAward;
            }

            if (levelManager.residueIntellectCount <= 0)
            {
                sprite_intellect_award.gameObject.SetActive(false);
            }
            else
            {
                label_intellect_award.text = "x" + levelManager.CurrentIntellectAward;
                sprite_intellect_award.gameObject.SetActive(true);
            }

            // && binds tighter than ||. The row hides when the rank award is not positive, or when
            // this is the mc_double_triangle asset and McLevelManager.Instance has zero residue
            // for its score. For example, an award of 5 with that residue at 0 hides the row on
            // this asset but shows x5 on any other asset.
            if (levelManager.CurrentRankSAward <= 0 ||
                isDoubleTriangle&&McLevelManager.Instance.residueMcDoubleTriangleScoreCount==0)
            {
                sprite_rank_award.gameObject.SetActive(false);
            }
            else
            {
                label_rank_award.text = "x" + levelManager.CurrentRankSAward;
                sprite_rank_award.gameObject.SetActive(true);
            }
            
        }

        protected override void DrawDynamicView()
        {
        }

        protected override void InitCompleted()
        {
        }

        protected override void CloseCompleted()
        {
        }

        /// <summary>
        /// Lets ViewPlayClassic recheck free viewing once this panel closes.
        /// </summary>
        protected override void CloseClean()
        {
            ViewPlayClassic.Instance.CheckAllowFreeView();
        }
    }
}
