using static Com.Dorvilio.Model.McProtobufMessage;
using Velmelor.Extend;
using Velmelor.Net;
using UnityEngine;

/// <summary>
/// Init stores the quest type, target type and data and must come before ResetData, which then sets
/// the quest up from data. AopHandle receives protocols from the network layer.
/// </summary>
public interface IAbsAopQuest
{
    /// <summary>
    /// vip等级等基础信息 暴露出进度
    /// </summary>
    int Progess { get; }

    /// <summary>
    /// 需求的类型
    /// </summary>
    QuestTargetType questTargetType { get; }

    /// <summary>
    /// 任务类型:日常,限时,成长
    /// </summary>
    QuestType questType { get; }

    QuestStatus Status { get; }

    /// <summary>
    /// aop的策划配置id
    /// </summary>
    int Id { get; }

    /// <summary>
    /// 初始化数据 必须先初始化数据
    /// </summary>
    /// <param name="questType"> </param>
    /// <param name="data"></param>
    /// <param name="targetType"> </param>
    void Init(QuestType questType, QuestTargetType targetType, object data);

    /// <summary>
    /// 初始化完数据后初始化自己
    /// </summary>
    /// <param name="data"></param>
    void ResetData(object data);

    /// <summary>
    /// 点击跳转
    /// </summary>
    void OnClickJump();

    bool CheckProgess();

    void AopHandle(RyAbsProtocol protocol);

    /// <summary>
    /// 完成了
    /// </summary>
    void OnFinish();

    //目标的数据
    object Data { get; }
}
