/*
 * Plays back a custom formula. It shows the formula's title, synopsis and an optional image, and
 * passes step navigation and start/pause clicks to McCustomFormulaManager. Each step description
 * is typed out with a typewriter effect. When a step carries a completion callback, the typewriter
 * and a runtime voice request start together, and CombineDescAndVoice decides when that callback
 * fires. An admin panel appears when the "AdminMode" extra data equals 11; it sends status and
 * visibility changes to the server and redraws after success. Closing waits briefly, asks the
 * manager for a safe exit, then restores the play scene, the main scene or the admin depot. Event
 * watches added in RegisterFixedEvent are removed in CloseClean.
 */
using UnityEngine;
using System.Collections;
using Rycommon.Event;
using Velmelor.View.Ngui;
using Velmelor.Frame;
using DG.Tweening;
using Implement;
using System.Collections.Generic;
using Velmelor.Net;
using Share_mc.Protocol;
using Rycommon.BaseType.InheritEnum;
using System;
using Velmelor.Extend;
using Velmelor.UIExtendFrame.Ngui;
using Rycommon.Debug;
using Implement.Mc.AbsBaseClass;

/// <summary>
/// 公式平台自定义生成view
/// </summary>
public class ViewCustomFormula:RyViewBase
{
    private ViewCustomFormula() : base("view_custom_formula", false, Velmelor.View.RyViewType.Normal, Implement.View.ImplViewId.ViewCustomFormula, ViewHasFixedType.NotHave) { }

    #region admin

    /// <summary>
    /// Panel holding the admin controls; button_admin_change_status shows it and button_close_admin
    /// hides it.
    /// </summary>
    UIWidget widget_admin_change_status;

    RyUEButton button_close_admin;
    RyUEButton button_admin_pass;
    RyUEButton button_admin_fail;
    RyUEButton button_admin_waiting;
    RyUEButton button_admin_unopen;
    RyUEButton button_admin_open;
    RyUEButton button_admin_del;
    UILabel label_admin_current_status;

    /// <summary>
    /// Pending review status that SendAdminStatus sends; its values are the keys of
    /// formulaStatusDic: 0 unreviewed, 1 passed, 2 and 3 failed, -1 deleted.
    /// </summary>
    int CurrentAdminStatus = 0;

    /// <summary>
    /// Pending visibility flag; it is copied into the manager only after the server confirms the
    /// change.
    /// </summary>
    bool CurrentAdminIsOpen = false;

    /// <summary>
    /// Maps a status code to its label for DrawAllAdminObj; indexing with a code outside these five
    /// keys throws KeyNotFoundException.
    /// </summary>
    readonly Dictionary<int, string> formulaStatusDic = new Dictionary<int, string>()
    {
        {0,"未审核"},
        {1,"审核通过"},
        {2,"审核失败-公式不成立"},
        {3,"审核失败-描述非法"},
        { -1,"已删除"},
    };


    readonly Dictionary<bool, string> formulaisOpenDic = new Dictionary<bool, string>()
    {
        {false,"不公开"},
        {true,"公开"}
    };


    /// <summary>
    /// Also seeds both pending fields from the manager, so a button that changes only one of them
    /// resends the other at its current value.
    /// </summary>
    void GetAdminElement()
    {
        widget_admin_change_status = GetElement<UIWidget>("widget_admin_change_status");

        button_close_admin = GetElement<RyUEButton>("button_close_admin");
        button_admin_pass = GetElement<RyUEButton>("button_admin_pass");
        button_admin_fail = GetElement<RyUEButton>("button_admin_fail");
        button_admin_waiting = GetElement<RyUEButton>("button_admin_waiting");
        button_admin_unopen = GetElement<RyUEButton>("button_admin_unopen");
        button_admin_open = GetElement<RyUEButton>("button_admin_open");
        button_admin_del = GetElement<RyUEButton>("button_admin_del");
        label_admin_current_status = GetElement<UILabel>("label_admin_current_status");
        CurrentAdminIsOpen = customFormulaManager.isOpen;
        CurrentAdminStatus = customFormulaManager.Status;
    }

