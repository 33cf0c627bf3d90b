/*
 * Drives a triangular 4x4 twisty puzzle: it scrambles the pieces with random ±120° turns, judges
 * whether a level's goal is met, and can undo every move to restore the solved state. Each move is
 * a DtoPathOfMc: a CornerName of the form "layer,key" plus a rotation in degrees. These moves are
 * applied through iRotateCorner, and random ones are also recorded in PathOfRandom_list. Level
 * goals check either the accumulated Rotation values in mcRotateManager.McRotateDictionary or the
 * geometry of each piece's "p" child. Other members serve socket fight setup, endless-mode move
 * generation, material painting, and a cached list of face objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Com.Dorvilio.Model.McProtobufMessage;
using Implement;
using Implement.Mc;
using Implement.Mc.AbsBaseClass;
using Rycommon.Debug;
using UnityEngine;
using Random = System.Random;

public class FreeView_4x4Triangle : AbsFreeViewTriangle, IMcSocketFight
{
    #region For end less mode

    /// <summary>
    /// Layer names drawn at random by CreatRandomForEndLess; the last character of each name is the
    /// key used for the move.
    /// </summary>
    readonly List<string> NameListForEndLessMode;
    readonly List<string> AxisListForEndLessMode;



    /// <summary>
    /// Returns true when the move at dtoList[currentIndex] is accepted for the given dto. If dto's
    /// layer contains Corner, it must match the expected move exactly through McUsing.Equal.
    /// Otherwise only the expected move is inspected: its layer must be in attachList and its key
    /// must equal axis.
    /// </summary>
    protected override bool JudgeEndLessModeCurrentDtoCorrect(List<DtoPathOfMc> dtoList, int currentIndex, DtoPathOfMc dto, List<string> attachList, string axis)
    {
        
        string[] temp = dto.CornerName.Split(',');
        if (temp[0].Contains(Corner))
        {
            if (McUsing.Equal(dto, dtoList[currentIndex]))
                return true;
            else
                return false;
        }
        else
        {
            string[] li = dtoList[currentIndex].CornerName.Split(',');
            if (attachList.Contains(li[0]) && axis.Equals(li[1]))
            {
                return true;
            }
            else
                return false;
        }
    }

    /// <summary>
    /// Builds num endless-mode moves. A Corner layer uses its own last character as the key, and a
    /// Center layer takes its key from AxisListForEndLessMode through a predicate on that
    /// character.
    /// </summary>
    protected override List<DtoPathOfMc> CreatRandomForEndLess(int num)
    {
        List<DtoPathOfMc> dtolist = new List<DtoPathOfMc>();
        for (int i = 0; i < num; i++)
        {

            string layer = McUsing.GetRandomSingle(NameListForEndLessMode);
            DtoPathOfMc dto = new DtoPathOfMc();
            string lastChar= layer.Substring(layer.Length - 1, 1);
            if (layer.Contains(Corner))
            {

                string cornerName = lastChar;
                int rotation = McUsing.RandomNext(0, 1) == 1 ? 120 : -120;
                dto.CornerName = layer + "," + cornerName;
                dto.Rotation = rotation;
            }
            else if (layer.Contains(Center))
            {
                string axis = McUsing.GetRandomSingle(AxisListForEndLessMode, item => item.Equals(lastChar));
                int rotation = McUsing.RandomNext(0, 1) == 1 ? 120 : -120;
                dto.CornerName = layer + "," + axis;
                dto.Rotation = rotation;
            }
            // The dto is added even when neither branch matched, in which case it keeps its
            // default field values.
            dtolist.Add(dto);
     }
        return dtolist;
    }

    #endregion
    /// <summary>
    /// Must be assigned before ExcuteSocketFightInit, which hands this same list to both the
    /// manager and the rotator.
    /// </summary>
    public List<DtoPathOfMc> SockFightInitList { get; set; }

    /// <summary>
    /// Number of moves InitSocketFightRandom generates.
    /// </summary>
    private const int RANDOM_STEPS_NUMBER = 15;

    private const float FloatEqualTolerance = 0.1f;
    /// <summary>
    /// Largest allowed gap, in world units, between a Center piece's distances to the three other
    /// reference corners.
    /// </summary>
    private const float DistanceTolerance = 5f;
    private const float SecondLevelShortDistance = 41.46f;
    private const float SecondLevelLongDIstance = 66.24f;
    private const float HalfCornerDistance = 52.9f;

    /// <summary>
    /// Produces a socket fight scramble of 15 random moves without applying them. The caller is
    /// expected to store it in SockFightInitList.
    /// </summary>
    public List<DtoPathOfMc> InitSocketFightRandom()
    {
        List<DtoPathOfMc> list = new List<DtoPathOfMc>();

        for (int i = 0; i < RANDOM_STEPS_NUMBER; i++)
        {
            
                DtoPathOfMc dtoPathOfMc = RandomRotateUsing();
                list.Add(dtoPathOfMc);

        }
        return list;
    }

    public void ExcuteSocketFightInit(Action onInitFinish = null)
    {
            // Both consumers receive the same list reference, so changing SockFightInitList
            // afterwards affects both.
            mcRotateManager.InitPath_list = SockFightInitList;
        iRotateCorner.InitPathList = SockFightInitList;

            IStaticCalculate iStaticCalculate = mcRotateManager.CreatMineCalculate(mcRotateManager.McRoot);
        // Replays the socket fight moves through a calculator created on McRoot; onInitFinish is
        // forwarded to it.
        iStaticCalculate.InitListRotate(SockFightInitList, onInitFinish);

    }


    private readonly List<string> RandomLevelList;
    /// <summary>
    /// ThreadStatic gives each thread its own lazily created instance through Instance.
    /// </summary>
    [ThreadStatic] private static FreeView_4x4Triangle _instance;

    public static FreeView_4x4Triangle Instance { get { return _instance ?? (_instance = new FreeView_4x4Triangle()); } }

    public FreeView_4x4Triangle()
        : base("mc_4x4_triangle")
    {
        NameListForEndLessMode = new List<string>
        {
           "CenterA",
           "CenterB",
           "CenterC",
           "CenterD",
           "CornerA",
           "CornerB",
           "CornerC",
           "CornerD",

           "Corner2A",
           "Corner2B",
           "Corner2C",
           "Corner2D"
        };
        AxisListForEndLessMode = new List<string>
        {
            "A","B","C","D"
        };
        // Layers a random move may turn; RandomRotateUsing indexes this list with 0 to 2.
        RandomLevelList = new List<string>() { Corner, Corner2, Center };
        _faceGoList = new List<GameObject>();
        mcRotateManager.isMcUDL = true;
    }

    protected override void SetAllRotate()
    {
        ReferenceCornersDic = Mc4x4TriangleCorner.Instance.ReferenceCornersDic;
    }

    /// <summary>
    /// Sets up the level chosen by LevelId. The order matters: scramble, reject a scramble that
    /// already meets the goal, top up the scramble, then register the finish check and the scramble
    /// path.
    /// </summary>
    protected override void _InitLevel()
    {
        JudgeLevelFinish = CheckAllFInish;
        switch (LevelId)
        {
            // Socket fight returns early: it skips the scramble and the already-solved check, and
            // JudgeLevelFinish stays as CheckAllFInish.
            case -1: // sockeFight
                SetAllRotate();
                ClearAllPath();

                initStateJudge = CheckWholeMcFinish;

                // 后台提供数据后，重新初始化列表
                mcRotateManager.Fight_InitMC(McName);

                return;
            case 0: // final Level
                RandomPuzzle();
                initStateJudge = CheckWholeMcFinish;
                break;
            case 1: // first level
                RandomPuzzle();
                initStateJudge = LevelOne;
                break;
            case 2: // second Level
                RandomPuzzle();
                initStateJudge = LevelTwo;
                break;
            case 3: // third level
                RandomPuzzle();

                initStateJudge = LevelThree;
                break;
            case 4: // end level
                RandomPuzzle();

                initStateJudge = CheckWholeMcFinish;
                break;
            default: // wrong
                RandomPuzzle();

                initStateJudge = CheckWholeMcFinish;
                break;
        }
        // A true result means the scramble already satisfies this level's goal, so the level
        // restarts instead of continuing.
        if (initStateJudge())
        {
            RyDebuger.Log("初始化状态不符合要求，重开");
            ReStart();
            return;
        }

        // 确保随机旋转量足够旋转步数
        MessyEnough();

        // From here on, the finish check uses the same criterion chosen for this level rather than
        // the full-puzzle check set above.
        JudgeLevelFinish = () => LevelFinishAndIssueEvent(initStateJudge());

        AddRandomPathToManager();
    }


    /// <summary>
    /// The reference corners are reloaded before the 30 recorded random turns are made, because the
    /// judges measure against them.
    /// </summary>
    public override void RandomPuzzle()
    {
        ClearAllPath();
        SetAllRotate();
        RandomRotate(30);
    }

    private void RandomRotate(int Num = 1)
    {
        for (int i = 0; i < Num; i++)
        {
            DtoPathOfMc dto = RandomRotateUsing();
         
            DoSingleRandomRotate(dto);
        }
    }

    /// <summary>
    /// Applies the move and remembers it in the rotator, and also appends it to PathOfRandom_list
    /// so the scramble is kept as a path.
    /// </summary>
    private void DoSingleRandomRotate(DtoPathOfMc dto)
    {
        iRotateCorner.RotateAndRember(dto);
        PathOfRandom_list.Add(dto);
                
    }

    /// <summary>
    /// Builds one random move. For example, a corner key "B" with a level value L gives the
    /// CornerName "LB,B". The angle is a nonzero factor of RandomIntNoZero(-1, 1) times 120.
    /// </summary>
    private DtoPathOfMc RandomRotateUsing()
    {
        int cornerSelector = McUsing.RandomNext(0, 3);
        string cornerName = RandomCornerList[cornerSelector];
        int levelSelector = McUsing.RandomNext(0, 2);
        string level = RandomLevelList[levelSelector];
        int rotationAngle = McUsing.RandomIntNoZero(-1, 1) * 120;

        string name = string.Format("{0}{1},{1}", level, cornerName);

        return new DtoPathOfMc()
        {
            CornerName = name,
            Rotation = rotationAngle
        };
    }

    /// <summary>
    ///     改变角度与本身对称的外角
    /// </summary>
    private void MessyEnough()
    {
        // For each key, an extra Corner2 turn is added when that layer sits at a multiple of 360°.
        // An extra Corner turn is added when the Corner and Corner2 angles of that key match
        // according to AngleEqual. The comparison uses the CornerDetail fetched before the extra
        // Corner2 step.
        RandomCornerList.ForEach(item =>
        {
            CornerDetail cornerDetail = mcRotateManager.McRotateDictionary[Corner2 + item];
            if (cornerDetail.Rotation%360 == 0)
            {
                // 增加一个旋转 考虑到旋转次数越大越有可能触发bug，
                // 所以旋转角度缩小至+-120°
                DoSingleRandomRotate(CreatDtoPathOfMc(Corner2, item));
                RyDebuger.LogError(string.Format("{0}内角一步", item));
            }
            CornerDetail check = mcRotateManager.McRotateDictionary[Corner + item];
            if (AngleEqual(check.Rotation, cornerDetail.Rotation))
            {
                DoSingleRandomRotate(CreatDtoPathOfMc(Corner, item));
                RyDebuger.LogError(string.Format("{0}外角一步,用于错开内角", item));
            }
        });
    }

    /// <summary>
    /// A Rotation of 0 means pick a random ±120° angle, so an explicit zero turn cannot be
    /// requested.
    /// </summary>
    private DtoPathOfMc CreatDtoPathOfMc(string layer, string key, int Rotation = 0)
    {
        if (Rotation == 0)
        {
            Rotation = McUsing.RandomIntNoZero(-1, 1) * 120;
        }
        string name = string.Format("{0}{1},{1}", layer, key);

        return new DtoPathOfMc()
        {
            CornerName = name,
            Rotation = Rotation
        };
    }

    /// <summary>
    ///     判断完成条件
    /// </summary>
    public override void CheckAllFInish()
    {
        LevelFinishAndIssueEvent(CheckWholeMcFinish());
    }

    /// <summary>
    /// Full-solve test; it returns false at the first failing piece. Corner keys need Rotation %
    /// 360 == 0, so -360 passes while 120 and -120 fail. Center keys, excluding Center2, use the
    /// same equidistance test as SingleCenterJudge. Line and Center2 keys need JudgeDistance to
    /// pass and the "p" up vector to be within 0.01 of (0, 1, 0) on every axis.
    /// </summary>
    private bool CheckWholeMcFinish()
    {
        foreach (KeyValuePair<string, CornerDetail> kvp in mcRotateManager.McRotateDictionary)
        {
            if (kvp.Key.Contains(Corner))
            {
                if (kvp.Value.Rotation % 360 != 0)
                    return false;

            }
            else if (kvp.Key.Contains(Center) && !kvp.Key.Contains(Center2))
            {
                // Strips Center from the key to find its matching reference corner, which is then
                // left out. Distances are measured to the remaining reference corners only.
                string keyName = ReferenceCorner + kvp.Key.Replace(Center, string.Empty);

                List<float> rightPosition = ReferenceCornersDic.Where(rcKvp => !rcKvp.Key.Equals(keyName))
                    .Select(rCkvp => Vector3.Distance(McUsing.GetSonP_Posstion(kvp.Value.Corner), rCkvp.Value.Corner.transform.position))
                    .ToList();

                // Reads the first three distances, so at least three reference corners must remain
                // after the exclusion.
                if (Mathf.Abs(rightPosition[0] - rightPosition[1]) > DistanceTolerance ||
                    Mathf.Abs(rightPosition[1] - rightPosition[2]) > DistanceTolerance)
                    return false;
            }
            else if (kvp.Key.Contains(Line))
            {
                if (!JudgeDistance(kvp.Value.Corner,Line,SecondLevelShortDistance,SecondLevelLongDIstance))
                {
                    return false;
                }

                bool tempResult = true;
                McUsing.ForEach(kvp.Value.Corner.transform.FindChild("p").up, x =>
                {
                    if (!McUsing.FloatEqual(x, 0,.01f))
                        tempResult = false;
                }, y =>
                {
                    if (!McUsing.FloatEqual(y, 1, .01f))
                        tempResult = false;
                }, z =>
                {
                    if (!McUsing.FloatEqual(z, 0, .01f))
                        tempResult = false;
                });
                if (tempResult == false)
                {
                    return false;
                }
            }
            else if (kvp.Key.Contains(Center2))
            {
                if (!JudgeDistance(kvp.Value.Corner, Center2, HalfCornerDistance, HalfCornerDistance))
                {
                    return false;
                }

                bool tempResult = true;
                McUsing.ForEach(kvp.Value.Corner.transform.FindChild("p").up, x =>
                {
                    if (!McUsing.FloatEqual(x, 0, .01f))
                        tempResult = false;
                }, y =>
                {
                    if (!McUsing.FloatEqual(y, 1, .01f))
                        tempResult = false;
                }, z =>
                {
                    if (!McUsing.FloatEqual(z, 0, .01f))
                        tempResult = false;
                });
                if (tempResult == false)
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Restores the solved state without recording anything. It first undoes the player's moves
    /// newest-first, then the manager's initial path newest-first, each with its rotation negated.
    /// For example, init [A+120, B-120] and play [C+120] give C-120, B+120, A-120.
    /// </summary>
    protected override void SolveWholeMC()
    {
        List<DtoPathOfMc> list = new List<DtoPathOfMc>();
        List<DtoPathOfMc> tempList = new List<DtoPathOfMc>();
        tempList.AddRange(PathOfPlay_list);
        tempList.Reverse();
        list.AddRange(tempList);

        tempList.Clear();
        tempList.AddRange(mcRotateManager.ActuallyInitPathList);
        tempList.Reverse();
        list.AddRange(tempList);
        tempList.Clear();

        list.ForEach(t =>
        {
            DtoPathOfMc temp = DtoFactory.CreateDtoPathOfMc(t.CornerName, -t.Rotation);

            iRotateCorner.RotateNoRember(temp);

        });
    }

    protected override void GetInterFace()
    {
        iRotateCorner = Mc4x4TriangleCorner.Instance;
    }

    #region Judge Level


    /// <summary>
    /// Level one goal: every Corner piece must be at a whole multiple of 360°.
    /// </summary>
    private bool LevelOne()
    {
        List<CornerDetail> cornerDetails =
            mcRotateManager.McRotateDictionary.Where(kvp => kvp.Key.Contains(Corner))
                .Select(kvp => kvp.Value)
                .ToList();
        for (int i = 0; i < cornerDetails.Count; i++)
        {
            CornerDetail cd = cornerDetails[i];
            if (cd.Corner.name.Contains(Corner))
            {
                if (cd.Rotation % 360 != 0)
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Level two goal: Corner pieces unrotated and Center2 pieces in place. These are separate ifs,
    /// so a name matching both gets both tests.
    /// </summary>
    private bool LevelTwo()
    {
        List<CornerDetail> cornerDetails =
            mcRotateManager.McRotateDictionary.Where(kvp => kvp.Key.Contains(Center2) || kvp.Key.Contains(Corner))
                .Select(kvp => kvp.Value)
                .ToList();

        for (int i = 0; i < cornerDetails.Count; i++)
        {
            CornerDetail cd = cornerDetails[i];
            if (cd.Corner.name.Contains(Corner))
            {
                if (cd.Rotation % 360 != 0)
                {
                    return false;
                }
            }
            if (cd.Corner.name.Contains(Center2))
            {
                if (!SingleCenter2Judge(cd.Corner))
                    return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Level three goal adds Center pieces. Center2 is tested before Center so that a name
    /// containing both gets the Center2 test only.
    /// </summary>
    private bool LevelThree()
    {
        List<CornerDetail> cornerDetails =
          mcRotateManager.McRotateDictionary.Where(kvp => kvp.Key.Contains(Center) || kvp.Key.Contains(Corner))
              .Select(kvp => kvp.Value)
              .ToList();

        for (int i = 0; i < cornerDetails.Count; i++)
        {
            CornerDetail cd = cornerDetails[i];
            if (cd.Corner.name.Contains(Corner))
            {
                if (cd.Rotation % 360 != 0)
                {
                    return false;
                }
            }
            else if (cd.Corner.name.Contains(Center2))
            {
                if (!SingleCenter2Judge(cd.Corner))
                    return false;
            }
            else if (cd.Corner.name.Contains(Center))
            {
                if (!SingleCenterJudge(cd.Corner))
                {
                    return false;
                }
            }
        }
        return true;
    }

    #region Single Corner Judge

    /// <summary>
    /// Passes when JudgeDistance accepts HalfCornerDistance as both bounds and the "p" child's up
    /// vector is within 0.01 of world up on each axis.
    /// </summary>
    private bool SingleCenter2Judge(GameObject go)
    {
        if (!JudgeDistance(go, Center2, HalfCornerDistance, HalfCornerDistance))
        {
            return false;
        }

        bool tempResult = true;
        McUsing.ForEach(go.transform.FindChild("p").up, x =>
        {
            if (!McUsing.FloatEqual(x, 0, .01f))
                tempResult = false;
        }, y =>
        {
            if (!McUsing.FloatEqual(y, 1, .01f))
                tempResult = false;
        }, z =>
        {
            if (!McUsing.FloatEqual(z, 0, .01f))
                tempResult = false;
        });
        return tempResult;
    }

    /// <summary>
    /// Same orientation test as SingleCenter2Judge, but with the short and long distances of the
    /// second level as bounds.
    /// </summary>
    private bool SingleLineJudge(GameObject go)
    {
        if (!JudgeDistance(go, Line, SecondLevelShortDistance, SecondLevelLongDIstance))
        {
            return false;
        }

        bool tempResult = true;
        McUsing.ForEach(go.transform.FindChild("p").up, x =>
        {
            if (!McUsing.FloatEqual(x, 0, .01f))
                tempResult = false;
        }, y =>
        {
            if (!McUsing.FloatEqual(y, 1, .01f))
                tempResult = false;
        }, z =>
        {
            if (!McUsing.FloatEqual(z, 0, .01f))
                tempResult = false;
        });
        return tempResult;
    }

    /// <summary>
    /// Passes when the piece's "p" position is roughly equidistant from the other reference
    /// corners. For example, distances 50, 53 and 54 pass, since each adjacent gap is at most 5.
    /// Distances 50, 53 and 59 fail.
    /// </summary>
    private bool SingleCenterJudge(GameObject go)
    {
        string keyName = ReferenceCorner + go.name.Replace(Center, string.Empty);

        List<float> rightPosition = ReferenceCornersDic.Where(rcKvp => !rcKvp.Key.Equals(keyName))
            .Select(rCkvp => Vector3.Distance(McUsing.GetSonP_Posstion(go), rCkvp.Value.Corner.transform.position))
            .ToList();

        if (Mathf.Abs(rightPosition[0] - rightPosition[1]) > DistanceTolerance ||
            Mathf.Abs(rightPosition[1] - rightPosition[2]) > DistanceTolerance)
            return false;


        return true;
    }

    #endregion

    #endregion
    
    #region Paint


    /// <summary>
    /// Each entry name is a path under McRoot in the "piece/child" form that GetSingleMaterials
    /// produces.
    /// </summary>
    public override void PaintAllCorner(List<McUsing.CornerMaterals> cornerMateralses)
    {
        cornerMateralses.ForEach(c =>
        {
            MeshRenderer mr = mcRotateManager.McRoot.transform.FindChild(c.name).GetComponent<MeshRenderer>();

            List<Material> materials = new List<Material>();
            c.materals.ForEach(m =>
            {
                // Names containing "_CM" load from the shared mc_common folder; all others load
                // from this puzzle's own folder under McName.
                string preName = m.Contains("_CM") ? "mc_common" : McName;
                string resName = string.Format("Model/rebuild/Materials/{0}/{1}", preName, m);
                Material material = Resources.Load<Material>(m.Contains("_CM") ? "Materials/mc_common/" + m : resName);
                if (material == null)
                    RyDebuger.LogError("找不到" + resName);
                // A material that fails to load is still added, so the slot order stays aligned
                // with the name list.
                materials.Add(material);
            });

            mr.materials = materials.ToArray();
        });
    }

    #endregion

    #region data update

    /// <summary>
    /// Face child objects gathered as a side effect of GetSingleMaterials. It is cleared by
    /// GetAllCornerMaterials and CleanAllData.
    /// </summary>
    private readonly List<GameObject> _faceGoList;

    public override List<McUsing.CornerMaterals> GetAllCornerMaterials()
    {
        _faceGoList.Clear();
        // The cache is cleared first so the base traversal refills it without duplicates.
        return base.GetAllCornerMaterials();
    }

    /// <summary>
    /// Returns one entry per rendered child, skipping the "p" and "base" helper children and
    /// children without a MeshRenderer. Every entry it returns also appends that child to
    /// _faceGoList.
    /// </summary>
    protected override List<McUsing.CornerMaterals> GetSingleMaterials(GameObject go)
    {
        if (go == null)
        {
            RyDebuger.LogError("传入空值！");
            return new List<McUsing.CornerMaterals>();
        }
        List<McUsing.CornerMaterals> result = new List<McUsing.CornerMaterals>();
        int childCount = go.transform.childCount;
        if (childCount == 0)
        {
            return new List<McUsing.CornerMaterals>();
        }

        for (int i = 0; i < childCount; i++)
        {
            Transform child = go.transform.GetChild(i);
            if (child.name.Equals("p") || child.name.Equals("base"))
            {
                continue;
            }

            MeshRenderer mr = child.gameObject.GetComponent<MeshRenderer>();
            if (mr == null)
                continue;
            // Uses mr.material, which gives the renderer's own material instance. The
            // "piece/child" name is what PaintAllCorner later passes to FindChild.
            McUsing.CornerMaterals cm = new McUsing.CornerMaterals(go.name + "/" + child.name, new Material[]{mr.material});


            result.Add(cm);
            _faceGoList.Add(child.gameObject);
        }
      

        return result;
    }

    /// <summary>
    /// For the puzzle's own name it fills the face cache on first use; the material lists returned
    /// are discarded. It then returns the live list, not a copy.
    /// </summary>
    public override object TryGetData(string key)
    {
        if (key == McName)
        {
            if (_faceGoList.Count == 0)
            {
                foreach (GameObject face in faceMaterialsDictionary.Values)
                {
                    GetSingleMaterials(face);
                }
            }
            return _faceGoList;
        }
        return base.TryGetData(key);
    }
    #endregion

    #region socketfight strict judge

        /// <summary>
        /// Clearing StrictJudgeList makes StrictMcFinishJudge rebuild it on its next call.
        /// </summary>
        protected override void CleanAllData()
        {
            base.CleanAllData();
            _faceGoList.Clear();
            StrictJudgeList.Clear();
        }

    /// <summary>
    /// Builds the list lazily: it caches the "p" objects of Center pieces, excluding Center2. The
    /// judge passes when every cached up vector is within 15° of world up, and an empty cache
    /// passes trivially.
    /// </summary>
    protected override bool StrictMcFinishJudge()
    {
        if (StrictJudgeList.Count == 0)
        {
            StrictJudgeList = mcRotateManager.McRotateDictionary.Values.Where(cd => cd.Corner.name.Contains(Center) && !cd.Corner.name.Contains(Center2))
                                                                        .Select(cd => cd.Corner.transform.FindChild("p").gameObject)
                                                                        .ToList();
        }


        return StrictJudgeList.Select(go => go.transform.up).All(up => Vector3.Angle(up, Vector3.up) < 15f);
    }
    #endregion
}
