/*
 * Runs the player's side of a timed online cube match. InitData takes the submitted start data
 * from the opening event and prepares a runtime timer. A fake countdown event shows 4 down to 0;
 * the start event replaces it with the runtime timer and a per-frame clock label; the finish event
 * stops the timer and reports the cost time. Other players' completions and departures are matched
 * against the current room's host (Left) and challengers (Right). CloseClean undoes each
 * subscription and timer, and the return button sends a leave-room message over the socket before
 * closing.
 */
using Velmelor.Frame;
using Velmelor.View;
using Velmelor.View.Ngui;
using Velmelor.UIExtendFrame.Ngui;
using Share_mc.Protocol;
using Dorvilio.Socket;
using Implement;
using Velmelor.Extend;
using Velmelor.Enum;
using Velmelor.Timer;
using Rycommon.BaseType;
using Rycommon.BaseType.InheritEnum;
using Rycommon.Debug;
using Rycommon.Event;
using System;
using Share_mc;
using static Com.Dorvilio.Model.McProtobufMessage;
using Velmelor.Net;
using Implement.Mc.AbsBaseClass;
using UnityEngine;
using Implement.View;

public class ViewSocketFightMcPlaying : RyViewBase
{

    /// <summary>
    /// [ThreadStatic] makes Instance create one view per thread.
    /// </summary>
    [ThreadStatic]
    private static ViewSocketFightMcPlaying _instance;
    /// <summary>
    /// Fetched once by the field initializer when the singleton is built.
    /// </summary>
    readonly RyAbsSocketModule socketModel = RyAbsFrame.GetRyModule<RyAbsSocketModule>();

    private readonly McRotateManager mcRotateManager= RyAbsFrame.GetRyManager<McRotateManager>();
    public static ViewSocketFightMcPlaying Instance
    {
        get { return _instance ?? (_instance = new ViewSocketFightMcPlaying()); }
    }

    #region Data
    RyTimer runTimer;
    private ExtraData _extraData = RyAbsFrame.GetRyData<ExtraData>();

    private DtoSubmitMcInitRandom dtoSubmitMcInit;

    DtoFightRoom CurrentRoom;

    /// <summary>
    /// Captured once when the singleton is constructed, so a later assignment to
    /// AbsUserData.DtoUserExtend does not change this reference. Its Id is used to skip the
    /// player's own events.
    /// </summary>
    DtoUserExtend userExtend = RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend;

    /// <summary>
    /// Ticks counted by the fake countdown, reset to 0 each time it starts.
    /// </summary>
    private int index;

    readonly int TimeCountDownNum = 5;
    #endregion

    #region Element
    UILabel label_count_down;
    UILabel label_time;
    RyUEButton button_cheat;
    private RyUEButton button_return;
    #endregion

    #region Private Method
    private ViewSocketFightMcPlaying()
        : base("view_socket_fight_mc_playing", false, RyViewType.Normal, ImplViewId.ViewSocketFightMcPlaying, ViewHasFixedType.NotHave, true, false, true)
    { }

    #endregion

    #region Override Method

    RyCreateTimerInfo countDownTimerInfo;
    RyCreateTimerInfo runtimeTimerInfo;

    /// <summary>
    /// Expects Data to be a RyEventData carrying DtoSubmitMcInitRandom. The runtime timer is only
    /// described here; once OnCountDownFinish issues Timer_Create, its create callback stores the
    /// timer in runTimer and starts it.
    /// </summary>
    protected override void InitData()
    {
        RyEventData eventData = Data as RyEventData;
        dtoSubmitMcInit = eventData.Data as DtoSubmitMcInitRandom;
        runtimeTimerInfo = new RyCreateTimerInfo("SockFightRuntimeTimer",
            p =>
            {
                runTimer = p;
                p.Start();
            }, null, 3600 * 20);

        // The room chosen earlier, read from ExtraData by key; its Left and Right entries are used
        // to name other players.
        CurrentRoom = _extraData.GetData<DtoFightRoom>("SOCKET_CURRENT_SELECT_ROOM");
    }

    /// <summary>
    /// Set once the runtime timer has been requested and cleared in CloseClean; gates the cheat
    /// button and the timer cleanup.
    /// </summary>
    bool isCreatRunTimer;
    private static RyCreateTimerCallback cet;