    /// <summary>
    /// Each button changes only one pending field but sends both. For example, pressing "open"
    /// after "pass" sends Status 1 with IsOpen 1.
    /// </summary>
    void RegisterAdmin()
    {
        button_close_admin.OnClicked = () => widget_admin_change_status.gameObject.SetActive(false);

        button_admin_pass.OnClicked = () =>
        {
            CurrentAdminStatus = 1;
            SendAdminStatus();
        };

        button_admin_fail.OnClicked = () =>
        {
            CurrentAdminStatus = 2;
            SendAdminStatus();
        };


        button_admin_waiting.OnClicked = () =>
        {
            CurrentAdminStatus = 0;
            SendAdminStatus();
        };


        button_admin_del.OnClicked = () =>
        {
            CurrentAdminStatus = -1;
            SendAdminStatus();
        };

        button_admin_unopen.OnClicked = () =>
        {
            CurrentAdminIsOpen = false;
            SendAdminStatus();
        }
            ;
        button_admin_open.OnClicked = () =>
        {
            CurrentAdminIsOpen = true;
            SendAdminStatus();
        }
            ;
    }

    /// <summary>
    /// Reads the manager's confirmed values rather than the pending fields, so the label shows only
    /// what the server accepted.
    /// </summary>
    void DrawAllAdminObj()
    {
        label_admin_current_status.text =
            string.Format
            (@"当前状态： 是否公开：[b][99ff00]{0}[-][/b]  
            审核状态：[b][99ff00]{1}[-][/b] ",
            formulaisOpenDic[customFormulaManager.isOpen]
            ,
            formulaStatusDic[customFormulaManager.Status]
            )
            ;

    }

    /// <summary>
    /// IsOpen goes out as 1 or 0. Only on success are the pending values copied into the manager
    /// and redrawn; after a failure they keep the rejected values and are sent again with the next
    /// click.
    /// </summary>
    void SendAdminStatus()
    {
        RyAbsProtocol.Init(McLogicCode.CustomFormula_ChangeStatusByAdmin)
        .AppendData("ID", customFormulaManager.CurrentFormulaID)
        .AppendData("admin", "admin")
        .AppendData("Status", CurrentAdminStatus)
        .AppendData("IsOpen", CurrentAdminIsOpen == true ? 1 : 0)
        .SendProtocol((p) =>
        {
            if (p.ErrorCode == RyErrorCode.Common_Success.Value)
            {
                customFormulaManager.Status = CurrentAdminStatus;
                customFormulaManager.isOpen = CurrentAdminIsOpen;
                DrawAllAdminObj();
            }
        });
    }

    /// <summary>
    /// Admin exit path: clears the formula data and the empty parent, enters the main scene, closes
    /// this view, then switches the depot view to admin mode.
    /// </summary>
    void OnAdminModeReturn()
    {
        RyAbsFrame.GetRyManager<McCustomFormulaManager>().CleanData();
        RyAbsFrame.GetRyManager<McVisualManager>().DestroyEmptyParent();

        this.ExIssueEvent(EventCode.Scene_EnterMain, null,null);

        CloseAndReturn();

        ViewCustomFormulaDepot.Instance.AdminMode();
    }
    #endregion

    /// <summary>
    /// The [ThreadStatic] attribute gives each thread its own singleton; Instance creates it
    /// lazily, and the private constructor forces use of Instance.
    /// </summary>
    [ThreadStatic]
    private static ViewCustomFormula _instance;

    UIWidget widget_loading;
    UIScrollBar scroll_bar_vertical;
    UIScrollView scroll_view_desc;
    UILabel label_formula_title;
    UILabel label_formula_step_desc;
    UILabel label_formula_desc;
    UITexture texture_formula_img;
    UIWidget widget_desc;

