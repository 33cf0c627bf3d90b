/*
 * Plays a list of DtoPathOfMc steps as rotations of GameObjects, one degree per inner iteration. A
 * caller gets an instance from StaticRotateUpdate.CreatUL, chains the Set methods
 * (SetCalBeforeRotate is required to turn each step into a RotateElement) and calls Init.
 * StaticRotateUpdate then calls Entery, subscribes FixedUpdate to its physics tick, and calls End
 * once executeType is Finish. executeType is the shared state: it decides whether insideUpdate
 * keeps turning, stops when the current step ends, or is unhooked at once. FrontStep,
 * FrontFormula, LastStep and LastFormula restart a paused list forward or backward, either for one
 * step or up to an end.
 */
using UnityEngine;
using System.Collections.Generic;
using static Com.Dorvilio.Model.McProtobufMessage;
using System;
using Velmelor.Frame;
using Rycommon.Debug;

/// <summary>
/// Output of CalculateBeforeRotate for one path step: the object to turn, its signed count of
/// one-degree turns, and the axis and pivot point passed to Transform.RotateAround.
/// </summary>
public class RotateElement
{
    public RotateElement()
    {

    }
    public RotateElement(GameObject go, int rotation, Vector3 axis, Vector3 point)
    {
        RotateGo = go;
        Axis = axis;
        Point = point;
        Rotation = rotation;

    }

    public GameObject RotateGo { get; private set; }

    public Vector3 Axis { get; private set; }

    public Vector3 Point { get; private set; }

    public int Rotation { get; private set; }
}

public class UpdateList
{
    /// <summary>
    /// Count of one-degree turns per FixedUpdate call; a step can finish part way through a call,
    /// and the next step then continues in the same call.
    /// </summary>
    public int RotateSpeed;
    private RotateElement rotateElement;

    private Action EachFrameStart;
    private Action EachFrameEnd;
    private Action<RotateElement> EachRotateStart;

    /// <summary>
    /// Runs when a step finishes while a pause is requested, before the step-end bindings and
    /// before OnPause.
    /// </summary>
    private Action PauseBeforeSingleRotateFinish;

    private Action<DtoPathOfMc> EachRotateEnd;

    public int ID { get; private set; }

    public bool isPause
    {
        get { return executeType == ExecuteType.Pause; }
    }

    /// <summary>
    /// Decides whether finishing a step moves indexNow up (when McUsing.isGoFront returns true for
    /// it) or down, and whether running past the last step pauses or finishes.
    /// </summary>
    NextDirection nextDirection;

    public ExecuteType executeType;

    /// <summary>
    /// Turns a DtoPathOfMc into the RotateElement that is actually turned; it must be set through
    /// SetCalBeforeRotate before Entery.
    /// </summary>
    private CalculateBeforeRotate CalculateBeforeRotate;

    /// <summary>
    /// This getter and the three below fall back to 0, null or Vector3.zero when indexNow lies
    /// outside the list, for example after ClearAllData sets ListCount to 0.
    /// </summary>
    private int Rotation
    {
        get
        {
            if (indexNow < 0 || indexNow >= ListCount)
                return 0;
            return rotateElement.Rotation;
        }
    }
    private GameObject RotateGo
    {
        get
        {
            if (indexNow < 0 || indexNow >= ListCount)
                return null;
            return rotateElement.RotateGo;
        }
    }

    private Vector3 Point
    {
        get
        {
            if (indexNow < 0 || indexNow >= ListCount)
                return Vector3.zero;
            return rotateElement.Point;
        }
    }

    private Vector3 Axis
    {
        get
        {
            if (indexNow < 0 || indexNow >= ListCount)
                return Vector3.zero;
            return rotateElement.Axis;
        }
    }

    private int ListCount;

    /// <summary>
    /// +1 or -1: the signed degree turned per iteration, taken from the sign of Rotation.
    /// </summary>
    private int Direction;

    /// <summary>
    /// Signed degrees turned so far in the current step; the step ends when this equals Rotation.
    /// </summary>
    private int LoopNum;

    /// <summary>
    /// 开始回调
    /// </summary>
    public Action StartAction { get; private set; }
    /// <summary>
    /// 结束回调
    /// </summary>
    public Action EndAction { get; private set; }

