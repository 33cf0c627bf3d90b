/*
 * Shows one system mail, received as a DtoSystemMail inside the RyEventData given when the view
 * opens. DrawFixedView picks a gift or no-gift layout via McUsing.isHasAward and fills the title
 * and body through McUsing.TryGetIl8nContentFromJson. For a mail not yet BeenRead, the ensure
 * button deletes it when there is no award or claims the award when there is one; each request
 * closes the view through its callback. For a read mail it just closes. The gift layout fills a
 * grid with MailGiftCell items and re-checks anchoring one frame later.
 */
using Velmelor.View;
using System;
using System.Collections;
using System.Collections.Generic;
using Rycommon.Event;
using Velmelor.Frame;
using Rycommon.BaseType;
using UnityEngine;
using Velmelor.Enum;
using Implement;
using Velmelor.Extend;
using Implement.View;
using Share_mc.Protocol;
using Velmelor.View.Ngui;
using Velmelor.Manager;
using Implement.Mc.AbsBaseClass;
using Rycommon.Debug;
using Rycommon;
using Share_mc;
using Velmelor.UIExtendFrame.Ngui;
using static Com.Dorvilio.Model.McProtobufMessage;
/// <summary>
/// 通过event的方式传送服务器邮件信息
/// </summary>
public class ViewSystemMailContent : RyViewBase
{
    /// <summary>
    /// Per-thread lazy singleton; the private constructor makes Instance the only way to create the
    /// view.
    /// </summary>
    [ThreadStatic]
    private static ViewSystemMailContent _instance;

    #region ngui

    private UILabel label_mail_content;
    private UILabel label_mail_title;
    private UILabel label_ensure;
    private UILabel label_title;
    private UISprite sprite_background;
    private UISprite sprite_left;
    private UISprite sprite_background_out_line;

    //三按钮
    private RyUEButton button_close;
    private RyUEButton button_ensure;
    private RyUEButton button_reply;

    private UIScrollView scroll_view_content;
    private UIWidget widget_content;
    private UIWidget widget_gift;

    private Rygrid rygrid_gift;
    #endregion

    /// <summary>
    /// 数据
    /// </summary>
    DtoSystemMail dtoMail;

    /// <summary>
    /// Resolved when the instance is constructed and used for the award request; DeleteMail fetches
    /// the mail data again itself.
    /// </summary>
    AbsMailData mailData = RyAbsFrame.GetRyData<AbsMailData>();

    private ViewSystemMailContent() : base("view_mail_content", false, RyViewType.Normal, ImplViewId.ViewSystemMailContent, ViewHasFixedType.Have, false, true) { }

    public static ViewSystemMailContent Instance
    {
        get
        {
            return _instance ?? (_instance = new ViewSystemMailContent());
        }
    }

    protected override void InitData()
    {
        RyEventData eventData = Data as RyEventData;
        // Data must be an RyEventData wrapping a DtoSystemMail; with any other Data payload
        // dtoMail is null, and every later draw and click reads it.
        this.dtoMail = eventData.Data as DtoSystemMail;
    }

    protected override void InitExternalUiElement()
    {
    }

    protected override void InitFixdeElement()
    {
        label_mail_content = GetElement<UILabel>("label_mail_content");
        label_mail_title = GetElement<UILabel>("label_mail_title");
        label_ensure = GetElement<UILabel>("label_ensure");
        sprite_background = GetElement<UISprite>("sprite_background");
        sprite_left = GetElement<UISprite>("sprite_left");
        sprite_background_out_line = GetElement<UISprite>("sprite_background_out_line");
        button_close = GetElement<RyUEButton>("button_close");
        button_ensure = GetElement<RyUEButton>("button_ensure");
        button_reply = GetElement<RyUEButton>("button_reply");
        widget_content = GetElement<UIWidget>("widget_content");
        widget_gift = GetElement<UIWidget>("widget_gift");
        scroll_view_content = GetElement<UIScrollView>("scroll_view_content");

        rygrid_gift = GetElement<Rygrid>("rygrid_gift");

    }

    protected override void InitDynamicElement()
    {
    }

    protected override void RegisterFixedEvent()
    {
        button_ensure.OnClicked = OnClickEnsure;
   
        // Closing returns without changing the mail's status.
        button_close.OnClicked = CloseAndReturn;
    }

    protected override void RegisterDynamicEvent()
    {
    }

    protected override void RegisterExternalEvent()
    {
    }

