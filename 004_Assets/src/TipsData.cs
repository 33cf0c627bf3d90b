/*
 * Collects tips from loop-update broadcasts, keyed by Id, and picks one for a given view. An Id
 * seen before keeps its first stored tip, so later changes to that tip are ignored.
 */
using static Com.Dorvilio.Model.McProtobufMessage;
using Velmelor.Data;
using Rycommon.Event;
using Velmelor.Extend;
using System;
using System.Collections.Generic;
using System.Linq;


/// <summary>
/// tips 数据类
/// </summary>
public class TipsData : RyDataBase
{
    [ThreadStatic]
    private static TipsData _instance;

    private Dictionary<int, Dto_TipsInfo> TipsDictionary = new Dictionary<int, Dto_TipsInfo>();

    static TipsData()
    {
    }

    public TipsData()
    {
    }

    public static TipsData Instance
    {
        get
        {
            return _instance ?? (_instance = new TipsData());
        }
    }

    protected override void InitData()
    {
    }

    protected override void RegisterCareEvent()
    {
        this.ExWatchEvent(EventCode.Data_LoopUpdate, OnLoopUpdate);
    }


    private void OnLoopUpdate(RyEventData eventData)
    {
        DtoLoopUpdate tempData = eventData.Data as DtoLoopUpdate;
        tempData.Tips.TipsList.ForEach(tip =>
        {
            if (!TipsDictionary.ContainsKey(tip.Id))
                TipsDictionary.Add(tip.Id, tip);
        });
    }


    public Dto_TipsInfo GetSingleTips(string viewName = "ALL", int exceptTipsID = -1)
    {
        // Passing "ALL" takes every tip; otherwise a tip qualifies if its AbleView contains the
        // view name or is exactly "ALL".
        List<int> tempList = TipsDictionary.
            Where(kvp => viewName.Equals("ALL") || kvp.Value.AbleView.Contains(viewName) || kvp.Value.AbleView.Equals("ALL")).
            Select(kvp => kvp.Key).ToList();

        if (tempList.Count == 0) return null;

        // The candidates are tip Ids, and the predicate rejects exceptTipsID. A result of -1 or an
        // empty candidate set yields null.
        int index = McUsing.GetRandomSingle(tempList, t => !t.Equals(exceptTipsID));
        return index == -1 ? null : TipsDictionary[index];
    }





}
