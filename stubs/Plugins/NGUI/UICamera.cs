// Stand-in for NGUI's UICamera (the UI event source) plus NguiHost, the entry the player uses to tap a UI object the way
// UICamera delivers a tap: OnPress(true), OnPress(false), OnClick sent to the tapped object's components.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public class MouseOrTouch
    {
        public Vector2 pos;
        public GameObject current;
    }

    /// <summary>
    /// 当前正在处理的触点（点击 UI 期间有值）
    /// </summary>
    public static MouseOrTouch currentTouch;

    public static bool isOverUI
    {
        get { return currentTouch != null && currentTouch.current != null; }
    }

    /// <summary>
    /// 替身没有 UI 几何：屏幕点下永远没有 UI 物体
    /// </summary>
    public static bool Raycast(MouseOrTouch touch)
    {
        touch.current = null;
        return false;
    }
}

public static class NguiHost
{
    /// <summary>
    /// 像 UICamera 一样点击一个 UI 物体：物体须在层级中激活、按钮须启用；依次向它的组件发送 OnPress(true)、OnPress(false)、OnClick。
    /// UIButton 执行 onClick，UIToggle 切换 value，其他组件自己的 OnClick 方法也会被调用。返回是否发出了点击。
    /// </summary>
    public static bool Click(GameObject go)
    {
        if (go == null || !go.activeInHierarchy)
        {
            return false;
        }
        // NGUI 不向禁用的按钮发点击
        UIButton button = go.GetComponent<UIButton>();
        if (button != null && !button.isEnabled)
        {
            return false;
        }
        UICamera.currentTouch = new UICamera.MouseOrTouch { current = go };
        try
        {
            go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
            go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
            go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        }
        finally
        {
            UICamera.currentTouch = null;
        }
        return true;
    }
}
