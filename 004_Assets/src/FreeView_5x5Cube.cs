/*
 * Runs the 5x5 ball-cube puzzle view: it scrambles the cube for each level, chooses the check that
 * decides a level is won, and paints pieces with loaded materials. SetAllRotate measures the three
 * rotation axes from marker objects, and Mc5x5CubeCorner reads them through Instance. Endless-mode
 * steps store a piece name and an axis string joined by '~' in CornerName. Socket fights need
 * SockFightInitList set before ExcuteSocketFightInit replays it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Com.Dorvilio.Model.McProtobufMessage;
using DG.Tweening;
using Rycommon.Debug;
using UnityEngine;

public class FreeView_5x5Cube : AbsFreeViewBallCube, IMcSocketFight
{
    /// <summary>
    /// Endless mode draws its random piece names from this list. A name must not contain '~',
    /// because the name and the axis are later split on that character.
    /// </summary>
    private readonly List<string> CenterNameListForEndLessMode = new List<string>()
    {
        "bot22","bot23","bot24","bot32","bot33","bot34","bot42","bot43","bot44",
        "mid12","mid13","mid14","mid21","mid25","mid31","mid35","mid41","mid45","mid52","mid53","mid54",
        "middown12","middown13","middown14","middown21","middown25","middown31","middown35","middown41","middown45","middown52","middown53","middown54",
        "midup12","midup13","midup14","midup21","midup25","midup31","midup35","midup41","midup45","midup52","midup53","midup54",
        "top22","top23","top24","top32","top33","top34","top42","top43","top44",
    };


    /// <summary>
    /// Reads the entry at currentIndex, not the dto argument. For a CornerName of "mid13~A", the
    /// parts are "mid13" and A, and the step passes only when mid13 is in attachList and axis
    /// matches A as text, so both sides must format the axis the same way. A CornerName without '~'
    /// throws IndexOutOfRangeException.
    /// </summary>
    protected override bool JudgeEndLessModeCurrentDtoCorrect(List<DtoPathOfMc> dtoList, int currentIndex, DtoPathOfMc dto, List<string> attachList, string axis)
    {
        var rotatePart = dtoList[currentIndex].CornerName.Split('~');
        return attachList.Contains(rotatePart[0]) && axis.Equals(rotatePart[1]);
    }

    /// <summary>
    /// Builds num random steps, or an empty list when num is zero or negative.
    /// </summary>
    protected override List<DtoPathOfMc> CreatRandomForEndLess(int num)
    {
        var list = new List<DtoPathOfMc>();
        for (var i = 0; i < num; i++)
        {
            string rotatePart = McUsing.GetRandomSingle(CenterNameListForEndLessMode);

            var dto = new DtoPathOfMc();
            string axis = RandomV3().ToString();

            dto.CornerName = rotatePart + "~" + axis;

            // A RandomNext result of 1 gives +90, and any other result gives -90.
            dto.Rotation = McUsing.RandomNext(0, 1) == 1 ? 90 : -90;
            list.Add(dto);
        }
        return list;
    }

    /// <summary>
    /// These are paths to 54 child objects of McRoot, and StrictMcFinishJudge compares their up
    /// vectors. A path that FindChild cannot resolve makes the lookup throw.
    /// </summary>
    private readonly List<string> CenterNameList = new List<string>()
    {
        "bot33/face6/p", "mid41/face2/p", "top24/face1/p", "midup13/face3/p", "mid54/face5/p",
        "midup12/face3/p", "midup54/face5/p", "middown52/face5/p", "midup31/face2/p", "midup53/face5/p",
        "top34/face1/p", "middown25/face4/p", "middown54/face5/p", "bot23/face6/p", "mid25/face4/p",
        "middown12/face3/p", "mid31/face2/p", "midup14/face3/p", "middown14/face3/p", "top43/face1/p",
        "top42/face1/p", "middown21/face2/p", "top23/face1/p", "middown31/face2/p", "middown35/face4/p",
        "middown13/face3/p", "midup45/face4/p", "top33/face1/p", "midup52/face5/p", "middown45/face4/p",
        "midup25/face4/p", "middown53/face5/p", "midup35/face4/p", "top32/face1/p", "bot42/face6/p",
        "mid21/face2/p", "bot44/face6/p", "bot22/face6/p", "mid35/face4/p", "mid53/face5/p",
        "middown41/face2/p", "top44/face1/p", "midup41/face2/p", "midup21/face2/p", "bot34/face6/p",
        "bot32/face6/p", "mid45/face4/p", "mid52/face5/p", "bot43/face6/p", "bot24/face6/p",
        "mid13/face3/p", "mid12/face3/p", "mid14/face3/p", "top22/face1/p",
    };

    /// <summary>
    /// This must be set before ExcuteSocketFightInit, which hands this same list to the manager, to
    /// iRotateCorner and to the replay.
    /// </summary>
    public List<DtoPathOfMc> SockFightInitList { get; set; }

    public void ExcuteSocketFightInit(Action onInitFinish = null)
    {
        mcRotateManager.InitPath_list = SockFightInitList;
        iRotateCorner.InitPathList = SockFightInitList;
        // Builds a calculator for McRoot, then replays the list through it; InitListRotate
        // receives onInitFinish.
        var socketInit = mcRotateManager.CreatMineCalculate(mcRotateManager.McRoot);
        socketInit.InitListRotate(SockFightInitList, onInitFinish);
    }

    public List<DtoPathOfMc> InitSocketFightRandom()
    {
        var initList = BallRandomUsing(15);
        return initList;
    }

    /// <summary>
    /// ThreadStatic means each thread lazily creates its own instance. The public constructor still
    /// allows instances outside Instance.
    /// </summary>
    [ThreadStatic]
    private static FreeView_5x5Cube _instance;

    public static FreeView_5x5Cube Instance
    {
        get
        {
            return _instance ?? (_instance = new FreeView_5x5Cube());
        }
    }

    public FreeView_5x5Cube() : base("mc_5x5_cube")
    {
        mcRotateManager.isMcUDL = true;
    }


    /// <summary>
    /// Each axis is the difference between two opposite markers and is not normalized. For example,
    /// front (0,0,60) and back (0,0,-60) give AxisZ (0,0,120). The axes are assigned before
    /// InitAllFaceToDic runs.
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




    /// <summary>
    /// Level -1 prepares a fight model and returns with no scramble, no sanity check and no path.
    /// Every other id scrambles the cube, and ids outside 1-5 use the whole-cube check.
    /// </summary>
    protected override void _InitLevel()
    {
        switch (LevelId)
        {
            case -1:
                SetAllRotate();
                ClearAllPath();
                mcRotateManager.Fight_InitMC(McName);
                initStateJudge = CheckWholeMcFinish;
                return;
            case 0:
                RandomPuzzle();
                initStateJudge = CheckWholeMcFinish;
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
                initStateJudge = LevelFour;
                break;
            case 5:
                RandomPuzzle();
                initStateJudge = LevelFive;
                break;
            default:
                RandomPuzzle();
                initStateJudge = CheckWholeMcFinish;
                break;
        }
        // If the scramble already passes the level's check, the level restarts.
        if (initStateJudge())
        {
            RyDebuger.Log("初始化状态不符合要求，重开");
            ReStart();
            return;
        }
        // The closure calls initStateJudge each time it runs, so it uses whichever check was
        // chosen above.
        JudgeLevelFinish = () =>
        {
            LevelFinishAndIssueEvent(initStateJudge());
        };
        AddRandomPathToManager();
    }

    public override void RandomPuzzle()
    {
        ClearAllPath();
        SetAllRotate();
        BallRandom(50);

    }

    public override void CheckAllFInish()
    {
        LevelFinishAndIssueEvent(CheckWholeMcFinish());
    }

    protected override void SolveWholeMC()
    {
        RollBackWholePath();
    }

    protected override void GetInterFace()
    {
        iRotateCorner = Mc5x5CubeCorner.Instance;
    }


    /// <summary>
    /// Names containing "_CM" load from "Materials/mc_common/", and all others load from
    /// "Model/rebuild/Materials/{McName}/". A missing material is logged and still added as null,
    /// which keeps the array order. Afterwards cubeBase is rebuilt from every corner in
    /// McRotateDictionary.
    /// </summary>
    public override void PaintAllCorner(List<McUsing.CornerMaterals> cornerMateralses)
    {
        cornerMateralses.ForEach(c =>
        {
            var rendererRoot = mcRotateManager.McRoot.transform.FindChild(c.name);
            var meshRenderer = rendererRoot.GetComponent<MeshRenderer>();
            var matList = new List<Material>();
            c.materals.ForEach(m =>
            {
                var materialRoot = m.Contains("_CM") ? "mc_common" : McName;

                var materialUri = string.Format("Model/rebuild/Materials/{0}/{1}", materialRoot, m);

                var mat = Resources.Load<Material>(m.Contains("_CM") ? "Materials/mc_common/" + m : materialUri);
                if (mat == null)
                {
                    RyDebuger.LogError("找不到" + materialUri);
                }
                matList.Add(mat);
            });
            meshRenderer.materials = matList.ToArray();
        });

        cubeBase = new CubeBase(mcRotateManager.McRotateDictionary.Values.Select(cd => cd.Corner).ToList());
    }

    /// <summary>
    /// Returns an empty list for a null object, an object without a renderer, or an outside panel.
    /// Otherwise the key is the uppercased text before the first '_' of the name: "top_23" gives
    /// "TOP/top_23", or "Line_TOP/top_23" when the parent's name contains "Line_".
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

        var path = string.Empty;
        if (go.name.Contains("Outside_panel_"))
        {
            return new List<McUsing.CornerMaterals>();
        }
        if (!go.transform.parent.name.Contains("Line_"))
        {
            path = go.name.Split('_')[0].ToUpper() + "/" + go.name;
        }
        else
        {
            path = "Line_" + go.name.Split('_')[0].ToUpper() + "/" + go.name;
        }
        var cube = new McUsing.CornerMaterals(path, meshRenderer.materials);
        var cornerMaterals = new List<McUsing.CornerMaterals>();
        cornerMaterals.Add(cube);
        return cornerMaterals;
    }
    /// <summary>
    /// Both overloads do nothing for this cube.
    /// </summary>
    public override void ClassicUnActiveOutSidePanel(GameObject gameObject)
    {

    }

    public override void ClassicUnActiveOutSidePanel(McUsing.CMList CMList, List<GameObject> SkinGoList)
    {

    }


    /// <summary>
    /// StrictJudgeList is filled only while it is empty. The cube counts as finished when every
    /// object's up vector is within 15 degrees of the first object's up vector: 10 degrees passes,
    /// 20 fails.
    /// </summary>
    protected override bool StrictMcFinishJudge()
    {
        if (StrictJudgeList.Count == 0)
        {
            CenterNameList.ForEach(name =>
            {
                StrictJudgeList.Add(mcRotateManager.McRoot.transform.FindChild(name).gameObject);
            });
        }
        var standardVector = StrictJudgeList[0].transform.up;
        return StrictJudgeList.All(st =>
      {
          return Vector3.Angle(standardVector, st.transform.up) < 15;
      });
    }
}
