/*
 * Renders one of the player's own custom formulas in a list and handles its row actions. Draw
 * fills the labels from the bound DtoCustomFormula and wires the delete, public/private and like
 * buttons. Each button sends a protocol request with the record Id, and only on Common_Success
 * does it write the server's answer back into formulaData and redraw the affected part. Likes also
 * raise Data_CustomFormulaLocalDataChange and deletes raise Data_CustomFormulaLocalDelete, so
 * other listeners can update their copies.
 */
using System;
using Rycommon;
using Rycommon.BaseType.InheritEnum;
using Rycommon.Event;
using Velmelor;
using Velmelor.Frame;
using Velmelor.Net;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.View;
using Share_mc.Protocol;
using UnityEngine;
using static Com.Dorvilio.Model.McProtobufMessage;
using Velmelor.Extend;

namespace Implement {
    public sealed class CustomFormula_MyFormulaCell : RyCell
    {
        private RyUEButton button_delete;
        private UILabel label_creat_time;
        private UILabel label_exp_level;
        private UILabel label_formula_name;
        private UILabel label_index;
        private UILabel label_is_open;
        private UILabel label_my_name;
        private UILabel label_view_times;
        private UILabel label_status;
        private UISprite sprite_avatar_box;
        private UISprite sprite_honor;
        private UISprite sprite_toggle_is_open_mark;
        private UIToggle toggle_is_open;
        private RyUEButton button_is_open;
        private UIButton uibutton_is_open;
        /// <summary>
        /// Guards GetElement so the child lookups run only once per cell instance.
        /// </summary>
        private bool isInit;
        private bool isRegistedThridHead;
        private DtoCustomFormula formulaData;
        private UIToggle toggle_good_mark;
        private RyUEButton button_is_goodMark;
        private UISprite sprite_good_mark_checkmark;
        private UILabel label_good_mark;
    
        /// <summary>
        /// Sprite names for the public/private mark. DrawAboutToggle also copies the chosen one
        /// into the button's normal sprite.
        /// </summary>
        private const string ICON_PUBLIC = "custom_formula_public";
        private const string ICON_PRIVATE = "custom_formula_private";

        protected override void GetElement()
        {
            if (!isInit)
            {
                button_delete = transform.FindChild("button_delete").GetComponent<RyUEButton>();
                label_good_mark = transform.FindChild("toggle_good_mark/label_good_mark").GetComponent<UILabel>();
                label_creat_time = transform.FindChild("label_creat_time").GetComponent<UILabel>();
                label_exp_level = transform.FindChild("label_exp_level").GetComponent<UILabel>();
                label_formula_name = transform.FindChild("label_formula_name").GetComponent<UILabel>();
                label_index = transform.FindChild("label_index").GetComponent<UILabel>();
                label_is_open = transform.FindChild("toggle_is_open/label_is_open").GetComponent<UILabel>();
                label_my_name = transform.FindChild("label_my_name").GetComponent<UILabel>();
                label_view_times = transform.FindChild("sprite_view_times/label_view_times").GetComponent<UILabel>();
                label_status = transform.FindChild("label_status").GetComponent<UILabel>();
                sprite_avatar_box = transform.FindChild("button_head/sprite_avatar_box").GetComponent<UISprite>();
                sprite_honor = transform.FindChild("sprite_honor").GetComponent<UISprite>();
                toggle_good_mark = transform.FindChild("toggle_good_mark").GetComponent<UIToggle>();
                toggle_is_open = transform.FindChild("toggle_is_open").GetComponent<UIToggle>();
                sprite_toggle_is_open_mark = toggle_is_open.transform.FindChild("sprite_toggle_is_open_mark").GetComponent<UISprite>();
                sprite_good_mark_checkmark = transform.FindChild("toggle_good_mark/sprite_good_mark_checkmark").GetComponent<UISprite>();
                button_is_goodMark = transform.FindChild("toggle_good_mark").GetComponent<RyUEButton>();
                button_is_open = transform.FindChild("toggle_is_open").GetComponent<RyUEButton>();
                uibutton_is_open = this.button_is_open.GetUiButton();
                isInit = true;
            }
        }

        protected override void InitData()
        {
            formulaData = ItemBase.data as DtoCustomFormula;
        }

        protected override void Draw()
        {
            //delete
            button_delete.OnClicked = OnClickDelete; 
            label_exp_level.text = "Lv" + formulaData.UserExpLevel;
            label_my_name.text = formulaData.NickName;
            label_formula_name.text = formulaData.FormulaRecord.FormulaRecord.FormulaName;
            // CreatTime is parsed with DateTime.Parse under the current culture and re-emitted as
            // year-month-day with 24-hour time. A string Parse cannot read throws a
            // FormatException and stops the rest of Draw.
            label_creat_time.text = DateTime.Parse(formulaData.FormulaRecord.CreatTime).ToString("yyyy-MM-dd HH:mm:ss");
            // DataIndex is zero-based, so the first row shows 1.
            label_index.text = (ItemBase.DataIndex + 1).ToString();
            label_view_times.text = formulaData.ViewTimes.ToString();
            // A null or empty AvatarBox falls back to the white frame sprite.
            sprite_avatar_box.spriteName = formulaData.AvatarBox.IsNullOrEmpty() ? "head_outside_white" : formulaData.AvatarBox;
            // The honor sprite name comes from the StaticGradeData entry that matches the user's
            // rank score.
            sprite_honor.spriteName = RyAbsFrame.GetRyData<StaticGradeData>().GetSingle(formulaData.UserRankScore).GetGradeDesc().GetGradeLevel();
            toggle_good_mark.value = formulaData.IsGoodMark;
            UpdateGoodMark();
            DrawAboutToggle();
            // Handlers are assigned with = rather than added, so each Draw replaces callbacks left
            // from a previous binding of this cell instead of stacking them.
            button_is_open.OnClicked = OnToggleChange;
            button_is_goodMark.OnClicked = OnClickGoodMark;
        }

