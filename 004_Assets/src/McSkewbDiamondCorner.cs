/*
 * Lets the player turn one corner group of a skewb diamond puzzle, and replays the same turns from
 * stored paths. A drag goes through three states: pick a piece under a "Corner" parent, pass over
 * a piece under a "Center" parent, then reach another corner piece. That last step builds a
 * DtoPathOfMc holding a three-character position code and ±120 degrees. Rotations are queued
 * through StaticRotateUpdate; before each one, CalRotateElement turns the code into an axis and
 * AttachChildrens parents the matching pieces under the reference object. After each one,
 * DetachChildrens moves them back, so only one group is ever attached at a time.
 */
using UnityEngine;
using static Com.Dorvilio.Model.McProtobufMessage;
using System.Collections.Generic;
using System.Linq; // for Single
using Rycommon.Event;
using System;
using Velmelor.Frame;
using Mc.AbsBaseClass;
using Implement;
using Rycommon;
using SkewbDiamond;

/// <summary>
/// 步骤：
/// 1、创建物体的父子绑定表
/// 2、获取时隙中一个可以被拖动的方向
/// 3、创建该方向的绘制轨迹
/// </summary>
/// 
public class McSkewbDiamondCorner : AbsRotateCorner
{

    /// <summary>
    /// Each thread gets its own lazily created instance through the getter below.
    /// </summary>
    [ThreadStatic]
    private static McSkewbDiamondCorner _instance;
    /// <summary>
    /// 数据实例化
    /// </summary>
    public static McSkewbDiamondCorner Instance
    {
        get
        {
            return _instance ?? (_instance = new McSkewbDiamondCorner());
        }
    }

    /// <summary>
    /// Set by CalRotateElement from the path's code and read by AttachChildrens to build neighbour
    /// codes, so they must stay in step.
    /// </summary>
    private string CurrentAxisString;
    private Vector3 CurrentAxis;

    /// <summary>
    /// Drag state: OnPick sets Pick, OnDrag moves Pick to Hover over a center piece, and OnDrag
    /// resets it to None once a rotation is requested.
    /// </summary>
    private CurrentEffective _CurrentEffective;

    /// <summary>
    /// PickGo is the corner piece where the drag began; HoverGo is the center piece crossed
    /// afterwards, and both are read when the drag reaches the second corner.
    /// </summary>
    private GameObject PickGo;
    private GameObject HoverGo;

    #region 获取scene中的一些物体

    /// <summary>
    /// Reference objects whose position code is matched against a path's CornerName; the matching
    /// one becomes the pivot that turning pieces are parented to.
    /// </summary>
    private List<GameObject> StaticReferenceCenterPosGoList { get { return FreeView_SkewbDiamond.Instance.StaticReferenceCenterPosGoList; } }
    /// <summary>
    /// SkewbDiamond基本元素列表
    /// </summary>
    public List<SkewbDiamondSingleElement> SDElementList{ get { return FreeView_SkewbDiamond.Instance.SDElementList; } }

    #endregion
    protected override void InitData()
    {
        // Hands CalRotateElement to the inherited delegate, so that a DtoPathOfMc can be turned
        // into a RotateElement before it is played.
        this.calculateBeforeRotate = CalRotateElement;

    }
    public override void SetSelfRotateCell()
    {
        mcRotateManager.CoreCell.SendGestrue();
    }

    public override void BeforeFightInit()
    {
       
    }
    public override bool RequestRotate(DtoPathOfMc dtoPathOfMc, Action onEachFinish = null, Action onWholeRotateFinish = null, int speed = 0)
    {
        // Refuses while a turn is playing; the list overload repeats this check.
        if (isRotating) return false;

        List<DtoPathOfMc> list;
        list = new List<DtoPathOfMc>();
        list.Add(dtoPathOfMc);

        return RequestRotate(list, onEachFinish, onWholeRotateFinish, speed);
    }