    protected override void DrawFixedView()
    {
        // The reply button is hidden in both layouts.
        button_reply.gameObject.SetActive(false);

        if (!(McUsing.isHasAward(dtoMail)))
        {
            this.OnNoGift();
        }
        else
        {
            this.OnHaveGift();
        }

        this.SetRyLabelForIl8n("label_title", "系统邮件");

        this.SetRyLabelForIl8n("label_mail_title_tip", "标题");
        this.SetRyLabelForIl8n("label_mail_content_tip", "内容");

        this.label_mail_title.text = McUsing.TryGetIl8nContentFromJson(dtoMail.Title);
        this.label_mail_content.text = McUsing.TryGetIl8nContentFromJson(dtoMail.Desc);

    }
    protected override void DrawDynamicView()
    {
    }

    protected override void CloseClean()
    {
    }

    #region 

    private void OnClickEnsure()
    {
        // Status is a byte, so the enum is cast for comparison. Unread with no award deletes,
        // unread with an award claims, and read mail only closes.
        if (dtoMail.Status != (byte)McMailStatus.BeenRead)
        {
            if (!(McUsing.isHasAward(dtoMail)))
            {
                this.DeleteMail();
            }
            else
            {
                this.OnGetAward();
            }
        }
        else
        {
            this.CloseAndReturn();
        }
    }


    /// <summary>
    /// 尝试删除邮件
    /// </summary>
    private void DeleteMail()
    {
        RyAbsFrame.GetRyData<AbsMailData>().RequestDeleteSystemMail( dtoMail, CloseAndReturn);
    }

    private void OnHaveGift()
    {
        widget_gift.gameObject.SetActive(true);
        
        // The gift layout uses a background height of 542, against 636 without gifts; the ensure
        // label reads claim or close depending on read state.
        sprite_background.height = 542;

        if (dtoMail.Status != (byte)McMailStatus.BeenRead)
        {
            label_ensure.text = McUsing.GetIl8N("领取");

        }
        else
        {
            label_ensure.text = McUsing.GetIl8N("关闭");
        }

        List<MailGiftData> dataList = McUsing.CreatMailGiftDataList(dtoMail);

        //这句话放在模版设置的前面，否则会导致：鬼知道为什么，反正会造成各种异常
        sprite_left.gameObject.SetActive(false);

        rygrid_gift.SetTemplate<MailGiftData>(dataList, "button_mail_gift_cell", "button_mail_gift_cell");

        List<Transform> childList = rygrid_gift.GetEffectiveChildsList;

        for (int i = 0; i < childList.Count; i++)
        {
            Transform child = childList[i];

            // Each effective child gets a new MailGiftCell initialised with the view root name.
            MailGiftCell mailGiftCell = child.gameObject.AddComponent<MailGiftCell>();

            mailGiftCell.Init(ViewRoot.name);

        }

        // Started through RyAbsFrame so the coroutine runs on the frame's behaviour.
        RyAbsFrame.StaticStartCoroutine(this.CancelAnchor());
    }

    private IEnumerator CancelAnchor()
    {
        // Waiting for the end of the frame lets the label size and the gift widget's anchor settle
        // before they are read.
        yield return new WaitForEndOfFrame();

        float temp = label_mail_content.localSize.y + rygrid_gift.cellHeight + Mathf.Abs(widget_gift.topAnchor.absolute);

        RyDebuger.LogError(string.Format("总数：{0},{1} ,{2},{3}", temp, label_mail_content.localSize.y,rygrid_gift.cellHeight,Mathf.Abs(widget_gift.topAnchor.absolute)));

        // When the content is at least as tall as the scroll panel, the gift widget's anchor is
        // removed and it is placed at a fixed y of -350, with the outline height set to 840.
        if (label_mail_content.localSize.y >= scroll_view_content.panel.height)
        {
            //解除锚点
            GameObject noAnchorTarget = null;
            widget_gift.SetAnchor(noAnchorTarget);

            widget_gift.transform.localPosition = new Vector3(0f, -350f, 0f);

            sprite_background_out_line.height = 840;

            
        }
    }

    /// <summary>
    /// The content widget is shown and the gift widget hidden; the ensure label reads delete.
    /// </summary>
    private void OnNoGift()
    {
        widget_gift.gameObject.SetActive(false);
        widget_content.gameObject.SetActive(true);

        sprite_left.gameObject.SetActive(false);

        sprite_background.height = 636;

        label_ensure.text = McUsing.GetIl8N("删除");
    }

    private void OnBeenReadBefore()
    {
        label_ensure.text = McUsing.GetIl8N("确定");

    }

    private void OnGetAward()
    {
        //插入领取时
        mailData.RequestSystemMailGetAward( dtoMail,  CloseAndReturn);
    }

    #endregion


}
