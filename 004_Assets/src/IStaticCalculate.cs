using System.Collections.Generic;
using static Com.Dorvilio.Model.McProtobufMessage;
using Implement.Mc.AbsBaseClass;
using UnityEngine;

/// <summary>
/// 静态魔方计算接口
/// </summary>
public interface IStaticCalculate
{
    /// <summary>
    /// Read-only flag, so callers can check whether a rotation is still running before issuing
    /// another.
    /// </summary>
    bool isRotating { get; }
    GameObject Root { get; }
    /// <summary>
    /// 静态类型
    /// </summary>
    /// <param name="go"></param>
    /// <param name="userID"></param>
    void Init(GameObject go,int userID);
    /// <summary>
    /// 单步处理方块
    /// </summary>
    void OneStepRotate(DtoPathOfMc pathOfMc);
    /// <summary>
    /// 快速执行列表数据
    /// </summary>
    void InitListRotate(List<DtoPathOfMc> list,System.Action onInitFinish = null);
    /// <summary>
    /// Ends this static cube; no further calls are defined after Kill.
    /// </summary>
    void Kill();
    /// <summary>
    /// Set from the userID passed to Init.
    /// </summary>
    int UserID { get; }
    string McName { get; }
    /// <summary>
    /// Corner details keyed by string.
    /// </summary>
    Dictionary<string, CornerDetail> CornerDetailDic { get; }
}
