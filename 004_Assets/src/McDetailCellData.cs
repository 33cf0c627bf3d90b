public class McDetailCellData
{
    /// <summary>
    /// 魔方的资源名称
    /// </summary>
    public string McAssestName;
    /// <summary>
    /// 魔方的中文名称
    /// </summary>
    public string McChn;
    /// <summary>
    /// 魔方是否解锁
    /// </summary>
    public bool isUnLock;
    /// <summary>
    /// 当前魔方的价格
    /// </summary>
    public int Price;
    /// <summary>
    /// 当前魔方的等级
    /// </summary>
    public int Levelindex;
    /// <summary>
    /// 当前魔方的经验
    /// </summary>
    public int LevelExp;




    /// <summary>
    /// Leaves the strings null, isUnLock false and the numbers at 0.
    /// </summary>
    public McDetailCellData()
    { }
    /// <summary>
    /// Level and experience start at 0 unless they are given.
    /// </summary>
    public McDetailCellData(string assestName, string mcchn, bool isUnlock, int price, int levelindex = 0, int levelExp = 0)
    {
        McAssestName = assestName;
        McChn = mcchn;
        isUnLock = isUnlock;
        Price = price;
        LevelExp = levelExp;
        Levelindex = levelindex;

    }
}
