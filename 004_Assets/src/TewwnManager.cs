/*
 * Drives two visual effects. The first is a looping "pulse" animation on the map-select screen.
 * The second is a click effect spawned at the mouse position. On Logic_Request_Map_Anim,
 * FindTweenAble detects which map scene is present, collects its objects tagged "ITweenAble", and
 * starts the loop. Each cycle scales the target to 1.2 over 0.5 seconds, scales it back to 1 over
 * 1 second, counts the cycle and calls ZoomInMcMap again. After every two cycles a new random
 * target is picked. RequestMouseClickEffect clones a prefab loaded at registration and mounts it
 * above the current top view depth.
 */
using System;
using DG.Tweening;
using Rycommon.Event;
using Velmelor.Frame;
using Velmelor.Manager;
using Velmelor.View.Ngui;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// 动作管理器，负责Tween动画
/// </summary>
public sealed class TweenManager : RyAbsManager
{
    /// <summary>
    /// Chooses which array and tween routine ZoomInMcMap uses.
    /// </summary>
    private enum McMapType
    {
        Classic,
        Dare,
    }
    /// <summary>
    /// 静态单例对象
    /// </summary>
    [ThreadStaticAttribute] private static TweenManager _instance;

    /// <summary>
    ///  单人版所有的具有Tween1动画的物体
    /// </summary>
    private GameObject[] classiscTweenAbleArray;
    /// <summary>
    ///  挑战版所有的具有Tween1动画的物体
    /// </summary>
    private GameObject[] dareTweenAbleArray;


    /// <summary>
    /// 当前地图类型
    /// </summary>
    private McMapType currentMapType;

    /// <summary>
    ///  最大的Tween次数
    /// </summary>
    private int tweenMaxCount = 2;
    /// <summary>
    /// 当前的Tween次数
    /// </summary>
    private int tweenCount;

    /// <summary>
    /// 动画完成速度
    /// </summary>
    private float tweenSpeed = 0.5f;

    /// <summary>
    /// 目标物体
    /// </summary>
    private GameObject targetGo;

    /// <summary>
    /// 缩放比
    /// </summary>
    private float scaleRate = 1.2f;

    #region 点击特效

    private GameObject MouseClickEffect;
    //一个偏移值
    private int depthAddNum;

    /// <summary>
    /// Captured once when the instance is built. It shifts the mouse position, which starts at the
    /// bottom-left, to an offset from the screen center. For example, on 1920x1080 a click at (960,
    /// 540) becomes (0, 0).
    /// </summary>
    readonly Vector3 HalfScreenV3 = new Vector3(Screen.width/2f, Screen.height/2f,0);

    #endregion


    #region 单例模式


    private TweenManager()
    {
    }

    private static TweenManager Instance
    {
        get { return _instance ?? (_instance = new TweenManager()); }
    }

    /// <summary>
    /// 将管理器设置到框架中
    /// </summary>
    public static void SetToFrame()
    {
        if (!RyAbsFrame.IsSetManager<TweenManager>())
        {
            TweenManager inst = Instance;
            //初始化管理器
            inst.Init();
            //设置管理器
            RyAbsFrame.SetRyManager(inst);
        }
        else
        {
            Rycommon.Debug.RyDebuger.Log(string.Format("{0} is inited,", Instance));
        }
    }

    #endregion

    /// <summary>
    /// 寻找可用的动画
    /// </summary>
    private void FindTweenAble(RyEventData ryEventData)
    {
        // Both scene checks can match. The classic check runs second, so classic wins when both
        // scene objects exist. If neither exists, the map type keeps its previous value, which is
        // Classic initially.
        if (GameObject.Find("scene_mc_select_dare"))
        {
            dareTweenAbleArray = GameObject.FindGameObjectsWithTag("ITweenAble");
            //标记记录为挑战版本
            currentMapType = McMapType.Dare;
        }
        if (GameObject.Find("scene_mc_select_classic"))
        {
            classiscTweenAbleArray = GameObject.FindGameObjectsWithTag("ITweenAble");

            currentMapType = McMapType.Classic;
        }

        ZoomInMcMap();
    }

