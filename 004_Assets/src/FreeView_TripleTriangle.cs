/*
 * Runs a puzzle with eight corners, A to D and A2 to D2, that turn in steps of 120 degrees, plus
 * six line pieces. It scrambles the puzzle, solves it in ordered stages, judges whether it is
 * solved and plays solving hints back as animation. _InitLevel scrambles through RandomPuzzle,
 * which records to PathOfRandom_list, and runs the earlier stages silently, which record to
 * PathOfSolve_list. It then registers the stages in show mode as help actions. In show mode a
 * stage applies its turns and records them to ShowRotate_list and PathOfHelp_list. NextHelpMathod
 * or TempDoNextHelp then rewinds those turns with GoBackRoll so they can be replayed one step at a
 * time through an UpdateList. Every judge and solver reads the line transforms and target points
 * filled by SetAllRotate, so that method must run before any of them.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System;
using Rycommon.Debug;
using Rycommon.Event;
using Velmelor.Extend;
using Implement;
public class FreeView_TripleTriangle : AbsMcFreeViewBase,IMcSocketFight
{
    /// <summary>
    /// Corner names that CreatRandomForEndLess draws from; they are the same eight names as the
    /// constants below.
    /// </summary>
    readonly List<string> RandomUsingNameListForEndLessMode = new List<string>() { "A", "B", "C", "D", "A2", "B2", "C2", "D2" };
    /// <summary>
    /// Each thread sees its own copy of this field, so Instance builds a separate object on every
    /// thread that reads it.
    /// </summary>
    [ThreadStatic]
    private static FreeView_TripleTriangle _instance;
    private const string A = "A";
    private const string B = "B";
    private const string C = "C";
    private const string D = "D";
    private const string A2 = "A2";
    private const string B2 = "B2";
    private const string C2 = "C2";
    private const string D2 = "D2";
    private UpdateList udL;
    /// <summary>
    /// The constructor is private, so Instance is the only way to get an object. It also sets
    /// isMcUDL on the rotate manager before anything else runs.
    /// </summary>
    private FreeView_TripleTriangle() : base("mc_triple_triangle")
    {
        mcRotateManager.isMcUDL = true;
    }
    /// <summary>
    /// Maps an index 0..7 to a corner name so that loops can cycle the corners with i % 8. For
    /// example, i = 9 gives 1, which is A, and i = 8 gives 0, which is D.
    /// </summary>
    readonly Dictionary<int, string> CornerNameIndexDic = new Dictionary<int, string>() { { 1, A }, { 2, B }, { 3, C }, { 0, D }, { 4, A2 }, { 5, B2 }, { 6, C2 }, { 7, D2 } };
    #region//构建组
    /// <summary>
    /// The "p" child of each Line_XY object; its position and up vector are what every line check
    /// measures.
    /// </summary>
    Transform lab, lac, lad, lbc, lbd, lcd;
    /// <summary>
    /// World positions of the lab_p, lac_p and other markers, stored by value, so they reflect the
    /// root's pose at the time SetAllRotate ran. A line piece found within 1 unit of a marker is
    /// taken to sit at that marker's slot.
    /// </summary>
    Vector3 lab_p, lac_p, lad_p, lbc_p, lbd_p, lcd_p; //对边点
    /// <summary>
    /// Scratch value shared by the aligning methods; each corner overwrites it before use, so no
    /// value carries over between corners.
    /// </summary>
    int zRotationForCornerAligning;

    /// <summary>
    /// Builds num independent steps, each a random corner from the list above turned by +120 or
    /// -120. If num is zero or negative, the list comes back empty.
    /// </summary>
    protected override List<Com.Dorvilio.Model.McProtobufMessage.DtoPathOfMc> CreatRandomForEndLess(int num)
    {
        List<Com.Dorvilio.Model.McProtobufMessage.DtoPathOfMc> list = new List<Com.Dorvilio.Model.McProtobufMessage.DtoPathOfMc>();
        for (int i = 0; i < num; i++)
        {
            Com.Dorvilio.Model.McProtobufMessage.DtoPathOfMc dto = new Com.Dorvilio.Model.McProtobufMessage.DtoPathOfMc();
            dto.CornerName = McUsing.GetRandomSingle(RandomUsingNameListForEndLessMode);
            dto.Rotation = (McUsing.RandomNext(0, 1) == 1) ? 120 : -120;
            list.Add(dto);
        }
        return list;
    }

    #region//联机增加
    /// <summary>
    /// Must be assigned before ExcuteSocketFightInit, which hands this same list to both the rotate
    /// manager and the corner interface.
    /// </summary>
    public  List<Com.Dorvilio.Model.McProtobufMessage.DtoPathOfMc> SockFightInitList { get; set; }

    /// <summary>
    /// Gives the rotate manager and iRotateCorner the same initial path so their records agree. It
    /// turns off view rotation and then builds a calculator on the root that applies the list and
    /// calls onInitFinish.
    /// </summary>
    public void ExcuteSocketFightInit(Action onInitFinish = null)
    {
        mcRotateManager.InitPath_list = SockFightInitList;
        iRotateCorner.InitPathList = SockFightInitList;
        IStaticCalculate sta;
        sta = mcRotateManager.CreatMineCalculate(mcRotateManager.McRoot);
        visualManager.isAllowRotateView = false;
        sta.InitListRotate(SockFightInitList, onInitFinish);
    }

    /// <summary>
    /// Produces 21 steps (i runs 0..20 inclusive), so the corners cycle D, A, B, C, A2, B2, C2, D2
    /// and then repeat. Each step gets a rotation from RandomUsing.
    /// </summary>
    public List<Com.Dorvilio.Model.McProtobufMessage.DtoPathOfMc> InitSocketFightRandom()
    {
        List<Com.Dorvilio.Model.McProtobufMessage.DtoPathOfMc> list = new List<Com.Dorvilio.Model.McProtobufMessage.DtoPathOfMc>();
        for (int i = 0; i <= 20; i++)
        {
            list.Add(RandomUsing(CornerNameIndexDic[i % 8]));
        }
        return list;
    }
    #endregion
    public static FreeView_TripleTriangle Instance
    {
        // Created lazily on first access on each thread.
        get { return _instance ?? (_instance = new FreeView_TripleTriangle()); }
    }
    /// <summary>
    /// Queues the four-turn sequence X x, Y y, X -x, Y -y for display (ShowRotate_list) and for
    /// history (PathOfHelp_list). It also applies the turns through iRotateCorner, so the state
    /// moves ahead, and the help player later rewinds it with GoBackRoll before animating.
    /// </summary>
    void ShowRotate(string cornerX, string cornerY, int x, int y)
    {
        ShowRotate_list.Add(DtoFactory.CreateDtoPathOfMc(cornerX, x));
        ShowRotate_list.Add(DtoFactory.CreateDtoPathOfMc(cornerY, y));
        ShowRotate_list.Add(DtoFactory.CreateDtoPathOfMc(cornerX, -x));
        ShowRotate_list.Add(DtoFactory.CreateDtoPathOfMc(cornerY, -y));
        PathOfHelp_list.Add(DtoFactory.CreateDtoPathOfMc(cornerX, x));
        PathOfHelp_list.Add(DtoFactory.CreateDtoPathOfMc(cornerY, y));
        PathOfHelp_list.Add(DtoFactory.CreateDtoPathOfMc(cornerX, -x));
        PathOfHelp_list.Add(DtoFactory.CreateDtoPathOfMc(cornerY, -y));
        iRotateCorner.RotateAndRember(DtoFactory.CreateDtoPathOfMc(cornerX, x));
        iRotateCorner.RotateAndRember(DtoFactory.CreateDtoPathOfMc(cornerY, y));
        iRotateCorner.RotateAndRember(DtoFactory.CreateDtoPathOfMc(cornerX, -x));
        iRotateCorner.RotateAndRember(DtoFactory.CreateDtoPathOfMc(cornerY, -y));
    }

    /// <summary>
    /// Single-turn form of the method above, used for the setup and undo turns around a formula.
    /// </summary>
    void ShowRotate(string cornerX, int x)
    {
        ShowRotate_list.Add(DtoFactory.CreateDtoPathOfMc(cornerX, x));
        PathOfHelp_list.Add(DtoFactory.CreateDtoPathOfMc(cornerX, x));
        iRotateCorner.RotateAndRember(DtoFactory.CreateDtoPathOfMc(cornerX, x));
    }

    /// <summary>
    /// Applies the basic formula X x, Y y, X -x, Y -y. For example, (A2, B2, 120, -120) turns A2
    /// +120, B2 -120, A2 -120 and then B2 +120. Show mode records to the help lists through
    /// iRotateCorner. Silent mode applies through mcRotateManager and appends the four turns to
    /// PathOfSolve_list.
    /// </summary>
    void Formula1_Step(string cornerX, string cornerY, int x, int y, bool IsNeedToShowRotate = false)
    {
        if (IsNeedToShowRotate)
        {
            PathOfHelp_list.Add(DtoFactory.CreateDtoPathOfMc(cornerX, x));
            PathOfHelp_list.Add(DtoFactory.CreateDtoPathOfMc(cornerY, y));
            PathOfHelp_list.Add(DtoFactory.CreateDtoPathOfMc(cornerX, -x));
            PathOfHelp_list.Add(DtoFactory.CreateDtoPathOfMc(cornerY, -y));
            ShowRotate_list.Add(DtoFactory.CreateDtoPathOfMc(cornerX, x));
            ShowRotate_list.Add(DtoFactory.CreateDtoPathOfMc(cornerY, y));
            ShowRotate_list.Add(DtoFactory.CreateDtoPathOfMc(cornerX, -x));
            ShowRotate_list.Add(DtoFactory.CreateDtoPathOfMc(cornerY, -y));
            iRotateCorner.RotateAndRember(DtoFactory.CreateDtoPathOfMc(cornerX, x));
            iRotateCorner.RotateAndRember(DtoFactory.CreateDtoPathOfMc(cornerY, y));
            iRotateCorner.RotateAndRember(DtoFactory.CreateDtoPathOfMc(cornerX, -x));
            iRotateCorner.RotateAndRember(DtoFactory.CreateDtoPathOfMc(cornerY, -y));
        }
        else
        {
            mcRotateManager.RotateAndRember(cornerX, x);
            mcRotateManager.RotateAndRember(cornerY, y);
            mcRotateManager.RotateAndRember(cornerX, -x);
            mcRotateManager.RotateAndRember(cornerY, -y);
            PathOfSolve_list.Add(DtoFactory.CreateDtoPathOfMc(cornerX, x));
            PathOfSolve_list.Add(DtoFactory.CreateDtoPathOfMc(cornerY, y));
            PathOfSolve_list.Add(DtoFactory.CreateDtoPathOfMc(cornerX, -x));
            PathOfSolve_list.Add(DtoFactory.CreateDtoPathOfMc(cornerY, -y));
        }

    }

    /// <summary>
    /// Undoes a silent Formula1_Step by applying its inverse Y y, X x, Y -y, X -x, then pops that
    /// step's four entries from PathOfSolve_list. PathOfSolve_list must hold at least four entries,
    /// or RemoveAt throws.
    /// </summary>
    void Formula1_RollBack(string cornerX, string cornerY, int x, int y)
    {
        mcRotateManager.RotateAndRember(cornerY, y);
        mcRotateManager.RotateAndRember(cornerX, x);
        mcRotateManager.RotateAndRember(cornerY, -y);
        mcRotateManager.RotateAndRember(cornerX, -x);
        PathOfSolve_list.RemoveAt(PathOfSolve_list.Count - 1);
        PathOfSolve_list.RemoveAt(PathOfSolve_list.Count - 1);
        PathOfSolve_list.RemoveAt(PathOfSolve_list.Count - 1);
        PathOfSolve_list.RemoveAt(PathOfSolve_list.Count - 1);
    }
    #endregion

    #region//生成随机组
    /// <summary>
    /// Reloads the transforms, clears the recorded paths and help actions, then applies 20 turns
    /// with i = 1..20. The corners therefore run A..D2, D, A..D2, D, A..D, and each turn is
    /// recorded in PathOfRandom_list.
    /// </summary>
    public override void RandomPuzzle()
    {
        SetAllRotate();
        ClearAllPath();
        LevelHelp_list.Clear();
        for (int i = 1; i <= 20; i++)
        {
            RandomRotate(RandomUsing(CornerNameIndexDic[i % 8]));
        }
    }

    Com.Dorvilio.Model.McProtobufMessage.DtoPathOfMc RandomUsing(string cornerName)
    {
        // Rotation is the nonzero integer from RandomIntNoZero(-2, 2) times 120; a draw of -1, for
        // example, gives -120.
        int rotation = McUsing.RandomIntNoZero(-2, 2) * 120;
        return DtoFactory.CreateDtoPathOfMc(cornerName, rotation);
    }

    void RandomRotate(Com.Dorvilio.Model.McProtobufMessage.DtoPathOfMc dto)
    {
        // Recording before applying keeps PathOfRandom_list in the same order as the turns
        // actually made.
        PathOfRandom_list.Add(dto);
        mcRotateManager.RotateAndRember(dto);
    }
    #endregion

    #region//难度还原组
    void LevelSolve_1()
    {
    }

    /// <summary>
    /// Level N pre-solves stages 1..N-1 silently and leaves stage N for the player; level 2
    /// therefore runs only the first stage.
    /// </summary>
    void LevelSolve_2()
    {
        OneCornerAligning(); //两角对齐
    }

    void LevelSolve_3()
    {
        OneCornerAligning(); //两角对齐
        TwoCornerAligning();
    }

    void LevelSolve_4()
    {
        OneCornerAligning(); //两角对齐
        TwoCornerAligning();
        LAB_Solve();
    }

    void LevelSolve_5()
    {
        OneCornerAligning(); //两角对齐
        TwoCornerAligning();
        LAB_Solve();
        LAC_Solve();
    }

    void LevelSolve_6()
    {
        OneCornerAligning(); //两角对齐
        TwoCornerAligning();
        LAB_Solve();
        LAC_Solve();
        LAD_Solve();
    }

    #endregion

    #region//判断组

    /// <summary>
    /// The puzzle counts as finished only when the small corners, all six lines and the big corners
    /// all pass; the result goes to LevelFinishAndIssueEvent.
    /// </summary>
    public override void CheckAllFInish()
    {
        LevelFinishAndIssueEvent(JudgeCornerRotation() && JudgeLine() && JudgeBigCornerRotation());
    }


    /// <summary>
    /// Level 1's goal: every small corner shows the same angle, modulo 360, as its "2" partner.
    /// </summary>
    private bool LevelJudge_1()
    {
        return CornerEqual();
    }

    /// <summary>
    /// Level 2's goal: the small corners sit at a multiple of 360 and the four big corners share
    /// one angle.
    /// </summary>
    private bool LevelJudge_2()
    {
        return JudgeCornerRotation() && RhombusEqual();
    }

    /// <summary>
    /// Level 3 adds line AB: its p must lie within 1 unit of lab_p and its up vector within 1
    /// degree of world up.
    /// </summary>
    bool LevelJudge_3()
    {
        return JudgeCornerRotation() && JudgeBigCornerRotation()
            && Vector3.Distance(lab_p, lab.transform.position) < 1f && AbsoluteAngle(lab.transform.up, Vector3.up) < 1f;
    }

    /// <summary>
    /// Same as level 3, plus line AC at its own marker and upright.
    /// </summary>
    bool LevelJudge_4()
    {
        return JudgeCornerRotation() && JudgeBigCornerRotation()
            && Vector3.Distance(lab_p, lab.transform.position) < 1f && AbsoluteAngle(lab.transform.up, Vector3.up) < 1f
            && Vector3.Distance(lac_p, lac.transform.position) < 1f && AbsoluteAngle(lac.transform.up, Vector3.up) < 1f;
    }

    /// <summary>
    /// Same as level 4, plus line AD.
    /// </summary>
    bool LevelJudge_5()
    {
        return JudgeCornerRotation() && JudgeBigCornerRotation()
            && Vector3.Distance(lab_p, lab.transform.position) < 1f && AbsoluteAngle(lab.transform.up, Vector3.up) < 1f
            && Vector3.Distance(lac_p, lac.transform.position) < 1f && AbsoluteAngle(lac.transform.up, Vector3.up) < 1f
            && Vector3.Distance(lad_p, lad.transform.position) < 1f && AbsoluteAngle(lad.transform.up, Vector3.up) < 1f;
    }

    /// <summary>
    /// All six lines placed and upright, together with both corner checks; this matches
    /// CheckAllFInish's condition.
    /// </summary>
    bool LevelJudge_6()
    {
        return JudgeCornerRotation() && JudgeBigCornerRotation()
            && Vector3.Distance(lab_p, lab.transform.position) < 1f && AbsoluteAngle(lab.transform.up, Vector3.up) < 1f
            && Vector3.Distance(lac_p, lac.transform.position) < 1f && AbsoluteAngle(lac.transform.up, Vector3.up) < 1f
            && Vector3.Distance(lad_p, lad.transform.position) < 1f && AbsoluteAngle(lad.transform.up, Vector3.up) < 1f
            && Vector3.Distance(lbc_p, lbc.transform.position) < 1f && AbsoluteAngle(lbc.transform.up, Vector3.up) < 1f
            && Vector3.Distance(lbd_p, lbd.transform.position) < 1f && AbsoluteAngle(lbd.transform.up, Vector3.up) < 1f
            && Vector3.Distance(lcd_p, lcd.transform.position) < 1f && AbsoluteAngle(lcd.transform.up, Vector3.up) < 1f;
    }

    /// <summary>
    /// True only when each of the six line pieces is both in its slot (within 1 unit) and upright
    /// (within 1 degree).
    /// </summary>
    bool JudgeLine()
    {
        return Vector3.Distance(lab_p, lab.transform.position) < 1f && AbsoluteAngle(lab.transform.up, Vector3.up) < 1f
            && Vector3.Distance(lac_p, lac.transform.position) < 1f && AbsoluteAngle(lac.transform.up, Vector3.up) < 1f
            && Vector3.Distance(lad_p, lad.transform.position) < 1f && AbsoluteAngle(lad.transform.up, Vector3.up) < 1f
            && Vector3.Distance(lbc_p, lbc.transform.position) < 1f && AbsoluteAngle(lbc.transform.up, Vector3.up) < 1f
            && Vector3.Distance(lbd_p, lbd.transform.position) < 1f && AbsoluteAngle(lbd.transform.up, Vector3.up) < 1f
            && Vector3.Distance(lcd_p, lcd.transform.position) < 1f && AbsoluteAngle(lcd.transform.up, Vector3.up) < 1f;
    }

    /// <summary>
    /// Sums Rotation over every non-line entry whose corner object is named A, B, C or D, then
    /// requires each sum to be a multiple of 360. Entries keyed with "Line_" are skipped. For
    /// example, A entries of 240 and 120 total 360 and pass, and -360 % 360 is 0 in C#, so negative
    /// totals work too.
    /// </summary>
    bool JudgeCornerRotation()
    {
        int ARotation = 0, BRotation = 0, CRotation = 0, DRotation = 0;
        mcRotateManager.McRotateDictionary.Where(kvp => !kvp.Key.Contains("Line_")).Select(kvp => kvp.Value).ToList().ForEach(p =>
        {
            if (p.Corner.name.Equals(A)) { ARotation += p.Rotation; }
            else if (p.Corner.name.Equals(B)) { BRotation += p.Rotation; }
            else if (p.Corner.name.Equals(C)) { CRotation += p.Rotation; }
            else if (p.Corner.name.Equals(D)) { DRotation += p.Rotation; }
        });
        return IsOriginAngle(ARotation) && IsOriginAngle(BRotation) && IsOriginAngle(CRotation) && IsOriginAngle(DRotation);
    }

    /// <summary>
    /// Compares each small corner to its "2" partner with AngleEqual, so 480 and -240 both reduce
    /// to 120 and count as equal.
    /// </summary>
    bool CornerEqual()
    {
        return AngleEqual(GetRotation(A), GetRotation(A2)) && AngleEqual(GetRotation(B), GetRotation(B2)) && AngleEqual(GetRotation(C), GetRotation(C2)) && AngleEqual(GetRotation(D), GetRotation(D2));
    }

    /// <summary>
    /// For level -1 the path starts from the manager's InitPath_list; otherwise it starts with the
    /// scramble followed by the pre-solve. The player's own turns are appended last.
    /// </summary>
    private List<Com.Dorvilio.Model.McProtobufMessage.DtoPathOfMc> GetWholePath()
    {
        List<Com.Dorvilio.Model.McProtobufMessage.DtoPathOfMc> list = new List<Com.Dorvilio.Model.McProtobufMessage.DtoPathOfMc>();
        if (LevelId == -1)
        {
            list.AddRange(mcRotateManager.InitPath_list);
        }
        else
        {
            list.AddRange(PathOfRandom_list);
            list.AddRange(PathOfSolve_list);
        }

        list.AddRange(PathOfPlay_list);
        return list;
    }
    /// <summary>
    /// Each big corner's own rotation must be a multiple of 360.
    /// </summary>
    bool JudgeBigCornerRotation()
    {
        return IsOriginAngle(GetRotation(A2))
            && IsOriginAngle(GetRotation(B2))
            && IsOriginAngle(GetRotation(C2))
            && IsOriginAngle(GetRotation(D2));
    }

    bool IsOriginAngle(int rotation)
    {
        // A multiple of 360 of either sign gives 0: -720 passes, 240 does not.
        return (rotation % 360) == 0;
    }

    bool RhombusEqual()
    {
        // The big corners pass when all four share one angle modulo 360, each checked against A2.
        int ARotation = GetRotation(A2), BRotation = GetRotation(B2), CRotation = GetRotation(C2), DRotation = GetRotation(D2);
        return AngleEqual(ARotation, BRotation) && AngleEqual(ARotation, CRotation) && AngleEqual(ARotation, DRotation);
    }

    bool AngleEqual(int rotationA, int rotationB)
    {
        // Brings both angles into [0, 360) before comparing. For example, -480 gives -120 % 360 =
        // -120, then +360 = 240, so -480 equals 240.
        return Mathf.Abs(((rotationA + 360) % 360 + 360) % 360 - ((rotationB + 360) % 360 + 360) % 360) == 0;
    }

    /// <summary>
    /// Reduces a difference to a single turn. The value is first normalized into [0, 360); then 0
    /// maps to 0, anything above 180 maps to -120, and 1..180 maps to 120. For example, a
    /// difference of -120 normalizes to 240 and returns -120.
    /// </summary>
    int SetRotateInRange(int Rotation)
    {
        Rotation = ((Rotation + 360) % 360 + 360) % 360;
        if (Rotation == 0)
        {
            return 0;
        }
        else if (Rotation > 180)
        {
            return -120;
        }
        else
        {
            return 120;
        }
    }
    #endregion

    #region//解步骤公式
    /// <summary>
    /// For each small corner A..D that differs from its big partner, it turns the small corner by
    /// the difference reduced with SetRotateInRange. For example, with A = 120 and A2 = 0, the
    /// difference 0 - 120 = -120 gives -120, leaving A at 0. Show mode records the turn for the
    /// help player; silent mode appends it to PathOfSolve_list.
    /// </summary>
    void OneCornerAligning(bool IsNeedToShowRotate = false)
    {
        //A角公式
        if (TwoRotateNotEqual(GetRotation("A"), GetRotation(A2)))
        {
            // C# % can be negative here, so the raw difference may fall anywhere in (-720, 720);
            // SetRotateInRange normalizes it before use.
            zRotationForCornerAligning = GetRotation(A2) % 360 - GetRotation("A") % 360;
            zRotationForCornerAligning = SetRotateInRange(zRotationForCornerAligning);
            if (IsNeedToShowRotate)
            {
                ShowRotate_list.Add(DtoFactory.CreateDtoPathOfMc(A, zRotationForCornerAligning));
                PathOfHelp_list.Add(DtoFactory.CreateDtoPathOfMc(A, zRotationForCornerAligning));
                mcRotateManager.RotateAndRember(A, zRotationForCornerAligning);
            }
            else
            {
                mcRotateManager.RotateAndRember(A, zRotationForCornerAligning);
                PathOfSolve_list.Add(DtoFactory.CreateDtoPathOfMc(A, zRotationForCornerAligning));
            }
        }
        //B角公式
        if (TwoRotateNotEqual(GetRotation("B"), GetRotation(B2)))
        {
            zRotationForCornerAligning = GetRotation(B2) % 360 - GetRotation("B") % 360;
            zRotationForCornerAligning = SetRotateInRange(zRotationForCornerAligning);
            if (IsNeedToShowRotate)
            {
                ShowRotate_list.Add(DtoFactory.CreateDtoPathOfMc(B, zRotationForCornerAligning));
                PathOfHelp_list.Add(DtoFactory.CreateDtoPathOfMc(B, zRotationForCornerAligning));
                mcRotateManager.RotateAndRember(B, zRotationForCornerAligning);
            }
            else
            {
                mcRotateManager.RotateAndRember(B, zRotationForCornerAligning);
                PathOfSolve_list.Add(DtoFactory.CreateDtoPathOfMc(B, zRotationForCornerAligning));
            }
        }
        //C角公式
        if (TwoRotateNotEqual(GetRotation("C"), GetRotation(C2)))
        {
            zRotationForCornerAligning = GetRotation(C2) % 360 - GetRotation("C") % 360;
            zRotationForCornerAligning = SetRotateInRange(zRotationForCornerAligning);
            if (IsNeedToShowRotate)
            {
                ShowRotate_list.Add(DtoFactory.CreateDtoPathOfMc(C, zRotationForCornerAligning));
                PathOfHelp_list.Add(DtoFactory.CreateDtoPathOfMc(C, zRotationForCornerAligning));
                mcRotateManager.RotateAndRember(C, zRotationForCornerAligning);
            }
            else
            {
                mcRotateManager.RotateAndRember(C, zRotationForCornerAligning);
                PathOfSolve_list.Add(DtoFactory.CreateDtoPathOfMc(C, zRotationForCornerAligning));
            }
        }
        //D角公式
        if (TwoRotateNotEqual(GetRotation("D"), GetRotation(D2)))
        {
            zRotationForCornerAligning = GetRotation(D2) % 360 - GetRotation("D") % 360;
            zRotationForCornerAligning = SetRotateInRange(zRotationForCornerAligning);
            if (IsNeedToShowRotate)
            {
                PathOfHelp_list.Add(DtoFactory.CreateDtoPathOfMc(D, zRotationForCornerAligning));
                ShowRotate_list.Add(DtoFactory.CreateDtoPathOfMc(D, zRotationForCornerAligning));
                mcRotateManager.RotateAndRember(D, zRotationForCornerAligning);
            }
            else
            {
                mcRotateManager.RotateAndRember(D, zRotationForCornerAligning);
                PathOfSolve_list.Add(DtoFactory.CreateDtoPathOfMc(D, zRotationForCornerAligning));
            }
        }
    }

    /// <summary>
    /// Both angles are normalized into [0, 360) first; for the integer angles used here this is
    /// true exactly when AngleEqual is false.
    /// </summary>
    bool TwoRotateNotEqual(int RotationX, int RotationY)
    {
        return Math.Abs(((RotationX % 360 + 360) % 360) - ((RotationY % 360 + 360) % 360)) >= 1;
    }

    /// <summary>
    /// Turns each big corner back toward 0 using its own rotation modulo 360. It runs after
    /// OneCornerAligning, in the same order as every stage list in this class.
    /// </summary>
    void TwoCornerAligning(bool IsNeedToShowRotate = false)
    {
        //A2角公式
        zRotationForCornerAligning = GetRotation(A2) % 360;
        RotateBaseedOnZRotation(A2, zRotationForCornerAligning, IsNeedToShowRotate);
        //B2角公式
        zRotationForCornerAligning = GetRotation(B2) % 360;
        RotateBaseedOnZRotation(B2, zRotationForCornerAligning, IsNeedToShowRotate);
        //C2角公式
        zRotationForCornerAligning = GetRotation(C2) % 360;
        RotateBaseedOnZRotation(C2, zRotationForCornerAligning, IsNeedToShowRotate);
        //D2角公式
        zRotationForCornerAligning = GetRotation(D2) % 360;
        RotateBaseedOnZRotation(D2, zRotationForCornerAligning, IsNeedToShowRotate);
    }

    /// <summary>
    /// Picks the turn that cancels the given angle. An angle in (-180, 180) is negated (120 gives
    /// -120, -120 gives 120). An angle of 180 or more gets +120 (240 + 120 = 360), and one of -180
    /// or less gets -120 (-240 - 120 = -360). A zero angle adds nothing.
    /// </summary>
    void RotateBaseedOnZRotation(string CornerName, int zrotationForCornerAligning, bool IsNeedToShow = false)
    {
        if (zrotationForCornerAligning != 0)
        {
            Com.Dorvilio.Model.McProtobufMessage.DtoPathOfMc dto = DtoFactory.CreateDtoPathOfMc(CornerName, 0);
            if (zrotationForCornerAligning > -180 && zrotationForCornerAligning < 180)
            {
                dto.Rotation = -zrotationForCornerAligning;
            }
            else if (zrotationForCornerAligning <= -180)
            {
                dto.Rotation = -120;
            }
            else if (zrotationForCornerAligning >= 180)
            {
                dto.Rotation = 120;
            }
            // dto1 carries the same corner and rotation as dto and is the object that actually
            // gets applied.
            Com.Dorvilio.Model.McProtobufMessage.DtoPathOfMc dto1 = DtoFactory.CreateDtoPathOfMc(CornerName, dto.Rotation);
            if (IsNeedToShow)
            {
                ShowRotate_list.Add(dto1);
                PathOfHelp_list.Add(dto1);
                mcRotateManager.RotateAndRember(dto1);
            }
            else
            {
                mcRotateManager.RotateAndRember(dto1);
                PathOfSolve_list.Add(dto);
            }
        }
    }

    /// <summary>
    /// Places and orients line AB. The branch is chosen by where lab's p sits: within 1 unit of
    /// lab_p (in its slot), more than 30 units away (the far slot), or under 25 units away (next to
    /// another line's marker). The method then calls itself until Check_Lab passes, and in show
    /// mode each pass adds more help steps.
    /// </summary>
    void LAB_Solve(bool IsNeedToShowRotate = false)
    {
        if (Vector3.Distance(lab_p, lab.transform.position) < 1f)
        {
            // The piece is in its slot but flipped; the two formulas with A2 turn it upright in
            // place.
            if (Math.Abs(Vector3.Angle(lab.transform.up, Vector3.up)) > 1f)
            {
                Formula1_Step(A2, B2, 120, -120, IsNeedToShowRotate);
                Formula1_Step(A2, C2, -120, 120, IsNeedToShowRotate);
            }
            else
            {
                if (IsNeedToShowRotate)
                {
                    if (ShowRotate_list == null || ShowRotate_list.Count == 0)
                    {
                        DoNextHelp();
                    }
                }
                return;
            }
        }
        else if (Vector3.Distance(lab_p, lab.transform.position) > 30f)
        {
            // Probe: the formula is applied silently so that lab's orientation can be read. If lab
            // ends up flipped, the rollback undoes the probe and the alternative formula is used
            // instead. If lab is upright, silent mode keeps the probe, while show mode rolls it
            // back and replays it through ShowRotate so that it lands in the help lists.
            Formula1_Step(A2, C2, -120, -120);
            if (AbsoluteAngle(lab.transform.up, Vector3.up) > 1f)
            {
                Formula1_RollBack(A2, C2, -120, -120);
                Formula1_Step(A2, D2, 120, 120, IsNeedToShowRotate);
            }
            else
            {
                if (IsNeedToShowRotate)
                {
                    Formula1_RollBack(A2, C2, -120, -120);
                    ShowRotate(A2, C2, -120, -120);
                }
            }
        }
        else if (Vector3.Distance(lab_p, lab.transform.position) < 25f)
        {
            // The line sits at AC's marker; each branch below picks a formula pair by which marker
            // it occupies and uses the same probe-and-rollback pattern.
            if (Vector3.Distance(lac_p, lab.transform.position) < 1f) //左边
            {
                Formula1_Step(B2, C2, 120, -120);
                if (AbsoluteAngle(lab.transform.up, Vector3.up) > 1f)
                {
                    Formula1_RollBack(B2, C2, 120, -120);
                    Formula1_Step(A2, B2, 120, -120, IsNeedToShowRotate);
                }
                else
                {
                    if (IsNeedToShowRotate)
                    {
                        Formula1_RollBack(B2, C2, 120, -120);
                        ShowRotate(B2, C2, 120, -120);
                    }
                }
            }
            else if (Vector3.Distance(lad_p, lab.transform.position) < 1f) //右边
            {
                Formula1_Step(B2, D2, -120, 120);
                if (AbsoluteAngle(lab.transform.up, Vector3.up) > 1f)
                {
                    Formula1_RollBack(B2, D2, -120, 120);
                    Formula1_Step(A2, B2, -120, 120, IsNeedToShowRotate);
                }
                else
                {
                    if (IsNeedToShowRotate)
                    {
                        Formula1_RollBack(B2, D2, -120, 120);
                        ShowRotate(B2, D2, -120, 120);
                    }
                }
            }
            else if (Vector3.Distance(lbd_p, lab.transform.position) < 1f) //下面
            {
                Formula1_Step(A2, D2, 120, -120);
                if (AbsoluteAngle(lab.transform.up, Vector3.up) > 1f)
                {
                    Formula1_RollBack(A2, D2, 120, -120);
                    Formula1_Step(B2, A2, 120, -120, IsNeedToShowRotate);
                }
                else
                {
                    if (IsNeedToShowRotate)
                    {
                        Formula1_RollBack(A2, D2, 120, -120);
                        ShowRotate(A2, D2, 120, -120);
                    }
                }
            }
            else if (Vector3.Distance(lbc_p, lab.transform.position) < 1f) //右下
            {
                Formula1_Step(A2, C2, -120, 120);
                if (AbsoluteAngle(lab.transform.up, Vector3.up) > 1f)
                {
                    Formula1_RollBack(A2, C2, -120, 120);
                    Formula1_Step(B2, A2, -120, 120, IsNeedToShowRotate);
                }
                else
                {
                    if (IsNeedToShowRotate)
                    {
                        Formula1_RollBack(A2, C2, -120, 120);
                        ShowRotate(A2, C2, -120, 120);
                    }
                }
            }
        }
        // Re-checks both position and orientation; any case that left AB unsolved gets another
        // pass.
        if (!Check_Lab())
        {
            LAB_Solve(IsNeedToShowRotate);
            return;
        }
        else
        {
            if (IsNeedToShowRotate)
            {
                if (ShowRotate_list == null || ShowRotate_list.Count == 0)
                {
                    DoNextHelp();
                }
            }
            return;
        }
    }

    /// <summary>
    /// Places and orients line AC with the same slot tests and probe pattern as LAB_Solve, using
    /// formulas chosen so that line AB, solved earlier, stays in place.
    /// </summary>
    void LAC_Solve(bool IsNeedToShowRotate = false)
    {
        if (Vector3.Distance(lac_p, lac.transform.position) < 1f)
        {
            if (AbsoluteAngle(lac.transform.up, Vector3.up) > 1f)
            {
                // In the slot but flipped: the formulas C2/D2 and then A2/D2 flip AC in place.
                Formula1_Step(C2, D2, 120, -120, IsNeedToShowRotate);
                Formula1_Step(A2, D2, -120, 120, IsNeedToShowRotate);
            }
            else
            {
                if (IsNeedToShowRotate)
                {
                    if (ShowRotate_list == null || ShowRotate_list.Count == 0)
                    {
                        DoNextHelp();
                    }
                }
                return;
            }
        }
        else if (Vector3.Distance(lac_p, lac.transform.position) > 30f)
        {
            Formula1_Step(A2, D2, -120, -120);
            if (AbsoluteAngle(lac.transform.up, Vector3.up) > 1f)
            {
                Formula1_RollBack(A2, D2, -120, -120);
                Formula1_Step(C2, D2, 120, 120, IsNeedToShowRotate);
            }
            else
            {
                if (IsNeedToShowRotate)
                {
                    Formula1_RollBack(A2, D2, -120, -120);
                    ShowRotate(A2, D2, -120, -120);
                }
            }
        }
        else if (Vector3.Distance(lac_p, lac.transform.position) < 25f)
        {

            //逻辑复盘
            //步骤一，点到达对应位置，判断是否要调整
            //步骤二，不需要调整，那么转动到准确位置，回滚，判断原来的地方是否需要转动刚回滚的角，要的话显示，然后执行完整转角
            //步骤三，需要就执行刚才的转动，而后执行另一个可以转到需要的点的方法
            if (Vector3.Distance(lad_p, lac.transform.position) < 1f) //左边
            {
                Formula1_Step(C2, D2, 120, -120);
                if (AbsoluteAngle(lac.transform.up, Vector3.up) > 1f)
                {
                    Formula1_RollBack(C2, D2, 120, -120);
                    Formula1_Step(A2, C2, 120, -120, IsNeedToShowRotate);
                }
                else
                {
                    if (IsNeedToShowRotate)
                    {
                        Formula1_RollBack(C2, D2, 120, -120);
                        ShowRotate(C2, D2, 120, -120);
                    }
                }
            }
            else if (Vector3.Distance(lcd_p, lac.transform.position) < 1f) //右边
            {
                Formula1_Step(A2, D2, -120, 120);
                if (AbsoluteAngle(lac.transform.up, Vector3.up) > 1f)
                {
                    Formula1_RollBack(A2, D2, -120, 120);
                    Formula1_Step(C2, A2, -120, 120, IsNeedToShowRotate);
                }
                else
                {
                    if (IsNeedToShowRotate)
                    {
                        Formula1_RollBack(A2, D2, -120, 120);
                        ShowRotate(A2, D2, -120, 120);
                    }
                }
            }
            else if (Vector3.Distance(lbc_p, lac.transform.position) < 1f) //右下
            {
                // If the probe leaves AC flipped, the fallback wraps a B2/A2 formula between A2
                // +120 and A2 -120. Those two turns are a setup and its undo, so A2 ends where it
                // started.
                Formula1_Step(C2, A2, 120, 120);
                if (AbsoluteAngle(lac.transform.up, Vector3.up) > 1f)
                {
                    Formula1_RollBack(C2, A2, 120, 120);
                    if (IsNeedToShowRotate)
                    {
                        ShowRotate(A2, 120);
                    }
                    else
                    {
                        mcRotateManager.RotateAndRember(A2, 120);
                        PathOfSolve_list.Add(DtoFactory.CreateDtoPathOfMc(A2, 120));
                    }
                    Formula1_Step(B2, A2, -120, 120, IsNeedToShowRotate);
                    if (IsNeedToShowRotate)
                    {
                        ShowRotate(A2, -120);
                    }
                    else
                    {
                        mcRotateManager.RotateAndRember(A2, -120);
                        PathOfSolve_list.Add(DtoFactory.CreateDtoPathOfMc(A2, -120));
                    }
                }
            }
        }

        //判断当前是否完成
        if (!IsNeedToShowRotate)
        {
            if (Vector3.Distance(lac_p, lac.transform.position) > 1f || AbsoluteAngle(lac.transform.up, Vector3.up) > 1f)
            {
                LAC_Solve(false);
                return;
            }
        }
        if (IsNeedToShowRotate)
        {
            if (!Check_Lac())
            {
                LAC_Solve(true);
                return;
            }
            else
            {
                if (ShowRotate_list == null || ShowRotate_list.Count == 0)
                {
                    DoNextHelp();
                }
            }
        }
    }
    //完成度检查锁死
    void LAD_Solve(bool IsNeedToShowRotate = false)
    {
        if (Vector3.Distance(lad_p, lad.transform.position) < 1f)
        {
            if (AbsoluteAngle(lad.transform.up, Vector3.up) > 1f)
            {
                // The flipped-in-slot case surrounds two formulas with D2 -120 and D2 +120, a
                // setup turn and its undo that return D2 to where it started.
                if (IsNeedToShowRotate)
                {
                    ShowRotate(D2, -120);
                }
                else
                {
                    // The silent branch applies this turn through iRotateCorner and still records
                    // it in PathOfSolve_list.
                    iRotateCorner.RotateAndRember(DtoFactory.CreateDtoPathOfMc(D2, -120));
                    PathOfSolve_list.Add(DtoFactory.CreateDtoPathOfMc(D2, -120));
                }
                Formula1_Step(C2, D2, -120, 120, IsNeedToShowRotate);
                Formula1_Step(C2, B2, 120, -120, IsNeedToShowRotate);
                if (IsNeedToShowRotate)
                {
                    ShowRotate(D2, 120);
                }
                else
                {
                    iRotateCorner.RotateAndRember(DtoFactory.CreateDtoPathOfMc(D2, 120));
                    PathOfSolve_list.Add(DtoFactory.CreateDtoPathOfMc(D2, 120));
                }
            }
            else
            {
                if (IsNeedToShowRotate)
                {
                    if (ShowRotate_list == null || ShowRotate_list.Count == 0)
                    {
                        DoNextHelp();
                    }
                }
                return;
            }
        }
        else if (Vector3.Distance(lad_p, lad.transform.position) > 30f)
        {
            Formula1_Step(D2, B2, 120, 120);
            if (AbsoluteAngle(lad.transform.up, Vector3.up) > 1f)
            {
                Formula1_RollBack(D2, B2, 120, 120);
                Formula1_Step(D2, C2, -120, -120, IsNeedToShowRotate);
            }
            else
            {
                if (IsNeedToShowRotate)
                {
                    Formula1_RollBack(D2, B2, 120, 120);
                    ShowRotate(D2, B2, 120, 120);
                }
            }
        }
        else if (Vector3.Distance(lad_p, lad.transform.position) < 25f)
        {

            if (Vector3.Distance(lbd_p, lad.transform.position) < 1f)
            {
                Formula1_Step(D2, B2, 120, 120, IsNeedToShowRotate);
            }
            if (Vector3.Distance(lcd_p, lad.transform.position) < 1f)
            {
                Formula1_Step(D2, C2, -120, -120, IsNeedToShowRotate);
            }
        }
        //判断当前是否完成
        if (!IsNeedToShowRotate)
        {
            if (Vector3.Distance(lad_p, lad.transform.position) > 1f || AbsoluteAngle(lad.transform.up, Vector3.up) > 1f)
            {
                LAD_Solve(false);
                return;
            }
        }
        // Runs in both modes after the silent re-check; it only repeats when line AD is still out
        // of its slot or flipped.
        if (!Check_Lad())
        {
            LAD_Solve(IsNeedToShowRotate);
            return;
        }
        else
        {
            if (IsNeedToShowRotate)
            {
                if (ShowRotate_list == null || ShowRotate_list.Count == 0)
                {
                    DoNextHelp();
                }
            }
        }
    }

    /// <summary>
    /// Finishes the three bottom lines BC, BD and CD. If BC is in its slot, the C2/D2 formula is
    /// applied while BC is flipped or BD or CD is not yet placed and upright; once all three are
    /// correct it calls DoNextHelp and returns.
    /// </summary>
    void L_Bottom_Solve(bool IsNeedToShowRotate = false)
    {
        //根据当前位置判断显示
        if (Vector3.Distance(lbc_p, lbc.transform.position) < 1f)
        {
            if (AbsoluteAngle(lbc.transform.up, Vector3.up) > 1f)
            {
                Formula1_Step(C2, D2, -120, 120, IsNeedToShowRotate);
            }
            else if ((Vector3.Distance(lbd_p, lbd.transform.position) > 1f ||
                Vector3.Distance(lcd_p, lcd.transform.position) > 1f) ||
                (AbsoluteAngle(lbd.transform.up, Vector3.up) > 1f ||
                AbsoluteAngle(lcd.transform.up, Vector3.up) > 1f))
            {
                Formula1_Step(C2, D2, -120, 120, IsNeedToShowRotate);
            }
            else
            {
                DoNextHelp();
                return;
            }
        }
        else if (Vector3.Distance(lbc_p, lbc.transform.position) < 25f)
        {
            // BC sits at CD's marker. Up to three candidate formulas are probed in turn, each
            // judged by whether all three bottom lines end placed and upright; a failed candidate
            // is rolled back before the next is tried. If all three fail, the last formula is
            // applied without a probe.
            if (Vector3.Distance(lcd_p, lbc.transform.position) < 1f)
            {
                Formula1_Step(C2, B2, 120, -120);
                if (AbsoluteAngle(lbc.transform.up, Vector3.up) < 1f && Vector3.Distance(lbd_p, lbd.transform.position) < 1f
                    && Vector3.Distance(lcd_p, lcd.transform.position) < 1f && AbsoluteAngle(lbd.transform.up, Vector3.up) < 1f
                    && AbsoluteAngle(lcd.transform.up, Vector3.up) < 1f)
                {
                    if (IsNeedToShowRotate)
                    {
                        Formula1_RollBack(C2, B2, 120, -120);
                        ShowRotate(C2, B2, 120, -120);
                    }
                }
                else
                {
                    Formula1_RollBack(C2, B2, 120, -120);
                    Formula1_Step(D2, C2, 120, -120);
                    if (AbsoluteAngle(lbc.transform.up, Vector3.up) < 1f && Vector3.Distance(lbd_p, lbd.transform.position) < 1f
                        && Vector3.Distance(lcd_p, lcd.transform.position) < 1f && AbsoluteAngle(lbd.transform.up, Vector3.up) < 1f
                        && AbsoluteAngle(lcd.transform.up, Vector3.up) < 1f)
                    {
                        if (IsNeedToShowRotate)
                        {
                            Formula1_RollBack(D2, C2, 120, -120);
                            ShowRotate(D2, C2, 120, -120);
                        }
                    }
                    else
                    {
                        Formula1_RollBack(D2, C2, 120, -120);
                        Formula1_Step(B2, D2, 120, -120);
                        if (AbsoluteAngle(lbc.transform.up, Vector3.up) < 1f && Vector3.Distance(lbd_p, lbd.transform.position) < 1f
                            && Vector3.Distance(lcd_p, lcd.transform.position) < 1f && AbsoluteAngle(lbd.transform.up, Vector3.up) < 1f
                            && AbsoluteAngle(lcd.transform.up, Vector3.up) < 1f)
                        {
                            if (IsNeedToShowRotate)
                            {
                                Formula1_RollBack(B2, D2, 120, -120);
                                ShowRotate(B2, D2, 120, -120);
                            }
                        }
                        else
                        {
                            Formula1_RollBack(B2, D2, 120, -120);
                            Formula1_Step(D2, B2, -120, 120, IsNeedToShowRotate);
                        }
                    }
                }
            }
            else if (Vector3.Distance(lbd_p, lbc.transform.position) < 1f)
            {
                Formula1_Step(B2, C2, -120, 120);
                if (AbsoluteAngle(lbc.transform.up, Vector3.up) < 1f && Vector3.Distance(lbd_p, lbd.transform.position) < 1f
                    && Vector3.Distance(lcd_p, lcd.transform.position) < 1f && AbsoluteAngle(lbd.transform.up, Vector3.up) < 1f
                    && AbsoluteAngle(lcd.transform.up, Vector3.up) < 1f)
                {
                    if (IsNeedToShowRotate)
                    {
                        Formula1_RollBack(B2, C2, -120, 120);
                        ShowRotate(B2, C2, -120, 120);
                    }
                }
                else
                {
                    Formula1_RollBack(B2, C2, -120, 120);
                    Formula1_Step(D2, B2, -120, 120);
                    if (AbsoluteAngle(lbc.transform.up, Vector3.up) < 1f && Vector3.Distance(lbd_p, lbd.transform.position) < 1f
                        && Vector3.Distance(lcd_p, lcd.transform.position) < 1f && AbsoluteAngle(lbd.transform.up, Vector3.up) < 1f
                        && AbsoluteAngle(lcd.transform.up, Vector3.up) < 1f)
                    {
                        if (IsNeedToShowRotate)
                        {
                            Formula1_RollBack(D2, B2, -120, 120);
                            ShowRotate(D2, B2, -120, 120);
                        }
                    }
                    else
                    {
                        Formula1_RollBack(D2, B2, -120, 120);
                        Formula1_Step(C2, D2, -120, 120);
                        if (AbsoluteAngle(lbc.transform.up, Vector3.up) < 1f && Vector3.Distance(lbd_p, lbd.transform.position) < 1f
                            && Vector3.Distance(lcd_p, lcd.transform.position) < 1f && AbsoluteAngle(lbd.transform.up, Vector3.up) < 1f
                            && AbsoluteAngle(lcd.transform.up, Vector3.up) < 1f)
                        {
                            if (IsNeedToShowRotate)
                            {
                                Formula1_RollBack(C2, D2, -120, 120);
                                ShowRotate(C2, D2, -120, 120);
                            }
                        }
                        else
                        {
                            Formula1_RollBack(C2, D2, -120, 120);
                            Formula1_Step(D2, C2, 120, -120, IsNeedToShowRotate);
                        }
                    }
                }
            }
        }

        // Check_L_Bottom tests lines AB, AC, AD, BD and CD for slot and upright; the method keeps
        // recursing while any of them fails.
        if (!Check_L_Bottom())
        {
            L_Bottom_Solve(IsNeedToShowRotate);
            return;
        }
        else
        {
            if (IsNeedToShowRotate)
            {
                if (ShowRotate_list == null || ShowRotate_list.Count == 0)
                {
                    DoNextHelp();
                }
            }
        }
    }
    #endregion

    #region//初始化组
    /// <summary>
    /// Fetches each line's "p" child and each target marker by exact name under the root, so any
    /// missing name makes FindChild return null and the following call throw. The marker positions
    /// are copied as Vector3 values.
    /// </summary>
    protected override void SetAllRotate()
    {
        lab = mcRotateManager.McRoot.transform.FindChild("Line_AB").FindChild("p");
        lac = mcRotateManager.McRoot.transform.FindChild("Line_AC").FindChild("p");
        lad = mcRotateManager.McRoot.transform.FindChild("Line_AD").FindChild("p");
        lbc = mcRotateManager.McRoot.transform.FindChild("Line_BC").FindChild("p");
        lbd = mcRotateManager.McRoot.transform.FindChild("Line_BD").FindChild("p");
        lcd = mcRotateManager.McRoot.transform.FindChild("Line_CD").FindChild("p");
        lab_p = mcRotateManager.McRoot.transform.FindChild("lab_p").position;
        lac_p = mcRotateManager.McRoot.transform.FindChild("lac_p").position;
        lad_p = mcRotateManager.McRoot.transform.FindChild("lad_p").position;
        lbc_p = mcRotateManager.McRoot.transform.FindChild("lbc_p").position;
        lbd_p = mcRotateManager.McRoot.transform.FindChild("lbd_p").position;
        lcd_p = mcRotateManager.McRoot.transform.FindChild("lcd_p").position;
    }

    /// <summary>
    /// Configures the level. Levels 1..6 scramble, pre-solve the earlier stages, register the
    /// matching help stages, and set both the finish judge and initStateJudge. Any other id gets
    /// the full help list and a solved-state check.
    /// </summary>
    protected override void _InitLevel()
    {
        switch (LevelId)
        {
            // A network match: the state comes from Fight_InitMC instead of a scramble, and the
            // case returns before the initStateJudge check and AddRandomPathToManager.
            case -1:
                SetAllRotate();
                ClearAllPath();
                mcRotateManager.Fight_InitMC("mc_triple_triangle");
                AddHelpHead();
                AddToLevelHelp(delegate ()
                {
                    OneCornerAligning(true);
                });
                AddToLevelHelp(delegate ()
                {
                    TwoCornerAligning(true);
                });
                AddToLevelHelp(delegate ()
                {
                    LAB_Solve(true);
                });
                AddToLevelHelp(delegate ()
                {
                    LAC_Solve(true);
                });
                AddToLevelHelp(delegate ()
                {
                    LAD_Solve(true);
                });
                AddToLevelHelp(delegate ()
                {
                    L_Bottom_Solve(true);
                });
                this.JudgeLevelFinish = CheckAllFInish;
                return;
            case 1:
                RandomPuzzle();
                LevelSolve_1();
                AddHelpHead();
                AddToLevelHelp(delegate () { OneCornerAligning(true); });
                // Level 1 wins on CornerEqual; initStateJudge restarts the level if that already
                // holds after the scramble.
                JudgeLevelFinish = () => LevelFinishAndIssueEvent(CornerEqual());
                initStateJudge = LevelJudge_1;
                JudgeMessyEnough();
                break;
            case 2:
                RandomPuzzle();
                LevelSolve_2();
                AddHelpHead();
                AddToLevelHelp(delegate () { OneCornerAligning(true); });
                AddToLevelHelp(delegate () { TwoCornerAligning(true); });
                this.JudgeLevelFinish = () => LevelFinishAndIssueEvent(LevelJudge_2());
                // Restarts when the pre-solve did not reach level 1's goal or level 2's goal
                // already holds. Levels 3..6 follow the same pattern with their own judges.
                initStateJudge = () => !LevelJudge_1() || LevelJudge_2();
                // Runs before the initStateJudge check, so a big corner left at 0 by the scramble
                // is turned first.
                Corner2Messy();
                break;
            case 3:
                RandomPuzzle();
                LevelSolve_3();
                AddHelpHead();
                AddToLevelHelp(delegate () { OneCornerAligning(true); });
                AddToLevelHelp(delegate () { TwoCornerAligning(true); });
                AddToLevelHelp(delegate () { LAB_Solve(true); });
                this.JudgeLevelFinish = () => LevelFinishAndIssueEvent(LevelJudge_3());
                initStateJudge = () => !LevelJudge_2() || LevelJudge_3();
                break;
            case 4:
                RandomPuzzle();
                LevelSolve_4();
                AddHelpHead();
                AddToLevelHelp(delegate () { OneCornerAligning(true); });
                AddToLevelHelp(delegate () { TwoCornerAligning(true); });
                AddToLevelHelp(delegate () { LAB_Solve(true); });
                AddToLevelHelp(delegate () { LAC_Solve(true); });
                this.JudgeLevelFinish = () => LevelFinishAndIssueEvent(LevelJudge_4());
                initStateJudge = () => !LevelJudge_3() || LevelJudge_4();
                break;
            case 5:
                RandomPuzzle();
                LevelSolve_5();
                AddHelpHead();
                AddToLevelHelp(delegate () { OneCornerAligning(true); });
                AddToLevelHelp(delegate () { TwoCornerAligning(true); });
                AddToLevelHelp(delegate () { LAB_Solve(true); });
                AddToLevelHelp(delegate () { LAC_Solve(true); });
                AddToLevelHelp(delegate () { LAD_Solve(true); });
                this.JudgeLevelFinish = () => LevelFinishAndIssueEvent(LevelJudge_5());
                initStateJudge = () => !LevelJudge_4() || LevelJudge_5();
                break;
            case 6:
                RandomPuzzle();
                LevelSolve_6();
                AddHelpHead();
                AddToLevelHelp(delegate () { OneCornerAligning(true); });
                AddToLevelHelp(delegate () { TwoCornerAligning(true); });
                AddToLevelHelp(delegate () { LAB_Solve(true); });
                AddToLevelHelp(delegate () { LAC_Solve(true); });
                AddToLevelHelp(delegate () { LAD_Solve(true); });
                AddToLevelHelp(delegate () { L_Bottom_Solve(true); });
                JudgeLevelFinish = () => LevelFinishAndIssueEvent(LevelJudge_6());
                initStateJudge = () => !LevelJudge_5() || LevelJudge_6();
                break;
            default:
                RandomPuzzle();
                AddHelpHead();
                AddToLevelHelp(delegate () { OneCornerAligning(true); });
                AddToLevelHelp(delegate () { TwoCornerAligning(true); });
                AddToLevelHelp(delegate () { LAB_Solve(true); });
                AddToLevelHelp(delegate () { LAC_Solve(true); });
                AddToLevelHelp(delegate () { LAD_Solve(true); });
                AddToLevelHelp(delegate () { L_Bottom_Solve(true); });
                this.JudgeLevelFinish = CheckAllFInish;
                // For other level ids, restarts only if the scramble left the puzzle fully solved;
                // JudgeMessyEnough runs before that check.
                initStateJudge = () => (JudgeCornerRotation() && JudgeBigCornerRotation() && JudgeLine());
                JudgeMessyEnough();
                break;
        }
        // True means the puzzle is unfit for this level, so ReStart regenerates it; only an
        // accepted scramble is passed to AddRandomPathToManager.
        if (initStateJudge())
        {
            RyDebuger.Log("初始化状态不符合要求，重开");
            ReStart();
            return;
        }
        AddRandomPathToManager();
    }
    #endregion

    /// <summary>
    /// Registers all six stages in solving order, matching the full help list used in _InitLevel.
    /// </summary>
    protected override void SetLoadSlotHelp()
    {
        AddHelpHead();
        AddToLevelHelp(delegate () { OneCornerAligning(true); });
        AddToLevelHelp(delegate () { TwoCornerAligning(true); });
        AddToLevelHelp(delegate () { LAB_Solve(true); });
        AddToLevelHelp(delegate () { LAC_Solve(true); });
        AddToLevelHelp(delegate () { LAD_Solve(true); });
        AddToLevelHelp(delegate () { L_Bottom_Solve(true); });
    }
    #region//对称角逆时针随机处理
    /// <summary>
    /// Each big corner (a corner name containing "2") whose rotation is a multiple of 360 gets +120
    /// through RandomRotate, so the extra turn is recorded with the scramble.
    /// </summary>
    void Corner2Messy()
    {
        var CornerNameList = CornerNameIndexDic.Values.ToList();
        // RotateDictionary is indexed by the corner object's name, so corner names double as keys.
        IEnumerable<GameObject> corners = RotateDictionary.Values.Select(v => v.Corner);
        List<GameObject> list = corners.Where(c => CornerNameList.Contains(c.name) && c.name.Contains("2")).ToList();
        list.ForEach(inside =>
        {
            if (RotateDictionary[inside.name].Rotation % 360 == 0)
            {
                Com.Dorvilio.Model.McProtobufMessage.DtoPathOfMc dto = DtoFactory.CreateDtoPathOfMc(inside.name, 120);
                RandomRotate(dto);
                RyDebuger.LogError("第二关转内角");
            }
        });
    }
    #endregion
    #region//判断对角上下层数量
    /// <summary>
    /// Makes sure each big corner is turned and differs from its small partner. For example, if A2
    /// sits at 0 it gets +120; then if A, found by dropping "2" from "A2", is also at 120 it gets
    /// +120 and ends at 240. Every extra turn goes through RandomRotate and is recorded.
    /// </summary>
    void JudgeMessyEnough()
    {
        var CornerNameList = CornerNameIndexDic.Values.ToList();
        IEnumerable<GameObject> corners = RotateDictionary.Values.Select(v => v.Corner);
        List<GameObject> list = corners.Where(c => CornerNameList.Contains(c.name) && c.name.Contains("2")).ToList();
        list.ForEach(inside =>
        {
            if (RotateDictionary[inside.name].Rotation % 360 == 0)
            {
                Com.Dorvilio.Model.McProtobufMessage.DtoPathOfMc dto = DtoFactory.CreateDtoPathOfMc(inside.name, 120);
                RandomRotate(dto);
                RyDebuger.LogError("转内角");
            }
            // Read after the possible turn above, so the comparison sees the updated value.
            int insideRotation = RotateDictionary[inside.name].Rotation;
            string cornerName = inside.name.Replace("2", string.Empty);
            int outsideRotation = RotateDictionary[cornerName].Rotation;
            if (AngleEqual(insideRotation, outsideRotation))
            {
                RyDebuger.LogError("转外角");
                var dtoOutSide = DtoFactory.CreateDtoPathOfMc(cornerName, 120);
                RandomRotate(dtoOutSide);
            }
        });
    }
    #endregion

    /// <summary>
    /// Runs all six stages silently in order, each stage relying on the pieces placed by the ones
    /// before it.
    /// </summary>
    protected override void SolveWholeMC()
    {
        OneCornerAligning(); //两角对齐
        TwoCornerAligning();
        LAB_Solve();
        LAC_Solve();
        LAD_Solve();
        L_Bottom_Solve();
    }

    protected override void DoNextHelp()
    {

    }

    /// <summary>
    /// In its slot within 1 unit and upright within 1 degree; Vector3.Angle returns 0..180 degrees.
    /// </summary>
    bool Check_Lab()
    {
        float changValue = Vector3.Distance(lab_p, lab.transform.position);
        float angleValue = Vector3.Angle(lab.transform.up, Vector3.up);
        return changValue < 1f && Math.Abs(angleValue) < 1f;
    }
    bool Check_Lac()
    {
        float changValue = Vector3.Distance(lac_p, lac.transform.position);
        float angleValue = Vector3.Angle(lac.transform.up, Vector3.up);
        return changValue < 1f && Math.Abs(angleValue) < 1f;
    }

    bool Check_Lad()
    {
        return Vector3.Distance(lad_p, lad.transform.position) < 1f && AbsoluteAngle(lad.transform.up, Vector3.up) < 1f;
    }

    bool Check_L_Bottom()
    {
        return Vector3.Distance(lab_p, lab.transform.position) < 1f && Vector3.Distance(lac_p, lac.transform.position) < 1f
            && Vector3.Distance(lad_p, lad.transform.position) < 1f && Vector3.Distance(lbd_p, lbd.transform.position) < 1f
            && Vector3.Distance(lcd_p, lcd.transform.position) < 1f && AbsoluteAngle(lab.transform.up, Vector3.up) < 1f
            && AbsoluteAngle(lac.transform.up, Vector3.up) < 1f && AbsoluteAngle(lad.transform.up, Vector3.up) < 1f
            && AbsoluteAngle(lbd.transform.up, Vector3.up) < 1f && AbsoluteAngle(lcd.transform.up, Vector3.up) < 1f;
    }

    protected override void GetInterFace()
    {
        // Every iRotateCorner call in this class goes to this shared instance.
        iRotateCorner = Implement.Mc.AbsBaseClass.McTripleTriangleCorner.Instance;
    }

    protected override void CleanAllData()
    {
        base.CleanAllData();
    }
    /// <summary>
    /// Plays the help stages one after another. When paused it only resets the button. Otherwise it
    /// moves to the next stage and invokes it in show mode, which applies the stage's turns and
    /// fills ShowRotate_list. A stage that produced no turns is skipped by recursion. Otherwise
    /// GoBackRoll rewinds the turns and the list is replayed as animation, and the animation's end
    /// callback calls this method again for the following stage.
    /// </summary>
    private void NextHelpMathod()
    {

        if (isHelpPause)
        {
            if (ShowStartOrStop != null)
            {
                ShowStartOrStop(true);
            }
            return;
        }
        HelpActionNumNow++;
        if (LevelHelp_list.Count > HelpActionNumNow)
        {
            LevelHelp_list[HelpActionNumNow].Invoke();
            if (ShowRotate_list.Count == 0)
            {
                RyDebuger.LogError("此公式生成步数为0。下一个");
                NextHelpMathod();
            }
            else
            {
                GoBackRoll(ShowRotate_list);
                // The UpdateList gets its own copy, so clearing ShowRotate_list leaves it free for
                // the next stage.
                List<Com.Dorvilio.Model.McProtobufMessage.DtoPathOfMc> pathOfMcs = new List<Com.Dorvilio.Model.McProtobufMessage.DtoPathOfMc>();
                pathOfMcs.AddRange(ShowRotate_list);
                ShowRotate_list.Clear();
                udL = Velmelor.Frame.RyMonoSingleton<StaticRotateUpdate>.Instance.CreatUL(pathOfMcs, HelpSpeed);
                udL.SetCalBeforeRotate(iRotateCorner.calculateBeforeRotate)
                    .Init()
                    .SetEdgeAction(() =>
                    {
                        isRotating = true;
                    }, () =>
                    {
                        isRotating = false;
                        NextHelpMathod();
                    })
                    .SetEachRotateAction(null, (p) =>
                    {
                        iRotateCorner.DetachChildrens();
                        // Each animated turn is applied to the manager and counted in
                        // StepOfHelpList, which tracks how far playback has gone through
                        // PathOfHelp_list.
                        mcRotateManager.AddRotationByName(p);
                        iRotateCorner.CheckIfOtherRember(p);
                        StepOfHelpList++;
                    })
                    .SetPauseAction(() => isRotating = true, () => isRotating = false);
            }
        }
        else
        {
            NoHelpLeft();
            if (ShowStartOrStop != null)
            {
                ShowStartOrStop(true);
            }//视图转换成显示按钮
        }
    }

    /// <summary>
    /// Undoes the turns in reverse order with negated rotations. For example, [A2 +120, B2 -120]
    /// applies B2 +120 and then A2 -120. The turn count is stored in HelpCountPerFormula_list so
    /// that formula boundaries can be found later.
    /// </summary>
    private void GoBackRoll(List<Com.Dorvilio.Model.McProtobufMessage.DtoPathOfMc> pathOfMcs)
    {
        int stepCount = pathOfMcs.Count - 1;
        RyDebuger.LogError(string.Format("回转{0}步", pathOfMcs.Count));
        for (int i = stepCount; i >= 0; i--)
        {
            iRotateCorner.RotateAndRember(DtoFactory.CreateDtoPathOfMc(pathOfMcs[i].CornerName, -pathOfMcs[i].Rotation));
        }
        HelpCountPerFormula_list.Add(stepCount + 1);
    }
    public override void Help(Action<bool> changeButtonCallBack = null)
    {
        ShowStartOrStop = changeButtonCallBack;
        // Starting at -1 means the first increment in NextHelpMathod selects stage 0.
        HelpActionNumNow = -1;
        NextHelpMathod();
    }
    public override void GoBack()
    {
        base.GoBack();

        // The base GoBack runs first; no step is played while an animation is running.
        if (isRotating) { return; }
        ExecuteHelpStep(HelpDirection.Back);
    }

    /// <summary>
    /// Steps forward one help turn. When every recorded turn has been played, it generates the next
    /// stage through TempDoNextHelp and drops its queued turns so that only one step plays. If
    /// nothing new was produced, or the puzzle is finished, it shows a tip and stops.
    /// </summary>
    public override void GoFront()
    {
        if (isRotating) { return; }
        if (StepOfHelpList >= PathOfHelp_list.Count)
        {
            //调用多遍下一步公式，完成所有步骤
            //调用下一步帮助需要注意状态是否已经完成，因为调用结果中当前小部件会跳回之前显示
            TempDoNextHelp();
            ShowRotate_list.Clear();
            if (mcRotateManager.isFinish || StepOfHelpList >= PathOfHelp_list.Count)
            {
                this.ExIssueEvent(RyEventCode.View_CreateFloatTip, "已经完成该游戏关卡");
                isRotating = false;
                return;
            }
        }

        isHelpGoFormula = false;
        // Queues the single turn at the current step position so that ExecuteHelpStep plays
        // exactly that one turn.
        ShowRotate_list.Add(DtoFactory.CreateDtoPathOfMc(PathOfHelp_list[StepOfHelpList].CornerName, PathOfHelp_list[StepOfHelpList].Rotation));

        if (isRotating) { return; }
        ExecuteHelpStep(HelpDirection.Front);
    }

    /// <summary>
    /// Generates the next stage's turns into PathOfHelp_list and rewinds them without animating, so
    /// that single steps can be played from the history. Empty stages are skipped by recursion.
    /// </summary>
    private void TempDoNextHelp()
    {
        HelpActionNumNow++;
        if (LevelHelp_list.Count > HelpActionNumNow)
        {
            LevelHelp_list[HelpActionNumNow].Invoke();
            if (ShowRotate_list.Count == 0)
            {
                RyDebuger.LogError("此公式生成步数为0。下一个");
                TempDoNextHelp();
            }
            else
            {
                GoBackRoll(ShowRotate_list);
            }
        }
        else
        {
            NoHelpLeft();
            if (ShowStartOrStop != null)
            {
                ShowStartOrStop(true);
            }//视图转换成显示按钮
        }
    }

    public override void SaveHelpPath(List<Com.Dorvilio.Model.McProtobufMessage.DtoPathOfMc> helpList)
    {
        base.SaveHelpPath(helpList);
    }

    /// <summary>
    /// Rewinds to the start of the current formula. StepLeft gives the number of turns; -888 means
    /// there is no earlier formula. For example, with StepAll = 10 and count = 4 it queues the
    /// inverses of entries 9, 8, 7 and 6.
    /// </summary>
    public override void GoBackFormula(Action<bool> changeButtonCallBack = null)
    {
        if (isRotating) { return; }
        int StepAll = StepOfHelpList;
        int count = StepLeft(true);
        if (count == -888)
        {
            this.ExIssueEvent(RyEventCode.View_CreateFloatTip, "没有上一公式了");
            isRotating = false;
            return;
        }

        for (int i = StepAll - 1; i >= StepAll - count; i--)
        {
            ShowRotate_list.Add(DtoFactory.CreateDtoPathOfMc(PathOfHelp_list[i].CornerName, -PathOfHelp_list[i].Rotation));
        }
        //按钮状态转移，现在改为播放状态
        if (ShowStartOrStop != null)
        {
            ShowStartOrStop(false);
        }
        isHelpGoForward = false;
        isHelpPause = false;
        isHelpGoFormula = true;
        if (isRotating) { return; }
        ExecuteHelpStep(HelpDirection.Back, AfterShowFormula);
    }

    public override void GoFrontFormula(Action<bool> changeButtonCallBack = null)
    {
        base.GoFrontFormula();
        if (isRotating) { return; }
        ExecuteHelpStep(HelpDirection.Front, AfterShowFormula);
    }

    #region//帮助辅助
    public override void HelpPause()
    {
        base.HelpPause();
        // Expects udL to have been created by a previous animation.
        udL.Pause(false);
    }

    /// <summary>
    /// Resumes playback from StepOfHelpList, throwing if the counter has passed the recorded path.
    /// At the end of the path it either generates the next stage or, in formula-library mode, shows
    /// the finish tip. Otherwise it queues every remaining turn; for example, 12 turns with the
    /// counter at 8 queues GetRange(8, 4).
    /// </summary>
    public override void HelpStart(Action<bool> changeButtonCallBack = null)
    {
        if (isRotating) { return; }
        if (udL != null && udL.isRotating) { return; }

        ShowStartOrStop = changeButtonCallBack;
        isHelpPause = false;
        int PathCount = PathOfHelp_list.Count;
        if (PathCount < StepOfHelpList) { throw new Exception("帮助步数溢出"); }
        if (PathCount == StepOfHelpList)
        {

            if (!mcRotateManager.isFormulaLibrary)
            {
                NextHelpMathod();
                return;
            }
            AfterShowFormula();
            return;
        }

        ShowRotate_list.AddRange(PathOfHelp_list.GetRange(StepOfHelpList, PathCount - StepOfHelpList));
        if (ShowStartOrStop != null)
        {
            ShowStartOrStop(false);
        }
        if (mcRotateManager.isFormulaLibrary)
        {
            ExecuteHelpStep(HelpDirection.Front, AfterShowFormula);
            return;
        }
        else
        {
            // Outside formula-library mode, the end callback carries on into the following help
            // stage.
            ExecuteHelpStep(HelpDirection.Front, NextHelpMathod);
        }
    }

    /// <summary>
    /// Shows the completion tip and resets the button to its play state.
    /// </summary>
    private void AfterShowFormula()
    {
        this.CreateFloatTipView("已经完成该游戏关卡");
        if (ShowStartOrStop != null)
        {
            ShowStartOrStop(true);
        }//视图转换成显示按钮
    }

    /// <summary>
    /// Snapshots and clears ShowRotate_list, then animates the snapshot. Each turn is applied to
    /// the manager and moves StepOfHelpList down or up according to the direction. The edge
    /// callbacks set isRotating, and the end callback runs OnHelpStepFinish. The animation's ID is
    /// saved with the manager.
    /// </summary>
    private void ExecuteHelpStep(HelpDirection helpDirection, Action OnHelpStepFinish = null)
    {
        List<Com.Dorvilio.Model.McProtobufMessage.DtoPathOfMc> pathOfMcs = new List<Com.Dorvilio.Model.McProtobufMessage.DtoPathOfMc>();
        pathOfMcs.AddRange(ShowRotate_list);
        ShowRotate_list.Clear();

        udL = Velmelor.Frame.RyMonoSingleton<StaticRotateUpdate>.Instance.CreatUL(pathOfMcs, HelpSpeed)
            .SetEachRotateAction(null, pathofmc =>
            {
                mcRotateManager.AddRotationByName(pathofmc);
                iRotateCorner.CheckIfOtherRember(pathofmc);
                iRotateCorner.DetachChildrens();
                if (helpDirection == HelpDirection.Back) { StepOfHelpList--; }
                else if (helpDirection == HelpDirection.Front) { StepOfHelpList++; }
            })
            .SetCalBeforeRotate(iRotateCorner.calculateBeforeRotate)
            .SetEdgeAction(
                () => isRotating = true,
                () =>
                {
                    isRotating = false;
                    if (OnHelpStepFinish != null) { OnHelpStepFinish(); }
                })
            .SetPauseAction(() => isRotating = true, () => isRotating = false)
            .Init();
        mcRotateManager.SaveRotateID(udL.ID);
    }

    /// <summary>
    /// Returns how many turns reach the formula boundary in the requested direction, or -888 when
    /// there is none. mStepLeft totals the counts of formulas 0..formulaNext. Example: counts [4,
    /// 6], formulaNext 1 and step 7 give mStepLeft 10; going back returns 6 - 10 + 7 = 3 and going
    /// forward returns 10 - 7 = 3.
    /// </summary>
    protected override int StepLeft(bool IsGoBack = true)
    {
        //负数表示前进到的公式位置
        int formulaNext = JudgeFormulaIndexInList();
        //最小位置，前置判判断，==-1时表示已经按公式正向行进到尽头，==0时表示尚未行进过公式
        //小于0时表示不能退步，肯定没有上一公式
        if (IsGoBack && StepOfHelpList == 0)
        {
            if (formulaNext == 0 || formulaNext == -1)
            {
                return -888;
            }
        }
        //剩余要走的数量
        if (HelpCountPerFormula_list.Count == 0)
        {
            return -888;
        }
        int mStepLeft = 0;
        for (int i = 0; i <= formulaNext; i++)
        {
            mStepLeft += HelpCountPerFormula_list[i];
        }
        //传入参数表示，当前处于步骤尽头，要求往前，表示这是最后一个
        if (IsGoBack == false && formulaNext == HelpCountPerFormula_list.Count - 1 && mStepLeft == StepOfHelpList)
        {
            // Going forward from the last recorded turn generates another stage and recomputes; if
            // the puzzle is finished it returns -888 instead.
            TempDoNextHelp();
            ShowRotate_list.Clear();
            if (mcRotateManager.isFinish) { return -888; }
            return StepLeft(IsGoBack);
        }
        if (IsGoBack)
        {
            // Sitting exactly on a boundary steps back over the whole current formula.
            if (StepOfHelpList - mStepLeft == 0) { return HelpCountPerFormula_list[JudgeFormulaIndexInList()]; }
            return HelpCountPerFormula_list[JudgeFormulaIndexInList()] - mStepLeft + StepOfHelpList;
        }
        else
        {
            if (StepOfHelpList - mStepLeft == 0) { return HelpCountPerFormula_list[JudgeFormulaIndexInList() + 1]; }
            return mStepLeft - StepOfHelpList;
        }
    }
    #endregion

    #region//皮肤组
    /// <summary>
    /// For each entry it finds the child by name and loads each material. Names containing "_CM"
    /// come from the common Materials folder; the rest come from the Model/rebuild path for this
    /// puzzle. A failed load is logged, and null is still added so the material array keeps its
    /// length.
    /// </summary>
    public override void PaintAllCorner(List<McUsing.CornerMaterals> cornerMateralses)
    {
        cornerMateralses.ForEach(c =>
        {
            MeshRenderer render = mcRotateManager.McRoot.transform.FindChild(c.name).GetComponent<MeshRenderer>();
            List<Material> list = new List<Material>();
            c.materals.ForEach(m =>
            {
                var AssetBlock = m.Contains("_CM") ? "mc_common" : McName;
                var mourceAddress = string.Format("Model/rebuild/Materials/{0}/{1}", AssetBlock, m);
                var material = Resources.Load<Material>(m.Contains("_CM") ? "Materials/mc_common/" + m : mourceAddress);

                if (material == null)
                {
                    RyDebuger.LogError("找不到" + mourceAddress);
                }
                list.Add(material);
            });
            render.materials = list.ToArray();
        });
    }
    /// <summary>
    /// Returns an empty list for a null object, an object without a MeshRenderer, or an outside
    /// panel. Otherwise the address is the name's first '_' segment uppercased plus the name,
    /// prefixed with "Line_" when the parent is a line. For example, "ab_x" under a line gives
    /// "Line_AB/ab_x". The object must have a parent.
    /// </summary>
    protected override List<McUsing.CornerMaterals> GetSingleMaterials(GameObject go)
    {
        if (go == null)
        {
            RyDebuger.LogError("传入空值！");
            return new List<McUsing.CornerMaterals>();
        }
        MeshRenderer render = go.transform.GetComponent<MeshRenderer>();
        if (render == null)
        {
            return new List<McUsing.CornerMaterals>();
        }
        string cornerAddress = string.Empty;
        if (go.name.Contains("Outside_panel_"))
        {
            return new List<McUsing.CornerMaterals>();
        }
        if (!go.transform.parent.name.Contains("Line_")) { cornerAddress = go.name.Split('_')[0].ToUpper() + "/" + go.name; }
        else { cornerAddress = "Line_" + go.name.Split('_')[0].ToUpper() + "/" + go.name; }
        McUsing.CornerMaterals ce = new McUsing.CornerMaterals(cornerAddress, render.materials);
        List<McUsing.CornerMaterals> list = new List<McUsing.CornerMaterals>();
        list.Add(ce);
        return list;
    }
    /// <summary>
    /// 普通角都处理好了，现在不需要处理了
    /// </summary>
    public override void ClassicUnActiveOutSidePanel(McUsing.CMList CMList, List<GameObject> SkinGoList)
    {

    }
    public override void ClassicUnActiveOutSidePanel(GameObject go)
    {
    }
    #endregion

    /// <summary>
    /// Scrambles afresh and returns the PathOfRandom_list field itself.
    /// </summary>
    public override List<Com.Dorvilio.Model.McProtobufMessage.DtoPathOfMc> ItemShow()
    {
        RandomPuzzle();
        return PathOfRandom_list;
    }

    protected override bool StrictMcFinishJudge()
    {
        // Applies the same three checks as CheckAllFInish but returns the result without raising
        // the finish event.
        return JudgeCornerRotation() && JudgeLine() && JudgeBigCornerRotation();
    }
}
