/*
 * Item preview scene: SceneItemShowInfo, built from item tables, gives the asset and bundle to
 * load, the new root name and the callbacks around the intro scale. After loading, the root grows
 * from 0.1 to full size over one second before free rotation is enabled. On the begin-rotate event
 * the model turns toward random orientations, each tween chained to the next. A touch pauses the
 * turn, and lifting resumes it or starts a new one. CloseClean undoes the subscriptions and
 * interrupts the tween.
 */
using static Com.Dorvilio.Model.McProtobufMessage;
using DG.Tweening;
using Implement;
using Implement.Mc.AbsBaseClass;
using Rycommon.Event;
using Velmelor.Asset;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.Input;
using System;
using System.Collections;
using UnityEngine;
using Rycommon.Debug;
public class SceneItemShow : SceneFreeView
{

    public SceneItemShow():base("item_show"){ }
    [ThreadStatic]
    private static SceneItemShow m_Instance;
    public static SceneItemShow Instance
    {
        get
        {
            return m_Instance ?? (m_Instance = new SceneItemShow());
        }
    }

    public override ushort SceneID
    {
        get
        {
            return 8;
        }
    }

    protected override void InitData()
    {
        isBanOverUi = true;
    }
    SceneItemShowInfo info;

    protected override void AddEvent()
    {
        base.AddEvent();
        // Static watch, undone in CloseClean; touch handlers are only attached once this event
        // fires.
        RyAbsFrame.StaticWatchEvent(EventCode.Logic_ItemShowMcBeginRotate, OnBeginVisualSelfTurn);
    }
    protected override void Load()
    {
        RyEventData eventData = Data as RyEventData;

        info = eventData.Data as SceneItemShowInfo;
        RyAssetRequest request = new RyAssetRequest(RyAssetType.Scene, info.LoadAssetName, info.AssetBundleName, LoadCallback, false);

        EventModule.HandleEvent(RyEventCode.Asset_Load, null, this, request);

    }
    protected override void InitCompleted()
    {
        // The root is renamed before the camera settings use the new name.
        Root.name = info.AfterLoadAssetName;
        Root.transform.localScale = new Vector3(0.10f, 0.10f, 0.10f);
        CameraSettingInfo cameraInfo = new CameraSettingInfo((int)McCameraManager.BackGroundType.Plus, info.AfterLoadAssetName, false);
        RyAbsFrame.StaticIssueEvent(EventCode.Scene_In, cameraInfo);
        if(info.BeforeScaleAnim!=null)
        info.BeforeScaleAnim(Root);
        // Free view is switched on only when the scale-up completes, after AfterScaleAnim has run.
        Root.transform.DOScale(Vector3.one, 1f).OnComplete(() => { 
            if(info.AfterScaleAnim!=null)
                info.AfterScaleAnim(Root);
            isAllowFreeView = true;
           AddCameraControl();
    
        });
        RyAbsFrame.GetRyManager<McCameraManager>().SetBackground("item_show_background");
        this.ExIssueEvent(EventCode.View_OpenItemShow, info.ItemID);
    }
    protected override void CloseClean()
    {
        base.CloseClean();
        RemoveCameraControl();
        RyAbsFrame.GetRyManager<McRotateManager>().CleanAllData(false);
        RyAbsFrame.ExRemoveEvent(EventCode.Logic_ItemShowMcBeginRotate, OnBeginVisualSelfTurn);
        RyAbsFrame.GetRyModule<RyAbsInputModule>().On_TouchDown -= OnTouchDown;
        RyAbsFrame.GetRyModule<RyAbsInputModule>().On_TouchUp -= OnTouchUp;
        // Interrupts the visual manager's tween; the callback only logs.
        mcVisualManager.InterruptTween(() => {
            RyDebuger.LogError("Kill相机自传动画回调");
        });
        visualSelfTurnTweener = null;
    }
    void OnBeginVisualSelfTurn(RyEventData eventData)
    {
        RyAbsFrame.GetRyModule<RyAbsInputModule>().On_TouchDown += OnTouchDown;
        RyAbsFrame.GetRyModule<RyAbsInputModule>().On_TouchUp += OnTouchUp;
        RandomNewVisual();
    }
    /// <summary>
    /// Starts a new random rotation when there is no tweener or it is not playing (a paused tweener
    /// counts as not playing); otherwise calls Play on it.
    /// </summary>
    void RealBeginTurn()
    {
        if (visualSelfTurnTweener == null || !visualSelfTurnTweener.IsPlaying())
        {
            RandomNewVisual();
        }
        else 
        { 
            visualSelfTurnTweener.Play(); 
        }
    }

