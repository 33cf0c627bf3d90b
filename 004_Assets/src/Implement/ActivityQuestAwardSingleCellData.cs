/*
 * A plain record passed as item data to ActivityQuestAwardSingleCell, which reads ItemAward only
 * when AwardType is "item" and AwardNum only otherwise.
 */
namespace Implement
{
    using static Com.Dorvilio.Model.McProtobufMessage;

    public class ActivityQuestAwardSingleCellData
    {
        public int AwardNum;
        public string AwardType;
        public DtoItemAward ItemAward;

        public ActivityQuestAwardSingleCellData(int num, string type, DtoItemAward item = null)
        {
            this.AwardNum = num;
            this.AwardType = type;
            this.ItemAward = item;
        }
    }
}
