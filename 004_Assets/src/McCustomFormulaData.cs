/*
 * Tracks the player's custom formula state: the price table from local data, the free-use content
 * received at enter-game, and a running count of purchased transcription uses. OnEnterGame seeds
 * both player values from the server message. After that, OnBuyTranscribeCountSuccess adds to the
 * count and OnSubmitSuccess overwrites it with the value its caller passes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Com.Dorvilio.Model.McProtobufMessage;
using Rycommon;
using Rycommon.Debug;
using Rycommon.Event;
using Velmelor.Data;
using Velmelor.LocalData;

/// <summary>
/// 自定义魔法公式的数据，存储购买条数.
/// </summary>
public class McCustomFormulaData: RyDataBase 
{
    #region 单例属性

    [ThreadStaticAttribute]
    private static McCustomFormulaData _instance;

    public static McCustomFormulaData Instance
    {
        get { return _instance ?? (_instance = new McCustomFormulaData()); }
    }

    #endregion

    /// <summary>
    /// 本地拥有的相应魔方的免费次数
    /// </summary>
    public DtoCustomFormulaFreeContent CustomFormulaFreeContent { get; private set; }

    /// <summary>
    /// 购买次数的价格表
    /// </summary>
    public List<LD_CustomFormulaTranscribeCountPriceTable> PriceList { get; private set; }

    /// <summary>
    /// 拥有购买记录转译条数（50条增加 购买）
    /// </summary>
    public int FormulaTranscribeChargeCount { get; private set; }

    protected override void InitData()
    {
        PriceList = RyLocalDataWrapper<LD_CustomFormulaTranscribeCountPriceTable>.AllData;
    }

    protected override void RegisterCareEvent()
    {
        Velmelor.Frame.RyAbsFrame.StaticWatchEvent(EventCode.Data_EnterGameCompleted, OnEnterGame, null);
    }

    private void OnEnterGame(RyEventData eventData)
    {
        var message = eventData.Data as DtoEnterGame;
        SaveFreeCount(message.CustomFormulaFreeCountContent);

        // SingleOrDefault returns null when no item is named "TranscribeCount" and throws
        // InvalidOperationException when more than one is.
        var item = message.UserItems.SingleOrDefault(item1 => item1.ItemName.Equals("TranscribeCount"));
        UpdateLocalTranscribeCount(item);
    }

    /// <summary>
    /// 购买转译机会次数成功
    /// </summary>
    public void OnBuyTranscribeCountSuccess(int count)
    {
        // Adds to the current total, so buying 50 on top of 20 gives 70.
        FormulaTranscribeChargeCount += count;
    }

    /// <summary>
    /// 提交公式数据成功之后
    /// </summary>
    public void OnSubmitSuccess(int count)
    {
        // Replaces the total with the count supplied after submission instead of adding to it.
        FormulaTranscribeChargeCount = count;
    }

    /// <summary>
    /// NameRef = EnterGame的时候会调用此方法。保存本地拥有的魔方免费次数
    /// </summary>
    /// <param name="freeCount"></param>
    public void SaveFreeCount(DtoCustomFormulaFreeContent freeCount)
    {
        CustomFormulaFreeContent = freeCount;
    }

    /// <summary>
    /// 更新购买的转译次数
    /// </summary>
    public void UpdateLocalTranscribeCount(DtoUserItem item)
    {
        if (item == null)
        {
            // A player without the item has zero purchased uses, so the count is reset rather than
            // left at its old value.
            FormulaTranscribeChargeCount = 0;
            return;
        }

        // An item with any other name leaves the count unchanged.
        if (item.ItemName.Equals("TranscribeCount"))
        {
            // The count is stored as text in AdditionalRemark; int.Parse throws FormatException or
            // OverflowException if it is not a valid int.
            FormulaTranscribeChargeCount = int.Parse(item.AdditionalRemark);
        }
    }
}
