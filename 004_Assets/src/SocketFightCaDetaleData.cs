/*
 * Per-thread singleton that loads the camera detail table rows in InitData and returns the row for
 * a given Mc name.
 */
using System;
using System.Collections.Generic;
using Velmelor.Data;
using Velmelor.LocalData;
/// <summary>
/// 描述：镜头配置表格的数据
/// </summary>
public class SocketFightCameraData : RyDataBase
{
    /// <summary>
    /// 线程独立变量为了避免多线程问题
    /// </summary>
    [ThreadStaticAttribute]
    private static SocketFightCameraData m_Instance;
    private List<LD_SocketFightSonCameraDetailTable> AllDatas;
    public static SocketFightCameraData Instance
    {
        get {
            if (m_Instance == null)
            {
                m_Instance = new SocketFightCameraData();
            }
            return m_Instance;
        }
    }

    private SocketFightCameraData() {}
    protected override void InitData()
    {
        AllDatas = RyLocalDataWrapper<LD_SocketFightSonCameraDetailTable>.AllData;
    }

    protected override void RegisterCareEvent()
    {
    }

    public LD_SocketFightSonCameraDetailTable GetSingle(string mcName)
    {
        // Returns the first row whose McName equals mcName exactly, or null if none matches.
        // AllDatas stays null until InitData has run.
        return AllDatas.Find(item => item.McName.Equals(mcName));
    }
}
