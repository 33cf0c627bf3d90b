/*
 * Runs one 5x5 triangular twisty puzzle: it scrambles the puzzle, checks whether it is solved for
 * each level, makes and checks endless-mode moves, sets up socket fights, solves by replaying
 * recorded moves in reverse, and paints face materials. A move is a DtoPathOfMc whose CornerName
 * reads "piece,axis" and whose Rotation is a multiple of 120. Moves are applied through
 * iRotateCorner, and scramble moves are also added to PathOfRandom_list. Level setup scrambles 25
 * moves, pushes the corners off their solved relation, restarts if the result is already solved,
 * and then points JudgeLevelFinish at the level's judge. Solved checks read corner rotations from
 * McRotateDictionary and compare each piece's "p" child position and up vector with
 * ReferenceCornersDic, within a tolerance.
 */
using System.Collections.Generic;
using System.Linq;
using static Com.Dorvilio.Model.McProtobufMessage;
using Implement.Mc.AbsBaseClass;
using Rycommon.Debug;
using UnityEngine;

/// <summary>
/// 单例模式，5x5自由拧块
/// </summary>
public class FreeView_5x5Triangle : AbsFreeViewTriangle, IMcSocketFight
{
    /// <summary>
    /// Pieces whose endless-mode move must equal the expected move exactly.
    /// CreatRandomSingleForEndLessMode_LayerOneTwo draws from them, and the last letter of each
    /// name also serves as its turning axis.
    /// </summary>
    private readonly List<string> NameListForEndLessMode_NoInfluence;
    /// <summary>
    /// An endless-mode move on one of these pieces passes when the expected move's piece is in the
    /// attach list and the axes match.
    /// </summary>
    private readonly List<string> NameListForEndLessMode_3Layer;
    /// <summary>
    /// Layer-four endless moves are drawn from these centers. A move on one passes when the
    /// expected move's piece is outside the attach list and the axes match.
    /// </summary>
    private readonly List<string> NameListForEndLessMode_4Layer;

    /// <summary>
    /// Distance limit given to McUsing.JudgeVector3DistanceTo when choosing which reference corner
    /// becomes the axis of a layer-four move.
    /// </summary>
    private const float CNETER_TO_CORNER_LONGEST = 92.127f;//中心到角的最远距离

    /// <summary>
    /// ThreadStatic gives each thread its own instance, created lazily through Instance, so a
    /// second thread gets a separate puzzle object.
    /// </summary>
    [System.ThreadStatic]
    private static FreeView_5x5Triangle _instance;

    #region Setting value

    /// <summary>
    /// Tolerance in world units for every distance comparison below. For example, a mid edge piece
    /// passes while its distance to a corner lies within 51.03 ± 8, that is from 43.03 to 59.03.
    /// </summary>
    private const float DistanceTolerance = 8f;

    //角到角的一半距离
    private const float HalfCornerDistance = 51.03271f;

    //边的长距离
    private const float LineLongDistance = 69.26352f;

    //边的短距离
    private const float LineShortDistance = 32.58025f;

    //中心五块距离中心的距离
    private const float Center3ToCenterDistance = 12.78926f;

    //中心五块距离角的距离
    private const float Center3ToCornerDistance = 46.73639f;

    //中心五块距离另外俩块的距离
    private const float Center3LineLongDistance = 59.36548f;

    //中心五块距离另外俩块的短距离
    private const float Center3LineShortDIstance = 42.49673f;

    //中心五块
    private const string Center3 = "Center3";

    protected const string ReferenceCorner = "ReferenceCorner";

    #endregion

    /// <summary>
    /// 随机拧方法中，使用哪些块作为拧动的依据
    /// </summary>
    private readonly List<string> RandomAttacherList;

    /// <summary>
    /// Face child objects collected as a side effect of GetSingleMaterials. GetAllCornerMaterials
    /// and CleanAllData clear the list, and TryGetData returns it as it is.
    /// </summary>
    private List<GameObject> _faceGoList;

    /// <summary>
    /// 单例构造函数
    /// </summary>
    public FreeView_5x5Triangle()
        : base("mc_5x5_triangle")
    {
        NameListForEndLessMode_NoInfluence = new List<string>
            {
                "Corner2D", "CornerC", "Corner2A",
                "Corner2B", "CornerA", "CornerB",
                "Corner2C", "CornerD"
            };//无影响层
        NameListForEndLessMode_3Layer = new List<string>()
            {
                "Center2CB", "Center2DA", "Center2BA", "Center2CA",
                "Center2AB","Center2BC", "Center2DC", "Center2DB",
                "Center2AD", "Center2AC", "Center2CD", "Center2BD",
            };//3层（仅复杂中心块）
        NameListForEndLessMode_4Layer = new List<string>()
            {
                "CenterA", "CenterD", "CenterC", "CenterB"
            };
        // Layer prefixes that RandomRotateUsing indexes with McUsing.RandomNext(0, 3), so the
        // order and length of this list must fit that range.
        RandomAttacherList = new List<string> { Corner, Corner2, Center2, Center };
        _faceGoList = new List<GameObject>();
        mcRotateManager.isMcUDL = true;
    }

