// Stand-in for NGUI's input controls (UIButton, UIToggle, UIInput, UIPopupList, UISlider, UIScrollBar, UIPlaySound):
// they keep their values and run their EventDelegate lists as NGUI does; a tap arrives as the OnClick message (see NguiHost).
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
    public GameObject tweenTarget;

    [SerializeField] private string mNormalSprite;
    [SerializeField] private bool mHasDefaultColor;
    [SerializeField] private Color mDefaultColor = Color.white;

    /// <summary>
    /// 有碰撞体时按碰撞体开关，否则按组件开关
    /// </summary>
    public bool isEnabled
    {
        // A button with no Collider counts as enabled here when the component is enabled, and
        // Collider2D is ignored, whereas NGUI's UIButton needs an enabled Collider or Collider2D
        // to count as enabled.
        get
        {
            if (!enabled)
            {
                return false;
            }
            var col = GetComponent<Collider>();
            return col == null || col.enabled;
        }
        set
        {
            if (isEnabled == value)
            {
                return;
            }
            var col = GetComponent<Collider>();
            if (col != null)
            {
                col.enabled = value;
            }
            else
            {
                enabled = value;
            }
        }
    }

    public string normalSprite
    {
        get
        {
            if (mNormalSprite == null)
            {
                var sp = Target<UISprite>();
                return sp != null ? sp.spriteName : null;
            }
            return mNormalSprite;
        }
        set
        {
            mNormalSprite = value;
            var sp = Target<UISprite>();
            if (sp != null && !string.IsNullOrEmpty(value))
            {
                sp.spriteName = value;
            }
        }
    }

    public Color defaultColor
    {
        get
        {
            if (!mHasDefaultColor)
            {
                var w = Target<UIWidget>();
                return w != null ? w.color : Color.white;
            }
            return mDefaultColor;
        }
        set
        {
            mDefaultColor = value;
            mHasDefaultColor = true;
            var w = Target<UIWidget>();
            if (w != null)
            {
                w.color = value;
            }
        }
    }

    private T Target<T>() where T : Component
    {
        GameObject go = tweenTarget != null ? tweenTarget : gameObject;
        return go.GetComponent<T>();
    }

    private void OnClick()
    {
        if (isEnabled)
        {
            EventDelegate.Execute(onClick);
        }
    }
}

public class UIToggle : MonoBehaviour
{
    private static readonly List<UIToggle> list = new List<UIToggle>();

    public static UIToggle current;

    public int group = 0;
    public bool startsActive = false;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [NonSerialized] private bool mIsActive = true;
    [NonSerialized] private bool mStarted;

    /// <summary>
    /// 同组内开着的那个（同组总有一个开着，给开着的赋 false 不生效）
    /// </summary>
    public bool value
    {
        get { return mStarted ? mIsActive : startsActive; }
        set
        {
            if (!mStarted)
            {
                startsActive = value;
            }
            else if (group == 0 || value)
            {
                Set(value);
            }
        }
    }

    public static UIToggle GetActiveToggle(int group)
    {
        foreach (var toggle in list)
        {
            if (toggle != null && toggle.group == group && toggle.mIsActive)
            {
                return toggle;
            }
        }
        return null;
    }

    private void OnEnable()
    {
        list.Add(this);
    }

    private void OnDisable()
    {
        list.Remove(this);
    }

    private void Start()
    {
        if (mStarted)
        {
            return;
        }
        mIsActive = !startsActive;
        mStarted = true;
        Set(startsActive);
    }

    private void OnClick()
    {
        if (enabled)
        {
            value = !value;
        }
    }

    private void Set(bool state)
    {
        if (!mStarted)
        {
            mIsActive = state;
            startsActive = state;
            return;
        }
        if (mIsActive == state)
        {
            return;
        }
        if (group != 0 && state)
        {
            foreach (var toggle in list.ToArray())
            {
                if (toggle != this && toggle != null && toggle.group == group)
                {
                    toggle.Set(false);
                }
            }
        }
        // Only the state changes and onChange runs; no active sprite, animation or tween is
        // updated as in NGUI's UIToggle.
        mIsActive = state;
        if (current == null)
        {
            current = this;
            try
            {
                EventDelegate.Execute(onChange);
            }
            finally
            {
                current = null;
            }
        }
    }
}

public class UIInput : MonoBehaviour
{
    public static UIInput current;

    public UILabel label;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public List<EventDelegate> onSubmit = new List<EventDelegate>();

    [SerializeField] private string mValue = string.Empty;
    [SerializeField] private string mDefaultText;

    public string defaultText
    {
        get
        {
            Init();
            return mDefaultText;
        }
        set
        {
            Init();
            mDefaultText = value;
            UpdateLabel();
        }
    }

    public string value
    {
        get
        {
            Init();
            return mValue;
        }
        set
        {
            // No validation or character limit is applied to the value, unlike NGUI's UIInput.
            Init();
            value = value ?? string.Empty;
            if (mValue == value)
            {
                return;
            }
            mValue = value;
            UpdateLabel();
            Notify(onChange);
        }
    }

    /// <summary>
    /// 提交（回车）
    /// </summary>
    public void Submit()
    {
        Notify(onSubmit);
    }

    /// <summary>
    /// 找到子物体上的标签，默认文字取标签原来的文字
    /// </summary>
    private void Init()
    {
        if (label == null)
        {
            label = GetComponentInChildren<UILabel>(true);
            if (label != null && mDefaultText == null)
            {
                mDefaultText = label.text;
            }
        }
    }

    private void UpdateLabel()
    {
        if (label != null)
        {
            label.text = string.IsNullOrEmpty(mValue) ? mDefaultText : mValue;
        }
    }

    private void Notify(List<EventDelegate> list)
    {
        current = this;
        try
        {
            EventDelegate.Execute(list);
        }
        finally
        {
            current = null;
        }
    }
}

public class UIPopupList : MonoBehaviour
{
    public static UIPopupList current;

    public List<string> items = new List<string>();
    public List<EventDelegate> onChange = new List<EventDelegate>();

    /// <summary>
    /// 显示选中项的标签（未指定时取子物体上的标签）
    /// </summary>
    public UILabel textLabel;

    [SerializeField] private string mSelectedItem;

    public string value
    {
        get { return mSelectedItem; }
        set
        {
            if (mSelectedItem == value)
            {
                return;
            }
            mSelectedItem = value;
            if (value == null)
            {
                return;
            }
            if (textLabel == null)
            {
                textLabel = GetComponentInChildren<UILabel>(true);
            }
            if (textLabel != null)
            {
                textLabel.text = value;
            }
            UIPopupList old = current;
            current = this;
            try
            {
                EventDelegate.Execute(onChange);
            }
            finally
            {
                current = old;
            }
        }
    }
}

public class UISlider : MonoBehaviour
{
    public static UISlider current;

    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] private float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set
        {
            // Unlike NGUI's slider, there is no step count to snap to and no foreground or thumb
            // to redraw; the clamped value is stored and onChange runs.
            float v = Mathf.Clamp01(value);
            if (mValue == v)
            {
                return;
            }
            mValue = v;
            if (current == null)
            {
                current = this;
                try
                {
                    EventDelegate.Execute(onChange);
                }
                finally
                {
                    current = null;
                }
            }
        }
    }
}

public class UIScrollBar : UISlider
{
}

/// <summary>
/// 点击音效（替身不播放声音）
/// </summary>
public class UIPlaySound : MonoBehaviour
{
}
