/*
 * Shows one daily quest: a 1-based index, a description, up to four reward icons with amounts, a
 * progress count, and an action button whose look depends on the quest status. GetElement caches
 * the widgets once, and InitData takes the DtoDailyQuest from the item. Draw renders through
 * AboutDraw, then wires the update event and the click through AboutBinding. The button hands the
 * click to QuestManager, whose callback marks the quest as awarded and redraws. Updates arriving
 * on the daily-quest event for the same Id replace the data and redraw through OnReDraw, and
 * DestroyClean drops that subscription.
 */
using UnityEngine;
using System;
using static Com.Dorvilio.Model.McProtobufMessage;
using Velmelor.View;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.Frame;
using Rycommon.BaseType.InheritEnum;
using Velmelor.Extend;
using Rycommon.Event;
using Rycommon.Debug;
using Velmelor.Il8n;
using Velmelor.Enum;
using Implement;


namespace Implement
{
    public sealed class DailyQuestCell : RyCell
    {
        UILabel label_exp_award_num;
        UILabel label_gold_award_num;
        UILabel label_intellect_award_num;
        UILabel label_quest_desc;
        UILabel label_stamina_award_num;
        UILabel label_progess;
        UILabel label_index;
        UILabel label_ensure;
        UILabel label_tick_get;

        UISprite sprite_exp_award;
        UISprite sprite_gold_award;
        UISprite sprite_intellect_award;
        UISprite sprite_stamina_award;
        UISprite sprite_ensure_background;
        UISprite sprite_tick;
        RyUEButton button_ensure;
        UIButton uibutton_ensure;
        /// <summary>
        /// Resolved when the cell object is created, so the manager and the static quest data must
        /// already be available from the frame at that point.
        /// </summary>
        QuestManager questManager = RyAbsFrame.GetRyManager<QuestManager>();
        StaticQuestData staticQuestData = RyAbsFrame.GetRyData<StaticQuestData>();
        /// <summary>
        /// OnReDraw replaces this record together with the item's data.
        /// </summary>
        public DtoDailyQuest dailyQuest;
        bool isInit;

        protected override void GetElement()
        {
            if (!isInit)
            {
                label_exp_award_num = this.transform.FindChild("sprite_exp_award/label_exp_award_num").GetComponent<UILabel>();
                label_gold_award_num = this.transform.FindChild("sprite_gold_award/label_gold_award_num").GetComponent<UILabel>();
                label_intellect_award_num = this.transform.FindChild("sprite_intellect_award/label_intellect_award_num").GetComponent<UILabel>();
                label_quest_desc = this.transform.FindChild("label_quest_desc").GetComponent<UILabel>();
                label_stamina_award_num = this.transform.FindChild("sprite_stamina_award/label_stamina_award_num").GetComponent<UILabel>();
                label_progess = this.transform.FindChild("label_progess").GetComponent<UILabel>();
                label_index = this.transform.FindChild("label_index").GetComponent<UILabel>();
                label_ensure = this.transform.FindChild("button_ensure/label_ensure").GetComponent<UILabel>();
                label_tick_get = this.transform.FindChild("sprite_tick/label_tick_get").GetComponent<UILabel>();

                sprite_exp_award = this.transform.FindChild("sprite_exp_award").GetComponent<UISprite>();
                sprite_gold_award = this.transform.FindChild("sprite_gold_award").GetComponent<UISprite>();
                sprite_intellect_award = this.transform.FindChild("sprite_intellect_award").GetComponent<UISprite>();
                sprite_stamina_award = this.transform.FindChild("sprite_stamina_award").GetComponent<UISprite>();
                sprite_ensure_background = this.transform.FindChild("button_ensure/sprite_ensure_background").GetComponent<UISprite>();
                sprite_tick = this.transform.FindChild("sprite_tick").GetComponent<UISprite>();

                button_ensure = this.transform.FindChild("button_ensure").GetComponent<RyUEButton>();
                // Keeps the underlying UIButton so its normal sprite can be switched to match the
                // background sprite for each status.
                uibutton_ensure = button_ensure.GetUiButton();
                isInit = true;
            }
        }

        protected override void InitData()
        {

            dailyQuest = this.ItemBase.data as DtoDailyQuest;

        }

        protected override void Draw()
        {
            AboutDraw();
            AboutBinding();
        }

