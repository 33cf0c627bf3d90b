/*
 * Shows the target panel for a classic level: the goal texture, the level description, the formula
 * area and the pass awards that remain. DrawFixedView takes the texture and the current level from
 * ViewPlayClassic.Instance. DrawClassic then looks up the level's static description and its
 * formula list in ExtraData, and passes that list to SetFormulaGrid, which attaches an
 * McFormulaCell to each grid child that lacks one. Award rows are read from McLevelManager and are
 * shown only while something can still be won. Closing resets isGoToFormula and asks
 * ViewPlayClassic to recheck free viewing, so ViewPlayClassic must hold a loaded level before this
 * panel opens.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Com.Dorvilio.Model.McProtobufMessage;
using Implement.Mc.AbsBaseClass;
using Implement.View;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.View;
using Velmelor.View.Ngui;
using Rycommon.Debug;
using Rycommon.Event;

namespace Implement
{
    public sealed class ViewPlayTarget : RyViewBase
    {
        /// <summary>
        /// The constructor is private, so the view is only reached through Instance. The base call
        /// registers it as a Top view named view_play_target under ImplViewId.ViewPlayTarget.
        /// </summary>
        private ViewPlayTarget() : base("view_play_target", false,
            RyViewType.Top, ImplViewId.ViewPlayTarget,ViewHasFixedType.NotHave,false,
            true, false)
        {
        }

        /// <summary>
        /// ThreadStatic gives every thread its own copy of this field, so Instance read on another
        /// thread builds and returns a separate view object.
        /// </summary>
        [ThreadStatic] private static ViewPlayTarget m_Instance;

        public static ViewPlayTarget Instance
        {
            get
            {
                // The view is created lazily on the first access on this thread. The field
                // initializers below run at that moment, so the managers they fetch are resolved
                // then.
                if (m_Instance == null)
                {
                    m_Instance = new ViewPlayTarget();
                }
                return m_Instance;
            }
        }

        private RyLabel label_fighter_name_title, label_step_target_title, label_time_target_title, label_desc;

        private RyUEButton button_return;

        private UIWidget widget_classic;

        private UITexture texture_target;

        private Rygrid rygrid_formula;

        private UILabel label_gold_award, label_exp_award, label_intellect_award,
            label_rank_award;

        /// <summary>
        /// CloseClean resets this to false each time the view closes; nothing in this class sets it
        /// to true.
        /// </summary>
        public bool isGoToFormula;

        private UISprite sprite_gold_award, sprite_exp_award, sprite_intellect_award,
            sprite_rank_award;
        private UITexture texture_background;
        /// <summary>
        /// Both managers are fetched once, when the instance is constructed, and are reused on
        /// every later open of the view.
        /// </summary>
        private McRotateManager mcRotateManager = RyAbsFrame.GetRyManager<McRotateManager>();
        private McLevelManager levelManager = RyAbsFrame.GetRyManager<McLevelManager>();

        /// <summary>
        /// Fills the static captions. Each literal goes through SetRyLabelForIl8n with an empty
        /// argument array, since none of them has a {0} placeholder.
        /// </summary>
        private void SetAllIl8n()
        {
            SetRyLabelForIl8n("label_target_title", "目标", new string[] { });
            SetRyLabelForIl8n("label_return",
                "朕知道了", new string[] { });

            SetRyLabelForIl8n("label_formula_area_title",
                "本关卡用到的公式", new string[]{});

            SetRyLabelForIl8n("label_pass_award_title",
                "过关奖励", new string[]{});
        }

        private void DrawClassic()
        {
            // The level shown is whatever ViewPlayClassic currently holds. Its asset name and
            // level index drive every lookup in this method.
            McLevelDataInfo mcLevelDataInfo = ViewPlayClassic.Instance.mcLevelDataInfo;
            LD_ClassicLevelTable data = RyAbsFrame.GetRyData<StaticClassicLevelData>().GetSingleClassicTable(mcLevelDataInfo.McAssetName, mcLevelDataInfo.LevelIndex);
            string desc = data.Desc;
            // The table uses a placeholder literal for levels without a description. In that case
            // label_desc is left untouched and keeps whatever text it already had.
            if (!desc.Equals("无描述"))
            {
                SetRyLabelForIl8n("label_desc",
                    desc, new string[] { });
            }
            
            // The key joins the asset name and the level index with underscores, so an asset mc_a
            // at level 3 reads ExtraClassicFormula_mc_a_3. A null result is handled below.
            Dto_ExtraClassicFormulaList formulaList =
                RyAbsFrame.GetRyData<ExtraData>()
                    .GetData<Dto_ExtraClassicFormulaList>(
                        "ExtraClassicFormula_"+mcLevelDataInfo.McAssetName+"_"+mcLevelDataInfo.LevelIndex);

            bool isCurrentClassicFreePlay = RyAbsFrame.GetRyData<ExtraData>().GetData<bool>("IsCurrentClassicFreePlay");

            // With no formula list, or in free play, the grid is hidden and the background is set
            // to a fixed height and top anchor offset. The early return skips building the cell
            // list.
            if (formulaList == null || isCurrentClassicFreePlay)
            {
                SetFormulaGrid(null);
                texture_background.height = 850;
                texture_background.topAnchor.absolute = -78;
                return;
            }

            // Each formula entry becomes one McFormulaCellData, in the order of the source list.
            List<McFormulaCellData> list =
                formulaList.FormulaList.Select(s => new McFormulaCellData(s)).ToList();
            SetFormulaGrid(list);
        }

        private void SetFormulaGrid(List<McFormulaCellData> intList)
        {
            // Help mode on McRotateManager hides the formula area even when the list has entries,
            // just as a null or empty list does.
            if (intList == null || intList.Count == 0 || mcRotateManager.isHelp)
            {
                widget_classic.gameObject.SetActive(false);
                rygrid_formula.gameObject.SetActive(false);
            }
            else
            {
                widget_classic.gameObject.SetActive(true);
                rygrid_formula.gameObject.SetActive(true);
                // childCount is read after SetTemplate, so the loop sees the grid's children as
                // they stand once the template has been applied.
                rygrid_formula.SetTemplate(intList, "button_formula_cell", "button_formula_cell");
                int count = rygrid_formula.transform.childCount;
                for (int i = 0; i < count; i++)
                {
                    var child = rygrid_formula.GetChild(i);

                    McFormulaCell cell = child.GetComponent<McFormulaCell>();

                    // Children that already carry McFormulaCell are skipped. Init with the view
                    // root's name therefore runs only when the component is first added to a child
                    // object.
                    if (cell == null)
                    {
                        cell = child.gameObject.AddComponent<McFormulaCell>();

                        cell.Init(ViewRoot.name);
                    }
                }
            }
        }

        protected override void InitData()
        {
        }

        protected override void InitExternalUiElement()
        {
        }

        /// <summary>
        /// Each GetElement call resolves a field by the exact element name given, so the names here
        /// must match the view's objects.
        /// </summary>
        protected override void InitFixdeElement()
        {
            texture_target = GetElement<UITexture>("texture_target");
            rygrid_formula = GetElement<Rygrid>("rygrid_formula");

            button_return = GetElement<RyUEButton>("button_return");

            widget_classic = GetElement<UIWidget>("widget_classic");
            label_gold_award = GetElement<UILabel>("label_gold_award");
            label_exp_award = GetElement<UILabel>("label_exp_award");
            label_intellect_award = GetElement<UILabel>("label_intellect_award");
            label_rank_award = GetElement<UILabel>("label_rank_award");

            sprite_gold_award = GetElement<UISprite>("sprite_gold_award");
            sprite_exp_award = GetElement<UISprite>("sprite_exp_award");
            sprite_intellect_award = GetElement<UISprite>("sprite_intellect_award");
            sprite_rank_award = GetElement<UISprite>("sprite_rank_award");

            texture_background = GetElement<UITexture>("texture_background");
        }

        protected override void InitDynamicElement()
        {
        }

        protected override void RegisterFixedEvent()
        {
            // The return button uses the base class's OnClickWidgetRoot instead of a handler of
            // its own.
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
            
            DrawClassic();

            // Each award row is shown only while its residue count is above zero. The label then
            // reads x followed by the current award, so a gold award of 20 shows x20. A hidden row
            // keeps its previous label text.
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

            // The rank row is gated on CurrentRankSAward itself rather than on a residue count, so
            // a zero or negative award hides it.
            if (levelManager.CurrentRankSAward <= 0)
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
        /// On close this clears isGoToFormula and has ViewPlayClassic recheck whether free viewing
        /// is allowed.
        /// </summary>
        protected override void CloseClean()
        {
            isGoToFormula=false;
            ViewPlayClassic.Instance.CheckAllowFreeView();
        }
    }
}
