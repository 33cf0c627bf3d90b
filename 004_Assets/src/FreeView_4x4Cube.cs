/*
 * Sets up and checks a 4x4 cube in free-view play by filling in the hooks of AbsFreeViewBallCube.
 * Level setup scrambles the cube, picks a solved-state check for the level, and restarts if the
 * scramble already passes that check. Socket fights and endless mode get their move lists from the
 * helpers here. Materials are loaded from Resources onto named child meshes. A strict finish test
 * compares the facing of 24 center stickers.
 */
using System.Linq;
using static Com.Dorvilio.Model.McProtobufMessage;
using Rycommon.Debug;
using UnityEngine;
using System.Collections.Generic;
using System;
using Implement.Mc.AbsBaseClass;

public class FreeView_4x4Cube : AbsFreeViewBallCube, IMcSocketFight
{
    /// <summary>
    /// Names of the 24 center pieces from which endless mode draws random moves.
    /// </summary>
    private readonly List<string> CenterNameListForEndLessMode;
    /// <summary>
    /// A separate lazily built instance exists on each thread.
    /// </summary>
    [ThreadStatic]
    private static FreeView_4x4Cube _instance;
    /// <summary>
    /// Child paths of the 24 center stickers' "p" objects, looked up under McRoot by
    /// StrictMcFinishJudge.
    /// </summary>
    private readonly List<string> CenterNameList;

    public FreeView_4x4Cube()
        : base("mc_4x4_cube")
    {
        CenterNameListForEndLessMode = new List<string>()
        {
            "midup13",
            "middown13",
            "midup12",
            "midup21",
            "midup24",
            "midup31",
            "midup34",
            "midup42",
            "midup43",
            "middown12",
            "middown21",
            "middown24",
            "middown31",
            "middown34",
            "middown42",
            "middown43",
            "top22",
            "top23",
            "top32",
            "top33",
            "bot22",
            "bot23",
            "bot32",
            "bot33"
        };
        CenterNameList = new List<string>()
        {
            "top32/face1/p",
            "top33/face1/p",
            "top23/face1/p",
            "top22/face1/p",
            "bot22/face6/p",
            "bot23/face6/p",
            "bot33/face6/p",
            "bot32/face6/p",
            "midup12/face3/p",
            "midup13/face3/p",
            "middown13/face3/p",
            "middown12/face3/p",
            "midup24/face4/p",
            "midup34/face4/p",
            "middown24/face4/p",
            "middown34/face4/p",
            "midup43/face5/p",
            "midup42/face5/p",
            "middown42/face5/p",
            "middown43/face5/p",
            "midup31/face2/p",
            "midup21/face2/p",
            "middown21/face2/p",
            "middown31/face2/p"

        };

        mcRotateManager.isMcUDL = true;

    }

    /// <summary>
    /// The expected CornerName has the form "&lt;piece&gt;~&lt;axis text&gt;", as built by
    /// CreatRandomForEndLess. The move counts as correct only when that piece is in the attached
    /// list and the axis text matches exactly.
    /// </summary>
    protected override bool JudgeEndLessModeCurrentDtoCorrect(List<DtoPathOfMc> dtoList, int currentIndex, DtoPathOfMc dto,
        List<string> attachList, string axis)
    {
        var cp = dtoList[currentIndex].CornerName.Split('~');


        return attachList.Contains(cp[0]) && axis.Equals(cp[1]);
    }

    /// <summary>
    /// Each of the num moves pairs a random center piece with a random axis vector's string form
    /// and a turn of plus or minus 90 degrees. A num of zero or less gives an empty list.
    /// </summary>
    protected override List<DtoPathOfMc> CreatRandomForEndLess(int num)
    {
        var list = new List<DtoPathOfMc>();

        for (var i = 0; i < num; i++)
        {
            var cd = new DtoPathOfMc();

            var cornerName = CenterNameListForEndLessMode.GetRandomSingle();

            var axis = RandomV3().ToString();

            cd.CornerName = cornerName + "~" + axis;

            cd.Rotation = McUsing.RandomNext(0, 1) == 1 ? 90 : -90;

            list.Add(cd);
        }

        return list;
    }

    #region SocketFight

    /// <summary>
    /// Starting scramble of 20 moves for a socket fight.
    /// </summary>
    public List<DtoPathOfMc> InitSocketFightRandom()
    {
        var list = BallRandomUsing(20);
        return list;
    }

    public List<DtoPathOfMc> SockFightInitList { get; set; }

    /// <summary>
    /// SockFightInitList must be set first. The same list becomes both the manager's and the
    /// corner's init path, and a calculator built from McRoot then replays it and calls
    /// onInitFinish.
    /// </summary>
    public void ExcuteSocketFightInit(Action onInitFinish = null)
    {
        mcRotateManager.InitPath_list = SockFightInitList;
        iRotateCorner.InitPathList = SockFightInitList;
        var cal = mcRotateManager.CreatMineCalculate(mcRotateManager.McRoot);
        cal.InitListRotate(SockFightInitList, onInitFinish);
    }

    #endregion

    #region 单例
    public static FreeView_4x4Cube Instance
    {
        get { return _instance ?? (_instance = new FreeView_4x4Cube()); }
    } 
    #endregion