    RyUEButton button_return;
    RyUEButton button_pause;
    RyUEButton button_start;
    RyUEButton button_go_back;
    RyUEButton button_go_front;
    RyUEButton button_go_back_formula;
    RyUEButton button_go_front_formula;
    RyUEButton button_admin_change_status;

    McCustomFormulaManager customFormulaManager;
    McVisualManager mcVisualManager;
    McRotateManager mcRotateManager;
    McCameraManager mcCameraManager;
    RuntimeVoiceManager runtimeVoiceManager;

    /// <summary>
    /// Captured once in InitData; DrawFixedView and the model-name label both read from it.
    /// </summary>
    CustomFormula CurrentFormula;

    /// <summary>
    /// Typewriter component added to the step label for each description; it is null whenever no
    /// effect is running.
    /// </summary>
    TypewriterEffect TypeWriterEffectTween;

    /// <summary>
    /// Set when pause cuts a running typewriter, so the next start press restarts the effect
    /// instead of resuming manager playback.
    /// </summary>
    bool isBreakDescTween;
    /// <summary>
    /// Set in DrawFixedView for admin mode; TryClose uses it to choose the admin exit path.
    /// </summary>
    bool isCurrentAdminMode;
    /// <summary>
    /// Set once closing starts; it blocks navigation, start and pause until CloseCompleted clears
    /// it.
    /// </summary>
    bool isClickClose;
    bool isCreatLoading;

    /// <summary>
    /// Last description payload that had a completion callback; OnDescTweenFinish and
    /// CombineDescAndVoice read its callback.
    /// </summary>
    TypeWriteEffectActionAndDesc TypeWriteEffectData;

    public static ViewCustomFormula Instance
    {
        get { return _instance ?? (_instance = new ViewCustomFormula()); }
    }

    protected override void InitData()
    {
        CurrentFormula = RyAbsFrame.GetRyManager<McCustomFormulaManager>().CurrentCustomFormula;
        customFormulaManager = RyAbsFrame.GetRyManager<McCustomFormulaManager>();
        mcVisualManager = RyAbsFrame.GetRyManager<McVisualManager>();
        mcRotateManager = RyAbsFrame.GetRyManager<McRotateManager>();
        mcCameraManager = RyAbsFrame.GetRyManager<McCameraManager>();
        runtimeVoiceManager = RyAbsFrame.GetRyManager<RuntimeVoiceManager>();
    }

    protected override void InitExternalUiElement()
    {

    }

    /// <summary>
    /// GetAdminElement reads customFormulaManager, so this step relies on InitData having set it.
    /// </summary>
    protected override void InitFixdeElement()
    {
        scroll_bar_vertical = GetElement<UIScrollBar>("scroll_bar_vertical");
        scroll_view_desc = GetElement<UIScrollView>("scroll_view_desc");

        label_formula_title = GetElement<UILabel>("label_formula_title");
        label_formula_step_desc = GetElement<UILabel>("label_formula_step_desc");
        label_formula_desc = GetElement<UILabel>("label_formula_desc");
        texture_formula_img = GetElement<UITexture>("texture_formula_img");
        widget_desc = GetElement<UIWidget>("widget_desc");
        widget_loading = GetElement<UIWidget>("widget_loading");

        button_return = GetElement<RyUEButton>("button_return");
        button_pause = GetElement<RyUEButton>("button_pause");
        button_start = GetElement<RyUEButton>("button_start");

        button_go_back = GetElement<RyUEButton>("button_go_back");
        button_go_front = GetElement<RyUEButton>("button_go_front");
        button_go_back_formula = GetElement<RyUEButton>("button_go_back_formula");
        button_go_front_formula = GetElement<RyUEButton>("button_go_front_formula");

        button_admin_change_status = GetElement<RyUEButton>("button_admin_change_status");

        GetAdminElement();
    }

    protected override void InitDynamicElement()
    {

    }

