// Stand-in for NGUI's widgets (UIRect, UIWidget, UILabel, UISprite, UITexture, UIPanel) and atlases (UIAtlas, UISpriteData):
// MonoBehaviours that hold the values the views set and read; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    [Serializable]
    public class AnchorPoint
    {
        public Transform target;
        public int absolute;
    }

    public AnchorPoint topAnchor = new AnchorPoint();

    public abstract float alpha { get; set; }

    /// <summary>
    /// 锚定到目标物体，传 null 解除锚点
    /// </summary>
    public void SetAnchor(GameObject go)
    {
        // Only the top anchor's target is stored and nothing moves, whereas NGUI's SetAnchor sets
        // all four anchors and updates the rect.
        topAnchor.target = go != null ? go.transform : null;
    }
}

public class UIWidget : UIRect
{
    public enum AspectRatioSource
    {
        Free,
        BasedOnWidth,
        BasedOnHeight,
    }

    public AspectRatioSource keepAspectRatio = AspectRatioSource.Free;

    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;
    [SerializeField] protected int mDepth = 0;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public override float alpha
    {
        get { return mColor.a; }
        set { mColor.a = value; }
    }

    /// <summary>
    /// Any value is stored as is; NGUI enforces a minimum size and keepAspectRatio, which this stub
    /// ignores.
    /// </summary>
    public int width
    {
        get { return mWidth; }
        set { mWidth = value; }
    }

    public int height
    {
        get { return mHeight; }
        set { mHeight = value; }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    public Vector2 localSize
    {
        get { return new Vector2(mWidth, mHeight); }
    }
}

public class UILabel : UIWidget
{
    [SerializeField] private string mText = string.Empty;
    [SerializeField] private Color mEffectColor = Color.black;

    public string text
    {
        get { return mText; }
        set { mText = value ?? string.Empty; }
    }

    public Color effectColor
    {
        get { return mEffectColor; }
        set { mEffectColor = value; }
    }
}

public class UISprite : UIWidget
{
    [SerializeField] private UIAtlas mAtlas;
    [SerializeField] private string mSpriteName;

    public UIAtlas atlas
    {
        get { return mAtlas; }
        set { mAtlas = value; }
    }

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value; }
    }
}

public class UITexture : UIWidget
{
    [SerializeField] private Texture mTexture;

    public Texture mainTexture
    {
        get { return mTexture; }
        set { mTexture = value; }
    }
}

public class UISpriteData
{
    public string name = "Sprite";
}

public class UIAtlas : MonoBehaviour
{
    [NonSerialized] private List<UISpriteData> mSprites;

    /// <summary>
    /// 图集里的精灵：替身图集的每个子物体代表一张精灵（子物体名即精灵名）
    /// </summary>
    public List<UISpriteData> spriteList
    {
        get
        {
            if (mSprites == null)
            {
                mSprites = new List<UISpriteData>();
                for (int i = 0; i < transform.childCount; ++i)
                {
                    mSprites.Add(new UISpriteData { name = transform.GetChild(i).name });
                }
            }
            return mSprites;
        }
        set { mSprites = value; }
    }
}

public class UIPanel : UIRect
{
    [SerializeField] private float mAlpha = 1f;
    [SerializeField] private int mDepth = 0;
    [SerializeField] private Vector2 mClipOffset = Vector2.zero;

    /// <summary>
    /// 裁剪区域（中心 x,y，尺寸 z,w）；尺寸为 0 时视区为整个屏幕
    /// </summary>
    public Vector4 baseClipRegion = Vector4.zero;

    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    public Vector2 clipOffset
    {
        get { return mClipOffset; }
        set { mClipOffset = value; }
    }

    public float width
    {
        get { return GetViewSize().x; }
    }

    public float height
    {
        get { return GetViewSize().y; }
    }

    public Vector2 GetViewSize()
    {
        // Clipping is inferred from a positive size here, while NGUI decides by the panel's
        // clipping mode.
        if (baseClipRegion.z > 0f && baseClipRegion.w > 0f)
        {
            return new Vector2(baseClipRegion.z, baseClipRegion.w);
        }
        return new Vector2(Screen.width, Screen.height);
    }

    /// <summary>
    /// 裁剪区域的中心与尺寸（面板本地坐标）
    /// </summary>
    internal Vector4 finalClipRegion
    {
        get
        {
            Vector2 size = GetViewSize();
            return new Vector4(baseClipRegion.x + mClipOffset.x, baseClipRegion.y + mClipOffset.y, size.x, size.y);
        }
    }

    /// <summary>
    /// 让 [min,max] 这块内容留在裁剪区域内所需的偏移
    /// </summary>
    public Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max)
    {
        // Clip softness never narrows the area here, unlike NGUI's panel.
        Vector4 cr = finalClipRegion;
        Vector2 minArea = new Vector2(cr.x - cr.z * 0.5f, cr.y - cr.w * 0.5f);
        Vector2 maxArea = new Vector2(cr.x + cr.z * 0.5f, cr.y + cr.w * 0.5f);
        Vector2 offset = Vector2.zero;
        float contentX = max.x - min.x;
        float contentY = max.y - min.y;
        float areaX = maxArea.x - minArea.x;
        float areaY = maxArea.y - minArea.y;
        if (contentX > areaX)
        {
            float diff = contentX - areaX;
            minArea.x -= diff;
            maxArea.x += diff;
        }
        if (contentY > areaY)
        {
            float diff = contentY - areaY;
            minArea.y -= diff;
            maxArea.y += diff;
        }
        if (min.x < minArea.x) offset.x += minArea.x - min.x;
        if (max.x > maxArea.x) offset.x -= max.x - maxArea.x;
        if (min.y < minArea.y) offset.y += minArea.y - min.y;
        if (max.y > maxArea.y) offset.y -= max.y - maxArea.y;
        return offset;
    }
}
