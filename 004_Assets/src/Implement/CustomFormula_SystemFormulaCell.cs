/*
 * Shows one entry of a system formula ranking list: creation time, localized name, 1-based rank,
 * view count, and a thumbs-up toggle with its count. A formula image appears only when a matching
 * image event arrives. GetElement caches the child widgets once, InitData takes the
 * DtoSystemFormula from the item, and Draw fills the widgets and wires the buttons, so Draw
 * depends on both having run. Clicking the thumbs-up sends the toggle state to the server; on
 * success it writes the new count back into formulaData and raises a local data-change event.
 * OnAdmin is called separately to reveal the admin widgets and the open/hidden switch, which
 * reports its changes through another protocol call.
 */
using UnityEngine;
using Rycommon.BaseType.InheritEnum;
using Velmelor.Frame;
using Velmelor.Net;
using Velmelor.View;
using Rycommon;
using Velmelor.Extend;
using Rycommon.Event;
using Rycommon.Debug;
using Velmelor.Il8n;
using Velmelor.Enum;
using System;
using Implement;
using Velmelor.UIExtendFrame.Ngui;
using static Com.Dorvilio.Model.McProtobufMessage;
using Share_mc.Protocol;

namespace Implement
{
    public sealed class CustomFormula_SystemFormulaCell : RyCell
    {
        UILabel label_creat_time;
        UILabel label_formula_name;
        UILabel label_index;
        UILabel label_good_mark;
        UILabel label_view_times;
        UISprite sprite_system_head;
        UISprite sprite_good_mark_checkmark;
        RyUEButton button_is_goodMark;
        RyUEButton button_is_open;
        RyUEButton button_admin_set_img;

        DtoSystemFormula formulaData;
        UIToggle toggle_good_mark;
        UITexture texture_formula_img;
        /// <summary>
        /// Guards GetElement so the child lookups happen only on the first call; later calls reuse
        /// the cached widgets.
        /// </summary>
        bool isInit;
        /// <summary>
        /// Set only by OnAdmin and read by OnClickIsOpen. The open button is hidden in Draw and
        /// shown only by OnAdmin, so a click can only reach OnClickIsOpen after these are filled.
        /// </summary>
        UILabel label_is_open;
        UIToggle toggle_is_open;

        protected override void GetElement()
        {
            if (!isInit)
            {
                label_creat_time = this.transform.FindChild("label_creat_time").GetComponent<UILabel>();
                label_formula_name = this.transform.FindChild("label_formula_name").GetComponent<UILabel>();
                label_index = this.transform.FindChild("label_index").GetComponent<UILabel>();
                sprite_good_mark_checkmark = this.transform.FindChild("toggle_good_mark/sprite_good_mark_checkmark").GetComponent<UISprite>();
                sprite_system_head = this.transform.FindChild("sprite_system_head").GetComponent<UISprite>();
                button_is_open = this.transform.FindChild("toggle_is_open").GetComponent<RyUEButton>();
                button_is_goodMark = this.transform.FindChild("toggle_good_mark").GetComponent<RyUEButton>();
                button_admin_set_img = this.transform.FindChild("button_admin_set_img").GetComponent<RyUEButton>();

                toggle_good_mark = this.transform.FindChild("toggle_good_mark").GetComponent<UIToggle>();
                label_good_mark = this.transform.FindChild("toggle_good_mark/label_good_mark").GetComponent<UILabel>();
                label_view_times = this.transform.FindChild("sprite_view_times/label_view_times").GetComponent<UILabel>();
                texture_formula_img = this.transform.FindChild("texture_formula_img").GetComponent<UITexture>();

                isInit = true;
            }
        }

        #region 系统公式排行榜


        protected override void InitData()
        {
            // Draw and every handler read this one reference, so they all see the same object that
            // OnClickGoodMark later updates in place.
            formulaData = this.ItemBase.data as DtoSystemFormula;
        }

        protected override void Draw()
        {
            RyIl8nVersion version = RyAbsFrame.GetRyModule<RyAbsIl8NModule>().CurrentVersion;
            // CreatTime is a string parsed with the current culture and rewritten in a fixed
            // year-month-day, 24-hour pattern; DateTime.Parse throws if the string cannot be
            // parsed.
            label_creat_time.text = System.DateTime.Parse(formulaData.CreatTime).ToString("yyyy-MM-dd HH:mm:ss");
            label_formula_name.text = McUsing.TryGetContent(formulaData.Il8nFormulaName, version);
            // DataIndex is zero-based, so the row at index 0 shows rank "1".
            label_index.text = (this.ItemBase.DataIndex + 1).ToString();
            label_view_times.text = formulaData.ViewTimes.ToString();
            // Admin-only widgets are hidden on every draw and OnAdmin turns them back on, so
            // OnAdmin has to be called after Draw.
            button_admin_set_img.gameObject.SetActive(false);
            // Seeds the toggle from the stored flag before UpdateGoodMark, which reads the toggle
            // rather than the data to choose the icon.
            toggle_good_mark.value = formulaData.IsGoodMark;
            UpdateGoodMark();
            texture_formula_img.gameObject.SetActive(false);
            button_is_open.gameObject.SetActive(false);
            button_is_open.OnClicked = OnClickIsOpen;
            button_is_goodMark.OnClicked = OnClickGoodMark;
            // Subscribes to image-loaded events; DestroyClean removes this subscription.
            RyAbsFrame.StaticWatchEvent(EventCode.Data_GetSystemFormulaImgSuccess, OnGetFormulaImgSuccess);
        }

