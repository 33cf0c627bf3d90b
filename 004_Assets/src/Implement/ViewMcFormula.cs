/*
 * Singleton view that plays a puzzle formula back step by step through the shared McRotateManager.
 * InitData takes an LD_McFormulasTable from the event data, the fixed-element hooks fetch seven
 * buttons and wire them to the manager, and DrawFixedView labels the puzzle and the formula. Start
 * and pause swap which of their two buttons is visible, and ChangeButton is the callback the
 * manager uses to report that state. Opening enters the scene and sets the formula background;
 * closing restores the classic-play view, the camera, the rotation flags and the level-select
 * background.
 */
using System;
using Implement.View;
using Implement.Mc.AbsBaseClass;
using Velmelor.Frame;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.View.Ngui;

namespace Implement
{
    public sealed class ViewMcFormula : RyViewBase
    {
        //******************* 私有字段 *********************** //
        [System.ThreadStatic]
        private static ViewMcFormula _instance;                                // 静态实例

        private LD_McFormulasTable mcFormula;

        private RyUEButton button_return;

        private RyUEButton button_start;

        private RyUEButton button_pause;

        private RyUEButton button_go_back;

        private RyUEButton button_go_front;

        private RyUEButton button_go_back_formula;

        private RyUEButton button_go_front_formula;

        /// <summary>
        /// Resolved when the singleton is constructed, so the manager must already be registered
        /// with the frame when Instance is first read.
        /// </summary>
        private McRotateManager mcRotateManager = RyAbsFrame.GetRyManager<McRotateManager>();

        /// <summary>
        /// 私有构造方法
        /// </summary>
        private ViewMcFormula()
            : base("view_mc_formula", false, Velmelor.View.RyViewType.Normal, ImplViewId.ViewMcFormula, ViewHasFixedType.NotHave, true, false)
        {
        }

        /// <summary>
        /// 单例
        /// </summary>
        public static ViewMcFormula Instance
        {
            get { return _instance ?? (_instance = new ViewMcFormula()); }
        }

        private void OnClickReturn()
        {
            // Return is ignored mid-rotation so the puzzle is not reset while a turn is running.
            if (mcRotateManager.isRotating)
            {
                return;
            }
            // The puzzle is rolled back before the view closes, and the classic-play root is shown
            // again afterwards.
            mcRotateManager.BackToOriangle(true, RollBackType.Default);
            CloseAndReturn();

            //经典魔方的部分ui归位
            ViewPlayClassic.Instance.ViewRoot.SetActive(true);
        }

        private void OnClickStart()
        {
            // Passes ChangeButton so the manager can switch the start and pause buttons.
            mcRotateManager.RequestMcHelp(ChangeButton);
        }

        private void OnClickPause()
        {
            // Pause is broadcast as a frame event rather than sent as a direct manager call, and
            // the buttons switch locally right after.
            RyAbsFrame.StaticIssueEvent(EventCode.Logic_McPlay_Pause);
            button_pause.gameObject.SetActive(false);
            button_start.gameObject.SetActive(true);
        }

        private void ChangeButton(bool isStart)
        {
            // Skips the update when ViewRoot is null, for example when a manager callback arrives
            // after the view is gone.
            if (ViewRoot == null)
            {
                return;
            }
            // true shows start and hides pause; false does the reverse.
            button_start.gameObject.SetActive(isStart);
            button_pause.gameObject.SetActive(!isStart);
        }

        /// <summary>
        /// 〖必须重写〗数据初始化回调。此方法仅执行一次
        /// </summary>
        protected override void InitData()
        {
            // Data is hard-cast to RyEventData while its payload uses as, so a payload of another
            // type leaves mcFormula null and DrawFixedView then fails on AssetsName.
            mcFormula = ((Rycommon.Event.RyEventData)Data).Data as LD_McFormulasTable;
        }

        /// <summary>
        /// 〖必须重写〗通用元素初始化回调。此方法仅执行一次
        /// </summary>
        protected override void InitExternalUiElement()
        {
        }

