/*
 * Shows one rolling announcement in a popup, either as a system broadcast or as a player activity
 * entry with an avatar, a title and a share button. The view is a lazily created per-thread
 * singleton. InitData takes the LoopNotice from the event payload the view was opened with,
 * InitFixdeElement binds the widgets, and DrawFixedView picks the layout from
 * LoopNoticeManager.CurrentID. While the view is registered, each Data_LoopNoticeSplitecompletel
 * event replaces the notice and redraws, and CloseClean removes that listener. Sharing shows a
 * language-specific QR texture, then takes a screenshot through ShareSdkUtil and shares the saved
 * file.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Rycommon;
using Rycommon.Debug;
using Rycommon.Event;
using Velmelor.Extend;
using Velmelor.Il8n;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.View.Ngui;


namespace Implement
{
    public sealed class ViewLoopNotice : RyViewBase
    {
        #region 表达界面
        private UILabel label_loop_notice_title;

        private UILabel label_loop_player_desc;

        private UILabel label_player_name;

        private UIWidget widget_player_notice;

        private UIWidget widget_admin_notice;

        private UILabel label_admin_notice;

        private UITexture texture_head;

        private UISprite sprite_head;

        private RyUEButton button_share;
        
        private UITexture texture_QR_code;
        
        private RyUEButton button_return;
        
        private RyUEButton button_head;
        
        #endregion

        #region 数据

        /// <summary>
        /// Notice on display. It is null when the payload was not a LoopNotice, and the draw code
        /// then shows a fixed diagnostic text instead of content.
        /// </summary>
        private LoopNotice loopNotice;

        #endregion
        
        #region 单例

        /// <summary>
        /// ThreadStatic gives each thread its own field, so reading Instance from a different
        /// thread would build a second view.
        /// </summary>
        [ThreadStatic]
        private static ViewLoopNotice m_Instance;
        #endregion
        

        #region 构造函数

        /// <summary>
        /// Resources folder prefix. OnShareClick appends chn or eng to choose the QR image.
        /// </summary>
        private readonly string QrCodePath = "texture/QrCode/";
        /// <summary>
        /// The constructor is private, so the view can only be created through Instance. It passes
        /// the prefab name view_loop_notice, this view's id and ViewHasFixedType.Have to the base
        /// view.
        /// </summary>
        private ViewLoopNotice()
            : base("view_loop_notice", false, Velmelor.View.RyViewType.Normal,
                View.ImplViewId.ViewLoopNotice, ViewHasFixedType.Have, false, true, false,
                null)
        {
          
        }
        #endregion

        #region 属性

        /// <summary>
        /// Creates the view on first access without locking and relies on the per-thread field.
        /// </summary>
        public static ViewLoopNotice Instance
        {
            get
            {
                if (m_Instance==null)
                {
                    m_Instance=new ViewLoopNotice();
                }
                return m_Instance;
            }
        }
        #endregion

        #region IViewBase接口
        protected override void InitData()
        {
            // Data must be a RyEventData, because any other type or null throws on the .Data
            // access. A payload that is not a LoopNotice only leaves loopNotice null.
            loopNotice = (Data as RyEventData).Data as LoopNotice;
        }

        protected override void InitExternalUiElement()
        {
        }

        protected override void InitFixdeElement()
        {
            sprite_head = GetElement<UISprite>("sprite_head");
            texture_head = GetElement<UITexture>("texture_head");
            label_loop_notice_title = GetElement<UILabel>("label_loop_notice_title");
            label_loop_player_desc = GetElement<UILabel>("label_loop_player_desc");
            label_admin_notice = GetElement<UILabel>("label_admin_notice");
            widget_admin_notice = GetElement<UIWidget>("widget_admin_notice");
            widget_player_notice = GetElement<UIWidget>("widget_player_notice");
            label_player_name = GetElement<UILabel>("label_player_name");
            texture_QR_code = GetElement<UITexture>("texture_QR_code");
            button_share = GetElement<RyUEButton>("button_share");
            button_return = GetElement<RyUEButton>("button_return");
            button_head = GetElement<RyUEButton>("button_head");
        }

        protected override void InitDynamicElement()
        {
        }

        protected override void RegisterFixedEvent()
        {
            // The listener is added here and removed in CloseClean, so updates arrive only while
            // the view is set up. OnLoopNotice redraws with the new payload.
            this.ExWatchEvent(EventCode.Data_LoopNoticeSplitecompletel,OnLoopNotice);
            button_share.OnClicked=OnShareClick;
            button_return.OnClicked=CloseAndReturn;
        }

        protected override void RegisterDynamicEvent()
        {
        }

        protected override void RegisterExternalEvent()
        {
        }
        
        protected override void DrawFixedView()
        {
            SetRyLabelForIl8n("label_share","分享");
            // The language is read on every draw and passed to GetContent, so the text follows the
            // current locale.
            var il8n= Velmelor.Frame.RyAbsFrame.GetRyModule<RyAbsIl8NModule>().CurrentVersion;
            LoopNoticeManager manager =Velmelor.Frame.RyAbsFrame.GetRyManager<LoopNoticeManager>();
            // A CurrentID of -1 marks a system broadcast. Any other value is treated as a player's
            // id and is also sent with the custom avatar request.
            if (manager.CurrentID==-1)
            {//系统公告
                label_loop_notice_title.text = McUsing.GetIl8N("系统广播");
                widget_admin_notice.gameObject.SetActive(true);
                widget_player_notice.gameObject.SetActive(false);
                // When the notice is null, a fixed diagnostic text is shown instead of content, so
                // the draw does not fail.
                label_admin_notice.text = loopNotice==null?"实时公告解析后为空、详情看log":(loopNotice.GetContent(il8n));
                button_share.gameObject.SetActive(false);
            }
            else
            {//玩家动态
                button_share.gameObject.SetActive(true);
                button_head.gameObject.SetActive(true);
                // The closure reads manager.CurrentName at click time rather than at draw time, so
                // it requests the card of whichever player the manager holds when the button is
                // pressed.
                button_head.OnClicked = delegate() { Velmelor.Frame.RyAbsFrame.GetRyData<AbsUserData>().RequestOtherVistingCard(manager.CurrentName); };
                label_loop_notice_title.text = McUsing.GetIl8N("玩家动态");
                widget_admin_notice.gameObject.SetActive(false);
                widget_player_notice.gameObject.SetActive(true);
               
                label_loop_player_desc.text = loopNotice == null ? "实时公告解析后为空、详情看log" : (loopNotice.GetContent(il8n));
                label_player_name.text = McUsing.GetIl8N("第一名:{0}",
                    Velmelor.Frame.RyAbsFrame.GetRyManager<LoopNoticeManager>().GetNoticePlayer());
                var uiButton = McUsing.GetUiButton(button_head);
                // An empty MD5 means there is no custom avatar. The built-in sprite HeadImg is
                // used, or head_000 if HeadImg is also empty, and the button's tween target and
                // normal sprite are pointed at it so its states use the same image.
                if (manager.CurrentMD5.IsNullOrEmpty())
                {
                    ShowSpriteOrTexture(true);
                    sprite_head.spriteName = manager.HeadImg.IsNullOrEmpty() ? "head_000" : manager.HeadImg;
                    uiButton.tweenTarget = sprite_head.gameObject;
                    uiButton.normalSprite = sprite_head.spriteName;
                }
                else
                {
                    // A one-element request made of the player id and the MD5. The callback reads
                    // only tempList[0].
                    var customerInfor = new List<Velmelor.Manager.RyCustomHeadManager.Request_CustomHeadInfo>
                    {
                        new Velmelor.Manager.RyCustomHeadManager.Request_CustomHeadInfo(manager.CurrentID,
                            manager.CurrentMD5)
                    };
                    // The callback can run after this method returns. If the list is null or
                    // empty, or its first entry has no texture, it logs and falls back to
                    // head_000. Otherwise it shows the texture and sets the button's normal sprite
                    // name from the texture name.
                    Velmelor.Frame.RyAbsFrame.GetRyManager<Velmelor.Manager.RyCustomHeadManager>()
                        .GetHeads(customerInfor, delegate(List<Velmelor.Manager.RyCustomHeadManager.Response_CustomHeadInfo> tempList)
                        {
                            if (tempList == null || tempList.Count == 0 || tempList[0].CustomHead == null)
                            {
                                RyDebuger.Log(
                                    $"用户 {manager.CurrentName} （ID {manager.CurrentID}）获取三方头像失败强行默认头像");
                                ShowSpriteOrTexture(true);
                                sprite_head.spriteName = "head_000";
                                uiButton.tweenTarget = sprite_head.gameObject;
                                uiButton.normalSprite = sprite_head.spriteName;
                            }
                            else
                            {
                                ShowSpriteOrTexture(false);
                                texture_head.mainTexture = tempList[0].CustomHead;
                                uiButton.tweenTarget = texture_head.gameObject;
                                uiButton.normalSprite = texture_head.mainTexture.name;
                            }
                        });
                }
            }

            // This runs after either branch, so the player description is set a second time, and
            // it is also set in system mode while its widget is hidden.
            label_loop_player_desc.text = loopNotice == null ? "实时公告解析后为空、详情看log" : loopNotice.GetContent(il8n);
        }

        protected override void DrawDynamicView()
        {
        }

        protected override void CloseClean()
        {
            // Pairs with the subscription in RegisterFixedEvent, so later events no longer call
            // OnLoopNotice.
            this.ExRemoveEvent(EventCode.Data_LoopNoticeSplitecompletel, OnLoopNotice);
        }

        protected override void InitCompleted()
        {
            base.InitCompleted();
        }

        #endregion

        private void OnLoopNotice(RyEventData eventData)
        {
            // Every change of notice redraws the whole fixed view. That includes choosing the
            // layout again and, for a player with an MD5, a new avatar request.
            loopNotice = eventData.Data as LoopNotice;
            DrawFixedView();
        }

     

        /// <summary>
        /// Keeps exactly one of the two head widgets active.
        /// </summary>
        private void ShowSpriteOrTexture(bool isSprite)
        {
            sprite_head.gameObject.SetActive(isSprite);
            texture_head.gameObject.SetActive(!isSprite);
        }

        /// <summary>
        /// Static paths built once from persistentDataPath. dyPath is the file passed to
        /// ExecuteShare after the screenshot completes.
        /// </summary>
        private static readonly string sbPath = Application.persistentDataPath + "/ScreenShot/";
        private static readonly string dyPath = sbPath + "tempShare.jpg";
        /// <summary>
        /// 分享操作按键
        /// </summary>
        public void OnShareClick()
        {
            //截图
            String fileName="chn";
            var il8n= Velmelor.Frame.RyAbsFrame.GetRyModule<RyAbsIl8NModule>().CurrentVersion;
            if (il8n!=Velmelor.Enum.RyIl8nVersion.Chinese)
                fileName = "eng";
            // Chinese selects chn and every other language selects eng. The QR image is made
            // visible before the screenshot coroutine starts, so it is on screen when the
            // screenshot runs.
            var t2d = Resources.Load<Texture2D>(QrCodePath + fileName);
            texture_QR_code.gameObject.SetActive(true);
            texture_QR_code.mainTexture = t2d;
            // Init is called on every click before Insatnce is read. The share itself runs only in
            // the screenshot's completion callback, inside a coroutine started through the frame.
            ShareSdkUtil.Init();
            var sdkUtil = ShareSdkUtil.Insatnce;
            Velmelor.Frame.RyAbsFrame.StaticStartCoroutine(sdkUtil.ScreenShot(delegate
            {
                sdkUtil.ExecuteShare(dyPath, null, null);
            }));
        }
    }
}
