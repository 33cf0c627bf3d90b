/*
 * Pops up a notice of a newly unlocked cube, with one button that closes it. All labels are set
 * from i18n keys in RegisterFixedEvent, while InitData and both draw hooks are empty.
 */
using Rycommon.Event;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.View;
using Velmelor.View.Ngui;
using System;
using Implement.Mc;
using Implement.View;

public class ViewGetNewMc : RyViewBase
{
    /// <summary>
    /// Per-thread lazily created instance, returned by Instance.
    /// </summary>
    [ThreadStatic]
    static ViewGetNewMc m_Instance;
    RyUEButton button_ensure;
    UILabel label_get_new_mc;

    public ViewGetNewMc()
        : base("view_get_new_mc", false,
                RyViewType.Popup,
                ImplViewId.ViewGetNewMc, ViewHasFixedType.Ignore)
    {
    }



    public static ViewGetNewMc Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new ViewGetNewMc();
            }
            return m_Instance;
        }
    }









    protected override void InitData()
    {

       
        
    }

    protected override void InitExternalUiElement()
    {
    }

    protected override void InitFixdeElement()
    {
        button_ensure = GetElement<RyUEButton>("button_ensure");
        
      
    }

    protected override void InitDynamicElement()
    {
    }

    protected override void RegisterFixedEvent()
    {
        SetRyLabelForIl8n("label_message_title", "恭喜你");
        SetRyLabelForIl8n("label_click_screen_contine", "点击屏幕继续");
        // The cube name is translated first and given a leading space, then passed as the {0}
        // argument of the format key.
        string value = $" {McUsing.GetIl8N("斜转立方体") }";
        SetRyLabelForIl8n("label_get_new_mc", "解锁新魔方:{0}",value);
        // The button only closes the popup and returns to the previous view.
        button_ensure.OnClicked = CloseAndReturn;
    }

    protected override void RegisterDynamicEvent()
    {
    }

    protected override void RegisterExternalEvent()
    {
    }

    protected override void DrawFixedView()
    {
        
    }


    protected override void DrawDynamicView()
    {
        
    }

}
