/*
 * Schedules and drives UpdateList rotations from one singleton. CreatUL takes an ID from a shared
 * pool and queues the list. Each Update then enters the queued lists, moves lists between the
 * active and paused collections according to their executeType, and retires finished lists by
 * calling End and returning their IDs. Active lists advance because their FixedUpdate delegate is
 * subscribed to EventFixedUpdate, and the class's own FixedUpdate raises that event. When the
 * rotation that McRotateManager tracks as current finishes, the class also clears it there.
 */
using Velmelor.Frame;
using System.Collections.Generic;
using System;
using static Com.Dorvilio.Model.McProtobufMessage;
using Implement.Mc.AbsBaseClass;
using Rycommon.Debug;

public class StaticRotateUpdate : RyMonoSingleton<StaticRotateUpdate>
{
    McRotateManager mcRotateManager;

    /// <summary>
    /// Pool of free rotation IDs, shared by all instances because it is static; CreatUL pops from
    /// it, and finished or killed lists push their IDs back.
    /// </summary>
    private static Stack<int> ID_Stack = new Stack<int>();

    const int STACKLENTH = 50;
    public StaticRotateUpdate()
    {
        // Pushes 1 to 50 in that order, so at most 50 lists can hold an ID at once; because a
        // stack pops the last value pushed, the first CreatUL gets 50.
        for (int i = 1; i <= STACKLENTH; i++)
        {
            ID_Stack.Push(i);
        }
    }

    /// <summary>
    /// Lists that are subscribed to EventFixedUpdate and are being rotated.
    /// </summary>
    List<UpdateList> _updateLists = new List<UpdateList>();

    /// <summary>
    /// Lists from CreatUL that wait for the next Update to be entered.
    /// </summary>
    List<UpdateList> WaitToHangList = new List<UpdateList>();

    /// <summary>
    /// Scratch list, so that items are removed from a list only after the ForEach over that list
    /// has ended.
    /// </summary>
    List<UpdateList> NeedToRemoveUpdateList = new List<UpdateList>();

    /// <summary>
    /// Lists stopped by ImmediatelyPause; they stay unsubscribed until their executeType is Playing
    /// again.
    /// </summary>
    List<UpdateList> PauseUpdateList = new List<UpdateList>();

    private void Update()
    {
        // Only lists still in WaitToHang, which Init sets, are entered. Entery may itself set
        // Finish, for an empty list or a failing first step, and such lists are never subscribed.
        // Every queued list leaves the queue either way.
        WaitToHangList.ForEach(wh =>
        {
            if (wh.executeType == ExecuteType.WaitToHang)
            {
                wh.Entery();
                if (wh.executeType != ExecuteType.Finish)
                {
                    EventFixedUpdate += wh.FixedUpdate;
                    _updateLists.Add(wh);
                }
            }
        });
        WaitToHangList.Clear();

        // A paused list is resubscribed once its executeType is Playing again, as UpdateList.Start
        // sets it.
        PauseUpdateList.ForEach(pa =>
        {
            if (pa.executeType == ExecuteType.Playing)
            {
                EventFixedUpdate += pa.FixedUpdate;
                _updateLists.Add(pa);
                NeedToRemoveUpdateList.Add(pa);
            }
        });
        //移除掉
        NeedToRemoveUpdateList.ForEach(nr =>
        {
            McUsing.RemoveFromList(PauseUpdateList, nr);
        });
        NeedToRemoveUpdateList.Clear();

        // ImmediatelyPause lists are collected apart from the others because they move to
        // PauseUpdateList, keeping their ID, instead of being ended.
        List<UpdateList> tempList = new List<UpdateList>();
        _updateLists.ForEach(up =>
        {
            if (up.executeType == ExecuteType.Finish)
            {
                EventFixedUpdate -= up.FixedUpdate;
                NeedToRemoveUpdateList.Add(up);
                // 如果是当前旋转则保存当前的旋转数组
                if (mcRotateManager.CurrentRotateID == up.ID)
                {
                    mcRotateManager.SaveRotateID(-1);
                }
            }
            if (up.executeType == ExecuteType.ImmediatelyPause)
            {
                EventFixedUpdate -= up.FixedUpdate;
                PauseUpdateList.Add(up);
                tempList.Add(up);
            }
        });
        // Retires the finished lists: End runs their end callbacks, and each ID goes back to the
        // pool for reuse.
        NeedToRemoveUpdateList.ForEach(nr =>
        {
            McUsing.RemoveFromList(_updateLists, nr);
            nr.End();
            ID_Stack.Push(nr.ID);
        });
        NeedToRemoveUpdateList.Clear();

        tempList.ForEach(temp =>
        {
            McUsing.RemoveFromList(_updateLists, temp);
        });
        tempList.Clear();
    }

