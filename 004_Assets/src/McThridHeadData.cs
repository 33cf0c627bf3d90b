/*
 * Caches one head image texture per user id for the current thread. SaveThridHead inserts or
 * overwrites entries from a server response list, so among duplicate ids in one list the last one
 * wins. GetThridHead returns null for ids never saved, and entries are never removed.
 */
using System;
using Velmelor.Data;
using Velmelor.Manager;
using System.Collections.Generic;
using UnityEngine;
using Rycommon.Event;
using Velmelor.Extend;
using Rycommon.Debug;
using static Com.Dorvilio.Model.McProtobufMessage;
using Share_mc;
using Rycommon.BaseType.InheritEnum;


public class McThridHeadData : RyDataBase
{
    [ThreadStatic]
    private static McThridHeadData _instance;

    private Dictionary<int, Texture2D> ThridHeadDic = new Dictionary<int, Texture2D>();
    static McThridHeadData()
    {
    }

    private McThridHeadData()
    {
    }
    public static McThridHeadData Instance
    {
        get
        {
            return _instance ?? (_instance = new McThridHeadData());
        }
    }

    protected override void InitData()
    {
    }

    protected override void RegisterCareEvent()
    {
    }

    public void SaveThridHead(List<RyCustomHeadManager.Response_CustomHeadInfo> list)
    {
        list.ForEach(item =>
        {
            // Overwriting keeps the newest texture for a user instead of throwing on a duplicate
            // key as Add would.
            if (ThridHeadDic.ContainsKey(item.UserId))
            {
                ThridHeadDic[item.UserId] = item.CustomHead;
            }
            else
            {
                ThridHeadDic.Add(item.UserId, item.CustomHead);
            }
        });
    }


    public Texture2D GetThridHead(int id)
    {
        if (ThridHeadDic.ContainsKey(id))
        {
            return ThridHeadDic[id];
        }
        return null;
    }

}