   Tweener visualSelfTurnTweener;

    /// <summary>
    /// Does nothing once the root is gone, which also ends the chain of tweens.
    /// </summary>
    void RandomNewVisual()
    {
        if (Root != null)
        {
            RyAbsFrame.StaticStartCoroutine(ReRandom());
            
        }
    }
   IEnumerator  ReRandom()
    {
        // Waits for the end of the frame, then checks the root again, since it may be gone by
        // then.
        yield return new WaitForEndOfFrame();
        if(Root!=null)
        {
             if(mcVisualManager==null)
                mcVisualManager=Velmelor.Frame.RyAbsFrame.GetRyManager<McVisualManager>();
            System.Random random = new System.Random();
            // Each axis gets a random angle from 0.00 to 359.99 in steps of 0.01: Next(36000)
            // returns 0 to 35999, which is then divided by 100.
            Vector3 targetV3 = new Vector3(random.Next(36000) / 100.0f, random.Next(36000) / 100.0f, random.Next(36000) / 100.0f);
            // RandomNewVisual is the completion callback, so each finished tween starts the next;
            // a null result keeps the previous tweener.
            var tweener=mcVisualManager.RequestRotateByTween(targetV3, RandomNewVisual, 3);
            if (tweener != null)
            {
                visualSelfTurnTweener = tweener;
            }

        } 
    }
    void OnTouchDown(Gesture gesture)
    {
        // Pauses without discarding the tweener, so OnTouchUp can look at its state.
        if (visualSelfTurnTweener != null)
        {
          visualSelfTurnTweener.Pause();
        }

    }
    void OnTouchUp(Gesture gesture)
    {
        RealBeginTurn();
    }
}
public class SceneItemShowInfo
{
    public int ItemID;
    public string LoadAssetName;
    public string AfterLoadAssetName;
    public string AssetBundleName;
    public Action<GameObject> BeforeScaleAnim;
    public Action<GameObject> AfterScaleAnim;
    public SceneItemShowInfo()
    {

    }
	
    /// <summary>
    /// skinID starts at -1 and is only set for skin items; the before callback receives it along
    /// with the root object.
    /// </summary>
    public SceneItemShowInfo(LD_ItemLocalExtraDataTable table,LD_StaticItemTable itemtable,Action <GameObject,int> before,Action<GameObject> after)
    {
        int skinID = -1;
        if (table != null)
        {
            if (itemtable.ItemType == ItemType.McSkin.ToString())
            {
                
                // With local extra data, a skin that changes model loads its play path as both
                // asset and bundle; otherwise the static item's Mc name is used for all three
                // names.
                SkinItem_LocalExtraData data = McUsing.FromJson<SkinItem_LocalExtraData>(table.LocalExtraData);
                if (data.isChangeModel)
                {
                    LoadAssetName = data.LoadMcPlayPath;
                    AssetBundleName = data.LoadMcPlayPath;
                    AfterLoadAssetName = data.AfterLoadmcName;
                }
                else
                {
                    OnOriVersion(itemtable);
                }
                // -1 when the model changes without repainting, otherwise the data's SkinID;
                // ItemID then comes from the extra table, overriding the one OnOriVersion set.
                skinID =( !data.IsNeedRePaint&&data.isChangeModel) ? -1 : data.SkinID;
                ItemID = table.ItemID;
            }
            else if (itemtable.ItemType == ItemType.McItem.ToString())
            {
            }

        }
        else
        {
           OnOriVersion(itemtable);
           // Without extra data, the whole ItemExtra string becomes the skin ID when its last
           // character is not "0": "12" gives 12, while "10" leaves -1.
           if (itemtable.ItemType == ItemType.McSkin.ToString() && itemtable.ItemExtra.Substring(itemtable.ItemExtra.Length - 1) != "0")
           {
               skinID = Convert.ToInt32(itemtable.ItemExtra);

           }
            
        }
        // Adapts the two-argument callback to Action<GameObject> by capturing skinID.
        BeforeScaleAnim = (go) => {
            before(go, skinID);
        }; AfterScaleAnim = after;
        
    }
    private void OnOriVersion(LD_StaticItemTable itemtable)
    {
        LoadAssetName = itemtable.Mc;
        AfterLoadAssetName = itemtable.Mc;
        AssetBundleName = itemtable.Mc;
        ItemID = itemtable.ID;
    }
}
