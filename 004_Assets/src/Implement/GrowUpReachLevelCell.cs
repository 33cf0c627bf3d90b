/*
 * Draws one level milestone in a growth track: the level number, its reward, a cup background that
 * marks the current level and locks unreached levels, and the claim state of the matching quest.
 * InitData takes the LD_McTitleTable row from ItemBase.data and finds, in QuestManager's list, the
 * quest whose TitleTabelIndex equals that row's Index. Draw renders the cell, subscribes to quest
 * updates and user data changes, and places the cell high or low by index parity; DestroyClean
 * undoes both subscriptions. Quest updates redraw everything, while user data changes redraw only
 * the background.
 */
using Rycommon.BaseType.InheritEnum;
using Rycommon.Event;
using static Com.Dorvilio.Model.McProtobufMessage;
using Rycommon;
using Velmelor.Frame;
using Velmelor.View;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.Extend;
using Velmelor.Data;
using UnityEngine;
/// <summary>
/// Grow up reach level cell.
/// </summary>
namespace Implement
{
    public sealed class GrowUpReachLevelCell : RyCell
    {
        #region fields
        private UILabel label_award_num;
        private UILabel label_index;
        private UILabel label_quest_desc;
        private UILabel label_status;
        private UISprite sprite_award;
        private UISprite sprite_background;
        private UISprite sprite_lock;
		private UISprite sprite_been_recived;
        private UISprite sprite_status_background;
        private UITexture texture_mc_award;
        private UIButton button;

        /// <summary>
        /// Resolved once, when the cell object is constructed.
        /// </summary>
        private QuestManager questManager = GetRyManager<QuestManager>();
        private const string GOLD_CUP_NAME = "gold_cup";
        private const string BLUE_CUP_NAME = "blue_cup";

        private bool isInit;

        /// <summary>
        /// Local positions for the zig-zag layout. Even entries use the Up pair and odd entries the
        /// Down pair, for both the background and the award widgets.
        /// </summary>
        private readonly Vector3 MainUp = new Vector3(0, 50, 0);
        private readonly Vector3 MainDown = new Vector3(0, -122, 0);
        private readonly Vector3 AwardUp = new Vector3(0, -45, 0);
        private readonly Vector3 AwardDown = new Vector3(0, -9, 0);

        #endregion

        #region property
        public LD_McTitleTable TitleTable;

        private DtoGrowUpReachLevelInfo questInfo;
        #endregion
        #region methods
        protected override void GetElement()
        {
            if (!isInit)
            {
                label_award_num = transform.FindChild("widget_award/sprite_award/label_award_num").GetComponent<UILabel>();
                label_index = transform.FindChild("label_index").GetComponent<UILabel>();
                label_quest_desc = transform.FindChild("sprite_background/label_quest_desc").GetComponent<UILabel>();
                label_status = transform.FindChild("sprite_background/label_status").GetComponent<UILabel>();
                sprite_award = transform.FindChild("widget_award/sprite_award").GetComponent<UISprite>();
                sprite_background = transform.FindChild("sprite_background").GetComponent<UISprite>();
                sprite_lock = transform.FindChild("sprite_background/sprite_lock").GetComponent<UISprite>();
                sprite_been_recived = transform.FindChild("sprite_background/sprite_been_recived").GetComponent<UISprite>();
                sprite_status_background = transform.FindChild("sprite_background/label_status/sprite_status_background").GetComponent<UISprite>();
                texture_mc_award = transform.FindChild("widget_award/texture_mc_award").GetComponent<UITexture>();
                button = transform.GetComponent<UIButton>();

                isInit = true;
            }
        }

        protected override void InitData()
        {
             TitleTable = ItemBase.data as LD_McTitleTable;

            // Matching is by title row Index. FindIndex returns -1 when no quest exists for this
            // level, and questInfo is then not assigned here.
            int index = questManager.GrowUpQuestReachLevelList.FindIndex(item =>
            {
                return item.TitleTabelIndex == TitleTable.Index;
            });

            if (index != -1)
            {
                questInfo = questManager.GrowUpQuestReachLevelList[index];
            }
        }

        protected override void Draw()
        {
            AboutDraw();

            AboutBinding();

            FinalSetPos();
        }

        private void AboutBinding()
        {
            this.ExWatchEvent(EventCode.Quest_GrowUpReachLevelUpdate,OnReachUpdateUpdate);
            GetRyData<AbsUserData>().EventDataChanged += OnUserExtendUpdate;
        }

        public override void DestroyClean()
        {
            this.ExRemoveEvent(EventCode.Quest_GrowUpReachLevelUpdate, OnReachUpdateUpdate);
            GetRyData<AbsUserData>().EventDataChanged -= OnUserExtendUpdate;
        }