    protected override void RegisterFixedEvent()
    {
        // Navigation goes through JudgeIsAbleToClick, so clicks are dropped while closing or while
        // text is still typing.
        button_go_back.OnClicked = () => JudgeIsAbleToClick(customFormulaManager.Back);
        button_go_back_formula.OnClicked = () => JudgeIsAbleToClick(customFormulaManager.BackToEdge);
        button_go_front.OnClicked = () => JudgeIsAbleToClick(customFormulaManager.Front);
        button_go_front_formula.OnClicked = () => JudgeIsAbleToClick(customFormulaManager.FrontToEdge);

        button_return.OnClicked = OnClickReturn;

        // If a typewriter was cut by pause, start restarts it and shows the pause button.
        // Otherwise it starts manager playback, unless the manager is waiting or the view is
        // closing.
        button_start.OnClicked = () =>
        {
            if (isBreakDescTween)
            {
                StartDescTween();
                ChangeButtonStatus(true);
                isBreakDescTween = false;
            }
            else if (!customFormulaManager.isWaiting && !isClickClose)
            {
                customFormulaManager.Start(null);
            }
        };

        // With no active typewriter, pause stops manager playback. With one active, it removes the
        // effect, shows the start button and flags the break. The first condition requires no
        // active effect, so the two branches never both run.
        button_pause.OnClicked = () =>
        {
            if (!IsTypeWriteEffectActive && !customFormulaManager.isWaiting && !isClickClose)
            {
                customFormulaManager.Pause(true);
            }
            if (IsTypeWriteEffectActive)
            {
                RemoveTypeWriteEffect();
                ChangeButtonStatus(false);
                isBreakDescTween = true;
            }
        };

        SetRyLabelForIl8n("label_pause", "暂停", new string[0]);
        SetRyLabelForIl8n("label_start", "开始", new string[0]);
        SetRyLabelForIl8n("label_mc_name", RyAbsFrame.GetRyData<McDetailData>().GetCHNByAssest(CurrentFormula.McName), new string[0]);

        // Static watches; each must be removed with the same handler in CloseClean, or it would
        // keep calling this view after close.
        RyAbsFrame.StaticWatchEvent(EventCode.Logic_CustomFormulaDescBegin, OnDescBegin, null);
        RyAbsFrame.StaticWatchEvent(EventCode.Logic_CustomFormulaDescEnd, OnDescEnd, null);
        RyAbsFrame.StaticWatchEvent(EventCode.Logic_RequestViewCustomFormulaKillTypeWriteEffect, RequestViewCustomFormulaKillTypeWriteEffect, null);
        RyAbsFrame.StaticWatchEvent(EventCode.Logic_CustomFormulaAutoPlayed, OnAutoPlayed, null);
        RyAbsFrame.StaticWatchEvent(EventCode.Logic_CustomFormulaAutoPaused, OnAutpPaused, null);

        button_admin_change_status.OnClicked = () => widget_admin_change_status.gameObject.SetActive(true);

        // The image is optional; a null texture hides the image widget.
        var formulaImg = RyAbsFrame.GetRyData<ExtraData>().GetData<Texture>("SystemFromulaIMG");
        if (formulaImg == null)
        {
            texture_formula_img.gameObject.SetActive(false);
        }
        else
        {
            texture_formula_img.gameObject.SetActive(true);
            texture_formula_img.mainTexture = formulaImg;
        }

        RegisterAdmin();
    }

    protected override void RegisterDynamicEvent()
    {

    }

    protected override void RegisterExternalEvent()
    {

    }

    protected override void DrawFixedView()
    {
        label_formula_desc.text = CurrentFormula.Synopsis;
        label_formula_title.text = CurrentFormula.FormulaName;

        // Admin controls are enabled only when AdminMode equals 11; any other value leaves them
        // untouched here.
        if (RyAbsFrame.GetRyData<ExtraData>().GetData<int>("AdminMode") == 11)
        {
            button_admin_change_status.gameObject.SetActive(true);
            DrawAllAdminObj();
            isCurrentAdminMode = true;
        }
    }

