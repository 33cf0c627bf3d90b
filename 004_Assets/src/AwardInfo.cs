/// <summary>
/// Carries one kind of award: each constructor fills only its own field group (a sprite with a coin
/// count, experience, a name, or an item award) and leaves the others at their default values.
/// </summary>
public class AwardInfo
{
    public string SpriteName;
    public int CoinNum;
    public int ExpAward;
    public string McName;
    public Com.Dorvilio.Model.McProtobufMessage.DtoItemAward ItemAward;
    public AwardInfo(string spName, int num)
    {
        SpriteName = spName;
        CoinNum = num;
    }

    public AwardInfo(int exp)
    {
        ExpAward = exp;
    }

    public AwardInfo(string name)
    {
        McName = name;
    }

    public AwardInfo(Com.Dorvilio.Model.McProtobufMessage.DtoItemAward item)
    {
        ItemAward = item;
    }
}
