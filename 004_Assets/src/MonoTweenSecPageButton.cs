/*
 * Plays show or hide tweens on a button as its UIToggle changes. OnEnable caches the toggle, and
 * Init stores four tween factories and listens to onChange. Each later change pauses the opposite
 * pair if it is playing and starts the new pair, and the first onChange call is ignored.
 */
using System;
using DG.Tweening;
using Velmelor.UIExtendFrame.Ngui;
using UnityEngine;

public class MonoTweenSecPageButton : MonoBehaviour
{
    UIToggle SelfToggle;


    Tweener ShowTween;
    Tweener ShowTween_Arrow;
    Tweener UnShowTween;
    Tweener UnShowTween_Arrow;

    public bool IsDefaultShow;

    CreatTweenerForSecPageButton OnShow;
    CreatTweenerForSecPageButton OnShow_Arrow;
    CreatTweenerForSecPageButton OnUnShow;
    CreatTweenerForSecPageButton OnUnShow_Arrow;

    /// <summary>
    /// 启动时必须要初始化
    /// </summary>
    public void Init(CreatTweenerForSecPageButton onShow, CreatTweenerForSecPageButton onUnShow, CreatTweenerForSecPageButton onShow_Arrow, CreatTweenerForSecPageButton onUnShow_Arrow)
    {
        // Must follow OnEnable, since SelfToggle is read here; the listener is added before the
        // RyUEButton check, so it stays registered even when that check throws.
        OnShow = onShow;
        OnShow_Arrow = onShow_Arrow;
        OnUnShow_Arrow = onUnShow_Arrow;
        OnUnShow = onUnShow;
        EventDelegate.Add(SelfToggle.onChange, OnToggleValueChange);
        var button = gameObject.GetComponent<RyUEButton>();
        if (button == null)
        {
            throw new Exception(gameObject.name + "并没有UEButton");
        }
    }

    bool isFirst = true;

    void OnToggleValueChange()
    {
        // The very first onChange call only clears the flag and plays no tween.
        if (isFirst)
        {
            isFirst = false;
            return;
        }
        bool isChoose = SelfToggle.value;
        if (isChoose == false)
        {
            // Only the main tween's playing state is checked; the arrow tween is paused alongside
            // it.
            if (ShowTween != null && ShowTween.IsPlaying())
            {
                ShowTween.Pause();
                ShowTween_Arrow.Pause();
            }
            UnShowTween = OnUnShow();
            UnShowTween_Arrow = OnUnShow_Arrow();
        }
        else
        {
            if (UnShowTween != null && UnShowTween.IsPlaying())
            {
                UnShowTween.Pause();
                UnShowTween_Arrow.Pause();
            }
            ShowTween = OnShow();
            ShowTween_Arrow = OnShow_Arrow();
        }
    }

    void OnEnable()
    {
        var toggle = gameObject.GetComponent<UIToggle>();
        if (toggle == null)
        {
            throw new Exception(gameObject.name + "并没有UIToggle");
        }
        else
        {
            SelfToggle = toggle;
        }
    }

    public void NotChoose()
    {
        SelfToggle.value = false;
    }

    public void Choose()
    {
        SelfToggle.value = true;
    }

}