    protected override void DrawDynamicView()
    {

    }

    /// <summary>
    /// Removes the five watches and resets the flags, so the next opening starts outside admin mode
    /// with no pending break.
    /// </summary>
    protected override void CloseClean()
    {
        RyAbsFrame.ExRemoveEvent(EventCode.Logic_CustomFormulaDescBegin, OnDescBegin, null);
        RyAbsFrame.ExRemoveEvent(EventCode.Logic_CustomFormulaDescEnd, OnDescEnd, null);
        RyAbsFrame.ExRemoveEvent(EventCode.Logic_RequestViewCustomFormulaKillTypeWriteEffect, RequestViewCustomFormulaKillTypeWriteEffect, null);
        RyAbsFrame.ExRemoveEvent(EventCode.Logic_CustomFormulaAutoPlayed, OnAutoPlayed, null);
        RyAbsFrame.ExRemoveEvent(EventCode.Logic_CustomFormulaAutoPaused, OnAutpPaused, null);

        isCurrentAdminMode = false;
        isBreakDescTween = false;
    }

    /// <summary>
    /// The second delegate runs when speech ends; it marks the voice as done and lets
    /// CombineDescAndVoice decide whether to fire the step callback.
    /// </summary>
    protected override void InitCompleted()
    {
        RyAbsFrame.GetRyManager<McCameraManager>().SetBackground("Formula_1", false);
        ScenePyraminx.Instance.ChangeToCustomFormula();

        RyAbsFrame.GetRyManager<RuntimeVoiceManager>().TryHangDelegate(
            () => RyDebuger.LogError("开始说话？？" + DateTime.Now),
            () =>
            {
                isVoiceDone = true;
                RyDebuger.LogError("说话完成触发combine函数");
                CombineDescAndVoice();
            });

        this.ExIssueEvent(EventCode.Logic_SetTouchEffectAble, true, null);
    }

    /// <summary>
    /// Clearing isClickClose lets a reopened view accept clicks again; any running runtime voice is
    /// asked to stop.
    /// </summary>
    protected override void CloseCompleted()
    {
        base.CloseCompleted();
        RyDebuger.LogError("充值！sfasdfa");
        isClickClose = false;
        this.ExIssueEvent(EventCode.Logic_RemoveRuntimVoice, null, null);
    }

    /// <summary>
    /// True only while a typewriter component exists and reports itself active.
    /// </summary>
    public bool IsTypeWriteEffectActive
    { get { return TypeWriterEffectTween != null && TypeWriterEffectTween.isActive; } }

    void JudgeIsAbleToClick(Action onClick)
    {
        if (isClickClose) { return; }

        if (IsTypeWriteEffectActive) { return; }

        if (onClick != null)
            onClick();
    }

    /// <summary>
    /// Shows the loading overlay first, then runs the close sequence as a coroutine through the
    /// frame.
    /// </summary>
    void OnClickReturn()
    {
        RyDebuger.LogError("退出响应");
        widget_loading.gameObject.SetActive(true);
        RyAbsFrame.StaticStartCoroutine(TryClose());
    }