        void OnGetFormulaImgSuccess(RyEventData eventData)
        {
            IDAndTexture idAndTexture = eventData.Data as IDAndTexture;

            // Events without a payload or a texture are ignored, so the image stays hidden.
            if (idAndTexture == null || idAndTexture.texture == null)
            {
                return;
            }
            // The event reaches every subscribed cell, so only the cell whose formula Id matches
            // takes the texture.
            if (idAndTexture.Id == formulaData.Id)
            {
                if (idAndTexture.texture == null)
                {
                    texture_formula_img.gameObject.SetActive(false);
                }
                else
                {
                    texture_formula_img.gameObject.SetActive(true);
                    texture_formula_img.mainTexture = idAndTexture.texture;
                }
            }
        }


        void UpdateGoodMark()
        {
            // The icon follows the toggle's current value (filled thumb when on, empty when off),
            // while the count comes from the data.
            sprite_good_mark_checkmark.spriteName = toggle_good_mark.value ? "thumb_up" : "thumb_up_empty";
            label_good_mark.text = formulaData.GoodMarkTimes.ToString();
        }

        void OnClickGoodMark()
        {
            // The toggle's value at click time is sent as the requested state. The local data and
            // count change only when the server replies with the success code.
            RyAbsProtocol.Init(McLogicCode.CustomFormula_SetGoodMark)
                .AppendData("Id", formulaData.Id)
                .AppendData("isGoodMark", toggle_good_mark.value)
                .SendProtocol((protocol) =>
                {
                    if (protocol.ErrorCode == McErrorCode.Common_Success.Value)
                    {
                        // The server's total replaces the local count instead of being added to
                        // it.
                        int goodMarkTimes = protocol.GetInt("GoodMarkTimes").Value;
                        formulaData.GoodMarkTimes = goodMarkTimes;
                        formulaData.IsGoodMark = toggle_good_mark.value;
                        // Listeners receive the same formulaData object that was just updated.
                        RyAbsFrame.StaticIssueEvent(EventCode.Data_CustomFormulaLocalDataChange, formulaData);
                        UpdateGoodMark();
                    }
                });
        }

        #endregion

        #region 我的公式-系统排行榜公式-获取图片
        public override void DestroyClean()
        {
            // Removes the image handler registered in Draw so a destroyed cell no longer receives
            // the event.
            RyAbsFrame.ExRemoveEvent(EventCode.Data_GetSystemFormulaImgSuccess, OnGetFormulaImgSuccess);
        }

        #endregion

        #region 管理设置

        public void OnAdmin()
        {
            // The open toggle and its label are looked up here rather than in GetElement, so they
            // exist only after this call.
            toggle_is_open = this.transform.FindChild("toggle_is_open").GetComponent<UIToggle>();
            var admin_mc = this.transform.FindChild("texture_admin_mc").GetComponent<UITexture>();
            // Moves the formula image and resizes it to a fixed 120 by 60 box for the admin
            // layout.
            texture_formula_img.transform.localPosition = new Vector3(152, 21, 0);
            texture_formula_img.width = 120;
            texture_formula_img.height = 60;
            button_is_open.gameObject.SetActive(true);
            admin_mc.gameObject.SetActive(true);

            label_is_open = toggle_is_open.transform.FindChild("label_is_open").GetComponent<UILabel>();

            toggle_is_open.gameObject.SetActive(true);
            button_admin_set_img.gameObject.SetActive(true);
            button_admin_set_img.OnClicked = OnClickUpLoadTexture;

            // Shows the texture that the shared McDetailData returns for the formula's McName.
            admin_mc.mainTexture = RyAbsFrame.GetRyData<McDetailData>().GetMcTexture(formulaData.McName);
            toggle_is_open.value = formulaData.isOpen;
            // The label shows a fixed prefix followed by public or hidden, depending on the
            // toggle.
            label_is_open.text = "当前状态：" + (toggle_is_open.value ? "公开" : "隐藏");
        }

        void OnClickIsOpen()
        {
            // The label is updated from the toggle before the request goes out, so it shows the
            // requested state whatever the server replies.
            label_is_open.text = "当前状态：" + (toggle_is_open.value ? "公开" : "隐藏");
            RyAbsProtocol.Init(McLogicCode.CustomFormula_ChangeOpen)
                .AppendData("ID", formulaData.Id)
                .AppendData("IsOpen", toggle_is_open.value)
                .SendProtocol((protocol) =>
                {
                    if (protocol.ErrorCode == McErrorCode.Common_Success.Value)
                    {
                        // On success, logs the formula Id, the displayed name and the new open
                        // flag.
                        RyDebuger.LogError(
                            string.Format("管理员修改公式成功，修改公式【ID：{0}，公式名{1}】，公开状态为{2}"
                            , formulaData.Id, label_formula_name.text, toggle_is_open.value));
                    }
                });
        }

        private void OnClickUpLoadTexture()
        {
        }

        #endregion
    }
}