    List<DtoPathOfMc> PathOfMcList = new List<DtoPathOfMc>();

    public UpdateList SetCalBeforeRotate(CalculateBeforeRotate cbr)
    {
        CalculateBeforeRotate = cbr;
        return this;
    }

    public UpdateList()
    {

    }
    public UpdateList(List<DtoPathOfMc> mcPathList, int rotateSpeed, int id)
    {
        // Keeps the caller's list without copying it and starts at index 0; executeType is left
        // unchanged until Init.
        PathOfMcList = mcPathList;
        RotateSpeed = rotateSpeed;
        ListCount = PathOfMcList.Count;
        indexNow = 0;
        ID = id;
    }

    public bool isNeedToRemove { get; private set; }

    public bool isRotating { get; private set; }

    public bool isAllowStart { get; private set; }

    /// <summary>
    /// Index of the step being played; it can reach -1 or ListCount when playback runs past an end,
    /// and LastStep, FrontStep and the getters above check for that.
    /// </summary>
    public int indexNow { get; private set; }


    /// <summary>
    /// 设置开始结束回调
    /// </summary>
    public UpdateList SetEdgeAction(Action startAction = null, Action endAction = null)
    {
        StartAction = startAction;
        EndAction = endAction;
        return this;
    }

    /// <summary>
    /// 设置暂停回调前的某个回调
    /// </summary>
    /// <param name="action"></param>
    /// <returns></returns>
    public UpdateList SetPauseBeforeSingleRotateFinish(Action action = null)
    {
        PauseBeforeSingleRotateFinish = action;
        return this;
    }

    public UpdateList SetEachFrameAction(Action eachF_Start = null, Action eachF_End = null)
    {
        EachFrameStart = eachF_Start;
        EachFrameEnd = eachF_End;
        return this;
    }

    public UpdateList SetEachRotateAction(Action<RotateElement> eachR_Start = null, Action<DtoPathOfMc> eachR_End = null)
    {
        EachRotateStart = eachR_Start;
        EachRotateEnd = eachR_End;
        return this;
    }

    public UpdateList SetPauseAction(Action pauseReStart = null, Action pauseAction = null)
    {
        OnPause = pauseAction;
        // OnPauseReStart, which Start runs, first moves indexNow one step in the current
        // direction, then switches nextDirection to ToEnd so playback continues to the end, and
        // only then calls the caller's callback.
        OnPauseReStart = () =>
        {
            indexNow += McUsing.isGoFront(nextDirection) ? 1 : -1;
            nextDirection = NextDirection.ToEnd;
            if (pauseReStart != null)
            {
                pauseReStart();
            }
        };
        return this;
    }

    private Action OnPause;

    private Action OnPauseReStart;

    public void Pause(bool isNeedToChangeIndex = true)
    {
        if (executeType == ExecuteType.Pause)
        {
            RyDebuger.LogError("正处于暂停无需动");
            return;
        }
         RyDebuger.LogError("请求暂停 From UUUUU");
        // Captured before being overwritten: OneStep is set only by FrontStep and LastStep, which
        // have already placed indexNow.
        bool isOneStep = executeType == ExecuteType.OneStep;
        // RequestPause is neither Pause nor Finish, so insideUpdate keeps turning until the
        // current step ends, and only then switches to Pause.
        executeType = ExecuteType.RequestPause;
        if (!isNeedToChangeIndex)
            return;
        if (!isOneStep)
        {
            if (indexNow != 0)
            {
                RyDebuger.LogError("请求暂停的时候还是需要变动index的");
                // Moves indexNow one step back against the current direction; finishing the
                // current step advances it again.
                indexNow -= McUsing.isGoFront(nextDirection) ? 1 : -1;
            }
        }
    }

    public UpdateList RemoveEndActionForPause()
    {
        // After this, End runs only EachFrameEnd.
        EndAction = null;
        return this;
    }

    /// <summary>
    /// insideUpdate stops returning early once executeType is Playing; a list stopped by
    /// ImmediatelyPause is resubscribed by StaticRotateUpdate on its next Update.
    /// </summary>
    public void Start()
    {
        executeType = ExecuteType.Playing;
        if (OnPauseReStart != null)
            OnPauseReStart();
    }

