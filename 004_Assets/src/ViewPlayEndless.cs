/*
 * Runs the endless-mode play screen. InitData describes a one-shot timer named EndLessModeReady
 * and hands it to the timer system through the Timer_Create event. One callback keeps the created
 * timer in Timer, and the other sets McRotateManager.IsAllowStart, so that flag is raised by the
 * timer rather than directly on open. InitFixdeElement resolves the screen's labels, sprites,
 * textures, buttons and notice scroll view by name, and RegisterFixedEvent wires the return and
 * start buttons. Start hands control to McEndLessManager.StartRotate, while return closes the view
 * and issues the event to enter the main scene.
 */
using Implement;
using Implement.Mc.AbsBaseClass;
using Implement.View;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.Timer;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.View;
using Velmelor.View.Ngui;
using Rycommon.Debug;
using Rycommon.Event;

public class ViewPlayEndless : RyViewBase
{
    /// <summary>
    /// The private constructor forces access through Instance. The base call names the view
    /// view_play_endless and registers it as a Normal view under ImplViewId.ViewPlayEndless.
    /// </summary>
    private ViewPlayEndless() : base("view_play_endless", false,
        RyViewType.Normal, ImplViewId.ViewPlayEndless,ViewHasFixedType.NotHave,true,false,false)
    {
    }

    /// <summary>
    /// ThreadStatic keeps a separate singleton per thread.
    /// </summary>
    [System.ThreadStatic] private static ViewPlayEndless _instance;

    public static ViewPlayEndless Instance
    {
        get
        {
            // The null-coalescing assignment builds the view on first access on the current thread
            // and returns that same object afterwards.
            return _instance ?? (_instance = new ViewPlayEndless());
        }
    }

    /// <summary>
    /// Element references, each filled from the element of the same name in InitFixdeElement.
    /// </summary>
    UILabel label_notice, label_pause_title, label_start_title, label_restart_title, label_help_title, label_target_title, label_target_title_eng, label_help_step_now, label_help_step, label_slash, label_help_step_now_formula, label_help_step_formula, label_slash_formula, label_step, label_steps_num, label_steps_num_aim, label_steps_num_aim_title, label_skin, label_save_slot, label_level_type, label_mc_name, label_level_index, label_time_num, label_time_num_title, label_time_num_aim, label_time_num_aim_title, label_stamina, label_stamina_value, label_cheat, label_target_click_tips;
    UISprite sprite_loop_notice_rect, sprite_horn, sprite_background, sprite_line_left, sprite_line_right, sprite_parallelogram, sprite_stamina, sprite_target_click_tips, sprite_test_drag, sprite_arrow_plus, sprite_arrow_minus, sprite_triangle_background, sprite_bottom_line, sprite_stamina_background_new, sprite_stamina_icon;
    UITexture texture_target, texture_step_big_circle, texture_step_small_circle, texture_background;
    RyUEButton button_return, button_pause, button_background, button_start, button_restart, button_help, button_target, button_go_back, button_go_front, button_go_back_formula, button_go_front_formula, button_skin, button_save_slot, button_test_3, button_test_2, button_stamina_add;
    UIScrollView scroll_view_loop_notice;

    /// <summary>
    /// Handle to the ready timer. It is assigned inside the timer's callback, not by InitData
    /// itself, so it stays null until the timer system invokes that callback.
    /// </summary>
    RyTimer Timer;
    /// <summary>
    /// Description of the ready timer. Each call to InitData builds a fresh one.
    /// </summary>
    RyCreateTimerInfo TimerInfo;

    /// <summary>
    /// Fetched when the instance is constructed. mcRotateManager receives the start permission from
    /// the timer, and endLessManager performs the rotation when start is pressed.
    /// </summary>
    McRotateManager mcRotateManager = RyAbsFrame.GetRyManager<McRotateManager>();
    McEndLessManager endLessManager = RyAbsFrame.GetRyManager<McEndLessManager>();

    #region Init

    protected override void InitData()
    {
        // The timer is only described here; creation is requested through the event system. The
        // numbers 3 and 0.0f, the ONCE type and the null last argument are passed through to it
        // unchanged.
        TimerInfo = new RyCreateTimerInfo("EndLessModeReady", (timer) =>
        {
            Timer = timer;
        }, (rytimer) =>
        {
            // IsAllowStart is changed only from inside this callback, so it changes only when the
            // timer system invokes it.
            mcRotateManager.IsAllowStart = true;
        }, 3, 0.0f, Velmelor.Enum.RyTimerType.ONCE,null);

        // The event carries the fully built TimerInfo, so handlers receive both callbacks together
        // with the timer's name.
        this.ExIssueEvent(RyEventCode.Timer_Create, TimerInfo);

        RyEventData ryData = Data as RyEventData;
    }

    protected override void InitExternalUiElement() { }