    /// <summary>
    /// Checks a move made in endless mode against the expected move at currentIndex. Only the piece
    /// part of dto (before the comma) picks the rule. After that, a no-influence corner needs full
    /// equality, while 3-layer and 4-layer centers only compare the expected move's piece against
    /// attachList (inside for 3-layer, outside for 4-layer) and its axis against axis. A piece in
    /// none of the lists fails.
    /// </summary>
    protected override bool JudgeEndLessModeCurrentDtoCorrect(List<DtoPathOfMc> dtoList, int currentIndex, DtoPathOfMc dto,
                                                              List<string> attachList,
                                                              string axis)
    {
        var tempNameArray = dto.CornerName.Split(',');
        if (NameListForEndLessMode_NoInfluence.Contains(tempNameArray[0]))
        {
            return dto.Equal(dtoList[currentIndex]);
        }
        if (NameListForEndLessMode_3Layer.Contains(tempNameArray[0]))
        {
            // Only the expected move's fields are read here. For example, if the expected move is
            // "X,B", the check passes when X is in attachList and axis is "B".
            var tempDtoName = dtoList[currentIndex].CornerName.Split(',');
            return attachList.Contains(tempDtoName[0]) && axis.Equals(tempDtoName[1]);
        }
        if (NameListForEndLessMode_4Layer.Contains(tempNameArray[0]))
        {
            var tempDtoName = dtoList[currentIndex].CornerName.Split(',');
            return (!attachList.Contains(tempDtoName[0])) && axis.Equals(tempDtoName[1]);
        }
        return false;
    }

    /// <summary>
    /// Builds num endless-mode moves. For each one, McUsing.RandomNext(0, 1) chooses between a
    /// corner move and a layer-four center move. Each move is applied right away without being
    /// recorded. The finished list and the same rotate callback are then passed to
    /// McUsing.MakeReverseMcPath.
    /// </summary>
    protected override List<DtoPathOfMc> CreatRandomForEndLess(int num)
    {
        var tempResult = new List<DtoPathOfMc>();
        for (int i = 0; i < num; i++)
        {
            var tempDto = McUsing.RandomNext(0, 1) == 1
                              ? CreatRandomSingleForEndLessMode_LayerOneTwo()
                              : CreatRandomSingleForEndLessMode_LayerFour();
            iRotateCorner.RotateNoRember(tempDto);
            tempResult.Add(tempDto);
        }
        McUsing.MakeReverseMcPath(tempResult, iRotateCorner.RotateNoRember);
        return tempResult;
    }

    /// <summary>
    /// Picks a random no-influence corner and turns it about the axis named by its own last letter,
    /// so "Corner2D" gives CornerName "Corner2D,D". The rotation is +120 or -120.
    /// </summary>
    private DtoPathOfMc CreatRandomSingleForEndLessMode_LayerOneTwo()
    {
        var tempResult = new DtoPathOfMc();
        var tempCornerName = McUsing.GetRandomSingle(NameListForEndLessMode_NoInfluence);
        tempResult.CornerName = tempCornerName + "," + tempCornerName.Substring(tempCornerName.Length - 1, 1);
        tempResult.Rotation = McUsing.RandomNext(0, 1) == 1 ? 120 : -120;
        return tempResult;
    }

    /// <summary>
    /// Picks a random layer-four center and reads the world position of its "p" child. The first
    /// ReferenceCornersDic entry that passes McUsing.JudgeVector3DistanceTo with
    /// CNETER_TO_CORNER_LONGEST becomes the axis, and the axis letter is the last letter of that
    /// corner object's name. First throws if no entry passes.
    /// </summary>
    private DtoPathOfMc CreatRandomSingleForEndLessMode_LayerFour()
    {
        var tempResult = new DtoPathOfMc();
        var tempCornerName = McUsing.GetRandomSingle(NameListForEndLessMode_4Layer);
        var tempV3 = mcRotateManager.FindSingla(tempCornerName).transform.FindChild("p").position;
        var tempAttachCorner = ReferenceCornersDic.Values.First(value => McUsing.JudgeVector3DistanceTo(value.Corner.transform.position, tempV3, CNETER_TO_CORNER_LONGEST));
        tempResult.CornerName = tempCornerName + "," + tempAttachCorner.Corner.name.Substring(tempAttachCorner.Corner.name.Length - 1, 1);
        tempResult.Rotation = McUsing.RandomNext(0, 1) == 1 ? 120 : -120;
        return tempResult;
    }

    /// <summary>
    /// Makes 15 random moves for a socket fight. Unlike RandomRotate, it turns nothing and adds
    /// nothing to PathOfRandom_list.
    /// </summary>
    public List<DtoPathOfMc> InitSocketFightRandom()
    {
        var tempResult = new List<DtoPathOfMc>();
        for (int i = 0; i < 15; i++)
        {
            var tempDto = RandomRotateUsing();
            tempResult.Add(tempDto);
        }
        return tempResult;
    }

