using System;
using System.Collections.Generic;
using static Com.Dorvilio.Model.McProtobufMessage;
using static McUsing;
using UnityEngine;

/// <summary>
/// 自由模式接口
/// </summary>
public interface IMcFreeView
{
    /// <summary>
    /// Init, SetLevel and InitLevel are separate calls. InitLevelByLoad is the path used for login
    /// and saves.
    /// </summary>
    void Init();
    void SetLevel(int LevelId);
    void InitLevel();
    /// <summary>
    /// 通过Load参数初始化关卡 用于登陆初始化和读取存档
    /// </summary>
    /// <param name="slotCellData"></param>
    void InitLevelByLoad(LoadSlotCellData slotCellData);
    /// <summary>
    /// 帮助路径行为接口
    /// </summary>
    List<Action> LevelHelp_list { get; set; }
    /// <summary>
    /// 魔方初始化路径
    /// </summary>
    List<DtoPathOfMc> PathOfInit_List { get; set; }
    /// <summary>
    /// 判断关卡完成
    /// </summary>
    Action JudgeLevelFinish { get; set; }
    /// <summary>
    /// 重新开始一局
    /// </summary>
    void ReStart();
    /// <summary>
    /// The optional callbacks on the help and formula-step methods take a bool, and may be null.
    /// </summary>
    void Help(Action<bool> changeButtonCallBack = null);
    void HelpPause();
    void HelpStart(Action<bool> changeButtonCallBack = null);
    void GoFront();
    void GoBack();
    void GoBackFormula(Action<bool> changeButtonCallBack = null);
    void GoFrontFormula(Action<bool> changeButtonCallBack = null);
    /// <summary>
    /// Use and UnUse form a pair that switches the strict finish judgement on and off.
    /// </summary>
    void UseStrictMcFinishJudge();
    void UnUseStrictMcFinishJudge();
    /// <summary>
    /// 退出游戏场景仅清数据
    /// </summary>
    void OnQuitPlayScene();
    void Close();
    void ShowFormula(LD_McFormulasTable formulasTable);
    /// <summary>
    /// 获取当前魔方的CornerMateral信息 并更新初始状态
    /// </summary>
    List<CornerMaterals> GetAllCornerMaterials();
    /// <summary>
    /// 快速绘制所有魔方法 用于进游戏时的快速初始化
    /// </summary>
    void PaintAllCorner(List<CornerMaterals> cornerMateralses);
    /// <summary>
    /// 保存帮助路径
    /// </summary>
    void SaveHelpPath(List<DtoPathOfMc> helpList);

    /// <summary>
    /// 将当前魔方恢复为初始状态
    /// </summary>
    void BackToOriangle(RollBackType type = RollBackType.Default);
    /// <summary>
    /// 经典模式将皮肤槽收回
    /// </summary>
    void ClassicUnActiveOutSidePanel(GameObject gameObject);
    /// <summary>
    /// 经典模式将皮肤槽收回
    /// </summary>
    void ClassicUnActiveOutSidePanel(CMList CMList, List<GameObject> SkinGoList);

    /// <summary>
    /// Returns a path list, unlike the void itemShow on IRotateCorner.
    /// </summary>
    List<DtoPathOfMc> ItemShow();

    /// <summary>
    /// Values come back as object keyed by string, so callers must cast them to the type they
    /// expect.
    /// </summary>
    object TryGetData(string key);

    /// <summary>
    /// A command is a free string with untyped arguments, so its meaning and argument types are
    /// agreed by convention only.
    /// </summary>
    void ExcuteCommand(string command, params object[] datas);
}
