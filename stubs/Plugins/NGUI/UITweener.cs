// Stand-in for NGUI's tweens (UITweener, TweenPosition, TweenAlpha) and TypewriterEffect: they advance in Update with
// Time.deltaTime / Time.time like NGUI's and change the position, alpha or label text they drive.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;

    [NonSerialized] private bool mStarted;
    [NonSerialized] private float mFactor;

    /// <summary>
    /// 回到起点，下次 Update 重新开始
    /// </summary>
    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = 0f;
        OnUpdate(0f);
    }

    /// <summary>
    /// This plays once, forward and linearly, driven by Time.deltaTime; NGUI's UITweener also has a
    /// style, delay, curve, ignoreTimeScale and onFinished, which this stub lacks.
    /// </summary>
    private void Update()
    {
        float delta = Time.deltaTime;
        if (!mStarted)
        {
            delta = 0f;
            mStarted = true;
        }
        mFactor += duration > 0f ? delta / duration : 1f;
        if (mFactor >= 1f)
        {
            mFactor = 1f;
            OnUpdate(1f);
            enabled = false;
        }
        else
        {
            OnUpdate(mFactor);
        }
    }

    protected abstract void OnUpdate(float factor);
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Vector3 value
    {
        get { return transform.localPosition; }
        set { transform.localPosition = value; }
    }

    protected override void OnUpdate(float factor)
    {
        value = from * (1f - factor) + to * factor;
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    public float value
    {
        get
        {
            var rect = GetComponent<UIRect>();
            return rect != null ? rect.alpha : 1f;
        }
        set
        {
            var rect = GetComponent<UIRect>();
            if (rect != null)
            {
                rect.alpha = value;
            }
        }
    }

    protected override void OnUpdate(float factor)
    {
        value = Mathf.Lerp(from, to, factor);
    }
}

public class TypewriterEffect : MonoBehaviour
{
    public int charsPerSecond = 20;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    [NonSerialized] private UILabel mLabel;
    [NonSerialized] private string mFullText = string.Empty;
    [NonSerialized] private int mCurrentOffset;
    [NonSerialized] private float mNextChar;
    [NonSerialized] private bool mReset = true;
    [NonSerialized] private bool mActive;

    public bool isActive
    {
        get { return mActive; }
    }

    private void OnEnable()
    {
        mReset = true;
        mActive = true;
    }

    /// <summary>
    /// 第一次 Update 取标签的全文，之后按 charsPerSecond 逐字显示，显示完执行 onFinished
    /// </summary>
    private void Update()
    {
        if (!mActive)
        {
            return;
        }
        if (mReset)
        {
            mReset = false;
            mCurrentOffset = 0;
            mLabel = GetComponent<UILabel>();
            mFullText = mLabel != null ? mLabel.text : string.Empty;
            mNextChar = Time.time;
        }
        float delay = 1f / Mathf.Max(1, charsPerSecond);
        // Every character takes the same delay, whereas NGUI's TypewriterEffect also skips markup
        // and waits longer after periods and new lines.
        while (mCurrentOffset < mFullText.Length && mNextChar <= Time.time)
        {
            ++mCurrentOffset;
            mNextChar += delay;
        }
        if (mLabel != null)
        {
            mLabel.text = mFullText.Substring(0, mCurrentOffset);
        }
        if (mCurrentOffset >= mFullText.Length)
        {
            mActive = false;
            EventDelegate.Execute(onFinished);
        }
    }
}
