/*
 * Draws one activity quest row: a description, a progress text, an action button whose look
 * depends on the quest status, and a nested grid of reward cells. Draw writes the description,
 * sets the button through AllAboutDraw and binds the click and update handlers. It then picks one
 * of three layouts by quest enum number: 11 with GoldAward -1 is first-pay, 12 is cumulative
 * recharge, and all others are generic. A click is handed to ActivityManager. An update event for
 * the same RecordID replaces questInfo but redraws only the button and tick state; the progress,
 * description and rewards keep their earlier values.
 */
namespace Implement
{
    using static Com.Dorvilio.Model.McProtobufMessage;
    using Velmelor.Extend;
    using Velmelor.Frame;
    using Velmelor.UIExtendFrame.Ngui;
    using Velmelor.View;
    using Rycommon.Event;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    public sealed class ActivityQuestCell : RyCell
    {
        private RyUEButton button_ensure;
        private UIButton uibutton_ensure;
        private UILabel label_desc;
        private UILabel label_ensure;
        private UILabel label_progess;
        private UILabel label_tick_get;
        private UISprite sprite_background;
        private UISprite sprite_tick;
        /// <summary>
        /// Fetched once when the field is initialised. It supplies quest names and the "go" lookup,
        /// and it handles clicks.
        /// </summary>
        private ActivityManager activityManager = RyAbsFrame.GetRyManager<ActivityManager>();
        private DtoActivityQuestInfo questInfo;
        private Rygrid rygrid_quest_award_show;
        /// <summary>
        /// Makes the child lookups run only once per component, however often GetElement is called.
        /// </summary>
        private bool isInit;

        protected override void Draw()
        {
            // Quests 11 and 12 get their description text later in Draw, from their own templates,
            // not from the manager's quest name.
            if ((this.questInfo.ActivityQuestEnumNum != 11) && (this.questInfo.ActivityQuestEnumNum != 12))
            {
                this.label_desc.text = McUsing.GetIl8N(this.activityManager.GetActivityQuestName(this.questInfo.ActivityQuestEnumNum), new string[0]);
            }

            this.AllAboutDraw();
            // The click callback is set by assignment, so a repeated Draw replaces it and does not
            // stack a second one.
            this.Binding();
            // The first-pay layout is chosen only when GoldAward is -1. A quest 11 with any other
            // GoldAward goes to the generic progress-and-rewards branch.
            if ((11 == this.questInfo.ActivityQuestEnumNum) && (-1 == this.questInfo.GoldAward))
            {
                this.OnFirstPayDraw();
            }
            else if (12 == this.questInfo.ActivityQuestEnumNum)
            {
                this.label_desc.text = McUsing.GetIl8N("累计充值智力{0}", new string[] { this.questInfo.TargetNum.ToString() });
                this.label_progess.text = this.questInfo.Progess + " / " + this.questInfo.TargetNum;
                this.DrawAward();
            }
            else
            {
                this.label_progess.text = this.questInfo.Progess + " / " + this.questInfo.TargetNum;
                this.DrawAward();
            }
        }

        private void DrawAward()
        {
            // Builds the reward entries from questInfo. The grid then fills itself from the named
            // template.
            List<ActivityQuestAwardSingleCellData> data = McUsing.CreatAwardCellData(this.questInfo);
            this.rygrid_quest_award_show.SetTemplate<ActivityQuestAwardSingleCellData>(data, "button_quest_award_single_cell", "button_quest_award_single_cell", null);
            List<Transform> list = this.rygrid_quest_award_show.GetEffectiveChildsList;
            // Every effective child of the grid gets an ActivityQuestAwardSingleCell added, which
            // is then initialised with the activity view root's name.
            foreach (ActivityQuestAwardSingleCell cell in from son in list select son.gameObject.AddComponent<ActivityQuestAwardSingleCell>())
            {
                cell.Init(ViewActivity.Instance.ViewRoot.name);
            }
        }

        private void AllAboutDraw()
        {
            // The tick is hidden first, so only the GotAward case shows it again.
            this.sprite_tick.gameObject.SetActive(false);
            switch (this.questInfo.Status)
            {
                case QuestStatus.NotFinish:
                    // The "go" button is shown only when the manager has an entry keyed by this
                    // quest number cast to ActivityType. Otherwise the unfinished quest has no
                    // button at all.
                    if (this.activityManager.ActivityQuestDic.ContainsKey((ActivityType) this.questInfo.ActivityQuestEnumNum))
                    {
                        this.label_ensure.text = McUsing.GetIl8N("前往", new string[0]);
                        this.button_ensure.gameObject.SetActive(true);
                        this.sprite_background.spriteName = "quest_cell_go";
                        // Sets the button's normal sprite to the same value, so its state changes
                        // keep the new background and do not fall back to the old one.
                        this.uibutton_ensure.normalSprite = this.sprite_background.spriteName;
                        break;
                    }
                    this.button_ensure.gameObject.SetActive(false);
                    break;

                case QuestStatus.Finish:
                    this.button_ensure.gameObject.SetActive(true);
                    this.label_ensure.text = McUsing.GetIl8N("领取", new string[0]);
                    this.sprite_background.spriteName = "quest_cell_get";
                    this.uibutton_ensure.normalSprite = this.sprite_background.spriteName;
                    break;

                case QuestStatus.GotAward:
                    this.label_tick_get.text = McUsing.GetIl8N("已领取", new string[0]);
                    this.sprite_tick.gameObject.SetActive(true);
                    this.button_ensure.gameObject.SetActive(false);
                    break;
            }
        }

        private void Binding()
        {
            this.button_ensure.OnClicked = new EventDelegate.Callback(this.OnClickEnsure);
            this.ExWatchEvent(EventCode.Data_ActivityQuestDataUpdate, new RyEventDelegate(this.OnUpdate));
        }

        public override void DestroyClean()
        {
            // Uses the same event code and handler as the watch in Binding, so that watch is the
            // one removed.
            this.ExRemoveEvent(EventCode.Data_ActivityQuestDataUpdate, new RyEventDelegate(this.OnUpdate));
        }

        protected override void GetElement()
        {
            if (!this.isInit)
            {
                this.button_ensure = base.transform.FindChild("button_ensure").GetComponent<RyUEButton>();
                this.uibutton_ensure = McUsing.GetUiButton(this.button_ensure);
                this.label_desc = base.transform.FindChild("label_desc").GetComponent<UILabel>();
                this.label_ensure = base.transform.FindChild("button_ensure/label_ensure").GetComponent<UILabel>();
                this.label_progess = base.transform.FindChild("label_progess").GetComponent<UILabel>();
                this.label_tick_get = base.transform.FindChild("sprite_tick/label_tick_get").GetComponent<UILabel>();
                this.sprite_background = base.transform.FindChild("button_ensure/sprite_background").GetComponent<UISprite>();
                this.sprite_tick = base.transform.FindChild("sprite_tick").GetComponent<UISprite>();
                this.rygrid_quest_award_show = base.transform.FindChild("rygrid_quest_award_show").GetComponent<Rygrid>();
                this.isInit = true;
            }
        }

        protected override void InitData()
        {
            this.questInfo = base.ItemBase.data as DtoActivityQuestInfo;
        }

        private void OnClickEnsure()
        {
            this.activityManager.OnClickActivityQuestEnsure(this.questInfo);
        }

        private void OnFirstPayDraw()
        {
            // While unfinished, the first-pay quest shows a fixed "0 / 1" instead of its stored
            // progress.
            this.label_progess.text = (this.questInfo.Status == QuestStatus.NotFinish) ? "0 / 1" : (this.questInfo.Progess + " / " + this.questInfo.TargetNum);
            // Gives the bonus ratio. For example, 300/100 = 3.0 shows as "3", because the fraction
            // is below 0.001, while 250/100 = 2.5 shows as "2.5" through F1.
            float num = ((float) this.questInfo.IntellectAward) / ((float) this.questInfo.TargetNum);
            this.label_desc.text = McUsing.GetIl8N("首次充值智力，买1送{0}", new string[] { ((num - ((int) num)) < 0.001) ? ((int) num).ToString() : num.ToString("F1") });
        }

        private void OnUpdate(RyEventData eventData)
        {
            DtoActivityQuestInfo data = eventData.Data as DtoActivityQuestInfo;
            // Events for other records, or with data of another type, are ignored.
            if ((data != null) && (data.RecordID == this.questInfo.RecordID))
            {
                this.questInfo = data;
                this.AllAboutDraw();
            }
        }
    }
}