    protected override bool RequestRotate(List<DtoPathOfMc> list, Action onEachFinish = null,
      Action onWholeRotateFinish = null, int speed = 0)
    {
        if (isRotating) return false;
        // A speed of 0 falls back to RotateSpeed. Each step sets isRotating when it starts, clears
        // it and detaches the group when it ends, then calls onEachFinish; onWholeRotateFinish
        // runs once at the end.
        var ul = Velmelor.Frame.RyMonoSingleton<StaticRotateUpdate>.Instance
            .CreatUL(list, speed == 0 ? RotateSpeed : speed)
            .SetCalBeforeRotate(BeforeRotate_DragTrun)
            .SetEachRotateAction(
                (RotateElement dto) =>
                {
                    isRotating = true;
                },
                (DtoPathOfMc re) =>
                {
                    isRotating = false;
                    DetachChildrens();
                    if (onEachFinish != null)
                        onEachFinish();
                })
                .SetEdgeAction(null,
                    () =>
                    {
                        if (onWholeRotateFinish != null)
                            onWholeRotateFinish();
                    })
            .Init();
        // The queue's ID is kept by the manager, and the method reports success as soon as the
        // queue is built.
        mcRotateManager.SaveRotateID(ul.ID);
        return true;
    }

    #region 拖动一个物体，检测到松开的时候判断拖动的方向然后结合父物体的坐标转递到控制器中
    public override void OnPick(RyEventData eventData)
    { 
        GameObject temp = eventData.Data as GameObject;

        if (temp == null) return;
        // A corner piece arms the drag only while nothing is turning; a center piece under the
        // cursor shows a hint instead.
        if (!isRotating && temp.transform.parent.name.Contains("Corner"))//！！只有出去特殊情况鼠标才能摁下物体
        {
            PickGo = temp;
            _CurrentEffective = CurrentEffective.Pick;
        }
        if (!isRotating && temp.transform.parent.name.Contains("Center"))//！！只有出去特殊情况鼠标才能摁下物体
        {
            WrongDragTips("DragCenterFirst");
        }
    }
    /// <summary>
    /// 拖动，还原的时候，被拖动的物体
    /// </summary>
    /// <param name="eventData"></param>
    public override void OnDrag(RyEventData eventData)
    {
        Gesture gesture = eventData.Data as Gesture;
        if(isRotating)
            return;
        if (gesture == null) return;
        GameObject temp = gesture.GetCurrentPickedObject();
        if (temp == null) return;

        //正在拖动并且移动到了原点方块
        if (_CurrentEffective == CurrentEffective.Hover)
        {
            // Final stage: the drag passed a center and has now reached a corner piece.
            if (temp.transform.parent.name.Contains("Corner"))
            {
                // Positions come from each piece's parent's "p" child, not from the picked mesh
                // itself.
                Vector3 pickP = PickGo.transform.parent.FindChild("p").position;
                Vector3 centerP = HoverGo.transform.parent.FindChild("p").position;
                Vector3 hoverP = temp.transform.parent.FindChild("p").position;

                Vector3 sumP = pickP + hoverP;
                // The axis code comes from the pick+hover sum combined with the direction away
                // from the center, then snapped so that each component is -50, 0 or 50.
                Vector3 hereP = McUsing.SetDirection(sumP, McUsing.GetVector3SingleZeroDirection(sumP, 0.1f), -McUsing.GetDirection(centerP, McUsing.GetVector3SingleZeroDirection(sumP, 0.1f))).ToStandardizedPosition();
                // The cross product of the two drag legs (pick→center, center→hover) is the normal
                // of the drag's turning plane.
                Vector3 hereVector = Vector3.Cross(centerP - pickP, hoverP - centerP);

                //step1拿到转轴和力度
                DtoPathOfMc dto = new DtoPathOfMc
                {
                    CornerName = GetStringFromVector3(hereP),
                    Rotation = Vector3.Angle(hereP, hereVector) < 15 ? 120 : -120
                };

                // Starts play through the view's button handler if play has not started or is
                // paused, so a drag also begins the game.
                if (!mcRotateManager.IsAllowStart || mcRotateManager.IsAllPause || mcRotateManager.isPausePlay)
                    ViewPlayClassic.Instance.OnClickButtonStartPlaying();

                // Cleared before the request so that further drag events do not queue a second
                // turn.
                _CurrentEffective = CurrentEffective.None;
                
                RequestRotate(dto, () =>
                {
                    // Only finished turns are added to the played path and passed on for judging.
                    mcRotateManager.PathOfPlay_list.Add(dto);
                    IssMoveEventAndJudge(dto);
                });
            }
        }
        // Moves Pick to Hover and highlights the center piece's base mesh.
        if (_CurrentEffective == CurrentEffective.Pick && temp.transform.parent.name.Contains("Center"))
        {
            _CurrentEffective = CurrentEffective.Hover;
            HoverGo = temp;
            FindSonBaseMeshRednerer(temp);
        }
    }
    public override void CalculateBeforeUpdate()
    { }

