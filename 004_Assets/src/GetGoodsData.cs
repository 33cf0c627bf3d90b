/*
 * Tracks the goods the server reports as DtoSeenGoods and the intellect and stamina totals those
 * goods grant. The list is replaced on each loop update once the heartbeat has counted a loop,
 * grown by AddSeenGoods, trimmed by HaveSeen, and emptied by CleanAllData or on return to init.
 * AddNumUp recomputes both totals from the shop's exchange records, and every change except the
 * return-to-init reset calls DataChange.
 */
using System.Collections.Generic;
using static Com.Dorvilio.Model.McProtobufMessage;
using Implement;
using Velmelor.Data;
using Velmelor.Extend;
using Velmelor.Frame;
public class GetGoodsData : RyDataBase
{
    #region 单例
    /// <summary>
    /// Each thread gets its own instance, created lazily on first Instance access on that thread.
    /// </summary>
    [System.ThreadStaticAttribute]
    private static GetGoodsData _instance;

    private GetGoodsData() { }

    public static GetGoodsData Instance
    {
        get { return _instance ?? (_instance = new GetGoodsData()); }
    }
    #endregion

    /// <summary>
    /// Replaced by reference on loop updates; GetSeenGoodsList hands out this same list object.
    /// </summary>
    private List<DtoSeenGoods> GetGoodsList = new List<DtoSeenGoods>();


    public List<DtoSeenGoods> GetSeenGoodsList
    {
        get { return GetGoodsList; }
    }

    public int intellect_num { get; private set; }

    public int stamina_num { get; private set; }

    protected override void InitData()
    {

    }

    protected override void RegisterCareEvent()
    {
        this.ExWatchEvent(EventCode.Data_LoopUpdate, OnLoopUpdate);
        this.ExWatchEvent(Rycommon.Event.RyEventCode.App_ReturnInit, OnReturnInit);
    }

    void OnLoopUpdate(Rycommon.Event.RyEventData eventData)
    {
        // Loop updates that arrive before the heartbeat LoopCount reaches 1 are ignored, leaving
        // the list and totals unchanged.
        if (RyAbsFrame.GetRyManager<HeartbeatManager>().LoopCount < 1)
        {
            return;
        }
        DtoLoopUpdate dtoLoop = eventData.Data as DtoLoopUpdate;
        GetGoodsList = dtoLoop.GetGoodsList;
        AddNumUp();
        DataChange();
    }

    void OnReturnInit(Rycommon.Event.RyEventData eventData)
    {
        GetGoodsList.Clear();
        intellect_num = 0;
        stamina_num = 0;
    }

    /// <summary>
    /// Resets both totals, then for each goods finds the exchange record whose Id equals GoodsID
    /// and adds its TargetCount by type. For example, goods matching an RmbToStamina record of 5
    /// and a UsdToStamina record of 10 give a stamina total of 15 and an intellect total of 0.
    /// Other types add nothing.
    /// </summary>
    void AddNumUp()
    {
        List<DtoExchangeRecord> exchangeList = RyAbsFrame.GetRyData<StaticShopData>().GetExchangeList;

        intellect_num = 0;
        stamina_num = 0;
        GetGoodsList.ForEach(goods =>
        {
            DtoExchangeRecord exc = exchangeList.Find(ec => ec.Id == goods.GoodsID);

            if (exc.ExchangeType.Equals(ExchangeType.RmbToIntellect.ToString()) || exc.ExchangeType.Equals(ExchangeType.UsdToIntellect.ToString()))
            {
                intellect_num += exc.TargetCount;
            }
            else if (exc.ExchangeType.Equals(ExchangeType.RmbToStamina.ToString()) || exc.ExchangeType.Equals(ExchangeType.UsdToStamina.ToString()))
            {
                stamina_num += exc.TargetCount;
            }
        });
    }

    /// <summary>
    /// Adds an entry only when Contains finds no equal one already in the list.
    /// </summary>
    void AddNullSingle(DtoSeenGoods single)
    {
        if (!GetGoodsList.Contains(single))
        {
            GetGoodsList.Add(single);
        }
    }

    public void CleanAllData()
    {
        GetGoodsList.Clear();
        intellect_num = 0;
        stamina_num = 0;
        DataChange();
    }

    public void AddSeenGoods(List<DtoSeenGoods> list)
    {
        list.ForEach(AddNullSingle);
        AddNumUp();
        DataChange();
    }
    public void AddSeenGoods(DtoSeenGoods single)
    {
        AddNullSingle(single);
        AddNumUp();
        DataChange();
    }
    /// <summary>
    /// Remove deletes the first equal entry for each item; items not in the list are skipped.
    /// </summary>
    public void HaveSeen(List<DtoSeenGoods> list)
    {
        list.ForEach(item =>
        {
            GetGoodsList.Remove(item);
        });
        AddNumUp();
        DataChange();
    }
}
