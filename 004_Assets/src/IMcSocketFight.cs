using System;
using System.Collections.Generic;
using static Com.Dorvilio.Model.McProtobufMessage;
using UnityEngine;

/// <summary>
/// 多人魔方接口
/// </summary>
public interface IMcSocketFight
{
    /// <summary>
    /// Per the docs below, InitSocketFightRandom builds the list first and ExcuteSocketFightInit
    /// publishes it after; onInitFinish is optional.
    /// </summary>
    List<DtoPathOfMc> SockFightInitList { get; set; }

    /// <summary>
    /// 先产生集合
    /// </summary>
    List<DtoPathOfMc> InitSocketFightRandom();
    /// <summary>
    /// 发布网络请求
    /// </summary>
    void ExcuteSocketFightInit(Action onInitFinish = null);
}
