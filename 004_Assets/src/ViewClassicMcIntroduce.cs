/*
 * Shows the introduction for one classic model: its name, star difficulty, a short description in
 * the current language, and grids of control and structure entries. DrawFixedView reads all of
 * this from the single record the static level data returns for McName, and it also sends the
 * description out as a runtime voice request. On close, CloseClean saves the "never show again"
 * toggle in the same way ViewClassicLevelDetail does, but it uses the introduce flag instead of
 * the solve-idea flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Implement;
using Implement.View;
using Rycommon.Debug;
using Rycommon.Event;
using Velmelor.Enum;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.Il8n;
using Velmelor.Net;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.View;
using Velmelor.View.Ngui;
using Share_mc.Protocol;
using UnityEngine;

//经典关卡【具体描述】 

public class ViewClassicMcIntroduce : RyViewBase
{
    [ThreadStatic]
    private static ViewClassicMcIntroduce _instance;

    private ViewClassicMcIntroduce()
        : base("view_classic_mc_introduce",
            false, RyViewType.Normal, ImplViewId.ViewClassicMcIntroduce, ViewHasFixedType.Have, true, false, false)
    {
    }

    public static ViewClassicMcIntroduce Instance
    {
        // The instance is lazily created and kept per thread because the field is ThreadStatic.
        get { return (_instance ?? (_instance = new ViewClassicMcIntroduce())); }
    }

    private UILabel label_mc_name;
    private UILabel label_diffculty;
    private UILabel label_simple_desc;
    private UIScrollView scroll_view_mc_introduce;
    private Rygrid rygrid_introduce;
    private Rygrid rygrid_control;
    private UIToggle toggle_never_show_again;
    /// <summary>
    /// 模型名称
    /// </summary>
    private string McName;
    /// <summary>
    /// 返回按钮
    /// </summary>
    private RyUEButton button_return;

    #region UI基础函数
    protected override void InitData()
    {
        var ryData = Data as RyEventData;
        // The model asset name; the introduction record, the title and the saved flag are all
        // looked up by it.
        McName = ryData.Data as string;
    }

    protected override void InitExternalUiElement()
    {

    }

    protected override void InitFixdeElement()
    {
        label_mc_name = GetElement<UILabel>("label_mc_name");
        label_diffculty = GetElement<UILabel>("label_diffculty");
        label_simple_desc = GetElement<UILabel>("label_simple_desc");
        rygrid_introduce = GetElement<Rygrid>("rygrid_introduce");
        rygrid_control = GetElement<Rygrid>("rygrid_control");
        toggle_never_show_again = GetElement<UIToggle>("toggle_never_show_again");
        button_return = GetElement<RyUEButton>("button_return");
    }

    protected override void InitDynamicElement()
    {
       
    }


    protected override void RegisterFixedEvent()
    {
        SetRyLabelForIl8n("label_never_show_again","不再显示此窗口");
        SetRyLabelForIl8n("label_return","继续");
        SetRyLabelForIl8n("label_structure_title","结构介绍");
        SetRyLabelForIl8n("label_control_title","操作介绍");
		button_return.OnClicked = CloseAndReturn;

    }

    protected override void RegisterDynamicEvent()
    {
        
    }

    protected override void RegisterExternalEvent()
    {
        
    }

    
    protected override void DrawFixedView()
    {
        // The labels and both grids below all read from this one record.
        McStructureIntroduceWithLD infos = RyAbsFrame.GetRyData<StaticClassicLevelData>().GetMcInTroduce(McName);
        label_mc_name.text = McUsing.GetIl8N(RyAbsFrame.GetRyData<McDetailData>().GetCHNByAssest(McName));
        //难度描述
        string diffclutStr = string.Empty;
        for (int i = 0; i < infos.Diffculty; i++)
        {
            diffclutStr = diffclutStr + " ★";
        }
        // Each difficulty point adds " ★", and Remove(0,1) drops the leading space, so Diffculty 3
        // gives "★ ★ ★". Diffculty must be at least 1, because Remove on an empty string throws.
        // The star text is wrapped in NGUI colour markup.
        label_diffculty.text = McUsing.GetIl8N("难度：{0}",string.Format("[FFF001FF]{0}[-]", diffclutStr.Remove(0,1)));

        // The Chinese version shows ExtraCHN, and any other language shows ExtraENG.
        label_simple_desc.text = RyAbsFrame.GetRyModule<RyAbsIl8NModule>().CurrentVersion == RyIl8nVersion.Chinese ? infos.ExtraCHN : infos.ExtraENG;

        //创建文本阅读器
        RuntimeVoiceRequestInfo info = new RuntimeVoiceRequestInfo(label_simple_desc.text, 1, 1);
        // The description text on screen is also sent as a Logic_RequestRuntimVoice event.
        this.ExIssueEvent(EventCode.Logic_RequestRuntimVoice,info);
        //初始化操作介绍
        SetRyGrid(infos.ControlList.List, rygrid_control, "button_control_detail_cell");
        //初始化知识介绍
        SetRyGrid(infos.StructureList.List, rygrid_introduce, "button_introduce_detail_cell");

        // The toggle starts unchecked when the view is drawn.
        toggle_never_show_again.startsActive = false;

    }
    

    protected override void DrawDynamicView()
    {
      
    }

    protected override void CloseClean()
    {
        // True when the player ticked "never show again".
        bool curValue = toggle_never_show_again.value;
        bool oldValue = RyAbsFrame.GetRyData<StaticClassicLevelData>().isIntroduce(McName);

        var data = RyAbsFrame.GetRyData<ExtraData>().GetData<PacketTData>("LevelSelectOpenOthersView");
        if (data != null)
        {
            var solve = data.GetData<bool>("Solve");
            var introduces = data.GetData<bool>("Introduces");
            // Auto-rotate runs only when the stored flags say Introduces was set and Solve was
            // not, which is the mirror of the level detail view.
            if (solve == false && introduces)
            {
                SceneSelectLevel.Instance.DoAutoRotateEffect();
            }
        }
        
        /*
         * 与记录的设置不同 发送修改数据的协议
         * */
        if (oldValue == curValue)
        {
            // Sent only when the stored introduce flag equals the toggle, and the value sent is
            // its negation: a stored false with an unticked toggle sends introduce true.
            RyAbsProtocol.Init(McLogicCode.User_SetClassicPopMcDescShowState)
                .AppendData("introduce", !curValue)
                .AppendData("mcName", McName)
                .Reset(true)
                .SendProtocol((RyAbsProtocol p) =>
                {
                    // The log text reports whether the introduction will be shown ("展示") or hidden
                    // ("不展示") from now on.
                    RyDebuger.LogError("当前这个介绍设置为：" + (!curValue ? "展示" : "不展示"));
                });
        }
    }

    #endregion

    /// <summary>
    /// 设置模板grid
    /// </summary>
    private void SetRyGrid(List<McStructureIntroduce> list, Rygrid grid , string buttonName)
    {
        // Uses the same prefab name for both template slots; this method serves both the control
        // grid and the structure grid.
        grid.SetTemplate(list, buttonName, buttonName);
        List<Transform> gameObjects = grid.GetEffectiveChildsList;
		foreach (McClassicIntroduceCell cell in
			from son in gameObjects select son.gameObject.AddComponent<McClassicIntroduceCell>())
		{
			// Each effective child gets a new McClassicIntroduceCell initialised with this view's
			// root name.
			cell.Init(ViewRoot.name);
		}
    }
}
