/*
 * Shows the confirmation panel for a fight: it takes the asset name passed in at open, looks up
 * that entry's fight cost in McDetailData, and shows the intellect spent and the intellect won on
 * a victory.
 */
using Implement;
using Implement.Mc.AbsBaseClass;
using Implement.View;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.View;
using Velmelor.View.Ngui;
using Rycommon.Event;

/// <summary>
///  对手是玩家
/// </summary>
public class ViewPlayTargetFight : RyViewBase
{
    private ViewPlayTargetFight() : base("view_play_target_fight", false,
        RyViewType.Normal, ImplViewId.ViewPlayTargetFight,ViewHasFixedType.NotHave,false,true, false)
    { }

    [System.ThreadStatic] private static ViewPlayTargetFight _instance;

    public static ViewPlayTargetFight Instance
    {
        get
        {
            return _instance ?? (_instance = new ViewPlayTargetFight());
        }
    }

    UILabel label_desc;
    RyUEButton button_return;

    private string McName;

    /// <summary>
    /// Expects a RyEventData whose Data is the asset name string; any other payload makes the cast
    /// throw.
    /// </summary>
    protected override void InitData()
    {
        RyEventData ryData = Data as RyEventData;
        McName = (string)ryData.Data;

    }

    protected override void InitExternalUiElement() { }

    protected override void InitFixdeElement()
    {
        label_desc = GetElement<UILabel>("label_desc");

        button_return = GetElement<RyUEButton>("button_return");
    }

    protected override void InitDynamicElement() { }

    /// <summary>
    /// Captions are set here, during event registration, rather than in DrawFixedView.
    /// </summary>
    protected override void RegisterFixedEvent()
    {
        SetRyLabelForIl8n("label_target_title",
            "对战", new string[] { });
        SetRyLabelForIl8n("label_return",
            "朕知道了", new string[] { });

        button_return.OnClicked = OnClickWidgetRoot;
    }
    protected override void RegisterDynamicEvent() { }

    protected override void RegisterExternalEvent() { }

    protected override void DrawFixedView()
    {

        var info=RyAbsFrame.GetRyData<McDetailData>().GetMccInfo(McName);

        // The reward is twice the cost minus one, so a cost of 10 shows 10 spent and 19 won.
        label_desc.text=McUsing.GetIl8N("发起该局对战，你将花费{0}智力\n如果对战胜利，将获得{1}智力奖励",new string[]{
            (info.FightIntellectExpend).ToString(),
            (info.FightIntellectExpend*2-1).ToString(),
        });

    }
    protected override void DrawDynamicView() { }

}
