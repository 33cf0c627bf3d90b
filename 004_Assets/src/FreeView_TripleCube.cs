/*
 * Drives a 3x3 cube in free view. It scrambles the cube, builds layer-by-layer solving move lists
 * by reading the world positions of each piece's sticker anchors, checks whether each stage is
 * complete, and animates help playback with single-step and per-formula navigation. Each solver
 * stage adds its moves through JudgeAndAddTwoList, which turns the cube at once through
 * iRotateCorner and records the move either in PathOfSolve_list for instant solving or in the help
 * lists for display. In help mode, DoNextHelp runs one stage, RollBack undoes that stage's instant
 * turns, and a StaticRotateUpdate list replays them with animation before chaining to the next
 * stage. SetAllRotate must run before any stage or check, because it caches the 26 pieces, fills
 * the faceMaterialsDictionary that GetFace reads, and derives AxisX, AxisY and AxisZ from marker
 * objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using static Com.Dorvilio.Model.McProtobufMessage;
using Implement;
using Velmelor.Extend;
using Velmelor.Frame;
using Rycommon.Event;
using Debug = Rycommon.Debug.RyDebuger;
using UnityEngine;

/// <summary>
/// 负责任意三阶魔方操作相关
/// </summary>
public class FreeView_TripleCube : AbsMcFreeViewBase, IMcSocketFight
{
    /// <summary> 实例化对象 </summary>
    [ThreadStatic]
    private static FreeView_TripleCube _instance;
    #region 调用函数相关...
    /// <summary>
    /// Marker positions are copied once in SetAllRotate. RandomPuzzle compares each center's
    /// current sticker anchor against these fixed points, so a marker selects whichever center
    /// happens to sit there at that moment, not a fixed piece.
    /// </summary>
    Vector3 bottom_p;
    Vector3 top_p;
    Vector3 front_p;
    Vector3 back_p;
    Vector3 right_p;
    Vector3 left_p;
    /// <summary>
    /// These are the working face objects used by formula turns. SetAllRotate and DoTopCross point
    /// them at face children of the centers. DoMidSideCorner rewrites TempLeft, TempFront and
    /// TempRight for each middle-layer edge. Later stages, such as DoFish and DoTopSideCorner, read
    /// whatever was assigned last.
    /// </summary>
    GameObject TempTop;
    GameObject TemppBottom;
    GameObject TempFront;
    GameObject TempBack;
    GameObject TempRight;
    GameObject TempLeft;
    /// <summary>
    /// Cached piece objects, named by layer prefix (top, mid, bot) and two digits. SetAllRotate
    /// fills all 26 of them; there is no mid22. The solver reads the world position of the "p"
    /// child under a named face child of these pieces, so each test follows the piece wherever
    /// earlier turns have moved it.
    /// </summary>
    GameObject top11;
    GameObject top12;
    GameObject top13;
    GameObject top21;
    GameObject top22;
    GameObject top23;
    GameObject top31;
    GameObject top32;
    GameObject top33;
    GameObject mid11;
    GameObject mid12;
    GameObject mid21;
    GameObject mid23;
    GameObject mid13;
    GameObject mid31;
    GameObject mid32;
    GameObject mid33;
    GameObject bot11;
    GameObject bot12;
    GameObject bot13;
    GameObject bot21;
    GameObject bot22;
    GameObject bot23;
    GameObject bot31;
    GameObject bot32;
    GameObject bot33;

    Vector3 CurrentAxis;
    /// <summary>
    /// Each axis is the difference between two opposite marker positions (front minus back, left
    /// minus right, top minus bottom), computed in SetAllRotate. The vectors are not normalized
    /// here. They are embedded into move names by string formatting, so their exact values become
    /// part of those names.
    /// </summary>
    public Vector3 AxisZ;
    public Vector3 AxisX;
    public Vector3 AxisY;

    //延时下一步判断列表
    private List<DtoPathOfMc> JudgeAdjustList = new List<DtoPathOfMc>();

    /// <summary>
    /// The animation list most recently created by ExcalHelpList or DoNextHelp. HelpPause pauses
    /// it, and its ID is passed to mcRotateManager.SaveRotateID right after creation.
    /// </summary>
    private UpdateList udL;

    /// <summary>
    /// Matches names that begin with three lowercase letters followed by two digits, such as
    /// "top11" or "bot32". GetSingleMaterials uses it to accept only cube pieces. Only the start of
    /// the name is anchored, so a longer name with that prefix also matches.
    /// </summary>
    private Regex tripleCubeRegex = new Regex("^[a-z][a-z][a-z][0-9][0-9]");

    /// <summary>
    /// This value is read from the McTripleCubeCorner singleton on every access. Position tests use
    /// it for a sticker anchor's coordinates along the axes the sticker does not face. For example,
    /// DoTopFlower looks for a top edge's up-facing anchor at y ≈ UnitDistanceHalfBigger together
    /// with z ≈ UnitDistance.
    /// </summary>
    private int UnitDistance
    {
        get
        {
            return Mc.AbsBaseClass.McTripleCubeCorner.Instance.UnitDistane;
        }
    }

    /// <summary>
    /// The coordinate a sticker anchor has along the axis it faces. An anchor at y ≈
    /// +UnitDistanceHalfBigger faces up, and an anchor at z ≈ -UnitDistanceHalfBigger faces the
    /// side where JudgeYellowInFront expects mid12's face3. Almost every position test accepts a
    /// difference below 1 from these values.
    /// </summary>
    private int UnitDistanceHalfBigger
    {
        get
        {
            return Mc.AbsBaseClass.McTripleCubeCorner.Instance.UnitDistanceHalfBigger;
        }
    }

    /// <summary>
    /// Maps a LevelId to the check that must already hold after _InitLevel pre-solves the earlier
    /// stages. Only keys 2 to 8 exist, so levels -1, 0, 1, 9 and any other value skip that restart
    /// check.
    /// </summary>
    Dictionary<int, LevelJudgeDelegate> stateCheckInitDictionary;

    /// <summary>
    /// The six center transforms, added by SetAllRotate in the order top22, mid12, mid32, mid21,
    /// mid23, bot22. ClearAllPath empties the list, and RandomPuzzle and level -1 call ClearAllPath
    /// before SetAllRotate, so those paths start from an empty list.
    /// </summary>
    List<Transform> AllFaceCenterList = new List<Transform>();

    /// <summary>
    /// Ordered solver stages offered as help; each one takes the show flag. _InitLevel or
    /// SetLoadSlotHelp fills this list, JudgeAndRemoveDo removes stages whose goal already holds,
    /// and CoverListToHelpList wraps the rest into LevelHelp_list.
    /// </summary>
    List<Action<bool>> HelpCoverList = new List<Action<bool>>();

    /// <summary>
    /// Check-and-stage pairs built by InitCoverList. JudgeAndRemoveDo walks them in solving order
    /// to find which stages can be dropped from HelpCoverList.
    /// </summary>
    List<JudgeAndDo> needToRemoveActionList = new List<JudgeAndDo>();


    private void CheckRemoveHelpAction()
    {
        if (JudgeBotFinish())
        {
            
        }

    }


    #endregion

    #region 自由练习向后退步骤


    /// <summary>
    /// Undoes one animated help step. The move at index StepOfHelpList - 1 of PathOfHelp_list is
    /// requested again with its rotation negated. StepOfHelpList only drops by one in the
    /// completion callback, not when the request is made.
    /// </summary>
    public override void GoBack()
    {
        if (isRotating)
        {
            Debug.LogError("上一步无效直接退出");
            return;
        }

        // StepOfHelpList counts the help moves already played, so zero means there is nothing to
        // undo. A floating tip is shown instead.
        if (StepOfHelpList <= 0)
        {
            RyUnityExtend.ExIssueEvent(this, RyEventCode.View_CreateFloatTip, "没有上一步了");
            isRotating = false;
            return;
        }
        Debug.LogError("上一步有效，新增入helpList中的第"+StepOfHelpList+"步");
        isHelpGoForward = false;
        isHelpGoFormula = false;
        DtoPathOfMc M;
        // Example: with StepOfHelpList = 5, entry 4 is replayed with its Rotation negated, so a
        // stored 90 becomes -90. When the turn ends, the step count becomes 4.
        M = DtoFactory.CreateDtoPathOfMc(this.PathOfHelp_list[StepOfHelpList-1].CornerName
                                             , -this.PathOfHelp_list[StepOfHelpList - 1].Rotation);
        iRotateCorner.RequestRotate(M, null, () => { 
            JudgeStepIndexPreEachHelpStep(false);
        }, HelpSpeed);
    }

    /// <summary>
    /// 回退到上一个公式
    /// </summary>
    public override void GoBackFormula(Action<bool> changeButtonCallBack = null)
    {
        // The button callback is stored before the isRotating guard, so it is kept even when the
        // call is then rejected.
        if (changeButtonCallBack != null)
        {
            ShowStartOrStop = changeButtonCallBack;
        }
        if (isRotating)
        {
            return;
        }
        
        // temp keeps the current step so the loop below can count back from it. StepLeft(true)
        // returns how many moves lie between the start of the current formula and this step, or
        // -888 when there is nothing earlier.
        int temp = StepOfHelpList;
        int count = StepLeft(true);
        if (count == -888)
        {
            RyUnityExtend.ExIssueEvent(this, RyEventCode.View_CreateFloatTip, "没有上一公式了");
            isRotating = false;
            return;
        }
        // Collects the inverses of the last count moves, newest first. Example: temp = 7 and count
        // = 3 queue entries 6, 5 and 4 with negated rotations. ExcalHelpList is called with
        // isForward false, so each played turn lowers StepOfHelpList by one.
        for (int i = temp - 1; i >= temp - count; i--)
        {
            ShowRotate_list.Add(DtoFactory.CreateDtoPathOfMc(this.PathOfHelp_list[i].CornerName
                                        , -this.PathOfHelp_list[i].Rotation));
        }

        // The button is switched off while the list plays; the onFinish passed below switches it
        // back on and clears ShowRotate_list.
        if (ShowStartOrStop != null)
        {
            ShowStartOrStop(false);
        }
        isHelpGoForward = false;
        isHelpPause = false;
        isHelpGoFormula = true;

        ExcalHelpList(ShowRotate_list, () => {
            ShowRotate_list.Clear();
            if (ShowStartOrStop != null)
            {
                ShowStartOrStop(true);
            }
        },false);
    }


    /// <summary>
    /// 获取当前剩余步数
    /// </summary>
    /// <returns>如果已在起点还返回-888，如果已在终点-999</returns>
    protected override int StepLeft(bool IsGoBack = true)
    {
        // index is the formula that JudgeFormulaIndexInList reports. temp becomes the running
        // total of HelpCountPerFormula_list up to and including that formula, which is the step
        // number at which that formula ends.
        int index = this.JudgeFormulaIndexInList();
        // Going back at step 0 while the index is 0 or -1 means there is no earlier formula, so
        // the start sentinel -888 is returned.
        if (IsGoBack && StepOfHelpList == 0)
        {
            if (index==0 || index==-1)
            {
                return -888;
            }
        }

        // With no recorded formula lengths, -888 is returned in both directions before any list
        // indexing happens.
        if (this.HelpCountPerFormula_list.Count==0)
        {
            return -888;
        }
        int temp=0;
        // Example: lengths [4, 6, 3] with index 1 give temp = 4 + 6 = 10. With index -1 the loop
        // body never runs and temp stays 0.
        for (int i = 0; i <= index; i++)
        {
            temp = temp + HelpCountPerFormula_list[i];
        }
        
        // Going forward at the end of the last recorded formula: DoNextHelp computes and starts
        // the next stage. The method returns -888 when the manager then reports the puzzle
        // finished; otherwise it returns -999, telling GoFrontFormula that playback has already
        // been handed to DoNextHelp.
        if (!IsGoBack && index == HelpCountPerFormula_list.Count -1
                            && temp == StepOfHelpList)
        {
            this.DoNextHelp();
            if (this.mcRotateManager.isFinish)
            {
                return -888;
            }
            return -999;
        }

        if (IsGoBack)
        {
            // Standing exactly at the end of the formula at index, going back undoes that whole
            // formula, so its full length is returned.
            if (StepOfHelpList- temp ==0 )
            {
                return HelpCountPerFormula_list[JudgeFormulaIndexInList()];
            }
            int n = JudgeFormulaIndexInList();
            Debug.LogError("帮助列表长度" + HelpCountPerFormula_list.Count + "，" + "判断处于位置" + JudgeFormulaIndexInList()
                                             + "," + "temp：" + temp + "，" + "step：" + StepOfHelpList);
            // Otherwise the result is the number of moves already played inside the current
            // formula: length[index] - temp + step equals step minus that formula's first step.
            // With lengths [4, 6, 3], index 1, temp 10 and StepOfHelpList 7, this gives 6 - 10 + 7
            // = 3.
            return HelpCountPerFormula_list[JudgeFormulaIndexInList()] - temp + StepOfHelpList;
        }
        else
        {
            if (StepOfHelpList- temp ==0)
            {
                // At a formula boundary going forward, the next formula's full length is returned.
                // With lengths [4, 6, 3], index 1 and step 10, that length is 3.
                return HelpCountPerFormula_list[JudgeFormulaIndexInList() + 1];
            }
            // Inside a formula going forward, the result is the number of moves left in it. Step 7
            // with temp 10 gives 3.
            return temp - StepOfHelpList;
        }
    }
    #endregion
    #region 自由练习向前进步骤
    /// <summary>
    /// 前进一步
    /// </summary>
    public override void GoFront()
    {
        if (isRotating)
        {
            Debug.LogError("下一步无效直接退出");
            return;
        }
        
        // All recorded help moves have been played. DoNextHelp computes the next stage, and
        // ShowRotate_list is cleared afterwards. If the manager reports finished, or nothing new
        // was appended to PathOfHelp_list, a completion tip is shown and no turn is requested.
        if (StepOfHelpList >= PathOfHelp_list.Count)
        {
            DoNextHelp();
            ShowRotate_list.Clear();
            if (mcRotateManager.isFinish || StepOfHelpList >= PathOfHelp_list.Count)
            {
                RyUnityExtend.ExIssueEvent(this, RyEventCode.View_CreateFloatTip, "已经完成该游戏关卡");
                isRotating = false;
                return;
            }
        }
        isHelpGoForward = true;
        isHelpGoFormula = false;
        DtoPathOfMc corner = null;
        // Plays the move at the current step index exactly as stored. StepOfHelpList rises by one
        // only after the turn completes.
        corner = DtoFactory.CreateDtoPathOfMc(this.PathOfHelp_list[StepOfHelpList].CornerName
                                             , this.PathOfHelp_list[StepOfHelpList].Rotation);
        iRotateCorner.RequestRotate(corner, null, () => { 
            JudgeStepIndexPreEachHelpStep(true);
        }, HelpSpeed);
    }

    /// <summary>
    /// 前进到下一个带有开始的公式
    /// </summary>
    public override void GoFrontFormula(Action<bool> changeButtonCallBack = null)
    {
        if (changeButtonCallBack != null)
        {
            ShowStartOrStop = changeButtonCallBack;
        }
        if (isRotating)
        {
            return;
        }
        
        // temp anchors the loop below. StepLeft(false) returns the moves left before the next
        // formula boundary, -888 when finished, or -999 when it has already started DoNextHelp.
        int temp = StepOfHelpList;
        int count = StepLeft(false);
        if (count == -888)
        {
            RyUnityExtend.ExIssueEvent(this, RyEventCode.View_CreateFloatTip, "已经完成该游戏关卡");
            isRotating = false;
            return;
        }else if (count==-999)
        {
            // For -999, DoNextHelp is already animating the next stage, so this method only
            // switches the button off and returns without building a list.
            isHelpGoForward = true;
            if (ShowStartOrStop != null)
            {
                ShowStartOrStop(false);
            }
            return;
        }
        // Queues the next count moves unchanged. Example: temp = 7 and count = 3 queue entries 7,
        // 8 and 9, and the per-turn callback raises the step to 10.
        for (int i = temp; i < temp+count; i++)
        {
            ShowRotate_list.Add(DtoFactory.CreateDtoPathOfMc(this.PathOfHelp_list[i].CornerName
                                        ,this.PathOfHelp_list[i].Rotation));
        }

        if (ShowStartOrStop != null)
        {
            ShowStartOrStop(false);
        }
        isHelpPause = false;
        isHelpGoFormula = true;
        isHelpGoForward = true;
        ExcalHelpList(ShowRotate_list, () =>
        {
            ShowRotate_list.Clear();
            if (ShowStartOrStop != null)
            {
                ShowStartOrStop(true);
            }
        },true);
    }



    #endregion

    #region 自由练习暂停
    /// <summary>
    /// 暂停接口实现
    /// </summary>
    public override void HelpPause()
    {
        base.HelpPause();
        // Only a list created by ExcalHelpList or DoNextHelp can be paused here; udL stays null
        // until one of them has run.
        if (udL != null)
        {
            udL.Pause(true);
            RyAbsFrame.StaticStartCoroutine(WatiAFrame());
        }

    }

    /// <summary>
    /// A coroutine that yields once, until the end of the current frame, and then ends.
    /// </summary>
    private IEnumerator WatiAFrame()
    {
        yield return new WaitForEndOfFrame();
    }

    #endregion

    #region 自由练习开始
    /// <summary>
    /// 当用户在自由练习内进行按下下一步按钮后才会执行
    /// </summary>
    public override void HelpStart(Action<bool> changeButtonCallBack = null)
    {
        if (isRotating)
        {
            Debug.LogError("旋转中直接跳出");
            return;
        }
        Debug.LogError("并没有跳出？？？？？？？？？？");
        if (changeButtonCallBack != null)
        {
             ShowStartOrStop = changeButtonCallBack;
        }
        
        isHelpPause = false;
        isHelpGoForward = true;
        // upNum is the count of recorded help moves. Comparing it with StepOfHelpList chooses one
        // of three paths: log an overflow, compute the next stage at the exact end, or replay the
        // moves not yet played.
        int upNum = PathOfHelp_list.Count;
        //表里存放的旋转步数过少
        if (upNum < StepOfHelpList)
        {
            Debug.LogError("步数溢出");
            return;
        }
        //刚好旋转到终点时候自动填充下一步
        else if (upNum == StepOfHelpList)
        {
            // Outside the formula library, reaching the end asks DoNextHelp for the next stage,
            // which animates that stage itself. The button is re-enabled here only when the
            // manager then reports finished.
            if (!this.mcRotateManager.isFormulaLibrary)
            {
                this.DoNextHelp();
                if (mcRotateManager.isFinish)
                {
                    if (ShowStartOrStop != null)
                    {
                        ShowStartOrStop(true);
                    }
                }
            }
            else
            {
                RyUnityExtend.CreateFloatTipView(this, "已经完成该游戏关卡");
                if (ShowStartOrStop != null)
                {
                    ShowStartOrStop(true);
                }
            }
        }
        else
        {
            // Copies the unplayed tail of PathOfHelp_list. Example: 12 recorded moves at step 9
            // queue entries 9, 10 and 11. The per-turn callback then raises the step to 12.
            for (int i = StepOfHelpList, length = upNum; i < length; ++i)
            {
                ShowRotate_list.Add(this.PathOfHelp_list[i]);
            }
            if (ShowStartOrStop != null)
            {
                ShowStartOrStop(false);
            }
            ExcalHelpList(ShowRotate_list,()=>{ ShowRotate_list.Clear(); });
        }
    }
    /// <summary>
    /// 执行旋转列表，只执行帮助列表
    /// </summary>
    private void ExcalHelpList(List<DtoPathOfMc> pathList, Action onFinish, bool isForward = true)
    {
        Debug.LogError("进入执行help");
        // Builds an animation list over pathList at HelpSpeed. Every turn plays the turn sound.
        // After each turn the corner's children are detached and StepOfHelpList moves by one in
        // the direction given by isForward. The start edge sets isRotating. The end edge clears
        // isRotating, empties ShowRotate_list, re-enables the button and then runs onFinish. The
        // pause hooks toggle the button and isRotating.
        udL = RyMonoSingleton<StaticRotateUpdate>.Instance.CreatUL(pathList, HelpSpeed).SetCalBeforeRotate(iRotateCorner.calculateBeforeRotate)
                .SetEachRotateAction((roe)=>{
                    PlaySelfTrunSoundEffect();
                },(dto)=> {
                    iRotateCorner.DetachChildrens();
                    JudgeStepIndexPreEachHelpStep(isForward);
                })
                .SetEdgeAction(() =>
                {
                    isRotating = true;
                }, () =>
                {
                    isRotating = false;
                    ShowRotate_list.Clear();
                    ShowStartOrStop(true);
                    if(onFinish != null)
                    {
                        onFinish();
                    }
                })
                .SetPauseAction(() => {
                    //重要，当onpause时候，暂停按钮可用
                    ShowStartOrStop(false);
                    this.isRotating = true;
                },()=> {
                    isRotating = false;
                    ShowRotate_list.Clear();
                    this.ShowStartOrStop(true);
                })
                .Init();
        mcRotateManager.SaveRotateID(udL.ID);
    }

    #endregion

    #region 中断旋转区域
    protected override void SetAllRotate()
    {
        // faceMaterialsDictionary is emptied first because the GetRotateObject override only adds
        // names that are missing, and GetFace resolves every piece through this dictionary by
        // name.
        this.faceMaterialsDictionary.Clear();
        // Vector3 is a struct, so these marker positions are stored as values and do not follow
        // the markers if those objects move later.
        top_p = GetOtherObject("top_p").transform.position;
        front_p = GetOtherObject("front_p").transform.position;
        back_p = GetOtherObject("back_p").transform.position;
        left_p = GetOtherObject("left_p").transform.position;
        right_p = GetOtherObject("right_p").transform.position;
        bottom_p = GetOtherObject("bottom_p").transform.position;

        // The six centers are taken through the GetRotateObject override, so they are also
        // registered in faceMaterialsDictionary before the piece fields below are cached.
        AllFaceCenterList.Add(GetRotateObject("top22").transform);
        AllFaceCenterList.Add(GetRotateObject("mid12").transform);
        AllFaceCenterList.Add(GetRotateObject("mid32").transform);
        AllFaceCenterList.Add(GetRotateObject("mid21").transform);
        AllFaceCenterList.Add(GetRotateObject("mid23").transform);
        AllFaceCenterList.Add(GetRotateObject("bot22").transform);

        top11 = GetRotateObject("top11");
        top12 = GetRotateObject("top12");
        top13 = GetRotateObject("top13");
        top21 = GetRotateObject("top21");
        top22 = GetRotateObject("top22");
        top23 = GetRotateObject("top23");
        top31 = GetRotateObject("top31");
        top32 = GetRotateObject("top32");
        top33 = GetRotateObject("top33");
        mid11 = GetRotateObject("mid11");
        mid12 = GetRotateObject("mid12");
        mid13 = GetRotateObject("mid13");
        mid21 = GetRotateObject("mid21");
        mid23 = GetRotateObject("mid23");
        mid31 = GetRotateObject("mid31");
        mid32 = GetRotateObject("mid32");
        mid33 = GetRotateObject("mid33");
        bot11 = GetRotateObject("bot11");
        bot12 = GetRotateObject("bot12");
        bot13 = GetRotateObject("bot13");
        bot21 = GetRotateObject("bot21");
        bot22 = GetRotateObject("bot22");
        bot23 = GetRotateObject("bot23");
        bot31 = GetRotateObject("bot31");
        bot32 = GetRotateObject("bot32");
        bot33 = GetRotateObject("bot33");
        // Each axis is the vector between two opposite markers. For example, if front_p were at
        // (0, 0, -5) and back_p at (0, 0, 5), AxisZ would be (0, 0, -10).
        AxisZ = front_p - back_p;
        AxisX = left_p - right_p;
        AxisY = top_p - bottom_p;

        // The initial working faces come from the centers: face1 on top22, face2 on mid21, face3
        // on mid12, face4 on mid23 and face5 on mid32. GetFace needs the dictionary filled above,
        // so these lines must stay after the caching.
        TempTop = GetFace(top22, "face1");
        TempLeft = GetFace(mid21, "face2");
        TempFront = GetFace(mid12, "face3");
        TempRight = GetFace(mid23, "face4");
        TemppBottom = GetFace(mid32, "face5");
    }

    protected override GameObject GetRotateObject(string name)
    {
        // Adds the piece to faceMaterialsDictionary unless the requested name is already a key.
        // Later requests for the same name return the base lookup without adding it again.
        GameObject temp = base.GetRotateObject(name);
        if (!this.faceMaterialsDictionary.ContainsKey(name))
        {
            this.faceMaterialsDictionary.Add(temp.name, temp);
        }
        return temp;
    }
    /// <summary>
    /// 解决整个魔方的面，因为是快速解决魔方，因此需要旋转动画为零
    /// </summary>
    protected override void SolveWholeMC()
    {
        // Runs every stage in solving order with IsNeedToShow false, so each turn is applied at
        // once and appended to PathOfSolve_list. YellowToFrontBlueToTop runs twice: after the
        // bottom corners and again after the middle edges. Each stage reads the positions left by
        // the one before it, so the order cannot be changed freely.
        MoveBlueToTop(false);
        DoTopFlower(false);
        DoBotCross(false);
        MoveYellowToFront(false);
        DoBotSideCorner(false);
        YellowToFrontBlueToTop(false);
        DoMidSideCorner(false);
        YellowToFrontBlueToTop(false);
        DoTopCross(false);
        DoTopSameColor(false);
        DoTopSideCorner(false);
        DoTopLineCorner(false);
    }
    protected override void _InitLevel()
    {

        LevelJudgeDelegate judgeDelegate = null;
        // Key n holds the goal check of the level before n. For example, key 3 is JudgeBotCross,
        // which is level 2's goal, so the pre-solve for level 3 must have reached it.
        stateCheckInitDictionary = new Dictionary<int, LevelJudgeDelegate>() {
            { 2, JudgeTopFlower }
            ,{ 3, JudgeBotCross }
            ,{4,JudgeBotFinish }
            ,{5,JudgeMidFinish }
            ,{6,JudgeTopCross }
            ,{7,JudgeTopSameColor}
            ,{8,JudgeTopSideCorner }
        };

        switch (LevelId)
        {
            // Level -1 rebuilds without scrambling. Paths are cleared, pieces are cached, the
            // manager's fight setup is started, all eleven stages are offered as help, and the
            // full-solve check is used. It returns before the state check and before
            // AddRandomPathToManager.
            case -1:
                ClearAllPath();
                SetAllRotate();
                this.mcRotateManager.Fight_InitMC(this.McName);

                HelpCoverList.Add(MoveBlueToTop);
                HelpCoverList.Add(DoTopFlower);
                HelpCoverList.Add(DoBotCross);
                HelpCoverList.Add(MoveYellowToFront);
                HelpCoverList.Add(DoBotSideCorner);
                HelpCoverList.Add(YellowToFrontBlueToTop);
                HelpCoverList.Add(DoMidSideCorner);
                HelpCoverList.Add(DoTopCross);
                HelpCoverList.Add(DoTopSameColor);
                HelpCoverList.Add(DoTopSideCorner);
                HelpCoverList.Add(DoTopLineCorner);
                JudgeLevelFinish = CheckAllFInish;
                return;
            //开始关
            case 1:
                // Level 1 scrambles and offers the first two stages as help; its goal is
                // JudgeTopFlower. There is no key 1 in stateCheckInitDictionary, so its start
                // state is not verified.
                RandomPuzzle();
                HelpCoverList.Add(MoveBlueToTop);
                HelpCoverList.Add(DoTopFlower);
                judgeDelegate = JudgeTopFlower;
                // The lambda captures the local judgeDelegate. Calling JudgeLevelFinish runs
                // JudgeLevelAndIssuse, which reorients the cube, runs the check, turns back and
                // raises Logic_MagicCubeFinish when the check passes.
                JudgeLevelFinish = () => { JudgeLevelAndIssuse(judgeDelegate); };
                break;
            case 2:
                // From level 2 on, the scramble is followed by instant solving of every stage
                // before the level's own, with IsNeedToShow false so those turns go to
                // PathOfSolve_list. Level 2 alone also seeds LevelHelp_list through AddHelpHead
                // and three AddToLevelHelp lambdas that run the same stages in show mode.
                RandomPuzzle();
                MoveBlueToTop(false);
                DoTopFlower(false);
                AddHelpHead();
                AddToLevelHelp(() => { MoveBlueToTop(true); });
                AddToLevelHelp(() => { DoTopFlower(true); });
                AddToLevelHelp(() => { DoBotCross(true); });

                HelpCoverList.Add(MoveBlueToTop);
                HelpCoverList.Add(DoTopFlower);
                HelpCoverList.Add(DoBotCross);
                judgeDelegate = JudgeBotCross;
                JudgeLevelFinish = () => { JudgeLevelAndIssuse(judgeDelegate); };
                break;
            case 3:
                RandomPuzzle();
                MoveBlueToTop(false);
                DoTopFlower(false);
                DoBotCross(false);

                HelpCoverList.Add(MoveBlueToTop);
                HelpCoverList.Add(DoTopFlower);
                HelpCoverList.Add(DoBotCross);
                HelpCoverList.Add(MoveYellowToFront);
                HelpCoverList.Add(DoBotSideCorner);
                judgeDelegate = JudgeBotFinish;
                JudgeLevelFinish = () => { JudgeLevelAndIssuse(judgeDelegate); };
                break;
            case 4:
                RandomPuzzle();
                MoveBlueToTop(false);
                DoTopFlower(false);
                DoBotCross(false);
                MoveYellowToFront(false);
                DoBotSideCorner(false);

                HelpCoverList.Add(MoveBlueToTop);
                HelpCoverList.Add(DoTopFlower);
                HelpCoverList.Add(DoBotCross);
                HelpCoverList.Add(MoveYellowToFront);
                HelpCoverList.Add(DoBotSideCorner);
                HelpCoverList.Add(YellowToFrontBlueToTop);
                HelpCoverList.Add(DoMidSideCorner);
                judgeDelegate = JudgeMidFinish;
                JudgeLevelFinish = () => { JudgeLevelAndIssuse(judgeDelegate); };
                break;
            case 5:
                RandomPuzzle();
                MoveBlueToTop(false);
                DoTopFlower(false);
                DoBotCross(false);
                MoveYellowToFront(false);
                DoBotSideCorner(false);
                YellowToFrontBlueToTop(false);
                DoMidSideCorner(false);

                HelpCoverList.Add(MoveBlueToTop);
                HelpCoverList.Add(DoTopFlower);
                HelpCoverList.Add(DoBotCross);
                HelpCoverList.Add(MoveYellowToFront);
                HelpCoverList.Add(DoBotSideCorner);
                HelpCoverList.Add(YellowToFrontBlueToTop);
                HelpCoverList.Add(DoMidSideCorner);
                HelpCoverList.Add(DoTopCross);
                judgeDelegate = JudgeTopCross;
                JudgeLevelFinish = () => { JudgeLevelAndIssuse(judgeDelegate); };
                break;

            case 6:
                RandomPuzzle();
                MoveBlueToTop(false);
                DoTopFlower(false);
                DoBotCross(false);
                MoveYellowToFront(false);
                DoBotSideCorner(false);
                YellowToFrontBlueToTop(false);
                DoMidSideCorner(false);
                // From level 6 on, the pre-solve includes the second YellowToFrontBlueToTop after
                // DoMidSideCorner, in the same order as SolveWholeMC.
                YellowToFrontBlueToTop(false);
                DoTopCross(false);

                HelpCoverList.Add(MoveBlueToTop);
                HelpCoverList.Add(DoTopFlower);
                HelpCoverList.Add(DoBotCross);
                HelpCoverList.Add(MoveYellowToFront);
                HelpCoverList.Add(DoBotSideCorner);
                HelpCoverList.Add(YellowToFrontBlueToTop);
                HelpCoverList.Add(DoMidSideCorner);
                HelpCoverList.Add(DoTopCross);
                HelpCoverList.Add(DoTopSameColor);
                judgeDelegate = JudgeTopSameColor;
                JudgeLevelFinish = () => { JudgeLevelAndIssuse(judgeDelegate); };
                break;

            case 7:
                RandomPuzzle();
                MoveBlueToTop(false);
                DoTopFlower(false);
                DoBotCross(false);
                MoveYellowToFront(false);
                DoBotSideCorner(false);
                YellowToFrontBlueToTop(false);
                DoMidSideCorner(false);
                YellowToFrontBlueToTop(false);
                DoTopCross(false);
                DoTopSameColor(false);

                HelpCoverList.Add(MoveBlueToTop);
                HelpCoverList.Add(DoTopFlower);
                HelpCoverList.Add(DoBotCross);
                HelpCoverList.Add(MoveYellowToFront);
                HelpCoverList.Add(DoBotSideCorner);
                HelpCoverList.Add(YellowToFrontBlueToTop);
                HelpCoverList.Add(DoMidSideCorner);
                HelpCoverList.Add(DoTopCross);
                HelpCoverList.Add(DoTopSameColor);
                HelpCoverList.Add(DoTopSideCorner);
                judgeDelegate = JudgeTopSideCorner;
                JudgeLevelFinish = () => { JudgeLevelAndIssuse(judgeDelegate); };
                break;

            case 8:
                RandomPuzzle();
                MoveBlueToTop(false);
                DoTopFlower(false);
                DoBotCross(false);
                MoveYellowToFront(false);
                DoBotSideCorner(false);
                YellowToFrontBlueToTop(false);
                DoMidSideCorner(false);
                YellowToFrontBlueToTop(false);
                DoTopCross(false);
                DoTopSameColor(false);
                DoTopSideCorner(false);

                HelpCoverList.Add(MoveBlueToTop);
                HelpCoverList.Add(DoTopFlower);
                HelpCoverList.Add(DoBotCross);
                HelpCoverList.Add(MoveYellowToFront);
                HelpCoverList.Add(DoBotSideCorner);
                HelpCoverList.Add(YellowToFrontBlueToTop);
                HelpCoverList.Add(DoMidSideCorner);
                HelpCoverList.Add(DoTopCross);
                HelpCoverList.Add(DoTopSameColor);
                HelpCoverList.Add(DoTopSideCorner);
                HelpCoverList.Add(DoTopLineCorner);
                judgeDelegate = JudgeTopLineCorner;
                JudgeLevelFinish = () => { JudgeLevelAndIssuse(judgeDelegate); };
                break;


            // Level 9 scrambles and offers all stages as help but pre-solves nothing. Completion
            // is judged by the full-cube check.
            case 9:
                RandomPuzzle();

                HelpCoverList.Add(MoveBlueToTop);
                HelpCoverList.Add(DoTopFlower);
                HelpCoverList.Add(DoBotCross);
                HelpCoverList.Add(MoveYellowToFront);
                HelpCoverList.Add(DoBotSideCorner);
                HelpCoverList.Add(YellowToFrontBlueToTop);
                HelpCoverList.Add(DoMidSideCorner);
                HelpCoverList.Add(DoTopCross);
                HelpCoverList.Add(DoTopSameColor);
                HelpCoverList.Add(DoTopSideCorner);
                HelpCoverList.Add(DoTopLineCorner);
                JudgeLevelFinish = CheckAllFInish;
                break;
            // Level 0 neither scrambles nor offers help, and its finish delegate is an empty
            // action, so this delegate never raises the finish event.
            case 0:
                JudgeLevelFinish = () => { };
                break;
            // Any LevelId not listed behaves like level 9: scramble, all eleven stages, full-cube
            // check.
            default:
                RandomPuzzle();
                HelpCoverList.Add(MoveBlueToTop);
                HelpCoverList.Add(DoTopFlower);
                HelpCoverList.Add(DoBotCross);
                HelpCoverList.Add(MoveYellowToFront);
                HelpCoverList.Add(DoBotSideCorner);
                HelpCoverList.Add(YellowToFrontBlueToTop);
                HelpCoverList.Add(DoMidSideCorner);
                HelpCoverList.Add(DoTopCross);
                HelpCoverList.Add(DoTopSameColor);
                HelpCoverList.Add(DoTopSideCorner);
                HelpCoverList.Add(DoTopLineCorner);
                JudgeLevelFinish = CheckAllFInish;
                break;
        }

        // For levels 2 to 8, the pre-solved state must satisfy the previous level's goal and must
        // not already satisfy this level's goal; otherwise ReStart is called and the scramble path
        // is not handed on. Example: level 4 needs JudgeBotFinish true and JudgeMidFinish false.
        if (stateCheckInitDictionary.ContainsKey(this.LevelId))
        {
            bool isFullFill = InitRightNotFinish(stateCheckInitDictionary[this.LevelId], judgeDelegate);
            if (isFullFill == false)
            {
                Debug.Log("关卡初始化状态不对，执行重开");
                this.ReStart();
                return;
            }
        }
        // Reached for every level except -1 and a failed state check.
        this.AddRandomPathToManager();
    }

    protected override void SetLoadSlotHelp()
    {
        // Offers all eleven stages in solving order. This is the same list that level 8, level 9
        // and the default branch build.
        HelpCoverList.Add(MoveBlueToTop);
        HelpCoverList.Add(DoTopFlower);
        HelpCoverList.Add(DoBotCross);
        HelpCoverList.Add(MoveYellowToFront);
        HelpCoverList.Add(DoBotSideCorner);
        HelpCoverList.Add(YellowToFrontBlueToTop);
        HelpCoverList.Add(DoMidSideCorner);
        HelpCoverList.Add(DoTopCross);
        HelpCoverList.Add(DoTopSameColor);
        HelpCoverList.Add(DoTopSideCorner);
        HelpCoverList.Add(DoTopLineCorner);
    }

    /// <summary>
    /// 初始化过关时是否在应该做的关卡做过了
    /// </summary>
    /// <param name="initD"></param>
    /// <param name="finishD"></param>
    /// <returns></returns>
    bool InitRightNotFinish(LevelJudgeDelegate initD,LevelJudgeDelegate finishD)
    {
        // initD runs first, and because && short-circuits, finishD only runs when initD holds.
        return initD() && !finishD();
    }

    public List<DtoPathOfMc> InitSocketFightRandom()
    {
        // Index-to-axis table used by the random pick below.
        Dictionary<int, Vector3> RotateAxis = new Dictionary<int, Vector3>() {
                { 0,AxisX }, { 1,AxisY }, { 2,AxisZ }
            };
        List<DtoPathOfMc> pathList = new List<DtoPathOfMc>();
        // Builds 15 random moves. Each names one of the six centers and an axis, and turns by 90
        // times the value from McUsing.RandomIntNoZero(-2, 1). Unlike RandomPuzzle, the moves are
        // only returned, not applied to the cube.
        for (int i = 0; i < 15; ++i)
        {
            var headFaceName = AllFaceCenterList[McUsing.RandomNext(0, 6)].name;
            var headAxis = RotateAxis[McUsing.RandomNext(0, 2)];
            var headRotation = McUsing.RandomIntNoZero(-2, 1) * 90;
            var path = SocketFightRandomUsing(headFaceName, headAxis, headRotation);
            pathList.Add(path);
        }
        return pathList;
    }

    private DtoPathOfMc SocketFightRandomUsing(string faceName, Vector3 axis, int rotation)
    {
        // The move name is the face name, "=", and then the axis vector's default string form.
        // This is the same layout that CreatDtoPath produces.
        string pathCorner = string.Format("{0}={1}", faceName, axis);
        DtoPathOfMc path = DtoFactory.CreateDtoPathOfMc(pathCorner, rotation);
        return path;
    }

    public List<DtoPathOfMc> SockFightInitList { get; set; }

    public void ExcuteSocketFightInit(Action onInitFinish = null)
    {
        // The same list object is set as the initial path on both the manager and iRotateCorner.
        // Then a calculator created on McRoot is given the list along with onInitFinish.
        this.mcRotateManager.InitPath_list = this.SockFightInitList;
        this.iRotateCorner.InitPathList = this.SockFightInitList;
        IStaticCalculate iStaticCalculate = this.mcRotateManager.CreatMineCalculate(this.mcRotateManager.McRoot);
        iStaticCalculate.InitListRotate(this.SockFightInitList, onInitFinish);
    }

    /// <summary>
    /// 实例化对象
    /// </summary>
    public static FreeView_TripleCube Instance
    {
        set
        {
            _instance = value;
        }
        get
        {
            // Lazily creates the instance. Because _instance is ThreadStatic, each thread gets its
            // own. The setter can replace the instance or clear it, and after a null assignment
            // the next get builds a fresh one.
            return _instance ?? (_instance = new FreeView_TripleCube());
        }
    }
    /// <summary>
    /// 私有化构造函数
    /// </summary>
    private FreeView_TripleCube() : base("mc_triple_cube") 
    {
        // The base is constructed with "mc_triple_cube", and isMcUDL is switched off on its rotate
        // manager.
        mcRotateManager.isMcUDL = false;

    }
    protected override bool JudgeEndLessModeCurrentDtoCorrect(List<DtoPathOfMc> dtoList, int currentIndex
        , DtoPathOfMc dto, List<string> attachList, string axis)
    {
        // Names from CreatRandomForEndLess have the form face~axis. The move is accepted when its
        // face part is in attachList and its axis part equals the given axis string. A name
        // without "~" makes strArr[1] throw IndexOutOfRangeException.
        var strArr = dtoList[currentIndex].CornerName.Split('~');
        return attachList.Contains(strArr[0]) && axis.Equals(strArr[1]);
    }

    protected override List<DtoPathOfMc> CreatRandomForEndLess(int num)
    {
        List<DtoPathOfMc> list = new List<DtoPathOfMc>();
        // Face names come from the current centers. Each move picks one name at random, a random
        // axis, and -90 when RandomNext(0, 1) returns 1 or 90 otherwise, joined with "~" rather
        // than the "=" used elsewhere.
        var faceNames = AllFaceCenterList.Select(face => { return face.name; }).ToList();
        for (int i = 0; i < num; i++)
        {
            string faceName = faceNames.GetRandomSingle<string>();
            Vector3 randomAxis = GetRandomAxis();
            int rotation = McUsing.RandomNext(0, 1) == 1 ? -90 : 90;
            DtoPathOfMc dto = new DtoPathOfMc();
            dto.CornerName = faceName + "~" + randomAxis;
            dto.Rotation = rotation;
            list.Add(dto);
        }
        return list;
    }

    private Vector3 GetRandomAxis()
    {
        // Maps 0, 1 and 2 to AxisX, AxisY and AxisZ; any other value falls back to AxisX.
        switch (McUsing.RandomNext(0, 2))
        {
            case 0:
                return AxisX;
            case 1:
                return AxisY;
            case 2:
                return AxisZ;
            default:
                return AxisX;
        }
    }

    /// <summary>
    /// 将蓝色面调到顶层
    /// </summary>
    void MoveBlueToTop( bool IsNeedToShow = false)
    {
        // axis is the anchor on top22's face1, and aimBlue is the anchor on mid12's face3. The
        // first tells which side top22's sticker faces. The second decides which three pieces
        // stand for the three layers along the turn axis, so that three equal turns move the whole
        // cube.
        Transform axis = top22.transform.Find("face1").FindChild("p");
        Transform aimBlue = mid12.transform.Find("face3").FindChild("p");

        // Sticker facing +x: turn -90 about AxisZ. If mid12's anchor has |z| ≈
        // UnitDistanceHalfBigger, then mid12 and mid32 sit in the two outer z layers with top22 in
        // the middle one, so those three are turned. Otherwise mid21, top22 and mid23 cover the
        // three z layers.
        if (Mathf.Abs(axis.position.x - UnitDistanceHalfBigger) < 1f)
        {//+
            if (Mathf.Abs(Mathf.Abs(aimBlue.position.z) - UnitDistanceHalfBigger) < 1f)
            {//+
                JudgeAndAddTwoList(CreatDtoPath(aimBlue.transform.parent.gameObject, AxisZ, -90), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(axis.transform.parent.gameObject, AxisZ, -90), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(mid32.transform.Find("face5").gameObject, AxisZ, -90), IsNeedToShow);
            }
            else
            {//x=
                JudgeAndAddTwoList(CreatDtoPath(mid21.transform.FindChild("face2").gameObject, AxisZ, -90), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(axis.transform.parent.gameObject, AxisZ, -90), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(mid23.transform.Find("face4").gameObject, AxisZ, -90), IsNeedToShow);
            }
        }
        else if (Mathf.Abs(axis.position.x + UnitDistanceHalfBigger) < 1f)//-
        {
            // Sticker facing -x: the same piece choice, turned +90 about AxisZ.
            if (Mathf.Abs(Mathf.Abs(aimBlue.position.z) - UnitDistanceHalfBigger) < 1f)
            {//+
                JudgeAndAddTwoList(CreatDtoPath(aimBlue.transform.parent.gameObject, AxisZ, 90), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(axis.transform.parent.gameObject, AxisZ, 90), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(mid32.transform.Find("face5").gameObject, AxisZ, 90), IsNeedToShow);
            }
            else
            {//x=
                JudgeAndAddTwoList(CreatDtoPath(mid21.transform.FindChild("face2").gameObject, AxisZ, 90), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(axis.transform.parent.gameObject, AxisZ, 90), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(mid23.transform.Find("face4").gameObject, AxisZ, 90), IsNeedToShow);
            }
        }
        else if (Mathf.Abs(axis.position.z - UnitDistanceHalfBigger) < 1f)//+
        {
            // Sticker facing +z: turn +90 about AxisX. Here mid12's x coordinate decides the piece
            // choice, since the outer layers along X are the ±x ones.
            if (Mathf.Abs(Mathf.Abs(aimBlue.position.x) - UnitDistanceHalfBigger) < 1f)
            {//+
                JudgeAndAddTwoList(CreatDtoPath(aimBlue.transform.parent.gameObject, AxisX, 90), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(axis.transform.parent.gameObject, AxisX, 90), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(mid32.transform.Find("face5").gameObject, AxisX, 90), IsNeedToShow);
            }
            else
            {//x=
                JudgeAndAddTwoList(CreatDtoPath(mid21.transform.FindChild("face2").gameObject, AxisX, 90), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(axis.transform.parent.gameObject, AxisX, 90), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(mid23.transform.Find("face4").gameObject, AxisX, 90), IsNeedToShow);
            }
        }
        else if (Mathf.Abs(axis.position.z + UnitDistanceHalfBigger) < 1f)//-
        {
            // Sticker facing -z: the same choice as the +z case, turned -90 about AxisX.
            if (Mathf.Abs(Mathf.Abs(aimBlue.position.x) - UnitDistanceHalfBigger) < 1f)
            {//+
                JudgeAndAddTwoList(CreatDtoPath(aimBlue.transform.parent.gameObject, AxisX, -90), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(axis.transform.parent.gameObject, AxisX, -90), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(mid32.transform.Find("face5").gameObject, AxisX, -90), IsNeedToShow);
            }
            else
            {//x=
                JudgeAndAddTwoList(CreatDtoPath(mid21.transform.FindChild("face2").gameObject, AxisX, -90), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(axis.transform.parent.gameObject, AxisX, -90), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(mid23.transform.Find("face4").gameObject, AxisX, -90), IsNeedToShow);
            }
        }
        else if (Mathf.Abs(axis.position.y + UnitDistanceHalfBigger) < 1f)//-
        {
            // Sticker facing -y: a half turn about AxisZ. When the anchor already faces +y, no
            // branch matches and nothing is added.
            if (Mathf.Abs(Mathf.Abs(aimBlue.position.z) - UnitDistanceHalfBigger) < 1f)
            {//+
                JudgeAndAddTwoList(CreatDtoPath(aimBlue.transform.parent.gameObject, AxisZ, -180), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(axis.transform.parent.gameObject, AxisZ, -180), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(mid32.transform.Find("face5").gameObject, AxisZ, -180), IsNeedToShow);
            }
            else
            {//x=
                JudgeAndAddTwoList(CreatDtoPath(mid21.transform.FindChild("face2").gameObject, AxisZ, -180), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(axis.transform.parent.gameObject, AxisZ, -180), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(mid23.transform.Find("face4").gameObject, AxisZ, -180), IsNeedToShow);
            }
        }
    }

    void YellowToFrontBlueToTop(bool IsNeedToShow = false)
    {
        // Turns the layer holding mid12 about AxisY until its face3 anchor faces -z, then the
        // layer holding bot12 until its face6 anchor faces -z. Only single layers are turned here,
        // not the whole cube.
        Transform aimYellow = mid12.transform.Find("face3").FindChild("p");
        Transform AimBlue = bot12.transform.Find("face6").FindChild("p");

        var radius = Mc.AbsBaseClass.McTripleCubeCorner.Instance.UnitDistanceHalfBigger;
        // Already at -z: nothing. At +z: a half turn. At +x: +90.
        if (Mathf.Abs(aimYellow.position.z + radius) < 1f)
        {//-

        }
        else if (Mathf.Abs(aimYellow.position.z - radius) < 1f)
        {//+
            JudgeAndAddTwoList(CreatDtoPath(aimYellow.transform.parent.gameObject, AxisY, 180), IsNeedToShow);
        }
        else if (Mathf.Abs(aimYellow.position.x - radius) < 1f)
        {//+
            JudgeAndAddTwoList(CreatDtoPath(aimYellow.transform.parent.gameObject, AxisY, 90), IsNeedToShow);
        }
        // This is a separate if, not part of the chain above. It reads the anchor after any turn
        // just added, which JudgeAndAddTwoList has already applied.
        if (Mathf.Abs(aimYellow.position.x + radius) < 1f)
        {//-
            JudgeAndAddTwoList(CreatDtoPath(aimYellow.transform.parent.gameObject, AxisY, -90), IsNeedToShow);
        }


        // The same placement logic for bot12's face6 anchor, with the same separate final test.
        if (Mathf.Abs(AimBlue.position.z + radius) < 1f)
        {//-

        }
        else if (Mathf.Abs(AimBlue.position.z - radius) < 1f)
        {//+
            JudgeAndAddTwoList(CreatDtoPath(AimBlue.transform.parent.gameObject, AxisY, 180), IsNeedToShow);
        }
        else if (Mathf.Abs(AimBlue.position.x - radius) < 1f)
        {//+
            JudgeAndAddTwoList(CreatDtoPath(AimBlue.transform.parent.gameObject, AxisY, 90), IsNeedToShow);
        }
        if (Mathf.Abs(AimBlue.position.x + radius) < 1f)
        {//-
            JudgeAndAddTwoList(CreatDtoPath(AimBlue.transform.parent.gameObject, AxisY, -90), IsNeedToShow);
        }

    }

    void MoveYellowToFront(bool IsNeedToShow = false)
    {
        // A whole-cube turn about AxisY that brings mid12's face3 anchor to z ≈
        // -UnitDistanceHalfBigger: nothing if it is already there, 180 from +z, -90 from -x, and
        // 90 in every other case.
        Transform aimYellow = mid12.transform.FindChild("face3").FindChild("p");
        //y=或者x=
        if (Mathf.Abs(aimYellow.position.z + UnitDistanceHalfBigger) < 1f)
        {//+

        }
        else if (Mathf.Abs(aimYellow.position.z - UnitDistanceHalfBigger) < 1f)
        {//+
            RotateWholeMcWithAxisY(IsNeedToShow, 180);
        }
        else if (Mathf.Abs(aimYellow.position.x + UnitDistanceHalfBigger) < 1f)
        {//-
            RotateWholeMcWithAxisY(IsNeedToShow, -90);
        }
        else
        {//+
            RotateWholeMcWithAxisY(IsNeedToShow, 90);
        }
    }

    /// <summary>
    /// top22, mid12 and bot22 sit in the top, middle and bottom layers, so three equal AxisY turns
    /// rotate the cube as a whole.
    /// </summary>
    void RotateWholeMcWithAxisY(bool IsNeedToShow, int rotation)
    {
        JudgeAndAddTwoList(top22, AxisY, rotation, IsNeedToShow);
        JudgeAndAddTwoList(mid12, AxisY, rotation, IsNeedToShow);
        JudgeAndAddTwoList(bot22, AxisY, rotation, IsNeedToShow);
    }

    void DoTopCross(bool IsNeedToShow = false)
    {
        // The working faces are reset to the fixed centers, since DoMidSideCorner may have left
        // TempLeft, TempFront and TempRight pointing at other centers.
        TempTop = GetFace(top22, "face1");
        TempLeft = GetFace(mid21, "face2");
        TempFront = GetFace(mid12, "face3");
        TempRight = GetFace(mid23, "face4");
        TemppBottom = GetFace(mid32, "face5");
        List<Transform> topFllerList = new List<Transform>();
        //默认最多旋转10次
        for (int i = 0; i < 10; i++)
        {
            // Each round collects the up-facing anchors (y ≈ UnitDistanceHalfBigger) of the four
            // top edges top12, top21, top23 and top32. The list is cleared at the end of the
            // round, and at most ten rounds run.
            if (Mathf.Abs(GetPosition(top12, "face1").y - UnitDistanceHalfBigger) < 1f)
            {
                topFllerList.Add(top12.transform.Find("face1").Find("p"));
            }
            if (Mathf.Abs(GetPosition(top21, "face1").y - UnitDistanceHalfBigger) < 1f)
            {
                topFllerList.Add(top21.transform.Find("face1").Find("p"));
            }
            if (Mathf.Abs(GetPosition(top23, "face1").y - UnitDistanceHalfBigger) < 1f)
            {
                topFllerList.Add(top23.transform.Find("face1").Find("p"));
            }
            if (Mathf.Abs(GetPosition(top32, "face1").y - UnitDistanceHalfBigger) < 1f)
            {
                topFllerList.Add(top32.transform.Find("face1").Find("p"));
            }

            // All four edge anchors face up, so the loop ends before any further turn.
            if (topFllerList.Count == 4)
            {
                break;
            }
            else if (topFllerList.Count == 2)
            {
                // Two edges with the same x, such as top12 and top32 both at x ≈ 0, lie on one
                // line. A quarter turn of the top layer puts the pair on the other axis before the
                // formula runs.
                if (Mathf.Abs(topFllerList[0].position.x - topFllerList[1].position.x) < 1f)
                {//相对00
                    JudgeAndAddTwoList(TempTop, AxisY, 90, IsNeedToShow);
                }
                else if (Mathf.Abs(topFllerList[0].position.x - topFllerList[1].position.x) > 1f)
                {//横上综合处理
                    // Two edges that differ in both x and z are adjacent. The top layer is turned
                    // until one anchor sits at (UnitDistance, UnitDistanceHalfBigger, 0) and the
                    // other at (0, UnitDistanceHalfBigger, -UnitDistance), in either order, with
                    // at most four quarter turns. The listed Transforms move with their pieces, so
                    // each test sees the turn just applied.
                    if (Mathf.Abs(topFllerList[0].position.z - topFllerList[1].position.z) > 1f)
                    {
                        for (int j = 0; j < 4; j++)
                        {
                            if ((Vector3.Distance(topFllerList[0].position, new Vector3(UnitDistance, UnitDistanceHalfBigger, 0)) < 1f && Vector3.Distance(topFllerList[1].position, new Vector3(0, UnitDistanceHalfBigger, -UnitDistance)) < 1f)
                                || (Vector3.Distance(topFllerList[1].position, new Vector3(UnitDistance, UnitDistanceHalfBigger, 0)) < 1f && Vector3.Distance(topFllerList[0].position, new Vector3(0, UnitDistanceHalfBigger, -UnitDistance)) < 1f))
                            {
                                break;
                            }
                            else
                            {
                                JudgeAndAddTwoList(TempTop, AxisY, 90, IsNeedToShow);
                            }
                        }
                        
                    }
                }
                
            }
            
            // Applied in every round that did not break, including counts of 0, 1 or 3: front +90
            // about AxisZ, right -90 about AxisX, top +90, right +90, top -90, front -90.
            JudgeAndAddTwoList(TempFront, AxisZ, 90, IsNeedToShow);
            JudgeAndAddTwoList(TempRight, AxisX, -90, IsNeedToShow);
            JudgeAndAddTwoList(TempTop, AxisY, 90, IsNeedToShow);
            JudgeAndAddTwoList(TempRight, AxisX, 90, IsNeedToShow);
            JudgeAndAddTwoList(TempTop, AxisY, -90, IsNeedToShow);
            JudgeAndAddTwoList(TempFront, AxisZ, -90, IsNeedToShow);
            topFllerList.Clear();
        }
    }

    void DoTopSameColor(bool IsNeedToShow = false)
    {
        // isFishLeft is declared outside the loop, so a round whose count matches no branch below
        // reuses the choice made in an earlier round.
        List<Transform> topFllerList = new List<Transform>();
        Transform target;
        bool isFishLeft = false;
        for (int i = 0; i < 10; i++)
        {

            // Corner anchors are added before edge anchors, so when exactly one corner faces up,
            // topFllerList[0] is that corner.
            if (Mathf.Abs(GetPosition(top11, "face1").y - UnitDistanceHalfBigger) < 1f)
            {
                topFllerList.Add(top11.transform.Find("face1").Find("p"));
            }
            if (Mathf.Abs(GetPosition(top13, "face1").y - UnitDistanceHalfBigger) < 1f)
            {
                topFllerList.Add(top13.transform.Find("face1").Find("p"));
            }
            if (Mathf.Abs(GetPosition(top31, "face1").y - UnitDistanceHalfBigger) < 1f)
            {
                topFllerList.Add(top31.transform.Find("face1").Find("p"));
            }
            if (Mathf.Abs(GetPosition(top33, "face1").y - UnitDistanceHalfBigger) < 1f)
            {
                topFllerList.Add(top33.transform.Find("face1").Find("p"));
            }

            if (Mathf.Abs(GetPosition(top12, "face1").y - UnitDistanceHalfBigger) < 1f)
            {
                topFllerList.Add(top12.transform.Find("face1").Find("p"));
            }
            if (Mathf.Abs(GetPosition(top21, "face1").y - UnitDistanceHalfBigger) < 1f)
            {
                topFllerList.Add(top21.transform.Find("face1").Find("p"));
            }
            if (Mathf.Abs(GetPosition(top23, "face1").y - UnitDistanceHalfBigger) < 1f)
            {
                topFllerList.Add(top23.transform.Find("face1").Find("p"));
            }
            if (Mathf.Abs(GetPosition(top32, "face1").y - UnitDistanceHalfBigger) < 1f)
            {
                topFllerList.Add(top32.transform.Find("face1").Find("p"));
            }

            // Eight up-facing anchors mean the whole top face is done.
            if (topFllerList.Count == 8)
            {
                break;
            }
            else if (topFllerList.Count == 5)
            {
                // Five anchors up. The top layer is turned until the first listed anchor reaches
                // (-UnitDistance, UnitDistanceHalfBigger, UnitDistance), with at most four quarter
                // turns.
                for (int j = 0; j < 4; j++)
                {
                    if (Vector3.Distance(topFllerList[0].position, new Vector3(-UnitDistance, UnitDistanceHalfBigger, UnitDistance)) < 1f)
                    {
                        break;
                    }
                    else
                    {
                        JudgeAndAddTwoList(TempTop, AxisY, 90, IsNeedToShow);
                    }
                }
                // The first corner anchor found with x, y and z all above 1 decides the direction.
                // If it faces +x, isFishLeft becomes false and the top turns +90 first; otherwise
                // isFishLeft becomes true. If no corner qualifies, the earlier value stays.
                for (int j = 0; j < 4; j++)
                {
                    if(j == 0)
                    {
                        target = top11.transform.Find("face1").Find("p");
                    }else if (j == 1)
                    {
                        target = top13.transform.Find("face1").Find("p");
                    }
                    else if (j == 2)
                    {
                        target = top31.transform.Find("face1").Find("p");
                    }
                    else
                    {
                        target = top33.transform.Find("face1").Find("p");
                    }
                    if (target.position.x > 1f)
                    {
                        if (target.position.y > 1f)
                        {
                            if (target.position.z > 1f)
                            {
                                if (Mathf.Abs(target.position.x - UnitDistanceHalfBigger) < 1f)
                                {
                                    isFishLeft = false;
                                    JudgeAndAddTwoList(TempTop, AxisY, 90, IsNeedToShow);
                                }
                                else{
                                    isFishLeft = true;
                                }
                                break;
                            }
                        }
                    }
                    
                }
            }
            else if (topFllerList.Count == 6)
            {
                // Six anchors up. For each corner whose anchor does not face up, the top is turned
                // (up to four times, counted in p) until the anchor has x < -1 and z > 1. If it
                // then faces +z, isFishLeft becomes true. Otherwise GoBackAndRefuse removes those
                // p turns and the next corner is tried.
                for (int j = 0; j < 4; j++)
                {
                    if (j == 0)
                    {
                        target = top11.transform.Find("face1").Find("p");
                    }
                    else if (j == 1)
                    {
                        target = top13.transform.Find("face1").Find("p");
                    }
                    else if (j == 2)
                    {
                        target = top31.transform.Find("face1").Find("p");
                    }
                    else
                    {
                        target = top33.transform.Find("face1").Find("p");
                    }
                    if (Mathf.Abs(target.position.y - UnitDistanceHalfBigger) > 1f)
                    {
                        var p = 0;
                        for (int k = 0; k < 4; k++)
                        {
                            if (target.position.x < -1f)
                            {
                                if (target.position.z > 1f)
                                {
                                    
                                    break;
                                }
                            }
                            JudgeAndAddTwoList(TempTop, AxisY, 90, IsNeedToShow);
                            ++p;
                        }
                        
                        if (Mathf.Abs(target.position.z - UnitDistanceHalfBigger) < 1f)
                        {
                            isFishLeft = true;
                            break;
                        }
                        else
                        {
                            GoBackAndRefuse(p,IsNeedToShow);
                        }
                    }
                }
            }
            else if (topFllerList.Count == 4)
            {
                // Four anchors up. Every corner is tried the same way, and the first one whose
                // anchor faces -x after being brought to the x < -1, z > 1 column is accepted.
                // Rejected attempts are undone with GoBackAndRefuse.
                for (int j = 0; j < 4; j++)
                {
                    if (j == 0)
                    {
                        target = top11.transform.Find("face1").Find("p");
                    }
                    else if (j == 1)
                    {
                        target = top13.transform.Find("face1").Find("p");
                    }
                    else if (j == 2)
                    {
                        target = top31.transform.Find("face1").Find("p");
                    }
                    else
                    {
                        target = top33.transform.Find("face1").Find("p");
                    }
                    var p = 0;
                        for (int k = 0; k < 4; k++)
                        {
                            if (target.position.x < -1f)
                            {
                                if (target.position.z > 1f)
                                {
                                    break;
                                }
                            }
                            JudgeAndAddTwoList(TempTop, AxisY, 90, IsNeedToShow);
                        ++p;
                        }
                        if (Mathf.Abs(target.position.x + UnitDistanceHalfBigger) < 1f)
                        {
                            isFishLeft = true;
                            break;
                        }
                        else
                        {
                            GoBackAndRefuse(p, IsNeedToShow);
                        }
                    
                }
            }
            // The chosen variant runs once per round that did not break, for at most ten rounds.
            DoFish(isFishLeft,IsNeedToShow);
            topFllerList.Clear();
        }
        
    }

    /// <summary>
    /// 执行鱼公式
    /// </summary>
    /// <param name="isFishLeft">如果为真则执行关乎左面的鱼，否则执行关于右面的公式</param>
    void DoFish(bool isFishLeft, bool IsNeedToShow = false)
    {
        // true: right layer +90 about AxisX, top -90, right -90, top -90, right +90, top -180,
        // right -90. false: the mirror on TempLeft, with the top turning +90 and then 180. Both
        // use whatever TempRight, TempLeft and TempTop were last assigned.
        if (isFishLeft)
        {
            JudgeAndAddTwoList(CreatDtoPath(TempRight, AxisX,90), IsNeedToShow);
            JudgeAndAddTwoList(CreatDtoPath(TempTop, AxisY, -90), IsNeedToShow);
            JudgeAndAddTwoList(CreatDtoPath(TempRight, AxisX, -90), IsNeedToShow);
            JudgeAndAddTwoList(CreatDtoPath(TempTop, AxisY, -90), IsNeedToShow);
            JudgeAndAddTwoList(CreatDtoPath(TempRight,AxisX, 90), IsNeedToShow);
            JudgeAndAddTwoList(CreatDtoPath(TempTop, AxisY, -180), IsNeedToShow);
            JudgeAndAddTwoList(CreatDtoPath(TempRight, AxisX, -90), IsNeedToShow);
        }
        else
        {
            JudgeAndAddTwoList(CreatDtoPath(TempLeft, AxisX, 90), IsNeedToShow);
            JudgeAndAddTwoList(CreatDtoPath(TempTop, AxisY, +90), IsNeedToShow);
            JudgeAndAddTwoList(CreatDtoPath(TempLeft, AxisX,-90), IsNeedToShow);
            JudgeAndAddTwoList(CreatDtoPath(TempTop, AxisY, +90), IsNeedToShow);
            JudgeAndAddTwoList(CreatDtoPath(TempLeft, AxisX, 90), IsNeedToShow);
            JudgeAndAddTwoList(CreatDtoPath(TempTop, AxisY, 180), IsNeedToShow);
            JudgeAndAddTwoList(CreatDtoPath(TempLeft, AxisX, -90), IsNeedToShow);
        }
    }

    void DoMidSideCorner(bool IsNeedToShow = false)
    {

        // max holds UnitDistance and min holds UnitDistanceHalfBigger, so the target vectors below
        // read, for example, (-min, 0, -max) as x = -UnitDistanceHalfBigger, z = -UnitDistance.
        int max = UnitDistance;
        int min = UnitDistanceHalfBigger;
        Transform aimSide;
        Transform wallMidCornerTarget;
        // Four passes, one for each middle-edge anchor: mid11 face3, mid13 face4, mid33 face5,
        // mid31 face2. Pass i starts with trio i of left, front and right faces: trio 0 is mid21
        // face2, mid12 face3, mid23 face4, and each following trio shifts one step along mid21,
        // mid12, mid23, mid32. The outer loop never breaks, so all four passes run.
        for (int i = 0; i < 4; i++)
        {
            if (i == 0)
            {
                aimSide = mid11.transform.Find("face3").Find("p");
                TempLeft = GetFace(mid21, "face2");
                TempFront = GetFace(mid12, "face3");
                TempRight = GetFace(mid23, "face4");
            }
            else if (i == 1)
            {
                aimSide = mid13.transform.Find("face4").Find("p");
                TempLeft = GetFace(mid12, "face3");
                TempFront = GetFace(mid23, "face4");
                TempRight = GetFace(mid32, "face5");
            }
            else if (i == 2)
            {
                aimSide = mid33.transform.Find("face5").Find("p");
                TempLeft = GetFace(mid23, "face4");
                TempFront = GetFace(mid32, "face5");
                TempRight = GetFace(mid21, "face2");
            }
            else
            {
                aimSide = mid31.transform.Find("face2").Find("p");
                TempLeft = GetFace(mid32, "face5");
                TempFront = GetFace(mid21, "face2");
                TempRight = GetFace(mid12, "face3");
            }

            // Anchor in the middle layer at the -x,-z edge, facing -x. The scan first turns the
            // top 90 whenever one of the other three edge anchors occupies the top's -z edge spot
            // in either orientation. Then: left formula, a half top turn, left formula.
            if (Vector3.Distance(aimSide.position, new Vector3(-min, 0, -max)) < 1f)
            {
                for (int j = 0; j < 3; j++)
                {
                    if (j == 0)
                    {
                        wallMidCornerTarget = mid13.transform.Find("face4").Find("p");
                    }
                    else if (j == 1)
                    {
                        wallMidCornerTarget = mid33.transform.Find("face5").Find("p");
                    }
                    else
                    {
                        wallMidCornerTarget = mid31.transform.Find("face2").Find("p");
                    }
                    if (Vector3.Distance(wallMidCornerTarget.position, new Vector3(0, max, -min)) < 1f || Vector3.Distance(wallMidCornerTarget.position, new Vector3(0, min, -max)) < 1f)
                    {
                        JudgeAndAddTwoList(CreatDtoPath(wallMidCornerTarget.transform.parent.gameObject, AxisY, 90), IsNeedToShow);
                        // Setting j to 0 lets the loop's increment resume the scan at j = 1 after
                        // each top turn.
                        j = 0;
                    }
                }
                FormulaTopGoLeft(IsNeedToShow);
                JudgeAndAddTwoList(TempTop, AxisY, -180, IsNeedToShow);
                FormulaTopGoLeft(IsNeedToShow);


            }
            else if (Vector3.Distance(aimSide.position, new Vector3(max, 0, -min)) < 1f)
            {
                // Anchor at the +x,-z middle edge, facing -z. After clearing the top -z spot:
                // right formula, top -90, one trio back, right formula.
                for (int j = 0; j < 3; j++)
                {
                    if (j == 0)
                    {
                        wallMidCornerTarget = mid13.transform.Find("face4").Find("p");
                    }
                    else if (j == 1)
                    {
                        wallMidCornerTarget = mid33.transform.Find("face5").Find("p");
                    }
                    else
                    {
                        wallMidCornerTarget = mid31.transform.Find("face2").Find("p");
                    }
                    if (Vector3.Distance(wallMidCornerTarget.position, new Vector3(0, max, -min)) < 1f || Vector3.Distance(wallMidCornerTarget.position, new Vector3(0, min, -max)) < 1f)
                    {
                        JudgeAndAddTwoList(wallMidCornerTarget.transform.parent.gameObject, AxisY, 90, IsNeedToShow);
                        j = 0;
                    }
                }
                FormulaTopGoRight(IsNeedToShow);
                JudgeAndAddTwoList(TempTop, AxisY, -90, IsNeedToShow);

                // One trio back: i = 1 takes trio 0, i = 2 takes trio 1, i = 3 takes trio 2, and i
                // = 0 takes trio 3.
                if (i == 1)
                {
                    TempLeft = GetFace(mid21, "face2");
                    TempFront = GetFace(mid12, "face3");
                    TempRight = GetFace(mid23, "face4");
                }
                else if (i == 2)
                {
                    TempLeft = GetFace(mid12, "face3");
                    TempFront = GetFace(mid23, "face4");
                    TempRight = GetFace(mid32, "face5");
                }
                else if (i == 3)
                {
                    TempLeft = GetFace(mid23, "face4");
                    TempFront = GetFace(mid32, "face5");
                    TempRight = GetFace(mid21, "face2");
                }
                else
                {
                    TempLeft = GetFace(mid32, "face5");
                    TempFront = GetFace(mid21, "face2");
                    TempRight = GetFace(mid12, "face3");
                }
                FormulaTopGoRight(IsNeedToShow);
            }
            else if (Vector3.Distance(aimSide.position, new Vector3(min, 0, -max)) < 1f)
            {
                // Anchor at the +x,-z middle edge, facing +x. After clearing the spot: right
                // formula, a half top turn, left formula.
                for (int j = 0; j < 3; j++)
                {
                    if (j == 0)
                    {
                        wallMidCornerTarget = mid13.transform.Find("face4").Find("p");
                    }
                    else if (j == 1)
                    {
                        wallMidCornerTarget = mid33.transform.Find("face5").Find("p");
                    }
                    else
                    {
                        wallMidCornerTarget = mid31.transform.Find("face2").Find("p");
                    }
                    if (Vector3.Distance(wallMidCornerTarget.position, new Vector3(0, max, -min)) < 1f || Vector3.Distance(wallMidCornerTarget.position, new Vector3(0, min, -max)) < 1f)
                    {
                        JudgeAndAddTwoList(wallMidCornerTarget.transform.parent.gameObject, AxisY, 90, IsNeedToShow);
                        j = 0;
                    }
                }
                FormulaTopGoRight(IsNeedToShow);
                JudgeAndAddTwoList(TempTop, AxisY, -180, IsNeedToShow);
                FormulaTopGoLeft(IsNeedToShow);

            }
            else if (Vector3.Distance(aimSide.position, new Vector3(min, 0, max)) < 1f)
            {

                // Anchor at the +x,+z middle edge, facing +x. The trio moves one forward (i = 3
                // takes trio 0, otherwise trio i + 1), the top's +x edge spot is cleared, then
                // right formula, the trio one back from i, and right formula again.
                if (i == 3)
                {
                    TempLeft = GetFace(mid21, "face2");
                    TempFront = GetFace(mid12, "face3");
                    TempRight = GetFace(mid23, "face4");
                }
                else if (i == 0)
                {
                    TempLeft = GetFace(mid12, "face3");
                    TempFront = GetFace(mid23, "face4");
                    TempRight = GetFace(mid32, "face5");
                }
                else if (i == 1)
                {
                    TempLeft = GetFace(mid23, "face4");
                    TempFront = GetFace(mid32, "face5");
                    TempRight = GetFace(mid21, "face2");
                }
                else
                {
                    TempLeft = GetFace(mid32, "face5");
                    TempFront = GetFace(mid21, "face2");
                    TempRight = GetFace(mid12, "face3");
                }
                for (int j = 0; j < 3; j++)
                {
                    if (j == 0)
                    {
                        wallMidCornerTarget = mid13.transform.Find("face4").Find("p");
                    }
                    else if (j == 1)
                    {
                        wallMidCornerTarget = mid33.transform.Find("face5").Find("p");
                    }
                    else
                    {
                        wallMidCornerTarget = mid31.transform.Find("face2").Find("p");
                    }
                    if (Vector3.Distance(wallMidCornerTarget.position, new Vector3(min, max, 0)) < 1f || Vector3.Distance(wallMidCornerTarget.position, new Vector3(max, min, 0)) < 1f)
                    {
                        JudgeAndAddTwoList(CreatDtoPath(wallMidCornerTarget.transform.parent.gameObject, AxisY, 90), IsNeedToShow);
                        j = 0;
                    }
                }

                FormulaTopGoRight(IsNeedToShow);
                if (i == 1)
                {
                    TempLeft = GetFace(mid21, "face2");
                    TempFront = GetFace(mid12, "face3");
                    TempRight = GetFace(mid23, "face4");
                }
                else if (i == 2)
                {
                    TempLeft = GetFace(mid12, "face3");
                    TempFront = GetFace(mid23, "face4");
                    TempRight = GetFace(mid32, "face5");
                }
                else if (i == 3)
                {
                    TempLeft = GetFace(mid23, "face4");
                    TempFront = GetFace(mid32, "face5");
                    TempRight = GetFace(mid21, "face2");
                }
                else
                {
                    TempLeft = GetFace(mid32, "face5");
                    TempFront = GetFace(mid21, "face2");
                    TempRight = GetFace(mid12, "face3");
                }
                FormulaTopGoRight(IsNeedToShow);
            }
            else if (Vector3.Distance(aimSide.position, new Vector3(max, 0, min)) < 1f)
            {
                // Anchor at the +x,+z middle edge, facing +z. Trio i + 1, clear the top +x spot,
                // right formula, top -90, back to trio i, left formula.
                if (i == 3)
                {
                    TempLeft = GetFace(mid21, "face2");
                    TempFront = GetFace(mid12, "face3");
                    TempRight = GetFace(mid23, "face4");
                }
                else if (i == 0)
                {
                    TempLeft = GetFace(mid12, "face3");
                    TempFront = GetFace(mid23, "face4");
                    TempRight = GetFace(mid32, "face5");
                }
                else if (i == 1)
                {
                    TempLeft = GetFace(mid23, "face4");
                    TempFront = GetFace(mid32, "face5");
                    TempRight = GetFace(mid21, "face2");
                }
                else
                {
                    TempLeft = GetFace(mid32, "face5");
                    TempFront = GetFace(mid21, "face2");
                    TempRight = GetFace(mid12, "face3");
                }
                for (int j = 0; j < 3; j++)
                {
                    if (j == 0)
                    {
                        wallMidCornerTarget = mid13.transform.Find("face4").Find("p");
                    }
                    else if (j == 1)
                    {
                        wallMidCornerTarget = mid33.transform.Find("face5").Find("p");
                    }
                    else
                    {
                        wallMidCornerTarget = mid31.transform.Find("face2").Find("p");
                    }
                    if (Vector3.Distance(wallMidCornerTarget.position, new Vector3(min, max, 0)) < 1f || Vector3.Distance(wallMidCornerTarget.position, new Vector3(max, min, 0)) < 1f)
                    {
                        JudgeAndAddTwoList(CreatDtoPath(wallMidCornerTarget.transform.parent.gameObject, AxisY, 90), IsNeedToShow);
                        j = 0;
                    }
                }

                FormulaTopGoRight(IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(TempTop, AxisY, -90), IsNeedToShow);

                if (i == 0)
                {
                    TempLeft = GetFace(mid21, "face2");
                    TempFront = GetFace(mid12, "face3");
                    TempRight = GetFace(mid23, "face4");
                }
                else if (i == 1)
                {
                    TempLeft = GetFace(mid12, "face3");
                    TempFront = GetFace(mid23, "face4");
                    TempRight = GetFace(mid32, "face5");
                }
                else if (i == 2)
                {
                    TempLeft = GetFace(mid23, "face4");
                    TempFront = GetFace(mid32, "face5");
                    TempRight = GetFace(mid21, "face2");
                }
                else
                {
                    TempLeft = GetFace(mid32, "face5");
                    TempFront = GetFace(mid21, "face2");
                    TempRight = GetFace(mid12, "face3");
                }
                FormulaTopGoLeft(IsNeedToShow);
            }
            else if (Vector3.Distance(aimSide.position, new Vector3(-max, 0, min)) < 1f)
            {

                // Anchor at the -x,+z middle edge, facing +z. Trio i - 1, clear the top -x spot,
                // left formula, top +90, back to trio i, left formula.
                if (i == 1)
                {
                    TempLeft = GetFace(mid21, "face2");
                    TempFront = GetFace(mid12, "face3");
                    TempRight = GetFace(mid23, "face4");
                }
                else if (i == 2)
                {
                    TempLeft = GetFace(mid12, "face3");
                    TempFront = GetFace(mid23, "face4");
                    TempRight = GetFace(mid32, "face5");
                }
                else if (i == 3)
                {
                    TempLeft = GetFace(mid23, "face4");
                    TempFront = GetFace(mid32, "face5");
                    TempRight = GetFace(mid21, "face2");
                }
                else
                {
                    TempLeft = GetFace(mid32, "face5");
                    TempFront = GetFace(mid21, "face2");
                    TempRight = GetFace(mid12, "face3");
                }
                for (int j = 0; j < 3; j++)
                {
                    if (j == 0)
                    {
                        wallMidCornerTarget = mid13.transform.Find("face4").Find("p");
                    }
                    else if (j == 1)
                    {
                        wallMidCornerTarget = mid33.transform.Find("face5").Find("p");
                    }
                    else
                    {
                        wallMidCornerTarget = mid31.transform.Find("face2").Find("p");
                    }
                    if (Vector3.Distance(wallMidCornerTarget.position, new Vector3(-min, max, 0)) < 1f || Vector3.Distance(wallMidCornerTarget.position, new Vector3(-max, min, 0)) < 1f)
                    {
                        JudgeAndAddTwoList(CreatDtoPath(wallMidCornerTarget.transform.parent.gameObject, AxisY, 90), IsNeedToShow);
                        j = 0;
                    }
                }
                FormulaTopGoLeft(IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(TempTop, AxisY, 90), IsNeedToShow);

                if (i == 0)
                {
                    TempLeft = GetFace(mid21, "face2");
                    TempFront = GetFace(mid12, "face3");
                    TempRight = GetFace(mid23, "face4");
                }
                else if (i == 1)
                {
                    TempLeft = GetFace(mid12, "face3");
                    TempFront = GetFace(mid23, "face4");
                    TempRight = GetFace(mid32, "face5");
                }
                else if (i == 2)
                {
                    TempLeft = GetFace(mid23, "face4");
                    TempFront = GetFace(mid32, "face5");
                    TempRight = GetFace(mid21, "face2");
                }
                else
                {
                    TempLeft = GetFace(mid32, "face5");
                    TempFront = GetFace(mid21, "face2");
                    TempRight = GetFace(mid12, "face3");
                }
                FormulaTopGoLeft(IsNeedToShow);

            }
            else if (Vector3.Distance(aimSide.position, new Vector3(-min, 0, max)) < 1f)
            {

                // Anchor at the -x,+z middle edge, facing -x. Trio i - 1, clear the top -x spot,
                // left formula, a half top turn, right formula.
                if (i == 1)
                {
                    TempLeft = GetFace(mid21, "face2");
                    TempFront = GetFace(mid12, "face3");
                    TempRight = GetFace(mid23, "face4");
                }
                else if (i == 2)
                {
                    TempLeft = GetFace(mid12, "face3");
                    TempFront = GetFace(mid23, "face4");
                    TempRight = GetFace(mid32, "face5");
                }
                else if (i == 3)
                {
                    TempLeft = GetFace(mid23, "face4");
                    TempFront = GetFace(mid32, "face5");
                    TempRight = GetFace(mid21, "face2");
                }
                else
                {
                    TempLeft = GetFace(mid32, "face5");
                    TempFront = GetFace(mid21, "face2");
                    TempRight = GetFace(mid12, "face3");
                }
                for (int j = 0; j < 3; j++)
                {
                    if (j == 0)
                    {
                        wallMidCornerTarget = mid13.transform.Find("face4").Find("p");
                    }
                    else if (j == 1)
                    {
                        wallMidCornerTarget = mid33.transform.Find("face5").Find("p");
                    }
                    else
                    {
                        wallMidCornerTarget = mid31.transform.Find("face2").Find("p");
                    }
                    if (Vector3.Distance(wallMidCornerTarget.position, new Vector3(-min, max, 0)) < 1f || Vector3.Distance(wallMidCornerTarget.position, new Vector3(-max, min, 0)) < 1f)
                    {
                        JudgeAndAddTwoList(CreatDtoPath(wallMidCornerTarget.transform.parent.gameObject, AxisY, 90), IsNeedToShow);
                        j = 0;
                    }
                }
                FormulaTopGoLeft(IsNeedToShow);
                JudgeAndAddTwoList(TempTop, AxisY, -180, IsNeedToShow);
                FormulaTopGoRight(IsNeedToShow);

            }
            else if (Vector3.Distance(aimSide.position, new Vector3(0, max, -min)) < 1f)
            {
                // Already in the top layer at the -z edge with the anchor facing -z, so only the
                // left formula is needed.
                FormulaTopGoLeft(IsNeedToShow);
            }
            else if (Vector3.Distance(aimSide.position, new Vector3(0, min, -max)) < 1f)
            {
                // Top -z edge with the anchor facing up: top +90, trio i - 1, right formula.
                JudgeAndAddTwoList(aimSide.transform.parent.gameObject, AxisY, 90, IsNeedToShow);
                if (i == 1)
                {
                    TempLeft = GetFace(mid21, "face2");
                    TempFront = GetFace(mid12, "face3");
                    TempRight = GetFace(mid23, "face4");
                }
                else if (i == 2)
                {
                    TempLeft = GetFace(mid12, "face3");
                    TempFront = GetFace(mid23, "face4");
                    TempRight = GetFace(mid32, "face5");
                }
                else if (i == 3)
                {
                    TempLeft = GetFace(mid23, "face4");
                    TempFront = GetFace(mid32, "face5");
                    TempRight = GetFace(mid21, "face2");
                }
                else
                {
                    TempLeft = GetFace(mid32, "face5");
                    TempFront = GetFace(mid21, "face2");
                    TempRight = GetFace(mid12, "face3");
                }
                FormulaTopGoRight(IsNeedToShow);

            }
            else if (Vector3.Distance(aimSide.position, new Vector3(-min, max, 0)) < 1f)
            {
                // Top -x edge facing -x: top -90, then the left formula.
                JudgeAndAddTwoList(aimSide.transform.parent.gameObject, AxisY, -90, IsNeedToShow);
                FormulaTopGoLeft(IsNeedToShow);
            }
            else if (Vector3.Distance(aimSide.position, new Vector3(-max, min,0)) < 1f)
            {
                // Top -x edge facing up: no top turn, trio i - 1, right formula.
                if (i == 1)
                {
                    TempLeft = GetFace(mid21, "face2");
                    TempFront = GetFace(mid12, "face3");
                    TempRight = GetFace(mid23, "face4");
                }
                else if (i == 2)
                {
                    TempLeft = GetFace(mid12, "face3");
                    TempFront = GetFace(mid23, "face4");
                    TempRight = GetFace(mid32, "face5");
                }
                else if (i == 3)
                {
                    TempLeft = GetFace(mid23, "face4");
                    TempFront = GetFace(mid32, "face5");
                    TempRight = GetFace(mid21, "face2");
                }
                else
                {
                    TempLeft = GetFace(mid32, "face5");
                    TempFront = GetFace(mid21, "face2");
                    TempRight = GetFace(mid12, "face3");
                }
                FormulaTopGoRight(IsNeedToShow);
            }
            else if (Vector3.Distance(aimSide.position, new Vector3(min,max,0)) < 1f)
            {
                // Top +x edge facing +x: top +90, then the left formula.
                JudgeAndAddTwoList(aimSide.transform.parent.gameObject, AxisY, 90, IsNeedToShow);
                FormulaTopGoLeft(IsNeedToShow);
            }
            else if (Vector3.Distance(aimSide.position, new Vector3(max, min, 0)) < 1f)
            {//√
                // Top +x edge facing up: a half top turn, trio i - 1, right formula.
                JudgeAndAddTwoList(aimSide.transform.parent.gameObject, AxisY, 180, IsNeedToShow);
                if (i == 1)
                {
                    TempLeft = GetFace(mid21, "face2");
                    TempFront = GetFace(mid12, "face3");
                    TempRight = GetFace(mid23, "face4");
                }
                else if (i == 2)
                {
                    TempLeft = GetFace(mid12, "face3");
                    TempFront = GetFace(mid23, "face4");
                    TempRight = GetFace(mid32, "face5");
                }
                else if (i == 3)
                {
                    TempLeft = GetFace(mid23, "face4");
                    TempFront = GetFace(mid32, "face5");
                    TempRight = GetFace(mid21, "face2");
                }
                else
                {
                    TempLeft = GetFace(mid32, "face5");
                    TempFront = GetFace(mid21, "face2");
                    TempRight = GetFace(mid12, "face3");
                }
                FormulaTopGoRight(IsNeedToShow);
            }
            else if (Vector3.Distance(aimSide.position, new Vector3(0, max, min)) < 1f)
            {
                // Top +z edge facing +z: a half top turn, then the left formula.
                JudgeAndAddTwoList(aimSide.transform.parent.gameObject, AxisY, -180, IsNeedToShow);
                FormulaTopGoLeft(IsNeedToShow);
            }
            else if (Vector3.Distance(aimSide.position, new Vector3(0, min, max)) < 1f)
            {//√
                // Top +z edge facing up: top -90, trio i - 1, right formula. An anchor at
                // (-UnitDistance, 0, -UnitDistanceHalfBigger), the placed position, matches no
                // branch, so that pass adds nothing here.
                JudgeAndAddTwoList(aimSide.transform.parent.gameObject, AxisY, -90, IsNeedToShow);
                if (i == 1)
                {
                    TempLeft = GetFace(mid21, "face2");
                    TempFront = GetFace(mid12, "face3");
                    TempRight = GetFace(mid23, "face4");
                }
                else if (i == 2)
                {
                    TempLeft = GetFace(mid12, "face3");
                    TempFront = GetFace(mid23, "face4");
                    TempRight = GetFace(mid32, "face5");
                }
                else if (i == 3)
                {
                    TempLeft = GetFace(mid23, "face4");
                    TempFront = GetFace(mid32, "face5");
                    TempRight = GetFace(mid21, "face2");
                }
                else
                {
                    TempLeft = GetFace(mid32, "face5");
                    TempFront = GetFace(mid21, "face2");
                    TempRight = GetFace(mid12, "face3");
                }
                FormulaTopGoRight(IsNeedToShow);
            }
            // Every pass ends by turning the layers of mid12 and bot12 by +90 about AxisY, leaving
            // the top layer unturned. After the four passes those two layers have turned a full
            // 360 degrees.
            JudgeAndAddTwoList(mid12.transform.Find("face3").gameObject, AxisY, 90, IsNeedToShow);

            JudgeAndAddTwoList(bot12.transform.Find("face3").gameObject, AxisY, 90, IsNeedToShow);
        }
    }

    void DoTopFlower(bool IsNeedToShow= false)
    {
        // whichIsFinish marks four up-facing edge spots around the top center: index 0 at z ≈
        // +UnitDistance, 1 at x ≈ -UnitDistance, 2 at z ≈ -UnitDistance, 3 at x ≈ +UnitDistance.
        // u1 to u4 record whether bot12, bot21, bot23 and bot32 already have their face6 anchor in
        // one of those spots.
        bool[] whichIsFinish = new bool[] { false, false, false, false };
        bool u1 = false, u2 = false, u3 = false, u4 = false;
        Transform target = bot12.transform.Find("face6").Find("p");
        // An anchor only counts when it faces up (y ≈ UnitDistanceHalfBigger); the x or z test
        // then names its spot.
        if (Mathf.Abs(target.position.y - UnitDistanceHalfBigger) < 1f)
        {
            if (Mathf.Abs(target.position.z - UnitDistance) < 1f)
            {
                whichIsFinish[0] = true;
                u1 = true;
            }
            else if (Mathf.Abs(target.position.z + UnitDistance) < 1f)
            {
                whichIsFinish[2] = true;
                u1 = true;
            }
            else if (Mathf.Abs(target.position.x - UnitDistance) < 1f)
            {
                whichIsFinish[3] = true;
                u1 = true;
            }
            else if (Mathf.Abs(target.position.x + UnitDistance) < 1f)
            {
                whichIsFinish[1] = true;
                u1 = true;
            }
        }
        target = bot21.transform.Find("face6").Find("p");

        if (Mathf.Abs(target.position.y - UnitDistanceHalfBigger) < 1f)
        {
            if (Mathf.Abs(target.position.z - UnitDistance) < 1f)
            {
                whichIsFinish[0] = true;
                u2 = true;
            }
            else if (Mathf.Abs(target.position.z + UnitDistance) < 1f)
            {
                whichIsFinish[2] = true;
                u2 = true;
            }
            else if (Mathf.Abs(target.position.x - UnitDistance) < 1f)
            {
                whichIsFinish[3] = true;
                u2 = true;
            }
            else if (Mathf.Abs(target.position.x + UnitDistance) < 1f)
            {
                whichIsFinish[1] = true;
                u2 = true;
            }

        }
        target = bot23.transform.Find("face6").Find("p");

        if (Mathf.Abs(target.position.y - UnitDistanceHalfBigger) < 1f)
        {
            if (Mathf.Abs(target.position.z - UnitDistance) < 1f)
            {
                whichIsFinish[0] = true;
                u3 = true;
            }
            else if (Mathf.Abs(target.position.z + UnitDistance) < 1f)
            {
                whichIsFinish[2] = true;
                u3 = true;
            }
            else if (Mathf.Abs(target.position.x - UnitDistance) < 1f)
            {
                whichIsFinish[3] = true;
                u3 = true;
            }
            else if (Mathf.Abs(target.position.x + UnitDistance) < 1f)
            {
                whichIsFinish[1] = true;
                u3 = true;
            }
        }
        target = bot32.transform.Find("face6").Find("p");

        if (Mathf.Abs(target.position.y - UnitDistanceHalfBigger) < 1f)
        {
            if (Mathf.Abs(target.position.z - UnitDistance) < 1f)
            {
                whichIsFinish[0] = true;
                u4 = true;
            }
            else if (Mathf.Abs(target.position.z + UnitDistance) < 1f)
            {
                whichIsFinish[2] = true;
                u4 = true;
            }
            else if (Mathf.Abs(target.position.x - UnitDistance) < 1f)
            {
                whichIsFinish[3] = true;
                u4 = true;
            }
            else if (Mathf.Abs(target.position.x + UnitDistance) < 1f)
            {
                whichIsFinish[1] = true;
                u4 = true;
            }
        }

        // p counts the quarter turns already given to the top layer, so 90 * (index - p) is the
        // extra turn that brings spot index to where spot 0 was. Spot 0 itself needs no turn.
        bool isFinish = false;
        var p = 0;
        for (int index = 0; index < 4; index++)
        {
            if (!whichIsFinish[index])
            {
                var turn = 90 * (index - p);
                // Spot 1: one quarter turn, and p becomes 1.
                if (index == 1)
                {
                    p += 1;
                    JudgeAndAddTwoList(CreatDtoPath(top22, AxisY, turn), IsNeedToShow);
                }
                else if (index == 2)
                {
                    // Spot 2: 180 when p = 0 or 90 when p = 1. In both cases p becomes 2
                    // afterwards.
                    JudgeAndAddTwoList(CreatDtoPath(top22, AxisY, turn), IsNeedToShow);
                    if (90 * (index - p) == 90)
                    {
                        ++p;
                    }
                    else if (90 * (index - p) == 180)
                    {
                        p += 2;
                    }
                }
                else if (index == 3)
                {
                    // Spot 3: 270 with p = 0 is sent as -90, p = 1 gives 180, and p = 2 gives 90.
                    // Example: spots 1 and 2 empty with 0 and 3 filled gives +90 and then +90, 180
                    // in total. The top layer is not turned back at the end.
                    if (90 * (index - p) == 270)
                    {
                        turn = -90;
                    }
                    else
                    {
                        turn = 90 * (index - p);
                    }
                    JudgeAndAddTwoList(CreatDtoPath(top22, AxisY, turn), IsNeedToShow);
                }

                // Takes the first of bot12, bot21, bot23, bot32 whose face6 anchor is not yet up,
                // and applies the turns for its current anchor position.
                for (int num = 0; num < 4; ++num)
                {
                    isFinish = false;
                    if (num == 0)
                    {
                        if (!u1)
                        {
                            target = bot12.transform.Find("face6").Find("p");
                            isFinish = true;
                        }
                    }
                    else if (num == 1)
                    {
                        if (!u2)
                        {
                            target = bot21.transform.Find("face6").Find("p");
                            isFinish = true;
                        }
                    }
                    else if (num == 2)
                    {
                        if (!u3)
                        {
                            target = bot23.transform.Find("face6").Find("p");
                            isFinish = true;
                        }
                    }
                    else if (num == 3)
                    {
                        if (!u4)
                        {
                            target = bot32.transform.Find("face6").Find("p");
                            isFinish = true;
                        }
                    }
                    if (isFinish)
                    {
                        // Twenty position tests, each with its own fixed turn list. For example,
                        // (0, UnitDistance, UnitDistanceHalfBigger) is an anchor in the top layer
                        // on the z edge facing +z.
                        if (Vector3.Distance(target.position, new Vector3(0, UnitDistance, UnitDistanceHalfBigger)) < 1f)
                        {
                            JudgeAndAddTwoList(CreatDtoPath(target.transform.parent.gameObject, AxisZ, 90), IsNeedToShow);
                            JudgeAndAddTwoList(CreatDtoPath(target.transform.parent.gameObject, AxisY, -90), IsNeedToShow);
                            JudgeAndAddTwoList(CreatDtoPath(target.transform.parent.gameObject, AxisZ, 90), IsNeedToShow);
                        }
                        else if (Vector3.Distance(target.position, new Vector3(-UnitDistance, 0, UnitDistanceHalfBigger)) < 1f)
                        {
                            JudgeAndAddTwoList(CreatDtoPath(target.transform.parent.gameObject, AxisY, 90), IsNeedToShow);
                            JudgeAndAddTwoList(CreatDtoPath(target.transform.parent.gameObject, AxisZ, -90), IsNeedToShow);
                        }
                        else if (Vector3.Distance(target.position, new Vector3(UnitDistance, 0, UnitDistanceHalfBigger)) < 1f)
                        {
                            JudgeAndAddTwoList(CreatDtoPath(target.transform.parent.gameObject, AxisY, -90), IsNeedToShow);
                            JudgeAndAddTwoList(CreatDtoPath(target.transform.parent.gameObject, AxisZ, 90), IsNeedToShow);
                        }
                        else if (Vector3.Distance(target.position, new Vector3(0, -UnitDistance, UnitDistanceHalfBigger)) < 1f)
                        {
                            JudgeAndAddTwoList(CreatDtoPath(target.transform.parent.gameObject, AxisZ, 90), IsNeedToShow);
                            JudgeAndAddTwoList(CreatDtoPath(target.transform.parent.gameObject, AxisY, 90), IsNeedToShow);
                            JudgeAndAddTwoList(CreatDtoPath(target.transform.parent.gameObject, AxisZ, -90), IsNeedToShow);
                        }
                        else if (Vector3.Distance(target.position, new Vector3(UnitDistanceHalfBigger, UnitDistance, 0)) < 1f)
                        {
                            JudgeAndAddTwoList(CreatDtoPath(target.transform.parent.gameObject, AxisX, -90), IsNeedToShow);
                            JudgeAndAddTwoList(CreatDtoPath(target.transform.parent.gameObject, AxisZ, -90), IsNeedToShow);
                        }
                        else if (Vector3.Distance(target.position, new Vector3(UnitDistanceHalfBigger, -UnitDistance, 0)) < 1f)
                        {
                            JudgeAndAddTwoList(CreatDtoPath(target.transform.parent.gameObject, AxisY, -90), IsNeedToShow);
                            JudgeAndAddTwoList(CreatDtoPath(target.transform.parent.gameObject, AxisZ, 90), IsNeedToShow);
                            JudgeAndAddTwoList(CreatDtoPath(target.transform.parent.gameObject, AxisY, 90), IsNeedToShow);
                            JudgeAndAddTwoList(CreatDtoPath(target.transform.parent.gameObject, AxisZ, -90), IsNeedToShow);
                        }
                        else if (Vector3.Distance(target.position, new Vector3(UnitDistanceHalfBigger, 0, UnitDistance)) < 1f)
                        {
                            // Anchor at (UnitDistanceHalfBigger, 0, UnitDistance), a middle-layer
                            // piece facing +x; a single -90 turn about AxisZ is used here.
                            JudgeAndAddTwoList(CreatDtoPath(target.transform.parent.gameObject, AxisZ, -90), IsNeedToShow);
                        }
                        else if (Vector3.Distance(target.position, new Vector3(UnitDistanceHalfBigger, 0, -UnitDistance)) < 1f)
                        {
                            JudgeAndAddTwoList(CreatDtoPath(target.transform.parent.gameObject, AxisY, -180), IsNeedToShow);
                            JudgeAndAddTwoList(CreatDtoPath(target.transform.parent.gameObject, AxisZ, 90), IsNeedToShow);
                        }
                        else if (Vector3.Distance(target.position, new Vector3(-UnitDistanceHalfBigger, UnitDistance, 0)) < 1f)
                        {
                            JudgeAndAddTwoList(CreatDtoPath(target.transform.parent.gameObject, AxisX, -90), IsNeedToShow);
                            JudgeAndAddTwoList(CreatDtoPath(target.transform.parent.gameObject, AxisZ, 90), IsNeedToShow);
                        }
                        else if (Vector3.Distance(target.position, new Vector3(-UnitDistanceHalfBigger, -UnitDistance, 0)) < 1f)
                        {
                            JudgeAndAddTwoList(CreatDtoPath(target.transform.parent.gameObject, AxisY, 90), IsNeedToShow);
                            JudgeAndAddTwoList(CreatDtoPath(target.transform.parent.gameObject, AxisZ, 90), IsNeedToShow);
                            JudgeAndAddTwoList(CreatDtoPath(target.transform.parent.gameObject, AxisY, 90), IsNeedToShow);
                            JudgeAndAddTwoList(CreatDtoPath(target.transform.parent.gameObject, AxisZ, -90), IsNeedToShow);
                        }
                        else if (Vector3.Distance(target.position, new Vector3(-UnitDistanceHalfBigger, 0, UnitDistance)) < 1f)
                        {
                            JudgeAndAddTwoList(CreatDtoPath(target.transform.parent.gameObject, AxisZ, 90), IsNeedToShow);
                        }
                        else if (Vector3.Distance(target.position, new Vector3(-UnitDistanceHalfBigger, 0, -UnitDistance)) < 1f)
                        {
                            JudgeAndAddTwoList(CreatDtoPath(target.transform.parent.gameObject, AxisY, 180), IsNeedToShow);
                            JudgeAndAddTwoList(CreatDtoPath(target.transform.parent.gameObject, AxisZ, -90), IsNeedToShow);
                        }
                        else if (Vector3.Distance(target.position, new Vector3(0, UnitDistance, -UnitDistanceHalfBigger)) < 1f)
                        {
                            // The layer through top22's face1 is turned -90 about AxisZ, then the
                            // edge's own layer about AxisX, and then top22's layer is turned back
                            // +90.
                            JudgeAndAddTwoList(CreatDtoPath(top22.transform.FindChild("face1").gameObject, AxisZ, -90), IsNeedToShow);
                            JudgeAndAddTwoList(CreatDtoPath(target.transform.parent.gameObject, AxisX, -90), IsNeedToShow);
                            JudgeAndAddTwoList(CreatDtoPath(top22.transform.FindChild("face1").gameObject, AxisZ, 90), IsNeedToShow);
                        }
                        else if (Vector3.Distance(target.position, new Vector3(0, -UnitDistance, -UnitDistanceHalfBigger)) < 1f)
                        {
                            JudgeAndAddTwoList(CreatDtoPath(target.transform.parent.gameObject,AxisY, 180), IsNeedToShow);
                            JudgeAndAddTwoList(CreatDtoPath(target.transform.parent.gameObject, AxisZ, 90), IsNeedToShow);
                            JudgeAndAddTwoList(CreatDtoPath(target.transform.parent.gameObject, AxisY, 90), IsNeedToShow);
                            JudgeAndAddTwoList(CreatDtoPath(target.transform.parent.gameObject, AxisZ, -90), IsNeedToShow);
                        }
                        else if (Vector3.Distance(target.position, new Vector3(-UnitDistance, 0, -UnitDistanceHalfBigger)) < 1f)
                        {
                            JudgeAndAddTwoList(CreatDtoPath(target.transform.parent.gameObject, AxisY, 90), IsNeedToShow);
                            JudgeAndAddTwoList(CreatDtoPath(target.transform.parent.gameObject, AxisZ, 90), IsNeedToShow);
                        }
                        else if (Vector3.Distance(target.position, new Vector3(UnitDistance, 0, -UnitDistanceHalfBigger)) < 1f)
                        {
                            JudgeAndAddTwoList(CreatDtoPath(target.transform.parent.gameObject,AxisY, -90), IsNeedToShow);
                            JudgeAndAddTwoList(CreatDtoPath(target.transform.parent.gameObject, AxisZ, -90), IsNeedToShow);
                        }
                        else if (Vector3.Distance(target.position, new Vector3(0, -UnitDistanceHalfBigger, UnitDistance)) < 1f)
                        {
                            JudgeAndAddTwoList(CreatDtoPath(target.transform.parent.gameObject, AxisZ, 180), IsNeedToShow);
                        }
                        else if (Vector3.Distance(target.position, new Vector3(0, -UnitDistanceHalfBigger, -UnitDistance)) < 1f)
                        {
                            JudgeAndAddTwoList(CreatDtoPath(target.transform.parent.gameObject, AxisY, 180), IsNeedToShow);
                            JudgeAndAddTwoList(CreatDtoPath(target.transform.parent.gameObject, AxisZ, 180), IsNeedToShow);
                        }
                        else if (Vector3.Distance(target.position, new Vector3(-UnitDistance, -UnitDistanceHalfBigger, 0)) < 1f)
                        {
                            JudgeAndAddTwoList(CreatDtoPath(target.transform.parent.gameObject,AxisY, 90), IsNeedToShow);
                            JudgeAndAddTwoList(CreatDtoPath(target.transform.parent.gameObject, AxisZ, 180), IsNeedToShow);
                        }
                        else if (Vector3.Distance(target.position, new Vector3(UnitDistance, -UnitDistanceHalfBigger, 0)) < 1f)
                        {
                            JudgeAndAddTwoList(CreatDtoPath(target.transform.parent.gameObject,AxisY, -90), IsNeedToShow);
                            JudgeAndAddTwoList(CreatDtoPath(target.transform.parent.gameObject, AxisZ, 180), IsNeedToShow);
                        }
                        // The spot and the edge are marked done and the inner loop stops, even
                        // when none of the position tests matched.
                        whichIsFinish[index] = true;
                        switch (num)
                        {
                            case 0:
                                u1 = true;
                                break;
                            case 1:
                                u2 = true;
                                break;
                            case 2:
                                u3 = true;
                                break;
                            case 3:
                                u4 = true;
                                break;
                        }
                        break;
                    }
                }
            }
        }
    }

    void DoBotCross(bool IsNeedToShow = false)
    {
        Transform aimAround;
        Transform targetCenter;

        // Each pass pairs a bottom edge's side anchor (bot12 face3, bot21 face2, bot23 face4,
        // bot32 face5) with the anchor of the center on the same face name.
        for (int i = 0; i < 4; i++)
        {
            if (i == 0)
            {
                //+ -
                aimAround = bot12.transform.Find("face3").Find("p");
                targetCenter = mid12.transform.Find("face3").Find("p");
            }
            else if (i == 1)
            {
                aimAround = bot21.transform.Find("face2").Find("p");
                targetCenter = mid21.transform.Find("face2").Find("p");
            }
            else if (i == 2)
            {
                aimAround = bot23.transform.Find("face4").Find("p");
                targetCenter = mid23.transform.Find("face4").Find("p");
            }
            else
            {
                aimAround = bot32.transform.Find("face5").Find("p");
                targetCenter = mid32.transform.Find("face5").Find("p");
            }
            // When the edge anchor lines up with its center on both x and z, its side layer gets a
            // half turn, about AxisZ when the anchor has x ≈ 0 and about AxisX otherwise, and the
            // pass moves on.
            if (Mathf.Abs(aimAround.position.x - targetCenter.position.x) < 1f)
            {//√
                if (Mathf.Abs(aimAround.position.z - targetCenter.position.z) < 1f)
                {//√  相对相等
                    if (Mathf.Abs(aimAround.position.x) < 1f)
                    {
                        
                        JudgeAndAddTwoList(CreatDtoPath(aimAround.transform.parent.gameObject, AxisZ, 180), IsNeedToShow);
                        
                    }
                    else
                    {
                        JudgeAndAddTwoList(CreatDtoPath(aimAround.transform.parent.gameObject, AxisX, 180), IsNeedToShow);
                        
                    }


                    continue;
                }
            }
            // Same x only: the edge's layer is first turned 180 about AxisY, then the side half
            // turn is chosen by the center's x.
            if (Mathf.Abs(aimAround.position.x - targetCenter.position.x) < 1f)
            {
                JudgeAndAddTwoList(CreatDtoPath(aimAround.transform.parent.gameObject, AxisY, 180), IsNeedToShow);
                if (Mathf.Abs(targetCenter.position.x) < 1f)
                {
                    JudgeAndAddTwoList(CreatDtoPath(aimAround.transform.parent.gameObject, AxisZ, 180), IsNeedToShow);
                    
                }else
                {
                    JudgeAndAddTwoList(CreatDtoPath(aimAround.transform.parent.gameObject, AxisX, 180), IsNeedToShow);
                }
            }
            else if (Mathf.Abs(aimAround.position.z - targetCenter.position.z) < 1f)
            {
                // Same z only: handled exactly like the same-x case.
                JudgeAndAddTwoList(CreatDtoPath(aimAround.transform.parent.gameObject, AxisY, 180), IsNeedToShow);
                if (Mathf.Abs(targetCenter.position.x) < 1f)
                {
                    JudgeAndAddTwoList(CreatDtoPath(aimAround.transform.parent.gameObject, AxisZ, 180), IsNeedToShow);
                    
                }
                else
                {
                    JudgeAndAddTwoList(CreatDtoPath(aimAround.transform.parent.gameObject, AxisX, 180), IsNeedToShow);
                }
            }
            else
            {
                // Neither coordinate matches. Four specific pairs of edge side and center side
                // take a +90 AxisY turn; every other case takes -90. Then comes the side half
                // turn.
                if (Mathf.Abs(aimAround.position.z + UnitDistanceHalfBigger) < 1f && Mathf.Abs(targetCenter.position.x + UnitDistanceHalfBigger) < 1f)
                {
                    JudgeAndAddTwoList(CreatDtoPath(aimAround.transform.parent.gameObject, AxisY, 90), IsNeedToShow);
                    if (Mathf.Abs(targetCenter.position.x) < 1f)
                    {
                        JudgeAndAddTwoList(CreatDtoPath(aimAround.transform.parent.gameObject, AxisZ, 180), IsNeedToShow);
                        
                    }
                    else
                    {
                        JudgeAndAddTwoList(CreatDtoPath(aimAround.transform.parent.gameObject, AxisX, 180), IsNeedToShow);
                    }
                }
                else if (Mathf.Abs(aimAround.position.x + UnitDistanceHalfBigger) < 1f && Mathf.Abs(targetCenter.position.z - UnitDistanceHalfBigger) < 1f)
                {
                    JudgeAndAddTwoList(CreatDtoPath(aimAround.transform.parent.gameObject, AxisY, 90), IsNeedToShow);
                    if (Mathf.Abs(targetCenter.position.x) < 1f)
                    {
                        JudgeAndAddTwoList(CreatDtoPath(aimAround.transform.parent.gameObject, AxisZ, 180), IsNeedToShow);
                        
                    }
                    else
                    {
                        JudgeAndAddTwoList(CreatDtoPath(aimAround.transform.parent.gameObject, AxisX, 180), IsNeedToShow);
                    }
                }
                else if (Mathf.Abs(aimAround.position.z - UnitDistanceHalfBigger) < 1f && Mathf.Abs(targetCenter.position.x - UnitDistanceHalfBigger) < 1f)
                {
                    JudgeAndAddTwoList(CreatDtoPath(aimAround.transform.parent.gameObject, AxisY, 90), IsNeedToShow);
                    if (Mathf.Abs(targetCenter.position.x) < 1f)
                    {
                        JudgeAndAddTwoList(CreatDtoPath(aimAround.transform.parent.gameObject, AxisZ, 180), IsNeedToShow);
                        
                    }
                    else
                    {
                        JudgeAndAddTwoList(CreatDtoPath(aimAround.transform.parent.gameObject, AxisX, 180), IsNeedToShow);
                    }
                }
                else if (Mathf.Abs(aimAround.position.x - UnitDistanceHalfBigger) < 1f && Mathf.Abs(targetCenter.position.z + UnitDistanceHalfBigger) < 1f)
                {
                    JudgeAndAddTwoList(CreatDtoPath(aimAround.transform.parent.gameObject, AxisY, 90), IsNeedToShow);
                    if (Mathf.Abs(targetCenter.position.x) < 1f)
                    {
                        JudgeAndAddTwoList(CreatDtoPath(aimAround.transform.parent.gameObject, AxisZ, 180), IsNeedToShow);
                        
                    }
                    else
                    {
                        JudgeAndAddTwoList(CreatDtoPath(aimAround.transform.parent.gameObject, AxisX, 180), IsNeedToShow);
                    }
                }
                else
                {
                    JudgeAndAddTwoList(CreatDtoPath(aimAround.transform.parent.gameObject ,AxisY, -90), IsNeedToShow);
                    if (Mathf.Abs(targetCenter.position.x) < 1f)
                    {
                        JudgeAndAddTwoList(CreatDtoPath(aimAround.transform.parent.gameObject, AxisZ, 180), IsNeedToShow);
                        
                    }
                    else
                    {
                        JudgeAndAddTwoList(CreatDtoPath(aimAround.transform.parent.gameObject, AxisX, 180), IsNeedToShow);
                    }
                }
            }
        }
    }

    void DoTopSideCorner(bool IsNeedToShow = false)
    {
        Transform alongSideCornerL;//x
        Transform alongSideCornerR;//y
        // At most three rounds.
        for (int times = 0; times < 3; times++)
        {
            // Done when each side's two top corner anchors with the same face name lie 2 *
            // UnitDistance apart, which is the spacing this test treats as both corners showing on
            // that side.
            if (Mathf.Abs(Vector3.Distance(GetPosition(top11, "face3"), GetPosition(top13, "face3")) - 2 * UnitDistance) < 1f
                && Mathf.Abs(Vector3.Distance(GetPosition(top13, "face4"), GetPosition(top33, "face4")) - 2 * UnitDistance) < 1f
                && Mathf.Abs(Vector3.Distance(GetPosition(top33, "face5"), GetPosition(top31, "face5")) - 2 * UnitDistance) < 1f
                && Mathf.Abs(Vector3.Distance(GetPosition(top31, "face2"), GetPosition(top11, "face2")) - 2 * UnitDistance) < 1f)
            {
                break;
            }
            // Finds the first side whose pair has that spacing and turns the top (up to four
            // quarter turns) until its first anchor has x ≈ UnitDistanceHalfBigger, then stops
            // searching. With no such side the top is left as is.
            for (int index = 0; index < 4; index++)
            {
                if (index == 0)
                {
                    alongSideCornerL = top11.transform.Find("face3").Find("p");
                    alongSideCornerR = top13.transform.Find("face3").Find("p");
                }
                else if (index == 1)
                {
                    alongSideCornerL = top13.transform.Find("face4").Find("p");
                    alongSideCornerR = top33.transform.Find("face4").Find("p");
                }
                else if (index == 2)
                {
                    alongSideCornerL = top33.transform.Find("face5").Find("p");
                    alongSideCornerR = top31.transform.Find("face5").Find("p");
                }
                else
                {
                    alongSideCornerL = top31.transform.Find("face2").Find("p");
                    alongSideCornerR = top11.transform.Find("face2").Find("p");
                }
                if (Mathf.Abs(Vector3.Distance(alongSideCornerL.position, alongSideCornerR.position) - 2 * UnitDistance) < 1f)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        if (Mathf.Abs(alongSideCornerL.position.x - UnitDistanceHalfBigger) < 1f)
                        {
                            break;
                        }
                        else
                        {
                            JudgeAndAddTwoList(CreatDtoPath(TempTop, AxisY, 90), IsNeedToShow);
                        }
                    }
                    break;
                }

            }
            // Nine turns applied in every round that did not break: right 180, front -180, right
            // +90, TemppBottom's layer +90 about AxisZ, right -90, front -180, right +90,
            // TemppBottom -90, right +90. The Temp faces are the ones last set by SetAllRotate,
            // DoTopCross or DoMidSideCorner.
            JudgeAndAddTwoList(CreatDtoPath(TempRight, AxisX, 180), IsNeedToShow);
            JudgeAndAddTwoList(CreatDtoPath(TempFront, AxisZ, -180), IsNeedToShow);
            JudgeAndAddTwoList(CreatDtoPath(TempRight, AxisX, 90), IsNeedToShow);
            JudgeAndAddTwoList(CreatDtoPath(TemppBottom, AxisZ, 90), IsNeedToShow);
            JudgeAndAddTwoList(CreatDtoPath(TempRight, AxisX, -90), IsNeedToShow);
            JudgeAndAddTwoList(CreatDtoPath(TempFront, AxisZ, -180), IsNeedToShow);
            JudgeAndAddTwoList(CreatDtoPath(TempRight, AxisX, 90), IsNeedToShow);
            JudgeAndAddTwoList(CreatDtoPath(TemppBottom, AxisZ, -90), IsNeedToShow);
            JudgeAndAddTwoList(CreatDtoPath(TempRight, AxisX, 90), IsNeedToShow);
        }
    }

    void DoTopLineCorner(bool IsNeedToShow = false)
    {
        Transform wallTopCornerSelf;
        Transform wallTopCornerBeside;
        // At most five rounds.
        for (int times = 0; times < 5; times++)
        {
            
            // Done test: top12 next to top11 on face3, top21 next to top11 on face2, and top32
            // next to top31 on face5 have anchors UnitDistance apart. When it holds, the top is
            // turned so top12's face3 anchor faces -z, and the loop ends.
            if (Mathf.Abs(Vector3.Distance(GetPosition(top11, "face3"), GetPosition(top12, "face3")) - UnitDistance) < 1f
                && Mathf.Abs(Vector3.Distance(GetPosition(top11, "face2"), GetPosition(top21, "face2")) - UnitDistance) < 1f
                && Mathf.Abs(Vector3.Distance(GetPosition(top31, "face5"), GetPosition(top32, "face5")) - UnitDistance) < 1f)
            {
                wallTopCornerSelf = top12.transform.Find("face3").Find("p");
                if (Mathf.Abs(wallTopCornerSelf.position.z + UnitDistanceHalfBigger) < 1f)
                {//√
                    //不做任何事，z=+
                }
                else if (Mathf.Abs(wallTopCornerSelf.position.z - UnitDistanceHalfBigger) < 1f)
                {//+
                    JudgeAndAddTwoList(CreatDtoPath(wallTopCornerSelf.transform.parent.gameObject, AxisY, 180), IsNeedToShow);
                }
                else if (Mathf.Abs(wallTopCornerSelf.position.x - UnitDistanceHalfBigger) < 1f)
                {//+
                    JudgeAndAddTwoList(CreatDtoPath(wallTopCornerSelf.transform.parent.gameObject, AxisY, 90), IsNeedToShow);
                }
                else if (Mathf.Abs(wallTopCornerSelf.position.x + UnitDistanceHalfBigger) < 1f)
                {//-
                    JudgeAndAddTwoList(CreatDtoPath(wallTopCornerSelf.transform.parent.gameObject, AxisY, -90), IsNeedToShow);
                }
                break;
            }
            // Otherwise the first side whose corner and edge anchors are UnitDistance apart is
            // turned (up to four quarter turns) until the corner anchor faces -z.
            for (int i = 0; i < 4; i++)
            {
                if (i == 0)
                {
                    wallTopCornerSelf = top11.transform.Find("face3").Find("p");
                    wallTopCornerBeside = top12.transform.Find("face3").Find("p");
                }
                else if (i == 1)
                {
                    wallTopCornerSelf = top13.transform.Find("face4").Find("p");
                    wallTopCornerBeside = top23.transform.Find("face4").Find("p");
                }
                else if (i == 2)
                {
                    wallTopCornerSelf = top33.transform.Find("face5").Find("p");
                    wallTopCornerBeside = top32.transform.Find("face5").Find("p");
                }
                else
                {
                    wallTopCornerSelf = top31.transform.Find("face2").Find("p");
                    wallTopCornerBeside = top21.transform.Find("face2").Find("p");
                }
                if (Mathf.Abs(Vector3.Distance(wallTopCornerSelf.position, wallTopCornerBeside.position) - UnitDistance) < 1f)
                {//distance
                    for (int j = 0; j < 4; j++)
                    {
                        if (Mathf.Abs(wallTopCornerSelf.position.z + UnitDistanceHalfBigger) < 1f)
                        {
                            //z = +
                            break;
                        }
                        else
                        {
                            JudgeAndAddTwoList(TempTop, AxisY, 90, IsNeedToShow);
                        }
                    }
                    break;

                }
            }
            // Then the first top edge whose anchor faces +x chooses the DoFish pair. When it is
            // closer than 38 to the neighbouring corner anchor with the same face name, the order
            // is fish true, top -90, fish false; otherwise fish false, top +90, fish true. If no
            // edge faces +x, nothing is applied this round.
            for (int i = 0; i < 4; i++)
            {
                if (i == 0)
                {
                    wallTopCornerSelf = top12.transform.Find("face3").Find("p");
                    wallTopCornerBeside = top11.transform.Find("face3").Find("p");
                    if (Mathf.Abs(wallTopCornerSelf.position.x - UnitDistanceHalfBigger) < 1f)
                    {//+
                        if (Vector3.Distance(wallTopCornerSelf.position, wallTopCornerBeside.position) < 38f)
                        {
                            DoFish(true, IsNeedToShow);
                            JudgeAndAddTwoList(CreatDtoPath(TempTop, AxisY, -90), IsNeedToShow);
                            DoFish(false, IsNeedToShow);
                        }
                        else
                        {
                            DoFish(false, IsNeedToShow);
                            JudgeAndAddTwoList(CreatDtoPath(TempTop, AxisY, 90), IsNeedToShow);
                            DoFish(true, IsNeedToShow);
                        }
                        break;
                    }
                }
                else if (i == 1)
                {
                    wallTopCornerSelf = top23.transform.Find("face4").Find("p");
                    wallTopCornerBeside = top13.transform.Find("face4").Find("p");
                    if (Mathf.Abs(wallTopCornerSelf.position.x - UnitDistanceHalfBigger) < 1f)
                    {
                        if (Vector3.Distance(wallTopCornerSelf.position, wallTopCornerBeside.position) < 38f)
                        {
                            DoFish(true, IsNeedToShow);
                            JudgeAndAddTwoList(CreatDtoPath(TempTop, AxisY, -90), IsNeedToShow);
                            DoFish(false, IsNeedToShow);
                        }
                        else
                        {
                            DoFish(false, IsNeedToShow);
                            JudgeAndAddTwoList(CreatDtoPath(TempTop, AxisY, 90), IsNeedToShow);
                            DoFish(true, IsNeedToShow);
                        }
                        break;
                    }
                }
                else if (i == 2)
                {
                    wallTopCornerSelf = top32.transform.Find("face5").Find("p");
                    wallTopCornerBeside = top33.transform.Find("face5").Find("p");
                    if (Mathf.Abs(wallTopCornerSelf.position.x - UnitDistanceHalfBigger) < 1f)
                    {
                        if (Vector3.Distance(wallTopCornerSelf.position, wallTopCornerBeside.position) < 38f)
                        {
                            DoFish(true, IsNeedToShow);
                            JudgeAndAddTwoList(CreatDtoPath(TempTop, AxisY, -90), IsNeedToShow);
                            DoFish(false, IsNeedToShow);
                        }
                        else
                        {
                            DoFish(false, IsNeedToShow);
                            JudgeAndAddTwoList(CreatDtoPath(TempTop, AxisY, 90), IsNeedToShow);
                            DoFish(true, IsNeedToShow);
                        }
                        break;
                    }
                }
                else
                {
                    wallTopCornerSelf = top21.transform.Find("face2").Find("p");
                    wallTopCornerBeside = top31.transform.Find("face2").Find("p");
                    if (Mathf.Abs(wallTopCornerSelf.position.x - UnitDistanceHalfBigger) < 1f)
                    {
                        if (Vector3.Distance(wallTopCornerSelf.position, wallTopCornerBeside.position) < 38f)
                        {
                            DoFish(true, IsNeedToShow);
                            JudgeAndAddTwoList(CreatDtoPath(TempTop, AxisY, -90), IsNeedToShow);
                            DoFish(false, IsNeedToShow);
                        }
                        else
                        {
                            DoFish(false, IsNeedToShow);
                            JudgeAndAddTwoList(CreatDtoPath(TempTop, AxisY, 90), IsNeedToShow);
                            DoFish(true, IsNeedToShow);
                        }
                        break;
                    }
                }
            }
        }
    }

    void DoBotSideCorner(bool IsNeedToShow = false)
    {
        Transform wallTarget;
        // Here mid holds UnitDistanceHalfBigger and min holds UnitDistane, the reverse of the
        // names in DoMidSideCorner. So (-min, -mid, -min) is an anchor facing -y at the -x,-z
        // corner.
        int mid = Mc.AbsBaseClass.McTripleCubeCorner.Instance.UnitDistanceHalfBigger;
        int min = Mc.AbsBaseClass.McTripleCubeCorner.Instance.UnitDistane;
        // Four passes over the bottom corners' face6 anchors in the order bot11, bot13, bot33,
        // bot31. Each pass matches the anchor against 24 positions and applies a fixed sequence.
        for (int i = 0; i < 4; i++)
        {
            if (i == 0)
            {
                wallTarget = bot11.transform.Find("face6").Find("p");
            }
            else if (i == 1)
            {
                wallTarget = bot13.transform.Find("face6").Find("p");
            }
            else if (i == 2)
            {
                wallTarget = bot33.transform.Find("face6").Find("p");
            }
            else
            {
                wallTarget = bot31.transform.Find("face6").Find("p");
            }
            // Already facing -y at the -x,-z corner, so no turns are added.
            if (Vector3.Distance(wallTarget.position, new Vector3(-min, -mid, -min)) < 1f)
            {
                //底面完成
            }
            else if (Vector3.Distance(wallTarget.position, new Vector3(-min, -min, -mid)) < 1f)
            {
                // Positions with y = -min are bottom-layer corners and those with y = min are
                // top-layer corners. Here the anchor is at the -x,-z bottom corner facing -z.
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisX, -90), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisY, 90), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisX, 90), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisY, -90), IsNeedToShow);

                JudgeAndAddTwoList(mid21.transform.FindChild("face2").gameObject, AxisX, -90, IsNeedToShow);

                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisY, 90), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisX, 90), IsNeedToShow);
            }
            else if (Vector3.Distance(wallTarget.position, new Vector3(-mid, -min, -min)) < 1f)
            {
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisZ, 90), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisY, -90), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisZ, -90), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisY, 90), IsNeedToShow);

                JudgeAndAddTwoList(mid12.transform.Find("face3").gameObject, AxisZ, 90, IsNeedToShow);

                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisY, -90), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisZ, -90), IsNeedToShow);
            }
            else if (Vector3.Distance(wallTarget.position, new Vector3(min, -min, -mid)) < 1f)
            {
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisX, -90), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisY, -90), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisX, 90), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisY, 90), IsNeedToShow);

                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisX, -90), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisY, -90), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisX, 90), IsNeedToShow);
            }
            else if (Vector3.Distance(wallTarget.position, new Vector3(mid, -min, -min)) < 1f)
            {
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisX, -90), IsNeedToShow);
                JudgeAndAddTwoList(mid21.transform.FindChild("face2").gameObject, AxisX, -90, IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisY, 90), IsNeedToShow);
                JudgeAndAddTwoList(mid23.transform.Find("face4").gameObject, AxisX, 90, IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisX, 90), IsNeedToShow);
            }
            else if (Vector3.Distance(wallTarget.position, new Vector3(min, -mid, -min)) < 1f)
            {
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisX, -90), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisY, 90), IsNeedToShow);
                JudgeAndAddTwoList(mid23.transform.Find("face4").gameObject, AxisX, 90, IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisX, -90), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisY, -90), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisX, 90), IsNeedToShow);
            }
            else if (Vector3.Distance(wallTarget.position, new Vector3(-mid, -min, min)) < 1f)
            {
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisX, 90), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisY, -180), IsNeedToShow);
                JudgeAndAddTwoList(mid21.transform.FindChild("face2").gameObject, AxisX, -180, IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisY, 90), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisX, 90), IsNeedToShow);
            }
            else if (Vector3.Distance(wallTarget.position, new Vector3(-min, -min, mid)) < 1f)
            {
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisX, 90), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisY, -90), IsNeedToShow);

                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisX, -90), IsNeedToShow);
                JudgeAndAddTwoList(mid12.transform.Find("face3").gameObject, AxisZ, 90, IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisY, -90), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisZ, -90), IsNeedToShow);
            }
            else if (Vector3.Distance(wallTarget.position, new Vector3(-min, -mid, min)) < 1f)
            {
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisZ, 90), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisY, -180), IsNeedToShow);

                JudgeAndAddTwoList(mid32.transform.Find("face5").gameObject, AxisZ, -90, IsNeedToShow);
                JudgeAndAddTwoList(mid21.transform.FindChild("face2").gameObject, AxisX, -90, IsNeedToShow);

                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisY, 90), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisX, 90), IsNeedToShow);
            }
            else if (Vector3.Distance(wallTarget.position, new Vector3(mid, -min, min)) < 1f)
            {
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisZ, -90), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisY, -90), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisZ, 90), IsNeedToShow);
                JudgeAndAddTwoList(mid12.transform.Find("face3").gameObject, AxisZ, 90, IsNeedToShow);

                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisY, 180), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisZ, -90), IsNeedToShow);
            }
            else if (Vector3.Distance(wallTarget.position, new Vector3(min, -min, mid)) < 1f)
            {
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisZ, -90), IsNeedToShow);
                JudgeAndAddTwoList(mid21.transform.FindChild("face2").gameObject, AxisX, -90, IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisY, 180), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisX, 90), IsNeedToShow);

                JudgeAndAddTwoList(mid32.transform.Find("face5").gameObject, AxisZ, 90, IsNeedToShow);
            }
            else if (Vector3.Distance(wallTarget.position, new Vector3(min, -mid, min)) < 1f)
            {
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisZ, -90), IsNeedToShow);
                JudgeAndAddTwoList(mid12.transform.Find("face3").gameObject, AxisZ, 90, IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisY, 180), IsNeedToShow);
                JudgeAndAddTwoList(mid32.transform.Find("face5").gameObject, AxisZ, 90, IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisZ, -90), IsNeedToShow);
            }
            else if (Vector3.Distance(wallTarget.position, new Vector3(-mid, min, -min)) < 1f)
            {
                // From here on the corner sits in the top layer; for example, (-mid, min, -min)
                // faces -x above the -x,-z slot.
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisX, -90), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisY, -90), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisX, 90), IsNeedToShow);
            }
            else if (Vector3.Distance(wallTarget.position, new Vector3(-min, min, -mid)) < 1f)
            {
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisZ, 90), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisY, 90), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisZ, -90), IsNeedToShow);
            }
            else if (Vector3.Distance(wallTarget.position, new Vector3(-min, mid, -min)) < 1f)
            {
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisX, -90), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisY, -180), IsNeedToShow);
                JudgeAndAddTwoList(mid21.transform.FindChild("face2").gameObject, AxisX, 90, IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisY, 90), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisX, -90), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisY, -90), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisX, 90), IsNeedToShow);
            }
            else if (Vector3.Distance(wallTarget.position, new Vector3(min, min, -mid)) < 1f)
            {
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisY, 90), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisX, -90), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisY, -90), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisX, 90), IsNeedToShow);
            }
            else if (Vector3.Distance(wallTarget.position, new Vector3(mid, min, -min)) < 1f)
            {
                JudgeAndAddTwoList(mid21.transform.FindChild("face2").gameObject, AxisX, -90, IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisY, 90), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisX, 90), IsNeedToShow);
            }
            else if (Vector3.Distance(wallTarget.position, new Vector3(min, mid, -min)) < 1f)
            {
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisY, 90), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisX, -90), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisY, 90), IsNeedToShow);
                JudgeAndAddTwoList(mid21.transform.FindChild("face2").gameObject, AxisX, 90, IsNeedToShow);

                JudgeAndAddTwoList(mid12.transform.Find("face3").gameObject, AxisZ, 90, IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisY, 180), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisZ, -90), IsNeedToShow);

            }
            else if (Vector3.Distance(wallTarget.position, new Vector3(-mid, min, min)) < 1f)
            {
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisY, -90), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisZ, 90), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisY, 90), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisZ, -90), IsNeedToShow);
            }
            else if (Vector3.Distance(wallTarget.position, new Vector3(-min, min, mid)) < 1f)
            {
                JudgeAndAddTwoList(mid12.transform.Find("face3").gameObject, AxisZ, 90, IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisY, -90), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisZ, -90), IsNeedToShow);
            }
            else if (Vector3.Distance(wallTarget.position, new Vector3(-min, mid, min)) < 1f)
            {
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisY, -90), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisX, -90), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisY, 90), IsNeedToShow);

                JudgeAndAddTwoList(mid21.transform.FindChild("face2").gameObject, AxisX, 90, IsNeedToShow);
                JudgeAndAddTwoList(mid12.transform.Find("face3").gameObject, AxisZ, 90, IsNeedToShow);

                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisY, 180), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisZ, -90), IsNeedToShow);
            }
            else if (Vector3.Distance(wallTarget.position, new Vector3(mid, min, min)) < 1f)
            {
                JudgeAndAddTwoList(mid12.transform.Find("face3").gameObject, AxisZ, 90, IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisY, 180), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisZ, -90), IsNeedToShow);
            }
            else if (Vector3.Distance(wallTarget.position, new Vector3(min, min, mid)) < 1f)
            {
                JudgeAndAddTwoList(mid21.transform.FindChild("face2").gameObject, AxisX, -90, IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisY, 180), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisX, 90), IsNeedToShow);
            }
            else if (Vector3.Distance(wallTarget.position, new Vector3(min, mid, min)) < 1f)
            {
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisY, 180), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisX, -90), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisY, 90), IsNeedToShow);
                JudgeAndAddTwoList(mid21.transform.FindChild("face2").gameObject, AxisX, 90, IsNeedToShow);

                JudgeAndAddTwoList(mid12.transform.Find("face3").gameObject, AxisZ, 90, IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisY, 180), IsNeedToShow);
                JudgeAndAddTwoList(CreatDtoPath(wallTarget.transform.parent.gameObject, AxisZ, -90), IsNeedToShow);
            }

            // Each pass ends with a +90 AxisY turn of bot22's layer, so after four passes the
            // bottom layer has turned 360 degrees.
            JudgeAndAddTwoList(bot22.transform.Find("face6").gameObject, AxisY, 90, IsNeedToShow);
        }
    }


    #endregion
    #region 判断内部区域
    /// <summary>
    /// 判断中层是否完成
    /// </summary>
    /// <returns></returns>
    bool JudgeMidFinish()
    {
        // Requires the bottom layer done and the bottom edges aligned with their centers before
        // the middle edges are examined.
        if (!JudgeBotFinish())
        {
            return false;
        }
        if (!JudgeBotCenterAndCenter())
        {
            return false;
        }

        // mid12's face3 anchor picks the orientation. At x ≈ 0, face3 and face5 anchors are
        // compared by z and face2 and face4 anchors by x; at z ≈ 0 the roles swap. All eight
        // middle-edge side anchors must share that coordinate with their face's center anchor.
        Transform targetCenter = mid12.transform.Find("face3").Find("p");
        if (Mathf.Abs(targetCenter.position.x) < 1f)
        {
            if (Mathf.Abs(GetPosition(mid11, "face3").z - targetCenter.position.z) < 1f)
            {
                if (Mathf.Abs(mid11.transform.Find("face2").Find("p").position.x - GetPosition(mid21, "face2").x) < 1f)
                {
                    if (Mathf.Abs(mid13.transform.Find("face3").Find("p").position.z - targetCenter.position.z) < 1f)
                    {
                        if (Mathf.Abs(mid13.transform.Find("face4").Find("p").position.x - GetPosition(mid23, "face4").x) < 1f)
                        {
                            if (Mathf.Abs(mid33.transform.Find("face4").Find("p").position.x - GetPosition(mid23, "face4").x) < 1f)
                            {
                                if (Mathf.Abs(mid33.transform.Find("face5").Find("p").position.z - GetPosition(mid32, "face5").z) < 1f)
                                {
                                    if (Mathf.Abs(mid31.transform.Find("face5").Find("p").position.z - GetPosition(mid32, "face5").z) < 1f)
                                    {
                                        if (Mathf.Abs(mid31.transform.Find("face2").Find("p").position.x - GetPosition(mid21, "face2").x) < 1f)
                                        {
                                            return true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        if (Mathf.Abs(targetCenter.position.z) < 1f)
        {
            if (Mathf.Abs(GetPosition(mid11, "face3").x - targetCenter.position.x) < 1f)
            {
                if (Mathf.Abs(mid11.transform.Find("face2").Find("p").position.z - GetPosition(mid21, "face2").z) < 1f)
                {
                    if (Mathf.Abs(mid13.transform.Find("face3").Find("p").position.x - targetCenter.position.x) < 1f)
                    {
                        if (Mathf.Abs(mid13.transform.Find("face4").Find("p").position.z - GetPosition(mid23, "face4").z) < 1f)
                        {
                            if (Mathf.Abs(mid33.transform.Find("face4").Find("p").position.z - GetPosition(mid23, "face4").z) < 1f)
                            {
                                if (Mathf.Abs(mid33.transform.Find("face5").Find("p").position.x - GetPosition(mid32, "face5").x) < 1f)
                                {
                                    if (Mathf.Abs(mid31.transform.Find("face5").Find("p").position.x - GetPosition(mid32, "face5").x) < 1f)
                                    {
                                        if (Mathf.Abs(mid31.transform.Find("face2").Find("p").position.z - GetPosition(mid21, "face2").z) < 1f)
                                        {
                                            return true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 判断顶层小花是否完成
    /// </summary>
    /// <returns></returns>
    bool JudgeTopFlower()
    {
        // Compares heights only. The four bottom edges' face6 anchors and top22's face1 anchor
        // must have y values within 1 of each other; no absolute height is required.
        if (Mathf.Abs(GetPosition(bot21, "face6").y - GetPosition(bot23, "face6").y) < 1f)
        {
            if (Mathf.Abs(GetPosition(bot12, "face6").y - GetPosition(bot32, "face6").y) < 1f)
            {
                if (Mathf.Abs(GetPosition(bot21, "face6").y - GetPosition(bot12, "face6").y) < 1f)
                {
                    if (Mathf.Abs(GetPosition(bot21, "face6").y - GetPosition(top22, "face1").y) < 1f)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 判断第一层的十字是否已经做好
    /// </summary>
    /// <returns></returns>
    bool JudgeTopCross()
    {
        // Rechecks the bottom and middle layers, then requires the four top edges' face1 anchors
        // to share the height of top22's face1 anchor.
        if (!JudgeBotFinish())
        {
            return false;
        }
        if (!JudgeMidFinish())
        {
            return false;
        }
        if (Mathf.Abs(GetPosition(top21, "face1").y - GetPosition(top23, "face1").y) < 1f)
        {
            if (Mathf.Abs(GetPosition(top12, "face1").y - GetPosition(top32, "face1").y) < 1f)
            {
                if (Mathf.Abs(GetPosition(top21, "face1").y - GetPosition(top12, "face1").y) < 1f)
                {
                    if (Mathf.Abs(GetPosition(top21, "face1").y - GetPosition(top22, "face1").y) < 1f)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 判断第一层的侧块是否已完成
    /// </summary>
    /// <returns></returns>
    bool JudgeTopSideCorner()
    {

        if (!JudgeTopSameColor())
        {
            return false;
        }
        // After the top-face check, each side's two corner anchors with the same face name are
        // passed to McUsing.IsVector3TwoElementEqual with 0.1.
        return McUsing.IsVector3TwoElementEqual(GetPosition(top31, "face5"), GetPosition(top33, "face5"),0.1f) 
            && McUsing.IsVector3TwoElementEqual(GetPosition(top31, "face2"), GetPosition(top11, "face2"),0.1f) 
            && McUsing.IsVector3TwoElementEqual(GetPosition(top13, "face3"), GetPosition(top11, "face3"),0.1f) 
            && McUsing.IsVector3TwoElementEqual(GetPosition(top33, "face4"), GetPosition(top13, "face4"),0.1f);
    }

    /// <summary>
    /// 判断第一层的棱块是否已经完成
    /// </summary>
    /// <returns></returns>
    bool JudgeTopLineCorner()
    {
        if (!JudgeTopSideCorner())
        {
            return false;
        }
        // Each top edge's side anchor must share the plane coordinate of the center anchor with
        // the same face name: z for face3 and face5, x for face2 and face4. Unlike JudgeMidFinish,
        // the axis for each face is fixed here.
        if (Mathf.Abs(GetPosition(top12, "face3").z - GetPosition(mid12, "face3").z) < 1f)
        {
            if (Mathf.Abs(GetPosition(top21, "face2").x - GetPosition(mid21, "face2").x) < 1f)
            {
                if (Mathf.Abs(GetPosition(top23, "face4").x - GetPosition(mid23, "face4").x) < 1f)
                {
                    if (Mathf.Abs(GetPosition(top32, "face5").z - GetPosition(mid32, "face5").z) < 1f)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    bool JudgeAllFinish()
    {
        // Bottom, then top, then middle; && stops at the first false.
        return JudgeBotFinish() && JudgeTopFInish() && JudgeMidFinish();
    }

    /// <summary>
    /// 判断第一层颜色是否完成
    /// </summary>
    /// <returns></returns>
    bool JudgeTopSameColor()
    {
        if (!JudgeTopCross())
        {
            return false;
        }
        // The four top corners' face1 anchors must share the height of top22's face1 anchor.
        if (Mathf.Abs(GetPosition(top11, "face1").y - GetPosition(top22, "face1").y) < 1f)
        {
            if (Mathf.Abs(GetPosition(top13, "face1").y - GetPosition(top22, "face1").y) < 1f)
            {
                if (Mathf.Abs(GetPosition(top31, "face1").y - GetPosition(top22, "face1").y) < 1f)
                {
                    if (Mathf.Abs(GetPosition(top33, "face1").y - GetPosition(top22, "face1").y) < 1f)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 判断底层是否已经做好
    /// </summary>
    /// <returns></returns>
    bool JudgeBotFinish()
    {
        // Requires top22's face1 anchor within 1 of (0, UnitDistanceHalfBigger, 0) and all eight
        // bottom face6 anchors at y ≈ -UnitDistanceHalfBigger.
        if (Vector3.Distance(GetPosition(top22, "face1"), new Vector3(0, UnitDistanceHalfBigger, 0)) < 1f)
        {
            if (Mathf.Abs(GetPosition(bot11, "face6").y + UnitDistanceHalfBigger) < 1f)
            {
                if (Mathf.Abs(GetPosition(bot12, "face6").y + UnitDistanceHalfBigger) < 1f)
                {
                    if (Mathf.Abs(GetPosition(bot13, "face6").y + UnitDistanceHalfBigger) < 1f)
                    {
                        if (Mathf.Abs(GetPosition(bot21, "face6").y + UnitDistanceHalfBigger) < 1f)
                        {
                            if (Mathf.Abs(GetPosition(bot23, "face6").y + UnitDistanceHalfBigger) < 1f)
                            {
                                if (Mathf.Abs(GetPosition(bot31, "face6").y + UnitDistanceHalfBigger) < 1f)
                                {
                                    if (Mathf.Abs(GetPosition(bot32, "face6").y + UnitDistanceHalfBigger) < 1f)
                                    {
                                        if (Mathf.Abs(GetPosition(bot33, "face6").y + UnitDistanceHalfBigger) < 1f)
                                        {
                                            // mid12's face3 and mid21's face2 must stand in one of
                                            // four arrangements, one for each quarter turn about
                                            // the vertical axis.
                                            if ((Mathf.Abs(GetPosition(mid12, "face3").z + UnitDistanceHalfBigger) < 1f
                                                    && Mathf.Abs(GetPosition(mid21, "face2").x + UnitDistanceHalfBigger) < 1f)
                                                || (Mathf.Abs(GetPosition(mid12, "face3").x + UnitDistanceHalfBigger) < 1f
                                                    && Mathf.Abs(GetPosition(mid21, "face2").z - UnitDistanceHalfBigger) < 1f)
                                                || (Mathf.Abs(GetPosition(mid12, "face3").z - UnitDistanceHalfBigger) < 1f
                                                    && Mathf.Abs(GetPosition(mid21, "face2").x - UnitDistanceHalfBigger) < 1f)
                                                || (Mathf.Abs(GetPosition(mid12, "face3").x - UnitDistanceHalfBigger) < 1f
                                                    && Mathf.Abs(GetPosition(mid21, "face2").z + UnitDistanceHalfBigger) < 1f))
                                            {
                                                // bot12's face3 anchor sets the orientation, as in
                                                // JudgeMidFinish. The face5 anchors on the far side
                                                // are compared with the negated coordinate, since
                                                // they face the opposite way.
                                                Transform target = bot12.transform.Find("face3").Find("p");
                                                if (Mathf.Abs(target.position.x) < 1f)
                                                {
                                                    if (Mathf.Abs(bot11.transform.Find("face3").Find("p").position.z - target.position.z) < 1f)
                                                    {
                                                        if (Mathf.Abs(bot13.transform.Find("face3").Find("p").position.z - target.position.z) < 1f)
                                                        {
                                                            if (Mathf.Abs(bot31.transform.Find("face5").Find("p").position.z + target.position.z) < 1f)
                                                            {
                                                                if (Mathf.Abs(GetPosition(bot32, "face5").z + target.position.z) < 1f)
                                                                {
                                                                    if (Mathf.Abs(bot33.transform.Find("face5").Find("p").position.z + target.position.z) < 1f)
                                                                    {
                                                                        if (Mathf.Abs(GetPosition(bot21, "face2").x - bot11.transform.Find("face2").Find("p").position.x) < 1f)
                                                                        {
                                                                            return true;
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                if (Mathf.Abs(target.position.z) < 1f)
                                                {
                                                    if (Mathf.Abs(bot11.transform.Find("face3").Find("p").position.x - target.position.x) < 1f)
                                                    {
                                                        if (Mathf.Abs(bot13.transform.Find("face3").Find("p").position.x - target.position.x) < 1f)
                                                        {
                                                            if (Mathf.Abs(bot31.transform.Find("face5").Find("p").position.x + target.position.x) < 1f)
                                                            {
                                                                if (Mathf.Abs(GetPosition(bot32, "face5").x + target.position.x) < 1f)
                                                                {
                                                                    if (Mathf.Abs(bot33.transform.Find("face5").Find("p").position.x + target.position.x) < 1f)
                                                                    {
                                                                        if (Mathf.Abs(GetPosition(bot21, "face2").z - bot11.transform.Find("face2").Find("p").position.z) < 1f)
                                                                        {
                                                                            return true;
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        return false;
    }

    bool JudgeBotCross()
    {
        // Like JudgeBotFinish, but only for the four bottom edges. Their face6 anchors must face
        // down and their side anchors must follow fixed sign pairs, for example bot12 face3 at z ≈
        // -UnitDistanceHalfBigger together with bot32 face5 at z ≈ +UnitDistanceHalfBigger.
        if (Vector3.Distance(GetPosition(top22, "face1"), new Vector3(0, UnitDistanceHalfBigger, 0)) < 1f)
        {
            if (Mathf.Abs(GetPosition(bot12, "face6").y + UnitDistanceHalfBigger) < 1f)
            {
                if (Mathf.Abs(GetPosition(bot21, "face6").y + UnitDistanceHalfBigger) < 1f)
                {
                    if (Mathf.Abs(GetPosition(bot23, "face6").y + UnitDistanceHalfBigger) < 1f)
                    {
                        if (Mathf.Abs(GetPosition(bot32, "face6").y + UnitDistanceHalfBigger) < 1f)
                        {
                            if ((Mathf.Abs(GetPosition(mid12, "face3").z + UnitDistanceHalfBigger) < 1f
                                && Mathf.Abs(GetPosition(mid21, "face2").x + UnitDistanceHalfBigger) < 1f)
                                || (Mathf.Abs(GetPosition(mid12, "face3").x + UnitDistanceHalfBigger) < 1f
                                && Mathf.Abs(GetPosition(mid21, "face2").z - UnitDistanceHalfBigger) < 1f)
                                || (Mathf.Abs(GetPosition(mid12, "face3").z - UnitDistanceHalfBigger) < 1f
                                && Mathf.Abs(GetPosition(mid21, "face2").x - UnitDistanceHalfBigger) < 1f)
                                || (Mathf.Abs(GetPosition(mid12, "face3").x - UnitDistanceHalfBigger) < 1f
                                && Mathf.Abs(GetPosition(mid21, "face2").z + UnitDistanceHalfBigger) < 1f))
                            {
                                Transform target = bot12.transform.Find("face3").Find("p");
                                if (Mathf.Abs(target.position.z + UnitDistanceHalfBigger) < 1f)
                                {
                                    if (Mathf.Abs(GetPosition(bot32, "face5").z - UnitDistanceHalfBigger) < 1f)
                                    {
                                        if (Mathf.Abs(GetPosition(bot21, "face2").x + UnitDistanceHalfBigger) < 1f)
                                        {
                                            if (Mathf.Abs(GetPosition(bot23, "face4").x - UnitDistanceHalfBigger) < 1f)
                                            {
                                                return true;
                                            }
                                        }
                                    }
                                }
                                if (Mathf.Abs(target.position.x + UnitDistanceHalfBigger) < 1f)
                                {
                                    if (Mathf.Abs(GetPosition(bot32, "face5").x - UnitDistanceHalfBigger) < 1f)
                                    {
                                        if (Mathf.Abs(GetPosition(bot21, "face2").z - UnitDistanceHalfBigger) < 1f)
                                        {
                                            if (Mathf.Abs(GetPosition(bot23, "face4").z + UnitDistanceHalfBigger) < 1f)
                                            {
                                                return true;
                                            }
                                        }
                                    }
                                }
                                if (Mathf.Abs(target.position.z - UnitDistanceHalfBigger) < 1f)
                                {
                                    if (Mathf.Abs(GetPosition(bot32, "face5").z + UnitDistanceHalfBigger) < 1f)
                                    {
                                        if (Mathf.Abs(GetPosition(bot21, "face2").x - UnitDistanceHalfBigger) < 1f)
                                        {
                                            if (Mathf.Abs(GetPosition(bot23, "face4").x + UnitDistanceHalfBigger) < 1f)
                                            {
                                                return true;
                                            }
                                        }
                                    }
                                }
                                if (Mathf.Abs(target.position.x - UnitDistanceHalfBigger) < 1f)
                                {
                                    if (Mathf.Abs(GetPosition(bot32, "face5").x + UnitDistanceHalfBigger) < 1f)
                                    {
                                        if (Mathf.Abs(GetPosition(bot21, "face2").z + UnitDistanceHalfBigger) < 1f)
                                        {
                                            if (Mathf.Abs(GetPosition(bot23, "face4").z - UnitDistanceHalfBigger) < 1f)
                                            {
                                                return true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 判断顶层是否完成
    /// </summary>
    /// <returns></returns>
    bool JudgeTopFInish()
    {
        // Top center up and all nine top face1 anchors up. Then the side anchors of the top
        // corners and edges are matched against mid12's face3 orientation, and the face2 column
        // top21, mid21, bot21 is matched against top11's face2 anchor.
        if (Vector3.Distance(GetPosition(top22, "face1"), new Vector3(0, UnitDistanceHalfBigger, 0)) < 1f)
        {
            if (Mathf.Abs(GetPosition(top11, "face1").y - UnitDistanceHalfBigger) < 1f)
            {
                if (Mathf.Abs(GetPosition(top12, "face1").y - UnitDistanceHalfBigger) < 1f)
                {
                    if (Mathf.Abs(GetPosition(top13, "face1").y - UnitDistanceHalfBigger) < 1f)
                    {
                        if (Mathf.Abs(GetPosition(top21, "face1").y - UnitDistanceHalfBigger) < 1f)
                        {
                            if (Mathf.Abs(GetPosition(top23, "face1").y - UnitDistanceHalfBigger) < 1f)
                            {
                                if (Mathf.Abs(GetPosition(top31, "face1").y - UnitDistanceHalfBigger) < 1f)
                                {
                                    if (Mathf.Abs(GetPosition(top32, "face1").y - UnitDistanceHalfBigger) < 1f)
                                    {
                                        if (Mathf.Abs(GetPosition(top33, "face1").y - UnitDistanceHalfBigger) < 1f)
                                        {
                                            Transform target = mid12.transform.Find("face3").Find("p");
                                            if (Mathf.Abs(target.position.x) < 1f)
                                            {
                                                if (Mathf.Abs(GetPosition(top11, "face3").z - target.position.z) < 1f)
                                                {
                                                    if (Mathf.Abs(GetPosition(top12, "face3").z - target.position.z) < 1f)
                                                    {
                                                        if (Mathf.Abs(GetPosition(top13, "face3").z - target.position.z) < 1f)
                                                        {
                                                            if (Mathf.Abs(GetPosition(top31, "face5").z + target.position.z) < 1f)
                                                            {
                                                                if (Mathf.Abs(GetPosition(top32, "face5").z + target.position.z) < 1f)
                                                                {
                                                                    if (Mathf.Abs(GetPosition(top33, "face5").z + target.position.z) < 1f)
                                                                    {
                                                                        if (Mathf.Abs(GetPosition(top21, "face2").x - GetPosition(top11, "face2").x) < 1f)
                                                                        {
                                                                            if (Mathf.Abs(GetPosition(mid21, "face2").x - GetPosition(top11, "face2").x) < 1f)
                                                                            {
                                                                                if (Mathf.Abs(GetPosition(bot21, "face2").x - GetPosition(top11, "face2").x) < 1f)
                                                                                {
                                                                                    return true;
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            if (Mathf.Abs(target.position.z) < 1f)
                                            {
                                                if (Mathf.Abs(GetPosition(top11, "face3").x - target.position.x) < 1f)
                                                {
                                                    if (Mathf.Abs(GetPosition(top12, "face3").x - target.position.x) < 1f)
                                                    {
                                                        if (Mathf.Abs(GetPosition(top13, "face3").x - target.position.x) < 1f)
                                                        {
                                                            if (Mathf.Abs(GetPosition(top31, "face5").x + target.position.x) < 1f)
                                                            {
                                                                if (Mathf.Abs(GetPosition(top32, "face5").x + target.position.x) < 1f)
                                                                {
                                                                    if (Mathf.Abs(GetPosition(top33, "face5").x + target.position.x) < 1f)
                                                                    {
                                                                        if (Mathf.Abs(GetPosition(top21, "face2").z - GetPosition(top11, "face2").z) < 1f)
                                                                        {
                                                                            if (Mathf.Abs(GetPosition(mid21, "face2").z - GetPosition(top11, "face2").z) < 1f)
                                                                            {
                                                                                if (Mathf.Abs(GetPosition(bot21, "face2").z - GetPosition(top11, "face2").z) < 1f)
                                                                                {
                                                                                    return true;
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        return false;
    }
    #endregion
    #region 基本逻辑判断区域

    /// <summary>
    /// 直接判定块的坐标
    /// </summary>
    /// <param name="corner"></param>
    /// <param name="faceName"></param>
    /// <returns>返回面片的坐标</returns>
    Vector3 GetPosition(GameObject corner, string faceName)
    {
        // Resolves through GetFace, so the piece must be a key in faceMaterialsDictionary and must
        // own the named face child with a "p" child.
        GameObject face = GetFace(corner, faceName);
        return face.transform.Find("p").position;
    }

    /// <summary>
    /// 此循环获得小块的面片
    /// </summary>
    /// <param name="corner"></param>
    /// <param name="faceName"></param>
    /// <returns></returns>
    GameObject GetFace(GameObject corner, string faceName)
    {
        // A missing key is logged, and the indexer on the next line then throws
        // KeyNotFoundException. A missing face child is logged, and reading gameObject from the
        // null result then throws.
        if (!faceMaterialsDictionary.ContainsKey(corner.name))
        {
            Debug.LogError(string.Format("传入的名为{0}物体找不到", corner.name));
        }
        var trans = faceMaterialsDictionary[corner.name].transform.FindChild(faceName);
        if (trans == null)
        {
            Debug.LogError(string.Format("传入的名为{0}的来自{1}块的面招不到",faceName, corner.name));
        }
        return trans.gameObject;
    }

    /// <summary>
    /// 判断蓝色面是否在顶层
    /// </summary>
    /// <returns></returns>
    bool JudgeBlueOnTop()
    {
        // True when top22's face1 anchor lies within 1 of (0, UnitDistanceHalfBigger, 0).
        if (Vector3.Distance(top22.transform.Find("face1").FindChild("p").position, new Vector3(0, UnitDistanceHalfBigger, 0)) < 1f)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 判断黄色面是否在前侧
    /// </summary>
    /// <returns></returns>
    bool JudgeYellowInFront()
    {
        // True when mid12's face3 anchor lies within 1 of (0, 0, -UnitDistanceHalfBigger).
        if (Vector3.Distance(GetPosition(mid12, "face3"), new Vector3(0, 0, -UnitDistanceHalfBigger)) < 1f)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 顶层棱块向左归位公式
    /// </summary>
    void FormulaTopGoLeft(bool IsNeedToShow)
    {
        // The left and front axes are the offsets of TempLeft's and TempFront's anchors from
        // CorePos, cleaned by CheckAndReviseAxis. The turns therefore follow whichever centers the
        // current trio names, not the fixed AxisX or AxisZ.
        Vector3 leftAxis = TempLeft.transform.FindChild("p").position - CorePos;
        Vector3 frontAxis = TempFront.transform.FindChild("p").position - CorePos;
        leftAxis = CheckAndReviseAxis(leftAxis);
        frontAxis = CheckAndReviseAxis(frontAxis);
        // TempTop is reset to top22's face1 before the sequence.
        TempTop = top22.transform.FindChild("face1").gameObject;
        // Sequence: top -90, left -90, top +90, left +90, top +90, front +90, top -90, front -90.
        JudgeAndAddTwoList(TempTop, AxisY, -90, IsNeedToShow);
        JudgeAndAddTwoList(TempLeft, leftAxis, -90, IsNeedToShow);
        JudgeAndAddTwoList(TempTop, AxisY, 90, IsNeedToShow);
        JudgeAndAddTwoList(TempLeft, leftAxis, 90, IsNeedToShow);
        JudgeAndAddTwoList(TempTop, AxisY, 90, IsNeedToShow);
        JudgeAndAddTwoList(TempFront, frontAxis, 90, IsNeedToShow);
        JudgeAndAddTwoList(TempTop, AxisY, -90, IsNeedToShow);
        JudgeAndAddTwoList(TempFront, frontAxis, -90, IsNeedToShow);
    }

    /// <summary>
    /// 顶层棱块向右归位公式
    /// </summary>
    void FormulaTopGoRight(bool IsNeedToShow)
    {
        // The right layer is turned about leftAxis, the left center's offset, so its signs are
        // measured along that direction. Sequence: top +90, right -90, top -90, right +90, top
        // -90, front -90, top +90, front +90.
        Vector3 leftAxis = TempLeft.transform.FindChild("p").position - CorePos;
        Vector3 frontAxis = TempFront.transform.FindChild("p").position - CorePos;
        leftAxis = CheckAndReviseAxis(leftAxis);
        frontAxis = CheckAndReviseAxis(frontAxis);
        TempTop = top22.transform.FindChild("face1").gameObject;
        JudgeAndAddTwoList(TempTop, AxisY, 90, IsNeedToShow);
        JudgeAndAddTwoList(TempRight, leftAxis, -90, IsNeedToShow);
        JudgeAndAddTwoList(TempTop, AxisY, -90, IsNeedToShow);
        JudgeAndAddTwoList(TempRight, leftAxis, 90, IsNeedToShow);
        JudgeAndAddTwoList(TempTop, AxisY, -90, IsNeedToShow);
        JudgeAndAddTwoList(TempFront, frontAxis, -90, IsNeedToShow);
        JudgeAndAddTwoList(TempTop, AxisY, 90, IsNeedToShow);
        JudgeAndAddTwoList(TempFront, frontAxis, 90, IsNeedToShow);
    }

    /// <summary>
    /// 修正轴，使其只保留一个方向上的分量
    /// </summary>
    Vector3 CheckAndReviseAxis(Vector3 axis)
    {
        // Counts components above 0.01 in magnitude. With exactly one, the vector is returned
        // unchanged. Otherwise every component under 1 in magnitude is zeroed and the change is
        // logged; for example, (0.3, 0, -12) becomes (0, 0, -12). Two components of magnitude 1 or
        // more both survive, and a vector of only tiny components becomes zero.
        int nonZeroCount = 0;
        if (Math.Abs(axis.x) > 0.01)
        {
            nonZeroCount++;
        }
        if (Math.Abs(axis.y) > 0.01)
        {
            nonZeroCount++;
        }
        if (Math.Abs(axis.z) > 0.01)
        {
            nonZeroCount++;
        }
        if (nonZeroCount == 1)
        {
            return axis;
        }
        float x = Mathf.Abs(axis.x) < 1f ? 0f : axis.x;
        float y = Mathf.Abs(axis.y) < 1f ? 0f : axis.y;
        float z = Mathf.Abs(axis.z) < 1f ? 0f : axis.z;
        Vector3 revised = new Vector3(x, y, z);
        Debug.LogError(string.Format("左右版,轴修正函数修正前（{0}，{1}，{2}）修正后{3}", axis.x, axis.y, axis.z, revised));
        return revised;
    }

    /// <summary>
    /// 根据物体生成旋转路径
    /// </summary>
    DtoPathOfMc CreatDtoPath(GameObject gameObject, Vector3 axis, int rotation)
    {
        // Move names take the form piece=axis. A face child yields its parent piece's name, a "p"
        // anchor yields its grandparent's, and an object whose name contains top, mid or bot
        // yields its own. Anything else is logged and keeps the initial piece name. A null object
        // returns null without a move.
        string cornerName = string.Empty;
        if (gameObject == null)
        {
            Debug.LogError("传入的物体为空！");
            return null;
        }
        if (gameObject.name.Contains("face"))
        {
            cornerName = string.Format("{0}={1}", gameObject.transform.parent.name, axis);
        }
        else if (gameObject.name.Equals("p"))
        {
            cornerName = string.Format("{0}={1}", gameObject.transform.parent.parent.name, axis);
        }
        else if (gameObject.name.Contains("top") || gameObject.name.Contains("mid") || gameObject.name.Contains("bot"))
        {
            cornerName = string.Format("{0}={1}", gameObject.name, axis);
        }
        else
        {
            Debug.LogError("输出了空的DtoPahtOfMc");
        }
        return DtoFactory.CreateDtoPathOfMc(cornerName, rotation);
    }

    /// <summary>
    /// 执行旋转并按是否需要展示加入对应列表
    /// </summary>
    void JudgeAndAddTwoList(DtoPathOfMc dtoPathOfMc, bool IsNeedToShow)
    {
        // A zero rotation is logged but is still recorded and applied.
        if (dtoPathOfMc.Rotation == 0)
        {
            Debug.LogError("角度是零！");
        }
        // Instant mode appends to PathOfSolve_list. Show mode appends the same object to
        // PathOfHelp_list, ShowRotate_list and rollBackList together, which GoBackAndRefuse relies
        // on when it trims all three tails. In both modes the turn is applied now, so the caller's
        // next position test sees the new layout.
        if (!IsNeedToShow)
        {
            PathOfSolve_list.Add(dtoPathOfMc);
            iRotateCorner.RotateNoRember(dtoPathOfMc);
        }
        else
        {
            iRotateCorner.RotateNoRember(dtoPathOfMc);
            PathOfHelp_list.Add(dtoPathOfMc);
            ShowRotate_list.Add(dtoPathOfMc);
            rollBackList.Add(dtoPathOfMc);
        }
    }

    void JudgeAndAddTwoList(GameObject go, Vector3 axis, int rotation, bool IsNeedToShow)
    {
        DtoPathOfMc dto = CreatDtoPath(go, axis, rotation);
        JudgeAndAddTwoList(dto, IsNeedToShow);
    }

    protected override void FreeViewUpdate()
    {
    }

    /// <summary>
    /// 执行下一个帮助函数并播放其旋转
    /// </summary>
    protected override void DoNextHelp()
    {
        // Help sets HelpActionNumNow to -1, so the first call runs entry 0.
        HelpActionNumNow++;
        if (LevelHelp_list.Count > HelpActionNumNow)
        {
            // The help action computes its moves, applying each one at once and appending it to
            // ShowRotate_list.
            LevelHelp_list[HelpActionNumNow]();
            Debug.LogError("解决函数:" + (HelpActionNumNow + 1) + " / " + LevelHelp_list.Count);
            // A stage that added nothing is skipped by recursing. Each call advances the index, so
            // the recursion ends once LevelHelp_list is exhausted.
            if (ShowRotate_list == null || ShowRotate_list.Count == 0)
            {
                DoNextHelp();
                return;
            }
            // RollBack reverses the instant turns so the animation below replays them from the
            // original layout, and it records this formula's length for StepLeft.
            RollBack();
        }
        else
        {
            // No entries left: NoHelpLeft is called and no animation list is created.
            NoHelpLeft();
            return;
        }
        isHelpGoForward = true;
        // Plays ShowRotate_list at HelpSpeed. Each finished turn raises StepOfHelpList. The end
        // edge clears the list, re-enables the button and calls DoNextHelp again, chaining through
        // every remaining help entry. The list's ID goes to mcRotateManager.SaveRotateID.
        udL = RyMonoSingleton<StaticRotateUpdate>.Instance.CreatUL(ShowRotate_list, HelpSpeed).SetCalBeforeRotate(iRotateCorner.calculateBeforeRotate)
                .SetEachRotateAction((roe) => {
                    PlaySelfTrunSoundEffect();
                }, (dto) => {
                    iRotateCorner.DetachChildrens();
                    JudgeStepIndexPreEachHelpStep(true);
                })
                .SetEdgeAction(() =>
                {
                    isRotating = true;
                }, () =>
                {
                    isRotating = false;
                    ShowRotate_list.Clear();
                    if (ShowStartOrStop != null)
                    {
                        ShowStartOrStop(true);
                    }
                    DoNextHelp();
                })
                .SetPauseAction(() => {
                    if (ShowStartOrStop != null)
                    {
                        ShowStartOrStop(false);
                    }
                    isRotating = true;
                }, () => {
                    isRotating = false;
                    ShowRotate_list.Clear();
                    if (ShowStartOrStop != null)
                    {
                        ShowStartOrStop(true);
                    }
                    Debug.LogError("这个是暂停");
                })
                .Init();
        mcRotateManager.SaveRotateID(udL.ID);
    }

    void PlaySelfTrunSoundEffect()
    {
        RyUnityExtend.ExIssueEvent(this, RyEventCode.SoundEffect_Play, "soundeffect_selfturn");
    }

    void JudgeStepIndexPreEachHelpStep(bool isForward)
    {
        // StepOfHelpList counts played help moves: +1 per forward turn and -1 per backward turn.
        StepOfHelpList += isForward ? 1 : -1;
        Debug.LogError("当前步数：" + StepOfHelpList);
    }

    /// <summary>
    /// 撤回最后若干步旋转并从列表中删除
    /// </summary>
    void GoBackAndRefuse(int backIndex, bool IsNeedToShow)
    {
        // Undoes and deletes the last backIndex moves of the current mode; backIndex 0 does
        // nothing.
        if (backIndex == 0)
        {
            return;
        }
        if (IsNeedToShow)
        {
            // Example: 5 entries with backIndex 2 invert entries 4 and 3, newest first, and then
            // pop the last two entries from ShowRotate_list, PathOfHelp_list and rollBackList.
            for (int i = ShowRotate_list.Count - 1; i > ShowRotate_list.Count - 1 - backIndex; i--)
            {
                iRotateCorner.RotateNoRember(DtoFactory.CreateDtoPathOfMc(ShowRotate_list[i].CornerName, -ShowRotate_list[i].Rotation));
            }
            for (int i = 0; i < backIndex; i++)
            {
                ShowRotate_list.RemoveAt(ShowRotate_list.Count - 1);
                PathOfHelp_list.RemoveAt(PathOfHelp_list.Count - 1);
                rollBackList.RemoveAt(rollBackList.Count - 1);
            }
        }
        else
        {
            int rotateCount = 0;
            // The same in instant mode on PathOfSolve_list, with the tail removed by RemoveRange.
            for (int i = PathOfSolve_list.Count - 1; i > PathOfSolve_list.Count - 1 - backIndex; i--)
            {
                iRotateCorner.RotateNoRember(DtoFactory.CreateDtoPathOfMc(PathOfSolve_list[i].CornerName, -PathOfSolve_list[i].Rotation));
                rotateCount++;
            }
            PathOfSolve_list.RemoveRange(PathOfSolve_list.Count - backIndex, backIndex);
            Debug.Log(string.Format("删除队尾瞬间版，回转步数{0},删除后的初始解决列表长度为{1}", rotateCount, PathOfSolve_list.Count));
        }
    }

    protected override void GetInterFace()
    {
        // All rotation calls in this class go through the McTripleCubeCorner singleton.
        iRotateCorner = Mc.AbsBaseClass.McTripleCubeCorner.Instance;
    }

    /// <summary>
    /// 将帮助计算时转过的步骤转回去，并记录本公式的步数
    /// </summary>
    void RollBack()
    {
        // Inverts rollBackList newest first: moves A, B, C are undone as C', B', A', restoring the
        // layout from before the stage was computed. The count goes to HelpCountPerFormula_list
        // before the list is cleared, which gives StepLeft its formula lengths.
        if (rollBackList != null && rollBackList.Count != 0)
        {
            int count = rollBackList.Count;
            HelpCountPerFormula_list.Add(count);
            for (int i = count - 1; i >= 0; i--)
            {
                iRotateCorner.RotateNoRember(DtoFactory.CreateDtoPathOfMc(rollBackList[i].CornerName, -rollBackList[i].Rotation));
            }
            rollBackList.Clear();
        }
    }

    /// <summary>
    /// 调整魔方朝向后判断关卡是否完成，完成则发出事件
    /// </summary>
    void JudgeLevelAndIssuse(LevelJudgeDelegate levelJudgeDelegate)
    {
        // The cube is reoriented so the checks' fixed coordinates apply, checked, and turned back
        // before the event is raised, so the event is raised with the user's orientation already
        // restored.
        AdjustBeforeJudge();
        bool isFinish = levelJudgeDelegate();
        RollBackAfterJUdge();
        if (isFinish)
        {
            RyUnityExtend.ExIssueEvent(this, EventCode.Logic_MagicCubeFinish, null, null);
        }
    }

    /// <summary>
    /// 判断前将蓝色面转到顶层、黄色面转到前侧
    /// </summary>
    void AdjustBeforeJudge()
    {
        // Repeats the piece selection of MoveBlueToTop and MoveYellowToFront, but records through
        // DoRotate_judge into JudgeAdjustList instead of any path list. rotation stays 0 when
        // top22's face1 anchor already faces +y, which skips the first part.
        Transform axis = top22.transform.Find("face1").FindChild("p");
        Transform aimBlue = mid12.transform.Find("face3").FindChild("p");

        Vector3 turnAxis = AxisZ;
        int rotation = 0;
        bool checkAimOnZ = true;
        if (Mathf.Abs(axis.position.x - UnitDistanceHalfBigger) < 1f)
        {
            turnAxis = AxisZ;
            rotation = -90;
            checkAimOnZ = true;
        }
        else if (Mathf.Abs(axis.position.x + UnitDistanceHalfBigger) < 1f)
        {
            turnAxis = AxisZ;
            rotation = 90;
            checkAimOnZ = true;
        }
        else if (Mathf.Abs(axis.position.z - UnitDistanceHalfBigger) < 1f)
        {
            turnAxis = AxisX;
            rotation = 90;
            checkAimOnZ = false;
        }
        else if (Mathf.Abs(axis.position.z + UnitDistanceHalfBigger) < 1f)
        {
            turnAxis = AxisX;
            rotation = -90;
            checkAimOnZ = false;
        }
        else if (Mathf.Abs(axis.position.y + UnitDistanceHalfBigger) < 1f)
        {
            turnAxis = AxisZ;
            rotation = -180;
            checkAimOnZ = true;
        }

        if (rotation != 0)
        {
            float aimCoord = checkAimOnZ ? aimBlue.position.z : aimBlue.position.x;
            if (Mathf.Abs(Mathf.Abs(aimCoord) - UnitDistanceHalfBigger) < 1f)
            {
                DoRotate_judge(CreatDtoPath(aimBlue.transform.parent.gameObject, turnAxis, rotation));
                DoRotate_judge(CreatDtoPath(axis.transform.parent.gameObject, turnAxis, rotation));
                DoRotate_judge(CreatDtoPath(mid32.transform.Find("face5").gameObject, turnAxis, rotation));
            }
            else
            {
                DoRotate_judge(CreatDtoPath(mid21.transform.FindChild("face2").gameObject, turnAxis, rotation));
                DoRotate_judge(CreatDtoPath(axis.transform.parent.gameObject, turnAxis, rotation));
                DoRotate_judge(CreatDtoPath(mid23.transform.Find("face4").gameObject, turnAxis, rotation));
            }
        }

        // A whole-cube AxisY turn that brings mid12's face3 anchor to -z: 180 from +z, -90 from
        // -x, 90 otherwise. Nothing is turned when the anchor is already at -z.
        Transform aimYellow = mid12.transform.FindChild("face3").FindChild("p");
        if (Mathf.Abs(aimYellow.position.z + UnitDistanceHalfBigger) > 1f)
        {
            int turn;
            if (Mathf.Abs(aimYellow.position.z - UnitDistanceHalfBigger) < 1f)
            {
                turn = 180;
            }
            else if (Mathf.Abs(aimYellow.position.x + UnitDistanceHalfBigger) < 1f)
            {
                turn = -90;
            }
            else
            {
                turn = 90;
            }
            DoRotate_judge(CreatDtoPath(top22, AxisY, turn));
            DoRotate_judge(CreatDtoPath(mid12, AxisY, turn));
            DoRotate_judge(CreatDtoPath(bot22, AxisY, turn));
        }
    }

    void DoRotate_judge(DtoPathOfMc dtoPathOfMc)
    {
        // Applies the turn immediately and remembers it so RollBackAfterJUdge can reverse it.
        iRotateCorner.RotateNoRember(dtoPathOfMc);
        JudgeAdjustList.Add(dtoPathOfMc);
    }

    /// <summary>
    /// 判断后将调整的旋转转回去
    /// </summary>
    void RollBackAfterJUdge()
    {
        // Undoes JudgeAdjustList newest first with negated rotations and clears it, so a check
        // leaves no turns behind and touches no path list.
        if (JudgeAdjustList != null && JudgeAdjustList.Count != 0)
        {
            int count = JudgeAdjustList.Count;
            for (int i = count - 1; i >= 0; i--)
            {
                iRotateCorner.RotateNoRember(DtoFactory.CreateDtoPathOfMc(JudgeAdjustList[i].CornerName, -JudgeAdjustList[i].Rotation));
            }
            JudgeAdjustList.Clear();
        }
    }
    #endregion

    #region 重写魔方公式库接口

    public override void RandomPuzzle()
    {
        // Clears the paths and recaches the pieces, so AllFaceCenterList and the marker positions
        // are fresh before scrambling.
        this.ClearAllPath();
        SetAllRotate();
        // 27 rounds cycle through the axes: Y at the top, front and bottom markers; X at the
        // right, front and left markers; Z at the back, right and front markers. Each marker
        // selects whichever center sits at it at that moment.
        for (int i = 0; i < 27; ++i)
        {
            if (i % 3 == 0)
            {
                DistanceJudge(top_p, AxisY);
                DistanceJudge(front_p, AxisY);
                DistanceJudge(bottom_p, AxisY);
            }
            else if (i % 3 == 1)
            {
                DistanceJudge(right_p, AxisX);
                DistanceJudge(front_p, AxisX);
                DistanceJudge(left_p, AxisX);
            }
            else if (i % 3 == 2)
            {
                DistanceJudge(back_p, AxisZ);
                DistanceJudge(right_p, AxisZ);
                DistanceJudge(front_p, AxisZ);
            }
        }
    }

    void DistanceJudge(Vector3 posGo, Vector3 axis)
    {
        // Finds the first center whose first face child's anchor lies within 1 of the marker, and
        // gives it a random turn of RandomNext(-2, 1) * 90. RandomUsing skips a zero result. If no
        // center is near the marker, nothing happens.
        for (int j = AllFaceCenterList.Count, i = 0; i < j; i++)
        {
            Transform c = AllFaceCenterList[i];
            if (Vector3.Distance(GetFacePosition(c), posGo) < 1f)
            {
                int rotation = McUsing.RandomNext(-2, 1) * 90;
                RandomUsing(c, axis, rotation);
                break;
            }
        }

    }

    Vector3 GetFacePosition(Transform faceCenter)
    {
        // Uses the first child whose name contains "face". A center without one logs an error and
        // yields (0, 0, 0).
        Transform face = null;
        for (int j = faceCenter.childCount, i = 0; i < j; i++)
        {
            Transform o = faceCenter.GetChild(i);
            if (!o.name.Contains("face"))
            {
                continue;
            }
            face = o;
            break;
        }
        if (face != null)
        {
            return face.FindChild("p").position;
        }
        Debug.LogError("face为空！");
        return new Vector3(0, 0, 0);
    }

    Vector3 GetFacePosition(GameObject faceCenterGo)
    {
        // The same lookup for a GameObject: the first "face" child's "p" anchor, or a logged error
        // and (0, 0, 0).
        Transform face = null;
        for (int j = faceCenterGo.transform.childCount, i = 0; i < j; i++)
        {
            Transform o = faceCenterGo.transform.GetChild(i);
            if (o.name.Contains("face"))
            {
                face = o;
                break;
            }
        }
        if (face != null)
        {
            return face.FindChild("p").position;
        }
        Debug.LogError("face为空！");
        return new Vector3(0, 0, 0);
    }

    void RandomUsing(Transform face, Vector3 axis, int rotation)
    {
        // Zero-angle turns are dropped. Applied turns are appended to PathOfRandom_list in order.
        if (rotation == 0)
        {
            return;
        }
        string pathCorner = string.Format("{0}={1}", face.name, axis);
        DtoPathOfMc dtoPathOfMc = DtoFactory.CreateDtoPathOfMc(pathCorner, rotation);
        PathOfRandom_list.Add(dtoPathOfMc);
        iRotateCorner.RotateNoRember(dtoPathOfMc);
    }

    public override void CheckAllFInish()
    {
        // The full-cube check runs through the same reorient, check and restore path as the stage
        // checks.
        LevelJudgeDelegate del = JudgeAllFinish;
        JudgeLevelAndIssuse(del);
    }

    protected override void ClearAllPath()
    {
        // Also empties the center list and the help stage list, so SetAllRotate and _InitLevel can
        // refill them without duplicates.
        base.ClearAllPath();
        AllFaceCenterList.Clear();
        HelpCoverList.Clear();
    }

    /// <summary>
    /// 得到各块的面的名字
    /// </summary>
    /// <param name="go"></param>
    /// <returns></returns>
    protected override List<McUsing.CornerMaterals> GetSingleMaterials(GameObject go)
    {
        if (go == null)
        {
            Debug.LogError("传入空值！");
            return new List<McUsing.CornerMaterals>();
        }
        // Only pieces whose names match tripleCubeRegex are read. Each face child's MeshRenderer
        // material is listed under "piece/face".
        if (tripleCubeRegex.IsMatch(go.name))
        {
            List<McUsing.CornerMaterals> res = new List<McUsing.CornerMaterals>();
            for (int j = go.transform.childCount, i = 0; i < j; i++)
            {
                Transform face = go.transform.GetChild(i);
                if (face.name.Contains("face"))
                {
                    MeshRenderer haveM = face.gameObject.GetComponent<MeshRenderer>();
                    McUsing.CornerMaterals cornerMaterials = new McUsing.CornerMaterals(go.name + "/" + face.name
                        , new[] { haveM.material });//通过这样方式读出材质到皮肤系统
                    res.Add(cornerMaterials);
                }
            }
            return res;
        }
        return new List<McUsing.CornerMaterals>();
    }

    /// <summary>
    /// 为各块的面加载并设置材质
    /// </summary>
    /// <param name="cornerMateralses"></param>
    public override void PaintAllCorner(List<McUsing.CornerMaterals> cornerMateralses)
    {

        cornerMateralses.ForEach(c =>
        {
            // c.name is a "piece/face" path, found under McRoot.
            MeshRenderer cornerM = this.mcRotateManager.McRoot.transform.FindChild(c.name).GetComponent<MeshRenderer>();

            List<Material> materials = new List<Material>();
            c.materals.ForEach(m =>
            {
                //获取mc materials路径
                string Mc = m.Contains("_CM") ? "mc_common" : this.McName;
                string path = string.Format("Model/rebuild/Materials/{0}/{1}", Mc, m);
                // Names containing "_CM" load from Resources under "Materials/mc_common/"; others
                // load from the formatted path under the McName folder. A missing material is
                // logged and null is still added, keeping the array aligned with c.materals.
                Material material = Resources.Load<Material>(m.Contains("_CM")? "Materials/mc_common/" + m : path);
                if (material == null)
                {
                    Debug.LogError("找不到" + path);
                }
                materials.Add(material);
            });
            cornerM.materials = materials.ToArray();

        });
    }

    public override void ClassicUnActiveOutSidePanel(GameObject gameObject)
    {}
    public override void ClassicUnActiveOutSidePanel(McUsing.CMList CMList, List<GameObject> SkinGoList)
    {}

    /// <summary>
    /// 根据块名和面名找到外部皮肤片
    /// </summary>
    /// <param name="cornerName"></param>
    /// <param name="faceName"></param>
    /// <returns></returns>
    GameObject FindOutPanel(string cornerName, string faceName)
    {
        // Looks up "Outside_panel_<piece>" under the piece, then "OP_<piece>_<face>" under that
        // panel. Either one missing logs an error and returns null.
        GameObject cornerGo = GetRotateObject(cornerName);
        string pPName = "Outside_panel_" + cornerName;
        Transform pp = cornerGo.transform.FindChild(pPName);
        if (pp == null)
        {
            Debug.LogError(string.Format("找不到皮肤片 {0}",pPName));
            return null;
        }
        string pFaceName = "OP_" + cornerName + "_" + faceName;
        Transform o = pp.transform.FindChild(pFaceName);
        if (o == null)
        {
            Debug.LogError(string.Format("找不到皮肤片 {0}", pFaceName));
            return null;
        }
        return o.gameObject;
    }

    /// <summary>
    /// 将外部皮肤名转化为具体游戏结构可以识别的面物体
    /// </summary>
    /// <param name="outPFaceName"></param>
    /// <returns></returns>
    GameObject FindFaceByOutP(string outPFaceName)
    {
        // Reverses FindOutPanel's naming: "OP_top11_face3" splits into the piece top11 and the
        // face face3. A name with fewer than three parts makes the index access throw.
        string[] s = outPFaceName.Split('_');
        var cornerName = s[1];
        var faceName = s[2];
        GameObject corner = GetRotateObject(cornerName);
        if (corner == null)
        {
            Debug.LogError(string.Format("找不到角{0}", cornerName) );
            return null;
        }
        GameObject faceGo = GetFace(corner, faceName);
        if (faceGo == null)
        {
            Debug.LogError(string.Format("角{0}找不到面{1}", cornerName,faceName));
        }

        return faceGo;
    }

    public override object TryGetData(string key)
    {
        // Only the key "CubeSeries" is served; every other key returns null.
        switch (key)
        {
            case "CubeSeries":
                return TryGetAllSonFaceGameObjects();
            default:
                return null;
        }
    }

    List<GameObject> _SonFaceGameObjects;

    List<GameObject> TryGetAllSonFaceGameObjects()
    {
        // The cache is rebuilt when it is missing or when any entry compares equal to null, which
        // for Unity objects includes destroyed ones. It gathers every child whose name contains
        // "face" from the pieces in faceMaterialsDictionary.
        if (_SonFaceGameObjects == null || _SonFaceGameObjects.Any(son=>{ return son == null; }))
        {
            _SonFaceGameObjects = new List<GameObject>();
            foreach (var corner in faceMaterialsDictionary.Values)
            {
                for (int j = corner.transform.childCount, i = 0; i < j; i++)
                {
                    Transform face = corner.transform.GetChild(i);
                    if (face.name.Contains("face"))
                    {
                        _SonFaceGameObjects.Add(face.gameObject);
                    }
                }
            }
        }
        return _SonFaceGameObjects;
    }

    /// <summary>
    /// 严格判断魔方是否完成：所有面中心朝向一致
    /// </summary>
    protected override bool StrictMcFinishJudge()
    {
        // All six centers' up vectors must lie within 15 degrees of the first center's. An empty
        // AllFaceCenterList would make the [0] access throw.
        Vector3 up = AllFaceCenterList[0].up;
        return AllFaceCenterList.All(tr => { return Vector3.Angle(up, tr.up) < 15f; });
    }

    /// <summary>
    /// A parameterless check that reports whether a stage's goal holds in the current layout.
    /// </summary>
    delegate bool LevelJudgeDelegate();

    /// <summary>
    /// Pairs a stage's goal check with the stage method, so JudgeAndRemoveDo can drop the stage
    /// from HelpCoverList once its goal holds.
    /// </summary>
    private class JudgeAndDo
    {
        public LevelJudgeDelegate JudgeDelegate;

        public Action<bool> DoDelegate;

        public JudgeAndDo(LevelJudgeDelegate judge, Action<bool> doAction)
        {
            JudgeDelegate = judge;
            DoDelegate = doAction;
        }
    }

    /// <summary>
    /// 初始化覆盖目标列表
    /// </summary>
    void InitCoverList()
    {
        // Six pairs, from the bottom corners through the top edges, in solving order.
        // JudgeAndRemoveDo adds the flower and bottom-cross pairs when needed.
        needToRemoveActionList = new List<JudgeAndDo>()
        {
            new JudgeAndDo(JudgeBotFinish , DoBotSideCorner),
            new JudgeAndDo(JudgeMidFinish , DoMidSideCorner),
            new JudgeAndDo(JudgeTopCross , DoTopCross),
            new JudgeAndDo(JudgeTopSameColor , DoTopSameColor),
            new JudgeAndDo(JudgeTopSideCorner , DoTopSideCorner),
            new JudgeAndDo(JudgeTopLineCorner , DoTopLineCorner)
        };
    }

    /// <summary>
    /// 判断魔方状态，并将达成而已的状态从HelpCoverList中移除
    /// </summary>
    void JudgeAndRemoveDo()
    {
        int todoNum = needToRemoveActionList.Count;
        List<JudgeAndDo> needRemoveActionList = new List<JudgeAndDo>();
        // When the bottom cross is not yet aligned with the middle centers, the flower and cross
        // pairs are inserted at the front, except on levels 1 and 2.
        if (!JudgebotCrossAndFitMidCenter() && LevelId!=1 && LevelId!=2)
        {
            needToRemoveActionList.Insert(0, new JudgeAndDo(JudgeBotCross , DoBotCross));
            needToRemoveActionList.Insert(0, new JudgeAndDo(JudgeTopFlower , DoTopFlower));
        }
        // Stops at the first failing check and marks every earlier pair for removal through
        // FindAll on IndexOf < i. If every scanned check passes, the whole list is marked.
        // Example: pass, pass, fail marks the first two pairs.
        for (int i=0;i < todoNum;++i)
        {
            if (!needToRemoveActionList[i].JudgeDelegate())
            {
                needRemoveActionList = needToRemoveActionList.FindAll((n) => { return needToRemoveActionList.IndexOf(n)<i; });
                break;
            }
            else
            {
                if (i == todoNum-1)
                {
                    needRemoveActionList = new List<JudgeAndDo>( needToRemoveActionList);
                }
            }
        }

        // With the cross already aligned, the flower and cross stages are also marked, as new
        // pairs built from the same methods.
        if (JudgebotCrossAndFitMidCenter() && LevelId != 1 && LevelId != 2)
        {
            needRemoveActionList.Add(new JudgeAndDo(JudgeBotCross, DoBotCross));
            needRemoveActionList.Add(new JudgeAndDo(JudgeTopFlower, DoTopFlower));
        }

        //移除需要去除的列表元素
        int queint = this.HelpCoverList.Count;
        // List.Remove compares delegates by target and method, so a delegate made from the same
        // method on this instance removes the matching HelpCoverList entry even though it is a
        // different delegate object.
        needRemoveActionList.ForEach(n =>
        {
            this.HelpCoverList.Remove(n.DoDelegate);
        });
        Debug.LogError(string.Format("从coverList中移除元素,.原有{0}项元素，剩下{1}项元素,需要移除的元素{2}", queint, this.HelpCoverList.Count, needRemoveActionList.Count));
    }

    /// <summary>
    /// 将CoverList转化为解决方案
    /// </summary>
    void CoverListToHelpList()
    {
        // LevelHelp_list is cleared first, and each remaining stage becomes a help action that
        // runs it with the show flag true.
        this.LevelHelp_list.Clear();
        HelpCoverList.ForEach(c => {
            this.AddToLevelHelp(() => { c(true); });
        });
    }

    /// <summary>
    /// 魔方帮助
    /// </summary>
    /// <param name="changeButtonCallBack">清理被禁用按钮的外部回调</param>
    public override void Help(Action<bool> changeButtonCallBack = null)
    {
        // The callback is stored even when it is null; later uses check it for null.
        this.ShowStartOrStop = changeButtonCallBack;
        this.InitCoverList();
        // Outside levels 1 and 2, bot12 and mid12 are first turned toward the front in show mode.
        // Those turns land in rollBackList and ShowRotate_list, so RollBack counts them in the
        // first formula and the animation plays them first.
        if (this.LevelId != 1 && this.LevelId != 2)
        {
            this.judgeBotAndMidFace(true);
        }
        this.JudgeAndRemoveDo();
        this.CoverListToHelpList();
        // Set to -1 so that DoNextHelp's increment starts at entry 0.
        this.HelpActionNumNow = -1;
        this.DoNextHelp();
    }

    #region 皮肤接口

    /// <summary>
    /// 判断中层面方是否已经在正确为止
    /// </summary>
    /// <returns></returns>
    bool judgeMidFace()
    {
        // True when mid12's face3 anchor lies within 1 of (0, 0, -UnitDistanceHalfBigger).
        Vector3 m12p = this.GetPosition(this.mid12, "face3");
        return Vector3.Distance(m12p, new Vector3(0, 0, -this.UnitDistanceHalfBigger)) < 1f;
    }

    /// <summary>
    /// 判断底层面方是否已经在优先位置
    /// </summary>
    /// <returns></returns>
    bool judgeBotFace()
    {
        // True when bot12's face3 anchor lies within 1 of (0, -UnitDistanceHalfBigger,
        // -UnitDistance).
        Vector3 b12p = this.GetPosition(this.bot12, "face3");
        return Vector3.Distance(b12p, new Vector3(0, -this.UnitDistanceHalfBigger, -this.UnitDistance)) < 1f;
    }

    /// <summary>
    /// 执行底层和中层的运动
    /// </summary>
    /// <param name="corner"></param>
    /// <param name="temp"></param>
    void DoBotAndMidRollToFront(GameObject corner, bool temp = false)
    {
        // Turns the piece's layer about AxisY based on its face3 anchor. At z ≈ 0 it turns +90
        // when x ≈ UnitDistanceHalfBigger and -90 otherwise. At z ≈ UnitDistanceHalfBigger it
        // makes a half turn. Any other position adds nothing. temp is passed on as the show flag.
        Vector3 currentP = this.GetPosition(corner, "face3");
        if (McUsing.FloatEqual(currentP.z, 0))
        {
            JudgeAndAddTwoList(corner, AxisY, McUsing.FloatEqual(currentP.x, this.UnitDistanceHalfBigger) ? 90 : -90, temp);
        }
        else if (McUsing.FloatEqual(currentP.z, this.UnitDistanceHalfBigger))
        {
            JudgeAndAddTwoList(corner, AxisY, 180, temp);
        }
    }

    void judgeBotAndMidFace(bool temp = false)
    {
        // The bottom edge is handled first, then the middle center, each only when its own check
        // fails.
        if (!this.judgeBotFace())
        {
            this.DoBotAndMidRollToFront(this.bot12,temp);
        }
        if (!this.judgeMidFace())
        {
            this.DoBotAndMidRollToFront(this.mid12, temp);
        }
    }

    /// <summary>
    /// 此方法解决底层完成，并且底层中点对准中层中点问题
    /// </summary>
    /// <returns></returns>
    bool JudgebotCrossAndFitMidCenter()
    {
        // && skips the alignment test when the bottom cross check fails.
        return this.JudgeBotCross() && this.JudgeBotCenterAndCenter();
    }

    /// <summary>
    /// 判断底层中点和中层中点的位置
    /// </summary>
    /// <returns></returns>
    bool JudgeBotCenterAndCenter()
    {
        // Each bottom edge's side anchor must share the plane coordinate of its center's anchor: z
        // for face3 and face5 and x for face2 and face4 in the first block, and the other way
        // round in the second.
        if (Mathf.Abs(this.bot12.transform.FindChild("face3").FindChild("p").position.z
            - this.mid12.transform.FindChild("face3").FindChild("p").position.z) < 1f)
        {
            if (Mathf.Abs(this.mid21.transform.FindChild("face2").FindChild("p").position.x
            - this.bot21.transform.FindChild("face2").FindChild("p").position.x) < 1f)
            {
                if (Mathf.Abs(this.mid32.transform.FindChild("face5").FindChild("p").position.z
                    - this.bot32.transform.FindChild("face5").FindChild("p").position.z) < 1f)
                {
                    if (Mathf.Abs(this.mid23.transform.FindChild("face4").FindChild("p").position.x
                        - this.bot23.transform.FindChild("face4").FindChild("p").position.x) < 1f)
                    {
                        return true;
                    }
                }
            }
        }
        if (Mathf.Abs(this.bot12.transform.FindChild("face3").FindChild("p").position.x
            - this.mid12.transform.FindChild("face3").FindChild("p").position.x) < 1f)
        {
            if (Mathf.Abs(this.mid21.transform.FindChild("face2").FindChild("p").position.z
            - this.bot21.transform.FindChild("face2").FindChild("p").position.z) < 1f)
            {
                if (Mathf.Abs(this.mid32.transform.FindChild("face5").FindChild("p").position.x
                    - this.bot32.transform.FindChild("face5").FindChild("p").position.x) < 1f)
                {
                    if (Mathf.Abs(this.mid23.transform.FindChild("face4").FindChild("p").position.z
                        - this.bot23.transform.FindChild("face4").FindChild("p").position.z) < 1f)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }
    #endregion
    #endregion
}
