/*
 * Shows one growth quest entry tied to an Mc: its texture, the localized quest description with
 * optional progress, and a claim label or tick depending on quest status. InitData resolves the
 * static quest row from the entry's enum number, then Draw subscribes to Quest_GrowUpAboutMcUpdate
 * and draws. Each update event with a matching Id replaces the data and redraws, and DestroyClean
 * drops the subscription.
 */
using Rycommon.BaseType.InheritEnum;
using Rycommon.Event;
using Rycommon;
using Velmelor.Frame;
using Velmelor.View;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.Extend;
using Velmelor.Data;
using Share_mc.Protocol;
using static Com.Dorvilio.Model.McProtobufMessage;
/// <summary>
/// Grow up about mc cell.
/// </summary>
namespace Implement
{
    public sealed class GrowUpAboutMcCell : RyCell
    {
        #region fields
        private UILabel label_desc;
        private UILabel label_status;
        private UITexture texture_mc;
        private UISprite sprite_tick;

        private DtoMcGrowUpInfo growUpInfo;
        private LD_StaticGrowUpQuestTable staticGrowUpQuestTable;
        private bool isInit;
        #endregion
        #region methods
        protected override void GetElement()
        {
            // The isInit flag makes the child lookups happen only once, even when GetElement is
            // called again on a reused cell.
            if (!isInit)
            {
                label_desc = transform.FindChild("label_desc").GetComponent<UILabel>();
                label_status = transform.FindChild("label_status").GetComponent<UILabel>();
                sprite_tick = transform.FindChild("sprite_tick").GetComponent<UISprite>();
                texture_mc = transform.FindChild("texture_mc").GetComponent<UITexture>();
                isInit = true;
            }
        }

        protected override void InitData()
        {
            growUpInfo = ItemBase.data as DtoMcGrowUpInfo;
            // The enum number is turned into its QuestTargetType name. The static row whose
            // EnumType string equals that name supplies the description.
            string typeS = ((QuestTargetType)growUpInfo.EnumNum).ToString();
            staticGrowUpQuestTable = GetRyData<StaticQuestData>().GrowUpQuestTables.Find(item =>
            {
                return item.EnumType.Equals(typeS);
            });

        }

        protected override void Draw()
        {
            RegisterEvent();
            AllAboutDraw();
        }

        private void RegisterEvent()
        {
            this.ExWatchEvent(EventCode.Quest_GrowUpAboutMcUpdate, OnGrowUpUpdate);
        }

        private void AllAboutDraw()
        {
            texture_mc.mainTexture = GetRyData<McDetailData>().GetMcTexture(growUpInfo.McName, -1);
            label_desc.text = McUsing.GetIl8N(staticGrowUpQuestTable.Desc) + "\r\n" + GetProgessDesc();

            // NotFinish hides both the label and the tick. Finish shows a localized claim label
            // without the tick. GotAward hides the label and shows the tick.
            if (growUpInfo.Status == QuestStatus.NotFinish)
            {
                label_status.gameObject.SetActive(false);
                sprite_tick.gameObject.SetActive(false);
            }
            else
            {
                label_status.gameObject.SetActive(true);
                if (growUpInfo.Status == QuestStatus.Finish)
                {
                    label_status.text = McUsing.GetIl8N("领取");
                    sprite_tick.gameObject.SetActive(false);
                }
                else if (growUpInfo.Status == QuestStatus.GotAward)
                {
                    label_status.gameObject.SetActive(false);
                    sprite_tick.gameObject.SetActive(true);
                }
            }
        }

        public override void DestroyClean()
        {
            this.ExRemoveEvent(EventCode.Quest_GrowUpAboutMcUpdate, OnGrowUpUpdate);
        }

        /// <summary>
        /// Only entries whose EnumNum is 16 get a progress line, against a fixed total of 10; for
        /// example, Progess 3 gives "3/ 10". All other entries get an empty string, which leaves a
        /// trailing line break after the description.
        /// </summary>
        private string GetProgessDesc()
        {
            string value = string.Empty;
            if (growUpInfo.EnumNum == 16)
            {
                value = growUpInfo.Progess + "/ 10";
            }
            return value;
        }

        private void OnGrowUpUpdate(RyEventData eventData)
        {
            DtoMcGrowUpInfo dtoMcGrowUpInfo = eventData.Data as DtoMcGrowUpInfo;
            // Updates for other quest entries are ignored by comparing Id.
            if (dtoMcGrowUpInfo.Id == growUpInfo.Id)
            {
                growUpInfo = dtoMcGrowUpInfo;
                AllAboutDraw();
            }
        }

        #endregion
        #region common
        #endregion
    }
}