    public UpdateList Init()
    {
        // StaticRotateUpdate enters only lists in this state, so Init must come after CreatUL and
        // before the next Update.
        executeType = ExecuteType.WaitToHang;

        return this;
    }

    /// <summary>
    /// First step for a list: it runs StartAction, builds the element for indexNow, fires the
    /// per-step and per-frame start callbacks, and sets Direction.
    /// </summary>
    public void Entery()
    {
        if (PathOfMcList == null || PathOfMcList.Count == 0)
        {
            RyDebuger.LogError("传入的list是空的所以直接退出");
            executeType = ExecuteType.Finish;
            return;
        }
        executeType = ExecuteType.Playing;
        if (StartAction != null)
        {
            StartAction();
        }
        try
        {
            // A missing CalculateBeforeRotate or a failing conversion also lands in the catch
            // below.
            rotateElement = CalculateBeforeRotate(PathOfMcList[indexNow]);// 参数  索引处于第几旋转的时候 传进去的参数
        }
        catch (Exception e)
        {
            UnityEngine.Debug.Log(string.Format("ID：【{0}】的旋转【{1}】出错【{2}】，已经标记为完成", ID, PathOfMcList[indexNow].CornerName, e.Message));
            executeType = ExecuteType.Finish;
            // Such a list never becomes active, so its ID is returned here instead of on
            // StaticRotateUpdate's retirement path.
            RyMonoSingleton<StaticRotateUpdate>.Instance.RecoveryID(ID);
            return;
        }

        if (EachRotateStart != null)
            EachRotateStart(rotateElement);
        if (EachFrameStart != null)
            EachFrameStart();
        // Rotation must not be zero here, or the integer division throws; for example, Rotation
        // -90 gives -90 / 90 = -1.
        Direction = Rotation / Mathf.Abs(Rotation);
    }

    /// <summary>
    /// StaticRotateUpdate calls this once when it retires the list.
    /// </summary>
    public void End()
    {
        //旋转完成时的相关回调
        if (EachFrameEnd != null)
            EachFrameEnd();
        if (EndAction != null)
        {
            EndAction();
        }
    }


    /// <summary>
    /// Per-tick body subscribed through FixedUpdate. It makes up to RotateSpeed one-degree turns;
    /// on finishing a step it reports it, moves indexNow, runs the bindings, and then either ends,
    /// pauses, or starts the next step within the same call.
    /// </summary>
    private void insideUpdate()
    {
        if (executeType == ExecuteType.Pause || executeType == ExecuteType.Finish)
        {
            return;
        }
        if (EachFrameStart != null)
            EachFrameStart();
        isRotating = true;
        // Example: Rotation 90 with RotateSpeed 3 needs 30 calls; with RotateSpeed 4, the 23rd
        // call finishes the step on its second turn and spends its last two turns on the next
        // step.
        for (int i = 0; i < RotateSpeed; i++)
        {
            RotateGo.transform.RotateAround(Point, Axis, Direction);
            LoopNum += Direction;
            // LoopNum moves by Direction, which has Rotation's sign, so it reaches Rotation
            // exactly instead of passing it.
            if (LoopNum == Rotation)// 当执行到与当前给的步数相同的步数的时候，结束循环
            {
                if (EachRotateEnd != null)
                    EachRotateEnd(PathOfMcList[indexNow]);//返回原始的dtobase
                LoopNum = 0;
                indexNow += McUsing.isGoFront(nextDirection) ? 1 : -1;

                if (indexNow >= ListCount)
                {
                    // Running off the end while moving forward pauses the list when nextDirection
                    // is not Default, which lets LastStep step back later; otherwise the list
                    // finishes and StaticRotateUpdate retires it.
                    if (McUsing.isGoFront(nextDirection) && nextDirection != NextDirection.Default)
                    {
                        executeType = ExecuteType.Pause;
                    }
                    else
                        executeType = ExecuteType.Finish;
                    isRotating = false;
                    ExcuteOutSideBinding();
                    return;
                }

                // Running before the first step always finishes the list.
                if (indexNow < 0)
                {
                    executeType = ExecuteType.Finish;
                    ExcuteOutSideBinding();
                    return;
                }


                if (executeType == ExecuteType.RequestPause)
                {
                    if (PauseBeforeSingleRotateFinish != null)
                        PauseBeforeSingleRotateFinish();
                }

                // Bindings run after every finished step, before the pause check below.
                ExcuteOutSideBinding();

                // A single step always stops after one rotation, so OneStep turns into a pause
                // request here.
                if (executeType == ExecuteType.OneStep)
                {//执行单块步骤的时候是一定需要暂停的
                    executeType = ExecuteType.RequestPause;
                }
                if (executeType == ExecuteType.RequestPause)
                {
                    RyDebuger.LogError("申请暂停成功");
                    executeType = ExecuteType.Pause;
                    isRotating = false;
                    if (OnPause != null)
                    {
                        RyDebuger.LogError("执行暂停函数");
                        OnPause();
                    }
                    return;
                }

                // Otherwise the next step's element is built and turning continues with the
                // iterations left in this call.
                NextSetp();
                if (EachRotateStart != null)
                    EachRotateStart(rotateElement);

                Direction = Rotation / Mathf.Abs(Rotation);
            }
        }


        if (EachFrameEnd != null)
            EachFrameEnd();
    }