        private void UpdateGoodMark()
        {
            // The checkmark follows the toggle's current value, while the count always comes from
            // formulaData.
            sprite_good_mark_checkmark.spriteName = toggle_good_mark.value ? "thumb_up" : "thumb_up_empty";
            label_good_mark.text = formulaData.GoodMarkTimes.ToString();
        }

        private void OnClickGoodMark()
        {
            // Sends the toggle's value as it stands at click time. On success, the server's
            // GoodMarkTimes replaces the local count and that toggle value is stored as
            // IsGoodMark. Any other error code leaves formulaData and the labels as they were.
            RyAbsProtocol.Init(McLogicCode.CustomFormula_SetGoodMark)
    .AppendData("Id", formulaData.FormulaRecord.Id)
    .AppendData("isGoodMark", toggle_good_mark.value)
    .SendProtocol(p =>
    {
        if (p.ErrorCode == RyErrorCode.Common_Success.Value)
        {
            int goodMarkTimes = (int) p.GetInt("GoodMarkTimes");
            formulaData.GoodMarkTimes = goodMarkTimes;
            formulaData.IsGoodMark = toggle_good_mark.value;
            RyAbsFrame.StaticIssueEvent(EventCode.Data_CustomFormulaLocalDataChange, formulaData);
            UpdateGoodMark();
        }
    });
        }

        private void DrawAboutToggle()
        {
            // The toggle is forced back to the stored isOpen value, so a click the server has not
            // confirmed is undone on the next redraw.
            toggle_is_open.value = formulaData.FormulaRecord.FormulaRecord.isOpen;
            sprite_toggle_is_open_mark.spriteName = toggle_is_open.value ? ICON_PUBLIC : ICON_PRIVATE;
            // Copying the mark into the button's normal sprite keeps the button showing the same
            // icon when it returns to its normal state.
            uibutton_is_open.normalSprite = sprite_toggle_is_open_mark.spriteName;
            if (formulaData.FormulaRecord.FormulaRecord.isOpen)
            {
                OnOpen();
            }
            else
            {
                OnNotOpen();
            }
        }

        //0 - 等待审核；1 - 已公开；2 - 审核不通过； 3 - 审核失败：描述非法；
        private void OnNotOpen()
        {
            label_status.gameObject.SetActive(false);
            label_is_open.text = McUsing.GetIl8N("私藏");
        }

        private void OnOpen()
        {
            label_is_open.text = McUsing.GetIl8N("公开");
            label_status.gameObject.SetActive(true);
            // Status values other than 0 to 3 match no case and leave the label's previous text.
            switch (formulaData.FormulaRecord.Status)
            {
                case 0:
                    label_status.text = McUsing.GetIl8N("等待审核");
                    break;
                case 1:
                    label_status.text = McUsing.GetIl8N("已公开");
                    break;
                case 2:
                    label_status.text = McUsing.GetIl8N("审核不通过");
                    break;
                case 3:
                    label_status.text = McUsing.GetIl8N("审核失败：{0}", "描述非法");
                    break;
            }
        }

        private void OnToggleChange()
        {
            //发送协议
            RyAbsProtocol.Init(McLogicCode.CustomFormula_ChangeOpen)
                .AppendData("ID", formulaData.FormulaRecord.Id)
                .AppendData("IsOpen", toggle_is_open.value)
                .SendProtocol(protocol =>
                {
                    // Only Common_Success writes the toggle's value into the record and redraws.
                    // No other case is given, so on any other code the record keeps its old
                    // isOpen.
                    protocol.ErrorCode.Swith(protocol)
                        .Case(RyErrorCode.Common_Success.Value, s =>
                        {
                            formulaData.FormulaRecord.FormulaRecord.isOpen = toggle_is_open.value;
                            DrawAboutToggle();
                        })
                        .Default();
                });
        }

        /// <summary>
        /// Deletion is requested by sending Status -1. On success, the local delete event carries
        /// the record Id to listeners and a float tip is shown.
        /// </summary>
        private void OnClickDelete()
        {
            //发送协议
            RyAbsProtocol.Init(McLogicCode.CustomFormula_ChangeStatus)
                .AppendData("ID", formulaData.FormulaRecord.Id)
                .AppendData("Status", -1)
                .SendProtocol(protocol =>
                {
                    protocol.ErrorCode.Swith(protocol)
                        .Case(RyErrorCode.Common_Success.Value, s =>
                        {
                            this.ExIssueEvent(EventCode.Data_CustomFormulaLocalDelete, formulaData.FormulaRecord.Id);
                            this.ExIssueEvent(RyEventCode.View_CreateFloatTip, "成功删除公式");
                        })
                        .Default();
                });
        }
    }
}
