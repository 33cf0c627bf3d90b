/*
 * Shows the level list for one classic model, whose asset name arrives as the event data string.
 * The player can start an unlocked level, and the "never show again" toggle is saved when the view
 * closes. SetRyGrid fills the grid with the static level rows whose AssetName matches. A click
 * checks the level against SceneSelectLevel's Max + 1, sends level and stamina requests, and
 * enters play if stamina suffices. InitCompleted registers an Active handler that centres the grid
 * on the current level, and CloseClean may trigger the scene's auto-rotate.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using static Com.Dorvilio.Model.McProtobufMessage;
using Implement;
using Implement.View;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.Il8n;
using Velmelor.UIExtendFrame.Ngui;
using Rycommon.Debug;
using Rycommon.Event;
using Velmelor.Enum;
using Velmelor.Net;
using Velmelor.View;
using Velmelor.View.Ngui;
using Share_mc.Protocol;
using UnityEngine;


/*
 * 关卡详情
 * */
public class ViewClassicLevelDetail : RyViewBase
{
    [ThreadStatic]
    private static ViewClassicLevelDetail _instance;

    private ViewClassicLevelDetail()
        : base("view_classic_level_detail",
            false, RyViewType.Normal, ImplViewId.ViewClassicLevelDetail, ViewHasFixedType.Have, true, false, false)
    {
    }

    public static ViewClassicLevelDetail Instance
    {
        // The instance is lazily created and kept per thread because the field is ThreadStatic.
        get { return (_instance ?? (_instance = new ViewClassicLevelDetail())); }
    }



    private UILabel label_mc_name;
    private UIScrollView scroll_view_level_introduce;
    private Rygrid rygrid_introduce;
    private UIToggle toggle_never_show_again;
    private UICenterOnChild UICenterOnChild_introduce;
    /// <summary>
    /// 模型名称
    /// </summary>
    private string McName;
    /// <summary>
    /// 返回按钮
    /// </summary>
    private RyUEButton button_return;

    public List<LD_ClassicLevelTable> GridDataList; 

    protected override void InitData()
    {
        var ryData = Data as RyEventData;
        // The model asset name; the grid rows, the title and the saved flag are all looked up by
        // it.
        McName = ryData.Data as string;
    }

    protected override void InitExternalUiElement()
    {
      
    }

    protected override void InitFixdeElement()
    {
        label_mc_name = GetElement<UILabel>("label_mc_name");
        button_return = GetElement<RyUEButton>("button_return");
        scroll_view_level_introduce = GetElement<UIScrollView>("scroll_view_level_introduce");
        rygrid_introduce = GetElement<Rygrid>("rygrid_introduce");
        // The centring component is read from the same "rygrid_introduce" object as the grid
        // itself.
        UICenterOnChild_introduce = GetElement<UICenterOnChild>("rygrid_introduce");
        toggle_never_show_again = GetElement<UIToggle>("toggle_never_show_again");
    }

    protected override void InitDynamicElement()
    {
    }


    protected override void RegisterFixedEvent()
    {
        SetRyLabelForIl8n("label_never_show_again","不再显示此窗口");
        SetRyLabelForIl8n("label_return", "继续");
        button_return.OnClicked = CloseAndReturn;
        // Centring is kept off here and is only switched on briefly inside TryMidCurrentLevel.
        UICenterOnChild_introduce.enabled = false;
    }

    protected override void RegisterDynamicEvent()
    {
       
    }

    protected override void RegisterExternalEvent()
    {
      
    }

    protected override void DrawFixedView()
    {
        label_mc_name.text = McUsing.GetIl8N(RyAbsFrame.GetRyData<McDetailData>().GetCHNByAssest(McName));
        // The toggle starts unchecked when the view is drawn.
        toggle_never_show_again.startsActive = false;
        SetRyGrid();

    }

    protected override void DrawDynamicView()
    {
        
    }

    /// <summary>
    /// 界面销毁时 关卡解决思路  检查一遍设置情况
    /// </summary>
    protected override void CloseClean()
    {
        // True when the player ticked "never show again".
        bool curValue = toggle_never_show_again.value;
        bool oldValue = RyAbsFrame.GetRyData<StaticClassicLevelData>().isSolveIdea(McName);
        var data = RyAbsFrame.GetRyData<ExtraData>().GetData<PacketTData>("LevelSelectOpenOthersView");
        if (data != null)
        {
            var solve = data.GetData<bool>("Solve");
            var introduces = data.GetData<bool>("Introduces");
            // Auto-rotate runs only when the stored flags say Solve was set and Introduces was
            // not; ViewClassicMcIntroduce checks the mirror case.
            if (introduces == false && solve)
            {
                SceneSelectLevel.Instance.DoAutoRotateEffect();
            }
        }


        /*
         * 与记录的设置不同 发送修改数据的协议
         * */
        if (oldValue == curValue)
        {
            // Sent only when the stored flag equals the toggle, and the value sent is its
            // negation: a stored true with a ticked toggle sends solveidea false, and a stored
            // false with an unticked toggle sends solveidea true.
            RyAbsProtocol.Init(McLogicCode.User_SetClassicPopMcDescShowState)
                .AppendData("solveidea", !curValue)
                .AppendData("mcName", McName)
                .Reset(true)
                .SendProtocol((RyAbsProtocol p) =>
                {
                    // The log text reports whether the detail window will be shown ("展示") or
                    // hidden ("不展示") from now on.
                    RyDebuger.LogError("当前这个关卡详情设置为：" + (!curValue?"展示":"不展示"));
                });
        }
    }
    protected override void InitCompleted()
    {

        // Without the scene's level data no Active handler is registered, so the grid is never
        // auto-centred.
        if (SceneSelectLevel.Instance.dtoMcLevel == null)
        {
            RyDebuger.LogError("选关的数据是空的");
            return;
        }
        AddLifeEventHandle(RyViewLifeEventType.Active, (IRyViewBase iRyViewBase) =>
        {
            RyDebuger.LogError("激活生命周期触发");
            // Current is read each time the view becomes active, so centring follows the latest
            // selected level.
            RyAbsFrame.StaticStartCoroutine(TryMidCurrentLevel(SceneSelectLevel.Instance.dtoMcLevel.Current));
        }, 1);
    }