        private void AboutDraw()
        {
            label_index.text = (this.ItemBase.DataIndex + 1).ToString();
            // The static quest data builds the description text from the whole quest record.
            label_quest_desc.text = staticQuestData.RequestQuestDesc(dailyQuest);
            DrawAward(sprite_exp_award, label_exp_award_num, dailyQuest.ExpAward);
            DrawAward(sprite_gold_award, label_gold_award_num, dailyQuest.GoldAward);
            DrawAward(sprite_intellect_award, label_intellect_award_num, dailyQuest.IntellectAward);
            DrawAward(sprite_stamina_award, label_stamina_award_num, dailyQuest.StaminaAward);
            // Progress shows as current over target; for example, 2 done of 5 gives "2/5".
            label_progess.text = dailyQuest.ProgessNum + "/" + dailyQuest.TargetNum;


            // AboutDraw runs again after each change, so the look left by the previous status is
            // reset first: tick hidden, button shown. Statuses outside the three cases below keep
            // this default.
            sprite_tick.gameObject.SetActive(false);
            button_ensure.gameObject.SetActive(true);

            switch ((QuestStatus)dailyQuest.Status)
            {
                case QuestStatus.Finish:
                    // A finished quest gets a claim button. The UIButton's normal sprite is set
                    // too, so after a press the button returns to this sprite and not the previous
                    // one.
                    label_ensure.text = McUsing.GetIl8N("领取");
                    sprite_ensure_background.spriteName = "quest_cell_get";
                    uibutton_ensure.normalSprite = sprite_ensure_background.spriteName;
                    break;
                case QuestStatus.GotAward:
                    // Claimed quests swap the button for a tick with localized claimed text.
                    label_tick_get.text = McUsing.GetIl8N("已领取");
                    sprite_tick.gameObject.SetActive(true);
                    button_ensure.gameObject.SetActive(false);
                    break;
                case QuestStatus.NotFinish:
                    //无法跳转的功能，不显示相应按钮：
                    if (questManager.NoJumpTypeList.Contains(dailyQuest.DailyQuestType))
                    {
                        button_ensure.gameObject.SetActive(false);
                    }
                    else
                    {
                        // Unfinished quests that allow a jump get a go button, with the normal
                        // sprite synced as in the finished case.
                        label_ensure.text = McUsing.GetIl8N("前往");
                        sprite_ensure_background.spriteName = "quest_cell_go";
                        uibutton_ensure.normalSprite = sprite_ensure_background.spriteName;
                    }
                    break;
            }

        }

        private void AboutBinding()
        {
            // Registers on the cell itself; DestroyClean removes the same handler.
            this.ExWatchEvent(EventCode.Quest_DailyDataUpdate, OnDailyQuestDataChange);

            button_ensure.OnClicked = () =>
            {
                // The click passes ItemBase and a callback to QuestManager, which decides when the
                // callback runs.
                questManager.OnDailyCellClick(ItemBase, () =>
                {
                    // Unity's overloaded equality reports a destroyed object as null, so if the
                    // cell was destroyed before the callback runs, it only logs and skips the
                    // redraw.
                    if (this.gameObject == null || this.transform == null)
                    {
                        RyDebuger.LogError("点击的按钮属于已经被清除的cell");
                        return;
                    }
                    // Marks the local record as awarded and redraws only the visuals, without
                    // binding again.
                    dailyQuest.Status = QuestStatus.GotAward;
                    AboutDraw();


                });
            };
        }

        #region ui文本显示

        void DrawAward(UISprite sprite, UILabel label, int num)
        {
            // A zero amount hides the reward icon; any other amount shows it with an "x " prefix,
            // so 50 gives "x 50".
            if (num != 0)
            {
                sprite.gameObject.SetActive(true);
                label.text = "x " + num;
            }
            else
            {
                sprite.gameObject.SetActive(false);
            }
        }

        #endregion

        #region 数据监听

        private void OnDailyQuestDataChange(RyEventData eventData)
        {
            DtoDailyQuest data = eventData.Data as DtoDailyQuest;
            // Every cell receives every update, so only the cell with the same quest Id redraws.
            if (data.Id == dailyQuest.Id)
            {
                OnReDraw(data);
            }
        }
        #endregion

        #region 跳转页面后会返回

        public void OnReDraw(DtoDailyQuest _dailyQuest)
        {
            // Writing the record back into ItemBase.data keeps the item in step, so a later
            // InitData reads the new record rather than the old one.
            dailyQuest = _dailyQuest;
            ItemBase.data = dailyQuest;
            AboutDraw();
        }

        #endregion

        #region 销毁时取消绑定
        public override void DestroyClean()
        {
            this.ExRemoveEvent(EventCode.Quest_DailyDataUpdate, OnDailyQuestDataChange);
        }
        #endregion

    }
}