    /// <summary>
    /// 清楚数据
    /// </summary>
    public void ClearAllData()
    {
        // Resetting ListCount to 0 makes Rotation, RotateGo, Point and Axis return their
        // fallbacks.
        indexNow = 0;
        LoopNum = 0;
        Direction = 0;
        ListCount = 0;
    }

    /// <summary>
    /// A new delegate is created on every read, but C# delegates compare equal by target and
    /// method, so StaticRotateUpdate's -= still removes the one it added.
    /// </summary>
    public Action FixedUpdate
    {
        get { return insideUpdate; }
    }

    private void NextSetp()
    {
        // Moving forward reuses the stored step; moving backward builds a copy with the rotation
        // negated, so a step of 90 at a corner is undone by -90 at the same corner.
        DtoPathOfMc newDto = McUsing.isGoFront(nextDirection) ? PathOfMcList[indexNow] : DtoFactory.CreateDtoPathOfMc((PathOfMcList[indexNow].CornerName), -(PathOfMcList[indexNow].Rotation));
        rotateElement = CalculateBeforeRotate(newDto);
    }

    /// <summary>
    /// 单步向前
    /// </summary>
    public void FrontStep(DelegateDtoPathOfMcList EdgeAction)
    {
        if (executeType == ExecuteType.Pause)
        {
            executeType = ExecuteType.Playing;
            if (indexNow >= ListCount)
            {
                executeType = ExecuteType.Finish;
                return;
            }

            executeType = ExecuteType.OneStep;
            nextDirection = NextDirection.NextOne;

            indexNow += McUsing.isGoFront(nextDirection) ? 1 : -1;
            NextSetp();
        }
    }

    /// <summary>
    /// 执行公式单步向前（从暂停开始向前）
    /// </summary>
    /// <param name="EdgeAction"></param>
    public void FrontFormula(DelegateDtoPathOfMcList EdgeAction)
    {
        if (executeType == ExecuteType.Pause)//公式是执行到末尾
        {
            executeType = ExecuteType.Playing;
            if (indexNow >= ListCount)
            {
                executeType = ExecuteType.Finish;
                return;
            }
            nextDirection = NextDirection.ToEnd;

            indexNow += McUsing.isGoFront(nextDirection) ? 1 : -1;
            NextSetp();
        }
    }

    /// <summary>
    /// 执行单步向后
    /// </summary>
    /// <param name="EdgeAction"></param>
    public void LastStep(DelegateDtoPathOfMcList EdgeAction)
    {
        if (executeType == ExecuteType.Pause)
        {
            bool isDefaultData = false;
            executeType = ExecuteType.Playing;
            // Once playback is before the start, the list is replaced by whatever EdgeAction
            // returns and playing resumes from its last step; for example, 3 steps give indexNow
            // 2.
            if (indexNow < 0)
            {
                RyDebuger.LogError("上一步");
                PathOfMcList = EdgeAction();

                if (PathOfMcList == null)
                    return;
                ListCount = PathOfMcList.Count;
                indexNow = ListCount - 1;
                isDefaultData = true;
            }

            executeType = ExecuteType.OneStep;
            nextDirection = NextDirection.LastOne;

            // Builds the element for indexNow in the new direction and sets the callbacks and
            // Direction, as Entery does for a first step.
            NextSetp();
            if (EachRotateStart != null)
                EachRotateStart(rotateElement);
            if (EachFrameStart != null)
                EachFrameStart();
            Direction = Rotation / Mathf.Abs(Rotation);
        }
    }