    /// <summary>
    /// The move list that ExcuteSocketFightInit replays; assign it before calling that method.
    /// </summary>
    public List<DtoPathOfMc> SockFightInitList { get; set; }

    /// <summary>
    /// Gives SockFightInitList to both the rotate manager and iRotateCorner. It then creates a
    /// calculator on McRoot and replays the list through InitListRotate, passing onInitFinish
    /// along.
    /// </summary>
    public void ExcuteSocketFightInit(System.Action onInitFinish = null)
    {
        mcRotateManager.InitPath_list = SockFightInitList;
        iRotateCorner.InitPathList = SockFightInitList;
        var tempCalculate = mcRotateManager.CreatMineCalculate(mcRotateManager.McRoot);

        tempCalculate.InitListRotate(SockFightInitList, onInitFinish);
    }

    /// <summary>
    /// 获取单例
    /// </summary>
    public static FreeView_5x5Triangle Instance
    {
        // The first get on a thread runs the constructor, which calls the base with
        // "mc_5x5_triangle".
        get { return _instance ?? (_instance = new FreeView_5x5Triangle()); }
    }

    /// <summary>
    /// Points ReferenceCornersDic at the dictionary held by the Mc5x5TriangleCorner singleton.
    /// GetInterFace binds that same object as iRotateCorner, so distance checks and turns share one
    /// source.
    /// </summary>
    protected override void SetAllRotate()
    {
        ReferenceCornersDic = Mc5x5TriangleCorner.Instance.ReferenceCornersDic;
    }

    protected override void _InitLevel()
    {
        // The whole-puzzle check is the default finish judge. Only free mode (-1) keeps it,
        // because that branch returns before the reassignment at the end of this method.
        JudgeLevelFinish = CheckAllFInish;
        switch (LevelId)
        {
            // Free mode does not scramble, does not run MessyEnough and does not check for an
            // already solved start. It only clears paths and sets the puzzle up through
            // Fight_InitMC.
            case -1:
                //造型随便拧
                SetAllRotate();
                ClearAllPath();
                initStateJudge = CheckWholeMcFinish;
                mcRotateManager.Fight_InitMC(McName);
                return;
            // Levels 1 to 4 scramble the same way and differ only in which pieces their judge
            // requires. Level 5 and any other id need the whole puzzle solved.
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
                initStateJudge = CheckWholeMcFinish;
                break;
            default:
                RandomPuzzle();
                initStateJudge = CheckWholeMcFinish;
                break;
        }
        //保证初始状态只多拧一步
        MessyEnough();
        // A scramble that already satisfies the level judge would finish at once, so the level
        // restarts instead.
        if (initStateJudge())
        {
            RyDebuger.Log("初始化状态不符合要求，重开");
            ReStart();
            return;
        }
        // From here on, each finish check reports the level judge's result (for example LevelOne
        // for level 1) instead of the whole-puzzle check.
        JudgeLevelFinish = () => { LevelFinishAndIssueEvent(initStateJudge()); };
        // Called only after MessyEnough and the solved-start check, so a rejected scramble never
        // reaches this call.
        AddRandomPathToManager();
    }

    /// <summary>
    /// 最开始的随机拧
    /// </summary>
    public override void RandomPuzzle()
    {
        ClearAllPath();
        SetAllRotate();
        RandomRotate(25);
    }

    /// <summary>
    /// 用于求解的随机拧
    /// </summary>
    /// <param name="step"></param>
    private void RandomRotate(int step = 1)
    {
        // Each turn is applied with RotateAndRember and also added to PathOfRandom_list, so the
        // list holds the applied scramble in order.
        for (int i = 0; i < step; i++)
        {
            var tempDto = RandomRotateUsing();
            iRotateCorner.RotateAndRember(tempDto);
            PathOfRandom_list.Add(tempDto);
        }
    }

    /// <summary>
    /// 随机拧
    /// </summary>
    /// <returns></returns>
    private DtoPathOfMc RandomRotateUsing()
    {
        // The axis key comes from RandomCornerList and the layer from RandomAttacherList.
        // CornerName always ends in ",key", so every generated move turns about key. Layers that
        // need a second letter borrow the first RandomCornerList entry that differs from key. With
        // key "B" and a list starting with "A", Center2 gives Center2 + "AB" and Center gives
        // Center + "A".
        int tempIndex = McUsing.RandomNext(0, 3);
        string key = RandomCornerList[tempIndex];
        string item = RandomAttacherList[McUsing.RandomNext(0, 3)];
        string tempName = string.Empty;
        switch (item)
        {
            case Corner:
                tempName = Corner + key;
                break;
            case Corner2:
                tempName = Corner2 + key;
                break;
            case Center2:
                tempName = Center2 + RandomCornerList.First(r => !r.Equals(key)) + key;
                break;
            case Center:
                tempName = Center + RandomCornerList.First(r => !r.Equals(key));
                break;
        }
        // The angle is the random factor times 120, one third of a turn per unit.
        int tempAngle = McUsing.RandomIntNoZero(-1, 1) * 120;
        return new DtoPathOfMc() { CornerName = string.Format("{0},{1}", tempName, key), Rotation = tempAngle };
    }

