/*
 * Shows a top-level dialog for a locked model: its price and an unlock condition. Button presses
 * go to the callbacks in the BuyMcDialogInfo carried by the event data. The "mc_skewb_cube" model
 * gets a share button whose completion runs OnShareSuccess. Other models show the level of the
 * first title row whose English award name matches, or hide the message if there is none. OK
 * closes and runs OnSuccess, return runs the optional OnClickOK and closes, and a root click also
 * runs the optional OnClickWidgetRoot.
 */
using System;
using System.Linq;
using static Com.Dorvilio.Model.McProtobufMessage;
using Implement.View;
using Rycommon.Debug;
using Rycommon.Event;
using Velmelor.Enum;
using Velmelor.Frame;
using Velmelor.Il8n;
using Velmelor.Net;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.View;
using Velmelor.View.Ngui;
using UnityEngine;

public class ViewBuyMcDialog : RyViewBase
{
    [ThreadStatic]
    private static ViewBuyMcDialog m_Instance;

    static ViewBuyMcDialog()
    {
    }
    private ViewBuyMcDialog()
        : base("view_buy_mc_dialog", false, RyViewType.Top, ImplViewId.ViewBuyMcDialog,
            ViewHasFixedType.Ignore,
            false, true, false)
    {
    }

    public static ViewBuyMcDialog Instance
    {
        // The instance is lazily created and kept per thread because the field is ThreadStatic.
        get { return (m_Instance ?? (m_Instance = new ViewBuyMcDialog())); }
    }
    private BuyMcDialogInfo dialogInfo;



    #region 界面元素
    #region 固定
    private RyUEButton button_ok;
    private RyUEButton button_return;
    private RyUEButton button_share_now;
    private UILabel label_intellect_count;
    private UILabel label_message;


    private UISprite sprite_intellect;
    #endregion
    #endregion

    #region UI基础函数
    protected override void InitData()
    {
        RyEventData eventData = Data as RyEventData;
        // Every draw and click handler below reads dialogInfo, so the event data has to carry a
        // BuyMcDialogInfo.
        dialogInfo = eventData.GetEventData<BuyMcDialogInfo>();
    }

    protected override void InitExternalUiElement()
    {
    }

    protected override void InitFixdeElement()
    {
        button_share_now = GetElement<RyUEButton>("button_share_now");
        button_ok = GetElement<RyUEButton>("button_ok");
        button_return = GetElement<RyUEButton>("button_return");
        label_intellect_count = GetElement<UILabel>("label_intellect_count");
        label_message = GetElement<UILabel>("label_message");
        


        sprite_intellect = GetElement<UISprite>("sprite_intellect");
    }


    protected override void InitDynamicElement()
    {
    }


    protected override void RegisterFixedEvent()
    {
        button_ok.OnClicked = OnClickOk;
        button_return.OnClicked = OnClickReturn;
    }

    protected override void RegisterDynamicEvent()
    {
    }

    protected override void RegisterExternalEvent()
    {
    }


    protected override void DrawFixedView()
    {
        SetRyLabelForIl8n("label_title","未解锁");
        SetRyLabelForIl8n("label_share_now", "立即分享");
        var list = RyAbsFrame.GetRyData<StaticMcTitleData>().McTitleList;
        SetRyLabelForIl8n("label_return", "确定");
        SetRyLabelForIl8n("label_ok", "立即解锁");
        // Shows the price with an "X " prefix; a price of 30 becomes "X 30".
        label_intellect_count.text = "X " + dialogInfo.mcInfo.Price;
        sprite_intellect.gameObject.SetActive(true);
        if (dialogInfo.mcInfo.McName.Equals("mc_skewb_cube"))
        {
            // Only this branch activates the share button and wires its click handler.
            button_share_now.gameObject.SetActive(true);
            button_share_now.OnClicked = OnClickShare;
            SetRyLabelForIl8n("label_message", "解锁条件：分享");
        }
        else
        {
            // Matches the title table's English award name against the model name; the first
            // match's Index is shown as the required level.
            LD_McTitleTable mc = list.FirstOrDefault((LD_McTitleTable item) => { return item.McAwardENG.Equals(dialogInfo.mcInfo.McName); });
            if (mc != null)
            {
                SetRyLabelForIl8n("label_message", "解锁条件：等级{0}", mc.Index.ToString());
            }
            else
            {
                label_message.gameObject.SetActive(false);
            }
           
        }


    }

    protected override void DrawDynamicView()
    {
    }

    #endregion


    private void OnClickShare()
    {
        // The share image is chosen by language: the Chinese version uses 1_Chinese.jpg, and any
        // other language uses 1_English.jpg, both under persistentDataPath/ThirdShare/Img/.
        string avatarPath = Application.persistentDataPath + "/ThirdShare/Img/";
        RyIl8nVersion version = RyAbsFrame.GetRyModule<RyAbsIl8NModule>().CurrentVersion;
        string imgPath = avatarPath + (version == RyIl8nVersion.Chinese ? "1_Chinese.jpg" : "1_English.jpg");
        ShareSdkUtil.Init();
        ShareSdkUtil.Insatnce.ExecuteShare(imgPath,
            () =>
            {
                // The completion callback closes once more before it runs OnShareSuccess, which
                // the BuyMcDialogInfo constructor leaves unset.
                CloseAndReturn();
                dialogInfo.OnShareSuccess();
            });
        // The dialog closes right after the share is started, without waiting for the completion
        // callback.
        CloseAndReturn();
    }

    private void OnClickOk()
    {
        // The dialog closes first, then OnSuccess runs; unlike the other callbacks it is invoked
        // without a null check, so it must be set.
        CloseAndReturn();
        dialogInfo.OnSuccess();
    }

    private void OnClickReturn()
    {
        // OnClickOK is optional; when it is null, the return button only closes the dialog.
        if (dialogInfo.OnClickOK != null)
        {
            dialogInfo.OnClickOK();
        }
        CloseAndReturn();
    }

    protected override void OnClickWidgetRoot()
    {
        // Base root-click handling runs first, then the optional caller callback.
        base.OnClickWidgetRoot();
        if (dialogInfo.OnClickWidgetRoot != null)
        {
            dialogInfo.OnClickWidgetRoot();
        }
    }
}