    /// <summary>
    /// 执行公式单步向后（从头阶段向后）
    /// </summary>
    /// <param name="EdgeAction"></param>
    public void LastFormula(DelegateDtoPathOfMcList EdgeAction)
    {
        if (executeType == ExecuteType.Pause)//公式是执行到末尾
        {
            executeType = ExecuteType.Playing;
            if (indexNow < 0)
            {

                RyDebuger.LogError("下一公式");
                return;
            }
            nextDirection = NextDirection.ToBegin;

            NextSetp();
        }
    }

    /// <summary>
    /// 立刻暂停，将旋转挂载到立刻暂停事件流中
    /// </summary>
    public void ImmediatelyPause()
    {
        executeType = ExecuteType.ImmediatelyPause;
    }

    /// <summary>
    /// 外部绑定并且当旋转完成的时候执行的事件流
    /// </summary>
    Dictionary<string, BindingEvent> StepFinishBindingEventDic = new Dictionary<string, BindingEvent>();

    /// <summary>
    /// 执行外部绑定事件流
    /// </summary>
    private void ExcuteOutSideBinding()
    {
        // Keys are collected and removed after the loop, because a Dictionary cannot be changed
        // while foreach enumerates it.
        List<string> NeedToClear = new List<string>();

        foreach (var item in StepFinishBindingEventDic)
        {
            item.Value.Excute();
            if (item.Value.isNeedToClear)
            {
                NeedToClear.Add(item.Key);
            }
        }

        NeedToClear.ForEach(item =>
        {
            StepFinishBindingEventDic.Remove(item);
            RyDebuger.LogError(string.Format("移除事件名为【{0}】的外部挂载旋转步数完成事件", item));
        });
    }

    /// <summary>
    /// 绑定外部事件
    /// </summary>
    /// <param name="Name">为事件起名，方便测试</param>
    /// <param name="eventAction">绑定具体回调</param>
    /// <param name="isOnce">是否只执行一次</param>
    public void BindingOnStepEndEvent(string Name, Action eventAction, bool isOnce = true)
    {
        if (StepFinishBindingEventDic.ContainsKey(Name))
        {
            throw new Exception("已经绑定名为【" + Name + "】的事件");
        }

        StepFinishBindingEventDic.Add(Name, new BindingEvent(Name, eventAction, isOnce));
    }

    public void BindingOnStepEndEvent(BindingEvent bindingEvent)
    {
        if (StepFinishBindingEventDic.ContainsKey(bindingEvent.EventName))
        {
            throw new Exception("已经绑定名为【" + bindingEvent.EventName + "】的事件");
        }
        StepFinishBindingEventDic.Add(bindingEvent.EventName, bindingEvent);
    }

    /// <summary>
    /// One named callback run at each step end; it counts its runs and, when once-only, marks
    /// itself for removal after the first.
    /// </summary>
    public class BindingEvent
    {
        public string EventName;

        Action EventAction;

        bool isOnce;

        bool isInvoke;

        int _Num;

        public bool isNeedToClear;

        public BindingEvent(string Name, Action eventAction, bool isonce = true)
        {
            EventName = Name;
            EventAction = eventAction;
            isOnce = isonce;
            isInvoke = false;
        }

        public int Num { get { return _Num; } }

        /// <summary>
        /// isNeedToClear only flags the binding; ExcuteOutSideBinding does the removal.
        /// </summary>
        public void Excute()
        {
            if (EventAction != null)
            {
                EventAction();
            }
            _Num++;
            isInvoke = true;
            if (isOnce)
            {
                isNeedToClear = true;
            }
        }
    }
}
