/*
 * Turns the children of a model root into named parts and plays their rotations through the shared
 * StaticRotateUpdate singleton. Init has to run before any rotation. It stores the root and user
 * ID, walks the whole hierarchy into _Dic, and keeps in RotatePartDic only the names listed in the
 * part table's DragRotatePart entry. It then lets the subclass finish set-up in initCorner. Both
 * rotation methods build an UpdateList that calls the subclass's RotateRE before each step and
 * Detach after it. Only OneStepRotate records CurrentAnimID, which isRotating and Kill rely on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Com.Dorvilio.Model.McProtobufMessage;
using Implement;
using Implement.Data.McAllPartsData;
using Implement.Mc.AbsBaseClass;
using Rycommon.Debug;
using UnityEngine;
using Velmelor.Frame;
using Object = UnityEngine.Object;

/// <summary>
/// 所有的电脑计算对象数据
/// 继承于IStaticCalculate接口，实现自己的动画计算逻辑
/// 对外提供进度查询 转动速度等方式
/// </summary>
public abstract class AbsStaticCalculate : IStaticCalculate
{
    /// <summary>
    /// 查看管理器
    /// </summary>
    protected McRotateManager mcRotateManager;

    //持有ID
    private int _UserID;
    //根物体
    protected GameObject _Root;
    //魔方名字
    protected string _McName;
    //中心位置
    protected Vector3 _CorePos;
    //字典
    protected Dictionary<string, CornerDetail> RotatePartDic = new Dictionary<string, CornerDetail>();
    //字典
    protected Dictionary<string, CornerDetail> _Dic = new Dictionary<string, CornerDetail>();
    //轴心Y
    protected Vector3 CurrentAxis;
    //吸附器
    protected GameObject AttachSign;
    //当前动画ID
    protected int CurrentAnimID = -1;

    /// <summary>
    /// Only the name is set here; the root, user ID and both dictionaries stay empty until Init is
    /// called.
    /// </summary>
    public AbsStaticCalculate(string mcname)
    {
        _McName = mcname;
    }
    /// <summary>
    /// 查看是否转动
    /// </summary>
    public bool isRotating
    {
        get
        {
            // -1 means no single-step animation is recorded, so the singleton is not asked.
            if (CurrentAnimID == -1)
            {
                return false;
            }
            return RyMonoSingleton<StaticRotateUpdate>.Instance.CheckRotating(CurrentAnimID);
        }
    }

    //持有ID
    public int UserID
    {
        get { return _UserID; }
    }

    //根物体
    public GameObject Root
    {
        get { return _Root; }
    }

    //魔方名字
    public string McName
    {
        get { return _McName; }
    }

    //字典
    public Dictionary<string, CornerDetail> CornerDetailDic
    {
        get { return _Dic; }
    }

    //中心位置
    public Vector3 CorePos
    {
        get { return _CorePos; }
    }

    #region 回调区
    /// <summary>
    /// 转动完成后重新初始化一些信息
    /// </summary>
    protected virtual void ResetAfterOneStep()
    {
        // Runs as the end action of OneStepRotate, so once a step finishes isRotating returns
        // false and Kill does nothing.
        CurrentAnimID = -1;
    }

    #endregion

    public void Init(GameObject go, int userID)
    {
        _Root = go;
        _UserID = userID;
        // Order matters: _Dic must be filled before SelfInitData filters it, and initCorner runs
        // last so subclasses see both dictionaries.
        ReadMcSon(_Root);
        SelfInitData();
        initCorner();
    }

    private void SelfInitData()
    {
        mcRotateManager = RyAbsFrame.GetRyManager<McRotateManager>();
        LD_McAllPartsTable part = RyAbsFrame.GetRyData<McAllPartsData>()
            .GenSinglePart(_McName);
        // A value of "A,B" gives the names A and B; entries are not trimmed, so "A, B" would look
        // for " B".
        List<string> rotatePartList = part.DragRotatePart.Split(',').ToList();
        // Names that match no child are dropped. The new dictionary shares its CornerDetail
        // objects with _Dic.
        RotatePartDic = _Dic.Where(kvp => rotatePartList.Contains(kvp.Key))
                    .ToDictionary(kv => kv.Key, kv => kv.Value);
    }
    /// <summary>
    /// 重写转动一步
    /// </summary>
    /// <param name="pathOfMc"></param>
    public virtual void OneStepRotate(DtoPathOfMc pathOfMc)
    {
        // A one-element list lets a single step use the same UpdateList path as InitListRotate.
        List<DtoPathOfMc> list = new List<DtoPathOfMc>() { pathOfMc };
        UpdateList ul = RyMonoSingleton<StaticRotateUpdate>.Instance.CreatUL(list, 8);
        // The ID is stored before Init so isRotating and Kill can reach the animation as soon as
        // it starts.
        CurrentAnimID = ul.ID;
        ul.SetCalBeforeRotate(RotateRE)
            .SetEachRotateAction(null, dto =>
            {
                Detach();
            })
            .SetEdgeAction(null, ResetAfterOneStep).Init();
    }

    public virtual void InitListRotate(List<DtoPathOfMc> list, Action onInitFinish = null)
    {
        UpdateList ul = RyMonoSingleton<StaticRotateUpdate>.Instance.CreatUL(list, 8);
        // Unlike OneStepRotate, this method does not store the list's ID in CurrentAnimID.
        RyDebuger.LogError("这里基类添加");
        ul.SetCalBeforeRotate(RotateRE)
            .SetEachRotateAction(null, dto =>
            {
                Detach();
            })
            .SetEdgeAction(null, onInitFinish).Init();
    }

    /// <summary>
    /// 循环查看孩子，并添加到字典中
    /// </summary>
    /// <param name="go"></param>
    private void ReadMcSon(GameObject go)
    {
        int childCount = go.transform.childCount;
        if (childCount == 0)
        {
            return;
        }
        for (int i = 0; i < childCount; i++)
        {
            Transform trans = go.transform.GetChild(i);
            // Names share one key space across the whole hierarchy. If two nodes are named "base"
            // under different parents, only the one visited last stays in _Dic.
            if (_Dic.ContainsKey(trans.name))
            {
                _Dic[trans.name] = new CornerDetail(trans.gameObject, 0);
            }
            else
            {
                _Dic.Add(trans.name, new CornerDetail(trans.gameObject, 0));
            }
            // Recurses depth-first; a leaf returns straight away through the childCount check.
            ReadMcSon(trans.gameObject);
        }
    }

    /// <summary>
    /// 附加物体
    /// </summary>
    protected abstract void Attach();
    /// <summary>
    /// 分离物体
    /// </summary>
    protected abstract void Detach();
    /// <summary>
    /// 计算前置条件
    /// </summary>
    /// <param name="dtoPathOfMc">转动的结构</param>
    protected abstract RotateElement RotateRE(DtoPathOfMc dtoPathOfMc);

    protected abstract void initCorner();


    /// <summary>
    /// 强杀死计算
    /// </summary>
    public virtual void Kill()
    {
        // Kill stops only the recorded single-step animation, not lists started by InitListRotate.
        if (CurrentAnimID != -1)
        {
            RyMonoSingleton<StaticRotateUpdate>.Instance.Kill(CurrentAnimID);
        }
    }
}
