/*
 * Plays a stored formula back on a scene object, one entry at a time, forward or backward, for one
 * entry or until the end is reached. Each entry in IsThisVisualList is either a view rotation (a
 * tween on the visual manager) or a step (a corner rotation on the rotate manager).
 * SaveCurrentFormula stores the formula, and InitByFormula then collects materials, repaints the
 * object and applies the initial path and view. After that, Start, Front, Back, FrontToEdge and
 * BackToEdge set CurrendDirection and call Next. Next moves Index, handles both edges, lets
 * CheckDesc raise description events and then dispatches through StepOrVisualDic. Completion
 * callbacks either re-enter Next for to-edge directions or end the chain via SendShowPlayButton.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using static Com.Dorvilio.Model.McProtobufMessage;
using DG.Tweening;
using Implement;
using Implement.Mc.AbsBaseClass;
using Rycommon.Debug;
using Rycommon.Event;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.Manager;
using UnityEngine;

public class McCustomFormulaManager : RyAbsManager
{
    /// <summary>
    /// Each thread gets its own instance, and the getter creates it lazily on first access from
    /// that thread.
    /// </summary>
    [ThreadStatic]
    private static McCustomFormulaManager _instance;

    public static McCustomFormulaManager Instance
    {
        get
        {
            return _instance ?? (_instance=new McCustomFormulaManager());
        }
    }

/// <summary>
    /// 挂载到ry中的manager（准确的说是投放）
    /// </summary>
    public static void SetToFrame()
    { 
        // Registers the manager only once, and a repeat call only logs. Init runs before
        // SetRyManager, so the registered instance is already initialized.
        if (!RyAbsFrame.IsSetManager<McCustomFormulaManager>())
        {
            var manager = Instance;
            manager.Init();
            RyAbsFrame.SetRyManager<McCustomFormulaManager>(manager);
        }
        else
        {
            RyDebuger.Log(Instance + " is Inited");
        }
    }

    /// <summary>
    /// Holds the latest tween returned by RequestRotateByTween. Its IsPlaying state is what the
    /// busy check, Pause, CleanData and RequestSafeExit inspect.
    /// </summary>
    public DG.Tweening.Tweener CurrentVisualTweener { get; private set; }

 
    /// <summary>
    /// RequestSafeExit sets this during the 0.1s wait so that StartWaiting skips its pending
    /// action. Only InitByFormula clears it again.
    /// </summary>
    private bool isRequestBreakWait;

    private GameObject McRoot;

    private IRotateCorner irRotateCorner;

    /// <summary>
    /// Cursor into IsThisVisualList. Going forward, Next increments it before dispatching, while
    /// the backward handlers decrement it after issuing their action. It can sit at -1 before the
    /// first entry or at Count past the last one.
    /// </summary>
    public int Index;

    private McRotateManager mcRotateManager;

    private McVisualManager visualManager;

    /// <summary>
    /// Chosen by the public navigation methods. isGoFront picks the forward or backward handler,
    /// and McUsing.isToEdge decides whether each completion chains into Next.
    /// </summary>
    private NextDirection CurrendDirection;

    /// <summary>
    /// Counts steps actually completed: forward step callbacks add one and backward ones subtract
    /// one. RollBackToOriginal relies on it to know how many entries of DtoPathOfMcList to undo.
    /// </summary>
    private int ActuallyStepIndex;

    /// <summary>
    /// Records what the current action is, so Pause knows whether to kill the tween or pause the
    /// rotation update list.
    /// </summary>
    private CurrentActionType currentActionType;

    public CustomFormula CurrentCustomFormula;

    /// <summary>
    /// Set on entry to Next and cleared when a chain ends (SendShowPlayButton, either edge, or
    /// Pause). FrontToEdge and BackToEdge refuse to start while it is set.
    /// </summary>
    private bool isEnterNextMethod;

    /// <summary>
    /// Maps material names, with " (Instance)" stripped, to materials gathered by ReadGo from the
    /// root. PaintMc resolves names through it, and "default_CM" is preset to the gray material.
    /// </summary>
    private Dictionary<string, Material> MaterialDic = new Dictionary<string, Material>();

    /// <summary>
    /// Same kind of lookup, but filled from another object by MarkAncientMaterialDic and read by
    /// PaintMc in ancient mode.
    /// </summary>
    private Dictionary<string, Material> AncientMaterialDic = new Dictionary<string, Material>();

    protected override void RegisterCareEvent() 
    {
        // Two-level dispatch table, first keyed by direction (true is forward), then by whether
        // the entry is a visual. For example, going back over a step entry runs
        // StepOrVisualDic[false][false], which is isBack_isStep. Dictionary.Add throws on a
        // repeated key, so this must run once per instance.
        StepOrVisualDic.Add(true,new Dictionary<bool,Action>(){ { true,isFront_isVisual},
                                                                  { false,isFront_isStep}});

        StepOrVisualDic.Add(false,new Dictionary<bool,Action>(){{ true, isBack_isVisual },
                                                                 {false,isBack_isStep}});
      
    }

    /// <summary>
    /// Leaves DescFinishDic untouched when there is no formula or it has no descriptions.
    /// </summary>
    private  void CreatDescDic()
    {
        if (CurrentCustomFormula == null)
        {
            return;
        }

        if (CurrentCustomFormula.descDetailList.Count==0)
        {
            return;
        }
        // Creates one "already shown" flag per description, keyed by FromIndex and starting false.
        // ToDictionary throws if two descriptions share a FromIndex.
        DescFinishDic = CurrentCustomFormula.descDetailList.ToDictionary(de=>de.FromIndex,de=>false);

    }

    public void SaveCurrentFormula(DtoCustomFormula formula)
    {
        CurrentCustomFormula = new CustomFormula(formula);
        isOpen = formula.FormulaRecord.FormulaRecord.isOpen;
        Status = formula.FormulaRecord.Status;
        CurrentFormulaID = formula.FormulaRecord.Id;
        CreatDescDic();
    }

    /// <summary>
    /// Unlike the two DTO overloads, this one leaves isOpen and Status as they were.
    /// </summary>
    public void SaveCurrentFormula(CustomFormula formula,int id)
    {
        CurrentCustomFormula = formula;
        CurrentFormulaID = id;
        CreatDescDic();
    }

    public void SaveCurrentFormula(DtoSystemFormula systemFormula)
    {
        CurrentCustomFormula = new CustomFormula(systemFormula);
        isOpen = systemFormula.isOpen;
        Status = systemFormula.Status;
        CurrentFormulaID = systemFormula.Id;
        CreatDescDic();
    }

    /// <summary>
    /// The order matters here. The manager references must be cached first, materials must be read
    /// before painting, and the initial rotations use irRotateCorner.
    /// </summary>
    public void InitByFormula(GameObject mcRoot,bool isAncient=false)
    {
        isRequestBreakWait = false;

        InitQuoteManager();

        irRotateCorner = RyAbsFrame.GetRyManager<McRotateManager>().irRotateCorner;

        this.McRoot = mcRoot;

        // Add throws if the key is already present, so CleanData, which clears MaterialDic, must
        // run before calling this again.
        MaterialDic.Add("default_CM",RyAbsFrame.GetRyManager<McFormulaTranscribeManager>().GrayMaterial);

        ReadGo(mcRoot);

        PaintMc(isAncient);

        InitRotate();

        mcRotateManager.SetAllowRotateCorner(false);
    }

    /// <summary>
    /// Busy while the 0.1s wait coroutine is active, while the view tween plays, or while the
    /// current update list is rotating. Every navigation entry point returns early when this is
    /// true.
    /// </summary>
    public bool IsTweeningOrRotatingOrWaiting
    {
        get
        {
            if (isWaiting)
            {
                return true;
            }

            if (CurrentVisualTweener != null && CurrentVisualTweener.IsPlaying())
            {
                return true;
            }

            UpdateList updateList = mcRotateManager.GetCurrentUDL();

            if (updateList != null && updateList.isRotating)
            {
                return true;
            }

            return false;
            
        }
    }

    /// <summary>
    /// Plays toward the end (ToEnd) so that each completion chains into Next.
    /// </summary>
    public void Start(Action OnStartSuccess=null)
    {
        if (IsTweeningOrRotatingOrWaiting)
        {
            return;
        }
        isBeginFormula = true;
        CurrendDirection = NextDirection.ToEnd;
        Next();
        if (OnStartSuccess!=null)
        {
            OnStartSuccess();
        }
        // Checked after Next has already advanced Index, so the pause button only appears when
        // entries remain.
        if (Index < CurrentCustomFormula.IsThisVisualList.Count-1)
        {
            SendShowPauseButton();
        }
    }

    /// <summary>
    /// Acts only when something is running and an action type is recorded. A visual is stopped by
    /// killing its tween and asking the view to stop the typewriter effect. A step's end action is
    /// removed so no chained Next fires, and then its update list is paused.
    /// </summary>
    public void Pause(bool isNeedToChangeIndex = true)
    {
        if (!IsTweeningOrRotatingOrWaiting)
        {
            return;
        }

        if (currentActionType==CurrentActionType.None)
        {
            return;
        }

        if (currentActionType == CurrentActionType.Visual)
        {
            RyDebuger.LogError("这里输出一波试一下");
            if (CurrentVisualTweener!=null&&CurrentVisualTweener.IsPlaying())
            {
                CurrentVisualTweener.Kill();
                RyDebuger.LogError("发出终止特效请求");
                this.ExIssueEvent(EventCode.Logic_RequestViewCustomFormulaKillTypeWriteEffect);
            }
            else
            {
                return;
            }
        }
        else if (currentActionType == CurrentActionType.Step)
        {
            UpdateList updateList = mcRotateManager.GetCurrentUDL();
            if (updateList!=null)
            {
                updateList.RemoveEndActionForPause();
                updateList.Pause(isNeedToChangeIndex);
            }
            else
            {
                return;
            }
        }
        isBeginFormula = false;
        this.ExIssueEvent(EventCode.Logic_CustomFormulaAutoPaused);

        isEnterNextMethod = false;
    }

    /// <summary>
    /// 特殊暂停
    /// </summary>
    private void SpecialPause(Action onPauseSuccess)
    {
        // Unlike Pause, this replaces the end action with onPauseSuccess, so the caller is
        // notified once the rotation actually stops. With no update list, it calls back at once.
        UpdateList updateList = mcRotateManager.GetCurrentUDL();
        if (updateList != null)
        {
            updateList.RemoveEndActionForPause();
            if (onPauseSuccess!=null)
            {
                updateList.SetEdgeAction(null,onPauseSuccess);
            }
            updateList.Pause();
        }
        else
        {
            if (onPauseSuccess!=null)
            {
                onPauseSuccess();
            }
        }
    }

    public void Front()
    {
        if (IsTweeningOrRotatingOrWaiting)
        {
            return;
        }
        if (Index < CurrentCustomFormula.IsThisVisualList.Count-1)
        {
            SendShowPauseButton();
        }
        CurrendDirection=NextDirection.NextOne;
        Next();
    }

    public void Back()
    {
        if (IsTweeningOrRotatingOrWaiting)
        {
            return;
        }

        if (Index>=0)
        {
            SendShowPauseButton();
        }
        CurrendDirection=NextDirection.LastOne;
        Next();
    }

    /// <summary>
    /// Also refused while a chain is inside Next, so a to-edge run cannot be started twice.
    /// </summary>
    public void FrontToEdge()
    {
        if (IsTweeningOrRotatingOrWaiting)
        {
            return;
        }

        if (isEnterNextMethod)
        {
            RyDebuger.LogError("防御响应");
            return;
        }
        SendShowPauseButton();
        CurrendDirection=NextDirection.ToEnd;
        Next();
    }

    public void BackToEdge()
    {
        if (IsTweeningOrRotatingOrWaiting)
        {
            return;
        }

        if (isEnterNextMethod)
        {
            RyDebuger.LogError("防御响应");
            return;
        }
        SendShowPauseButton();
        CurrendDirection=NextDirection.ToBegin;
        Next();
    }

    /// <summary>
    /// Resets the cursor, step counter and lookup tables. AncientMaterialDic is not cleared here.
    /// </summary>
    public void CleanData()
    {
        Index = 0;

        MaterialDic.Clear();

        ActuallyStepIndex = 0;

        DescFinishDic.Clear();

        if (CurrentVisualTweener!=null&&CurrentVisualTweener.IsPlaying())
        {
            CurrentVisualTweener.Kill();
        }
        else
        {
            // Reached only when no tween is playing; the current rotation is then killed through
            // StaticRotateUpdate by its ID.
            var updateList=mcRotateManager.GetCurrentUDL();
            if (updateList!=null)
            {
                StaticRotateUpdate.Instance.Kill(updateList.ID);
            }
        }
        mcRotateManager.isRotating = false;
    }

    /// <summary>
    /// Undoes the completed steps newest first, then the initial path newest first, each with its
    /// rotation negated and unrecorded. Example: with ActuallyStepIndex 3 and initial path [I0,
    /// I1], the applied order is -S2, -S1, -S0, -I1, -I0.
    /// </summary>
    public void RollBackToOriginal()
    {
        // GetRange throws if ActuallyStepIndex is negative or larger than the list.
        var tempList = CurrentCustomFormula.DtoPathOfMcList.GetRange(0, ActuallyStepIndex);
        tempList.Reverse();

        var tempList2 = new List<DtoPathOfMc>();

        tempList2.AddRange(CurrentCustomFormula.InitDtoPathofMcList);

        tempList2.Reverse();

        tempList.AddRange(tempList2);

        tempList.ForEach(item =>
        {
            mcRotateManager.RotateNoRember(item.CornerName, -item.Rotation);

        });
    }

    /// <summary>
    /// Must run before InitByFormula(root, true), because ancient painting only looks names up in
    /// this table.
    /// </summary>
    public void MarkAncientMaterialDic(GameObject go)
    {
        AncientMaterialDic.Clear();
        AncientMaterialDic.Add("default_CM",RyAbsFrame.GetRyManager<McFormulaTranscribeManager>().GrayMaterial);

        ReadGo(go,true);
    }

    /// <summary>
    /// With no rotation left after the tween is killed, onSuccess runs immediately. Otherwise
    /// SpecialPause defers it until the rotation stops. isBeenPause ends up true either way.
    /// </summary>
    public void RequestSafeExit(Action onSuccess)
    {
        if (isWaiting)
        {
            isRequestBreakWait = true;
        }
        if (CurrentVisualTweener!=null&&CurrentVisualTweener.IsPlaying())
        {
            CurrentVisualTweener.Kill();
        }
        // While the wait coroutine is still active this is true, so the exit goes through
        // SpecialPause.
        if (!IsTweeningOrRotatingOrWaiting)
        {
            isBeenPause = true;
            onSuccess();
        }
        else
        {
            RyDebuger.LogError("强行暂停");
            isBeenPause = false;
            SpecialPause(onSuccess);
        }

        isBeenPause = true;
    }

    #region MVC

    /// <summary>
    /// When true, an entry that follows a finished description text is dispatched after a 0.1s
    /// coroutine delay instead of synchronously.
    /// </summary>
    public bool isOpenWaiting = true;

    public bool isWaiting { get; private set; }

    readonly Dictionary<bool,Dictionary<bool,Action>> StepOrVisualDic=new Dictionary<bool, Dictionary<bool, Action>>();

    bool isBeenPause=true;

    /// <summary>
    /// Maps each description's FromIndex to whether its text has finished on the way forward.
    /// CheckDesc sets the flags and resets them when moving back.
    /// </summary>
    Dictionary<int,bool> DescFinishDic=new Dictionary<int, bool>(); 
    #endregion

    /// <summary>
    /// 给魔方上色
    /// </summary>
    void PaintMc(bool isAncient=false)
    {
        // Rebuilds each listed renderer's material array in the order of MaterialNameList. Names
        // not found in the active table are dropped, so the array can be shorter than the list.
        CurrentCustomFormula.formulaMaterialList.ForEach(visual =>
        {
            var tempTransform = McRoot.transform.FindChild(visual.GameObjectPath);
            var tempMeshRender = tempTransform.GetComponent<MeshRenderer>();
            if (tempMeshRender == null)
            {
                RyDebuger.LogError(string.Format("物体【{0}】并没有MeshRender，Path：{1}",tempTransform.name,visual.GameObjectPath));
                return;
            }
            List<Material> mrList=new List<Material>();
            visual.MaterialNameList.ForEach(mn =>
            {
                // Trimmed the same way as the keys built by ReadGo, so instance names match their
                // shared materials.
                var trimMN = mn.Replace(" (Instance)", string.Empty);

                // Skin materials come from McSkinManager and are stored under the untrimmed name.
                if (mn.Contains("skin_"))
                {
                    var skinMat=RyAbsFrame.GetRyManager<McSkinManager>().GetFormulaSkinMaterial(CurrentCustomFormula.McName,mn);
                    MaterialDic[mn] = skinMat;
                    mrList.Add(skinMat);
                }

                if (isAncient)
                {
                    if (AncientMaterialDic.ContainsKey(trimMN))
                    {
                        mrList.Add(AncientMaterialDic[trimMN]);
                    }
                    return;
                }

                if (!mn.Contains("skin_") && MaterialDic.ContainsKey(trimMN))
                {
                    mrList.Add(MaterialDic[trimMN]);
                }
            });
            tempMeshRender.materials = mrList.ToArray();
        });
    }

    /// <summary>
    /// Applies the initial path without recording it, then sets the view to the one in effect at
    /// entry 0.
    /// </summary>
    void InitRotate()
    {
        CurrentCustomFormula.InitDtoPathofMcList.ForEach(dto =>
        {
            irRotateCorner.RotateNoRember(dto);
        });
        InitVisual();
        this.ExIssueEvent(EventCode.Logic_RequestBeginRotateBaseObjEffect);
    }

    void InitVisual()
    {
        Vector3 lastVisual = CurrentCustomFormula.GetLastVisual(0);

        McVisualManager.Instance.RequestSetEmptyParentRotation(lastVisual);

    }

    /// <summary>
    /// Central step of playback. Going forward increments Index first, while going backward leaves
    /// the decrement to the handlers.
    /// </summary>
    void Next()
    {
        isEnterNextMethod = true;
        isBeginFormula = true;
        var isFront = CurrendDirection.isGoFront();
        if (isFront)
        {
            Index++;
        }

        var oriV3 = visualManager.GetEmptyParentRotation;

        // Reached when backing up from -1. If the view already matches entry 0's view, the cursor
        // returns to -1 and the chain stops with a tip. Otherwise entry 0 is run so the view is
        // restored.
        if (Index <= -1)
        {
            RyDebuger.LogError("没有上一步了");
            Index = 0;

            var last = CurrentCustomFormula.GetLastVisual(0);

            if (McUsing.IsTooClose(last, oriV3, 1f))
            {
                Index = -1;

                currentActionType = CurrentActionType.None;

                this.ExIssueEvent(EventCode.Logic_CustomFormulaAutoPaused);

                this.ExIssueEvent(RyEventCode.View_CreateFloatTip, "没有上一步了");

                isBeginFormula = false;

                isEnterNextMethod = false;

                return;
            }
        }
        else if (Index>=CurrentCustomFormula.IsThisVisualList.Count)
        {
            // Returns false only when going backward with the view already at the final view,
            // after resetting Index to the last entry.
            if (OnRightEdge(isFront,oriV3))
            {
                isEnterNextMethod = false;
                RyDebuger.LogError("右边尽头、");
                isBeginFormula = false;
                return;
            }           
        }

        var nextStep = CurrentCustomFormula.IsThisVisualList[Index];
        RyDebuger.LogError(string.Format("Index：【{0}】",this.Index));
        // Forward moves that start a description run onWait only after its text finishes, which
        // may insert the delay. Every other case runs onGo directly.
        CheckDesc(isFront,() =>
        {
            if (isOpenWaiting)
            {
                RyAbsFrame.StaticStartCoroutine(StartWaiting(isFront,nextStep.isVisual));
            }
            else
            {
                StepOrVisualDic[isFront][nextStep.isVisual]();
            }

        },StepOrVisualDic[isFront][nextStep.isVisual]);

    }

    /// <summary>
    /// isWaiting blocks navigation for 0.1s. The action is skipped if an exit was requested
    /// meanwhile.
    /// </summary>
    IEnumerator StartWaiting(bool isFront,bool isVisual)
    {
        this.isWaiting = true;
        yield return  new WaitForSeconds(.1f);

        if (!isRequestBreakWait)
        {
            StepOrVisualDic[isFront][isVisual]();
        }
        this.isWaiting = false;
    }

    /// <summary>
    /// A description covers indices with FromIndex &lt; Index &lt;= EndIndex. Example: with
    /// FromIndex 2 and EndIndex 5, going forward to Index 3 shows the text once, and Index 4 just
    /// proceeds.
    /// </summary>
    void CheckDesc(bool isFront,Action onWait,Action onGo)
    {
        if (isFront)
        {
            // SingleOrDefault throws if two descriptions cover the same index.
            var desc = CurrentCustomFormula.descDetailList.SingleOrDefault(
                d => d.EndIndex >= Index && d.FromIndex < Index);

            if (desc==null)
            {

                this.ExIssueEvent(EventCode.Logic_CustomFormulaDescEnd);
            
            }
            else if (desc.FromIndex==Index-1&&!DescFinishDic[desc.FromIndex])
            {
                // Returns without onGo, so the entry only runs after the view calls back when the
                // text is done.
                this.ExIssueEvent(EventCode.Logic_CustomFormulaDescBegin,new TypeWriteEffectActionAndDesc(desc.Desc,() =>
                {
                    DescFinishDic[desc.FromIndex] = true;
                    if (onWait!=null)
                    {
                        onWait();
                    }

                }));   
                return;
            } 

        }
        else
        {
            var desc = CurrentCustomFormula.descDetailList.SingleOrDefault(
                d => d.EndIndex >= Index && d.FromIndex < Index);

            // Descriptions starting at or after the cursor are marked unshown, so their text plays
            // again on the next forward pass.
            var forthList=CurrentCustomFormula.descDetailList.FindAll(d => d.FromIndex >= Index);
            if (forthList.Count>0)
            {
                var boolKeys = forthList.Select(pa => pa.FromIndex).ToList();

                boolKeys.ForEach(pass =>
                {
                    DescFinishDic[pass] = false;
                });   
            }
            if (desc==null)
            {

                this.ExIssueEvent(EventCode.Logic_CustomFormulaDescEnd);
            }       
            else
            {
                this.ExIssueEvent(EventCode.Logic_CustomFormulaDescBegin, new TypeWriteEffectActionAndDesc(desc.Desc));
            }

        }

        if (onGo!=null)
        {
            onGo();
        }                
    }

    /// <summary>
    /// Walks all descendants depth-first, excluding go itself. The first material seen for each
    /// trimmed name wins, and null slots are skipped.
    /// </summary>
    void  ReadGo(GameObject go,bool isAncient= false)
    {
        var childCount = go.transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            var tempFT = go.transform.GetChild(i);

            var meshRender = tempFT.GetComponent<MeshRenderer>();

            if (meshRender!= null)
            {
                foreach (var shardMat in meshRender.sharedMaterials)
                {
                    if (shardMat == null) continue;

                    var key = shardMat.name.Replace(" (Instance)", string.Empty);

                    if (isAncient)
                    {
                        if (!AncientMaterialDic.ContainsKey(key))
                        {
                            AncientMaterialDic.Add (key, shardMat);
                        }
                        continue;
                    }

                    if (!MaterialDic.ContainsKey(key))
                    {
                        MaterialDic.Add(key, shardMat);
                    }
                }
            }     

            if (tempFT.childCount!=0)
            {
                ReadGo(tempFT.gameObject,isAncient);
            }
        }
      
    }

    void InitQuoteManager()
    {
        mcRotateManager=RyAbsFrame.GetRyManager<McRotateManager>();
        visualManager = RyAbsFrame.GetRyManager<McVisualManager>();
    }

    #region NextOrBack

    /// <summary>
    /// The target view is formulaVisualList at the entry's Index.
    /// </summary>
    void isFront_isVisual()
    {
        RyDebuger.Log("向前走并且是视角");
        var oriV3 = visualManager.GetEmptyParentRotation;

        var visualV3 = CurrentCustomFormula.formulaVisualList[CurrentCustomFormula.IsThisVisualList[Index].Index].ToVector3();

        // Already at the target, so Next is called at once and moves on to the following entry
        // with no animation.
        if (McUsing.IsTooClose(visualV3,oriV3,1f))
        {
            Next();
            return;           
        } 

        currentActionType = CurrentActionType.Visual;

        Action act = () =>
        {
            SendShowPlayButton();
            isBeginFormula = false;
        };

        if (McUsing.isToEdge(CurrendDirection))
        {
            act = Next;
        }

        CurrentVisualTweener = visualManager.RequestRotateByTween(visualV3, act);
        
    }

    /// <summary>
    /// A step only runs when the view already equals the view in effect at this index. Otherwise
    /// the view is rotated first and the step is retried.
    /// </summary>
    void isFront_isStep()
    {
        RyDebuger.Log("向前走并且是步法");
        var oriV3 = visualManager.GetEmptyParentRotation;

        var lastV3 = CurrentCustomFormula.GetLastVisual(Index);

        Action act = () =>
        {
            SendShowPlayButton();
            isBeginFormula = false;
        };

        if (McUsing.isToEdge(CurrendDirection))
        {
            act = Next;
        }

        //如果是相近的就步法
        if (McUsing.IsTooClose(oriV3,lastV3,1f))
        {
            // The success callback advances ActuallyStepIndex, and act runs when the rotation
            // ends. The trailing 2 is passed through unchanged.
            currentActionType = CurrentActionType.Step;

            var visualIndex = CurrentCustomFormula.IsThisVisualList[Index];

            var dto = CurrentCustomFormula.DtoPathOfMcList[visualIndex.Index];

            var result = irRotateCorner.RequestRotate(dto,() =>
            {
                ActuallyStepIndex++;
                RyDebuger.LogError("真实step++  《======================》当前："+ActuallyStepIndex);
                
            },act,2);

            Debug.Log("请求转动结果："+result);
        }
        //如果不是就视角
        else
        {
            // Moves Index back one, so the next forward call returns to this same step. Example:
            // Index 4 becomes 3, and the next forward call increments it to 4 again, where the
            // view now matches.
            CompensateIndex();
            currentActionType = CurrentActionType.Visual;
            CurrentVisualTweener = visualManager.RequestRotateByTween(lastV3, act);
        }
        
    }

    /// <summary>
    /// Moving back over a visual restores the view in effect before it. If that view is already
    /// shown, the entry is skipped.
    /// </summary>
    void isBack_isVisual()
    {
        RyDebuger.Log("向后走并且是视角");
        var lastV3 = CurrentCustomFormula.GetLastVisual(Index);

        var oriV3 = visualManager.GetEmptyParentRotation;

        // Above index 1, the handler steps back one more and calls Next without animating. At
        // index 0 or 1 it stops with a tip instead.
        if (McUsing.IsTooClose(oriV3,lastV3,1f))
        {
            if (Index>1)
            {
                Index--;
                Next();
                return;
            }
            currentActionType = CurrentActionType.None;

            SendShowPlayButton();

            this.ExIssueEvent(RyEventCode.View_CreateFloatTip, "没有上一步了");

            isBeginFormula = false;

            return;
        }

        Action act = () =>
        {
            SendShowPlayButton();
            isBeginFormula = false;
        };

        if (McUsing.isToEdge(CurrendDirection))
        {
            act = Next;
        }

        CurrentVisualTweener = visualManager.RequestRotateByTween(lastV3, act);

        Index--;

        currentActionType = CurrentActionType.Visual;

      
    }

    /// <summary>
    /// Undoes the step by rotating the same corner by the negated amount.
    /// </summary>
    void isBack_isStep()
    {

        RyDebuger.Log("向后走并且是步法");

        Action act = () =>
        {
            SendShowPlayButton();
            isBeginFormula = false;
        };

        if (McUsing.isToEdge(CurrendDirection))
        {
            act = Next;
        }

        var lastV3 = CurrentCustomFormula.GetLastVisual(Index);

        var oriV3 = visualManager.GetEmptyParentRotation;


        // If the view differs, it is restored first. CompensateIndex adds one and the later
        // decrement removes it, so Index is unchanged and the step is retried on the next Back.
        if (McUsing.IsTooClose(oriV3,lastV3,1f))
        {
            currentActionType = CurrentActionType.Step;           

            var visualIndex = CurrentCustomFormula.IsThisVisualList[Index].Index;

            var dto = CurrentCustomFormula.DtoPathOfMcList[visualIndex];

            // A new DTO is built so the formula's own entry keeps its original rotation.
            var oldDto = new DtoPathOfMc();

            oldDto.CornerName = dto.CornerName;
            oldDto.Rotation = -dto.Rotation;

            irRotateCorner.RequestRotate(oldDto, () =>
            {
                ActuallyStepIndex--;
                RyDebuger.LogError("真实step--  《======================》当前："+ActuallyStepIndex);
            }, act, 3);          

            Index--;
        }
        else
        {
            currentActionType = CurrentActionType.Visual;
            CompensateIndex();
            CurrentVisualTweener=visualManager.RequestRotateByTween(lastV3,act);
            Index--;
        }

    }
    #endregion

    /// <summary>
    /// isVisual模式需要补偿index
    /// </summary>
    void CompensateIndex()
    {
        // Forward subtracts one and backward adds one, cancelling the cursor move of the current
        // call.
        var isFront = CurrendDirection.isGoFront();
        this.Index += isFront ? -1 : 1;
    }

    /// <summary>
    /// Lets callers move the cursor back one entry without any rotation or event.
    /// </summary>
    public void SpExcuteIndex()
    {
        Index--;
    }

    /// <summary>
    /// Ends a chain: it raises the paused event and clears the reentry flag. Non-edge actions use
    /// it as their completion.
    /// </summary>
    void SendShowPlayButton()
    {
        this.ExIssueEvent(EventCode.Logic_CustomFormulaAutoPaused);
        isEnterNextMethod = false;
    }

    void SendShowPauseButton()
    {
        this.ExIssueEvent(EventCode.Logic_CustomFormulaAutoPlayed);
    }

    /// <summary>
    /// 到了右边边缘或不是
    /// </summary>
    bool OnRightEdge(bool isFront, Vector3 curV3)
    {
        // The target is the view in effect after the final entry.
        var lastV3 = CurrentCustomFormula.GetLastVisual(CurrentCustomFormula.IsThisVisualList.Count);
        var isTooCLose = McUsing.IsTooClose(lastV3, curV3, 1f);

        // Going forward always returns true. It finishes at once when already at the final view,
        // or after tweening there, raising the tip and the completion voice.
        if (isFront)
        {
            if (isTooCLose)
            {
                SendShowPlayButton();
                this.ExIssueEvent(RyEventCode.View_CreateFloatTip, "没有下一步了");
                RyAbsFrame.GetRyData<ExtraData>().SaveData("CurrentRtVoiceIgnoreCombine",true,true);
                var rvrInfo = new RuntimeVoiceRequestInfo(McUsing.GetIl8N("魔方完成"),1f,1f);
                this.ExIssueEvent(EventCode.Logic_RequestRuntimVoice,rvrInfo);
            }
            else
            {
                currentActionType = CurrentActionType.Visual;
                CurrentVisualTweener = visualManager.RequestRotateByTween(lastV3, () =>
                {

                    SendShowPlayButton();
                    this.ExIssueEvent(RyEventCode.View_CreateFloatTip, "没有下一步了");

                    RyAbsFrame.GetRyData<ExtraData>().SaveData("CurrentRtVoiceIgnoreCombine", true, true);
                    var rvrInfo = new RuntimeVoiceRequestInfo(McUsing.GetIl8N("魔方完成"), 1f, 1f);
                    this.ExIssueEvent(EventCode.Logic_RequestRuntimVoice, rvrInfo);
                    
                });
            }
            return true;
        }
        else
        {
            // Going backward from past the end: a matching view lets Next run the last entry
            // backward, while a different view is tweened back first and Index stays at Count.
            if (isTooCLose)
            {
                this.Index = CurrentCustomFormula.IsThisVisualList.Count - 1;
                return false;
            }
            Action act = SendShowPlayButton;

            if (McUsing.isToEdge(CurrendDirection))
            {
                act = Next;
            }

            currentActionType = CurrentActionType.Visual;

            CurrentVisualTweener = visualManager.RequestRotateByTween(lastV3, act);

            return true;
        }      
    }

    /// <summary>
    /// None means no action is in progress, and Pause then does nothing.
    /// </summary>
    enum CurrentActionType
    {
        None,
        Visual,
        Step
    }

    public ViewCustomFormulaDepot.ComeFrom DepotComeFrom;


    /// <summary>
    /// isOpen, Status and CurrentFormulaID are copied in by SaveCurrentFormula. isBeginFormula
    /// stays true from Next until a chain ends or pauses.
    /// </summary>
    public bool isOpen = false;

    public int Status = 0;

    public int CurrentFormulaID;
    /// <summary>
    /// 是否开始
    /// </summary>
    public bool isBeginFormula = false;
}