    /// <summary>
    /// 保证初始状态只多拧一步
    /// </summary>
    private void MessyEnough()
    {
        // For every axis key, an inner corner sitting at a multiple of 360 gets one recorded ±120
        // turn. Then the outer corner gets one when AngleEqual reports its rotation equal to the
        // inner corner's. Both extra turns go into PathOfRandom_list like scramble moves, so the
        // recorded path still reproduces the state.
        RandomCornerList.ForEach(item =>
            {
                // The dictionary indexer throws if there is no Corner2 entry for item.
                var innerCornerDetail = mcRotateManager.McRotateDictionary[Corner2 + item];
                // C#'s % keeps the sign of the dividend. So -360 and 720 both leave 0 and count as
                // home, while -120 leaves -120.
                if (innerCornerDetail.Rotation % 360 == 0)
                {
                    DoSingleRandomRotate(CreatDtoPathOfMc(Corner2, item));
                    RyDebuger.LogError(string.Format("{0}内角一步", item));
                }
                var cornerDetail = mcRotateManager.McRotateDictionary[Corner + item];
                //内外角对应位置也相等
                if (AngleEqual(cornerDetail.Rotation, innerCornerDetail.Rotation))
                {
                    DoSingleRandomRotate(CreatDtoPathOfMc(Corner, item));
                    RyDebuger.LogError(string.Format("{0}外角一步,用于错开内角", item));
                }
            });
    }

    /// <summary>
    /// Applies one given move and records it, the single-move version of a RandomRotate step.
    /// </summary>
    private void DoSingleRandomRotate(DtoPathOfMc dto)
    {
        iRotateCorner.RotateAndRember(dto);
        PathOfRandom_list.Add(dto);
    }

    /// <summary>
    /// Builds a move that turns a piece about its own letter: layer L with key "C" gives "LC,C". A
    /// rotation of 0 means random and is replaced by the random factor times 120, so a zero turn
    /// cannot be requested.
    /// </summary>
    private DtoPathOfMc CreatDtoPathOfMc(string layer, string key, int rotation = 0)
    {
        if (rotation == 0)
        {
            rotation = McUsing.RandomIntNoZero(-1, 1) * 120;
        }

        return new DtoPathOfMc() { CornerName = string.Format("{0}{1},{1}", layer, key), Rotation = rotation };
    }

    /// <summary>
    /// Reports the whole-puzzle check. This is the finish judge before _InitLevel rewires it, and
    /// the one free mode keeps.
    /// </summary>
    public override void CheckAllFInish()
    {
        LevelFinishAndIssueEvent(CheckWholeMcFinish());
    }

    /// <summary>
    /// Undoes every recorded move: player moves newest first, then ActuallyInitPathList newest
    /// first. Each move is applied with its rotation negated and without being recorded. The order
    /// matters because turns do not commute: player moves p1, p2 and init moves i1, i2 are replayed
    /// as -p2, -p1, -i2, -i1.
    /// </summary>
    protected override void SolveWholeMC()
    {
        List<DtoPathOfMc> tempList = new List<DtoPathOfMc>();
        var tempList1 = new List<DtoPathOfMc>();
        tempList1.AddRange(PathOfPlay_list);
        tempList1.Reverse();
        tempList.AddRange(tempList1);
        tempList1.Clear();
        tempList1.AddRange(mcRotateManager.ActuallyInitPathList);
        tempList1.Reverse();
        tempList.AddRange(tempList1);
        tempList1.Clear();
        tempList.ForEach(t =>
            {
                var tempDto = DtoFactory.CreateDtoPathOfMc(t.CornerName, -t.Rotation);
                iRotateCorner.RotateNoRember(tempDto);
            });
    }

    protected override void GetInterFace()
    {
        // Binds iRotateCorner, through which every turn in this class is applied.
        iRotateCorner = Mc5x5TriangleCorner.Instance;
    }

