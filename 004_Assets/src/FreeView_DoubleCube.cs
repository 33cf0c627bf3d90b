/*
 * Runs a two-by-two cube puzzle. It finds the cube's axes and face pieces in the scene, scrambles
 * the cube with random quarter turns, and decides for each level whether the scramble is
 * acceptable and when the puzzle is solved. _InitLevel drives the flow: SetAllRotate fills
 * FaceDictionary and AxisX/Y/Z, RandomPuzzle applies and records turns, JudgeIsMessyEnough adds
 * extra turns, and the level is restarted if its goal already holds. Socket fight mode instead
 * replays a list assigned to SockFightInitList. The axis fields must be set before RandomV3 or
 * RandomRotateUsing run, since both return those fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Com.Dorvilio.Model.McProtobufMessage;
using Implement.Mc.AbsBaseClass;
using Rycommon.Debug;
using Velmelor.Frame;
using UnityEngine;
using Random = UnityEngine.Random;

public class
    FreeView_DoubleCube : AbsFreeViewBallCube, IMcSocketFight
{
    #region 属性

    /// <summary>
    /// Marker positions read in SetAllRotate; they are used only to derive the three axis vectors.
    /// </summary>
    private Vector3 bottom_p, top_p, front_p, back_p, right_p, left_p;
    /// <summary>
    /// Each axis is the difference between two opposite marker positions and is not normalized. Its
    /// ToString text is written into random path strings, so random turns name these exact vectors.
    /// </summary>
    public Vector3 AxisZ, AxisX, AxisY;

    /// <summary>
    /// Maps a child name such as "face6" to every corner child with that name, collected from the
    /// eight corners.
    /// </summary>
    public Dictionary<string, List<Transform>> FaceDictionary;


    #region 单例模式

    private FreeView_DoubleCube() : base("mc_double_cube")
    {
    }

    /// <summary>
    /// ThreadStatic, so each thread lazily creates its own instance through Instance.
    /// </summary>
    [ThreadStatic] private static FreeView_DoubleCube _instance;
    /// <summary>
    /// One-unit tolerance for the face coordinate comparisons in SingleMessyJudge.
    /// </summary>
    private const float FloatTolerance = 1;

    #region 特殊判断器

    /// <summary>
    /// 重写方法
    /// </summary>
    /// <param name="dtoList"></param>
    /// <param name="currentIndex"></param>
    /// <param name="dto"></param>
    /// <param name="attachList"></param>
    /// <param name="axis"></param>
    /// <returns></returns>
    protected override bool JudgeEndLessModeCurrentDtoCorrect(List<DtoPathOfMc> dtoList,
        int currentIndex, DtoPathOfMc dto,
        List<string> attachList, string axis)
    {
        if (McUsing.Equal(dto, dtoList[currentIndex]))
        {
            return true;
        }

        // Expects "corner~axis"; the entry is accepted if that corner is in attachList and the
        // axis text matches. A name with no '~' makes cornerName[1] throw.
        var cornerName = dtoList[currentIndex].CornerName.Split('~');
        return attachList.Contains(cornerName[0]) && axis.Equals(cornerName[1]);
    }

    #endregion

    /// <summary>
    /// Builds names in the "key~axis" form that the judge above splits. Rotation is +90 when
    /// RandomNext(0, 1) returns 1, otherwise -90.
    /// </summary>
    protected override List<DtoPathOfMc> CreatRandomForEndLess(int num)
    {
        var v = new List<DtoPathOfMc>();
        var randomChoice = mcRotateManager.McRotateDictionary.Keys.ToList();
        for (var i = 0; i < num; i++)
        {
            var random = McUsing.GetRandomSingle(randomChoice);
            var vectorStr = RandomV3().ToString();
            var dto = new DtoPathOfMc();
            dto.CornerName = random + "~" + vectorStr;
            dto.Rotation = McUsing.RandomNext(0, 1) == 1 ? 90 : - 90;
            v.Add(dto);
        }
        return v;
    }

    /// <summary>
    /// Collects 30 random turns without applying them to the cube.
    /// </summary>
    public List<DtoPathOfMc> InitSocketFightRandom()
    {
        var list=new List<DtoPathOfMc>();
        RandomRotateUsing(30, list.Add);
        
        return list;
    }

    public List<DtoPathOfMc> SockFightInitList { get; set; }

    /// <summary>
    /// SockFightInitList must be set first. The same list goes to the manager and the corner
    /// interface before the calculator replays it, and onInitFinish is passed through.
    /// </summary>
    public void ExcuteSocketFightInit(Action onInitFinish=null)
    {
        mcRotateManager.InitPath_list = SockFightInitList;
        iRotateCorner.InitPathList = SockFightInitList;
        var mineCalculate = mcRotateManager.CreatMineCalculate(mcRotateManager.McRoot);
        mineCalculate.InitListRotate(SockFightInitList,onInitFinish);
    }

    public static FreeView_DoubleCube Instance
    {
        get { return _instance ?? (_instance = new FreeView_DoubleCube()); }
        set { _instance = value; }
    }

    #endregion

    /// <summary>
    /// Clearing instead of reallocating keeps repeated calls from piling up entries. Markers are
    /// read before the axes are derived, and the axes exist before InitAllFaceToDic runs.
    /// </summary>
    protected override void SetAllRotate()
    {
        if (FaceDictionary == null)
            FaceDictionary = new Dictionary<string, List<Transform>>();
        else
            FaceDictionary.Clear();

        top_p = GetOtherObject("top_p").transform.position;
        front_p = GetOtherObject("front_p").transform.position;
        back_p = GetOtherObject("back_p").transform.position;
        left_p = GetOtherObject("left_p").transform.position;
        right_p = GetOtherObject("right_p").transform.position;
        bottom_p = GetOtherObject("bottom_p").transform.position;

        GetObjAndSetToDic("top11");
        GetObjAndSetToDic("top13");
        GetObjAndSetToDic("top31");
        GetObjAndSetToDic("top33");

        GetObjAndSetToDic("bot11");
        GetObjAndSetToDic("bot13");
        GetObjAndSetToDic("bot31");
        GetObjAndSetToDic("bot33");

        AxisZ = front_p - back_p;
        AxisX = left_p - right_p;
        AxisY = top_p - bottom_p;

        InitAllFaceToDic();
    }

    protected override void _InitLevel()
    {
        // The fresh dictionary is cleared again at once by SetAllRotate.
        FaceDictionary = new Dictionary<string, List<Transform>>();
        SetAllRotate();
        // Interim finish check. Normal levels replace it further down with a wrapper around the
        // level's own judge.
        JudgeLevelFinish = CheckAllFInish;
        switch (LevelId)
        {
            // Level -1 resets paths and hands the cube to the manager for a fight. It skips
            // scrambling and the initial-state check, so CheckAllFInish stays as the finish check.
            case -1:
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
                initStateJudge = LevelTwo;
                break;
            case 3:
                RandomPuzzle();
                initStateJudge = LevelThree;
                break;
            default:
                RandomPuzzle();
                initStateJudge = CheckWholeMcFinish;
                break;
        }

        // Extra corrective turns go in before the initial-state check.
        JudgeIsMessyEnough();
        //实验证明，以下情况极有可能出现，一次打乱后，所有关就完成
        //则无法区分当前属于一轮完成还是999轮完成
        if (initStateJudge())
        {
            RyDebuger.Log("初始化状态不符合要求，重开");
            ReStart();
            return;
        }

        // The finish event reports whatever the chosen level judge returns at that moment.
        JudgeLevelFinish = () => { LevelFinishAndIssueEvent(initStateJudge()); };
        AddRandomPathToManager();
    }

    #region 随机化魔方属性初始化

    /// <summary>
    /// 跟5x5上同样的问题
    /// 判定打乱后的魔方是否符合要求
    /// </summary>
    private void JudgeIsMessyEnough()
    {
        RotateDictionary.Values.Select(v => v.Corner).ToList().ForEach(SingleMessyJudge);
    }

    private void SingleMessyJudge(GameObject go)
    {
        // The other corners whose positions McUsing.IsVector3TwoElementEqual reports as matching
        // go's position.
        var allGo = RotateDictionary.Values.Select(v => v.Corner).Where(g=>!g.name.Equals(go.name)&&McUsing.IsVector3TwoElementEqual(g.transform.position,go.transform.position)).ToList();
        var faceList = McUsing.GetSonList(go, son => son.name.Contains("face"));
        // Visits face pairs (0,1), (1,2) and (2,0), so go needs at least three "face" children.
        for (var i = 0; i < 3; i++)
        {
            var faceA = faceList[i];
            var faceA_P = McUsing.GetSonP_Posstion(faceA);
            var faceB = faceList[i + 1 == 3 ? 0 : i + 1];
            var faceB_P = McUsing.GetSonP_Posstion(faceB);
            // If several coordinates match, dir ends as whichever callback sets it last.
            var dir = Vector3Direction.None;
            McUsing.ForEach(faceA_P, x =>
            {
                if (McUsing.FloatEqual(x, faceB_P.x, FloatTolerance))
                    dir = Vector3Direction.X;
            }, y =>
            {
                if (McUsing.FloatEqual(y, faceB_P.y, FloatTolerance))
                    dir = Vector3Direction.Y;
            }, z =>
            {
                if (McUsing.FloatEqual(z, faceB_P.z, FloatTolerance))
                    dir = Vector3Direction.Z;
            });
            //如果当前面在同一方向上坐标相同
            //那么分别求坐标相反的两个面
            var targetA = McUsing.AddMinusSign(faceA_P, dir);
            var targetB = McUsing.AddMinusSign(faceB_P, dir);
            // The neighbour corner at go's position mirrored along dir. If none exists, target is
            // null and the lookups below fail.
            var target = allGo.Find(item => McUsing.Vector3Equal(item.transform.position,
                McUsing.AddMinusSign(go.transform.position, dir)));
            var targetList = McUsing.GetSonList(target, son => son.name.Contains("face"));
           
            // The neighbour's faces at the mirrored positions of faceA and faceB are compared by
            // name with those two faces.
            var isTargetA = targetList.Find(target1 => McUsing.Vector3Equal(McUsing.GetSonP_Posstion(target1), targetA)).name.Equals(faceA.name);
            var isTargetB = targetList.Find(target1 => McUsing.Vector3Equal(McUsing.GetSonP_Posstion(target1), targetB)).name.Equals(faceB.name);

            // When both mirrored faces match, go turns 90 degrees about that axis without being
            // remembered as play. The turn is added to PathOfRandom_list, and go is checked again
            // until no pair matches; break ends this call's loop.
            if (isTargetA && isTargetB)
            {
                var path = string.Format("{0}={1}", go.name, GetAsixByDirection(dir));
                var dto = DtoFactory.CreateDtoPathOfMc(path, 90);
                iRotateCorner.RotateNoRember(dto);
                PathOfRandom_list.Add(dto);
                RyDebuger.LogError("补转一发");
                SingleMessyJudge(go);
                break;
            }
        }
    }

    /// <summary>
    /// Direction None, or any other value, throws.
    /// </summary>
    private Vector3 GetAsixByDirection(Vector3Direction direction)
    {
        switch (direction)
        {
            case Vector3Direction.X:
                return AxisX;
            case Vector3Direction.Y:
                return AxisY;
            case Vector3Direction.Z:
                return AxisZ;
            default:
                throw new Exception("二阶正方体Get方向时出错");
        }
    }

    /// <summary>
    /// Raises the finish event only when the whole cube is solved; otherwise it does nothing.
    /// </summary>
    public override void CheckAllFInish()
    {
        if (CheckWholeMcFinish())
        {
            RyDebuger.LogError("完成啦");
            LevelFinishAndIssueEvent(true);
        }
    }

    #endregion

    protected override void SolveWholeMC()
    {
        var listMerge = new List<DtoPathOfMc>();
        // The play path is added only when the ExtraData flag "IsThisInclusionPlayPath" is false.
        listMerge.AddRange(mcRotateManager.ActuallyInitPathList);

        var isThisInclusionPlayPath = RyAbsFrame.GetRyData<ExtraData>().GetData<bool>("IsThisInclusionPlayPath");
        if (!isThisInclusionPlayPath)
        {
            listMerge.AddRange(PathOfPlay_list);
        }

        // The merged path is undone in reverse, with RotateNoRember as each step.
        McUsing.MakeReverseMcPath(listMerge, iRotateCorner.RotateNoRember);
    }

    protected override void GetInterFace()
    {
        iRotateCorner = McDoubleCubeCorner.Instance;
    }

    protected override Vector3 RandomV3()
    {
        // Returns 0 → AxisZ, 1 → AxisX, 2 → AxisY. Any other value logs an error and gives the
        // zero vector.
        switch (McUsing.RandomNext(0, 3-1))
        {
            case 1:
                return AxisX;
            case 2:
                return AxisY;
            case 0:
                return AxisZ;
            default:
                RyDebuger.LogError("随机选轴时返回了零");
                return Vector3.zero;
        }
    }

    public override void RandomPuzzle()
    {
        // Twenty turns, each applied at once and recorded in PathOfRandom_list.
        RandomRotateUsing(20, pathofMc =>
        {
            iRotateCorner.RotateNoRember(pathofMc);
            PathOfRandom_list.Add(pathofMc);
        });
    }

    /// <summary>
    /// Names use "corner=axis", unlike the '~' form of endless mode. Rotation is 90 times the
    /// nonzero integer from RandomIntNoZero(-1, 2); for example, -1 gives -90.
    /// </summary>
    private void RandomRotateUsing(int num, Action<DtoPathOfMc> onEachCreate = null)
    {
        var dics=mcRotateManager.McRotateDictionary.Values.ToList();
        var corLength = dics.Count;

        for (var i = 0; i < num; i++)
        {
            var randomAxis = RandomV3();
            var randomCorner = dics[McUsing.RandomNext(0,corLength-1)];
            var randomRotation = McUsing.RandomIntNoZero(-1, 2) * 90;
            var dtoPathOfMc =
                DtoFactory.CreateDtoPathOfMc(string.Format("{0}={1}", randomCorner.Corner.name, randomAxis), randomRotation);
            if(onEachCreate!=null)
                onEachCreate(dtoPathOfMc);
        }
    }

    /// <summary>
    /// 用来判断魔方是否按照规定的形状拼好
    /// </summary>
    /// <param name="transformList"></param>
    /// <returns></returns>
    private bool Check4FaceSamePlane(List<Transform> transformList)
    {
        // Exactly four pieces are required; any other count throws.
        if (transformList.Count != 4)
            throw new Exception("传入的list长度并不是4,长度：" + transformList.Count);

        var index = -1;
        var count = 0;

        var father1 = transformList[0].FindChild("p");
        var father2 = transformList[1].FindChild("p");
        var father3 = transformList[2].FindChild("p");
        var father4 = transformList[3].FindChild("p");

        // All four "p" children must face the same way.
        if (!McUsing.Vector3Equal(father1.up, father2.up)
            || !McUsing.Vector3Equal(father2.up, father3.up)
            || !McUsing.Vector3Equal(father3.up, father4.up)
            || !McUsing.Vector3Equal(father4.up, father1.up))
        {
            return false;
        }
        var f1p = father1.position;
        var f2p = father2.position;
        var f3p = father3.position;
        var f4p = father4.position;

        // Finds which single coordinate the first three pieces share within 1 unit. If they share
        // both x and y, count is 2 and the check fails. The fourth piece is then tested only on
        // the one shared axis.
        if (Math.Abs(f1p.x - f2p.x) < 1
            && Math.Abs(f3p.x - f2p.x) < 1
            && Math.Abs(f1p.x - f3p.x) < 1)
        {
            index = 0;
            count++;
        }
        if (Math.Abs(f1p.y - f2p.y) < 1
            && Math.Abs(f3p.y - f2p.y) < 1
            && Math.Abs(f1p.y - f3p.y) < 1)
        {
            index = 1;
            count++;
        }
        if (Math.Abs(f1p.z - f2p.z) < 1
            && Math.Abs(f3p.z - f2p.z) < 1
            && Math.Abs(f1p.z - f3p.z) < 1)
        {
            index = 2;
            count++;
        }

        if (index == -1)
            return false;
        if (count != 1)
            return false;

        switch (index)
        {
            case 0:
                return Math.Abs(f1p.x - f4p.x) < 1;
            case 1:
                return Mathf.Abs(f1p.y - f4p.y) < 1;
            case 2:
                return Mathf.Abs(f1p.z - f4p.z) < 1;
        }
        Debug.Log("完全穿过不可思议");
        return false;
    }

    /// <summary>
    /// Skips "base" and "Outside_panel_" children. The same transform is never added twice under
    /// one name.
    /// </summary>
    private void SetIntoFaceDic(GameObject go)
    {
        var transformChildCount = go.transform.childCount;

        for (var i = 0; i < transformChildCount; i++)
        {
            var transform = go.transform.GetChild(i);
            if (transform.name.Equals("base") || transform.name.Contains("Outside_panel_"))
                continue;
            if (FaceDictionary.ContainsKey(transform.name))
            {
                if (!FaceDictionary[transform.name].Contains(transform.transform))
                    FaceDictionary[transform.name].Add(transform.transform);
            }
            else
            {
                FaceDictionary.Add(transform.name, new List<Transform>() { transform.transform });
            }
        }
    }

    private void GetObjAndSetToDic(string goName)
    {
        var go = GetRotateObject(goName);
        SetIntoFaceDic(go);
    }

    #region 关卡逻辑

    /// <summary>
    /// Passes when all four face6 pieces lie in one plane with the same orientation.
    /// </summary>
    private bool LevelOne()
    {
        return Check4FaceSamePlane(FaceDictionary["face6"]);
    }

    private bool LevelTwo()
    {
        // face6 must pass the four-piece plane check, and every other face name must have exactly
        // two entries. For every key, including face6, the first two pieces must share an up
        // vector.
        var faceDictionary = cubeBase.GetFaceDic();
        foreach (var keyValue in faceDictionary)
        {
            if (keyValue.Key.Equals("face6"))
            {
                if (!Check4FaceSamePlane(keyValue.Value.Select(t => t.Face.transform).ToList()))
                    return false;
            }
            else
            {
                if (keyValue.Value.Count != 2)
                    return false;
            }

            var transformA = keyValue.Value[0].SonP;
            var transformB = keyValue.Value[1].SonP;

            if (!McUsing.Vector3Equal(transformA.up, transformB.up))
                return false;
        }
        return true;
    }

    private bool LevelThree()
    {
        var faceDictionary = cubeBase.GetFaceDic();
        foreach (var keyValue in faceDictionary)
        {
            // Like LevelTwo, except face1 also needs the four-piece plane check.
            if (keyValue.Key.Equals("face6")||keyValue.Key.Equals("face1"))
            {
                if (!Check4FaceSamePlane(keyValue.Value.Select(t => t.Face.transform).ToList()))
                    return false;
            }
            else
            {
                if (keyValue.Value.Count != 2)
                    return false;
            }

            var transformA = keyValue.Value[0].SonP;
            var transformB = keyValue.Value[1].SonP;

            if (!McUsing.Vector3Equal(transformA.up, transformB.up))
                return false;
        }
        return true;
    }

    #endregion

    #region 获取材质及上色

    /// <summary>
    /// Names containing "_CM" load from "Materials/mc_common/", others from
    /// Model/rebuild/Materials/{McName}/. A null result is still added after logging.
    /// </summary>
    public override void PaintAllCorner(List<McUsing.CornerMaterals> cornerMateralses)
    {
        cornerMateralses.ForEach(c =>
        {
            var coner = mcRotateManager.McRoot.transform.FindChild(c.name)
                .GetComponent<MeshRenderer>();
            var materials = new List<Material>();
            c.materals.ForEach(m =>
            {
                var mark=m.Contains("_CM") ? "mc_common" : McName;
                var curPath= string.Format("Model/rebuild/Materials/{0}/{1}",mark,m);
                var material = Resources.Load<Material>(m.Contains("_CM") ? "Materials/mc_common/" + m : curPath);
                if (material == null)
                    RyDebuger.LogError("找不到"+ curPath);
                materials.Add(material);
            });
            coner.materials = materials.ToArray();
        });
        // Rebuilds cubeBase from the corners; LevelTwo and LevelThree read their faces from it.
        cubeBase = new CubeBase(mcRotateManager.McRotateDictionary.Values.Select(cd => cd.Corner).ToList());
    }

    /// <summary>
    /// Returns an empty list for null, for a missing MeshRenderer and for outside panels. A name
    /// such as "top_1" gives "TOP/top_1", or "Line_TOP/top_1" under a "Line_" parent.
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

        var pathStr = string.Empty;
        if (go.name.Contains("Outside_panel_"))
        {
            return new List<McUsing.CornerMaterals>();
        }
        if (!go.transform.parent.name.Contains("Line_"))
            pathStr = go.name.Split('_')[0].ToUpper() + "/" + go.name;
        else
        {
            pathStr = "Line_" + go.name.Split('_')[0].ToUpper() + "/" + go.name;
        }
        var v = new McUsing.CornerMaterals(pathStr, meshRenderer.materials);
        var list = new List<McUsing.CornerMaterals>();
        list.Add(v);
        return list;
    }

    #endregion

    #endregion
}