    /// <summary>
    /// 放大地图
    /// </summary>
    private void ZoomInMcMap()
    {
        // Only the two enum members are handled; any other value throws.
        switch (currentMapType)
        {
            case McMapType.Classic:
                DoClassicTween();
                break;
            case McMapType.Dare:
                DoDareTween();
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// 执行经典版本的动画
    /// </summary>
    private void DoClassicTween()
    {
        // A missing or empty classic list returns without tweening, which also ends the animation
        // loop.
        if (classiscTweenAbleArray == null || classiscTweenAbleArray.Length == 0 )
        {
            return;
        }
        int randomIndex = RyAbsFrame.NextInt(0, classiscTweenAbleArray.Length);
        // Trace: tweenCount starts at 0, so the first call picks a random target. Each scale-up
        // completion increments the count. After two pulses the count reaches 2, so this branch
        // resets it and picks a new random object, possibly the same one.
        if (tweenCount >= tweenMaxCount)
        {
            tweenCount = 0;
            targetGo = classiscTweenAbleArray[randomIndex];
        }
        else if (targetGo == null)
        {
            targetGo = classiscTweenAbleArray[randomIndex];
        }
       
        targetGo.transform.DOScale(new Vector3(scaleRate, scaleRate, scaleRate), tweenSpeed).OnComplete(OnScaleTo11Complete);
    }

    /// <summary>
    /// 执行挑战版本
    /// </summary>
    private void DoDareTween()
    {
        
        // Unlike the classic routine, this reads the dare array with no null or empty check.
        int randomIndex = RyAbsFrame.NextInt(0, dareTweenAbleArray.Length);
        if (tweenCount >= tweenMaxCount)
        {
            tweenCount = 0;
            targetGo = dareTweenAbleArray[randomIndex];
        }
        else if (targetGo == null )
        {
            targetGo = dareTweenAbleArray[randomIndex];
        }

        targetGo.transform.DOScale(new Vector3(scaleRate, scaleRate, scaleRate), tweenSpeed).OnComplete(OnScaleTo11Complete);
    }


    private void OnScaleTo11Complete()
    {
        // The count is incremented as soon as the scale-down starts, not when it finishes. The
        // next ZoomInMcMap call comes only from that tween's completion.
        targetGo.transform.DOScale(new Vector3(1, 1, 1),1).OnComplete(OnScaleToOneComplete);
        tweenCount++;
    }

    private void OnScaleToOneComplete()
    {
        // Calling back into ZoomInMcMap is what makes the pulse repeat indefinitely; nothing in
        // this class stops it.
        ZoomInMcMap();
    }


    public void RequestMouseClickEffect(RyEventData eventData)
    {
        // The offset grows by one on every click and is never reset here, so each effect sits
        // above the previous one. For example, top depth 10 and a third click gives 12.
        int depth = RyAbsFrame.GetRyModule<RyAbsViewModule>().GetTopDepth() + depthAddNum++;

        GameObject clickItem = GameObject.Instantiate(MouseClickEffect);
        // The depth suffix gives each clone a distinct name.
        clickItem.name = MouseClickEffect.name + "_" + depth;

        var panel = clickItem.GetComponent<UIPanel>();

        panel.depth = depth;

        // The prefab must have a UIPanel on its root and a child named "texture_mouse_click" with
        // a UITexture.
        var texture = clickItem.transform.FindChild("texture_mouse_click").GetComponent<UITexture>();

        texture.transform.localPosition = Input.mousePosition - HalfScreenV3;

        RyAbsFrame.GetRyModule<RyAbsViewModule>().MountTop(clickItem);
    }

    private void InitMouseClickGameObject()
    {
        // Loaded once during registration. RequestMouseClickEffect clones this prefab and needs it
        // loaded first.
        MouseClickEffect = Resources.Load<GameObject>("UiEffect/ui_effect_mouse_click");
    }

    protected override void RegisterCareEvent()
    {
       // Registers the map animation trigger and then loads the click-effect prefab, both as part
       // of the manager's event registration.
       EventModule.AddEvent(EventCode.Logic_Request_Map_Anim, FindTweenAble, ToString());
        InitMouseClickGameObject();
    }

}