    /// <summary>
    /// Waits 0.5 s and then one end of frame before marking the formula closed. The RequestSafeExit
    /// callback then picks the play-scene, main-scene or admin path, and each path removes an
    /// active typewriter before closing.
    /// </summary>
    IEnumerator TryClose()
    {
        yield return new WaitForSeconds(.5f);
        yield return new WaitForEndOfFrame();

        customFormulaManager.isOpen = false;
        isClickClose = true;


        customFormulaManager.RequestSafeExit(() =>
        {
            if (!isCurrentAdminMode)
            {

                // Coming from the play scene: restore the rotation, empty parent and camera, clear
                // the data, re-enable rotation, close, and switch back to the play scene and its
                // background.
                var isFromPlayScene = RyAbsFrame.GetRyData<ExtraData>().GetData<bool>("IsFormulaFromPlayScene");

                if (isFromPlayScene)
                {
                    mcRotateManager.BackToOriangle(true, RollBackType.DownLoadClassicFormula);
                    mcVisualManager.DestroyEmptyParent();
                    mcCameraManager.ReadOriginalCamera();
                    mcVisualManager.RequestSetEmptyParentRotation(Vector3.zero);
                    customFormulaManager.CleanData();
                    //rotate 开启
                    mcRotateManager.IsAllowStart = true;

                    if (IsTypeWriteEffectActive)
                    {
                        RemoveTypeWriteEffect();
                    }
                    CloseAndReturn();

                    ScenePyraminx.Instance.ChangeToPlay();
                    RyAbsFrame.GetRyManager<McCameraManager>().SetBackground("LevelSelect_Classisc");


                }
                else
                {
                    // Otherwise the depot view is told to show loading before the data is cleared
                    // and the main scene is entered.
                    this.ExIssueEvent(EventCode.View_RequestCustomFormulaDepotOpenLoading,null,null);

                    //为警示资源泄漏 不应该被固定调用
                    RyAbsFrame.GetRyManager<McCustomFormulaManager>().CleanData();
                    RyAbsFrame.GetRyManager<McVisualManager>().DestroyEmptyParent();

                    this.ExIssueEvent(EventCode.Scene_EnterMain,null,null);

                    if (IsTypeWriteEffectActive)
                    {
                        RemoveTypeWriteEffect();
                    }
                    CloseAndReturn();
                }
            }
            else
            {
                if (IsTypeWriteEffectActive)
                {
                    RemoveTypeWriteEffect();
                }
                OnAdminModeReturn();
            }
        });

    }

    /// <summary>
    /// The event data must be a TypeWriteEffectActionAndDesc. Without a callback, the text is shown
    /// at once with no effect or voice. With one, the typewriter starts, both done flags are
    /// cleared and voice is requested for the same text. The scroll bar appears only when the label
    /// is taller than the panel, e.g. 400 against 300.
    /// </summary>
    void OnDescBegin(RyEventData eventData)
    {
        isBindingScrollView = false;
        widget_desc.gameObject.SetActive(true);

        var data = eventData.Data as TypeWriteEffectActionAndDesc;
        if (data.OnTypeEffectFinish == null)
        {
            label_formula_step_desc.text = data.Desc;
        }
        else
        {
            TypeWriteEffectData = data;
            if (TypeWriteEffectData.OnTypeEffectFinish != null)
            {

                StartDescTween();
                isDescDone = false;
                isVoiceDone = false;

                RuntimeVoiceRequestInfo info = new RuntimeVoiceRequestInfo(TypeWriteEffectData.Desc, 1f,1f);
                this.ExIssueEvent(EventCode.Logic_RequestRuntimVoice, info, null);

            }
            label_formula_step_desc.text = TypeWriteEffectData.Desc;
            bool isScrollBarVisible = label_formula_step_desc.height > scroll_view_desc.panel.height;
            scroll_bar_vertical.gameObject.SetActive(isScrollBarVisible);
        }

    

    }

    /// <summary>
    /// Adds a new component at 10 characters per second, so a 50-character description takes about
    /// 5 s to type.
    /// </summary>
    void StartDescTween()
    {
        TypeWriterEffectTween = label_formula_step_desc.gameObject.AddComponent<TypewriterEffect>();
        TypeWriterEffectTween.charsPerSecond = 10;

        EventDelegate.Add(TypeWriterEffectTween.onFinished, OnDescTweenFinish);
    }

    /// <summary>
    /// Marks the text as done only for payloads that have a callback, then always removes the
    /// component.
    /// </summary>
    void OnDescTweenFinish()
    {
        if (TypeWriteEffectData.OnTypeEffectFinish != null)
        {
            isDescDone = true;
            CombineDescAndVoice();
        }
        RemoveTypeWriteEffect();
    }

