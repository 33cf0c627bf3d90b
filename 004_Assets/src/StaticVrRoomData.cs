/*
 * Loads every VR room row from local data in InitData and returns the first row whose McName
 * exactly matches a given name, throwing an exception when none does. InitData must run before
 * GetSingle.
 */
using System;
using System.Collections.Generic;
using Velmelor.Data;
using Velmelor.LocalData;

public class StaticVrRoomData : RyDataBase
{

    #region [单例模式]

    [ThreadStatic]
    private static StaticVrRoomData m_Instance;

    static StaticVrRoomData()
    {
    }

    private StaticVrRoomData() { }

    public static StaticVrRoomData Instance
    {
        get
        {
            return m_Instance ?? (m_Instance = new StaticVrRoomData());
        }
    }
    #endregion


    List<LD_VrRoomDetailTable> VrRoomDataList;
    protected override void InitData()
    {
        VrRoomDataList = RyLocalDataWrapper<LD_VrRoomDetailTable>.AllData;
    }

    protected override void RegisterCareEvent()
    {
    }



    public LD_VrRoomDetailTable GetSingle(string mcName)
    {
        LD_VrRoomDetailTable tempData = VrRoomDataList.Find(room => room.McName.Equals(mcName));
        // A missing room is an error for the caller rather than a null return.
        if (tempData == null)
        {
            throw new Exception(string.Format("并找不到{0}", mcName));
        }
        else
        {
            return tempData;
        }
    }






}