    /// <summary>
    /// 解决思路试图布局
    /// </summary>
    private void SetRyGrid()
    {
        //数据
        GridDataList = RyAbsFrame.GetRyData<StaticClassicLevelData>().allClassicLevelData.FindAll(table => table.AssetName.Equals(McName));

        //按钮模板
        rygrid_introduce.SetTemplate(GridDataList, "button_classic_level_solve_idea_cell", "button_classic_level_solve_idea_cell");
        //点击事件
        rygrid_introduce.OnItemClick = OnItemClick;

		// Adds a ClassicLevelSolveIdeaCell to each effective child and initialises it with this
		// view's root name.
		List<Transform> gameObjects = rygrid_introduce.GetEffectiveChildsList;
		foreach (ClassicLevelSolveIdeaCell scene in 
			from son in gameObjects select son.gameObject.AddComponent<ClassicLevelSolveIdeaCell>())
		{
			scene.Init(ViewRoot.name);
		}
    }

	private void OnItemClick(GridItemBase itemBase)
    {
        var levelData = itemBase.data as LD_ClassicLevelTable;
        // The log repeats the unlock test below so that clicks can be traced.
        RyDebuger.LogError(string.Format("点击了关卡：【{0}】,解锁情况：【{1}】", levelData.LevelId, levelData.LevelId <= SceneSelectLevel.Instance.dtoMcLevel.Max + 1));
        this.ExIssueEvent(RyEventCode.SoundEffect_Play, "soundeffect_click_new");
        // A level is playable up to one past the highest reached; with Max 4, LevelId 5 opens and
        // 6 shows the "关卡未解锁" tip.
        if (levelData.LevelId <= SceneSelectLevel.Instance.dtoMcLevel.Max + 1)
        {
            // The view closes before any request is sent.
            CloseAndReturn();
            var mcInfo = new DtoPass();
            mcInfo.LevelIndex = levelData.LevelId;
            mcInfo.McName = levelData.AssetName;
            mcInfo.Nationality = RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend.Nationality;
            // The level update, last level and plane are all set before the stamina result is
            // known.
            RyAbsFrame.GetRyManager<McLevelManager>().SendUpdateLevel(mcInfo);
            SceneSelectLevel.Instance.SetLastLevel(levelData.LevelId);
            var maxLevel = RyAbsFrame.GetRyData<StaticClassicLevelData>().GetMaxLevelIndex(levelData.AssetName);
            // Passes the clicked level and this model's highest level index, with a zero third
            // argument and the classic pass type.
            RyAbsFrame.GetRyManager<McLevelManager>().SetPlane(levelData.LevelId, maxLevel, 0, PassLevelType.Classisc);
            McLevelDataInfo levelInfo = new McLevelDataInfo(levelData.AssetName,PassLevelType.Classisc,levelData.LevelId, McLoadType.Normal);
            // On success, the reply's user extend replaces the local one, then loading and
            // Scene_EnterPlay with levelInfo are issued; both failure callbacks show the same
            // "没有足够体力" dialog.
            RyAbsFrame.GetRyManager<McLevelManager>().SendStaminaProtocol(mcInfo, (RyAbsProtocol s) =>
            {
                RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend = s.GetMessage<DtoUserExtend>();
                RyAbsFrame.StaticIssueEvent(RyEventCode.View_CreateLoading);
                RyAbsFrame.StaticIssueEvent(EventCode.Scene_EnterPlay,levelInfo);
            }, () =>
            {
                this.CreateDialogView("没有足够体力", null, null, null, true, false, true);
            }, () =>
            {
                this.CreateDialogView("没有足够体力", null, null, null, true, false, true);
            });
        }
        else
        {
            this.ExIssueEvent(RyEventCode.View_CreateFloatTip, "关卡未解锁");
        }
    }

    /// <summary>
    /// 用来确保 每次在进来的时候 都能定位到 any到它中间
    /// </summary>
    IEnumerator TryMidCurrentLevel(int level)
    {
		// Finds the cell whose LevelIndex equals level; the result stays null when no row has that
		// index.
		List<ClassicLevelSolveIdeaCell> cellList = rygrid_introduce.GetChildrensCell<ClassicLevelSolveIdeaCell>();
        var single = cellList.Find((ClassicLevelSolveIdeaCell cell) => cell.LevelIndex==level);
        UICenterOnChild_introduce.enabled = true;
        // CenterOn runs only after an end-of-frame wait; centring is then switched off again
        // whether or not a cell matched.
        yield return new WaitForEndOfFrame();
        if (single != null)
        {
            UICenterOnChild_introduce.CenterOn(single.transform);
        }
        UICenterOnChild_introduce.enabled = false;
    }
}
