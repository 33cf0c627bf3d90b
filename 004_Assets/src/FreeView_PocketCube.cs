/*
 * Drives a 2x2 cube game: builds scramble sequences, picks a per-level completion check, and
 * paints piece materials. Moves come from McPocketCubeCorner.Instance, which is also held as
 * iRotateCorner once GetInterFace has run. Scrambles are drawn from pieces whose parent name
 * contains "small_", collected by SetAllRotate into SmallFaceList. notAllow and noAllowDirection
 * carry over between scramble picks so that consecutive moves use a different piece and a
 * different axis; CleanAllData resets both. Level checks compare piece positions or face colours
 * and feed LevelFinishAndIssueEvent through JudgeLevelFinish.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Com.Dorvilio.Model.McProtobufMessage;
using Rycommon.Debug;
using Velmelor.Frame;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class FreeView_PocketCube : AbsFreeViewBallCube
{
    /// <summary>
    /// ThreadStatic gives each thread its own lazily created instance through Instance.
    /// </summary>
    [ThreadStatic]
    private static FreeView_PocketCube _instance;

    /// <summary>
    /// Incremented once per attempt in GetEffectiveRandom's retry loop and printed by
    /// RandomPuzzle's log.
    /// </summary>
    private int LoopNum = 0;
    private DateTime time;
    /// <summary>
    /// Last piece tried by TempGetEffectiveRandom; the next call removes every face sharing its
    /// parent name. After a failed search it holds the last piece tried, not the piece of the last
    /// accepted move.
    /// </summary>
    private GameObject notAllow;
    /// <summary>
    /// Axis of the last accepted scramble move; the next pick only tries the other two axes.
    /// </summary>
    private Vector3Direction noAllowDirection = Vector3Direction.None;

    /// <summary>
    /// 小方块的方便大小
    /// </summary>
    private const float SMALL_CUBE_SHORT = 15;
    /// <summary>
    /// 小方块的最大边长大小
    /// </summary>
    private const float SMALL_CUBE_LONG = 21.2132f;

    /// <summary>
    /// Faces whose parent name contains "small_", filled by InitSmallFaceList; this is the
    /// candidate pool for scramble moves.
    /// </summary>
    private List<GameObject> SmallFaceList = new List<GameObject>();

    public FreeView_PocketCube() : base("mc_pocket_cube")
    {
        mcRotateManager.isMcUDL = true;
    }

    /// <summary>
    /// 判断当前玩家的操作值是否正确（无尽模式用）
    /// </summary>
    /// <param name="dtoList"></param>
    /// <param name="currentIndex"></param>
    /// <param name="dto"></param>
    /// <param name="attachList"></param>
    /// <param name="axis"></param>
    /// <returns></returns>
    protected override bool JudgeEndLessModeCurrentDtoCorrect(List<DtoPathOfMc> dtoList, int currentIndex,
        DtoPathOfMc dto,
        List<string> attachList,
        string axis)
    {
        // An exact match is accepted. Otherwise CornerName must hold "piece,axis" separated by a
        // comma: "A,X" is accepted when attachList contains "A" and axis is "X". A CornerName
        // without a comma makes data[1] throw.
        if (McUsing.Equal(dtoList[currentIndex], dto))
        {
            return true;
        }
        var data = dtoList[currentIndex].CornerName.Split(',');
        return attachList.Contains(data[0]) && axis.Equals(data[1]);
    }

    /// <summary>
    /// Each move is applied with RotateNoRember before the next pick, so every pick sees the
    /// updated cube. The list and the same callback are then passed to McUsing.MakeReverseMcPath.
    /// When a pick fails, the previous move is repeated.
    /// </summary>
    protected override List<DtoPathOfMc> CreatRandomForEndLess(int num)
    {
        var temp = new List<DtoPathOfMc>();
        for (int i = 0; i < num; i++)
        {
            DtoPathOfMc randomDto = TempGetEffectiveRandom(i, temp);

            iRotateCorner.RotateNoRember(randomDto);

            temp.Add(randomDto);
        }

        McUsing.MakeReverseMcPath(temp, iRotateCorner.RotateNoRember);
        return temp;
    }

    #region 重载
    public static FreeView_PocketCube Instance
    {
        // Created on first access on each thread.
        get { return _instance ?? (_instance = new FreeView_PocketCube()); }
    }

    private void InitSmallFaceList()
    {
        // Clearing first keeps repeated initialisation from duplicating entries.
        SmallFaceList.Clear();
        foreach (var dicF in SixFaceDic)
        {
            //当发现有一个是小面，就可以判定这个面的所有子元素都是小面，因为这个面不会一半大一半小
            if (dicF.Value.Any(value => value.transform.parent.name.Contains("small_")))
            {
                dicF.Value.ForEach(value =>
                {
                    if (value.transform.parent.name.Contains("small_"))
                    {
                        SmallFaceList.Add(value);
                    }
                });
            }
        }
    }

    /// <summary>
    /// Returns the same list RandomPuzzle appended to, not a copy.
    /// </summary>
    public override List<DtoPathOfMc> ItemShow()
    {
        RandomPuzzle();
        return PathOfRandom_list;
    }


    /// <summary>
    /// 初始化所有的数据
    /// </summary>
    protected override void SetAllRotate()
    {
        //初始化所有的面的区分值和子元素
        InitAllFaceToDic();
        //初始化小面
        InitSmallFaceList();
    }

    /// <summary>
    /// Level -1 re-initialises without scrambling. Every other level scrambles 100 moves; levels 3
    /// and 4 share LevelThree, and level 5 and unknown ids use the whole-cube check.
    /// </summary>
    protected override void _InitLevel()
    {

        #region 初始化判定规则
        switch (LevelId)
        {
            case -1:
                SetAllRotate();
                //清空记录的动画
                ClearAllPath();
                mcRotateManager.Fight_InitMC(McName);
                initStateJudge = CheckWholeMcFinish;
                //不需要打乱
                break;
            case 1:
                RandomPuzzle();
                initStateJudge = LevelOne;
                break;
            case 2:
                RandomPuzzle();
                initStateJudge = LevelTwo;
                break;
            case 3:
                RandomPuzzle();
                initStateJudge = LevelThree;
                break;
            case 4:
                RandomPuzzle();
                initStateJudge = LevelThree;
                break;
            case 5:
                RandomPuzzle();
                initStateJudge = CheckWholeMcFinish;
                break;
            default:
                RandomPuzzle();
                initStateJudge = CheckWholeMcFinish;
                break;
        }
        #endregion

        //初始状态规则判定
        if (initStateJudge())
        {
            // A scramble that already meets the level's goal is thrown away; returning here skips
            // setting JudgeLevelFinish and registering the path.
            RyDebuger.Log("初始化状态不符合要求，重开");
            ReStart();
            return;
        }
        //赋值完成主客观条件
        JudgeLevelFinish = () =>
        {
            //根据完成条件判定胜负，发出事件消息
            LevelFinishAndIssueEvent(initStateJudge());
        };

        AddRandomPathToManager();
    }
    /// <summary>
    /// Appends 100 moves to PathOfRandom_list without clearing it. RotateAndRember applies each
    /// move at once, so the next pick avoids the piece and axis just used.
    /// </summary>
    public override void RandomPuzzle()
    {
        //记录机器生成的点
        time = DateTime.Now;
        for (int i = 0; i < 100; i++)
        {
            DtoPathOfMc randomDto = TempGetEffectiveRandom(i);
            iRotateCorner.RotateAndRember(randomDto);
            PathOfRandom_list.Add(randomDto);
        }
        Debug.Log(PathOfRandom_list);

        RyDebuger.LogError(string.Format("共生成{0}步，用时{1}", LoopNum, DateTime.Now - time));
    }

    /// <summary>
    /// Returns the live list; callers see later appends.
    /// </summary>
    public List<DtoPathOfMc> GetRandomList()
    {
        return PathOfRandom_list;
    }


    /// <summary>
    /// 获取一个可以生效的随机值，删除之前了系统的无效随机方法
    /// </summary>
    /// <returns></returns>
    private DtoPathOfMc GetEffectiveRandom()
    {
        // Draws a random face and piece pair for both the pick and the attach side, requiring
        // different parent names, until isDtoCanRotate accepts. The loop has no upper bound, and
        // the move is read from McPocketCubeCorner.Instance straight after the accepting check.
        var keyList = SixFaceDic.Keys.ToList();
        string pickFace = string.Empty;
        string attachFace = string.Empty;
        string pickGo = string.Empty;
        string attachGo = string.Empty;
        do
        {
            pickFace = keyList.GetRandomSingle();
            attachFace = keyList.GetRandomSingle();

            pickGo = SixFaceDic[pickFace].ToList().GetRandomSingle().transform.parent.name;
            attachGo = SixFaceDic[attachFace].ToList().Where(item => !item.transform.parent.name.Equals(pickGo)).ToList().GetRandomSingle().transform.parent.name;

            LoopNum++;
        } while (!McPocketCubeCorner.Instance.isDtoCanRotate(pickGo, pickFace, attachGo, attachFace));

        return McPocketCubeCorner.Instance.GetCurrentEffectiveDtoPathOfMc();
    }

    /// <summary>
    /// 需求的第一次更新，三个小面不在一个面上的情况下不能相邻
    /// </summary>
    /// <param name="lastList"></param>
    /// <returns></returns>
    private DtoPathOfMc TempGetEffectiveRandom(int currentIndex, List<DtoPathOfMc> lastList = null)
    {
        // Works on a copy so the removals below leave SmallFaceList intact; the previous piece is
        // excluded up front.
        var temp = new List<GameObject>();
        temp.AddRange(SmallFaceList);
        if (notAllow != null)
        {
            temp.RemoveAll(t => t.transform.parent.name.Equals(notAllow.transform.parent.name));
        }
        // Each pass removes at least one whole piece's faces, so the loop ends once candidates run
        // out.
        var maxCount = temp.Count;
        for (int i = 0; i < maxCount; i++)
        {
            var actionGo = temp.GetRandomSingle(t => notAllow == null || !t.transform.parent.name.Equals(notAllow.transform.parent.name));
            temp.RemoveAll(t => t.transform.parent.name.Equals(actionGo.transform.parent.name));
            notAllow = actionGo;
            if (actionGo == null || temp.Count == 0)
            {
                break;
            }
            List<Vector3Direction> directions = new List<Vector3Direction>
            {
                Vector3Direction.X,
                Vector3Direction.Y,
                Vector3Direction.Z
            };

            // Example: if the last move was on Y, only X and Z are tried, in random order, with
            // loopCount 2. The first axis that JudgeCanRotateFromOutside accepts is recorded and
            // its move returned.
            int loopCount = noAllowDirection == Vector3Direction.None ? 3 : 2;
            if (noAllowDirection != Vector3Direction.None)
            {
                directions.Remove(noAllowDirection);
            }
            Vector3Direction tempNotAllowDir = Vector3Direction.None;
            for (int j = 0; j < loopCount; j++)
            {
                var newDir = directions.GetRandomSingle(d => d != tempNotAllowDir);
                directions.Remove(newDir);
                tempNotAllowDir = newDir;
                bool b = McPocketCubeCorner.Instance.JudgeCanRotateFromOutside(actionGo, newDir);
                if (b)
                {
                    noAllowDirection = newDir;
                    return McPocketCubeCorner.Instance.GetCurrentEffectiveDtoPathOfMc();
                }
            }
        }
        //当如果前一个数值不满足条件，就返回前一个数值;
        
        return lastList == null ? PathOfRandom_list[currentIndex-1] : lastList[currentIndex - 1];
    }

    /// <summary>
    ///  清除所有的记录路径和当前复原机器的轨迹点
    /// </summary>
    protected override void CleanAllData()
    {
        base.CleanAllData();

        // Resetting lets the next scramble start from any piece and axis.
        notAllow = null;
        noAllowDirection = Vector3Direction.None;
    }
    public override void CheckAllFInish()
    {
        LevelFinishAndIssueEvent(CheckWholeMcFinish());
    }

    /// <summary>
    /// Starts from the manager's initial path; player moves are appended after it only when the
    /// stored flag read is false. The combined list goes to MakeReverseMcPath with the
    /// non-recording rotate.
    /// </summary>
    protected override void SolveWholeMC()
    {
        var path = new List<DtoPathOfMc>();
        path.AddRange(mcRotateManager.ActuallyInitPathList);

        //判断要不要包含玩家置乱的路径
        bool isThisInclusionPlayPath = RyAbsFrame.GetRyData<ExtraData>().GetData<bool>("IsThisInclusionPlayPath");
        //如果要加上玩家的
        if (!isThisInclusionPlayPath)
        {
            path.AddRange(PathOfPlay_list);
        }

        McUsing.MakeReverseMcPath(path, iRotateCorner.RotateNoRember);
    }

    protected override void GetInterFace()
    {
        // Must run before RandomPuzzle, CreatRandomForEndLess or SolveWholeMC, which all call
        // through iRotateCorner.
        iRotateCorner = McPocketCubeCorner.Instance;
    }


    #region 左三方魔方玩法的判定
    /// <summary>
    /// Compares the x coordinates from McUsing.GetSonP_Posstion, passing 1 as FloatEqual's third
    /// argument; the Y and Z versions below do the same on their axis.
    /// </summary>
    protected override bool isTwoGoSonPosXEqual(GameObject Go, GameObject otherGo)
    {
        Vector3 targetPos = McUsing.GetSonP_Posstion(Go);
        Vector3 otherPos = McUsing.GetSonP_Posstion(otherGo);
        if (McUsing.FloatEqual(targetPos.x, otherPos.x, 1))
        {
            return true;
        }
        return false;
    }

    protected override bool isTwoGoSonPosYEqual(GameObject Go, GameObject otherGo)
    {
        Vector3 targetPos = McUsing.GetSonP_Posstion(Go);
        Vector3 otherPos = McUsing.GetSonP_Posstion(otherGo);
        if (McUsing.FloatEqual(targetPos.y, otherPos.y, 1))
        {
            return true;
        }
        return false;
    }

    protected override bool isTwoGoSonPosZEqual(GameObject Go, GameObject otherGo)
    {
        Vector3 targetPos = McUsing.GetSonP_Posstion(Go);
        Vector3 otherPos = McUsing.GetSonP_Posstion(otherGo);
        if (McUsing.FloatEqual(targetPos.z, otherPos.z, 1))
        {
            return true;
        }
        return false;
    }



    /// <summary>
    /// 第一关的判定标准：所有的小方块都在大方块的顶点处（目前没有办法处理单纯判定点是否在顶点上，因为目前位置等于中心与大方块顶点的平均值，目前只做合格者范围为小块的边长距离）
    /// </summary>
    /// <returns></returns>
    private bool LevelOne()
    {
        // Groups the "small_" pieces by face count. One-face pieces must lie about 21.2132 (15·√2,
        // the face diagonal) from the three-face piece, and two-face pieces about 15 from it, each
        // within 1. For example, a two-face piece at 15.6 passes and one at 16.2 fails. With no
        // three-face piece the reference stays at the origin; if there are several, the last one
        // wins.
        List<Vector3> ListOne = new List<Vector3>();
        List<Vector3> ListTwo = new List<Vector3>();
        Vector3 ListThree = new Vector3();
        //获取到所有小方块的位置数据
        var selectDic = CornerSoneFaceDictionary.Where(dic => dic.Key.Contains("small_"));
        foreach (var whole in selectDic)
        {
            //如果是单个面的子块
            if (whole.Value.Count == 1)
            {
                ListOne.Add(McUsing.GetSonP_Posstion(mcRotateManager.McRotateDictionary[whole.Key].Corner));
            }
            //如果是两个面的子块
            else if (whole.Value.Count == 2)
            {
                ListTwo.Add(McUsing.GetSonP_Posstion(mcRotateManager.McRotateDictionary[whole.Key].Corner));
            }
            else if (whole.Value.Count == 3)
            {
                ListThree = McUsing.GetSonP_Posstion(mcRotateManager.McRotateDictionary[whole.Key].Corner);
            }
        }


        //如果发现有不符合的态势直接返回
        if (ListOne.Any(v3 => Mathf.Abs(Vector3.Distance(v3, ListThree) - SMALL_CUBE_LONG) > 1))
        {
            return false;
        }
        foreach (var value in ListTwo)
        {
            if (Mathf.Abs(Vector3.Distance(value, ListThree) - SMALL_CUBE_SHORT) > 1)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 目标一的判定错误，应改为测试玩家是不是用给的数据转好的，根据给的数据，找到其移动的点，判定其位置，目前无法判定玩家是否在按照视频上转
    /// 第二关的判定首先是看同一个大块的子元素的颜色是否相同
    /// </summary>
    /// <returns></returns>
    protected override bool LevelTwo()
    {
        // Passes only when every face's non-small pieces satisfy isFaceOnSamePlane.
        if (!isBigCornerSameFace())//判断大方块是不是每个块都三个面颜色相同
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 第三关沿用第一关的判定
    /// </summary>
    /// <returns></returns>
    private bool LevelThree()
    {
        // Levels 3 and 4 reuse the level-one position check.
        return LevelOne();
    }


    /// <summary>
    /// 判断大方块于面是否万一颜色的方法
    /// </summary>
    /// <returns></returns>
    private bool isBigCornerSameFace()
    {
        // Small pieces are filtered out of each face before the check; faces left empty are still
        // passed to isFaceOnSamePlane.
        return
            SixFaceDic.Values.Select(goList => goList.Where(go => !go.transform.parent.name.Contains("small_")).ToList()).All(isFaceOnSamePlane);
    }
    #endregion

    /// <summary>
    /// 给所有的小方块添加材质的方法，传入进来的List是对应魔方数值的，根据这个数据，可以获取所有的材质球
    /// </summary>
    /// <param name="cornerMateralses"></param>
    public override void PaintAllCorner(List<McUsing.CornerMaterals> cornerMateralses)
    {
        // Each entry names a child under McRoot. Names containing "_CM" load from the shared
        // mc_common folder, and the rest from this cube's folder. A missing material is logged and
        // still added as null, so array slots stay aligned with the listed order. Assigning
        // origin.materials replaces the whole array.
        cornerMateralses.ForEach(c =>
        {
            MeshRenderer origin = mcRotateManager.McRoot.transform.FindChild(c.name).GetComponent<MeshRenderer>();
            List<Material> materials = new List<Material>();
            c.materals.ForEach(m =>
            {
                var model = m.Contains("_CM") ? "mc_common" : McName;
                var path = string.Format("Model/rebuild/Materials/{0}/{1}", model, m);
                var loadMat = Resources.Load<Material>(m.Contains("_CM") ? "Materials/mc_common/" + m : path);
                if (loadMat == null)
                {
                    RyDebuger.LogError(string.Format("在Materials/{0}文件夹中找不到{1}材质", model, m));
                }
                materials.Add(loadMat);
            });
            origin.materials = materials.ToArray();
        });

        //先初始化记录的数据（方块自身的材质和面的材质），该方法重载，必须走这个路线
        InitCornerAndSonFaceNoDefaultMaterialDic();
    }
    /// <summary>
    /// 为子面获取默认材质
    /// </summary>
    /// <param name="go"></param>
    /// <returns></returns>
    protected override List<McUsing.CornerMaterals> GetSingleMaterials(GameObject go)
    {
        // Null input yields an empty list after logging.
        if (go == null)
        {
            RyDebuger.LogError("传入空值！");
            return new List<McUsing.CornerMaterals>();
        }
        //创建临时容器
        var materialList = new List<McUsing.CornerMaterals>();
        var childCount = go.transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            //获取父元素的子元素（面的数量）
            var face = go.transform.GetChild(i);
            //如果父元素是角板
            if (face.name.Contains("face"))
            {
                var meshRenderer = face.gameObject.GetComponent<MeshRenderer>();
                var temp = new McUsing.CornerMaterals(go.name + "/" + face.name, new[] { meshRenderer.material });
                materialList.Add(temp);
            }
        }
        return materialList;
    }
    protected override bool StrictMcFinishJudge()
    {
        // The strict check is the same whole-cube test.
        return CheckWholeMcFinish();
    }
    #endregion
}