    public UpdateList CreatUL(List<DtoPathOfMc> dtoPathOfMcs, int rotateSpeed)
    {
        if (mcRotateManager == null)
            mcRotateManager = RyAbsFrame.GetRyManager<McRotateManager>();
        // Stack.Pop throws InvalidOperationException when all 50 IDs are in use.
        int id = ID_Stack.Pop();
        UpdateList updateList = new UpdateList(dtoPathOfMcs, rotateSpeed, id);
        // Queued only; the caller must configure the list and call Init before the next Update,
        // because that Update clears the queue whether or not the list was entered.
        WaitToHangList.Add(updateList);
        return updateList;
    }

    public UpdateList CreatUL(DtoPathOfMc dto, int rotateSpeed)
    {
        List<DtoPathOfMc> dtoPathOfMcs = new List<DtoPathOfMc>();
        dtoPathOfMcs.Add(dto);
        return CreatUL(dtoPathOfMcs, rotateSpeed);
    }

    public event Action EventLateUpdate;

    public event Action EventFixedUpdate;

    /// <summary>
    /// 根据id删除还未挂载进灭亡执行堆栈的旋转
    /// </summary>
    /// <param name="index"></param>
    public void Kill(int index)
    {
        UpdateList WhenRemoveUL = _updateLists.Find(up => { return up.ID == index; });

        if (WhenRemoveUL != null)
        {
            EventFixedUpdate -= WhenRemoveUL.FixedUpdate;
            _updateLists.Remove(WhenRemoveUL);
            ID_Stack.Push(WhenRemoveUL.ID);
        }
    }

    /// <summary>
    /// UpdateList.Entery calls this when its first step fails, because a list marked Finish there
    /// never reaches the retirement path that returns IDs.
    /// </summary>
    public void RecoveryID(int id)
    {
        ID_Stack.Push(id);
    }

    public UpdateList GetUp(int index)
    {

        // -1 is the value saved to McRotateManager when its current rotation finishes, so it
        // yields null without the error log.
        if (index == -1)
        {
            return null;
        }
        UpdateList found = _updateLists.Find(up => { return up.ID == index; });

        if (found == null)
        {
            found = PauseUpdateList.Find(pa => { return pa.ID == index; });
        }
        if (found == null)
        {
            RyDebuger.LogError(string.Format("双列表都找不到index为{0}的旋转！", index));
        }
        return found;
    }

    /// <summary>
    /// True only for an active list that is in Playing; queued, paused, RequestPause and OneStep
    /// lists all count as not rotating.
    /// </summary>
    public bool CheckRotating(int id)
    {
        UpdateList found = _updateLists.Find(up => { return up.ID == id && up.executeType == ExecuteType.Playing; });
        return found != null;
    }

    private void LateUpdate()
    {
        if (EventLateUpdate != null)
        {
            EventLateUpdate();
        }
    }

    private void FixedUpdate()
    {
        if (EventFixedUpdate != null)
        {
            EventFixedUpdate();
        }
    }
}
