/*
 * Sort-direction toggle for a header button. Each click cycles the direction, turns the arrow
 * sprite, clears every button in UnSelectList, reports itself through SetCurrentButton and then
 * passes the new direction to OnChangeValue. Init must run first to hook the click and build the
 * arrow rotations, and SetAction wires the callbacks.
 */
using System;
using System.Collections.Generic;
using Velmelor.Frame;
using Velmelor.UIExtendFrame.Ngui;
using Rycommon.Debug;
using UnityEngine;

public class MonoSortButton : MonoBehaviour, IRyRecycle
{
    /// <summary>
    /// 升序还是降序
    /// </summary>
    [Tooltip("默认出现方向")]
    public SortDirection DefaultDirection;

    /// <summary>
    /// 箭头图标
    /// 当然也可以不绑定sprite，在传入的函数中自行搞定
    /// </summary>
    [Tooltip("箭头图标\r\n当然也可以不绑定sprite，在传入的函数中自行搞定")]
    public UISprite sprite;

    public enum SortDirection
    {
        None,
        Up,//升
        Down,//降
    }

    SortDirection CurrDirection;

    /// <summary>
    /// 需要监听的回调
    /// </summary>
    public Action<SortDirection> OnChangeValue;

    /// <summary>
    /// 自定义的反触发回调
    /// </summary>
    [Tooltip("自定义的反触发回调")]
    public EventDelegate.Callback OnNotSelect;

    Quaternion UpQuaternion;
    Quaternion DownQuaternion;
    [Tooltip("升")]
    public Vector3 UpV3 = new Vector3(0, 0, 90);
    [Tooltip("降")]
    public Vector3 DownV3 = new Vector3(0, 0, -90);


    /// <summary>
    /// These members share SortDirection's values, so OnCurrentClick can cast one straight to a
    /// SortDirection.
    /// </summary>
    public enum FirstDirection
    {
        Up = SortDirection.Up,
        Down = SortDirection.Down,
    }

    [Tooltip("如果没有方向，第一次点击时切换到的方向")]
    public FirstDirection FirstNoneChangeDirection = FirstDirection.Up;

    /// <summary>
    /// 当前这个类型为self，当点击SELF时触发
    /// </summary>
    [Tooltip("点击后其他触发不选中的List")]
    public List<MonoSortButton> UnSelectList = new List<MonoSortButton>();

    Action<MonoSortButton> SetCurrentButton;

    Action OnReturnToDefaultStatus;

    public string InstanceName
    {
        get
        {
            return gameObject.name + "_SortButton";
        }
    }

    public void Destroy()
    {
    }

    public void Init()
    {
        RyUEButton button = gameObject.GetComponent<RyUEButton>();
        button.OnClicked = OnCurrentClick;
        // A default of None leaves CurrDirection at its field default, which is None because None
        // is the enum's first member.
        if (DefaultDirection != SortDirection.None)
        {
            CurrDirection = DefaultDirection;
        }
        UpQuaternion = Quaternion.Euler(UpV3);
        DownQuaternion = Quaternion.Euler(DownV3);
        if (sprite != null && DefaultDirection != SortDirection.None)
        {
            sprite.gameObject.SetActive(true);
            // Up shows the Down rotation and Down shows the Up rotation, the same pairing that
            // ChangeSprite uses.
            sprite.transform.rotation = DefaultDirection == SortDirection.Up ? DownQuaternion : UpQuaternion;
            CurrDirection = DefaultDirection;
        }
    }

    /// <summary>
    /// 设置其他监听事件
    /// </summary>
    /// <param name="onchange">默认的监听</param>
    /// <param name="OnUnSelect">反触发</param>
    public void SetAction(Action<SortDirection> onchange, EventDelegate.Callback OnUnSelect = null, Action<MonoSortButton> setCurrentButton = null, Action OnReturnDefault = null)
    {
        OnChangeValue = onchange;
        // Clearing before adding makes each call replace the earlier unselect callback instead of
        // stacking it.
        OnNotSelect = null;
        OnNotSelect += OnUnSelect;
        OnReturnToDefaultStatus = OnReturnDefault;
        SetCurrentButton = setCurrentButton;
    }

    /// <summary>
    /// Resets the direction and hides the arrow but keeps every callback, unlike
    /// ReturnDefaultStatus, which also runs OnReturnToDefaultStatus.
    /// </summary>
    public void CleanDataButNotAction()
    {
        CurrDirection = SortDirection.None;
        if (sprite != null)
        {
            sprite.gameObject.SetActive(false);
        }
    }

    public void ReSortCurrent()
    {
        // Logs an error-level message, then passes the current direction to OnChangeValue again
        // without changing it.
        RyDebuger.LogError("强行重新排行");
        OnChangeValue(CurrDirection);
    }

    void OnCurrentClick()
    {
        // The cycle is None to FirstNoneChangeDirection, Up to Down and Down to Up; with the
        // default Up, three clicks give Up, Down, Up.
        if (CurrDirection == SortDirection.None)
        {
            CurrDirection = (SortDirection)FirstNoneChangeDirection;
        }
        else if (CurrDirection == SortDirection.Up)
        {
            CurrDirection = SortDirection.Down;
        }
        else
        {
            CurrDirection = SortDirection.Up;
        }
        ChangeSprite();
        // Each listed button is reset to None and runs its own OnNotSelect before this button's
        // callbacks fire.
        if (UnSelectList != null)
        {
            UnSelectList.ForEach(item =>
            {
                item.OnUnSelect();
            });
        }

        if (SetCurrentButton != null)
        {
            SetCurrentButton(this);
        }
        if (OnChangeValue != null)
        {
            OnChangeValue(CurrDirection);
        }
    }

    void ChangeSprite()
    {
        if (sprite != null)
        {
            //Pivot不居中
            sprite.gameObject.SetActive(true);
            switch (CurrDirection)
            {
                // A click always sets Up or Down before this runs, so None needs no case.
                case SortDirection.Down:
                    sprite.transform.rotation = UpQuaternion;
                    break;
                case SortDirection.Up:
                    sprite.transform.rotation = DownQuaternion;
                    break;
            }
        }
    }

    /// <summary>
    /// 反触发时调用
    /// </summary>
    public void OnUnSelect()
    {
        if (sprite != null)
        {
            sprite.gameObject.SetActive(false);
        }
        // The direction is cleared before OnNotSelect runs, so that callback sees this button as
        // None.
        CurrDirection = SortDirection.None;
        if (OnNotSelect != null)
        {
            OnNotSelect();
        }
    }

    void OnEnable()
    {

    }

    public void ReturnDefaultStatus()
    {
        // The default callback runs first, before the arrow is hidden and the direction cleared.
        if (OnReturnToDefaultStatus != null)
        {
            OnReturnToDefaultStatus();
        }
        if (sprite != null)
        {
            sprite.gameObject.SetActive(false);
        }
        CurrDirection = SortDirection.None;
    }
}
