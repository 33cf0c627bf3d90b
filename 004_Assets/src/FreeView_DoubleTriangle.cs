/*
 * Runs a four-corner twisting puzzle in free-view mode: it scrambles the corners, judges when the
 * puzzle is solved, and builds and plays back help formulas. Corners A to D turn in multiples of
 * 120 degrees. Scramble turns go through mcRotateManager and are recorded in PathOfRandom_list.
 * Help turns are queued in PathOfHelp_list (the whole plan) and ShowRotate_list (what the next
 * animation plays). Playback hands a copy of ShowRotate_list to StaticRotateUpdate, moves
 * StepOfHelpList on each animated step, and records each formula's length in
 * HelpCountPerFormula_list so StepLeft can find formula boundaries; isRotating, set by the
 * animation callbacks, makes the navigation methods return early.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Com.Dorvilio.Model.McProtobufMessage;
using Implement.Mc;
using AbsBaseClass = Implement.Mc.AbsBaseClass;
using Rycommon.Debug;
using Rycommon.Event;
using Velmelor.Extend;
using Velmelor.Frame;
using UnityEngine;

public class FreeView_DoubleTriangle : Implement.AbsMcFreeViewBase,IMcSocketFight
{
	#region FIELDS

	/// <summary>
	/// Each thread keeps its own _instance, so the lazy Instance getter creates one object per
	/// calling thread.
	/// </summary>
	[ThreadStatic]
	private static FreeView_DoubleTriangle _instance;

	/// <summary>
	/// Corner names used as keys for GetRotation, the rotate manager and DtoPathOfMc; the literal
	/// "A" to "D" keys in the summing dictionaries must match them.
	/// </summary>
	private const string A = "A";
	private const string B = "B";
	private const string C = "C";
	private const string D = "D";

    /// <summary>
    /// Holds whichever update list NextHelpMathod or ExecuteHelpStep created last; HelpPause pauses
    /// only that one.
    /// </summary>
    private UpdateList udL;

    //五个角分布：正、左下(B)、右下(A)、右上(C)、左上(D)
    private readonly Dictionary<int, string> CornerNameIndexDic;

	#endregion

	#region PROPERTIES

	/// <summary>
	/// Must be assigned before ExcuteSocketFightInit, which hands this same list to the manager,
	/// the corner interface and the calculator.
	/// </summary>
	public List<DtoPathOfMc> SockFightInitList { get; set; }

	/// <summary>
	/// Gives the manager and the corner interface the same initial path list, then a calculator
	/// built from McRoot replays it and receives onInitFinish to call.
	/// </summary>
	public void ExcuteSocketFightInit(Action onInitFinish = null)
	{
        mcRotateManager.InitPath_list = SockFightInitList;
        iRotateCorner.InitPathList = SockFightInitList;
        IStaticCalculate cal = mcRotateManager.CreatMineCalculate(mcRotateManager.McRoot);
        cal.InitListRotate(SockFightInitList, onInitFinish);
    }

    //双三角没办法快速等效打乱
    public List<DtoPathOfMc> InitSocketFightRandom()
	{
        // Builds a socket-fight scramble as data only; nothing here rotates the model.
        List<DtoPathOfMc> pathLis = new List<DtoPathOfMc>();
        // With 15 steps and i % 4, corners A, B and C get four turns each (i = 0,4,8,12 for A) and
        // D gets three (3, 7, 11).
        const int wholeStep = 15;
        for (int i = 0; i < wholeStep; i++)
        {
            // The turn is the value from McUsing.RandomIntNoZero(-2, 2) times 120, so it is always
            // a multiple of 120.
            int zRotate = McUsing.RandomIntNoZero(-2, 2) * 120;
            string cornerName = CornerNameIndexDic[i % 4];
            pathLis.Add(DtoFactory.CreateDtoPathOfMc(cornerName, zRotate));
        }


        // Sums the net turn of each corner; names outside A to D are skipped by the ContainsKey
        // check.
        Dictionary<string, int> tempDic = new Dictionary<string, int>()
        {
            {"A",0 },
            {"B",0 },
            {"C",0 },
            {"D",0 }
        };
        pathLis.ForEach(p =>
        {
            if (tempDic.ContainsKey(p.CornerName))
            {
                tempDic[p.CornerName] += p.Rotation;
            }
        });

        //除完所有角，凑足A,B,C,D的角度位360的倍数
        pathLis.AddRange(tempDic.Where(kvp=>(kvp.Value%360==0))
            .Select(kvp=>new { kvp, rotation = McUsing.RandomIntNoZero(-2, 1) * 120 })
            .Select(a=>DtoFactory.CreateDtoPathOfMc(a.kvp.Key,a.rotation)));

        // pathLis now also holds one extra turn for every corner whose net sum was a multiple of
        // 360, including 0. For example, A summing to 360 plus an added -120 leaves A at 240, so
        // that corner no longer starts back at its home orientation.
        return pathLis;
    }

    #endregion

    #region SINGLETRON

    /// <summary>
    /// Creates the instance on first access on the current thread; the constructor is private, so
    /// this is the only way to get one.
    /// </summary>
    public static FreeView_DoubleTriangle Instance {
        get { return _instance ?? (_instance = new FreeView_DoubleTriangle()); }
    }

    /// <summary>
    /// Passes the puzzle name to the base class, which the base uses to set up its managers.
    /// </summary>
    private FreeView_DoubleTriangle() : base("mc_double_triangle")
    {
        // Maps 0 to 3 onto A to D; every index % 4 lookup in this class depends on these four
        // keys.
        CornerNameIndexDic = new Dictionary<int, string>()
        {
            {0 , A},
            {1,B},
            {2,C},
            {3,D }
        };
        mcRotateManager.isMcUDL = false;
    }
    #endregion

    #region OVERRIDE

    /// <summary>
    /// SetAllRotate is empty here, so the scramble starts from whatever state ClearAllPath leaves.
    /// </summary>
    public override void RandomPuzzle()
    {
        SetAllRotate();
        ClearAllPath();

        // Ten turns cycle A,B,C,D,A,B,C,D,A,B, so A and B turn three times and C and D turn twice.
        // Each turn is both recorded and applied at once.
        for (int i = 0; i < 10; i++)
        {
            DtoPathOfMc pathofmc = RandomUsing(i);
            PathOfRandom_list.Add(pathofmc);
            mcRotateManager.RotateAndRember(pathofmc.CornerName, pathofmc.Rotation);
        }
    }

    /// <summary>
    /// 随机方块旋转。允许360倍数旋转（不识别管理类保存）
    /// </summary>
    private DtoPathOfMc RandomUsing(int index, bool isAllowTimesRotation = true)
    {
        // When multiples are not allowed, the turn is fixed at +120. Otherwise it is a random
        // multiple of 120.
        int zRotate = isAllowTimesRotation ? McUsing.RandomIntNoZero(-2, 2) * 120 : 120;
        string cornerName = CornerNameIndexDic[index % 4];
        return DtoFactory.CreateDtoPathOfMc(cornerName, zRotate);
    }

    #region 识别是否为360倍数随机摆放,若是则添加
    /// <summary>
    /// E:3个角，添加以后能出现解决公式，而且不影响其它管理
    /// </summary>
    private void EasyRandomRotate(String name)
    {
        // Appends one random turn for the named corner to the scramble, logs it and applies it
        // immediately.
        int zRotate = McUsing.RandomIntNoZero(-2, 2) * 120;
        PathOfRandom_list.Add(DtoFactory.CreateDtoPathOfMc(name, zRotate));
        RyDebuger.Log(string.Format("{0}角补转{1}度", name, zRotate));
        mcRotateManager.RotateAndRember(name, zRotate);
    }
    #endregion
    /// <summary>
    /// 解决角公式
    /// </summary>
    /// <param name="IsNeedToShowRotate"></param>
    private void LevelSolve_1(bool IsNeedToShowRotate = false)
    {
        //执行方案A

        int rotation = GetRotation(A) % 360;
        // C# % keeps the sign, so rotation lies between -359 and 359. For example, 480 gives 120,
        // SetRotateInRange returns -120, and A ends on 360. A value of 0 makes MoveStep return
        // without doing anything.
        MoveStep(A, SetRotateInRange(rotation), IsNeedToShowRotate);

        // GetRotation is read per corner before that corner's move. In show mode nothing is
        // applied, so each read still sees the unsolved state.
        rotation = GetRotation(B) % 360;
        MoveStep(B, SetRotateInRange(rotation), IsNeedToShowRotate);

        rotation = GetRotation(C) % 360;
        MoveStep(C, SetRotateInRange(rotation), IsNeedToShowRotate);

        rotation = GetRotation(D) % 360;
        MoveStep(D, SetRotateInRange(rotation), IsNeedToShowRotate);

    }

    /// <summary>
    /// 将旋转角限制在-180-180范围内
    /// </summary>
    /// <param name="zRotate"></param>
    /// <returns></returns>
    private int SetRotateInRange(int zRotate)
    {
        // Values strictly between -180 and 180 are simply negated (120 becomes -120). Otherwise
        // the result is +120 or -120 with the sign of the input: 240 plus 120 gives 360, and -240
        // plus -120 gives -360, both multiples of 360. The else branch is only reached for
        // non-zero input, so Math.Abs never divides by zero.
        if (zRotate > -180 && zRotate < 180)
            return -zRotate;
        else
            return 120 * (zRotate / Math.Abs(zRotate));
    }

    /// <summary>
    /// 第二关：
    /// 交换任意两个角，再交换另外任意两个角
    /// </summary>
    private void LevleSolve_2()
    {
        //ban走已摆好的两个角,若不ban仍解出有效
        System.Random rd = new System.Random();
        // rd.Next(0, 3) yields 0, 1 or 2, one of the three exchange pairs in level2Random.
        int start = rd.Next(0, 3);
        int tempStart = start;
        level2Random(start);
        // Redraws until the second pair differs from the first. With three choices this ends
        // quickly.
        while (tempStart == start)
        {
            tempStart = rd.Next(0, 3);
        }
        level2Random(tempStart);
        // Runs the first pair again after the second, so three exchanges are applied in total.
        level2Random(start);
    }

    /// <summary>
    /// 第二关三种情况，timeRandom
    /// </summary>
    /// <param name="num"></param>
    private void level2Random(int num)
    {
        // 0 exchanges B and C, 1 exchanges C and D, and 2 exchanges D and B. Corner A is never
        // touched, and any other value does nothing.
        switch (num)
        {
            case 0:
                FaceExchange_Random(B, C);
                break;
            case 1:
                FaceExchange_Random(C, D);
                break;
            case 2:
                FaceExchange_Random(D, B);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 第一关判胜负
    /// </summary>
    /// <returns></returns>
    private bool LevelJudge_1()
    {
        return CornerEqual();
    }

    /// <summary>
    /// True only when each corner's accumulated rotation is a multiple of 360. Negative totals such
    /// as -360 also pass because % gives 0.
    /// </summary>
    private bool CornerEqual()
    {
        int eA = GetRotation(A);
        int eB = GetRotation(B);
        int eC = GetRotation(C);
        int eD = GetRotation(D);
        return eA % 360 == 0 && eB % 360 == 0 && eC % 360 == 0 && eD % 360 == 0;
    }

    /// <summary>
    /// Each centre marker "av" to "dv" must be farther than 30 (by McUsing.DistanceTo) from its
    /// matching "fa" to "fd" object.
    /// </summary>
    private bool CheckCenterFace()
    {
        return (McUsing.DistanceTo(GetOtherObject("av"), GetOtherObject("fa")) > 30 &&
                McUsing.DistanceTo(GetOtherObject("bv"), GetOtherObject("fb")) > 30 &&
               McUsing.DistanceTo(GetOtherObject("cv"), GetOtherObject("fc")) > 30 &&
                McUsing.DistanceTo(GetOtherObject("dv"), GetOtherObject("fd")) > 30 );
    }

	/// <summary>
	/// 第三关应用
	/// </summary>
	/// <param name="IsNeedToShowRotate"></param>
    private void SolveCenterFace(bool IsNeedToShowRotate = false)
    {
        // Acts only when "av" is within 30 of "fa". It then tests "fb", "fc" and "fd" in that
        // order and does one exchange for the first that is farther than 30. If none is, it does
        // nothing.
        if (McUsing.DistanceTo(GetOtherObject("av"), GetOtherObject("fa")) < 30)
        {
            if (McUsing.DistanceTo(GetOtherObject("av"), GetOtherObject("fb")) > 30)
            {
                // Without show mode the exchange is applied at once. In show mode it is only
                // queued for the help player.
                if (!IsNeedToShowRotate)
                {
                    FaceExchange(C, D);
                }
                else
                {
                    FaceExchange_ShowRotate(C, D);
                }
            }
            else if (McUsing.DistanceTo(GetOtherObject("av"), GetOtherObject("fc")) > 30)
            {
                if (!IsNeedToShowRotate)
                {
                    FaceExchange(B, D);
                }
                else 
                {
                    FaceExchange_ShowRotate(B, D);
                }
            }
            else if (McUsing.DistanceTo(GetOtherObject("av"), GetOtherObject("fd")) > 30)
            {
                if (!IsNeedToShowRotate)
                {
                    FaceExchange(B, C);
                }
                else 
                {
                    FaceExchange_ShowRotate(B, C);
                }
            }
        }
    }

    /// <summary>
    /// Applies the commutator X+120, Y-120, X-120, Y+120 through iRotateCorner and records each
    /// step in PathOfSolve_list. Each corner's net turn is 0, so CornerEqual is unaffected while
    /// the centre faces are exchanged.
    /// </summary>
    private void FaceExchange(string cornerX, string cornerY)
    {
        iRotateCorner.RotateAndRember(DtoFactory.CreateDtoPathOfMc(cornerX, 120));
        PathOfSolve_list.Add(DtoFactory.CreateDtoPathOfMc(cornerX, 120));
        iRotateCorner.RotateAndRember(DtoFactory.CreateDtoPathOfMc(cornerY, -120));
        PathOfSolve_list.Add(DtoFactory.CreateDtoPathOfMc(cornerY, -120));
        iRotateCorner.RotateAndRember(DtoFactory.CreateDtoPathOfMc(cornerX, -120));
        PathOfSolve_list.Add(DtoFactory.CreateDtoPathOfMc(cornerX, -120));
        iRotateCorner.RotateAndRember(DtoFactory.CreateDtoPathOfMc(cornerY, 120));
        PathOfSolve_list.Add(DtoFactory.CreateDtoPathOfMc(cornerY, 120));
    }
    /// <summary>
    /// Same commutator as FaceExchange, but applied through mcRotateManager and recorded as
    /// scramble steps, as level 2 needs.
    /// </summary>
    private void FaceExchange_Random(string cornerX, string cornerY)
    {
        mcRotateManager.RotateAndRember(cornerX, 120);
        PathOfRandom_list.Add(DtoFactory.CreateDtoPathOfMc(cornerX, 120));
        mcRotateManager.RotateAndRember(cornerY, -120);
        PathOfRandom_list.Add(DtoFactory.CreateDtoPathOfMc(cornerY, -120));
        mcRotateManager.RotateAndRember(cornerX, -120);
        PathOfRandom_list.Add(DtoFactory.CreateDtoPathOfMc(cornerX, -120));
        mcRotateManager.RotateAndRember(cornerY, 120);
        PathOfRandom_list.Add(DtoFactory.CreateDtoPathOfMc(cornerY, 120));
    }

    /// <summary>
    /// Queues the commutator without applying it. The full plan goes to PathOfHelp_list and the
    /// next animation's steps go to ShowRotate_list.
    /// </summary>
    private void FaceExchange_ShowRotate(string cornerX, string cornerY)
    {
        //将方案添加进最全的解决方案
        PathOfHelp_list.Add(DtoFactory.CreateDtoPathOfMc(cornerX, 120));
        PathOfHelp_list.Add(DtoFactory.CreateDtoPathOfMc(cornerY, -120));
        PathOfHelp_list.Add(DtoFactory.CreateDtoPathOfMc(cornerX, -120));
        PathOfHelp_list.Add(DtoFactory.CreateDtoPathOfMc(cornerY, 120));

        ShowRotate_list.Add(DtoFactory.CreateDtoPathOfMc(cornerX, 120));
        ShowRotate_list.Add(DtoFactory.CreateDtoPathOfMc(cornerY, -120));
        ShowRotate_list.Add(DtoFactory.CreateDtoPathOfMc(cornerX, -120));
        ShowRotate_list.Add(DtoFactory.CreateDtoPathOfMc(cornerY, 120));
    }

    /// <summary>
    /// The level counts as finished only when both the corner check and the centre-face check pass.
    /// </summary>
    public override void CheckAllFInish()
    {
        LevelFinishAndIssueEvent(CornerEqual() && CheckCenterFace());
    }

    /// <summary>
    /// A zero turn is dropped so the help lists never hold empty steps. Show mode queues the turn;
    /// otherwise it is applied to the manager immediately.
    /// </summary>
    private void MoveStep(string cornerX, int rotation, bool IsNeedToShowRotate = false)
    {
        if (rotation == 0)
            return;
        if (IsNeedToShowRotate)
        {
            ShowRotate_list.Add(DtoFactory.CreateDtoPathOfMc(cornerX, rotation));
            //将方案添加进最全的解决方案
            PathOfHelp_list.Add(DtoFactory.CreateDtoPathOfMc(cornerX, rotation));
        }
        else
        {
            mcRotateManager.RotateAndRember(cornerX, rotation);
        }
    }

    /// <summary>
    /// Intentionally empty; every SetAllRotate call in this class therefore does nothing.
    /// </summary>
    protected override void SetAllRotate()
    {
    }

	/// <summary>
	/// Each case chooses the scramble, the help formulas, the finish judge and initStateJudge. The
	/// shared tail then restarts the level when initStateJudge is true, and otherwise passes the
	/// scramble to the manager.
	/// </summary>
	protected override void _InitLevel()
	{
		switch (LevelId)
		{
			// No scramble here. The whole model is created through Fight_InitMC, and
			// initStateJudge always returns false, so this case never restarts.
			case -1:
				SetAllRotate();
				ClearAllPath();

                //让总mc对象始终保持在游戏中，但隐藏。
                mcRotateManager.Fight_InitMC("mc_double_triangle");

                AddToLevelHelp(() =>
                {
                    LevelSolve_1(true);
                });
                AddToLevelHelp(() =>
                {
                    SolveCenterFace(true);
                });
                JudgeLevelFinish = CheckAllFInish;
				initStateJudge = () => false;
				return;
			// Level 1 judges the corners only, and restarts if the scramble already has every
			// corner at a multiple of 360.
			case 1:
				//第一关
				RandomPuzzle();

				AddToLevelHelp(() =>
				{
					LevelSolve_1(true);
				});
				JudgeLevelFinish = () => { LevelFinishAndIssueEvent(LevelJudge_1()); };
				initStateJudge = LevelJudge_1;

				// Called for its effect of adding a turn to any corner whose scramble nets a
				// multiple of 360; its result is not used.
				if (BanOneStepFInish())
				{
				}
				break;
			// Level 2 scrambles only with the B/C/D exchanges from LevleSolve_2, so it needs both
			// help formulas.
			case 2:
				//第二关
				SetAllRotate();

				ClearAllPath();
				LevleSolve_2();

				AddToLevelHelp(() =>
				{
					LevelSolve_1(true);
				});
				AddToLevelHelp(() =>
				{
					SolveCenterFace(true);
				});

				initStateJudge = () => false;
				JudgeLevelFinish = CheckAllFInish;
				break;
			// initStateJudge is BanOneStepFInish, which adds the extra turns when the tail calls
			// it and always returns false, so this case never restarts.
			case 3:
				RandomPuzzle();
				AddToLevelHelp(() =>
				{
                    LevelSolve_1(true);
                });
				AddToLevelHelp(() =>
				{
					SolveCenterFace(true);
				});
				initStateJudge = BanOneStepFInish;
				JudgeLevelFinish = CheckAllFInish;
				break;
			// Any other level id behaves exactly like level 3.
			default:

				RandomPuzzle();
				AddToLevelHelp(() =>
				{
					LevelSolve_1(true);
				});
				AddToLevelHelp(() =>
				{
					SolveCenterFace(true);
				});
				initStateJudge = BanOneStepFInish;
				JudgeLevelFinish = CheckAllFInish;
				break;
		}
		// Runs after the case has set initStateJudge, so a judge with side effects
		// (BanOneStepFInish) changes the scramble before AddRandomPathToManager sees it.
		if (initStateJudge())
		{
			RyDebuger.Log("初始化不符合、重开");
			ReStart();
		}
		else
		{
			AddRandomPathToManager();
		}
	}

	/// <summary>
	/// Rebuilds the help head and the same two formulas (corners first, then centre faces) used by
	/// most levels.
	/// </summary>
	protected override void SetLoadSlotHelp()
	{
		AddHelpHead();
		AddToLevelHelp(() =>
		{
			LevelSolve_1(true);
		});
		AddToLevelHelp(() =>
		{
			SolveCenterFace(true);
		});
	}
	/// <summary>
	/// Sums PathOfRandom_list per corner and gives one extra random turn to each corner whose sum
	/// is a multiple of 360, including 0. The new turns go into PathOfRandom_list, not tempDic, so
	/// the lazy Where enumeration is not disturbed. It always returns false.
	/// </summary>
	private bool BanOneStepFInish()
	{
		Dictionary<string, int> tempDic = new Dictionary<string, int>()
		{
			{"A",0 },
			{"B",0 },
			{"C",0 },
			{"D",0 }
		};
		PathOfRandom_list.ForEach((p) =>
		{
			if (tempDic.ContainsKey(p.CornerName))
			{
				tempDic[p.CornerName] += p.Rotation;
			}
		});

        foreach (var item in tempDic.Where(kvp=>(kvp.Value % 360 == 0)))
        {
            EasyRandomRotate(item.Key);
        }
        
		return false;
	}

	/// <summary>
	/// Resets HelpActionNumNow to -1 so the following NextHelpMathod call starts at the first
	/// formula.
	/// </summary>
	public override void Help(Action<bool> changeButtonCallBack = null)
	{
        RyDebuger.LogError(HelpCountPerFormula_list.Count);
        // Stored so NextHelpMathod can call it with true once no formula is left.
        ShowStartOrStop = changeButtonCallBack;
		HelpActionNumNow = -1;
		NextHelpMathod();
	}

	/// <summary>
	/// Reverses a path by applying each step negated, from last to first: [A+120, B-120] becomes
	/// B+120 then A-120. The step count is then added to HelpCountPerFormula_list.
	/// </summary>
	private void GoBackRoll(List<DtoPathOfMc> pathOfMcs)
	{
        int actionStep = pathOfMcs.Count - 1;
        RyDebuger.LogError(string.Format("回转{0}步",pathOfMcs.Count));
        for (int i = actionStep; i >= 0; i--)
		{
			iRotateCorner.RotateAndRember(DtoFactory.CreateDtoPathOfMc(pathOfMcs[i].CornerName, -pathOfMcs[i].Rotation));
		}
		HelpCountPerFormula_list.Add(actionStep + 1);
	}

	public override void HelpPause()
	{
		base.HelpPause();
        udL.Pause(false);
	}

	/// <summary>
	/// Advances to the next formula, runs it to fill ShowRotate_list, and plays that list. The end
	/// callback calls this method again, so formulas play one after another until none are left.
	/// </summary>
	private void NextHelpMathod()
    {
		HelpActionNumNow++;
        if (LevelHelp_list.Count > HelpActionNumNow)
		{
			LevelHelp_list[HelpActionNumNow]();
            // A formula that queued nothing (for example, corners already solved) is skipped by
            // recursing to the next one.
            if (ShowRotate_list.Count == 0)
            {
                RyDebuger.LogError("此公式生成步数为0。下一个");
                NextHelpMathod();
                return;
            }
            else
            {
                HelpCountPerFormula_list.Add(ShowRotate_list.Count);

                //当前这一项公式数量
                RyDebuger.LogError("添加" + ShowRotate_list.Count + "项");
                
                // The animation gets a copy, and ShowRotate_list is cleared so the next formula
                // starts from an empty queue.
                List<DtoPathOfMc> prepareformulaList = new List<DtoPathOfMc>();
                prepareformulaList.AddRange(ShowRotate_list);
                ShowRotate_list.Clear();

                // Each animated step detaches children, adds the turn to the manager, lets the
                // corner interface record it, and increases StepOfHelpList by one.
                udL =StaticRotateUpdate.Instance.CreatUL(prepareformulaList, HelpSpeed)
                    .SetCalBeforeRotate(iRotateCorner.calculateBeforeRotate)
                    .Init()
                    .SetEdgeAction(()=> 
                    {
                        isRotating = true;
                    },()=> 
                    {
                        isRotating = false;
                        NextHelpMathod();    
                    })
                    .SetEachRotateAction(null,(p)=> 
                    {
                        iRotateCorner.DetachChildrens();
                        mcRotateManager.AddRotationByName(p);
                        iRotateCorner.CheckIfOtherRember(p);
						StepOfHelpList++;
                        RyDebuger.LogError(string.Format("当前步数：【{0}】",StepOfHelpList));
                    })
                    .SetPauseAction(()=> 
                    {
                        isRotating = true;
                    },()=> 
                    {
                        isRotating = false;
                    });

                // Registers the new update list's ID with the manager.
                mcRotateManager.SaveRotateID(udL.ID);
            }
        }
        else
        {
			// All formulas are used up: NoHelpLeft moves StepOfHelpList to the end of the help
			// path.
			NoHelpLeft();
			if (ShowStartOrStop != null)
			{
				ShowStartOrStop(true);
			}
            return;
        }
    }

    /// <summary>
    /// After base.GoBack, plays whatever ShowRotate_list holds in the Back direction, which lowers
    /// StepOfHelpList by one per step.
    /// </summary>
    public override void GoBack()
    {
        base.GoBack();
        if (!isRotating)
        {
            ExecuteHelpStep(HelpDirection.Back);
        }
    }

    public override void GoFrontFormula(Action<bool> changeButtonCallBack = null)
    {
        ShowStartOrStop = changeButtonCallBack;
        if (isRotating)
            return;
        int indexSave = StepOfHelpList;
        // StepLeft returns a step count or one of two markers: -888 means nothing is left, and
        // -999 means StepLeft has just started a new formula itself.
        int stepLeft = StepLeft(false);
        if (stepLeft == -888)
        {
            this.ExIssueEvent(RyEventCode.View_CreateFloatTip, "已经完成该游戏关卡");
            isRotating = false;
            return;
        }
        else if (stepLeft == -999)
        {
            isHelpGoForward = true;
            if (ShowStartOrStop != null)
            {
                ShowStartOrStop(false);
            }
        }
        else
        {
            // Queues the rest of the current formula from the help path. For example,
            // StepOfHelpList 2 with 2 steps left queues entries 2 and 3.
            for (int i = indexSave; i < indexSave + stepLeft; i++)
            {
                ShowRotate_list.Add(DtoFactory.CreateDtoPathOfMc(PathOfHelp_list[i].CornerName, PathOfHelp_list[i].Rotation));
            }
            if (ShowStartOrStop != null)
            {
                ShowStartOrStop(false);
            }
            isHelpPause = false;
            isHelpGoFormula = true;
            isHelpGoForward = true;
            ExecuteHelpStep(HelpDirection.Front, () =>
            {
                if (ShowStartOrStop != null)
                {
                    ShowStartOrStop(true);
                }
            });
        }
    }

    public override void GoBackFormula(Action<bool> changeButtonCallBack = null)
    {
        ShowStartOrStop = changeButtonCallBack;
        if (isRotating)
            return;
        int indexSave = StepOfHelpList;
        // Queues the finished part of the current formula negated and in reverse order. For
        // example, StepOfHelpList 4 with stepLeft 4 queues entries 3 down to 0.
        int stepLeft = StepLeft(true);//返回上一公式步数

        if (stepLeft == -888)
        {
            this.ExIssueEvent(RyEventCode.View_CreateFloatTip, "没有上一公式了");
            isRotating = false;
            return;
        }
        // Walks back from the step just before StepOfHelpList, negating each rotation so the
        // animation undoes the steps.
        for (int i = indexSave-1; i >= indexSave-stepLeft; i--)
        {
            ShowRotate_list.Add(DtoFactory.CreateDtoPathOfMc(PathOfHelp_list[i].CornerName, -PathOfHelp_list[i].Rotation));
        }
        if (ShowStartOrStop != null)
        {
            ShowStartOrStop(false);
        }
        isHelpGoForward = false;
        isHelpPause = false;
        isHelpGoFormula = true;
        ExecuteHelpStep(HelpDirection.Back, () =>
        {
            if (ShowStartOrStop != null)
            {
                ShowStartOrStop(true);
            } });
    }

    protected override int StepLeft(bool IsGoBack = true)
    {
        // HelpCountPerFormula_list[k] is the length of formula k. indexInlist is the formula the
        // current step belongs to, and -1 leaves temp at 0.
        int indexInlist = JudgeFormulaIndexInList();

        //特判：
        //当前是第一公式且当前公式已走完或等于零时点回退，则返回-888
        if (IsGoBack && StepOfHelpList == 0)
        {
            // At step 0 with the first formula or none, there is nothing to go back to.
            if (indexInlist == 0 || indexInlist == -1)
            {
                return -888;
            }
        }

        if(HelpCountPerFormula_list.Count == 0)
        {
            return -888;
        }

        //针对进度问题，进度的公式移动数总合=PathofHelp应当恢复的状态
        int temp = 0;
        // temp is the help-path position where the current formula ends. For example, counts [4,4]
        // with indexInlist 1 give temp 8.
        for (int i = 0; i <= indexInlist; i++)
        {
            temp += HelpCountPerFormula_list[i];
        }

        //针对MC已走完未生成新公式.
        //或停留在一个公式将走完的时候点前进（应走4步完成减了2，JILL=1且PathofHelp-jilltemp = IntervalRotate点击时走了2步）
        if (!IsGoBack && indexInlist == HelpCountPerFormula_list.Count-1 && temp == StepOfHelpList)
        {
            // At the end of the last known formula, moving forward creates and starts the next
            // formula. The result is -888 if the manager reports the puzzle finished, and -999
            // otherwise.
            NextHelpMathod();

            if (mcRotateManager.isFinish)
            {
                return -888;
            }
            return -999;
        }
        //返回上一公式时定位到所在公式起始位置。（一公式正在走时由3步回退）
        if (IsGoBack)
        {
            // Exactly at the end of a formula, going back undoes that whole formula. Otherwise it
            // undoes only the steps already taken in it: counts [4,4], temp 8 and step 6 give 4 -
            // 8 + 6 = 2.
            if (StepOfHelpList - temp == 0)
            {
                return HelpCountPerFormula_list[JudgeFormulaIndexInList()];
            }
            else
            {
                RyDebuger.LogError(string.Format("溢出：帮助列表长度{0}，判断处于位置{1},temp：{2}，step：{3}",HelpCountPerFormula_list.Count,JudgeFormulaIndexInList(),temp,StepOfHelpList));
                return (HelpCountPerFormula_list[JudgeFormulaIndexInList()] - temp + StepOfHelpList);
            }
        }
        //岔路
        if(StepOfHelpList - temp == 0)
        {
            return HelpCountPerFormula_list[JudgeFormulaIndexInList() + 1];
        }
        else
        {
            return temp - StepOfHelpList;
        }
    }

    private void PlaySelfTrunSoundEffect()
    {

    }

    /// <summary>
    /// Does nothing while an animation runs. Otherwise base.HelpStart runs first, then
    /// ShowRotate_list is played forward and the callback receives true at the end.
    /// </summary>
    public override void HelpStart(Action<bool> changeButtonCallBack = null)
    {
        if (isRotating)
        {
            return;
        }
        base.HelpStart(changeButtonCallBack);
        ExecuteHelpStep(HelpDirection.Front, () =>
        {
            if (changeButtonCallBack != null)
            {
                changeButtonCallBack(true);
            }
        });

    }

    /// <summary>
    /// 执行助手方法
    /// </summary>
    /// <param name="helpDirection">助手旋转方向</param>
    /// <param name="OnHelpStepFinish">执行完动画回调</param>
    private void ExecuteHelpStep(HelpDirection helpDirection, Action OnHelpStepFinish = null)
    {
        // Plays a copy of ShowRotate_list and clears the queue. Each step updates the manager and
        // then moves StepOfHelpList by one in the given direction.
        List<DtoPathOfMc> prepareformulaList = new List<DtoPathOfMc>();
        prepareformulaList.AddRange(ShowRotate_list);
        ShowRotate_list.Clear();

        udL = StaticRotateUpdate.Instance.CreatUL(prepareformulaList, HelpSpeed)
        .SetEachRotateAction(null, (pathofmc) =>
        {
            mcRotateManager.AddRotationByName(pathofmc);
            iRotateCorner.CheckIfOtherRember(pathofmc);
            iRotateCorner.DetachChildrens();
            //减一步
            if (helpDirection == HelpDirection.Back)
            {
                StepOfHelpList--;
            }
            else if (helpDirection == HelpDirection.Front)
            {
                StepOfHelpList++;
            }
            RyDebuger.LogError(string.Format("当前步数：【{0}】", StepOfHelpList));
        })
        .SetCalBeforeRotate(iRotateCorner.calculateBeforeRotate)
        .SetEdgeAction(() =>
        {
            isRotating = true;
        }, () =>
        {
            isRotating = false;
            if (OnHelpStepFinish != null)
            {
                OnHelpStepFinish();
            }
        }).SetPauseAction(() =>
        {
            isRotating = true;
        }, () =>
        {
            isRotating = false;
        }).Init();
               
        mcRotateManager.SaveRotateID(udL.ID);
    }

    /// <summary>
    /// Plays a single help step at StepOfHelpList.
    /// </summary>
    public override void GoFront()
    {
        if (isRotating)
        {
            return;
        }
        //特判：
        if (StepOfHelpList >= PathOfHelp_list.Count)
        {
            NextHelpMathod();
            //解决方案已链接至mcRotate，并显示在助手路径上，此时应当被清掉。
            ShowRotate_list.Clear();
            // If the manager reports the puzzle finished, or the new formula added no steps, there
            // is nothing to play.
            if (mcRotateManager.isFinish || StepOfHelpList >= PathOfHelp_list.Count)
            {
                this.ExIssueEvent(RyEventCode.View_CreateFloatTip, "已经完成该游戏关卡");
                isRotating = false;
                return;
            }
        }
        isHelpGoFormula = false;
        ShowRotate_list.Add(DtoFactory.CreateDtoPathOfMc(PathOfHelp_list[StepOfHelpList].CornerName, PathOfHelp_list[StepOfHelpList].Rotation));
        // Playback only starts when isRotating is still false at this point.
        if(!isRotating)
            ExecuteHelpStep(HelpDirection.Front);
    }

    /// <summary>
    /// Solves in place without queuing: corner turns go through the manager, and the centre
    /// exchange goes through iRotateCorner and PathOfSolve_list.
    /// </summary>
    protected override void SolveWholeMC()
    {
         LevelSolve_1(false);
         SolveCenterFace(false);
    }

    protected override void GetInterFace()
    {
        // Binds the corner interface to the double-triangle corner singleton; iRotateCorner is
        // used throughout the solve and help code.
        iRotateCorner = AbsBaseClass.McDoubleTriangleCorner.Instance;
    }

	/// <summary>
	/// For each entry, finds the child with that name under McRoot and replaces its materials. A
	/// material name containing "_CM" loads from "Materials/mc_common/"; other names load from this
	/// puzzle's folder under "Model/rebuild/Materials/".
	/// </summary>
	public override void PaintAllCorner(List<McUsing.CornerMaterals> cornerMateralses)
	{
		cornerMateralses.ForEach((c) =>
		{
			MeshRenderer mesh = mcRotateManager.McRoot.transform.FindChild(c.name).GetComponent<MeshRenderer>();
			var materials = new List<Material>();
			c.materals.ForEach((m) =>
			{
				Material mat;
				string pathfather = m.Contains("_CM")?("mc_common"):McName;

				string path = (string.Format("Model/rebuild/Materials/{0}/{1}", pathfather, m));
				mat = Resources.Load<Material>(m.Contains("_CM") ? ("Materials/mc_common/" + m) : (path));
				if (mat == null)
				{
					RyDebuger.LogError("找不到" + path);
				}
				// A material that fails to load is logged but still added as null, so the array
				// keeps one slot per name.
				materials.Add(mat);
			});
			mesh.materials = materials.ToArray();
		});
	}

	/// <summary>
	/// Returns an empty list when the object is null or has no MeshRenderer. Otherwise it returns
	/// one entry holding the renderer's materials under a "prefix/name" key.
	/// </summary>
	protected override List<McUsing.CornerMaterals> GetSingleMaterials(GameObject go)
	{
		if (go == null)
		{
			RyDebuger.LogError("传入空值！");
			return new List<McUsing.CornerMaterals>();
		}
		var mesh = go.transform.GetComponent<MeshRenderer>();
		if (mesh == null)
		{
			RyDebuger.LogError(string.Format("get不到MeshRender,传入物体名为：{0}",go.name));
			return new List<McUsing.CornerMaterals>();
		}
		// /是fontrect 不识别
		//_是resource.load找.mat的地址
		string cornerName = string.Empty;
		if (go.name.Contains("center"))
		{
			cornerName = go.name.Split('_')[0] + "/" + go.name;
		}
		else
		{
			// Uses the text before the first '_' in upper case as the folder, for example "b_01"
			// becomes "B/b_01". Names containing "center" keep the prefix as written.
			cornerName = go.name.Split('_')[0].ToUpper() + "/" + go.name;
		}

		var cornerMateral = new McUsing.CornerMaterals(cornerName, mesh.materials);
		var tempList = new List<McUsing.CornerMaterals>();
		tempList.Add(cornerMateral);
		return tempList;
	}

	public override void ClassicUnActiveOutSidePanel(McUsing.CMList CMList, List<GameObject> SkinGoList)
	{

	}

	public override void ClassicUnActiveOutSidePanel(GameObject go)
	{

	}

	/// <summary>
	/// Read only inside this class: NoHelpLeft calls it once in Guide status and then clears it.
	/// </summary>
	public Action GuideNoHelpCallBack { private get; set; }

	protected override void NoHelpLeft()
	{
		// Moves the help position to the end of the help path, so GoFront's end check and StepLeft
		// see that all help has run.
		StepOfHelpList = PathOfHelp_list.Count;
		RyDebuger.Log("没有解决方案，HELP完成");
		if (RyApp.Status == RyAppStatus.Guide && GuideNoHelpCallBack != null)
		{
			GuideNoHelpCallBack();
			GuideNoHelpCallBack = null;
		}
		else
		{
			this.ExIssueEvent(EventCode.Logic_MagicCubeHelpFinish, PathOfHelp_list.Count);
		}
	}

	/// <summary>
	/// A stricter finish that also requires each centre face to point up.
	/// </summary>
	protected override bool StrictMcFinishJudge()
	{
		return (CornerEqual() && CheckCenterFace()) ? CheckCenterIsOriDirection() : false;
	}

	private bool CheckCenterIsOriDirection()
	{
        if (!CheckSingleCenterFaceUp("fa"))
        {
            return false;
        }
        if (!CheckSingleCenterFaceUp("fb"))
        {
            return false;
        }
        if (!CheckSingleCenterFaceUp("fc"))
        {
            return false;
        }
        if (!CheckSingleCenterFaceUp("fd"))
        {
            return false;
        }
        return true;
	}

    private bool CheckSingleCenterFaceUp(string name)
    {
        var tempUp = GetOtherObject(name).transform.up;
        // A face counts as up when its up vector is within 15 degrees of world up.
        return UnityEngine.Vector3.Angle(tempUp, UnityEngine.Vector3.up) < 15;
    }

    /// <summary>
    /// Builds num unapplied +120 turns. Each corner is chosen by McUsing.RandomNext(0, 3), which
    /// RandomUsing maps onto A to D with % 4.
    /// </summary>
    protected override List<DtoPathOfMc> CreatRandomForEndLess(int num)
    {
        List<DtoPathOfMc> lis = new List<DtoPathOfMc>();

        for (int i = 0; i < num; i++)
        {
            var randomNum = McUsing.RandomNext(0, 3);
            var randomPath = RandomUsing(randomNum,false);
            lis.Add(randomPath);
        }
        return lis;
    }
	#endregion
}
