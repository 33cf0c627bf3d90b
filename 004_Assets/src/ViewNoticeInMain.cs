/*
 * Steps through the current notices one at a time, with each tap on the root showing the next, and
 * after the last one hands off to the activity view. InitData keeps only notices with positive
 * weight, and InitCompleted shows the first. NextTexture fills either a texture or a text-only
 * panel, sets the title and detail button, and starts a scale tween; taps are ignored while that
 * tween plays. CurrentNoticeIndex is shared by NextTexture and OnClickContent and is reset in
 * CloseClean.
 */
using System;
using Velmelor.View.Ngui;
using Velmelor.UIExtendFrame.Ngui;
using Implement;
using Implement.Mc.AbsBaseClass;
using Implement.View;
using System.Collections.Generic;
using System.Linq;
using Velmelor.Frame;
using UnityEngine;
using DG.Tweening;
using Rycommon;
using static Com.Dorvilio.Model.McProtobufMessage;
using Rycommon.Event;
using Velmelor.Extend;
using Velmelor.View;

public class ViewNoticeInMain : RyViewBase
{
    /// <summary>
    /// Starts at -1 so the first NextTexture call lands on index 0.
    /// </summary>
    private int CurrentNoticeIndex = -1;
    [ThreadStatic]
    private static ViewNoticeInMain _instance;
    private UILabel label_title;
    private UITexture texture_background;
    private RyUEButton button_content;
    private List<LocalNotice> NoticeList;
    private UIWidget widget_pure_writing;
    private UILabel label_pure_desc;
    private ViewNoticeInMain() : base("view_notice_in_main", false, RyViewType.Normal, ImplViewId.ViewNoticeInMain)
    {
    }
    private const float AnimTime = 0.3f;
    private Tweener Anim;

    /// <summary>
    /// True only while the latest scale tween runs; both click handlers return early on it.
    /// </summary>
    private bool isPlaying
    {
        get { return Anim != null && Anim.IsPlaying(); }
    }

    public static ViewNoticeInMain Instance
    {
        get { return _instance ?? (_instance = new ViewNoticeInMain()); }
    }

    protected override void InitData()
    {
        // Example: weights 3, 0 and 1 leave two notices; an empty result makes the first
        // NextTexture close the view at once.
        NoticeList = RyAbsFrame.GetRyData<NoticeData>().NoticeList.Where(no => no.notice.Weight > 0).ToList();
    }

    protected override void InitExternalUiElement()
    {
    }

    protected override void InitFixdeElement()
    {
        texture_background = GetElement<UITexture>("texture_background");
        button_content = GetElement<RyUEButton>("button_content");
        label_title = GetElement<UILabel>("label_title");
        label_pure_desc = GetElement<UILabel>("label_pure_desc");
        widget_pure_writing = GetElement<UIWidget>("widget_pure_writing");
    }

    protected override void InitDynamicElement()
    {
    }

    protected override void RegisterFixedEvent()
    {
        button_content.OnClicked = OnClickContent;
    }

    protected override void RegisterDynamicEvent()
    {
    }

    protected override void RegisterExternalEvent()
    {
    }

    protected override void DrawFixedView()
    {
        SetRyLabelForIl8n("label_view_details", "查看详情");
    }

    protected override void DrawDynamicView()
    {
    }

    protected override void InitCompleted()
    {

        NextTexture();
        // Reports the notices as opened only after the first one has been drawn.
        RyAbsFrame.GetRyData<NoticeData>().OpenedNotice();
    }


    protected override void CloseClean()
    {
        CurrentNoticeIndex = -1;
    }

    protected override void OnClickWidgetRoot()
    {
        if (isPlaying)
            return;
        NextTexture();
    }

    private void OnClickContent()
    {
        if (isPlaying)
            return;

        // An empty URL or the literal NULL means there is no detail page, matching the case where
        // NextTexture hides the button.
        var url = NoticeList[CurrentNoticeIndex].notice.DetailUrl;
        if (url.IsNullOrEmpty() || url.Equals("NULL"))
            return;
        Application.OpenURL(url);
    }

    private void NextTexture()
    {
        // Example: with two notices the index goes 0, 1, then 2, and 2 >= 2 closes the view.
        CurrentNoticeIndex++;
        if (CurrentNoticeIndex >= NoticeList.Count)
        {
            CloseAndReturn();
            this.ExIssueEvent(RyEventCode.View_CreateLoading, null);

            // After closing, it issues a loading event, then waits for the notice manager and then
            // the activity texture before issuing View_Close and View_OpenActivity.
            RyAbsFrame.GetRyManager<NoticeManager>().OpenViewActivity(() =>
            {
                RyAbsFrame.GetRyManager<ActivityManager>().GetActivityTexture(() =>
                {
                    this.ExIssueEvent(RyEventCode.View_Close, null);
                    this.ExIssueEvent(EventCode.View_OpenActivity, null);
                });
            });

            return;
        }

        // A texture name of the literal NULL marks a text-only notice, which shows the description
        // panel and clears the background texture.
        if (NoticeList[CurrentNoticeIndex].notice.TextureName.Equals("NULL"))
        {
            widget_pure_writing.gameObject.SetActive(true);
            label_pure_desc.text = McUsing.TryGetIl8nContentFromJson(NoticeList[CurrentNoticeIndex].notice.Desc);
            texture_background.mainTexture = null;
        }
        else
        {
            texture_background.mainTexture = NoticeList[CurrentNoticeIndex].GetTexture();
            widget_pure_writing.gameObject.SetActive(false);
        }

        var url = NoticeList[CurrentNoticeIndex].notice.DetailUrl;
        if (url.IsNullOrEmpty() || url.Equals("NULL"))
        {
            button_content.gameObject.SetActive(false);
        }
        else
        {
            button_content.gameObject.SetActive(true);
        }

        // An empty title falls back to the localized default notice label.
        label_title.text = NoticeList[CurrentNoticeIndex].notice.Title.IsNullOrEmpty() ? McUsing.GetIl8N("公告") : McUsing.TryGetIl8nContentFromJson(NoticeList[CurrentNoticeIndex].notice.Title);

        ExcuteAnim();

    }

    private void ExcuteAnim()
    {
        // Only the background texture scales from zero to full size over AnimTime; Anim is kept so
        // isPlaying can block clicks until the tween ends.
        texture_background.transform.localScale = new Vector3(0f, 0f, 0f);
        Anim = texture_background.transform.DOScale(Vector3.one, AnimTime).Play();
    }
}