    protected override void InitExternalUiElement()
    { }
    protected override void InitFixdeElement()
    {
        label_count_down = GetElement<UILabel>("label_count_down");
        label_time = GetElement<UILabel>("label_time");
        button_cheat = GetElement<RyUEButton>("button_cheat");
        button_return = GetElement<RyUEButton>("button_return");
    }
    protected override void InitDynamicElement()
    { }
    protected override void RegisterFixedEvent()
    {
        this.ExWatchEvent(EventCode.Logic_SocketFight_Fake_CountDown, OnFakeCountDown);
        this.ExWatchEvent(EventCode.Logic_SocketFight_Start_Play, OnCountDownFinish);

        this.ExWatchEvent(EventCode.Logic_MagicCubeFinish, OnMcFinish);

        this.ExWatchEvent(EventCode.Logic_SocketFight_SomeOne_Complete, OnSomeOneComplete);

        this.ExWatchEvent(EventCode.Logic_SomeOneLeaveWhilePlaying, OnSomeOneLeave);

        // Issues the finish event only after the runtime timer has been requested.
        button_cheat.OnClicked = () =>
        {
            if (isCreatRunTimer)
            {
                this.ExIssueEvent(EventCode.Logic_MagicCubeFinish);
            }
        };

        button_return.OnClicked = OnClickReturn;
    }
    protected override void RegisterDynamicEvent()
    { }
    protected override void RegisterExternalEvent()
    {

    }
    protected override void DrawFixedView()
    {
        label_time.text = "00:00:00";
    }
    protected override void DrawDynamicView()
    { }
    /// <summary>
    /// Mirrors RegisterFixedEvent and OnCountDownFinish. It detaches the clock update and destroys
    /// the runtime timer only if it was created, destroys the countdown timer if one was made, and
    /// removes all five event watches.
    /// </summary>
    protected override void CloseClean()
    {
        if (isCreatRunTimer)
        {
            RyAbsFrame.RyMonoAssist.EventUpdate -= OnLabelUpdate;
            RyAbsFrame.StaticIssueEvent(RyEventCode.Timer_Destroy, runtimeTimerInfo);
        }
        if (countDownTimerInfo != null)
        {
            RyAbsFrame.StaticIssueEvent(RyEventCode.Timer_Destroy, countDownTimerInfo);
        }
        isCreatRunTimer = false;
        this.ExRemoveEvent(EventCode.Logic_SocketFight_Fake_CountDown, OnFakeCountDown);
        this.ExRemoveEvent(EventCode.Logic_SocketFight_Start_Play, OnCountDownFinish);

        this.ExRemoveEvent(EventCode.Logic_MagicCubeFinish, OnMcFinish);
        this.ExRemoveEvent(EventCode.Logic_SocketFight_SomeOne_Complete, OnSomeOneComplete);
        this.ExRemoveEvent(EventCode.Logic_SomeOneLeaveWhilePlaying, OnSomeOneLeave);

    }

    /// <summary>
    /// Builds a repeating timer ticking OnTick; its create callback allows free view on the pyramid
    /// scene and starts the timer.
    /// </summary>
    private void OnFakeCountDown(Rycommon.Event.RyEventData eventData)
    {
        index = 0;
        countDownTimerInfo = new Velmelor.Timer.RyCreateTimerInfo(
        "CountDown",
        callback => { ScenePyraminx.Instance.IsAllowFreeView = true; callback.Start(); },
        OnTick,
        1,
        0,
        Velmelor.Enum.RyTimerType.REPEAT
        );

        RyAbsFrame.StaticIssueEvent(Rycommon.Event.RyEventCode.Timer_Create, countDownTimerInfo);
    }
    /// <summary>
    /// Each tick raises index and shows TimeCountDownNum minus index. Ticks 1 to 5 show 4 down to
    /// 0, and from tick 6 on the label is hidden.
    /// </summary>
    void OnTick(Velmelor.Timer.RyTimer timer)
    {//当前秒

        index++;
        if (index > TimeCountDownNum)
        {
            label_count_down.gameObject.SetActive(false);
        }
        else
        {
            label_count_down.text = (TimeCountDownNum - index).ToString();
        }
    }

    /// <summary>
    /// Destroys the countdown timer made by OnFakeCountDown, then creates the runtime timer and
    /// drives label_time from it every frame.
    /// </summary>
    private void OnCountDownFinish(RyEventData eventData)
    {
        RyAbsFrame.StaticIssueEvent(Rycommon.Event.RyEventCode.Timer_Destroy, countDownTimerInfo);
        label_count_down.gameObject.SetActive(false);
        this.CreateFloatTipView("开始");

        //自己开始的启动时间
        RyAbsFrame.StaticIssueEvent(RyEventCode.Timer_Create, runtimeTimerInfo);
        isCreatRunTimer = true;
        RyAbsFrame.RyMonoAssist.EventUpdate += OnLabelUpdate;
    }