    #endregion
    protected override void InitPathUpdate()
    {

    }

    protected override void DoNextInitPath()
    {

    }

    protected override void InitCorner(string CornerName) {}
    /// <summary>
    /// 转为Vector3,随后转为RotateElement旋转单元
    /// </summary>
    /// <param name="dto"></param>
    private RotateElement CalRotateElement(DtoPathOfMc dto)
    {
        //顶段关键字符串转为Vector3整合数据
        CurrentAxis = GetVector3FromString(dto.CornerName); //知道该字符，该干啥
        CurrentAxisString = dto.CornerName;

        //找到该字的Vector
        CurrentRotatePart = StaticReferenceCenterPosGoList.Single(reGo =>
        {
            return GetStringFromVector3(reGo.transform.position).Equals(dto.CornerName);
        });
        if (CurrentRotatePart == null)
            throw new Exception("找不到标准点:" + dto.CornerName);
        //根据方向找到该方向的所有方砖
        AttachChildrens();
        // The group is attached before the RotateElement is returned, so the caller turns the
        // whole group by turning CurrentRotatePart about CorePos.
        return new RotateElement(CurrentRotatePart,
            dto.Rotation, CurrentAxis, this.CorePos);
    }
    public override void AttachChildrens()
    {
        // Collects the position codes of every piece that turns with this axis, starting with the
        // axis code itself.
        List<string> AttachStringList = new List<string>();
        AttachStringList.Add(CurrentAxisString);
        var list = AttachStringList;

        // Each component handler adds the axis code with the other two components zeroed, plus the
        // axis code with that component's sign flipped; for "+-+" the x handler adds "+00" and
        // "--+".
        McUsing.ForEach(CurrentAxis,
             x => {
                 var signal = (x > 0) ? "-" : "+";
                 list.Add(CurrentAxisString[0] + "00");
                 list.Add(signal + CurrentAxisString.Substring(1, 2));
             },
            y => {
                 var signal = (y > 0) ? "-" : "+";
                 list.Add("0" + CurrentAxisString[1] + "0");
                 list.Add(CurrentAxisString[0] + signal + CurrentAxisString[2]);
             },
             z => {
                 var signal = (z > 0) ? "-" : "+";
                 list.Add("00" + CurrentAxisString[2]);
                 list.Add(CurrentAxisString.Substring(0, 2) + signal);
             });

        // A piece joins the group when its "p" child's position code is in the list; its base is
        // highlighted and its root is reparented under the pivot.
        foreach (var tempElement in SDElementList)
        {
            string tempElementS = GetStringFromVector3(tempElement.SonPGo.transform.position);
            if (list.Contains(tempElementS))
            {
                List<string> t = new List<string>(); 
                for (int i = 0, count = tempElement.OriGo.transform.childCount; i < count; i++)
                {
                    string s=tempElement.OriGo.transform.GetChild(i).name;
                    t.Add(s);
                }
                FindSonBaseSelf(tempElement.OriGo);
                tempElement.OriGo.transform.parent= this.CurrentRotatePart.transform;
            }
        }
    }
    public override void DetachChildrens()
    {
        // Takes the first reference object that has children, which is the pivot filled by
        // AttachChildrens.
        GameObject sampleChild = StaticReferenceCenterPosGoList.Find(go => go.transform.childCount > 0);

        int count = sampleChild.transform.childCount;
        // Children are copied to a list first, because reparenting inside a GetChild loop would
        // shift the indices.
        List<Transform> templist = new List<Transform>();
        for (int i = 0; i < count; i++)
        {
            Transform item = sampleChild.transform.GetChild(i);
            templist.Add(item);
        }
        templist.ForEach(
            item => {item.parent = sampleChild.transform.parent.parent; }
            );
        // 恢复材质的下个touch改变材质状态 和 children 绑定在一个函数内完成
        RecoveryOriMAfterTouchEffect();
    }
    /// <summary>
    /// 将V3转为str  00+ 
    /// </summary>
    /// <param name="v3"></param>
    /// <returns></returns>
    public  string GetStringFromVector3(Vector3 v3)
    {
        string s = string.Empty;
        // A component beyond ±10 maps to its sign and anything else to '0', so (50, 3, -50) gives
        // "+0-". Characters are appended in the order McUsing.ForEach calls the handlers.
        McUsing.ForEach(v3,
            x => {
                s += Mathf.Abs(v3.x) - 10f > 0 ? (v3.x > 0 ? "+" : "-") : "0";
            },
            y => {
                s += Mathf.Abs(v3.y) - 10f  > 0 ? (v3.y > 0 ? "+" : "-") : "0";
            },
            z => {
                s += Mathf.Abs(v3.z) - 10f > 0 ? (v3.z> 0 ? "+" : "-") : "0";
            });
        return s;
    }
    public  Vector3 GetVector3FromString(string s)
    {
        Vector3 v;
        v = new Vector3();
        // Codes must be exactly three characters; this is the inverse of GetStringFromVector3 for
        // snapped positions.
        if (s.Length != 3)
        {
            throw new Exception(string.Format("错误的斜转立方体旋转字串【{0}】",s));
        }
        v.Set(
            PraseSingleStoSingleV3Direction(s[0]),
            PraseSingleStoSingleV3Direction(s[1]),
            PraseSingleStoSingleV3Direction(s[2])
            );
        return v;
    }
    private int PraseSingleStoSingleV3Direction(char c)
    {
        switch (c)
        {
            case '+': return 50;
            case '-': return -50;
            case '0': return 0;
            // Any character other than '+', '-' or '0' throws.
            default: throw new Exception("错误的单个字符");
        }
    }
    public override void ShowInitPath(int customRotateSpeed = 0)
    {
        base.ShowInitPath(customRotateSpeed);
        //初始化完毕之后，将初始化的队列复制到刷新队列中

        var ul = Velmelor.Frame.RyMonoSingleton<StaticRotateUpdate>.Instance
            .CreatUL(InitPathList, InitRotateSpeed)
            .SetCalBeforeRotate(BeforeRotate_SelfTrun)
            .SetEachRotateAction(null
                 , (DtoPathOfMc dto) =>
                {
                    DetachChildrens();
                    mcRotateManager.ActuallyInitPathList.Add(dto);
                })
            .SetEdgeAction(
             () =>
            {
                isRotating = true;
                RequestSetTouchEffectAble(false);
            }, () =>
            {
                isRotating = false;
                AllowStart();
            })
            .Init();
        mcRotateManager.SaveRotateID(ul.ID);
    }
    public override void RotateNoRember(DtoPathOfMc dtoPathOfMc)
    {
        // Computing the element also attaches the group, so the group is turned in one
        // RotateAround with no animation and detached at once.
        RotateElement re = CalRotateElement(dtoPathOfMc);
        CurrentRotatePart.transform.RotateAround(
                re.Point,
                re.Axis, re.Rotation);
        DetachChildrens();
    }

