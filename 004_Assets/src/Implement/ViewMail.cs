/*
 * Drives the mail screen, which has a player-mail tab and a system-mail tab. Both tabs are fed
 * from the shared AbsMailData module. The cached lists are re-read and both grids redrawn on three
 * occasions: when the view is first drawn, when the red-point mail event fires, and when the data
 * module raises EventDataChanged. Cell clicks, claim-all and delete-read go through AbsMailData
 * requests. Their callbacks either open a content view through events or fill the total-gift
 * popup. The two tab toggles decide which list the claim-all and delete-read buttons act on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
using static Com.Dorvilio.Model.McProtobufMessage;
using Velmelor.Frame;
using Rycommon.Debug;
using Velmelor.UIExtendFrame.Ngui;
using Rycommon;
using Velmelor.UIExtendFrame;
using Velmelor.View.Ngui;
using Velmelor.Extend;
using Rycommon.Event;
using Velmelor.Il8n;
using Velmelor.Enum;
using Velmelor.View;
using Velmelor.Manager;
using Velmelor.Data;

namespace Implement
{
    /// <summary>
    /// Singleton view over AbsMailData; it holds no mail state of its own beyond the cached list
    /// references below.
    /// </summary>
    public sealed class ViewMail : RyViewBase
    {
        #region 单例

        /// <summary>
        /// Marked ThreadStatic, so each thread that reads Instance builds and keeps its own view
        /// object.
        /// </summary>
        [ThreadStatic] private static ViewMail m_Instance;

        /// <summary>
        /// These two references are replaced from absMailData in InitData, OnMailUpdata and
        /// OnMailDataChange; between those calls they may lag behind the data module.
        /// </summary>
        private List<DtoMail> dtoMail_list = new List<DtoMail>();
        private DtoSystemMailList dtoSystemMailList = null;

        /// <summary>
        /// Resolved in a field initializer, so the AbsMailData module must already be registered
        /// when Instance is first read.
        /// </summary>
        private AbsMailData absMailData = RyAbsFrame.GetRyData<AbsMailData>();

        /// <summary>
        /// No access modifier makes this constructor private, so Instance is the only way to create
        /// the view.
        /// </summary>
        ViewMail()
            : base("view_mail", false, RyViewType.Normal, Implement.View.ImplViewId.ViewMail, ViewHasFixedType.Have, true, false, false, null)
        {

        }

        public static ViewMail Instance
        {
            get
            {
                // Lazily creates the view on first access and returns the same object afterwards.
                return m_Instance ?? (m_Instance = new ViewMail());
            }
        }

        #endregion


        #region MonoeBehaviour

        UILabel label_mail_title;

        Rygrid rygrid_gift;
        Rygrid rygrid_mail_list;
        Rygrid rygrid_system_mail_list;

        RyUEButton button_back;
        RyUEButton button_auto_get;
        RyUEButton button_player_mail;
        RyUEButton button_system_mail;
        RyUEButton button_close_widget_gift_total;
        RyUEButton button_auto_delete_been_read;

        UIScrollView scrollview_mail_list;
        UIScrollView scrollview_system_mail;

        UIToggle toggle_player;
        UIToggle toggle_system;

        RyLabel label_no_mail;

        UIWidget widget_get_gift_total;

        UISprite sprite_system_red_point;
        UISprite sprite_player_red_point;
        UILabel label_player_red_point_num;
        UILabel label_system_red_point_num;


        UILabel label_auto_delete_been_read_eng;
        UILabel label_auto_get_eng;
        UILabel label_auto_get;
        UILabel label_auto_delete_been_read;
        UILabel label_no_system_mail;
        #endregion

        protected override void InitData()
        {
            // Takes the module's current lists as the starting state before any element is drawn.
            dtoMail_list = absMailData.Mails;
            dtoSystemMailList = absMailData.SystemMailList;
        }

        protected override void InitExternalUiElement()
        {
        }

        protected override void InitFixdeElement()
        {
            button_back = GetElement<RyUEButton>("button_back");
            button_auto_get = GetElement<RyUEButton>("button_auto_get");
            button_player_mail = GetElement<RyUEButton>("button_player_mail");
            button_system_mail = GetElement<RyUEButton>("button_system_mail");
            button_close_widget_gift_total = GetElement<RyUEButton>("button_close_widget_gift_total");
            button_auto_delete_been_read = GetElement<RyUEButton>("button_auto_delete_been_read");

            scrollview_mail_list = GetElement<UIScrollView>("scrollview_mail_list");
            scrollview_system_mail = GetElement<UIScrollView>("scrollview_system_mail");

            rygrid_gift = GetElement<Rygrid>("rygrid_gift");
            rygrid_mail_list = GetElement<Rygrid>("rygrid_mail_list");
            rygrid_system_mail_list = GetElement<Rygrid>("rygrid_system_mail_list");

            label_mail_title = GetElement<UILabel>("label_mail_title");

            label_system_red_point_num = GetElement<UILabel>("label_system_red_point_num");
            label_player_red_point_num = GetElement<UILabel>("label_player_red_point_num");
            label_no_system_mail = GetElement<UILabel>("label_no_system_mail");

            sprite_system_red_point = GetElement<UISprite>("sprite_system_red_point");
            sprite_player_red_point = GetElement<UISprite>("sprite_player_red_point");

            widget_get_gift_total = GetElement<UIWidget>("widget_get_gift_total");

            label_auto_delete_been_read_eng = GetElement<UILabel>("label_auto_delete_been_read_eng");
            label_auto_get_eng = GetElement<UILabel>("label_auto_get_eng");

            label_auto_get = GetElement<UILabel>("label_auto_get");
            label_auto_delete_been_read = GetElement<UILabel>("label_auto_delete_been_read");

            // The toggles sit on the same objects as the tab buttons; claim-all and delete-read
            // branch on their value to pick the player or system list.
            toggle_player = GetElement<UIToggle>("button_player_mail");
            toggle_system = GetElement<UIToggle>("button_system_mail");
        }

        protected override void InitDynamicElement()
        {
        }

        protected override void RegisterFixedEvent()
        {
            button_back.OnClicked = CloseAndReturn;
            button_auto_get.OnClicked = OnClickAutoGet;
            button_player_mail.OnClicked = OnClickPlayerMail;
            button_system_mail.OnClicked = OnClickSystemMail;
            // Dismisses the total-gift popup that SetGetGiftGrid opens.
            button_close_widget_gift_total.OnClicked = delegate ()
            {
                widget_get_gift_total.gameObject.SetActive(false);
            };
            button_auto_delete_been_read.OnClicked = OnClickDeleteBeenRead;

            // Both subscriptions are removed in CloseClean; any change here needs the matching
            // removal there, or a reopened view would run the handler more than once.
            this.ExWatchEvent(EventCode.RedPoint_MailUpdate, OnMailUpdata);
            absMailData.EventDataChanged += OnMailDataChange;

            // Hands the player mail grid to the base view for automatic destruction.
            AddAutoDestroyObject(rygrid_mail_list);
        }

        protected override void RegisterDynamicEvent()
        {
        }

        protected override void RegisterExternalEvent()
        {
        }

        protected override void DrawFixedView()
        {
            //Il8n
            label_no_mail = SetRyLabelForIl8n("label_no_mail", "目前没有邮件");
            SetRyLabelForIl8n("label_get_gift_total_title", "总计获得");
            SetRyLabelForIl8n("label_close_widget_gift_total", "确定");

            SetRyLabelForIl8n("label_system_mail", "系统邮件");
            SetRyLabelForIl8n("label_player_mail", "玩家邮件");
            label_no_system_mail.text = McUsing.GetIl8N("目前没有邮件");

            // Draws both grids and both red points once on open; a null event argument is fine
            // because OnMailUpdata never reads it.
            OnMailUpdata(null);

            // Only one pair of claim-all and delete-read captions is shown: the Chinese pair for
            // the Chinese version, and the "_eng" pair for every other version.
            if (RyAbsFrame.GetRyModule<RyAbsIl8NModule>().CurrentVersion == RyIl8nVersion.Chinese)
            {
                label_auto_delete_been_read_eng.gameObject.SetActive(false);
                label_auto_get_eng.gameObject.SetActive(false);
                label_auto_get.gameObject.SetActive(true);
                label_auto_delete_been_read.gameObject.SetActive(true);
            }
            else
            {
                label_auto_delete_been_read_eng.gameObject.SetActive(true);
                label_auto_get_eng.gameObject.SetActive(true);
                label_auto_get.gameObject.SetActive(false);
                label_auto_delete_been_read.gameObject.SetActive(false);
            }
        }

        protected override void DrawDynamicView()
        {
        }

        protected override void CloseClean()
        {
            // Undoes exactly the two subscriptions made in RegisterFixedEvent.
            this.ExRemoveEvent(EventCode.RedPoint_MailUpdate, OnMailUpdata);
            absMailData.EventDataChanged -= OnMailDataChange;
        }

        protected override void OnClickWidgetRoot()
        {
            // Tapping the view background also closes the total-gift popup, but only while it is
            // visible.
            if (widget_get_gift_total.gameObject.activeInHierarchy)
            {
                widget_get_gift_total.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Collects an id/hash pair for each player mail that has a non-empty sender image hash.
        /// The grid is drawn before requesting the heads, so the list appears without waiting for
        /// the head download.
        /// </summary>
        private void GetThridHeadAndSetGrid()
        {
            List<RyCustomHeadManager.Request_CustomHeadInfo> Tlist = new List<RyCustomHeadManager.Request_CustomHeadInfo>();

            dtoMail_list.ForEach(delegate (DtoMail b)
            {
                if (!b.SenderPngMd5.IsNullOrEmpty())
                {
                    McUsing.AddNoRepeat(Tlist, b.SenderUserID, b.SenderPngMd5);
                }
            });

            SetRygrid();

            RyAbsFrame.GetRyManager<RyCustomHeadManager>().GetHeads(Tlist, OnThridHeadSuccess);
        }

        private void OnThridHeadSuccess(List<RyCustomHeadManager.Response_CustomHeadInfo> list)
        {
            // Stores the returned heads and broadcasts Data_GetThridHeadSuccess, so listeners can
            // pick up the new images.
            RyAbsFrame.GetRyData<McThridHeadData>().SaveThridHead(list);
            RyAbsFrame.StaticIssueEvent(EventCode.Data_GetThridHeadSuccess);
        }

        private void SetRygrid()
        {
            // A null or empty list hides the scroll view and shows the no-mail label instead of
            // building cells.
            if (dtoMail_list == null || dtoMail_list.Count == 0)
            {
                scrollview_mail_list.gameObject.SetActive(false);
                label_no_mail.SetActive(true);
            }
            else
            {
                // The scroll position is reset both before and after the grid is rebuilt, so a
                // list that changed length starts from its reset position.
                scrollview_mail_list.DisableSpring();
                McUsing.ResetPos(scrollview_mail_list);
                scrollview_mail_list.gameObject.SetActive(true);
                label_no_mail.SetActive(false);
                rygrid_mail_list.SetTemplate<DtoMail>(dtoMail_list, "button_mail_cell", "button_mail_cell");
                rygrid_mail_list.OnItemClick = OnMailCellClick;

                // Grid children are reused between refreshes, so a MailCell is added and
                // initialised only on children that do not have one yet.
                for (int i = 0; i < rygrid_mail_list.transform.childCount; i++)
                {
                    Transform trans = rygrid_mail_list.transform.GetChild(i);
                    MailCell cell = trans.GetComponent<MailCell>();
                    if (cell == null)
                    {
                        cell = trans.gameObject.AddComponent<MailCell>();
                        cell.Init(ViewRoot.name);
                    }
                }

                scrollview_mail_list.DisableSpring();
                McUsing.ResetPos(scrollview_mail_list);
            }
        }

        private void SetSystemMailGrid()
        {
            // A null list or an empty SystemMails shows the no-system-mail label instead.
            if (dtoSystemMailList == null || dtoSystemMailList.SystemMails.Count == 0)
            {
                scrollview_system_mail.gameObject.SetActive(false);
                label_no_system_mail.gameObject.SetActive(true);
            }
            else
            {
                label_no_system_mail.gameObject.SetActive(false);
                scrollview_system_mail.gameObject.SetActive(true);
                rygrid_system_mail_list.SetTemplate<DtoSystemMail>(dtoSystemMailList.SystemMails, "button_system_mail_cell", "button_system_mail_cell");
                rygrid_system_mail_list.OnItemClick = OnClickSystemMail;

                // Every effective child gets a newly added SystemMailCell, initialised with the
                // view root name, on each refresh.
                var child_list = rygrid_system_mail_list.GetEffectiveChildsList;

                for (int i = 0; i < child_list.Count; i++)
                {
                    var cell = child_list[i];
                    GameObject o = cell.gameObject;
                    SystemMailCell system_cell = o.AddComponent<SystemMailCell>();
                    system_cell.Init(ViewRoot.name);
                }

                scrollview_system_mail.DisableSpring();
                McUsing.ResetPos(scrollview_system_mail);
            }
        }

        /// <summary>
        /// Overload for grid cells; the parameterless OnClickSystemMail below only retitles the
        /// tab. The content view is opened first, and a read request is sent only for Status 1.
        /// </summary>
        private void OnClickSystemMail(GridItemBase itemBase)
        {
            McUsing.SendSoundEffect(this, "soundeffect_click_new");

            DtoSystemMail dtoSystemMail = itemBase.data as DtoSystemMail;

            this.ExIssueEvent(EventCode.View_OpenSystemMailContent, dtoSystemMail);

            if (dtoSystemMail.Status == 1)
            {
                absMailData.RequestSystemMailBeenRead(dtoSystemMail);
            }
        }

        /// <summary>
        /// GetStatus 1 ignores the click, 0 goes through GetMailGoods, and 2 opens the content
        /// directly. Any other value does nothing.
        /// </summary>
        private void OnMailCellClick(GridItemBase itemBase)
        {
            McUsing.SendSoundEffect(this, "soundeffect_click_new");

            DtoMail dtoMail = itemBase.data as DtoMail;
            if (dtoMail.GetStatus == 1)
            {
                return;
            }
            else if (dtoMail.GetStatus == 0)
            {
                GetMailGoods(dtoMail);
            }
            else if (dtoMail.GetStatus == 2)
            {
                this.ExIssueEvent(EventCode.View_OpenMailContent, dtoMail);
            }
        }

        private void GetMailGoods(DtoMail dtoMail)
        {
            // A mail with no gold, stamina or intellect opens its content and, while GetStatus is
            // 0, asks for it to be marked read. Any non-zero amount (e.g. Gold 50) first requests
            // deletion and opens the content only from the deletion callback.
            if (dtoMail.GoldCount == 0 && dtoMail.StaminaCount == 0 && dtoMail.IntellectCount == 0)
            {
                this.ExIssueEvent(EventCode.View_OpenMailContent, dtoMail);

                if (dtoMail.GetStatus == 0)
                {
                    absMailData.RequestSetMailBeenRead(dtoMail.Id);
                }

            }
            else
            {
                absMailData.RequestDeleteMail(dtoMail.Id, delegate
                {
                    this.ExIssueEvent(EventCode.View_OpenMailContent, dtoMail);
                });
            }
        }

        private void PlaySoundEffect()
        {
            McUsing.SendSoundEffect(this, "soundeffect_mail_task_checkin_get");
        }

        /// <summary>
        /// With neither toggle on, nothing happens; the player tab wins if both report true.
        /// </summary>
        private void OnClickAutoGet()
        {
            if (toggle_player.value)
            {
                OnAutoGetPlayerMail();
            }
            else if (toggle_system.value)
            {
                OnAutoGetSystemMail();
            }
        }

        private void OnAutoGetSystemMail()
        {
            // && binds tighter than ||, so a mail counts as having nothing to claim if it carries
            // no award at all, or if its Status is not 1. For example, a Status 1 mail with
            // GoldAward 20 makes All false and lets the request go out. An empty list makes All
            // true and only shows the tip.
            if (dtoSystemMailList.SystemMails.All(mail => mail.ExtraAward.Equals("None") && mail.GoldAward == 0 && mail.StaminaAward == 0 && mail.IntellectAward == 0 || mail.Status != 1))
            {
                this.ExIssueEvent(EventCode.View_CreateFloatTip, "您没有邮件可以领取");
                return;
            }

            // Once the server accepts, the callback sums only Status 1 mails. Each ExtraAward
            // other than "None" is parsed as JSON into item awards and added to the popup list.
            absMailData.RequestAutoGetSystemMail(delegate
            {
                int staminaCount = 0;
                int goldCount = 0;
                int intellectCount = 0;
                List<DtoItemAward> dtoItemList = new List<DtoItemAward>();
                for (int i = 0; i < dtoSystemMailList.SystemMails.Count; i++)
                {
                    DtoSystemMail dtoSystemMail = dtoSystemMailList.SystemMails[i];
                    if (dtoSystemMail.Status != 1)
                    {
                        continue;
                    }
                    if (!(dtoSystemMail.ExtraAward.Equals("None")))
                    {
                        DtoItemAwardList dtoItemAwardList = McUsing.FromJson<DtoItemAwardList>(dtoSystemMail.ExtraAward);

                        dtoItemList.AddRange(dtoItemAwardList.ItemAwardList);
                    }
                    staminaCount += dtoSystemMail.StaminaAward;
                    goldCount += dtoSystemMail.GoldAward;
                    intellectCount += dtoSystemMail.IntellectAward;
                }

                SetGetGiftGrid(intellectCount, goldCount, staminaCount, dtoItemList);
            });
        }

        private void OnAutoGetPlayerMail()
        {
            // The same pre-check for player mail, using currency counts and GetStatus 1 instead;
            // null or empty lists stop early with the tip.
            if (dtoMail_list == null || dtoMail_list.Count == 0 || dtoMail_list.All(mail => mail.GoldCount == 0 && mail.StaminaCount == 0 && mail.IntellectCount == 0 || mail.GetStatus == 1))
            {
                this.ExIssueEvent(EventCode.View_CreateFloatTip, "您没有邮件可以领取");
                return;
            }

            // On success, each mail with a non-zero amount and GetStatus not 1 is set to GetStatus
            // 1 locally and added to the totals. isMailGift is rewritten for every mail, so only
            // the last mail decides it. For example, a list of [gift mail, plain mail] ends at -1.
            absMailData.RequestAutoGetPlayerMail(delegate
            {
                RyDebuger.LogError("领取所有邮件");
                int staminaCount = 0;
                int goldCount = 0;
                int intellectCount = 0;
                int count = dtoMail_list.Count;
                for (int i = 0; i < count; i++)
                {
                    DtoMail dtoMail = dtoMail_list[i];
                    if ((dtoMail.GoldCount != 0 || dtoMail.StaminaCount != 0 || 0 != dtoMail.IntellectCount) && dtoMail.GetStatus != 1)
                    {
                        dtoMail.GetStatus = 1;
                        staminaCount += dtoMail.StaminaCount;
                        goldCount += dtoMail.GoldCount;
                        intellectCount += dtoMail.IntellectCount;

                        RyAbsFrame.GetRyData<ExtraData>().SaveData<int>("isMailGift", 1);
                    }
                    else
                    {
                        RyAbsFrame.GetRyData<ExtraData>().SaveData<int>("isMailGift", -1);
                    }
                }
                SetGetGiftGrid(intellectCount, goldCount, staminaCount);
            });
        }

        /// <summary>
        /// Builds the popup rows in order: intellect, gold, stamina, then items, skipping zero
        /// amounts. For example, (0, 50, 10) yields gold 50 and stamina 10. If nothing remains, the
        /// popup stays hidden.
        /// </summary>
        private void SetGetGiftGrid(int intellectCount, int goldCount, int staminaCount, List<DtoItemAward> itemList = null)
        {
            //设置总共获得区
            List<MailTotalGiftData> list = new List<MailTotalGiftData>();
            if (intellectCount != 0)
            {
                list.Add(new MailTotalGiftData("intellect", intellectCount));
            }
            if (goldCount != 0)
            {
                list.Add(new MailTotalGiftData("gold", goldCount));
            }
            if (staminaCount != 0)
            {
                list.Add(new MailTotalGiftData("stamina", staminaCount));
            }

            if (itemList != null && itemList.Count > 0)
            {
                list.AddRange(itemList.Select(item => new MailTotalGiftData(item)));
            }

            if (list.Count != 0)
            {
                widget_get_gift_total.gameObject.SetActive(true);
                rygrid_gift.SetTemplate<MailTotalGiftData>(list, "button_gift_cell", "button_gift_cell");

                var child_list = rygrid_gift.GetEffectiveChildsList;
                for (int i = 0, len = child_list.Count; i < len; i++)
                {
                    Transform child_trans = child_list[i];
                    // A new MailTotalGiftcell is added to each effective child and initialised
                    // with the view root name.
                    MailTotalGiftcell cell = child_trans.gameObject.AddComponent<MailTotalGiftcell>();
                    cell.Init(ViewRoot.name);
                }
            }

        }

        /// <summary>
        /// Refreshes both grids like OnMailDataChange and also redraws both red-point badges from
        /// the module's counts.
        /// </summary>
        private void OnMailUpdata(RyEventData eventData)
        {
            dtoMail_list = absMailData.Mails;
            dtoSystemMailList = absMailData.SystemMailList;
            GetThridHeadAndSetGrid();
            SetSystemMailGrid();

            ShowRedPoint(sprite_player_red_point, label_player_red_point_num, absMailData.playerRedPointNum);
            ShowRedPoint(sprite_system_red_point, label_system_red_point_num, absMailData.systemRedPointNum);
        }

        /// <summary>
        /// Zero hides the badge without clearing the old number; any other value, including a
        /// negative one, shows it with that text.
        /// </summary>
        private void ShowRedPoint(UISprite redPoint, UILabel numLabel, int num)
        {
            if (num == 0)
            {
                redPoint.gameObject.SetActive(false);
            }
            else
            {
                redPoint.gameObject.SetActive(true);
                numLabel.text = num.ToString();
            }
        }

        /// <summary>
        /// Only changes the heading text; the list shown is driven by the toggle.
        /// </summary>
        private void OnClickPlayerMail()
        {
            label_mail_title.text = McUsing.GetIl8N("玩家邮件");
        }

        private void OnClickSystemMail()
        {
            label_mail_title.text = McUsing.GetIl8N("系统邮件");
        }

        /// <summary>
        /// Reacts to AbsMailData changes; unlike OnMailUpdata, it leaves the red-point badges as
        /// they are.
        /// </summary>
        private void OnMailDataChange(RyDataBase dataBase)
        {
            dtoMail_list = absMailData.Mails;
            dtoSystemMailList = absMailData.SystemMailList;
            GetThridHeadAndSetGrid();
            SetSystemMailGrid();
        }

        /// <summary>
        /// Works on the active tab only. A status of 2 marks a mail as deletable here; with none
        /// found, a tip is shown. Otherwise a confirmation dialog is raised whose confirm action is
        /// the matching AbsMailData delete request.
        /// </summary>
        private void OnClickDeleteBeenRead()
        {
            if (toggle_player.value)
            {
                if (!dtoMail_list.Any(mail => mail.GetStatus == 2))
                {
                    this.ExIssueEvent(EventCode.View_CreateFloatTip, "没有已读邮件可被删除。");
                    return;
                }

                RyViewDialogInfo dialogInfo = new RyViewDialogInfo("确定删除所有已读邮件吗？", null, null, absMailData.RequestDeleteBeenRead);
                this.ExIssueEvent(EventCode.View_CreateDialog, dialogInfo);
            }
            else if (toggle_system.value)
            {
                if (!dtoSystemMailList.SystemMails.Any(mail => mail.Status == 2))
                {
                    this.ExIssueEvent(EventCode.View_CreateFloatTip, "没有已读邮件可被删除。");
                    return;
                }
                RyViewDialogInfo dialogInfo = new RyViewDialogInfo("确定删除所有已读邮件吗？", null, null, absMailData.RequestDeleteAllSystemMailBeenRead);
                this.ExIssueEvent(EventCode.View_CreateDialog, dialogInfo);
            }
        }
    }
}
