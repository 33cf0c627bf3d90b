using Rycommon.Event;
using System;
using System.Collections.Generic;
using static Com.Dorvilio.Model.McProtobufMessage;
using Implement.Mc.AbsBaseClass;
using UnityEngine;

/// <summary>
/// 魔方旋转
/// </summary>
public interface IRotateCorner
{
    /// <summary>
    /// The part and centre currently being turned; both are settable from outside.
    /// </summary>
    GameObject CurrentRotatePart { get; set; }
    GameObject CurrentCenter { get; set; }
    UpdateList.BindingEvent BindingEvent { get; set; }
    List<DtoPathOfMc> InitPathList { get; set; }
    /// <summary>
    /// Attach and detach come as a pair around a turn of the current part.
    /// </summary>
    void AttachChildrens();
    void DetachChildrens();
    /// <summary>
    /// 初始化
    /// </summary>
    void Init();
    /// <summary>
    /// 法则更新
    /// </summary>
    void RotateUpdate();
    /// <summary>
    /// 基础计算方法 用于直接按照速度旋转一定角度 提供镜像方块计算接口 无记忆行为
    /// </summary>
    void CalculateBeforeUpdate();
    /// <summary>
    /// 计算角度并生成旋转数据 镜像方块调用
    /// </summary>
    /// <param name="dtoPathOfMc"></param>
    void RotateNoRember(DtoPathOfMc dtoPathOfMc);
    /// <summary>
    /// 插入魔方的方法 用于每步骤起始时断开重新插入
    /// </summary>
    /// <param name="isNeedToMoveIndex">是否需要轮转目录</param>
    void RequestBreakInit(bool isNeedToMoveIndex = true, Action callBack = null);
    /// <summary>
    /// 恢复插入
    /// </summary>
    /// <param name="callBack"></param>
    void RecoverInit(Action callBack = null);
    /// <summary>
    /// 旋转并记忆路径 由外界控制的
    /// </summary>
    /// <param name="dtoPathOfMc"></param>
    void RotateAndRember(DtoPathOfMc dtoPathOfMc);
    /// <summary>
    /// 检查其他魔方是否 记忆路径
    /// </summary>
    void CheckIfOtherRember(DtoPathOfMc dtoPathOfMc);
    /// <summary>
    /// 事件处理
    /// </summary>
    void OnPick(RyEventData eventData);
    /// <summary>
    /// Receives the same event data type as OnPick.
    /// </summary>
    void OnDrag(RyEventData eventData);
    /// <summary>
    /// 过热代码 改到模块重构
    /// </summary>
    void RemoveInitUpdate();
    /// <summary>
    /// Set and Remove form a pair for the self rotate cell.
    /// </summary>
    void SetSelfRotateCell();
    void RemoveRotateCell();
    /// <summary>
    /// 展示初始魔方路径
    /// </summary>
    void ShowInitPath(int customRotateSpeed = 0);
    /// <summary>
    /// These build string-keyed lookups from a description or name. The key format is set by each
    /// implementation.
    /// </summary>
    Dictionary<string, CornerDetail> InitRotatePartList(string desc);
    Dictionary<string, GameObject> InitPositionPartDic(string name);
    Dictionary<string, GameObject> InitFacePartDic(string name);
    /// <summary>
    /// 清除所有数据
    /// </summary>
    void CleanAllData();
    /// <summary>
    /// 战斗开始前一瞬间初始化魔方
    /// </summary>
    void BeforeFightInit();
    /// <summary>
    /// 将旋转前计算设置委托 方便针对不同型号魔方作出特殊处理
    /// </summary>
    CalculateBeforeRotate calculateBeforeRotate { get; set; }
    /// <summary>
    /// 请求转动
    /// </summary>
    /// <param name="dtoPathOfMc">转动数据</param>
    /// <param name="onEachFinish">微观转动结束委托</param>
    /// <param name="onWholeRotateFinish">宏观整体转动结束委托</param>
    /// <param name="speed">强制转动速度 不赋值按照系统设置</param>
    bool RequestRotate(DtoPathOfMc dtoPathOfMc, Action onEachFinish = null,Action onWholeRotateFinish = null, int speed = 0);
    /// <summary>
    /// Lower-case itemShow takes a random path and returns nothing. It is distinct from
    /// IMcFreeView.ItemShow, which returns a path list.
    /// </summary>
    void itemShow(List<DtoPathOfMc> randomPath);
    /// <summary>
    /// 插件用命令方法
    /// </summary>
    /// <param name="command"></param>
    /// <param name="objects"></param>
    void ExcuteCommand(string command, params object[] objects);
}