    private void FindSonBaseSelf(GameObject go)
    {
        // Both highlight helpers do nothing while touch effects are off for the current turn.
        if (!isTouchEffectAbleOnCurrentRotate) return;

        // Looks for "base" directly under the element's root, while FindSonBaseMeshRednerer looks
        // beside the picked piece under its parent.
        Transform bt = go.transform.FindChild("base");
        if (bt == null)
        {
            Debug.LogError("物体【" + go.name + "】并没有base");
            return;
        }
        MeshRenderer mr = bt.gameObject.GetComponent<MeshRenderer>();

        AddToMrListAndEffect(mr);
    }
    protected override void FindSonBaseMeshRednerer(GameObject go)
    {
        if (!isTouchEffectAbleOnCurrentRotate) return;

        Transform bt = go.transform.parent.FindChild("base");
        if (bt == null)
        {
            Debug.LogError("物体【" + go.name + "】并没有base");
            return;
        }
        MeshRenderer mr = bt.gameObject.GetComponent<MeshRenderer>();

        AddToMrListAndEffect(mr);
    }
    public override void RotateAndRember(DtoPathOfMc dtoPathOfMc)
    {
        // Performs the same immediate turn as RotateNoRember and stores nothing itself.
        RotateNoRember(dtoPathOfMc);
    }

    public override void CheckIfOtherRember(DtoPathOfMc dtoPathOfMc)
    {
    }

}