    /// <summary>
    /// Each axis runs between two opposite marker objects, for example AxisY = TopPos - BottomPos.
    /// The axes are set before InitAllFaceToDic runs.
    /// </summary>
    protected override void SetAllRotate()
    {
        FrontPos = GetOtherObject("front_p").transform.position;
        BackPos = GetOtherObject("back_p").transform.position;
        LeftPos = GetOtherObject("left_p").transform.position;
        RightPos = GetOtherObject("right_p").transform.position;
        TopPos = GetOtherObject("top_p").transform.position;
        BottomPos = GetOtherObject("bottom_p").transform.position;

        AxisZ = FrontPos - BackPos;
        AxisX = LeftPos - RightPos;
        AxisY = TopPos - BottomPos;

        InitAllFaceToDic();
    }

    protected override void _InitLevel()
    {
        switch (LevelId)
        {
            // Fight mode sets up and returns early, so it skips the initial-state check, the
            // JudgeLevelFinish hook and AddRandomPathToManager.
            case -1:
               
                SetAllRotate();
                ClearAllPath();
                mcRotateManager.Fight_InitMC(McName);
                initStateJudge = CheckWholeMcFinish;
                return;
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

                initStateJudge = LevelFour;

                break;
            case 5:
                RandomPuzzle();

                initStateJudge = LevelFive;

                break;
            // Any level id other than -1 to 5 requires the whole cube to be solved.
            default:
                RandomPuzzle();
                initStateJudge = CheckWholeMcFinish;
                break;
        }


        // A scramble that already meets the level's goal would finish the level at once, so the
        // level is rebuilt.
        if (initStateJudge())
        {
            RyDebuger.Log("初始化状态不符合要求，重开");

            ReStart();
            
            return;
        }

        // Runs the same judge again when the level finish is checked and reports the result.
        JudgeLevelFinish = () =>
        {
            LevelFinishAndIssueEvent(initStateJudge());
        };

        AddRandomPathToManager();

    }
    #region 调用完直接改变底下色块建议不调用

    public override void RandomPuzzle()
    {
        ClearAllPath();
        SetAllRotate();
        // Clears old paths and recomputes the axes before applying 50 random moves.
        BallRandom(50);
    }

    public override void CheckAllFInish()
    {
       LevelFinishAndIssueEvent(CheckWholeMcFinish());
    }

    protected override void SolveWholeMC()
    {
        // Solves the cube by undoing every recorded move.
        RollBackWholePath();
    }

    #endregion

    protected override void GetInterFace()
    {
        iRotateCorner = Mc4x4CubeCorner.Instance;
    }

    #region 贴图

    public override void PaintAllCorner(List<McUsing.CornerMaterals> cornerMateralses)
    {
        cornerMateralses.ForEach(c =>
        {
            var meshrenderer =
                mcRotateManager.McRoot.transform.FindChild(c.name)
                    .GetComponent<MeshRenderer>();

            var list = new List<Material>();

            c.materals.ForEach(m =>
            {
                // Names containing "_CM" load from the shared Materials/mc_common folder. Any
                // other name loads from this cube's folder under Model/rebuild/Materials.
                var dicName = m.Contains("_CM") ? "mc_common" : McName;
                var path = string.Format("Model/rebuild/Materials/{0}/{1}", dicName, m);

                var matrial = Resources.Load<Material>(m.Contains("_CM")
                                ? "Materials/mc_common/" + m
                                : path);
                if (matrial == null)
                {
                    RyDebuger.LogError("找不到" + path);
                }

                // A missing material is logged but still added, so the list keeps the same length
                // and slot order as the names.
                list.Add(matrial);
            });
            meshrenderer.materials = list.ToArray();
        });



        // Rebuilds cubeBase from every corner in the rotate dictionary once the new materials are
        // in place.
        cubeBase = new CubeBase(mcRotateManager.McRotateDictionary.Values.Select(cd => cd.Corner).ToList());
    }

    /// <summary>
    /// Returns an empty list for a null object, an object without a MeshRenderer, or an outside
    /// panel. Otherwise it returns one entry whose name is the part before the first '_' in upper
    /// case, then "/", then the full name. For example, "ab_1" gives "AB/ab_1", or "Line_AB/ab_1"
    /// when the parent's name contains "Line_".
    /// </summary>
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
        var name = string.Empty;
        if (go.name.Contains("Outside_panel_"))
        {
            return new List<McUsing.CornerMaterals>();
        }
        if (!go.transform.parent.name.Contains("Line_"))
        {
            name = go.name.Split('_')[0].ToUpper() + "/" + go.name;
        }
        else
        {
            name = "Line_" + go.name.Split('_')[0].ToUpper() + "/" + go.name;
        }

        var materal = new McUsing.CornerMaterals(name, meshRenderer.materials);

        var list = new List<McUsing.CornerMaterals>();
        list.Add(materal);
        return list;
    }

    public override void ClassicUnActiveOutSidePanel(GameObject gameObject)
    {
        
    }

    public override void ClassicUnActiveOutSidePanel(McUsing.CMList CMList, List<GameObject> SkinGoList)
    {
        
    }

    #endregion


    #region 正式比赛
    /// <summary>
    /// The lookup list is filled only once, on first use. The cube counts as finished when each
    /// sticker's up vector lies within 15 degrees of the first sticker's up vector.
    /// </summary>
    protected override bool StrictMcFinishJudge()
    {
        if (StrictJudgeList.Count == 0)
        {
            CenterNameList.ForEach(name => StrictJudgeList.Add(mcRotateManager.McRoot.transform.FindChild(name).gameObject));
        }

        var shuangchongVector = StrictJudgeList[0].transform.up;

        return StrictJudgeList.All(st => Vector3.Angle(shuangchongVector, st.transform.up) < 15f);
    }
    #endregion

}
