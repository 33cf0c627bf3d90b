/*
 * Drives the free-view mode of a diamond-shaped pyraminx puzzle. It builds scrambles from corner
 * drag parts, applies and records them, judges completion, rewinds the puzzle for replay and
 * assigns materials to its parts. SetAllRotate is the only place that fills DragPartList and binds
 * iRotateCorner to the McPyraminxDiamondCorner singleton, so it has to run before any scramble is
 * generated. _InitLevel scrambles the puzzle, picks a completion check for the level and
 * rescrambles when the puzzle is already solved. The socket-fight path only builds a 15-step list;
 * ExcuteSocketFightInit later replays whatever was stored in SockFightInitList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Com.Dorvilio.Model.McProtobufMessage;
using Implement;
using Implement.Data.McAllPartsData;
using Implement.Mc.AbsBaseClass;
using Velmelor.Frame;
using Rycommon.Debug;
using UnityEngine;
using Object = System.Object;
using Random = UnityEngine.Random;

/// <summary>
/// Description:这是一个三角魔方的 Freeview
/// </summary>
public class FreeView_PyraminxDiamond : AbsMcFreeViewBase, IMcSocketFight
{
    /// <summary>
    /// Each thread sees its own field, so Instance lazily builds a separate object per thread.
    /// </summary>
    [ThreadStatic]
    private static FreeView_PyraminxDiamond _instance;

    /// <summary>
    /// Only the drag-part names that contain "Corner" are kept, so scrambles only ever turn corner
    /// blocks.
    /// </summary>
    private List<string> DragPartList;
    /// <summary>
    /// Filled from CenterNameList on the first strict judge and emptied in CleanAllData, so the
    /// lookups are resolved again after a reset.
    /// </summary>
    private List<GameObject> StrictJudgeList = new List<GameObject>();
    /// <summary>
    /// World-space distance a center face's child "p" may drift from its recorded position and
    /// still count as solved in WholeMcFinish.
    /// </summary>
    private const float Tolerance = 0.01f;
    //这个list用来在做 StrictMcJudge时用来判断某个面是否相对为水平
    private readonly List<string> CenterNameList = new List<string>
        {
            "FaceTop22/ft_son_face_22/p","FaceTop11/ft_son_face_11/p",
            "FaceTop21/ft_son_face_21/p","FaceBot11/fb_son_face_11/p",
            "FaceBot22/fb_son_face_22/p","FaceBot12/fb_son_face_12/p",
            "FaceTop12/ft_son_face_12/p","FaceBot21/fb_son_face_21/p",
        };


    private FreeView_PyraminxDiamond() : base("mc_pyraminx_diamond")
    {
    }

    protected override List<DtoPathOfMc> CreatRandomForEndLess(int num)
    {
        var rs = new List<DtoPathOfMc>();
        for (int i = 0; i < num; i++)
        {
            var newPath = new DtoPathOfMc();
            newPath.CornerName = McUsing.GetRandomSingle(DragPartList, null);
            // Each endless step turns one random corner a quarter turn in one of the two
            // directions.
            newPath.Rotation = McUsing.RandomNext(0, 1) == 1 ? 90 : -90;
            rs.Add(newPath);
        }
        return rs;
    }

    //socket part
    public List<DtoPathOfMc> InitSocketFightRandom()
    {
        var initList = new List<DtoPathOfMc>();
        // The steps are only collected here, not applied to the model; ExcuteSocketFightInit
        // applies them later.
        RandomRotateUsing(15, initList.Add);
        return initList;
    }

    public List<DtoPathOfMc> SockFightInitList { get; set; }
    public void ExcuteSocketFightInit(Action onInitFinish = null)
    {
        // The same list goes to the manager and to the corner handler before the calculator
        // replays it; onInitFinish is passed through to that replay.
        mcRotateManager.InitPath_list = SockFightInitList;
        iRotateCorner.InitPathList = SockFightInitList;
        var calculator = mcRotateManager.CreatMineCalculate(mcRotateManager.McRoot);
        calculator.InitListRotate(SockFightInitList, onInitFinish);
    }

    //socket part end
    //-------------------------------------------Override Method-------------------------------------------//

    /// <summary>
    /// 这是一个单例对象.
    /// </summary>
    public static FreeView_PyraminxDiamond Instance
    {
        get { return _instance ?? (_instance = new FreeView_PyraminxDiamond()); }
    }

    private List<GameObject> EdgeList
    {
        get { return McPyraminxDiamondCorner.Instance.EdgeList; }
    }

    private List<GameObject> CenterFaceList
    {
        get { return McPyraminxDiamondCorner.Instance.CenterFaceList; }
    }

    private Dictionary<string, Vector3> FaceOriginalPosDic
    {
        get { return McPyraminxDiamondCorner.Instance.FaceOriginalPosDic; }
    }
    #region 重写 (从xml文件 初始化) 设置 (通用) 设置
    protected override void SetAllRotate()
    {
        iRotateCorner = McPyraminxDiamondCorner.Instance;
        LD_McAllPartsTable mcAllPartsTable =
               RyAbsFrame.GetRyData<McAllPartsData>().GenSinglePart(McName);
        // For example "CornerA,EdgeB,CornerC" becomes [CornerA, CornerC].
        DragPartList = mcAllPartsTable.DragRotatePart.Split(',').Where(item => item.Contains("Corner")).ToList();
    }

    #region  初始化通关关卡
    protected override void _InitLevel()
    {
        SetAllRotate();
        switch (LevelId)
        {
            // Fight mode clears the paths and lets the manager set up the puzzle, then returns
            // with no scramble and no completion judge.
            case -1:
                //对接状体
                SetAllRotate();
                ClearAllPath();
                mcRotateManager.Fight_InitMC(McName);
                return;
            case 1:
                RandomPuzzle();
                initStateJudge = LevelOne;
                break;
            case 2:
                RandomPuzzle();
                initStateJudge = WholeMcFinish;
                break;
            default: 
                RandomPuzzle();
                initStateJudge = WholeMcFinish;
                break;

        }
        // A scramble that already satisfies the level goal is thrown away, and the level restarts
        // to get a new one.
        if (initStateJudge())
        {
            RyDebuger.Log("初始化状态不符合要求，重开");
            ReStart();
            return;
        }
        // The lambda calls initStateJudge each time it runs, so it judges the puzzle's state at
        // that moment, not at setup.
        JudgeLevelFinish = () =>
        {
            LevelFinishAndIssueEvent(initStateJudge());
        };

        AddRandomPathToManager();
    }

    /// <summary>
    /// 三角魔方由于角的旋转轴不一致 无法按照Cube的方式去打乱角 所以单独重写
    /// </summary>
    public override void RandomPuzzle()
    {
        // Every step is both recorded in PathOfRandom_list, which is what the rewind undoes, and
        // applied with RotateAndRember.
        RandomRotateUsing(15, (pathofMc) =>
        {
            PathOfRandom_list.Add(pathofMc);
            iRotateCorner.RotateAndRember(pathofMc);
        });
        // Runs after the 15 steps, once the net rotation of each corner is known.
        CheckMessyEnough();
    }

    private void RandomRotateUsing(int num, Action<DtoPathOfMc> onEachCreat = null)
    {
        var dragPartListCount = DragPartList.Count;
        for (var i = 0; i < num; i++)
        {
            //在魔方三角胚子中只能随机转角block
            var randomSingleName = DragPartList[McUsing.RandomNext(0, dragPartListCount - 1)];
            // random -1 90
            int rotate = McUsing.RandomIntNoZero(-1, 2) * 90;
            var pathofMc = DtoFactory.CreateDtoPathOfMc(randomSingleName, rotate);
            if (onEachCreat != null)
                onEachCreat(pathofMc);
        }
    }
    #endregion
    public override List<DtoPathOfMc> ItemShow()
    {
        // The position dictionary is reloaded before the 30 steps. The list is not cleared here,
        // so the return value also holds any steps recorded earlier.
        McPyraminxDiamondCorner.Instance.ReadPosDic();
        RandomRotateUsing(30, (pathofMc) =>
        {
            PathOfRandom_list.Add(pathofMc);
            iRotateCorner.RotateAndRember(pathofMc);
        });
        return PathOfRandom_list;
    }

    /// <summary>
    /// 检查是否打乱够了 不够的话强制够
    /// </summary>
    private void CheckMessyEnough()
    {
        var initList = RotateDictionary.Values.Where(t => t.Corner.name.Contains("Corner")).ToList();

        initList.ForEach(item =>
        {
            // A corner whose turns cancel out, for example 90 then -90 giving 0, or a total of
            // 360, looks unscrambled, so it gets one extra 90-degree turn. C# keeps the sign in %,
            // so -270 % 360 is -270 and that corner is left alone.
            if (item.Rotation % 360 == 0)
            {
                var dtoPathOfMc =DtoFactory.CreateDtoPathOfMc(item.Corner.name,90);
                PathOfRandom_list.Add(dtoPathOfMc);
                iRotateCorner.RotateAndRember(dtoPathOfMc);
                RyDebuger.LogError("补转一步");
            }
        });
    }

    public override void CheckAllFInish()
    {
        LevelFinishAndIssueEvent(WholeMcFinish());
    }
    #endregion

    #region 重写 游戏逻辑
    /// <summary>
    /// 把魔方还原成打乱之前的样子.在进入 Replay状态时候使用.
    /// </summary>
    protected override void SolveWholeMC()
    {
        //逆转数据 = 初始数据 + (玩家手动数据 / 随机旋转数据)
        var revseList = new List<DtoPathOfMc>();
        // The initial path comes first and the player's moves are appended unless the ExtraData
        // flag is set. RotateNoRember then undoes the list without recording the undo as new
        // moves.
        revseList.AddRange(mcRotateManager.ActuallyInitPathList);
        var isContainPlayPath = RyAbsFrame.GetRyData<ExtraData>().GetData<bool>("IsThisInclusionPlayPath");
        if (!isContainPlayPath)
        {
            revseList.AddRange(PathOfPlay_list);
        }

        McUsing.MakeReverseMcPath(revseList, iRotateCorner.RotateNoRember);
    }

    protected override void GetInterFace()
    {
    }

    /// <summary>
    /// '魔方完成' 模块
    /// </summary>
    /// <returns>Bool</returns>
    private bool WholeMcFinish()
    {
        // The puzzle counts as solved only when every recorded rotation is a multiple of 360 and
        // every center face's "p" is back within Tolerance of its original position.
        var rotationAll = mcRotateManager.McRotateDictionary.Values.ToList();
        var allCount = rotationAll.Count;
        for (var i = 0; i < allCount; i++)
        {
            if (rotationAll[i].Rotation % 360 != 0)
            {
                return false;
            }
        }
        allCount = CenterFaceList.Count;
        for (int i = 0; i < allCount; i++)
        {
            var otherNameTrans = CenterFaceList[i].transform.FindChild("p");
            if (otherNameTrans == null)
            {
                RyDebuger.LogError(string.Format("{0}并不包含一个p", CenterFaceList[i].name));
            }
            if (Vector3.Distance(otherNameTrans.position, FaceOriginalPosDic[CenterFaceList[i].name]) > Tolerance)
            {
                return false;
            }
        }
        return true;
    }
    #endregion

    #region IMcScrollView
    public override void ClassicUnActiveOutSidePanel(GameObject gameObject)
    {
        //nothing here
    }

    public override void ClassicUnActiveOutSidePanel(McUsing.CMList CMList, List<GameObject> SkinGoList)
    {
        //nothing here
    }
    #endregion

    #region 清楚上一次的数据
    protected override void CleanAllData()
    {
        base.CleanAllData();
        StrictJudgeList.Clear();
    }
    #endregion

    #region Level1相关
    private bool LevelOne()
    {
        // Level one only requires the corner parts to be back at a multiple of 360; edges and
        // centers are ignored.
        return mcRotateManager.McRotateDictionary.Values
               .Where(cd => cd.Corner.name.Contains("Corner"))
               .All(cd => cd.Rotation % 360 == 0);
    }
    #endregion

    #region Material

    public override void PaintAllCorner(List<McUsing.CornerMaterals> cornerMateralses)
    {
        cornerMateralses.ForEach(c =>
        {
            try
            {
                // c.name is a path relative to the puzzle root, in the same parent/child form that
                // GetSingleMaterials builds.
                var go = mcRotateManager.McRoot.transform.FindChild(c.name).GetComponent<MeshRenderer>();
                var materials = new List<Material>();
                c.materals.ForEach(m =>
                    {
                        var directoryStr = m.Contains("_CM") ? "mc_common" : McName;
                        var path = string.Format("Model/rebuild/Materials/{0}/{1}", directoryStr, m);
                        // A name containing "_CM" loads from "Materials/mc_common/"; any other
                        // name loads from "Model/rebuild/Materials/<McName>/". Both keep the
                        // original order of the material list.
                        var tempM = Resources.Load<Material>(m.Contains("_CM") ? "Materials/mc_common/" + m : path);
                        if (tempM == null)
                        {
                            RyDebuger.LogError("找不到" + path);
                        }
                        materials.Add(tempM);
                    });

                // Entries that failed to load are still in the array, so slot positions stay
                // aligned with the requested list.
                go.materials = materials.ToArray();
            }
            catch (Exception)
            {
                // Logs the failing entry and rethrows, which stops ForEach, so later entries are
                // not painted.
                RyDebuger.LogError(c);
                throw;
            }
        });
    }

    protected override List<McUsing.CornerMaterals> GetSingleMaterials(GameObject go)
    {
        if (go == null)
        {
            RyDebuger.LogError("传入空值！");
            return new List<McUsing.CornerMaterals>();
        }
        var meshRenderer = go.transform.GetComponent<MeshRenderer>();
        if (meshRenderer == null)
        {
            return new List<McUsing.CornerMaterals>();
        }
        // The key is "parent/child", one level deep, in the form PaintAllCorner later passes to
        // FindChild on the root.
        var parentName = go.transform.parent.name;
        var singleName = parentName + "/" + go.name;
        var cMaterals = new McUsing.CornerMaterals(singleName, meshRenderer.materials);

        var rs = new List<McUsing.CornerMaterals>();
        rs.Add(cMaterals);
        return rs;
    }
    #endregion
    /// <summary>
    /// The strict judge passes when every listed center piece's local up axis lies within 15
    /// degrees of world up, so each listed face reads as level.
    /// </summary>
    protected override bool StrictMcFinishJudge()
    {
        if (StrictJudgeList.Count == 0)
        {
            // The transforms are resolved only while the cache is empty, so later calls reuse
            // them.
            CenterNameList.ForEach(name => { StrictJudgeList.Add(mcRotateManager.McRoot.transform.FindChild(name).gameObject); });
        }

        return StrictJudgeList.All(st => Vector3.Angle(Vector3.up, st.transform.up) < 15f);
    }
}