        private void AboutDraw()
        {
            // The display index is one-based, so DataIndex 0 shows "1". The description shows the
            // title row Index after "Lv".
            label_index.text = (ItemBase.DataIndex + 1).ToString();
            label_quest_desc.text = "Lv" + TitleTable.Index;

            DrawAward();

            DrawBackgroundSprite();

            // Without a quest, the status label is hidden. With one, the status background is
            // hidden first, and only Finish turns it back on along with the claim label; GotAward
            // shows the received sprite instead.
            if (questInfo == null)
            {
                label_status.gameObject.SetActive(false);
            }
            else
            {
                sprite_status_background.gameObject.SetActive(false);
                switch (questInfo.Status)
                {
                    case QuestStatus.Finish:
                        label_status.gameObject.SetActive(true);
                        label_status.text = McUsing.GetIl8N("领取");
                        sprite_been_recived.gameObject.SetActive(false);
                        sprite_status_background.gameObject.SetActive(true);
                        break;
                    case QuestStatus.GotAward:
                        sprite_been_recived.gameObject.SetActive(true);
                        label_status.gameObject.SetActive(false);
                        break;
                    case QuestStatus.NotFinish:
                        label_status.gameObject.SetActive(false);
                        break;
                }
            }
        }

        /// <summary>
        /// The default of -1 means the current level is read from user data, while
        /// OnUserExtendUpdate passes the new level directly. For example, at level 5, row Index 5
        /// gets the gold cup and no lock, Index 7 the blue cup with the lock, and Index 3 the blue
        /// cup without it.
        /// </summary>
        private void DrawBackgroundSprite(int currentLevel=-1)
        {
            if (currentLevel == -1)
            {
                currentLevel = GetRyData<AbsUserData>().DtoUserExtend.ExpLevel;
            }
            if (currentLevel == TitleTable.Index)
            {
                sprite_background.spriteName = GOLD_CUP_NAME;
                sprite_lock.gameObject.SetActive(false); 
            }
            else
            {
                sprite_background.spriteName = BLUE_CUP_NAME;
                sprite_lock.gameObject.SetActive(currentLevel < TitleTable.Index);     
            }
            // The UIButton's normal sprite follows the background so its idle state shows the same
            // cup.
            button.normalSprite = sprite_background.spriteName;
        }

        private void FinalSetPos()
        {
            // Even DataIndex goes up and odd goes down; for example, DataIndex 2 is up and 3 is
            // down.
            bool isUp = ItemBase.DataIndex % 2 == 0;
            if (isUp)
            {
                OnUp();
            }
            else
            {
                OnDown();
            }
        }

        private void OnUp()
        {
            sprite_background.transform.localPosition = MainUp;
            sprite_award.transform.localPosition = AwardUp;
            texture_mc_award.transform.localPosition = AwardUp;
        }

        private void OnDown()
        {
            sprite_background.transform.localPosition = MainDown;
            sprite_award.transform.localPosition = AwardDown;
            texture_mc_award.transform.localPosition = AwardDown;
        }

        /// <summary>
        /// The first non-zero reward among gold, intellect and stamina wins, in that order; for
        /// example, Gold 0 and Intellect 20 show the intellect sprite with "x 20". When all three
        /// are zero, num stays -1 and the Mc texture named by McAwardENG is shown instead.
        /// </summary>
        private void DrawAward()
        {
            string spriteName = string.Empty;
            int num = -1;
            if (TitleTable.Gold != 0)
            {
                spriteName = "gold";
                num = TitleTable.Gold;
            }
            else if (TitleTable.Intellect != 0)
            {
                spriteName = "intellect";
                num = TitleTable.Intellect;
            }
            else if (TitleTable.Stamina != 0)
            {
                spriteName = "stamina";
                num = TitleTable.Stamina;
            }

            if (num == -1)
            {
                sprite_award.gameObject.SetActive(false);
                texture_mc_award.gameObject.SetActive(true);
                texture_mc_award.mainTexture =GetRyData<McDetailData>().GetMcTexture(TitleTable.McAwardENG, -1);
            }
            else
            {
                sprite_award.gameObject.SetActive(true);
                texture_mc_award.gameObject.SetActive(false);
                sprite_award.spriteName = spriteName;
                label_award_num.text = "x " + num;
            }
        }

        private void OnReachUpdateUpdate(RyEventData eventData)
        {
            DtoGrowUpReachLevelInfo dtoGrowUpReachLevelInfo = eventData.Data as DtoGrowUpReachLevelInfo;
            // Only an update whose TitleTabelIndex matches this row's Index replaces questInfo and
            // triggers a full redraw.
            if (dtoGrowUpReachLevelInfo.TitleTabelIndex == TitleTable.Index)
            {
                questInfo = dtoGrowUpReachLevelInfo;
                AboutDraw();
            }
        }

        /// <summary>
        /// Reacts to user data changes by redrawing only the background, using the user's current
        /// level.
        /// </summary>
        private void OnUserExtendUpdate(RyDataBase dataBase)
        {
            AbsUserData absUserData = dataBase as AbsUserData;
            DrawBackgroundSprite(absUserData.DtoUserExtend.ExpLevel);
        }
        #endregion
        #region common
        #endregion
    }
}
