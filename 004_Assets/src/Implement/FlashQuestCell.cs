/*
 * A list cell for one flash quest. InitData takes the quest's DtoQuestInfo and finds the matching
 * static table row. AboutDraw renders the index, description, four award icons and a
 * status-dependent button from the quest data and that row. AboutBinding wires the button to
 * QuestManager and listens for Quest_FlashUpdate, and DestroyClean removes that listener. An
 * update with the same quest Id replaces the cell's data and redraws without rebinding.
 */
using System.Collections.Generic;
using static Com.Dorvilio.Model.McProtobufMessage;
using Rycommon;
using Rycommon.Debug;
using Rycommon.Event;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.View;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace Implement
{
    public sealed class FlashQuestCell : RyCell
    {
        /// <summary>
        /// Both references are resolved once when the cell object is constructed, not on each draw.
        /// </summary>
        private StaticQuestData staticQuestData = Velmelor.Frame.RyAbsFrame.GetRyData<StaticQuestData>();
        private QuestManager questManager = Velmelor.Frame.RyAbsFrame.GetRyManager<QuestManager>();
        private UILabel label_exp_award_num;
        private UILabel label_gold_award_num;
        private UILabel label_index;
        private UILabel label_intellect_award_num;
        private UILabel label_progess;
        private UILabel label_quest_desc;
        private UILabel label_stamina_award_num;
        private UILabel label_ensure;
        private UILabel label_tick_get;
        private UISprite sprite_background;
        private UISprite sprite_exp_award;
        private UISprite sprite_gold_award;
        private UISprite sprite_intellect_award;
        private UISprite sprite_stamina_award;
        private UISprite sprite_quest_logo;
        private UISprite sprite_ensure_background;
        private UISprite sprite_tick;
        private RyUEButton button_ensure;
        private UIButton uibutton_ensure;
        private DtoQuestInfo questInfo;
        private LD_StaticFlashQuestTable flashQuestTable;
        /// <summary>
        /// Set after the first lookup, so a reused cell skips the FindChild calls on later
        /// GetElement calls.
        /// </summary>
        private bool isInit;
        /// <summary>
        /// Filled by GetElementAndAddToList with the index, progress, description, background and
        /// four award transforms.
        /// </summary>
        private List<Transform> NeedToMoveList = new List<Transform>();


        protected override void GetElement()
        {
            if (!isInit)
            {
                label_exp_award_num = transform.FindChild("sprite_exp_award/label_exp_award_num").GetComponent<UILabel>();
                label_gold_award_num = transform.FindChild("sprite_gold_award/label_gold_award_num").GetComponent<UILabel>();
                label_index = GetElementAndAddToList<UILabel>("label_index");
                label_intellect_award_num = transform.FindChild("sprite_intellect_award/label_intellect_award_num").GetComponent<UILabel>();
                label_progess = GetElementAndAddToList<UILabel>("label_progess");
                label_quest_desc = GetElementAndAddToList<UILabel>("label_quest_desc");
                label_stamina_award_num = transform.FindChild("sprite_stamina_award/label_stamina_award_num").GetComponent<UILabel>();
                label_ensure = transform.FindChild("button_ensure/label_ensure").GetComponent<UILabel>();
                label_tick_get = transform.FindChild("sprite_tick/label_tick_get").GetComponent<UILabel>();
                sprite_background = GetElementAndAddToList<UISprite>("sprite_background");
                sprite_exp_award = GetElementAndAddToList<UISprite>("sprite_exp_award");
                sprite_gold_award = GetElementAndAddToList<UISprite>("sprite_gold_award");
                sprite_intellect_award = GetElementAndAddToList<UISprite>("sprite_intellect_award");
                sprite_stamina_award = GetElementAndAddToList<UISprite>("sprite_stamina_award");
                sprite_quest_logo = transform.FindChild("sprite_quest_logo").GetComponent<UISprite>();
                sprite_ensure_background = transform.FindChild("button_ensure/sprite_ensure_background").GetComponent<UISprite>();
                sprite_tick = transform.FindChild("sprite_tick").GetComponent<UISprite>();
                button_ensure = transform.FindChild("button_ensure").GetComponent<RyUEButton>();
                // Kept so AboutDraw can point the button's normal sprite at the background sprite
                // it just set.
                uibutton_ensure = McUsing.GetUiButton(button_ensure);
                isInit = true;
            }
        }

        protected override void InitData()
        {
            questInfo = ItemBase.data as DtoQuestInfo;
            // List.Find returns the first row whose Id equals the quest's QuestId, or null when
            // none matches.
            flashQuestTable = staticQuestData.FlashTables.Find((item) => { return item.Id == questInfo.QuestId; });
        }

        protected override void Draw()
        {
            // AboutDraw never reactivates the progress label, so it stays hidden for every quest.
            label_progess.gameObject.SetActive(false);
            AboutDraw();
            AboutBinding();
        }

        private void AboutBinding()
        {
            // The lambda reads ItemBase at click time, so it passes whatever item the cell holds
            // then.
            button_ensure.OnClicked = () => { questManager.OnFlashCellClick(ItemBase); };
            RyUnityExtend.ExWatchEvent(this, EventCode.Quest_FlashUpdate, OnFlashQuestDataUpdate);
        }

        /// <summary>
        /// Removes the Quest_FlashUpdate watch added in AboutBinding.
        /// </summary>
        public override void DestroyClean()
        {
            RyUnityExtend.ExRemoveEvent(this, EventCode.Quest_FlashUpdate, OnFlashQuestDataUpdate);
        }

        private void AboutDraw()
        {

            // DataIndex is zero-based, so the first row (index 0) shows "1".
            label_index.text = (ItemBase.DataIndex + 1).ToString();
            label_quest_desc.text = flashQuestTable.Desc.GetIl8N();
            DrawAward(sprite_exp_award, label_exp_award_num, flashQuestTable.ExpAward);
            DrawAward(sprite_gold_award, label_gold_award_num, flashQuestTable.GoldAward);
            DrawAward(sprite_intellect_award, label_intellect_award_num, flashQuestTable.IntellectAward);
            DrawAward(sprite_stamina_award, label_stamina_award_num, flashQuestTable.StaminaAward);

            // The tick is hidden first, so only the GotAward case shows it.
            sprite_tick.gameObject.SetActive(false);
            // Finish turns the button into a claim button, and GotAward hides it behind the tick.
            // NotFinish shows a go button unless the quest type is in NoJumpTypeList. Any other
            // status leaves the button as the last draw left it.
            switch (questInfo.Status)
            {
                case QuestStatus.Finish:
                    label_ensure.text = "领取".GetIl8N();
                    sprite_ensure_background.spriteName = "quest_cell_get";
                    // NGUI's UIButton puts normalSprite back on its target when its state changes,
                    // so it must match the new background or the old sprite would return.
                    uibutton_ensure.normalSprite = sprite_ensure_background.spriteName;
                    break;
                case QuestStatus.GotAward:
                    label_tick_get.text = "已领取".GetIl8N();
                    sprite_tick.gameObject.SetActive(true);
                    button_ensure.gameObject.SetActive(false);
                    break;
                case QuestStatus.NotFinish:
                    if (questManager.NoJumpTypeList.Contains(flashQuestTable.EnumType))
                    {
                        button_ensure.gameObject.SetActive(false);
                    }
                    else
                    {
                        label_ensure.text = "前往".GetIl8N();
                        sprite_ensure_background.spriteName = "quest_cell_go";
                        uibutton_ensure.normalSprite = sprite_ensure_background.spriteName;
                    }
                    break;
            }
        }

        /// <summary>
        /// FindChild resolves the path relative to this cell, and the component's transform is
        /// recorded in NeedToMoveList before returning.
        /// </summary>
        private T GetElementAndAddToList<T>(string path) where T : MonoBehaviour
        {
            T element = transform.FindChild(path).GetComponent<T>();
            NeedToMoveList.Add(element.transform);
            return element;
        }

        /// <summary>
        /// A count of 50 shows "x 50". A zero count hides the sprite, and with it the child label,
        /// leaving its old text untouched.
        /// </summary>
        private void DrawAward(UISprite sprite, UILabel label, int num)
        {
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

        /// <summary>
        /// The match is on the quest record Id, not QuestId, so only the cell showing that exact
        /// record redraws.
        /// </summary>
        private void OnFlashQuestDataUpdate(RyEventData eventData)
        {
            DtoQuestInfo info = eventData.Data as DtoQuestInfo;
            if (info.Id == questInfo.Id)
            {
                RyDebuger.LogError("原版id：" + questInfo.Id + "\r\n新版id：" + info.Id);
                questInfo = info;
                // Writing back to ItemBase.data means a later InitData on this item reads the
                // updated quest rather than the stale one.
                ItemBase.data = questInfo;
                // Only AboutDraw reruns, since the click handler and event watch from AboutBinding
                // are already in place.
                AboutDraw();
            }
        }
    }
}