    /// <summary>
    /// Each lookup uses the exact element name, so every field here depends on an element of that
    /// name existing in the view.
    /// </summary>
    protected override void InitFixdeElement()
    {
        label_notice = GetElement<UILabel>("label_notice");

        label_pause_title = GetElement<UILabel>("label_pause_title");

        label_start_title = GetElement<UILabel>("label_start_title");

        label_restart_title = GetElement<UILabel>("label_restart_title");


        label_help_title = GetElement<UILabel>("label_help_title");

        label_target_title = GetElement<UILabel>("label_target_title");

        label_target_title_eng = GetElement<UILabel>("label_target_title_eng");

        label_help_step_now = GetElement<UILabel>("label_help_step_now");

        label_help_step = GetElement<UILabel>("label_help_step");

        label_slash = GetElement<UILabel>("label_slash");

        label_help_step_now_formula = GetElement<UILabel>("label_help_step_now_formula");

        label_help_step_formula = GetElement<UILabel>("label_help_step_formula");

        label_slash_formula = GetElement<UILabel>("label_slash_formula");

        label_step = GetElement<UILabel>("label_step");

        label_steps_num = GetElement<UILabel>("label_steps_num");

        label_steps_num_aim = GetElement<UILabel>("label_steps_num_aim");

        label_steps_num_aim_title = GetElement<UILabel>("label_steps_num_aim_title");


        label_skin = GetElement<UILabel>("label_skin");

        label_save_slot = GetElement<UILabel>("label_save_slot");

        label_level_type = GetElement<UILabel>("label_level_type");

        label_mc_name = GetElement<UILabel>("label_mc_name");

        label_level_index = GetElement<UILabel>("label_level_index");


        label_time_num = GetElement<UILabel>("label_time_num");

        label_time_num_title = GetElement<UILabel>("label_time_num_title");

        label_time_num_aim = GetElement<UILabel>("label_time_num_aim");

        label_time_num_aim_title = GetElement<UILabel>("label_time_num_aim_title");


        label_stamina = GetElement<UILabel>("label_stamina");

        label_stamina_value = GetElement<UILabel>("label_stamina_value");


        label_cheat = GetElement<UILabel>("label_cheat");

        label_target_click_tips = GetElement<UILabel>("label_target_click_tips");

        sprite_loop_notice_rect = GetElement<UISprite>("sprite_loop_notice_rect");

        sprite_horn = GetElement<UISprite>("sprite_horn");

        sprite_background = GetElement<UISprite>("sprite_background");

        sprite_line_left = GetElement<UISprite>("sprite_line_left");

        sprite_line_right = GetElement<UISprite>("sprite_line_right");

        sprite_parallelogram = GetElement<UISprite>("sprite_parallelogram");

        sprite_stamina = GetElement<UISprite>("sprite_stamina");

        sprite_target_click_tips = GetElement<UISprite>("sprite_target_click_tips");

        sprite_test_drag = GetElement<UISprite>("sprite_test_drag");

        sprite_arrow_plus = GetElement<UISprite>("sprite_arrow_plus");

        sprite_arrow_minus = GetElement<UISprite>("sprite_arrow_minus");

        sprite_triangle_background = GetElement<UISprite>("sprite_triangle_background");

        sprite_bottom_line = GetElement<UISprite>("sprite_bottom_line");

        sprite_stamina_background_new = GetElement<UISprite>("sprite_stamina_background_new");

        sprite_stamina_icon = GetElement<UISprite>("sprite_stamina_icon");


        texture_target = GetElement<UITexture>("texture_target");

        texture_step_big_circle = GetElement<UITexture>("texture_step_big_circle");

        texture_step_small_circle = GetElement<UITexture>("texture_step_small_circle");

        texture_background = GetElement<UITexture>("texture_background");


        button_return = GetElement<RyUEButton>("button_return");

        button_pause = GetElement<RyUEButton>("button_pause");

        button_background = GetElement<RyUEButton>("button_background");

        button_start = GetElement<RyUEButton>("button_start");

        button_restart = GetElement<RyUEButton>("button_restart");

        button_help = GetElement<RyUEButton>("button_help");

        button_target = GetElement<RyUEButton>("button_target");

        button_go_back = GetElement<RyUEButton>("button_go_back");

        button_go_front = GetElement<RyUEButton>("button_go_front");

        button_go_back_formula = GetElement<RyUEButton>("button_go_back_formula");

        button_go_front_formula = GetElement<RyUEButton>("button_go_front_formula");

        button_skin = GetElement<RyUEButton>("button_skin");

        button_save_slot = GetElement<RyUEButton>("button_save_slot");

        button_test_3 = GetElement<RyUEButton>("button_test_3");

        button_test_2 = GetElement<RyUEButton>("button_test_2");

        button_stamina_add = GetElement<RyUEButton>("button_stamina_add");


        scroll_view_loop_notice = GetElement<UIScrollView>("scroll_view_loop_notice");
    }

    protected override void InitDynamicElement() { }

    /// <summary>
    /// Only return and start get handlers; the other buttons fetched above are not wired in this
    /// class.
    /// </summary>
    protected override void RegisterFixedEvent()
    {
        //按钮点击事件注册
        button_return.OnClicked = OnClickReturn;
        button_start.OnClicked = OnClickStart;
    }
    protected override void RegisterDynamicEvent() { }

    protected override void RegisterExternalEvent() { }

    #endregion

    #region Draw

    /// <summary>
    /// Nothing is drawn when the view opens, so the screen shows its elements as the view defines
    /// them.
    /// </summary>
    protected override void DrawFixedView() { }

    protected override void DrawDynamicView() { }
    #endregion

    #region Event

    /// <summary>
    /// Logs the abandonment on the error channel, closes this view, and then issues
    /// Scene_EnterMain. The close happens before the scene event is sent.
    /// </summary>
    private void OnClickReturn()
    {
        RyDebuger.LogError("放弃无尽模式");

        CloseAndReturn();
        this.ExIssueEvent(EventCode.Scene_EnterMain);
    }


    /// <summary>
    /// Start delegates entirely to McEndLessManager; this view does not check IsAllowStart itself.
    /// </summary>
    private void OnClickStart()
    {
        endLessManager.StartRotate();
    }

    #endregion
}