        /// <summary>
        /// 〖必须重写〗固定元素初始化回调。
        /// </summary>
        protected override void InitFixdeElement()
        {
            button_return = GetElement<RyUEButton>("button_return");
            button_start = GetElement<RyUEButton>("button_start");
            button_pause = GetElement<RyUEButton>("button_pause");
            button_go_back = GetElement<RyUEButton>("button_go_back");
            button_go_front = GetElement<RyUEButton>("button_go_front");
            button_go_back_formula = GetElement<RyUEButton>("button_go_back_formula");
            button_go_front_formula = GetElement<RyUEButton>("button_go_front_formula");
        }

        /// <summary>
        /// 〖必须重写〗动态元素初始化回调。
        /// </summary>
        protected override void InitDynamicElement()
        {
        }

        /// <summary>
        /// 〖必须重写〗固定事件注册回调。
        /// </summary>
        protected override void RegisterFixedEvent()
        {
            button_return.OnClicked = OnClickReturn;
            button_start.OnClicked = OnClickStart;
            button_pause.OnClicked = OnClickPause;
            // The single-step buttons bind manager methods directly, while the whole-formula
            // buttons wrap their calls so they can pass ChangeButton.
            button_go_back.OnClicked = mcRotateManager.HelpGoBack;
            button_go_back_formula.OnClicked = () => { mcRotateManager.HelpGoBackFormula(ChangeButton); };
            button_go_front.OnClicked = mcRotateManager.HelpGoFront;
            button_go_front_formula.OnClicked = () => { mcRotateManager.HelpGoFrontFormula(ChangeButton); };
        }

        /// <summary>
        /// 〖必须重写〗动态事件注册回调。
        /// </summary>
        protected override void RegisterDynamicEvent()
        {
        }

        /// <summary>
        /// 〖必须重写〗通用事件监听注册回调。
        /// </summary>
        protected override void RegisterExternalEvent()
        {
        }

        /// <summary>
        /// 〖必须重写〗固定方法。
        /// <para>此方法会阻断后续逻辑（后续逻辑将在动画结束后调用）</para>
        /// <para>如果无需此功能，请勿做任何操作或重写动画回调</para>
        /// </summary>
        protected override void DrawFixedView()
        {
            var desc = RyAbsFrame.GetRyData<McDetailData>().GetCHNByAssest(mcFormula.AssetsName);
            SetRyLabelForIl8n("label_mc_name", desc);
            // The formula description fills the {0} placeholder in the title.
            SetRyLabelForIl8n("label_formula_title", "公式展示:{0}", mcFormula.Desc);
            SetRyLabelForIl8n("label_start", "开始");
            SetRyLabelForIl8n("label_pause", "暂停");
        }

        /// <summary>
        /// 〖必须重写〗需要执行的动态方法，动态方法将在固定方法之后被调用。
        /// </summary>
        protected override void DrawDynamicView()
        {
        }

        protected override void InitCompleted()
        {
            // Runs after initialization: enters the scene, sets the formula background, enables
            // free viewing and clears any leftover rotating flag.
            ScenePyraminx.Instance.SendSceneIn();
            RyAbsFrame.GetRyManager<McCameraManager>().SetBackground("Formula_1", false);
            ScenePyraminx.Instance.IsAllowFreeView = true;
            mcRotateManager.isRotating = false;
        }

        protected override void CloseClean()
        {
            // Resets the buttons to start so a reopened view does not show pause, then restores
            // the classic-play view's start/pause state and its timer.
            ChangeButton(true);
            ViewPlayClassic.Instance.ShowStartOrPause(ViewPlayClassic.Instance.isStartOrPause);
            ViewPlayClassic.Instance.TimeStatusRevival();
            RyAbsFrame.GetRyManager<McCameraManager>().ReadOriginalCamera();
            mcRotateManager.isRotating = false;
            mcRotateManager.IsAllowStart = true;
            RyAbsFrame.GetRyManager<McCameraManager>().SetBackground("LevelSelect_Classisc", false);
        }
    }
}
