/*
 * Draws one entry in the activity title list: a localised name, a red-point badge counting quests
 * ready to claim, and a selection highlight that OnChoose and OnNotChoose switch on and off. An
 * ActivityID of -1 marks an "all activities" entry with a fixed name and no badge. The cell starts
 * watching quest update events in GetElement. On each update it fetches its activity again from
 * ActivityManager.ActivityList by ID and redraws, and DestroyClean removes the watch.
 */
namespace Implement
{
    using static Com.Dorvilio.Model.McProtobufMessage;
    using Velmelor.Enum;
    using Velmelor.Extend;
    using Velmelor.Frame;
    using Velmelor.Il8n;
    using Velmelor.View;
    using Rycommon.Event;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public sealed class ActivityTitleCell : RyCell
    {
        private UILabel label_activity_name;
        private UILabel label_activity_red_point_num_cell;
        private UISprite sprite_cell_background;
        private UISprite sprite_click_effect;
        private UISprite sprite_activity_red_point_cell;
        private DtoActivityInfo activityInfo;

        protected override void Draw()
        {
            // This entry with ID -1 has no quest list of its own, so no badge is computed for it.
            if (this.activityInfo.ActivityID == -1)
            {
                this.sprite_activity_red_point_cell.gameObject.SetActive(false);
                this.label_activity_name.text = McUsing.GetIl8N("所有活动", new string[0]);
                this.sprite_click_effect.gameObject.SetActive(false);
            }
            else
            {
                RyIl8nVersion currentVersion = RyAbsFrame.GetRyModule<RyAbsIl8NModule>().CurrentVersion;
                this.label_activity_name.text = McUsing.TryGetContent(this.activityInfo.ActivityName, currentVersion);
                // Draw always clears the highlight, so a redraw after an update event hides the
                // selection until OnChoose is called again.
                this.sprite_click_effect.gameObject.SetActive(false);
                // Counts only Finish quests, which are done but not yet claimed. For example, two
                // Finish quests and one GotAward quest show a badge of "2".
                List<DtoActivityQuestInfo> source = this.activityInfo.ActivityQuestList.FindAll(acq => acq.Status == QuestStatus.Finish);
                if (0 == source.Count)
                {
                    this.sprite_activity_red_point_cell.gameObject.SetActive(false);
                }
                else
                {
                    this.sprite_activity_red_point_cell.gameObject.SetActive(true);
                    this.label_activity_red_point_num_cell.text = source.Count.ToString();
                }
            }
        }

        protected override void GetElement()
        {
            this.label_activity_name = base.transform.FindChild("label_activity_name").GetComponent<UILabel>();
            this.label_activity_red_point_num_cell = base.transform.FindChild("sprite_activity_red_point_cell/label_activity_red_point_num_cell").GetComponent<UILabel>();
            this.sprite_cell_background = base.transform.FindChild("sprite_cell_background").GetComponent<UISprite>();
            this.sprite_activity_red_point_cell = base.transform.FindChild("sprite_activity_red_point_cell").GetComponent<UISprite>();
            this.sprite_click_effect = base.transform.FindChild("sprite_click_effect").GetComponent<UISprite>();
            // The watch is added in GetElement and not in Draw, so the redraw that OnUpdate
            // triggers does not add it again.
            this.ExWatchEvent(EventCode.Data_ActivityQuestDataUpdate, new RyEventDelegate(this.OnUpdate));
        }

        protected override void InitData()
        {
            this.activityInfo = base.ItemBase.data as DtoActivityInfo;
        }

        public void OnChoose()
        {
            this.sprite_click_effect.gameObject.SetActive(true);
        }

        public override void DestroyClean()
        {
            this.ExRemoveEvent(EventCode.Data_ActivityQuestDataUpdate, new RyEventDelegate(this.OnUpdate));
        }

        public void OnNotChoose()
        {
            this.sprite_click_effect.gameObject.SetActive(false);
        }

        private void OnUpdate(RyEventData eventData)
        {
            if (this.activityInfo.ActivityID != -1)
            {
                // The activity is fetched again by ID, so the badge counts the new quest statuses
                // and not those of the stale object passed in as item data.
                this.activityInfo = RyAbsFrame.GetRyManager<ActivityManager>().ActivityList.Find(info => info.ActivityID == this.activityInfo.ActivityID);
                this.Draw();
            }
        }
    }
}
