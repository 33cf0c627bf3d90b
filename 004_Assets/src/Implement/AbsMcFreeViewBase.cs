/*
 * Drives the on-screen puzzle view. Corner rotations are applied through iRotateCorner, and moves
 * queued in ShowRotate_list are played one unit at a time by a fixed-update callback. Help
 * playback works on PathOfHelp_list, a flat list of moves: HelpCountPerFormula_list splits it into
 * formulas, StepOfHelpList is the cursor, and LevelHelp_list holds the help stages that DoNextHelp
 * runs in turn to extend the list. The step and formula commands (GoFront, GoBack, GoFrontFormula,
 * GoBackFormula, HelpStart) only queue moves, and FreeViewUpdate plays them and moves the cursor.
 * ShowFormula, SaveHelpPath and BackToOriangle snapshot the help state around a temporary formula
 * demo and then restore it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Com.Dorvilio.Model.McProtobufMessage;
using DG.Tweening;
using Velmelor.Extend;
using Velmelor.Frame;
using Rycommon.Debug;
using Rycommon.Event;
using Implement.Mc.AbsBaseClass;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace Implement
{

    /// <summary>
    /// 魔方的抽象界面基类，若无复杂逻辑，请继承McFreeViewBase类
    /// </summary>
    public abstract class AbsMcFreeViewBase : IMcFreeView
    {

        /// <summary>
        /// Assigned from the framework in AddFixedEvent.
        /// </summary>
        protected McVisualManager visualManager;
        /// <summary>
        /// Queue of pending moves. FreeViewUpdate turns the head entry one unit at a time and
        /// removes it once LoopAngle reaches its Rotation.
        /// </summary>
        protected List<DtoPathOfMc> ShowRotate_list = new List<DtoPathOfMc>();
        protected List<DtoPathOfMc> rollBackList = new List<DtoPathOfMc>();
        /// <summary>
        /// Field initializers run at construction, so the framework must already provide this
        /// manager when a view is created. It holds the shared rotating flag, the path lists and
        /// the corner dictionary.
        /// </summary>
        protected readonly McRotateManager mcRotateManager = RyAbsFrame.GetRyManager<McRotateManager>();

        protected readonly McLevelManager mcLevelManager = RyAbsFrame.GetRyManager<McLevelManager>();

        protected string McName;
        protected McEndLessManager mcEndLessManager;
        /// <summary>
        /// Cursor into PathOfHelp_list: the number of help moves already applied. FreeViewUpdate
        /// adds 1 when a forward move finishes and subtracts 1 when a backward move finishes.
        /// </summary>
        public int StepOfHelpList = 0;

        /// <summary>
        /// Completion check. It is set to CheckAllFInish on load or in socket fight, and swapped by
        /// UseStrictMcFinishJudge and UnUseStrictMcFinishJudge.
        /// </summary>
        private Action _JudgeLevelFinish;
        public Action LevelSolve;

        protected MyBoolDelegate initStateJudge;


        /// <summary>
        /// Units already turned for the head of ShowRotate_list. For a head Rotation of -3 it goes
        /// 0, -1, -2, -3, then the entry is removed and this resets to 0.
        /// </summary>
        protected int LoopAngle = 0;
        /// <summary>
        /// Number of loop passes FreeViewUpdate makes per fixed tick. InitData sets it to
        /// RotateSpeed / 3 with integer division, so a speed of 10 gives 3.
        /// </summary>
        protected int HelpSpeed = 6;
        /// <summary>
        /// Chooses whether a finished move adds or subtracts 1 on the cursor. GoBack and
        /// GoBackFormula clear it, and it is set back to true after a single step or when a whole
        /// formula ends.
        /// </summary>
        protected bool isHelpGoForward = true;
        protected IRotateCorner iRotateCorner;
        public int LevelId;
        /// <summary>
        /// Index in LevelHelp_list of the last stage run. Help runs stage 0 directly, and
        /// DoNextHelp increments this before running a stage.
        /// </summary>
        protected int HelpActionNumNow = 0;
        /// <summary>
        /// Random, solve and play moves as they stood when ShowFormula was called. RunOriangle
        /// replays them to rebuild the state.
        /// </summary>
        private List<DtoPathOfMc> PathsBeforeFormula = new List<DtoPathOfMc>();
        protected bool isHelpPause = false;
        /// <summary>
        /// True while a whole formula queued by GoFrontFormula or GoBackFormula is playing. It
        /// keeps the direction fixed across entries and makes FreeViewUpdate stop, instead of
        /// running the next stage, when the queue drains.
        /// </summary>
        protected bool isHelpGoFormula = false;

        /// <summary>
        /// UI callback. It gets false when playback starts and true when it stops.
        /// </summary>
        protected Action<bool> ShowStartOrStop;

        /// <summary>
        /// Marks that FreeViewUpdate played something, so its idle branch resets the playback state
        /// once.
        /// </summary>
        protected bool isUpdateChange = false;

        protected Action<bool> actionChangeButtonS_P;

        /// <summary>
        /// Maps each object name to its part for corners and face parts. A later part with the same
        /// name replaces an earlier one.
        /// </summary>
        protected Dictionary<string, GameObject> faceMaterialsDictionary = new Dictionary<string, GameObject>();
        /// <summary>
        /// Entry i holds the move count of formula i, so running sums give the formula boundaries
        /// on the cursor. For example, [3,5] gives boundaries at 3 and 8.
        /// </summary>
        public List<int> HelpCountPerFormula_list = new List<int>();//每次帮助中设为函数的函数,存为关键帧，用来做逆步/逆步的逆步
        private List<Action> _LevelHelp_list = new List<Action>();

        /// <summary>
        /// OriangleHelpList through OriangleIsHelp are filled by SaveHelpPath and written back by
        /// BackToOriangle.
        /// </summary>
        private List<DtoPathOfMc> OriangleHelpList = new List<DtoPathOfMc>();
        private int OriangleStepOfHelp = 0;

        private List<int> OriangleHelpCountPF = new List<int>();
        private int OeiHelpActionNumNow = 0;

        private List<Action> OriHelpActionList = new List<Action>();
        /// <summary>
        /// Filled by AddRandomPathToManager with the random moves followed by the solve moves.
        /// </summary>
        private List<DtoPathOfMc> _PathOfInitList = new List<DtoPathOfMc>();//初始的路径
        private bool OriangleIsHelp;

        protected List<DtoPathOfMc> PathOfSolve_list = new List<DtoPathOfMc>();
        protected List<DtoPathOfMc> PathOfRandom_list = new List<DtoPathOfMc>();
        protected List<DtoPathOfMc> PathOfHelp_list = new List<DtoPathOfMc>();
        /// <summary>
        /// Threshold on count times RotationgPreDrag above which CalculateRotateSpeed scales the
        /// speed up.
        /// </summary>
        protected const int StandardListCount = 2250;

        /// <summary>
        /// Stage index for which a formula count was last recorded. This stops AddToHelpPreMethod
        /// from recording the same stage twice.
        /// </summary>
        private int LastAddNumIndex = 0;
        protected AbsMcFreeViewBase(string mcName)
        {
            McName = mcName;
        }

        /// <summary>
        /// Invoked by BeforeAction, when set, at the start of each TestUpdata call.
        /// </summary>
        private Action BeforeRotateAction = null;
        private Action AfterEachRotateAction = null;
        private Action AfterEachFormulaAction = null;

        /// <summary>
        /// Number of passes TestUpdata makes per call.
        /// </summary>
        private int RotationAnglePreFrame;
        private GameObject RotateGO;
        /// <summary>
        /// Selects RotateAndRember over RotateNoRember in TestUpdata.
        /// </summary>
        private bool isNeedToRember = false;
        /// <summary>
        /// The base version returns null for any key; subclasses override it to expose data.
        /// </summary>
        public virtual object TryGetData(string key)
        {
            return null;
        }

        #region 注册逻辑
        /// <summary>
        /// Registers the handler that lets other code request this view through an event, then
        /// indexes corners first and face parts second. A face part that shares a corner's name
        /// therefore replaces the corner in the dictionary.
        /// </summary>
        private void AddFixedEvent()
        {
            this.ExWatchEvent(EventCode.Data_GetAbsMcFreeViewBase, OnGetAbsMcFreeViewBase);

            this.visualManager = RyAbsFrame.GetRyManager<McVisualManager>();

            faceMaterialsDictionary.Clear();

            foreach (CornerDetail a in RotateDictionary.Values)
            {
                AddToFaceMaterialsDic(a.Corner);
            }
            foreach (var face in mcRotateManager.facePartDictionary.Values)
            {
                AddToFaceMaterialsDic(face);
            }
        }
        private void AddToFaceMaterialsDic(GameObject go)
        {
            // Removing first lets a repeated name overwrite the entry instead of throwing from
            // Add.
            if (faceMaterialsDictionary.ContainsKey(go.name))
            {
                faceMaterialsDictionary.Remove(go.name);
            }
            faceMaterialsDictionary.Add(go.name, go);
        }
        private void RemoveFixedEvent()
        {
            // Unregisters the same handler that AddFixedEvent watched, going through the event
            // module with the event code cast.
            RyAbsFrame.GetRyModule<RyAbsEventModule>().RemoveEvent((RyEventCode)EventCode.Data_GetAbsMcFreeViewBase, OnGetAbsMcFreeViewBase);
        }
        private void OnGetAbsMcFreeViewBase(RyEventData data)
        {
            // Answers the request by handing this view to the caller's callback.
            data.RyEventCallback(this);
        }

        #endregion

        #region 属性

        protected bool isRotating
        {
            // Reads and writes the manager's flag, so every user of McRotateManager sees the same
            // value.
            get { return RyAbsFrame.GetRyManager<McRotateManager>().isRotating; }
            set { RyAbsFrame.GetRyManager<McRotateManager>().isRotating = value; }
        }

        protected bool isInEndLessMode
        {
            get
            {
                // The manager is fetched on first read and then cached.
                if (mcEndLessManager == null)
                {
                    mcEndLessManager = RyAbsFrame.GetRyManager<McEndLessManager>();
                }
                return mcEndLessManager.isEnterEndLess;
            }
        }
        public Action JudgeLevelFinish
        {
            get => _JudgeLevelFinish;
            set => _JudgeLevelFinish = value;
        }

        public List<Action> LevelHelp_list
        {
            set => _LevelHelp_list = value;
            get => _LevelHelp_list;
        }

        public List<DtoPathOfMc> PathOfInit_List { get => _PathOfInitList; set => _PathOfInitList = value; }

        #endregion

        public virtual void InitLevelByLoad(LoadSlotCellData slotCellData)
        {
            // Replays every archived move in order, then splits the archive. The last Step moves
            // become the play list and the rest become the init path. With 20 moves and Step 5,
            // InitPath gets 0..14 and play gets 15..19.
            Debug.LogError("读档");
            JudgeLevelFinish = CheckAllFInish;
            SetAllRotate();
            var allDtoPathOfMcs = slotCellData.McArchive.PathList;
            allDtoPathOfMcs.ForEach(item =>
            {
                iRotateCorner.RotateAndRember(item);
            });

            var allStepIndex = allDtoPathOfMcs.Count;
            // Step must lie between 0 and the archive length, otherwise GetRange throws.
            mcRotateManager.InitPath_list = allDtoPathOfMcs.GetRange(0, allStepIndex - slotCellData.Step);
            // With Step 0 the manager's play list is left as it was.
            if (slotCellData.Step != 0)
            {
                mcRotateManager.PathOfPlay_list = allDtoPathOfMcs.GetRange(allStepIndex - slotCellData.Step, slotCellData.Step);
            }
            SetLoadSlotHelp();
            mcRotateManager.IsAllowStart = true;
            isRotating = false;
        }

        /// <summary>
        /// Empty hook. Subclasses rebuild help data for a loaded slot here.
        /// </summary>
        protected virtual void SetLoadSlotHelp()
        {
        }
        /// <summary>
        /// Returns the manager's list itself on each access, so writes through it change the
        /// manager's list.
        /// </summary>
        protected List<DtoPathOfMc> PathOfPlay_list => mcRotateManager.PathOfPlay_list;

        private GameObject Core => mcRotateManager.Core;
        protected Vector3 CorePos => Core.transform.position;

        protected Dictionary<string, CornerDetail> RotateDictionary => mcRotateManager.McRotateDictionary;

        private void CleanBeforeSolve()
        {
            HelpActionNumNow = 0;
            StepOfHelpList = 0;
        }

        /// <summary>
        /// First help stage, registered by AddHelpHead. It subscribes FreeViewUpdate to fixed
        /// update and runs the next stage. RemoveUpdate undoes the subscription in Close and
        /// ClearAllPath.
        /// </summary>
        protected void HelpHead()
        {
            RyAbsFrame.RyMonoAssist.EventFixedUpdate += FreeViewUpdate;
            DoNextHelp();
        }
        private void RemoveUpdate()
        {
            RyAbsFrame.RyMonoAssist.EventFixedUpdate -= FreeViewUpdate;
        }
        /// <summary>
        /// Returns how many moves reach the previous boundary (IsGoBack) or the next one, or -888
        /// when there is none. With counts [3,5]: cursor 8 back gives 5; cursor 5 back gives
        /// (5-8)+5 = 2; cursor 5 forward gives 8-5 = 3; cursor 3 forward gives counts[1] = 5.
        /// </summary>
        protected virtual int StepLeft(bool IsGoBack = true)
        {
            int index = JudgeFormulaIndexInList();
            // At the start there is nothing to undo, and index is -1 or 0 in that case.
            if (IsGoBack && StepOfHelpList == 0)
            {
                if (index == 0 || index == -1)
                {
                    return -888;
                }
            }
            if (HelpCountPerFormula_list.Count == 0)
            {
                return -888;
            }
            // temp becomes the end boundary of the formula holding the cursor, or 0 when index is
            // -1.
            int temp = 0;
            for (int i = 0; i <= index; i++)
            {
                temp += HelpCountPerFormula_list[i];
            }
            // At the end of the last recorded formula, going forward needs the next stage. The
            // stage's queued moves are dropped, and the call recurses with the extended counts, or
            // returns -888 if the puzzle is finished.
            if (!IsGoBack && index == HelpCountPerFormula_list.Count - 1 && temp == StepOfHelpList)
            {
                DoNextHelp();
                ShowRotate_list.Clear();
                if (mcRotateManager.isFinish)
                {
                    return -888;
                }
                return StepLeft(IsGoBack);
            }
            if (IsGoBack)
            {
                // The cursor sits exactly on a boundary, so the whole formula just finished is
                // undone.
                if (StepOfHelpList - temp == 0)
                {
                    return HelpCountPerFormula_list[JudgeFormulaIndexInList()];
                }
                else
                {
                    // Logs, but still returns the distance back to the start of the current
                    // formula.
                    RyDebuger.LogError(
                        $"溢出：帮助列表长度{HelpCountPerFormula_list.Count}，判断处于位置{JudgeFormulaIndexInList()},temp：{temp}，step：{StepOfHelpList}");
                    return (HelpCountPerFormula_list[JudgeFormulaIndexInList()] - temp) + StepOfHelpList;
                }
            }
            else
            {
                if (StepOfHelpList - temp == 0)
                {
                    // On a boundary, the next formula's full length is played. At cursor 0, index
                    // -1 selects counts[0].
                    return HelpCountPerFormula_list[JudgeFormulaIndexInList() + 1];
                }
                else
                {
                    return temp - StepOfHelpList;
                }
            }
        }
        /// <summary>
        /// Finds the first formula whose running sum reaches the cursor. It returns -1 for cursor
        /// 0, 0 when there are no counts, and -999 when the cursor passes the total. With [3,5]:
        /// cursor 3 gives 0, 4 gives 1, 9 gives -999.
        /// </summary>
        protected int JudgeFormulaIndexInList()
        {
            int temp = 0;
            for (int i = 0; i < HelpCountPerFormula_list.Count; i++)
            {
                temp += HelpCountPerFormula_list[i];
                if (temp >= StepOfHelpList && StepOfHelpList != 0)
                {
                    return i;
                }
                if (temp >= StepOfHelpList && StepOfHelpList == 0)
                {
                    return -1;
                }
            }
            if (HelpCountPerFormula_list.Count == 0)
            {
                return 0;
            }
            RyDebuger.LogError($"返回-999导致溢出,帮助函数列表长度{HelpCountPerFormula_list.Count},总数是{temp}，帮助列表{PathOfHelp_list.Count}，步数居然是{StepOfHelpList}");
            return -999;
        }
        private void InitData()
        {
            var allPart = mcRotateManager.GetSinglePart();
            // Integer division, so the help speed is a third of the part speed, rounded down.
            HelpSpeed = allPart.RotateSpeed / 3;
        }
        public virtual void Close()
        {
            // Unregisters the event and update first, then resets flags, then clears paths and
            // corners.
            RemoveFixedEvent();
            RemoveUpdate();
            CleanAllData();
            ClearAllPath();
        }
        public void SetLevel(int LevelId)
        {
            this.LevelId = LevelId;
        }

        #region 帮助中下一步/上一步

        /// <summary>
        /// Queues one help move. If the cursor is at the end, it first runs the next stage and
        /// clears whatever that stage queued, so only a single move plays. The cursor itself
        /// advances later, in FreeViewUpdate.
        /// </summary>
        public virtual void GoFront()
        {
            if (isRotating)
            {
                return;
            }
            if (StepOfHelpList >= PathOfHelp_list.Count)
            {
                DoNextHelp();
                ShowRotate_list.Clear();
                if (mcRotateManager.isFinish || StepOfHelpList >= PathOfHelp_list.Count)
                {
                    this.ExIssueEvent(RyEventCode.View_CreateFloatTip, "已经完成该游戏关卡");
                    isRotating = false;
                    return;
                }
            }
            isHelpGoFormula = false;
            // Queues a new DTO copy of the help move at the cursor.
            ShowRotate_list.Add(DtoFactory.CreateDtoPathOfMc(PathOfHelp_list[StepOfHelpList].CornerName, PathOfHelp_list[StepOfHelpList].Rotation));
        }

        /// <summary>
        /// Queues the inverse of the last applied help move. With cursor 4 this is entry 3 with its
        /// Rotation negated, and clearing isHelpGoForward makes FreeViewUpdate decrement the
        /// cursor.
        /// </summary>
        public virtual void GoBack()
        {
            if (isRotating)
            {
                return;
            }
            if (StepOfHelpList <= 0)
            {
                this.ExIssueEvent(RyEventCode.View_CreateFloatTip, "没有上一步了");
                isRotating = false;
                return;
            }
            RyDebuger.LogError($"上一步有效，新增入helpList中的第{StepOfHelpList}步");
            isHelpGoForward = false;
            isHelpGoFormula = false;
            ShowRotate_list.Add(DtoFactory.CreateDtoPathOfMc(PathOfHelp_list[StepOfHelpList - 1].CornerName, -PathOfHelp_list[StepOfHelpList - 1].Rotation));

        }

        /// <summary>
        /// Queues the inverses back to the previous boundary, newest first. With cursor 8 and
        /// stepLeft 5, entries 7 down to 3 are undone.
        /// </summary>
        public virtual void GoBackFormula(Action<bool> changeButtonCallBack = null)
        {
            if (isRotating)
            {
                return;
            }
            int nowIndex = StepOfHelpList;
            int stepLeft = StepLeft();
            if (stepLeft == -888)
            {
                this.ExIssueEvent(RyEventCode.View_CreateFloatTip, "没有上一公式了");
                isRotating = false;
                return;
            }
            for (int i = nowIndex - 1; i >= nowIndex - stepLeft; i--)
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
        }

        /// <summary>
        /// Queues the moves up to the next boundary in order, from the cursor to cursor + stepLeft
        /// - 1. The direction stays as it was, normally forward.
        /// </summary>
        public virtual void GoFrontFormula(Action<bool> changeButtonCallBack = null)
        {
            if (isRotating)
            {
                return;
            }
            int nowIndex = StepOfHelpList;
            int stepLeft = StepLeft(false);
            if (stepLeft == -888)
            {
                this.ExIssueEvent(RyEventCode.View_CreateFloatTip, "已经完成该游戏关卡");
                isRotating = false;
                return;
            }


            for (int i = nowIndex; i < nowIndex + stepLeft; i++)
            {
                ShowRotate_list.Add(DtoFactory.CreateDtoPathOfMc(PathOfHelp_list[i].CornerName, PathOfHelp_list[i].Rotation));
            }

            if (ShowStartOrStop != null)
            {
                ShowStartOrStop(false);
            }
            isHelpPause = false;
            isHelpGoFormula = true;
        }

        #endregion

        public virtual void Init()
        {

            // Order matters: events and the dictionary first, then the subclass interface, the
            // help speed and the rotation setup.
            AddFixedEvent();
            AddEvent();
            GetInterFace();
            
            InitData();
            SetAllRotate();
            if (mcRotateManager.isOnSocketFight)
            {
                JudgeLevelFinish = CheckAllFInish;
            }

        }

        public virtual void Help(Action<bool> changeButtonCallBack = null)
        {
            ShowStartOrStop = changeButtonCallBack;
            // Runs stage 0, so LevelHelp_list must not be empty.
            LevelHelp_list[0]();
        }
        public virtual void HelpPause()
        {
            // FreeViewUpdate checks this only when a move completes, so the pause lands on a whole
            // move.
            isHelpPause = true;
            isHelpGoFormula = false;
            RyDebuger.Log($"暂停！现走步数{StepOfHelpList},helpList总数{PathOfHelp_list.Count}");

        }
        public virtual void HelpStart(Action<bool> changeButtonCallBack = null)
        {
            if (changeButtonCallBack != null)
            {
                ShowStartOrStop = changeButtonCallBack;
            }

            isHelpPause = false;
            int helpCount = PathOfHelp_list.Count;
            // A cursor past the end is only logged.
            if (helpCount < StepOfHelpList)
            {
                RyDebuger.LogError("步数溢出");
                return;
            }
            if (helpCount == StepOfHelpList)
            {
                // In formula library mode, reaching the end just reports completion. Otherwise the
                // next stage is generated.
                if (!mcRotateManager.isFormulaLibrary)
                {
                    DoNextHelp();
                    // The stage's own queue is dropped and the count re-read, so the range below
                    // covers the newly added moves.
                    ShowRotate_list.Clear();
                    helpCount = PathOfHelp_list.Count;
                    if (mcRotateManager.isFinish)
                    {
                        if (ShowStartOrStop != null)
                        {
                            ShowStartOrStop(true);
                        }
                        return;
                    }
                }
                else
                {
                    this.CreateFloatTipView("已经完成该游戏关卡");
                    if (ShowStartOrStop != null)
                    {
                        ShowStartOrStop(true);
                    }
                    return;
                }
            }
            // Queues every help move from the cursor to the end. GetRange makes a new list holding
            // the same entries.
            ShowRotate_list.AddRange(PathOfHelp_list.GetRange(StepOfHelpList, helpCount - StepOfHelpList));
            if (ShowStartOrStop != null)
            {
                ShowStartOrStop(false);
            }
        }
        public void OnQuitPlayScene()
        {
            CleanAllData();
            ClearAllPath();
        }
        #region 帮助函数中使用到的方法
        /// <summary>
        /// 帮助中当前步数是否走完
        /// </summary>
        /// <returns></returns>
        public bool isNoHelpStepLeft()
        {
            // True once the cursor equals the number of help moves. NoHelpLeft forces this when
            // the stages run out.
            var a = PathOfHelp_list.Count;
            return a == StepOfHelpList;
        }

        /// <summary>
        /// 显示某个公式 
        /// </summary>
        /// <param name="formulasTable"></param>
        public virtual void ShowFormula(LD_McFormulasTable formulasTable)
        {

            // Records the current move history for RunOriangle. Copies of the random and solve
            // lists are reassigned after SolveWholeMC, so those two lists keep their earlier
            // contents, though as new list objects.
            PathsBeforeFormula.Clear();
            PathsBeforeFormula.AddRange(PathOfRandom_list);
            PathsBeforeFormula.AddRange(PathOfSolve_list);
            PathsBeforeFormula.AddRange(PathOfPlay_list);

            List<DtoPathOfMc> RandomCopy = new List<DtoPathOfMc>(PathOfRandom_list);
            List<DtoPathOfMc> SolveCopy = new List<DtoPathOfMc>(PathOfSolve_list);
            SolveWholeMC();
            PathOfRandom_list = RandomCopy;
            PathOfSolve_list = SolveCopy;
            // Sets allowSend to false on the core's CornerRotateCell while the formula is shown.
            Core.GetComponent<CornerRotateCell>().allowSend = false;
        }


        /// <summary>
        /// 获取所有的面的材质
        /// </summary>
        public virtual List<McUsing.CornerMaterals> GetAllCornerMaterials()
        {

            // Collects one entry per dictionary part that has a MeshRenderer, with its current
            // materials.
            List<McUsing.CornerMaterals> materialSList = new List<McUsing.CornerMaterals>();

            foreach (var faceMaterial in faceMaterialsDictionary.Values)
            {
                materialSList.AddRange(GetSingleMaterials(faceMaterial));
            }

            return materialSList;
        }

        /// <summary>
        /// 上色
        /// </summary>
        /// <param name="cornerMateralses"></param>
        public virtual void PaintAllCorner(List<McUsing.CornerMaterals> cornerMateralses)
        {
            // Loads each named material. Names containing "_CM" come from Materials/mc_common, and
            // others come from the McName folder. A missing material is logged but null is still
            // added, so material slots keep their positions. A name missing from the dictionary
            // throws on lookup.
            cornerMateralses.ForEach(c =>
            {
                MeshRenderer m = faceMaterialsDictionary[c.name].GetComponent<MeshRenderer>();

                List<Material> materials = new List<Material>();
                c.materals.ForEach(s =>
                {
                    var folderName = s.Contains("_CM") ? "mc_common" : McName;
                    string path = string.Format("Materials/{0}/{1}", folderName, s);
                    Material mat = Resources.Load<Material>(path);
                    if (mat == null)
                    {
                        RyDebuger.LogError(string.Format("在Materials/{0}文件夹中找不到{1}材质", folderName, s));
                    }
                    materials.Add(mat);
                });
                m.materials = materials.ToArray();
            });
        }
        #endregion
        protected virtual List<McUsing.CornerMaterals> GetSingleMaterials(GameObject go)
        {
            // Returns zero entries for a null object or one without a MeshRenderer, and one entry
            // otherwise.
            if (go == null)
            {
                RyDebuger.LogError("传入空值！");
                return new List<McUsing.CornerMaterals>();
            }

            MeshRenderer m = go.transform.GetComponent<MeshRenderer>();
            if (m == null)
            {
                return new List<McUsing.CornerMaterals>();
            }
            McUsing.CornerMaterals li = new McUsing.CornerMaterals(go.name, m.materials);
            List<McUsing.CornerMaterals> list = new List<McUsing.CornerMaterals>();
            list.Add(li);

            return list;

        }

        public virtual void SaveHelpPath(List<DtoPathOfMc> helpList)
        {

            // Snapshots the help list, counts, stages, cursor, stage index and help flag. It then
            // installs helpList as a single formula with no stages. A list of 12 moves gives
            // counts [12] and cursor 0, and DoNextHelp then reaches NoHelpLeft.
            ShowRotate_list.Clear();
            OriangleHelpList.Clear();
            OriangleHelpList.AddRange(PathOfHelp_list);
            OriangleHelpCountPF.Clear();
            OriangleHelpCountPF.AddRange(HelpCountPerFormula_list);
            OriHelpActionList.Clear();
            OriHelpActionList.AddRange(LevelHelp_list);
            OriangleStepOfHelp = StepOfHelpList;
            OeiHelpActionNumNow = HelpActionNumNow;
            OriangleIsHelp = mcRotateManager.isHelp;
            // PathOfHelp_list now refers to the caller's list, not a copy.
            PathOfHelp_list = helpList;
            HelpCountPerFormula_list.Clear();
            LevelHelp_list.Clear();
            HelpCountPerFormula_list.Add(helpList.Count);
            HelpActionNumNow = 0;
            StepOfHelpList = 0;
        }

        public void BackToOriangle(RollBackType type = RollBackType.Default)
        {

            // Default first undoes the temporary moves applied so far, using the current list and
            // cursor, before they are replaced below.
            if (type == RollBackType.Default)
            {
                FormulaRollBack();
            }else if (type == RollBackType.DownLoadClassicFormula)
            {
                RyAbsFrame.GetRyManager<McCustomFormulaManager>().RollBackToOriginal();//得到关卡中所有对应的原公式解
         
            }
            // Every corner Rotation is zeroed before the saved history is replayed onto it.
            foreach (var cornerDetail in mcRotateManager.McRotateDictionary.Values)
            {
                cornerDetail.Rotation = 0;
            }

            RunOriangle();
            PathOfHelp_list.Clear();
            HelpCountPerFormula_list.Clear();
            PathOfHelp_list.AddRange(OriangleHelpList);
            HelpCountPerFormula_list.AddRange(OriangleHelpCountPF);
            // LevelHelp_list was emptied by SaveHelpPath, so appending restores the saved stages.
            LevelHelp_list.AddRange(OriHelpActionList);
            OriHelpActionList.Clear();
            OriangleHelpList.Clear();
            OriangleHelpCountPF.Clear();
            HelpActionNumNow = OeiHelpActionNumNow;
            StepOfHelpList = OriangleStepOfHelp;
            mcRotateManager.isHelp = OriangleIsHelp;
        }
        private void FormulaRollBack()
        {
            // Undoes applied moves newest first with negated Rotation. With cursor 3, entries 2, 1
            // and 0 are undone.
            for (int i = StepOfHelpList - 1; i >= 0; i--)
            {
                DtoPathOfMc singleFixed =
                    DtoFactory.CreateDtoPathOfMc(PathOfHelp_list[i].CornerName, -PathOfHelp_list[i].Rotation);
                iRotateCorner.RotateAndRember(singleFixed);
            }
        }
        private void RunOriangle()
        {
            // Replays the pre-formula moves, plus the help moves that were applied at snapshot
            // time if the manager's current isHelp is set. BackToOriangle restores isHelp only
            // after this.
            List<DtoPathOfMc> paths = new List<DtoPathOfMc>();
            paths.AddRange(PathsBeforeFormula);
            if (mcRotateManager.isHelp)
            {
                paths.AddRange(OriangleHelpList.GetRange(0, OriangleStepOfHelp));
            }
            paths.ForEach(t =>
            {
                iRotateCorner.RotateAndRember(t);
            });

            // The manager's actual init path is set to the pre-formula moves only.
            mcRotateManager.ActuallyInitPathList.Clear();
            mcRotateManager.ActuallyInitPathList.AddRange(PathsBeforeFormula);
            RyAbsFrame.GetRyData<ExtraData>().SaveData("IsThisInclusionPlayPath", true, true);
        }
        protected void AddHelpHead()
        {
            // Makes HelpHead the next stage in LevelHelp_list, normally stage 0, which Help runs.
            AddToLevelHelp(HelpHead);
        }

        protected int GetRotation(string name)
        {
            return mcRotateManager.GetTheRotationByName(name);
        }
        protected GameObject GetOtherObject(string name)
        {
            return mcRotateManager.GetOtherObjectByName(name);
        }
        protected virtual GameObject GetRotateObject(string name)
        {
            return mcRotateManager.GetRotateObjectByName(name);
        }
        protected void AddToLevelHelp(Action action)
        {
            LevelHelp_list.Add(action);
        }

        protected void LevelFinishAndIssueEvent(bool isSuccess)
        {
            // Issues the finish event only on success. Nothing happens on failure.
            if (isSuccess)
            {
                this.ExIssueEvent(EventCode.Logic_MagicCubeFinish);
            }
        }
        protected virtual void ClearAllPath()
        {
            // Clears every path list and the stages, resets the cursor, unsubscribes the update
            // and cleans the manager's corners.
            rollBackList.Clear();
            PathOfSolve_list.Clear();
            PathOfRandom_list.Clear();
            PathOfHelp_list.Clear();
            LevelHelp_list.Clear();
            StepOfHelpList = 0;
            HelpCountPerFormula_list.Clear();
            RemoveUpdate();
            mcRotateManager.CleanAllCorner();
        }
        protected virtual void CleanAllData()
        {
            // Restores the playback defaults. The isRotating write also resets the manager's
            // shared flag.
            isHelpGoForward = true;
            isHelpGoFormula = false;
            isHelpPause = false;
            isRotating = false;
            HelpActionNumNow = 0;
            LastAddNumIndex = 0;
        }
        protected virtual void AddEvent()
        {

        }
        protected virtual void CleanDataForRestart()
        {
            // Clears the manager's state and init paths as well as this view's paths, flags, init
            // list and pre-formula history.
            mcRotateManager.CleanAllData(false);
            mcRotateManager.ClearInitPath();
            ClearAllPath();
            CleanAllData();
            PathOfInit_List.Clear();
            PathsBeforeFormula.Clear();
            mcRotateManager.ClearActuallyInitPath();
        }

        protected virtual void DoNextHelp()
        {

            // Increments before checking, so after stage 0 the next call runs stage 1 if the list
            // holds more than one stage.
            HelpActionNumNow++;
            if (LevelHelp_list.Count > HelpActionNumNow)
            {
                RyDebuger.Log($"解决函数:{HelpActionNumNow + 1} / {LevelHelp_list.Count}");
                LevelHelp_list[HelpActionNumNow]();
            }
            else
            {
                NoHelpLeft();

            }
            // Records the length of what the stage just queued as a new formula count.
            AddToHelpPreMethod();
        }
        protected virtual void NoHelpLeft()
        {
            // Puts the cursor at the end so isNoHelpStepLeft reports true. The event carries the
            // help move count.
            StepOfHelpList = PathOfHelp_list.Count;
            RyDebuger.Log("没有解决方案，HELP完成");
            this.ExIssueEvent(EventCode.Logic_MagicCubeHelpFinish, PathOfHelp_list.Count);

        }
        public virtual void ReStart()
        {
            // Resets the cursor before SolveWholeMC, then clears everything and builds the level
            // again.
            CleanBeforeSolve();
            SolveWholeMC();
            CleanDataForRestart();
            InitLevel();
        }

        /// <summary>//N世代发射层，拆公共方法太难，BOSS关已经清楚(测过了)，别人叫我拆公共方法，我就拆了
        /// </summary>
        public void InitLevel()
        {

            // _InitLevel must run first, because SaveBothStrictOrNotJudge captures the
            // JudgeLevelFinish it leaves behind.
            _InitLevel();
            SaveBothStrictOrNotJudge();
        }
        /// <summary>
        /// 每个面块连续旋转的函数
        /// </summary>
        protected virtual void FreeViewUpdate()
        {
            // Each fixed tick makes up to HelpSpeed passes. Each pass turns the head entry one
            // unit toward its Rotation, or handles its completion. With HelpSpeed 3 and a head
            // Rotation of 2, passes 1 and 2 turn it and pass 3 completes it.
            if (ShowRotate_list != null && ShowRotate_list.Count > 0)
            {
                isRotating = true;
                isUpdateChange = true;
                for (int i = 1; i <= HelpSpeed; i++)
                {
                    // A zero-rotation entry is removed without moving the cursor, and the tick
                    // ends.
                    if (ShowRotate_list[0].Rotation == 0)
                    {
                        ShowRotate_list.RemoveAt(0);
                        isRotating = false;
                        return;
                    }
                    if (LoopAngle != ShowRotate_list[0].Rotation)
                    {
                        // Integer division yields the sign, so -3 / 3 gives -1 and one unit is
                        // turned each pass.
                        int toPositive = ShowRotate_list[0].Rotation / Mathf.Abs(ShowRotate_list[0].Rotation);//正负1取值
                        iRotateCorner.RotateAndRember(DtoFactory.CreateDtoPathOfMc(ShowRotate_list[0].CornerName, toPositive));
                        LoopAngle += toPositive;
                    }
                    else
                    {
                        // On completion a pending pause takes over through OnHelpPause.
                        if (isHelpPause)
                        {
                            OnHelpPause();
                            return;
                        }
                        if (mcRotateManager.IsHelping)
                        {
                            ShowRotate_list.RemoveAt(0);
                            LoopAngle = 0;
                            // During help, the cursor moves one step in the current direction for
                            // each finished move.
                            this.StepOfHelpList += isHelpGoForward ? 1 : -1;
                            if (!isHelpGoFormula)
                            {
                                isHelpGoForward = true;
                            }
                            if (ShowRotate_list == null || ShowRotate_list.Count == 0)
                            {
                                if (!isHelpPause)
                                {
                                    isRotating = false;
                                    isHelpGoForward = true;

                                    // A finished formula stops playback and leaves it paused, and
                                    // reports the stop to the UI.
                                    if (isHelpGoFormula)
                                    {
                                        isHelpGoFormula = false;
                                        isHelpGoForward = true;
                                        isHelpPause = true;
                                        if (ShowStartOrStop != null)
                                        {
                                            ShowStartOrStop(true);
                                        }
                                        return;
                                    }
                                    if (ShowStartOrStop != null)
                                    {
                                        ShowStartOrStop(false);
                                    }
                                    // In automatic help, an empty queue runs the next stage, which
                                    // queues its moves for the following ticks.
                                    DoNextHelp();
                                    return;
                                }
                            }
                        }
                        else
                        {
                            // Outside help, each finished move ends the tick, and an empty queue
                            // reports the stop.
                            this.StepOfHelpList += isHelpGoForward ? 1 : -1;
                            ShowRotate_list.RemoveAt(0);
                            LoopAngle = 0;
                            if (!isHelpGoFormula)
                            {
                                isHelpGoForward = true;
                                isRotating = false;
                            }
                            if (ShowRotate_list == null || ShowRotate_list.Count == 0)
                            {
                                if (ShowStartOrStop != null)
                                {
                                    ShowStartOrStop.Invoke(true);
                                }
                            }
                            return;
                        }
                    }
                }
            }
            else if (isUpdateChange)
            {
                // Runs once after the queue drains, resetting the direction, angle and rotating
                // flag.
                isHelpGoFormula = false;
                isHelpGoForward = true;
                LoopAngle = 0;
                isRotating = false;
                if (ShowStartOrStop != null)
                {
                    ShowStartOrStop(true);
                }
                isUpdateChange = false;
            }
        }

        /// <summary>
        /// 将随机路径添加到管理器中
        /// </summary>
        protected void AddRandomPathToManager()
        {
            // Appends random then solve moves to the init list and turns each back by its inverse,
            // last first. The list is then handed to the manager and iRotateCorner plays it at a
            // speed scaled by its length.
            PathOfInit_List.AddRange(PathOfRandom_list);
            PathOfInit_List.AddRange(PathOfSolve_list);

            if (PathOfInit_List != null && PathOfInit_List.Count != 0)
            {
                for (int i = PathOfInit_List.Count - 1; i >= 0; i--)
                {
                    iRotateCorner.RotateAndRember(DtoFactory.CreateDtoPathOfMc(PathOfInit_List[i].CornerName, -PathOfInit_List[i].Rotation));
                }
            }
            AddInitPathToManager();
            int rotateSpeed = CalculateRotateSpeed(PathOfInit_List.Count);


            // Records the start time on the manager just before the init path begins to play.
            mcRotateManager.timeNow = DateTime.Now;
            iRotateCorner.ShowInitPath(rotateSpeed);
        }
        /// <summary>
        /// 用于之后轮到转起来之前保存的
        /// </summary>
        protected void AddInitPathToManager()
        {
            // The manager gets references to these same list objects.
            mcRotateManager.PathOfSolve_list = PathOfSolve_list;
            mcRotateManager.PathOfRandom_list = PathOfRandom_list;
            mcRotateManager.SetInitPath(PathOfInit_List);
        }

        protected virtual int CalculateRotateSpeed(int listCount)
        {
            // If detailParts is missing, it logs and returns 0.
            LD_McAllPartsTable detailParts = RyAbsFrame.GetRyData<Data.McAllPartsData.McAllPartsData>()
                .GenSinglePart(McName);
            var mcDetailTable = RyAbsFrame.GetRyData<McDetailData>().GetSingle(McName);
            if (detailParts == null)
            {
                RyDebuger.LogError(string.Format("找不到名为{0}的魔方零件表", McName));
                return 0;
            }
            // Up to the threshold the base speed is used. Above it the speed scales in proportion,
            // in integer arithmetic: a base of 10 with 300 moves and RotationgPreDrag 9 gives 2700
            // > 2250, so 10*2700/2250 = 12.
            if (listCount * mcDetailTable.RotationgPreDrag <= StandardListCount)
            {
                return detailParts.InitRotateSpeed;
            }
            else
            {
                var sp = (detailParts.InitRotateSpeed * listCount * mcDetailTable.RotationgPreDrag) / StandardListCount;
                RyDebuger.LogError(string.Format("步长{2} 原转速为{0}，现转速为{1}", detailParts.InitRotateSpeed, sp,listCount));
                return sp;
            }
        }

        /// <summary>
        /// 帮助的暂停
        /// </summary>
        protected void OnHelpPause()
        {
            // Counts the completed move, drops the rest of the queue and reports the stop.
            // isHelpPause stays set until HelpStart or a formula command clears it.
            LoopAngle = 0;
            this.StepOfHelpList += this.isHelpGoForward ? 1 : -1;
            this.isRotating = false;
            isHelpGoForward = true;
            isHelpGoFormula = false;
            if (ShowRotate_list != null || ShowRotate_list.Count != 0)
            {
                ShowRotate_list.Clear();
            }
            if (ShowStartOrStop != null)
            {
                ShowStartOrStop(true);
            }
        }

        protected void AddToHelpPreMethod()
        {
            // Records nothing when the stage queued no moves, or when this stage index is already
            // recorded.
            if (ShowRotate_list == null || ShowRotate_list.Count == 0)
            {
                return;
            }
            if (HelpActionNumNow == LastAddNumIndex)
            {
                return;
            }
            var count = ShowRotate_list.Count;
            HelpCountPerFormula_list.Add(count);
            LastAddNumIndex = HelpActionNumNow;
        }

        /// <summary>
        /// 经典模式下关闭外面的面
        /// </summary>
        /// <param name="gameObject"></param>
        public virtual void ClassicUnActiveOutSidePanel(GameObject gameObject)
        {
            // Removes the prefix to find the matching part. The panel is hidden if any of the
            // part's live material names contains "default_CM".
            var cornerName = gameObject.name.Replace("Outside_panel_", null);
            if (!faceMaterialsDictionary.ContainsKey(cornerName))
            {
                RyDebuger.LogError($"{cornerName}这个并没有出现在字典中,难道是传进来的名字有问题？{gameObject.name}");
                return;
            }
            var go = faceMaterialsDictionary[cornerName];
            var materials = go.GetComponent<MeshRenderer>().materials;

            if (materials.Any(m => m.name.Contains("default_CM")))
            {
                gameObject.gameObject.SetActive(false);
            }
        }

        public virtual void ClassicUnActiveOutSidePanel(McUsing.CMList CMList, List<GameObject> SkinGoList)
        {

            // Works from saved material names instead of a renderer. It matches an entry equal to
            // "default_CM", and a panel that cannot be found is logged and skipped.
            CMList.CornerMateralses.ForEach(cm =>
            {
                if (cm.materals.Contains("default_CM"))
                {
                    string outPName = "Outside_panel_" + cm.name;
                    var outP = SkinGoList.Find(s => s.name.Equals(outPName));
                    if (outP == null)
                    {
                        RyDebuger.LogError($"找不到{outPName}");
                        return;
                    }
                    outP.SetActive(false);
                }
            });
        }
        protected float AbsoluteAngle(Vector3 PosA, Vector3 PosB)
        {
            // Angle between the vectors in degrees, from 0 to 180.
            return Math.Abs(Vector3.Angle(PosA, PosB));
        }

        /// <summary>
        /// 每个面块连续旋转的函数
        /// </summary>
        protected virtual void TestUpdata()
        {
            // Runs BeforeRotateAction, then makes RotationAnglePreFrame passes. Each pass hands
            // the whole head entry to iRotateCorner, recorded or not depending on isNeedToRember,
            // and a zero-rotation head is dropped first.
            if (ShowRotate_list == null || ShowRotate_list.Count == 0)
            {
                return;
            }
            BeforeAction();

            for (int i = 0; i < RotationAnglePreFrame; i++)
            {
                if (ShowRotate_list[0].Rotation == 0)
                {
                    ShowRotate_list.RemoveAt(0);
                }
                int toPositive = (ShowRotate_list[0].Rotation > 0) ? 1 : -1;
                if (isNeedToRember)
                {
                    iRotateCorner.RotateAndRember(ShowRotate_list[0]);
                }
                else
                {
                    iRotateCorner.RotateNoRember(ShowRotate_list[0]);
                }

            }

        }

        private void BeforeAction()
        {
            if (BeforeRotateAction != null)
            {
                BeforeRotateAction();
            }
        }


        /// <summary>
        /// torch道具调用
        /// </summary>
        /// <returns></returns>
        public virtual List<DtoPathOfMc> ItemShow()
        {
            // Regenerates the random moves through the subclass and returns that list object
            // itself.
            RandomPuzzle();
            return PathOfRandom_list;
        }



        /// <summary>
        /// 后续通过判断，需要变更BOSS关的判断条件，将Action转移
        /// </summary>
        public void UseStrictMcFinishJudge()
        {
            // Loads the strict judge that SaveBothStrictOrNotJudge stored during InitLevel.
            Action action = RyAbsFrame.GetRyData<ExtraData>().GetData<Action>("StrictMcFinishJudge");
            this.JudgeLevelFinish = action;
            RyDebuger.LogError("成功切换严格关卡判断");
        }
        /// <summary>
        /// 严格模式，各个BOSS关自行写，没有默认值，防止主逻辑LevelFinishAndIssueEvent被意外改动
        /// </summary>
        /// <returns></returns>
        protected virtual bool StrictMcFinishJudge()
        {
            // The base returns false, so the strict judge never issues the finish event unless a
            // subclass overrides this.
            return false;
        }


        public void UnUseStrictMcFinishJudge()
        {
            // Restores the judge that was in effect when InitLevel ran.
            Action action = RyAbsFrame.GetRyData<ExtraData>().GetData<Action>("UnStrictMcFinishJudge");
            this.JudgeLevelFinish = action;
            RyDebuger.LogError("原版关卡判断");

        }
        private void SaveBothStrictOrNotJudge()
        {
            // The wrapper keeps the handler JudgeLevelFinish held at this moment, so later
            // assignments do not change it.
            Action UnStrictCube = new Action(JudgeLevelFinish);//现状用的方法
            Action StrictCube = new Action(() =>
            {
                // Evaluates StrictMcFinishJudge on each call and issues the finish event only when
                // it returns true.
                LevelFinishAndIssueEvent(StrictMcFinishJudge());
            });//严格版，每次各自判断
            RyAbsFrame.GetRyData<ExtraData>().SaveData("UnStrictMcFinishJudge", UnStrictCube, false);
            RyAbsFrame.GetRyData<ExtraData>().SaveData("StrictMcFinishJudge", StrictCube, false);
        }

        /// <summary>
        /// 单步海，无尽模式，生成单步海的必要条件及方法
        /// </summary>
        /// <param name="command"></param>
        /// <param name="datas"></param>
        public virtual void ExcuteCommand(string command, params object[] datas)
        {
            // Handles two commands and ignores any other. datas[0] must be a PacketTData.
            if (command.Equals("JudgeEndlessSingleStep"))
            {
                var data = datas[0] as PacketTData;
                var current = data.GetData<DtoPathOfMc>("CurrentDto");
                Action<bool, DtoPathOfMc> callback = data.GetData<Action<bool, DtoPathOfMc>>("CallBack");
                callback(JudgeIsEndlessModeCurrentDtoCorrect(data), current);
            }
            else if (command.Equals("CreatEndLessLevel"))
            {
                var data = datas[0] as PacketTData;
                var stepNum = data.GetData<int>("StepNum");
                var action = data.GetData<Action<List<DtoPathOfMc>>>("SaveList");
                // Generates StepNum random moves through the subclass and hands them to the
                // SaveList callback.
                action(CreatRandomForEndLess(stepNum));
            }
        }


        private bool JudgeIsEndlessModeCurrentDtoCorrect(PacketTData data)
        {
            // Unpacks the packet. The attach list and axis are passed on for overrides to use.
            var a = data.GetData<List<DtoPathOfMc>>("DtoList");
            var b = data.GetData<DtoPathOfMc>("CurrentDto");
            var i = data.GetData<int>("CurrentIndex");
            var attach = data.GetData<List<string>>("AttachDataList");
            var axis = data.GetData<string>("Axis");
            return JudgeEndLessModeCurrentDtoCorrect(a, i, b, attach, axis);
        }
        protected virtual bool JudgeEndLessModeCurrentDtoCorrect(List<DtoPathOfMc> dtoList,
            int currentIndex, DtoPathOfMc dto, List<string> attachList, string axis)
        {
            // The base compares only the entry at currentIndex with the given move.
            return McUsing.Equal(dtoList[currentIndex], dto);
        }

        /// <summary>
        /// 每步旋转
        /// </summary>
        protected abstract void SetAllRotate();
        /// <summary>
        /// Called by InitLevel before the judges are saved, so whatever it leaves in
        /// JudgeLevelFinish becomes the non-strict judge.
        /// </summary>
        protected abstract void _InitLevel();
        /// <summary>
        /// ItemShow returns PathOfRandom_list right after this runs.
        /// </summary>
        public abstract void RandomPuzzle();
        /// <summary>
        /// 完成检验
        /// </summary>
        public abstract void CheckAllFInish();

        /// <summary>
        /// Called by ShowFormula and ReStart.
        /// </summary>
        protected abstract void SolveWholeMC();
        /// <summary>
        /// Called by Init before InitData and SetAllRotate.
        /// </summary>
        protected abstract void GetInterFace();
        /// <summary>
        /// Its result is passed to the SaveList callback of the CreatRandomForEndLess command.
        /// </summary>
        protected abstract List<DtoPathOfMc> CreatRandomForEndLess(int num);
        /// <summary>
        /// The delegate type of initStateJudge.
        /// </summary>
        protected delegate bool MyBoolDelegate();
    }
}
