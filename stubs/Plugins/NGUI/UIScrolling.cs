// Stand-in for NGUI's scrolling helpers (UIScrollView, SpringPanel, UICenterOnChild, UIGrid): they move the panel and its
// clip offset the way NGUI does; there is no dragging (the player has no pointer on the UI), so the drag callbacks are never raised.
using System;
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public delegate void OnDragNotification();

    public OnDragNotification onDragFinished;
    public OnDragNotification onMomentumMove;
    public OnDragNotification onStoppedMoving;

    [NonSerialized] private UIPanel mPanel;

    public UIPanel panel
    {
        get
        {
            if (mPanel == null)
            {
                mPanel = GetComponent<UIPanel>();
            }
            return mPanel;
        }
    }

    /// <summary>
    /// 子控件在滚动视图本地坐标里的包围盒
    /// </summary>
    public Bounds bounds
    {
        get
        {
            bool any = false;
            var b = new Bounds(Vector3.zero, Vector3.zero);
            foreach (var w in GetComponentsInChildren<UIWidget>())
            {
                // Each widget's transform position is taken as its centre and its scale is
                // ignored, while NGUI measures widget corners, so pivot and scale count there.
                Vector3 c = transform.InverseTransformPoint(w.transform.position);
                Vector3 half = new Vector3(w.width * 0.5f, w.height * 0.5f, 0f);
                if (!any)
                {
                    b = new Bounds(c, half * 2f);
                    any = true;
                }
                else
                {
                    b.Encapsulate(c - half);
                    b.Encapsulate(c + half);
                }
            }
            return b;
        }
    }

    public void DisableSpring()
    {
        var sp = GetComponent<SpringPanel>();
        if (sp != null)
        {
            sp.enabled = false;
        }
    }

    /// <summary>
    /// 回到内容的左上角
    /// </summary>
    public void ResetPosition()
    {
        SetDragAmount(0f, 0f, false);
        SetDragAmount(0f, 0f, true);
    }

    /// <summary>
    /// 按比例(0~1)定位内容：移动面板并反向修改裁剪偏移
    /// </summary>
    public void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        UIPanel p = panel;
        if (p == null)
        {
            return;
        }
        Bounds b = bounds;
        if (b.min.x == b.max.x || b.min.y == b.max.y)
        {
            return;
        }
        Vector4 clip = p.finalClipRegion;
        float hx = clip.z * 0.5f;
        float hy = clip.w * 0.5f;
        // Axes are chosen by content size alone here, while NGUI also checks the view's movement
        // setting and subtracts clip softness.
        bool canMoveX = b.size.x > clip.z;
        bool canMoveY = b.size.y > clip.w;
        float ox = Mathf.Lerp(b.min.x + hx, b.max.x - hx, x);
        float oy = Mathf.Lerp(b.max.y - hy, b.min.y + hy, y);
        if (!updateScrollbars)
        {
            Vector3 pos = transform.localPosition;
            if (canMoveX) pos.x += clip.x - ox;
            if (canMoveY) pos.y += clip.y - oy;
            transform.localPosition = pos;
        }
        if (canMoveX) clip.x = ox;
        if (canMoveY) clip.y = oy;
        p.clipOffset = new Vector2(clip.x - p.baseClipRegion.x, clip.y - p.baseClipRegion.y);
    }
}

public class SpringPanel : MonoBehaviour
{
    public Vector3 target = Vector3.zero;
    public float strength = 10f;

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        var sp = go.GetComponent<SpringPanel>();
        if (sp == null)
        {
            sp = go.AddComponent<SpringPanel>();
        }
        sp.target = pos;
        sp.strength = strength;
        sp.enabled = true;
        return sp;
    }

    private void Update()
    {
        Vector3 before = transform.localPosition;
        float dt = Mathf.Min(Time.deltaTime, 1f);
        float factor = 1f - Mathf.Pow(1f - 0.001f * strength, Mathf.RoundToInt(dt * 1000f));
        Vector3 after = Vector3.Lerp(before, target, factor);
        if ((after - target).sqrMagnitude < 0.01f)
        {
            after = target;
            // No onFinished callback is raised on arrival, unlike NGUI's SpringPanel.
            enabled = false;
        }
        transform.localPosition = after;
        var p = GetComponent<UIPanel>();
        if (p != null)
        {
            Vector3 offset = after - before;
            Vector2 cr = p.clipOffset;
            cr.x -= offset.x;
            cr.y -= offset.y;
            p.clipOffset = cr;
        }
    }
}

public class UICenterOnChild : MonoBehaviour
{
    public float springStrength = 8f;

    /// <summary>
    /// 让目标子物体移动到面板中心
    /// </summary>
    public void CenterOn(Transform target)
    {
        var sv = GetComponentInParent<UIScrollView>();
        if (target == null || sv == null || sv.panel == null)
        {
            return;
        }
        UIPanel p = sv.panel;
        Transform panelTrans = p.transform;
        Vector4 clip = p.finalClipRegion;
        Vector3 cp = panelTrans.InverseTransformPoint(target.position);
        // Both axes are moved even if the view cannot scroll on one of them, whereas NGUI's
        // UICenterOnChild zeroes such an axis.
        Vector3 localOffset = cp - new Vector3(clip.x, clip.y, 0f);
        localOffset.z = 0f;
        SpringPanel.Begin(p.gameObject, panelTrans.localPosition - localOffset, springStrength);
    }
}

public class UIGrid : MonoBehaviour
{
    public enum Arrangement
    {
        Horizontal,
        Vertical,
    }

    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine = 0;
    public float cellWidth = 200f;
    public float cellHeight = 200f;

    public bool repositionNow
    {
        set
        {
            if (value)
            {
                enabled = true;
            }
        }
    }

    private void Start()
    {
        Reposition();
        enabled = false;
    }

    private void Update()
    {
        Reposition();
        enabled = false;
    }

    /// <summary>
    /// 把激活的子物体按格子排好（左上角起）
    /// </summary>
    public void Reposition()
    {
        // There is no sorting, pivot offset or onReposition callback here, unlike NGUI's UIGrid.
        int x = 0;
        int y = 0;
        for (int i = 0; i < transform.childCount; ++i)
        {
            Transform t = transform.GetChild(i);
            if (!t.gameObject.activeSelf)
            {
                continue;
            }
            float depth = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, depth)
                : new Vector3(cellWidth * y, -cellHeight * x, depth);
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }
    }
}