    /// <summary>
    /// With runtime voice off, the callback fires at once. When CurrentRtVoiceIgnoreCombine is
    /// true, it returns without firing. Otherwise the later of the text and the voice triggers it;
    /// for example, text done at 5 s and voice at 7 s fires the callback at 7 s.
    /// </summary>
    void CombineDescAndVoice()
    {
        if (!runtimeVoiceManager.isOpenRuntimeVoice)
        {
            TypeWriteEffectData.OnTypeEffectFinish();
            return;
        }
        //特殊帧取消合并
        var isAllowTrigEvent = RyAbsFrame.GetRyData<ExtraData>().GetData<bool>("CurrentRtVoiceIgnoreCombine");

        if (isAllowTrigEvent){  return; }

        if (isDescDone && isVoiceDone)
        {
            TypeWriteEffectData.OnTypeEffectFinish();
        }
    }

    /// <summary>
    /// Unhooks the finish handler before destroying the component, so it cannot fire afterwards.
    /// Clearing the field makes IsTypeWriteEffectActive false. Callers check that an effect exists
    /// first.
    /// </summary>
    void RemoveTypeWriteEffect()
    {
        var isRemoved = EventDelegate.Remove(TypeWriterEffectTween.onFinished, OnDescTweenFinish);
        GameObject.Destroy(TypeWriterEffectTween);
        TypeWriterEffectTween = null;
        RyDebuger.LogError("移除特效" );
    }

    /// <summary>
    /// Kills DOTween tweens on the component and disables it, but keeps both the component and its
    /// finish handler attached.
    /// </summary>
    public void ForceClose()
    {
        if (TypeWriterEffectTween != null)
        {
            TypeWriterEffectTween.DOKill();
            TypeWriterEffectTween.enabled = false;
        }
    }

    void OnDescEnd(RyEventData eventData)
    {
        widget_desc.gameObject.SetActive(false);
    }

    /// <summary>
    /// The manager's auto-play and auto-pause events keep the start and pause buttons in step with
    /// playback.
    /// </summary>
    void OnAutoPlayed(RyEventData eventData)
    {
        ChangeButtonStatus(true);
    }
    void OnAutpPaused(RyEventData eventData)
    {
        ChangeButtonStatus(false);
    }

    /// <summary>
    /// 当Enter命令运行后，关闭代理打字效果，伴随网络回调
    /// </summary>
    /// <param name="eventData"></param>
    void RequestViewCustomFormulaKillTypeWriteEffect(RyEventData eventData)
    {
        if (IsTypeWriteEffectActive)
        {
            RemoveTypeWriteEffect();
        }
    }

    /// <summary>
    /// True shows pause and hides start; false does the reverse, so only one of the two is visible.
    /// </summary>
    public void ChangeButtonStatus(bool isStart)
    {
        button_start.gameObject.SetActive(!isStart);
        button_pause.gameObject.SetActive(isStart);
    }

    bool isBindingScrollView;


    /// <summary>
    /// Both are cleared for each described step in OnDescBegin; CombineDescAndVoice fires the step
    /// callback only when both are true.
    /// </summary>
    bool isDescDone;

    bool isVoiceDone;
}

/// <summary>
/// 回调必须要有数据决定是不是打字合成声音系统，如果没有数据默认false
/// </summary>
public class TypeWriteEffectActionAndDesc
{
    /// <summary>
    /// Text shown in the step label. A null OnTypeEffectFinish means plain display, with no
    /// typewriter and no voice.
    /// </summary>
    public string Desc;
    public System.Action OnTypeEffectFinish;

    public TypeWriteEffectActionAndDesc(string desc, Action onFinish = null)
    {
        Desc = desc;
        OnTypeEffectFinish = onFinish;
    }
}
