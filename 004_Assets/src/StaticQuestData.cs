/*
 * Loads the flash, grow-up and quest-description tables at init. It turns server quest DTOs into
 * localized descriptions or target types by matching quest ids or daily quest types against those
 * lists. Descriptions come from McUsing.GetIl8N on the table's Desc key, optionally formatted with
 * the target count. The lookups use List.Find, so each one scans the list.
 */
using System;
using static Com.Dorvilio.Model.McProtobufMessage;
using Rycommon;
using Velmelor.Data;
using Rycommon.LocalData;
using System.Collections.Generic;
using Velmelor.LocalData;
using Rycommon.Debug;

/// <summary>
/// 添加对 静态QuestData 的支持
/// </summary>
public class StaticQuestData : RyDataBase
{
    [ThreadStatic]
    private static StaticQuestData _instance;

    public static StaticQuestData Instance
    {

        get
        {
            return _instance ?? (_instance = new StaticQuestData());
        }

    }
    public StaticQuestData()
    {

    }


    public List<LD_StaticFlashQuestTable> FlashTables;

    public List<LD_StaticGrowUpQuestTable> GrowUpQuestTables;

    public List<LD_StaticQuestDescTable> QuestDescTables;

    protected override void InitData()
    {
        FlashTables = RyLocalDataWrapper<LD_StaticFlashQuestTable>.AllData;
        GrowUpQuestTables = RyLocalDataWrapper<LD_StaticGrowUpQuestTable>.AllData;
        QuestDescTables = RyLocalDataWrapper<LD_StaticQuestDescTable>.AllData;
    }


    protected override void RegisterCareEvent()
    {

    }


    #region 外部数据方法

    private string GetDescByFlash(DtoQuestInfo questInfo)
    {
        // Find returns null when no row matches the QuestId, and reading questTable.Desc then
        // throws; GetQuestTargetType checks for that case and throws its own message instead.
        var questTable = FlashTables.Find((item) => item.Id == questInfo.QuestId);
        return McUsing.GetIl8N(questTable.Desc);
    }

    private string GetDescByGrowUp(DtoQuestInfo questInfo)
    {
        var questTable = GrowUpQuestTables.Find((item) => item.Id == questInfo.QuestId);
        return McUsing.GetIl8N(questTable.Desc);
    }

    public string RequestQuestDesc(DtoDailyQuest dailyQuest)
    {
        var tab = QuestDescTables.Find(item => item.EnumType.Equals(dailyQuest.DailyQuestType));
        // When IsFormat is 1, the target count is passed as a format argument; for example, a
        // TargetNum of 5 is passed as "5". Any other IsFormat value uses the plain text.
        var desc = tab.IsFormat == 1 ? McUsing.GetIl8N(tab.Desc, dailyQuest.TargetNum.ToString()) : McUsing.GetIl8N(tab.Desc);
        return desc;
    }

    public string RequestQuestDesc(DtoQuestInfo questInfo, bool isFlash)
    {
        return isFlash ? GetDescByFlash(questInfo) : GetDescByGrowUp(questInfo);
    }


    #endregion

    /// <summary>
    /// 根据描述string获取类型
    /// </summary>
    public QuestTargetType GetQuestTargetType(DtoQuestInfo info, QuestType type)
    {
        if (type == QuestType.Flash)
        {
            var questTable = FlashTables.Find((item) => item.Id == info.QuestId);
            if (questTable == null)
            {
                throw new Exception(string.Format("找不到这个类型QuestID：【{0}】", info.QuestId));
            }
            // Enum.Parse takes the table's EnumType string, which must match a QuestTargetType
            // member name or numeric value, or it throws.
            return (QuestTargetType)Enum.Parse(typeof(QuestTargetType), questTable.EnumType);
        }
        else if (type == QuestType.GrowUp)
        {
            var questTable = GrowUpQuestTables.Find((item) => item.Id == info.QuestId);
            if (questTable == null)
            {
                throw new Exception(string.Format("找不到这个类型QuestID：【{0}】", info.QuestId));
            }
            return (QuestTargetType)Enum.Parse(typeof(QuestTargetType), questTable.EnumType);
        }
        // Any quest type other than Flash and GrowUp is rejected with an exception.
        throw new Exception("传入错误类型：" + type);


    }
}