    /// <summary>
    /// 检查整个魔方是否完成
    /// </summary>
    /// <returns></returns>
    private bool CheckWholeMcFinish()
    {
        // Each McRotateDictionary entry is sorted by substrings of its key, and the else-if order
        // matters: corner keys first, then Center3, Center2, plain Center, then Line. The first
        // failing piece returns false, and an entry matching no branch is not checked.
        foreach (var kvp in mcRotateManager.McRotateDictionary)
        {
            //每个角上的旋转值 必须为整数，不为整数就不完成
            //每个角的旋转值都是120为单位 ， 
            //至于为什么是奇数为什么不需要判定
            //因为之前使用的是 ：旋转完成后根据角上的属性刷新旋转方向（120 or -120）
            //这里使用的方式是，旋转完之后。将旋转值 直接取反，整体偏移统一归零的方式
            if (kvp.Key.Contains(Corner))//角归零即可。
            {
                // A rotation of 240 fails here, while -360 or 720 passes.
                if (kvp.Value.Rotation % 360 != 0)
                {
                    return false;
                }
            }
            else if (kvp.Key.Contains(Center3))
            {
                // Position test from the base JudgeDistance, using the Center3 short and long
                // distances. The block below then requires the "p" child's world up to be within
                // 0.01 of (0, 1, 0) on each axis.
                if (!JudgeDistance(kvp.Value.Corner, Center3, Center3LineShortDIstance, Center3LineLongDistance))
                {
                    return false;
                }
                bool tempResult = true;
                McUsing.ForEach(kvp.Value.Corner.transform.FindChild("p").up, x =>
                    {
                        if (!McUsing.FloatEqual(x, 0, 0.01f))
                        {
                            tempResult = false;
                        }
                    }, y =>
                        {
                            if (!McUsing.FloatEqual(y, 1, 0.01f))
                            {
                                tempResult = false;
                            }
                        },
                    z =>
                        {
                            if (!McUsing.FloatEqual(z, 0, 0.01f))
                            {
                                tempResult = false;
                            }
                        });
                if (!tempResult)
                {
                    return false;
                }
            }
            // ReSharper disable once TooWideLocalVariableScope
            else if (kvp.Key.Contains(Center2))
            {
                // The piece is measured from its "p" position. The first letter left after
                // removing the Center2 prefix names the Center piece it must stay next to, within
                // Center3ToCenterDistance ± 8, about 4.79 to 20.79.
                var curpos = McUsing.GetSonP_Posstion(kvp.Value.Corner);
                string tempNameIndex = kvp.Key.Replace(Center2, string.Empty);
                var centerPos = McUsing.GetSonP_Posstion(mcRotateManager.McRotateDictionary[Center + tempNameIndex[0]].Corner);
                //核心块到周围的距离
                if (Mathf.Abs(Vector3.Distance(centerPos, curpos) - Center3ToCenterDistance) > DistanceTolerance)
                {
                    return false;
                }
                // Of the three reference corners other than that letter, exactly one must be near
                // Center3ToCornerDistance (38.74 to 54.74) and two near 65.2 (57.2 to 73.2). The
                // windows do not overlap, so a distance counts at most once, and a distance in
                // neither window makes the counts fail. For a key ending in "CB", the C center is
                // used and corners A, B and D are measured.
                int shortNum = 0, longNum = 0;
                var list = new List<string>() { "A", "B", "C", "D" };
                list.Remove(tempNameIndex[0].ToString());
                list.ForEach(item =>
                    {
                        var rPosition = ReferenceCornersDic["ReferenceCorner" + item].Corner.transform.position;
                        var tempDis = Vector3.Distance(curpos, rPosition);
                        if (McUsing.FloatEqual(tempDis, Center3ToCornerDistance, DistanceTolerance))
                        {
                            shortNum++;
                        }
                        else if (McUsing.FloatEqual(tempDis, 65.2f, DistanceTolerance))
                        {
                            longNum++;
                        }
                    });
                if (longNum != 2 || shortNum != 1)
                {
                    return false;
                }
            }
            else if (kvp.Key.Contains(Center) && !kvp.Key.Contains(Center2) && !kvp.Key.Contains(Center3))
            {
                //与不同角的距离差应该相等
                //使用时要考虑 ReferenceCorner的父物体坐标和极值 和McSon的局部坐标和 McSon父物体坐标的情况
                var keyName = "ReferenceCorner" + kvp.Key.Replace(Center, string.Empty);
                // The piece's "p" position must be the same distance from every reference corner
                // except the one named by its own letter. Distances are compared 0 with 1 and 1
                // with 2, each within 8, so the outer pair may differ by up to 16: 40, 48 and 56
                // pass. frd[2] needs at least three other entries in ReferenceCornersDic.
                var frd = ReferenceCornersDic.Where(rcKvp => !rcKvp.Key.Equals(keyName))
                                             .Select(
                                                 rCkvp =>
                                                 Vector3.Distance(McUsing.GetSonP_Posstion(kvp.Value.Corner),
                                                                  rCkvp.Value.Corner.transform.position)).ToList();
                if (Mathf.Abs(frd[0] - frd[1]) > DistanceTolerance || Mathf.Abs(frd[1] - frd[2]) > DistanceTolerance)
                {
                    return false;
                }
            }
            else if (kvp.Key.Contains(Line))
            {
                // For a mid edge piece, the two letters left after removing Line and "_Mid" name
                // the reference corners it must sit halfway between, each at HalfCornerDistance ±
                // 8. Its "p" child must also point up.
                if (kvp.Key.Contains("_Mid"))//边中心块,MC对应角距离相等 && 增加判断 p物体角度是否有变
                {
                    var curpos = McUsing.GetSonP_Posstion(kvp.Value.Corner);
                    var str = kvp.Key.Replace(Line, string.Empty).Replace("_Mid", string.Empty);
                    var cornerPos1 = ReferenceCornersDic["ReferenceCorner" + str[0]].Corner.transform.position;
                    var cornerPos2 = ReferenceCornersDic["ReferenceCorner" + str[1]].Corner.transform.position;
                    if (Mathf.Abs(Vector3.Distance(cornerPos1, curpos) - HalfCornerDistance) > DistanceTolerance || Mathf.Abs(Vector3.Distance(cornerPos2, curpos) - HalfCornerDistance) > DistanceTolerance)
                    {
                        return false;
                    }
                    bool tempResult = true;
                    //方向判断
                    McUsing.ForEach(kvp.Value.Corner.transform.FindChild("p").up, x =>
                        {
                            if (!McUsing.FloatEqual(x, 0, 0.01f))
                            {
                                tempResult = false;
                            }
                        }, y =>
                            {
                                if (!McUsing.FloatEqual(y, 1, 0.01f))
                                {
                                    tempResult = false;
                                }
                            },
                        z =>
                            {
                                if (!McUsing.FloatEqual(z, 0, 0.01f))
                                {
                                    tempResult = false;
                                }
                            });
                    if (!tempResult)
                    {
                        return false;
                    }
                }
                else//渗透块， ReferenceCorner和本身距离相等 并且要增加判断 p物体自身角度是否有变
                {
                    // Other edge pieces use the base JudgeDistance with the Line short and long
                    // distances, plus the same up test.
                    if (!JudgeDistance(kvp.Value.Corner, Line, LineShortDistance, LineLongDistance))
                    {
                        return false;
                    }
                    //方向判断
                    bool tempResult = true;
                    McUsing.ForEach(kvp.Value.Corner.transform.FindChild("p").up, x =>
                        {
                            if (!McUsing.FloatEqual(x, 0, 0.01f))
                            {
                                tempResult = false;
                            }
                        }, y =>
                            {
                                if (!McUsing.FloatEqual(y, 1, 0.01f))
                                {
                                    tempResult = false;
                                }
                            },
                        z =>
                            {
                                if (!McUsing.FloatEqual(z, 0, 0.01f))
                                {
                                    tempResult = false;
                                }
                            });
                    if (!tempResult)
                    {
                        return false;
                    }
                }
            }
        }
        // Reached only when no entry failed, so an empty dictionary also counts as solved.
        return true;
    }

