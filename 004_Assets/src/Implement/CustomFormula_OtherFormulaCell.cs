/*
 * Renders another player's custom formula in a list, with the author's head, name, grade and like
 * count, plus actions to view the author's card, send mail and like. Draw fills everything from
 * the bound DtoCustomFormula and hides the admin button; OnAdmin, called after Draw, reveals that
 * button and the formula's texture. The head is either a local sprite or a downloaded texture.
 * DrawHead subscribes once to Data_GetThridHeadSuccess and DestroyClean unsubscribes. Likes follow
 * a request-then-update path and raise Data_CustomFormulaLocalDataChange on success.
 */
using System;
using static Com.Dorvilio.Model.McProtobufMessage;
using Rycommon;
using Velmelor;
using Velmelor.Frame;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.View;
using UnityEngine;
using Rycommon.BaseType.InheritEnum;
using Rycommon.Event;
using Velmelor.Net;
using Share_mc.Protocol;
using Velmelor.Extend;

namespace Implement
{

    public sealed class CustomFormula_OtherFormulaCell : RyCell
    {
        private RyUEButton button_admin_change_status;
        private RyUEButton button_head;
        private RyUEButton button_send_mail;
        private UILabel label_creat_time;
        private UILabel label_exp_level;
        private UILabel label_formula_name;
        private UILabel label_index;
        private UILabel label_player_name;
        private UISprite sprite_avatar_box;
        private UISprite sprite_head;
        private UISprite sprite_honor;
        private UITexture texture_head;
        private bool isInit;
        /// <summary>
        /// True while OnThridHead is subscribed to Data_GetThridHeadSuccess. It keeps repeated
        /// DrawHead calls from subscribing twice and tells DestroyClean whether to unsubscribe.
        /// </summary>
        private bool isRegistedThridHead;
        private UIButton uibutton_head;
        private DtoCustomFormula formulaData;
        private UIToggle toggle_good_mark;
        private UILabel label_view_times;
        private UILabel label_good_mark;
        private UISprite sprite_good_mark_checkmark;
        private RyUEButton button_is_goodMark;


        protected override void GetElement()
        {
            if (!isInit)
            {
                button_is_goodMark = transform.FindChild("toggle_good_mark").GetComponent<RyUEButton>();
                button_head = transform.FindChild("button_head").GetComponent<RyUEButton>();
                button_admin_change_status = transform.FindChild("button_admin_change_status").GetComponent<RyUEButton>();
                uibutton_head = button_head.GetUiButton();
                button_send_mail = transform.FindChild("button_send_mail").GetComponent<RyUEButton>();
                label_good_mark = transform.FindChild("toggle_good_mark/label_good_mark").GetComponent<UILabel>();
                label_view_times = transform.FindChild("sprite_view_times/label_view_times").GetComponent<UILabel>();
                label_creat_time = transform.FindChild("label_creat_time").GetComponent<UILabel>();
                label_exp_level = transform.FindChild("label_exp_level").GetComponent<UILabel>();
                label_formula_name = transform.FindChild("label_formula_name").GetComponent<UILabel>();
                label_index = transform.FindChild("label_index").GetComponent<UILabel>();
                label_player_name = transform.FindChild("label_player_name").GetComponent<UILabel>();
                sprite_avatar_box = transform.FindChild("button_head/sprite_avatar_box").GetComponent<UISprite>();
                sprite_head = transform.FindChild("button_head/sprite_head").GetComponent<UISprite>();
                sprite_good_mark_checkmark = transform.FindChild("toggle_good_mark/sprite_good_mark_checkmark").GetComponent<UISprite>();
                sprite_honor = transform.FindChild("sprite_honor").GetComponent<UISprite>();
                toggle_good_mark = transform.FindChild("toggle_good_mark").GetComponent<UIToggle>();
                texture_head = transform.FindChild("button_head/texture_head").GetComponent<UITexture>();
                isInit = true;
            }
        }

        protected override void InitData()
        {
            formulaData = ItemBase.data as DtoCustomFormula;
        }

        protected override void Draw()
        {
            DrawHead();
            // Hidden on every Draw so a recycled cell starts without admin controls, which means
            // OnAdmin must run after Draw to show them.
            button_admin_change_status.gameObject.SetActive(false);
            button_head.OnClicked = OnClickButtonHead;
            button_send_mail.OnClicked = OnClickSendMail;
            label_exp_level.text = "Lv" + formulaData.UserExpLevel;
            label_creat_time.text = DateTime.Parse(formulaData.FormulaRecord.CreatTime).ToString("yyyy-MM-dd HH:mm:ss");
            sprite_avatar_box.spriteName = formulaData.AvatarBox.IsNullOrEmpty() ? "head_outside_white" : formulaData.AvatarBox;
            sprite_honor.spriteName = RyAbsFrame.GetRyData<StaticGradeData>().GetSingle(formulaData.UserRankScore).GetGradeDesc().GetGradeLevel();
            label_player_name.text = formulaData.NickName;
            label_formula_name.text = formulaData.FormulaRecord.FormulaRecord.FormulaName;
            label_index.text = (ItemBase.DataIndex + 1).ToString();
            label_view_times.text = formulaData.ViewTimes.ToString();
            toggle_good_mark.value = formulaData.IsGoodMark;
            // The admin click packs the record Id with a callback and raises an event to open the
            // status-change view. When that view calls onchange, the description is shown in
            // label_current_status, which is looked up at that moment because it is not cached.
            button_admin_change_status.OnClicked = () =>
            {
                //管理员操作
                CF_Admin_ChangeStatus_Info cf_Admin_ChangeStatus_Info = new CF_Admin_ChangeStatus_Info();
                cf_Admin_ChangeStatus_Info.ID = formulaData.FormulaRecord.Id;
                cf_Admin_ChangeStatus_Info.onchange = (desc) =>
                {
                    var label_current_status = transform.FindChild("label_current_status").GetComponent<UILabel>();
                    label_current_status.gameObject.SetActive(true);
                    label_current_status.text = desc;
                };
                this.ExIssueEvent(EventCode.View_OpenCustomFormulaAdminChangeStatus, cf_Admin_ChangeStatus_Info);
            };
            button_is_goodMark.OnClicked = OnClickGoodMark;
            // Draw has already set the toggle from IsGoodMark, so this shows the stored like state
            // and count.
            UpdateGoodMark();
        }