    /// <summary>
    /// Cost time is RunTime multiplied by 100 and truncated, so 12.345 gives 1234. It goes to the
    /// rotate manager and, formatted, into the congratulation dialog. Relies on runTimer having
    /// been assigned by the runtime timer's create callback.
    /// </summary>
    private void OnMcFinish(RyEventData eventData)
    {
        runTimer.Stop();
        int costTime = (int)(runTimer.RunTime * 100);
       
        mcRotateManager.OnSocketFightMcFinish(costTime);

        this.CreateDialogView(string.Format("恭喜完成魔方，用时{0}", McUsing.ChangeToStringTime(costTime)), null);

    }

    /// <summary>
    /// Per-frame clock text, using the same RunTime times 100 scale as the cost time.
    /// </summary>
    private void OnLabelUpdate()
    {
        label_time.text = McUsing.ChangeToStringTime(runTimer.RunTime * 100);
    }

    /// <summary>
    /// Ignores the player's own completion. Otherwise it logs the name, id and time of the host or
    /// of a matching challenger, and logs nothing for an unknown id.
    /// </summary>
    void OnSomeOneComplete(RyEventData eventData)
    {
        DtoHasUserCompletedMc userComplete = eventData.Data as DtoHasUserCompletedMc;

        if (userComplete.UserId == userExtend.Id)
        { return; }

        if (CurrentRoom.Left.Id == userComplete.UserId)
        {//是房主

            RyDebuger.LogError(
                string.Format(
                    "房主 {0} (ID:{1}) 完成了魔方，用时:{2}"
                    , CurrentRoom.Left.NickName
                    , CurrentRoom.Left.Id
                    ,McUsing.ChangeToStringTime(userComplete.UserCostTime)
                )
                );
        }
        else
        {//是挑战者
            DtoUserExtend Userdto = CurrentRoom.Right.Find(right => right.Id == userComplete.UserId);

            if (Userdto != null)
            {
                RyDebuger.LogError(
                string.Format(
                    "挑战者 {0} (ID:{1}) 完成了魔方，用时:{2}"
                    ,Userdto.NickName
                    , Userdto.Id
                    , McUsing.ChangeToStringTime(userComplete.UserCostTime)
                )
                
                );
            }
                     
        }
    }

    /// <summary>
    /// Ignores the player's own departure. A host departure goes to OnHostLeave, and any other id
    /// goes to OnRightLeave even when no challenger in the room matches.
    /// </summary>
    void OnSomeOneLeave(RyEventData eventData)
    {
        DtoLeaveRoomInFight leaveData = eventData.Data as DtoLeaveRoomInFight;

        if (leaveData.UserId == userExtend.Id)
        { return; }

        if (CurrentRoom.Left.Id == leaveData.UserId)
        {//是房主

            RyDebuger.LogError(string.Format("房主 {0} （ID：{1}）战斗时离开房间", 
                CurrentRoom.Left.NickName,
                leaveData.UserId));

            OnHostLeave(leaveData);
        }
        else
        {//是挑战者
            DtoUserExtend Userdto = CurrentRoom.Right.Find(right => right.Id == leaveData.UserId);

            if (Userdto != null)
            {
                RyDebuger.LogError(string.Format("挑战者 {0} （ID：{1}）战斗时离开房间", Userdto.NickName,
                leaveData.UserId));
            }           

            OnRightLeave(leaveData);
        }
    }

    private void OnHostLeave(DtoLeaveRoomInFight leaveRoom)
    {
       
    }

    private void OnRightLeave(DtoLeaveRoomInFight leaveRoom)
    {
     
    }
    #endregion

    /// <summary>
    /// Leaving sends DtoLeaveRoomInFight with the room and player ids to the RuntimeFightPrepare
    /// module under the leave-in-fight logic code, then closes. If the cube is not finished yet,
    /// the player must first confirm a dialog warning that quitting counts as a loss.
    /// </summary>
    private void OnClickReturn()
    {
        System.Action excapeAction = () =>
        {
            byte[] die = McProtobufSerializer.Serialize(new DtoLeaveRoomInFight()
            {
                RoomId = CurrentRoom.RoomId,
                UserId = userExtend.Id,
            });
            SocketModel sm = new SocketModel(
                ((RyByteEnum)McModuleCode.RuntimeFightPrepare).Value,
                0,
                ((RyUshortEnum)McLogicCode.RuntimeFight_HasUserLeaveInFight).Value,
                0,
                die);
            socketModel.Send(sm);

            CloseAndReturn();
        };

        if (mcRotateManager.isFinish)
        {
            excapeAction();
        }
        else
        {
            this.CreateDialogView("直接退出判负哦", "逃跑", null, () => excapeAction());
        }
    }

}