    /// <summary>
    /// Level1：判断所有的角是否归位
    /// </summary>
    /// <returns></returns>
    private bool LevelOne()
    {
        // Entries are chosen by key but tested by GameObject name, so an entry whose object name
        // lacks Corner is not checked. Any corner rotation that is not a multiple of 360 fails the
        // level.
        List<CornerDetail> tempList = mcRotateManager.McRotateDictionary.Where(kvp => kvp.Key.Contains(Corner))
                                                     .Select(kvp => kvp.Value)
                                                     .ToList();
        if (tempList.Any(cd => cd.Corner.name.Contains(Corner) && cd.Rotation % 360 != 0))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Level2：判断所有的角和中心五块是否归位
    /// </summary>
    /// <returns></returns>
    private bool LevelTwo()
    {
        // Adds Center3 pieces, judged by SingleCenter3Judge. The Corner test runs first, so a name
        // matching both is judged by rotation.
        List<CornerDetail> tempList = mcRotateManager.McRotateDictionary.Where(kvp =>
                                                                               kvp.Key.Contains(Corner) ||
                                                                               kvp.Key.Contains(Center3))
                                                     .Select(kvp => kvp.Value)
                                                     .ToList();
        if (tempList.Any(cd =>
                         {
                             var flag = false;
                             if (cd.Corner.name.Contains(Corner))
                             {
                                 flag = cd.Rotation % 360 != 0;
                             } else if (cd.Corner.name.Contains(Center3))
                             {
                                 flag = !SingleCenter3Judge(cd.Corner);
                             }
                             return flag;
                         }))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Level3：判断角，中间五块，中间块是否归位
    /// </summary>
    /// <returns></returns>
    private bool LevelThree()
    {
        // Adds Center entries whose keys lack Center2. In the test, the Center3 branch comes
        // before Center, so Center3 objects get the five-piece rule even if their name also
        // contains Center.
        List<CornerDetail> tempList = mcRotateManager.McRotateDictionary.Where(kvp => kvp.Key.Contains(Corner) ||
                                                                               kvp.Key.Contains(Center3) ||
                                                                               (kvp.Key.Contains(Center) &&
                                                                                !kvp.Key.Contains(Center2)))
                                                     .Select(kvp => kvp.Value)
                                                     .ToList();
        if (tempList.Any(cd =>
                         {
                             var flag = false;
                             var go = cd.Corner;
                             if (go.name.Contains(Corner))
                             {
                                 flag = cd.Rotation % 360 != 0;
                             } else if (go.name.Contains(Center3))
                             {
                                 flag = !SingleCenter3Judge(cd.Corner);
                             } else if (go.name.Contains(Center))
                             {
                                 flag = !SingleCenterJudge(cd.Corner);
                             }
                             return flag;
                         }))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Level4：同标准，判断角，中间五块，中间方块，已归位的边,整个魔方是否完成
    /// </summary>
    /// <returns></returns>
    private bool LevelFour()
    {
        // Judges every entry whose key lacks Center2, sorting by object name rather than key,
        // unlike CheckWholeMcFinish. "_Mid" is tested before Line so mid edges get the halfway
        // rule, and names that match no branch count as in place.
        List<CornerDetail> tempList = mcRotateManager.McRotateDictionary.Where(kvp => !kvp.Key.Contains(Center2))
                                                     .Select(kvp => kvp.Value)
                                                     .ToList();
        if (tempList.Any(cd =>
                         {
                             var flag = false;
                             var go = cd.Corner;
                             if (go.name.Contains(Corner))
                             {
                                 flag = cd.Rotation % 360 != 0;
                             } else if (go.name.Contains(Center3))
                             {
                                 flag = !SingleCenter3Judge(go);
                             } else if (go.name.Contains(Center))
                             {
                                 flag = !SingleCenterJudge(go);
                             } else if (go.name.Contains("_Mid"))
                             {
                                 flag = !SingleLineMidJudge(go);
                             } else if (go.name.Contains(Line))
                             {
                                 flag = !SingleLineNotMidJudge(go);
                             }
                             return flag;
                         }))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Same test as the Center3 branch of CheckWholeMcFinish, for one object: the base
    /// JudgeDistance first, then the "p" up test.
    /// </summary>
    private bool SingleCenter3Judge(GameObject go)
    {
        if (!JudgeDistance(go, Center3, Center3LineShortDIstance, Center3LineLongDistance))
        {
            return false;
        }

        if (!JudgeSonPUp(go))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Same test as the plain Center branch of CheckWholeMcFinish, but the own letter comes from
    /// the object name with Center removed. Distances are compared pairwise 0 with 1 and 1 with 2,
    /// each within DistanceTolerance.
    /// </summary>
    private bool SingleCenterJudge(GameObject go)
    {
        var keyName = "ReferenceCorner" + go.name.Replace(Center, string.Empty);
        var frd = ReferenceCornersDic.Where(rcKvp => !rcKvp.Key.Equals(keyName))
                                     .Select(
                                         rCkvp =>
                                         Vector3.Distance(McUsing.GetSonP_Posstion(go), rCkvp.Value.Corner.transform.position))
                                     .ToList();
        if (Mathf.Abs(frd[0] - frd[1]) > DistanceTolerance || Mathf.Abs(frd[1] - frd[2]) > DistanceTolerance)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// The two letters after removing Line and "_Mid" from the object name select the reference
    /// corners. The "p" position must lie HalfCornerDistance ± 8 from each, and "p" must point up.
    /// </summary>
    private bool SingleLineMidJudge(GameObject go)
    {
        var curpos = McUsing.GetSonP_Posstion(go);
        var str = go.name.Replace(Line, string.Empty).Replace("_Mid", string.Empty);
        var cornerPos1 = ReferenceCornersDic["ReferenceCorner" + str[0]].Corner.transform.position;
        var cornerPos2 = ReferenceCornersDic["ReferenceCorner" + str[1]].Corner.transform.position;
        if (Mathf.Abs(Vector3.Distance(cornerPos1, curpos) - HalfCornerDistance) > DistanceTolerance ||
            Mathf.Abs(Vector3.Distance(cornerPos2, curpos) - HalfCornerDistance) > DistanceTolerance)
        {
            return false;
        }
        if (!JudgeSonPUp(go))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Edge pieces other than mid pieces: the base JudgeDistance with the Line short and long
    /// distances, then the up test.
    /// </summary>
    private bool SingleLineNotMidJudge(GameObject go)
    {
        if (!JudgeDistance(go, Line, LineShortDistance, LineLongDistance))
        {
            return false;
        }
        if (!JudgeSonPUp(go))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// The target direction is world up.
    /// </summary>
    private bool JudgeSonPUp(GameObject go)
    {
        return JudgeSonPUp(go, Vector3.up);
    }

    /// <summary>
    /// Compares the "p" child's world up with v3 one component at a time, through the x, y and z
    /// callbacks of McUsing.ForEach. Any component more than 0.01 away clears the flag, so one bad
    /// axis fails the whole test.
    /// </summary>
    private bool JudgeSonPUp(GameObject go, Vector3 v3)
    {
        bool tempResult = true;
        McUsing.ForEach(go.transform.FindChild("p").up, x =>
            {
                if (!McUsing.FloatEqual(x, v3.x, 0.01f))
                {
                    tempResult = false;
                }
            }, y =>
                {
                    if (!McUsing.FloatEqual(y, v3.y, 0.01f))
                    {
                        tempResult = false;
                    }
                },
            z =>
                {
                    if (!McUsing.FloatEqual(z, v3.z, 0.01f))
                    {
                        tempResult = false;
                    }
                });
        return tempResult;
    }

    /// <summary>
    /// Each entry name is resolved as a path under McRoot, in the "object/child" form that
    /// GetSingleMaterials builds, and the renderer's whole material array is replaced. Names
    /// containing "_CM" load from "Materials/mc_common/"; others load from this puzzle's folder
    /// under "Model/rebuild/Materials". A missing material is logged and still added as null, so
    /// slot positions stay matched to the name list.
    /// </summary>
    public override void PaintAllCorner(List<McUsing.CornerMaterals> cornerMateralses)
    {
        cornerMateralses.ForEach(c =>
            {
                var tempMr = mcRotateManager.McRoot.transform.FindChild(c.name).GetComponent<MeshRenderer>();
                var materials = new List<Material>();
                c.materals.ForEach(m =>
                    {
                        var tempOwner = m.Contains("_CM") ? "mc_common" : McName;
                        var tempPath = string.Format("Model/rebuild/Materials/{0}/{1}", tempOwner, m);
                        var tempMaterial = Resources.Load<Material>(m.Contains("_CM") ? "Materials/mc_common/" + m : tempPath);
                        if (tempMaterial == null)
                        {
                            RyDebuger.LogError(string.Format("找不到{0}", tempPath));
                        }
                        materials.Add(tempMaterial);
                    });
                tempMr.materials = materials.ToArray();
            });
    }

    /// <summary>
    /// Empties _faceGoList first, so the list only holds face objects gathered from this call on.
    /// </summary>
    public override List<McUsing.CornerMaterals> GetAllCornerMaterials()
    {
        _faceGoList.Clear();
        return base.GetAllCornerMaterials();
    }

    /// <summary>
    /// Returns one CornerMaterals per direct child that has a MeshRenderer, skipping "p" and
    /// "base". Each is named "parent/child" for PaintAllCorner, and each such child is also added
    /// to _faceGoList. Null input is logged; both null and childless input return an empty list.
    /// </summary>
    protected override List<McUsing.CornerMaterals> GetSingleMaterials(GameObject go)
    {
        if (go == null)
        {
            RyDebuger.LogError("传入空值！");
            return new List<McUsing.CornerMaterals>();
        }
        var result = new List<McUsing.CornerMaterals>();
        var tempCount = go.transform.childCount;
        if (tempCount == 0)
        {
            return new List<McUsing.CornerMaterals>();
        }
        for (int i = 0; i < tempCount; i++)
        {
            var tempChild = go.transform.GetChild(i);
            if (tempChild.name.Equals("p") || tempChild.name.Equals("base")) continue;
            var tempMeshRenderer = tempChild.gameObject.GetComponent<MeshRenderer>();
            if (tempMeshRenderer == null) continue;
            var tempC = new McUsing.CornerMaterals(go.name + "/" + tempChild.name,
                                                   new Material[] { tempMeshRenderer.material });
            result.Add(tempC);
            _faceGoList.Add(tempChild.gameObject);
        }
        return result;
    }

    /// <summary>
    /// For this puzzle's own name, returns the live _faceGoList. If the list is empty, it is first
    /// filled from every faceMaterialsDictionary root; the lists GetSingleMaterials returns are
    /// discarded, and only its side effect is used. Other keys go to the base.
    /// </summary>
    public override object TryGetData(string key)
    {
        if (key == McName)
        {
            if (_faceGoList.Count == 0)
            {
                foreach (var root in faceMaterialsDictionary.Values)
                {
                    GetSingleMaterials(root);
                }
            }
            return _faceGoList;
        }
        return base.TryGetData(key);
    }

    /// <summary>
    /// Clears the local caches after the base, so the next TryGetData and StrictMcFinishJudge calls
    /// rebuild them.
    /// </summary>
    protected override void CleanAllData()
    {
        base.CleanAllData();
        _faceGoList.Clear();
        StrictJudgeList.Clear();
    }

    /// <summary>
    /// StrictJudgeList is built once, from the "p" children of pieces whose object name contains
    /// Center but not Center3, and is reused until CleanAllData clears it. If no piece qualifies,
    /// the list stays empty and All returns true.
    /// </summary>
    protected override bool StrictMcFinishJudge()
    {
        if (StrictJudgeList.Count == 0)
        {
            //认为，只有中小块需要判断方向
            StrictJudgeList =
                mcRotateManager.McRotateDictionary.Values.Where(
                    cd => cd.Corner.name.Contains(Center) && !cd.Corner.name.Contains(Center3))
                               .Select(cd => cd.Corner.transform.FindChild("p").gameObject)
                               .ToList();
        }
        // Every cached "p" must point within 15 degrees of world up: a 10-degree tilt passes, a
        // 20-degree tilt fails.
        return StrictJudgeList.Select(go => go.transform.up).All(up =>Vector3.Angle(up, Vector3.up) < 15);
    }
}
