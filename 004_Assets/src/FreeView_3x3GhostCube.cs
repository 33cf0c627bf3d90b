/*
 * Runs the ghost-cube variant of the free-view puzzle. Level setup turns the top and bottom layers
 * by fixed offsets of 35 and 29, then makes 35 random 90-degree turns about center pieces, records
 * them in PathOfRandom_list, and picks a finish check for the level. Every check reads world
 * positions of pieces that AddEvent sorts into top, mid and bottom lists, so AddEvent must run
 * before any check. When the whole cube is solved, CheckAllFInish works out two corrective layer
 * turns, saves them under a data key and plays them animated. SolveWholeMC later reads that key
 * back to undo everything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Com.Dorvilio.Model.McProtobufMessage;
using Implement;
using Implement.Mc.AbsBaseClass;
using Mc3x3GhostCubeNS;
using Rycommon.Debug;
using Velmelor.Frame;
using UnityEngine;

public class FreeView_3x3GhostCube : AbsMcFreeViewBase
{
    /// <summary>
    /// Marked ThreadStatic, so each thread that reads Instance lazily creates and keeps its own
    /// instance.
    /// </summary>
    [ThreadStatic] private static FreeView_3x3GhostCube _instance;

    /// <summary>
    /// Move strings have the form "elementName=signAxis": the text before '=' names the piece to
    /// turn and the rest is the signed axis.
    /// </summary>
    private const string TOP_ADJUST = "top22center=+Y";
    private const string BOT_ADJUST = "bot22center=-Y";
    /// <summary>
    /// These three distances are compared, with a tolerance of 1, against the gap between a layer
    /// corner piece and mid33edge in JudgeLayerAdjust.
    /// </summary>
    private const float UNIT_DISTANCE = 17.62506f;
    private const float D_SR_5 = 39.41082f;
    private const float THREE_UNIT_DISTANCE = 52.87515f;

    /// <summary>
    /// Set only by the default-level finish check once the whole cube is solved. SolveWholeMC then
    /// also undoes the saved adjustment turns. CleanAllData resets it.
    /// </summary>
    private bool isCurrentEndUp = false;
    /// <summary>
    /// Chosen by LevelId in _InitLevel and called first by CheckAllFInish.
    /// </summary>
    private Func<bool> PrivateLevelFinishJudgeFunc;

    /// <summary>
    /// Written by CheckIsWholeMcFinish as the shared plane direction of the top pieces, even when a
    /// later test in that method fails. Read afterwards to build the adjustment axes.
    /// </summary>
    private Vector3Direction FinishDirection;

    public FreeView_3x3GhostCube() : base("mc_3x3_ghost_cube")
    {
    }

    /// <summary>
    /// Splits the stored CornerName on '='; for example "top22center=+Y" gives "top22center" and
    /// "+Y". The move counts as correct only when that name is in attachList and the axis text
    /// matches exactly. A name without '=' throws when a[1] is read.
    /// </summary>
    protected override bool JudgeEndLessModeCurrentDtoCorrect(List<DtoPathOfMc> dtoList, int currentIndex, DtoPathOfMc dto,
        List<string> attachList, string axis)
    {
        var a = dtoList[currentIndex].CornerName.Split('=');
        return attachList.Contains(a[0]) && axis.Equals(a[1]);
    }

    /// <summary>
    /// Applies the two layer offsets directly to the cube without recording them, then builds num
    /// random moves that are returned, not applied. With num of 0 the list is empty but the offsets
    /// have still been applied.
    /// </summary>
    protected override List<DtoPathOfMc> CreatRandomForEndLess(int num)
    {
        List<DtoPathOfMc> result = new List<DtoPathOfMc>();
        iRotateCorner.RotateNoRember(CreatDtoPathofMc(TOP_ADJUST, 35));
        iRotateCorner.RotateNoRember(CreatDtoPathofMc(BOT_ADJUST, 29));
        // The candidate turn targets are the parent object names of every Center-type piece.
        List<string> AxisAdjuest_List =
            SDElementDic.Values.Where(sd => sd.ElementType == GhostCubeElementType.Center)
                .Select(ele => ele.ParentGo.name).ToList();

        List<string> axisList = new List<string>() { "X", "Y", "Z" };
        List<string> directionList = new List<string>() { "+", "-" };
        for (int i = 0; i < num; i++)
        {
            // Each move joins a random center name, a random sign and a random axis, such as
            // "<center>=-Z", and always turns by 90.
            DtoPathOfMc randomMove = new DtoPathOfMc
            {
                CornerName = McUsing.GetRandomSingle(AxisAdjuest_List, null) + "=" + McUsing.GetRandomSingle(directionList, null) +
                             McUsing.GetRandomSingle(axisList, null),
                Rotation = 90
            };
            result.Add(randomMove);
        }
        return result;
    }

    public static FreeView_3x3GhostCube Instance
    {
        get
        {
            return _instance ?? (_instance = new FreeView_3x3GhostCube());
        }
    }

    private List<GameObject> FaceList = new List<GameObject>();
    private List<Mc3x3GhostCubeSingleElement> TopElement = new List<Mc3x3GhostCubeSingleElement>();
    private List<Mc3x3GhostCubeSingleElement> MidElement = new List<Mc3x3GhostCubeSingleElement>();
    private List<Mc3x3GhostCubeSingleElement> BotElement = new List<Mc3x3GhostCubeSingleElement>();

    public Dictionary<string, Mc3x3GhostCubeSingleElement> SDElementDic
    {
        get
        {
            return Mc3x3GhostCubeCorner.Instance.SDElementDic;
        }
    }

    /// <summary>
    /// Collects every child whose name contains "Obj" under each corner object into FaceList, which
    /// TryGetData hands out for "CubeSeries".
    /// </summary>
    protected override void AddEvent()
    {
        base.AddEvent();

        foreach (GameObject gameObject in mcRotateManager.McRotateDictionary.Values.Select(cd => cd.Corner))
        {
            int num = gameObject.transform.childCount;
            int i = 0;
            while (i < num)
            {
                Transform child = gameObject.transform.GetChild(i);
                if (child.name.Contains("Obj"))
                {
                    FaceList.Add(child.gameObject);
                }
                i++;
            }
        }
        // The layer lists are rebuilt on each call. Keys are tested in the order top, mid, bot, so
        // a key matching more than one goes to the first match, and keys matching none are
        // ignored.
        TopElement = new List<Mc3x3GhostCubeSingleElement>();
        MidElement = new List<Mc3x3GhostCubeSingleElement>();
        BotElement = new List<Mc3x3GhostCubeSingleElement>();
	    foreach (var pair in SDElementDic)
	    {
	        if (pair.Key.Contains("top"))
	        {
	            TopElement.Add(pair.Value);
	        }
	        else if(pair.Key.Contains("mid"))
	        {
                MidElement.Add(pair.Value);
            }
            else if (pair.Key.Contains("bot"))
            {
                BotElement.Add(pair.Value);
            }
        }
    }

    protected override void SetAllRotate()
    {
        
    }

    /// <summary>
    /// Scrambling happens before the finish check is chosen. Levels 1 to 4 use nested partial
    /// checks, and every other level requires the fully solved shape.
    /// </summary>
    protected override void _InitLevel()
    {
        RandomPuzzle();
        switch (LevelId)
        {
            case 1:
                PrivateLevelFinishJudgeFunc = JudgeLevelOne;
                break;

            case 2:
                PrivateLevelFinishJudgeFunc = JudgeLevelTwo;
                break;

            case 3:
                PrivateLevelFinishJudgeFunc = JudgeLevelThree;
                break;

            case 4:
                PrivateLevelFinishJudgeFunc = JudgeLevelFour;
                break;

            default:
                isCurrentEndUp = false;
                PrivateLevelFinishJudgeFunc = () =>
                {
                    var isWhole = CheckIsWholeMcFinish();
                    if (isWhole)
                    {
                        isCurrentEndUp = true;
                    }
                    return isWhole;
                };
                break;
        }
        // The base class calls JudgeLevelFinish, which routes every finish test through
        // CheckAllFInish.
        JudgeLevelFinish = CheckAllFInish;
		AddRandomPathToManager();
    }

    /// <summary>
    /// Produces the same kind of scramble as CreatRandomForEndLess, but every step, including the
    /// two layer offsets, goes through RandomSingleMove, so SolveWholeMC can reverse it.
    /// </summary>
    public override void RandomPuzzle()
    {
        //中上中下旋转角度不通，需分开
        RandomSingleMove(CreatDtoPathofMc(TOP_ADJUST, 35));
        RandomSingleMove(CreatDtoPathofMc(BOT_ADJUST, 29));
        List<string> AxisAdjuest_List =
            SDElementDic.Values.Where(sd => sd.ElementType == GhostCubeElementType.Center)
                .Select(ele => ele.ParentGo.name).ToList();

        List<string> axisList = new List<string>() { "X", "Y", "Z" };
        List<string> directionList = new List<string>() { "+", "-" };
        for (int i = 0; i < 35; i++)
        {
            DtoPathOfMc randomMove = new DtoPathOfMc
            {
                CornerName = McUsing.GetRandomSingle(AxisAdjuest_List, null) + "=" + McUsing.GetRandomSingle(directionList, null) +
                             McUsing.GetRandomSingle(axisList, null),
                Rotation = 90
            };
            RandomSingleMove(randomMove);
        }
    }

    /// <summary>
    /// Turns the cube at once without animation and appends the move to the scramble record; the
    /// order of the record is what later undo relies on.
    /// </summary>
    private void RandomSingleMove(DtoPathOfMc dto)
    {
        iRotateCorner.RotateNoRember(dto);
        PathOfRandom_list.Add(dto);
    }

    //判断层间偏差调整方案
    private DtoPathOfMc JudgeLayerAdjust(string main,string next,string axis, int ro)
    {
        // Measures how far the main corner is from mid33edge. Near UNIT_DISTANCE it turns back by
        // -ro. Near D_SR_5 it also measures the next corner and adds or subtracts 90 by the axis
        // sign. Near THREE_UNIT_DISTANCE it turns 180-ro. For example, with axis "+Y", ro 35, f
        // near D_SR_5 and f2 near UNIT_DISTANCE, the rotation is 90-35 = 55.
        var f = Vector3.Distance(SDElementDic[main].SonPGo.transform.position,
            SDElementDic["mid33edge"].SonPGo.transform.position);
        if (McUsing.FloatEqual(f, UNIT_DISTANCE, 1f))
        {
            RyDebuger.LogError("转法01");
            return new DtoPathOfMc() { CornerName = main + "=" + axis, Rotation = -ro };
        }
        if (McUsing.FloatEqual(f, D_SR_5, 1f))
        {
            float f2 = Vector3.Distance(SDElementDic[next].SonPGo.transform.position,
                SDElementDic["mid33edge"].SonPGo.transform.position);
            if (McUsing.FloatEqual(f2, UNIT_DISTANCE, 1f))
            {
                RyDebuger.LogError("转法02");
                return new DtoPathOfMc() { CornerName = main + "=" + axis, Rotation = axis.Contains("+") ? 90 - ro : -ro - 90 };
            }
            if (McUsing.FloatEqual(f2, THREE_UNIT_DISTANCE, 1f))
            {
                RyDebuger.LogError("转法03");
                return new DtoPathOfMc() { CornerName = main + "=" + axis, Rotation = axis.Contains("+") ? -ro - 90 : 90 - ro };
            }
        }
        if (McUsing.FloatEqual(f, THREE_UNIT_DISTANCE, 1f))
        {
            RyDebuger.LogError("转法04");
            return new DtoPathOfMc() { CornerName = main + "=" + axis, Rotation = 180 - ro };
        }
        // No distance matched within tolerance, so callers must only reach this on a solved shape.
        throw new Exception("没完成的情况就别进来");
    }

    private DtoPathOfMc CreatDtoPathofMc(string name,int rotation)
    {
        return new DtoPathOfMc { CornerName = name, Rotation = rotation };
    }

    /// <summary>
    /// If the level check passes but the cube is not fully solved (partial levels 1 to 4), the
    /// level finishes at once with no adjustment turns.
    /// </summary>
    public override void CheckAllFInish()
    {
        if (PrivateLevelFinishJudgeFunc())
        {
            if (!CheckIsWholeMcFinish())
            {
                LevelFinishAndIssueEvent(true);
                return;
            }
            // The sign of top22center along FinishDirection chooses the top axis sign, and the
            // bottom gets the opposite sign. A top piece on the positive side gives "+" plus the
            // enum name for the top and "-" for the bottom.
            bool isPositive = McUsing.GetDirection(SDElementDic["top22center"].SonPGo.transform.position,
                FinishDirection) > 0;
            var axisTop = (isPositive ? "+" : "-") + FinishDirection;
            var axisBot = (isPositive ? "-" : "+") + FinishDirection;
            //先上后下
            var topDtoAdjust = JudgeLayerAdjust("top33corner", "top13corner", axisTop, 35);
            var botDtoAdjust = JudgeLayerAdjust("bot33corner", "bot13corner", axisBot, 29);
            List<DtoPathOfMc> valueList = new List<DtoPathOfMc>(){topDtoAdjust,botDtoAdjust};
            // Saved so that SolveWholeMC can replay these two turns in reverse after
            // isCurrentEndUp is set.
            RyAbsFrame.GetRyData<ExtraData>().SaveData("3x3GhostCubeFinishAdjust", valueList, true);
            // Plays the two adjustments animated at HelpSpeed. The first edge action marks
            // rotating and raises the finish event, the second clears isRotating, and children are
            // detached after each turn. The returned ID is stored with the rotate manager.
            var finishID = RyMonoSingleton<StaticRotateUpdate>.Instance
                .CreatUL(valueList, HelpSpeed)
                .SetCalBeforeRotate(iRotateCorner.calculateBeforeRotate)
                .SetEdgeAction(() =>
                {
                    isRotating = true;
                    LevelFinishAndIssueEvent(true);
                }, () => { isRotating = false; })
                .SetEachRotateAction(null, dto => { iRotateCorner.DetachChildrens(); })
                .Init();
            mcRotateManager.SaveRotateID(finishID.ID);
        }
    }

    /// <summary>
    /// Undoes the cube without animation. It copies the scramble record, appends the saved
    /// adjustment when isCurrentEndUp is set, reverses the list and applies each move with its
    /// rotation negated. For example, [A 90, B 90, top 55] is applied as top -55, B -90, A -90.
    /// </summary>
    protected override void SolveWholeMC()
    {
        List<DtoPathOfMc> list = new List<DtoPathOfMc>();
        list.AddRange(PathOfRandom_list);
        if (isCurrentEndUp)
        {
            var valueList = RyAbsFrame.GetRyData<ExtraData>().GetData<List<DtoPathOfMc>>("3x3GhostCubeFinishAdjust");//完成修正
            list.AddRange(valueList);
        }
        list.Reverse();
        list.ForEach(pathofmc =>
        {
            var dto2 = new DtoPathOfMc() { CornerName = pathofmc.CornerName, Rotation = -pathofmc.Rotation };
            iRotateCorner.RotateNoRember(dto2);
        });
    }

    protected override void GetInterFace()
    {
        iRotateCorner = Mc3x3GhostCubeCorner.Instance;
    }

    private bool CheckIsWholeMcFinish()
    {
        //top下三角，mid重合在下，mid只有顶角，bot下三角 有冒险因子
        var p_TopList = TopElement.Select(ele => ele.SonPGo.transform.position).ToList();
        var p_MidList = MidElement.Select(ele => ele.SonPGo.transform.position).ToList();
        var p_BotList = BotElement.Select(ele => ele.SonPGo.transform.position).ToList();
        //Top的位置是否在同一平面
        Vector3Direction directionT = McUsing.GetSamePlaneDirection_OnCube(p_TopList, 0.1f);
        if (directionT == Vector3Direction.None)
            return false;
        FinishDirection = directionT;
        //middd位置是否在同一平面
        Vector3Direction directionM = McUsing.GetSamePlaneDirection_OnCube(p_MidList, 0.1f);
        if (directionM != directionT)
            return false;
        //bot位置是否在同一平面
        Vector3Direction directionB = McUsing.GetSamePlaneDirection_OnCube(p_BotList, 0.1f);
        // The values GetDirection returns for the first top and first bottom piece along that
        // direction must nearly cancel, with an absolute sum under 5, so the middle layer sits
        // between them.
        bool isMidPositionCorrect =
            Math.Abs(McUsing.GetDirection(p_TopList[0], directionT) + McUsing.GetDirection(p_BotList[0], directionT)) -
            5f < 0f;
        if (!isMidPositionCorrect)
        {
            RyDebuger.LogError("中层不在中间？");
        }
        return directionB == directionT && isMidPositionCorrect;
    }

    /// <summary>
    /// "CubeSeries" returns the FaceList object itself; any other key goes to the base class.
    /// </summary>
    public override object TryGetData(string key)
    {
        if (key.Equals("CubeSeries"))
        {
            return FaceList;
        }
        return base.TryGetData(key);
    }

    /// <summary>
    /// datas[0] must be an Action of two DtoPathOfMc for both immediate commands, or they throw.
    /// BeginningRotate applies the two layer offsets and passes them to the callback. EndRotate
    /// calls back only when the cube is fully solved. The visual commands do nothing.
    /// </summary>
    public override void ExcuteCommand(string command, params object[] datas)
    {
        switch (command)
        {
            case "3x3GhostCube_BeginningRotate_Immediately":
                var callback1 = datas[0] as Action<DtoPathOfMc, DtoPathOfMc>;
                if (callback1 == null)
                    throw new Exception("需要传入一个回调");
                var topdto = CreatDtoPathofMc(TOP_ADJUST, 35);
                var botdto = CreatDtoPathofMc(BOT_ADJUST, 29);
                iRotateCorner.RotateNoRember(topdto);
                iRotateCorner.RotateNoRember(botdto);
                callback1(topdto, botdto);
                break;

            case "3x3GhostCube_EndRotate_Immediately":
                var callback11 = datas[0] as Action<DtoPathOfMc, DtoPathOfMc>;
                if (callback11 == null)
                    throw new Exception("需要传入一个回调");
                if (CheckIsWholeMcFinish())
                {
                    bool isPositive = McUsing.GetDirection(SDElementDic["top22center"].SonPGo.transform.position,
                                        FinishDirection) > 0;
                    var axisTop = (isPositive ? "+" : "-") + FinishDirection;
                    var axisBot = (isPositive ? "-" : "+") + FinishDirection;
                    var topDtoAdjust = JudgeLayerAdjust("top33corner", "top13corner", axisTop, 35);
                    var botDtoAdjust = JudgeLayerAdjust("bot33corner", "bot13corner", axisBot, 29);
                    callback11(topDtoAdjust, botDtoAdjust);
                }
                break;

            case "3x3GhostCube_BeginningRotate_visual":

                break;

            case "3x3GhostCube_EndRotate_visual":
                break;

            default:
                base.ExcuteCommand(command, datas);
                break;
        }
    }

    /// <summary>
    /// Level one needs every bottom piece in one plane and every bottom up vector within 0.1 of the
    /// first one.
    /// </summary>
    private bool JudgeLevelOne()
    {
        var botts = BotElement.Select(ele => ele.SonPGo.transform);
        var p_botList = botts.Select(bo => bo.position).ToList();
        Vector3Direction botElementDirection = McUsing.GetSamePlaneDirection_OnCube(p_botList, 0.1f);
        if (botElementDirection == Vector3Direction.None)
            return false;
        var p_botListUp = botts.Select(bo => bo.up).ToList();
        var first = p_botListUp[0];
        if (p_botListUp.Any(item => !McUsing.Vector3Equal(item, first, 0.1f)))
            return false;
        return true;
    }

    /// <summary>
    /// Adds the same plane and up-vector test for the middle pieces on top of level one.
    /// </summary>
    private bool JudgeLevelTwo()
    {
        if (!JudgeLevelOne())
            return false;
        var mits = MidElement.Select(ele => ele.SonPGo.transform);
        var p_midList = mits.Select(mi => mi.position).ToList();
        Vector3Direction midElementDirection = McUsing.GetSamePlaneDirection_OnCube(p_midList, 0.1f);
        //mid比较
        if (midElementDirection == Vector3Direction.None)
            return false;
        var p_midValueListUp = mits.Select(mi => mi.up).ToList();
        var first = p_midValueListUp[0];
        if (p_midValueListUp.Any(m => !McUsing.Vector3Equal(m, first, 0.1f)))
            return false;
        return true;
    }

    /// <summary>
    /// Adds the plane and up-vector test for the top Edge-type pieces on top of level two.
    /// </summary>
    private bool JudgeLevelThree()
    {
        if (!JudgeLevelTwo())
            return false;

        var pts = TopElement.Where(top => top.ElementType == GhostCubeElementType.Edge).Select(ele => ele.SonPGo.transform).ToList();
        var p_topList = pts.Select(po => po.position).ToList();
        Vector3Direction topElementDirection = McUsing.GetSamePlaneDirection_OnCube(p_topList, 0.1f);
        //top比较
        if (topElementDirection == Vector3Direction.None)
            return false;
        var p_topListUp = pts.Select(po => po.up).ToList();
        var first = p_topListUp[0];
        if (p_topListUp.Any(u => !McUsing.Vector3Equal(u, first, 0.1f)))
            return false;
        return true;
    }

    /// <summary>
    /// Adds only a plane test over all non-center top pieces, with no up-vector check.
    /// </summary>
    private bool JudgeLevelFour()
    {
        if (!JudgeLevelThree())
            return false;
        var p_top8List = TopElement.Where(top => top.ElementType != GhostCubeElementType.Center).Select(ele => ele.SonPGo.transform.position).ToList();
        Vector3Direction top8ElementDirection = McUsing.GetSamePlaneDirection_OnCube(p_top8List, 0.1f);
        //中心重合
        return top8ElementDirection != Vector3Direction.None;
    }

    /// <summary>
    /// For each entry it finds the named child under McRoot and loads its materials. Names
    /// containing "_CM" load from Materials/mc_common, and others load from the McName folder. A
    /// missing material is logged and still added as null, so the array keeps one slot per name.
    /// </summary>
    public override void PaintAllCorner(List<McUsing.CornerMaterals> cornerMateralses)
    {
        cornerMateralses.ForEach(delegate (McUsing.CornerMaterals c)
        {
            MeshRenderer component = mcRotateManager.McRoot.transform.FindChild(c.name)
                .GetComponent<MeshRenderer>();
            List<Material> materials = new List<Material>();
            c.materals.ForEach(delegate (string m)
            {
                string prefix = m.Contains("_CM") ? "mc_common" : McName;
                var path = string.Format("Model/rebuild/Materials/{0}/{1}", prefix, m);
                Material materialResult = Resources.Load<Material>(m.Contains("_CM") ? "Materials/mc_common/" + m : path);
                if (materialResult == null)
                {
                    RyDebuger.LogError("找不到" + path);
                }
                materials.Add(materialResult);
            });
            component.materials = materials.ToArray();
        });
    }

    public override void ClassicUnActiveOutSidePanel(GameObject gameObject)
    {
    }

    public override void ClassicUnActiveOutSidePanel(McUsing.CMList CMList, List<GameObject> SkinGoList)
    {
    }

    /// <summary>
    /// Clears the flag so a later solve does not replay adjustment turns saved by an earlier level.
    /// </summary>
    protected override void CleanAllData()
    {
        base.CleanAllData();
        isCurrentEndUp = false;
    }
}