        private void OnClickGoodMark()
        {
            // Sends the toggle's value at click time. Only on Common_Success are the server's
            // count and that value stored and broadcast; otherwise formulaData is untouched.
            RyAbsProtocol.Init(McLogicCode.CustomFormula_SetGoodMark)
    .AppendData("Id", formulaData.FormulaRecord.Id)
    .AppendData("isGoodMark", toggle_good_mark.value)
    .SendProtocol(p =>
    {
        if (p.ErrorCode == RyErrorCode.Common_Success.Value)
        {
            var goodMarkTimes = (int)p.GetInt("GoodMarkTimes");
            formulaData.GoodMarkTimes = goodMarkTimes;
            formulaData.IsGoodMark = toggle_good_mark.value;
            RyAbsFrame.StaticIssueEvent(EventCode.Data_CustomFormulaLocalDataChange, formulaData);
            UpdateGoodMark();
        }
    });
        }

        private void UpdateGoodMark()
        {
            sprite_good_mark_checkmark.spriteName = toggle_good_mark.value ? "thumb_up" : "thumb_up_empty";
            label_good_mark.text = formulaData.GoodMarkTimes.ToString();
        }

        private void OnClickButtonHead()
        {
            // The author's card is requested by nickname, not by UserID.
            RyAbsFrame.GetRyData<AbsUserData>().RequestOtherVistingCard(formulaData.NickName);
        }

        private void DrawHead()
        {
            // An empty HeadMD5 means there is no downloaded head, so the local sprite is used
            // directly.
            if (formulaData.HeadMD5.IsNullOrEmpty())
            {
                OnLocalHead();
            }
            else
            {
                if (!isRegistedThridHead)
                {
                    RyAbsFrame.StaticWatchEvent(EventCode.Data_GetThridHeadSuccess, OnThridHead);
                    isRegistedThridHead = true;
                }
                // Called right away with null to use a head already held by McThridHeadData. If
                // none is held yet, it falls back to the local sprite until the success event
                // calls it again.
                OnThridHead(null);
            }
        }

        private void OnLocalHead()
        {
            sprite_head.gameObject.SetActive(true);
            texture_head.gameObject.SetActive(false);
            sprite_head.spriteName = formulaData.HeadImg.IsNullOrEmpty() ? "head_000" : formulaData.HeadImg;
            // The button's tween target and normal sprite follow whichever head widget is visible,
            // so press effects act on the image actually shown.
            uibutton_head.tweenTarget = sprite_head.gameObject;
            uibutton_head.normalSprite = sprite_head.spriteName;
            uibutton_head.defaultColor = Color.white;
        }

        private void OnThridHead(RyEventData eventData)
        {
            // The event data is ignored. Each success event re-reads the head for this cell's own
            // UserID, so events for other users just redraw the same state.
            Texture2D head = RyAbsFrame.GetRyData<McThridHeadData>().GetThridHead(formulaData.UserID);
            if (head == null)
            {
                OnLocalHead();
            }
            else
            {
                sprite_head.gameObject.SetActive(false);
                texture_head.gameObject.SetActive(true);
                texture_head.mainTexture = head;
                uibutton_head.tweenTarget = texture_head.gameObject;
                uibutton_head.normalSprite = texture_head.mainTexture.name;
                uibutton_head.defaultColor = Color.white;
            }
        }

        private void OnClickSendMail()
        {
            // Mail is addressed with both the nickname and the UserID.
            this.ExIssueEvent(EventCode.View_OpenSendMailContent, new SendMailToHowInfo(formulaData.NickName, userID: formulaData.UserID));
        }

        public override void DestroyClean()
        {
            // Unsubscribes only if DrawHead subscribed, and clears the flag so a reused cell can
            // subscribe again.
            if (isRegistedThridHead)
            {
                isRegistedThridHead = false;
                RyAbsFrame.ExRemoveEvent(EventCode.Data_GetThridHeadSuccess, OnThridHead);
            }
        }

        public void OnAdmin()
        {
            // Looks the widgets up afresh instead of using the cached button. The texture comes
            // from McDetailData by the formula's McName.
            RyUEButton button_admin_change_status = transform.FindChild("button_admin_change_status").GetComponent<RyUEButton>();
            UITexture texture_mc = transform.FindChild("texture_mc").GetComponent<UITexture>();
            texture_mc.gameObject.SetActive(true);
            button_admin_change_status.gameObject.SetActive(true);
            texture_mc.mainTexture = RyAbsFrame.GetRyData<McDetailData>().GetMcTexture(formulaData.FormulaRecord.FormulaRecord.McName);
        }
    }

}
