/*
 * Turns three-layer cube input into layer rotations: a touch pick-and-drag, a stored path entry or
 * an initial path is converted into a rotating part, an axis and a ±90 degree angle. The pieces in
 * that layer are then reparented under the rotating part's "p" child, turned together, and moved
 * back to their former level. ReviseAxisAndRotation derives the axis and angle from piece
 * positions. SetCurrRotate parses text descriptions, and beforeRotate feeds each queued
 * DtoPathOfMc to StaticRotateUpdate, whose per-step finish callback calls DetachChildrens. The
 * fields pickGO, dragGo, CurrentAxis, CurrentRotation and CurrentRotatePart carry state between
 * steps, so SetCurrRotate must run before AttachChildrens, and AttachChildrens before the turn and
 * DetachChildrens.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;
using static Com.Dorvilio.Model.McProtobufMessage;
using Velmelor.Frame;
using Velmelor.Extend;
using Rycommon.Debug;
using Implement;
using Implement.Mc.AbsBaseClass;
using UnityEngine;

/// <summary>
/// Passes the key "mc_triple_cube" to the base constructor and adds no members of its own.
/// </summary>
public class McTriangleCubeStaticCalculate : AbsBallCubeStaticCalculate
{
    public McTriangleCubeStaticCalculate() : base("mc_triple_cube") { }
}

namespace Mc.AbsBaseClass
{
    /* 类 名：McTripleCubeCorner 
     * 描 述：三阶镜面解构骰量化

    *           xy,y,yz
    *
    *            x`    z`
    *
    *           x ,z ,xz
    * 
    *           y`,x  y
    *
    *           yz,z`,xy`
    */

    /// <summary>
    /// 三阶镜面解构骰 目前用的类
    /// </summary>
    public sealed class McTripleCubeCorner : AbsRotateCorner
    {

        #region 变量区域

        public int UnitDistane; //一个位置的Y量
        /// <summary>
        /// ReviseAxisAndRotation treats a piece as lying on an outer face when the absolute x, y or
        /// z of its "p" position is within 1 of this value; for example y = -32.6 gives |32.6 - 33|
        /// = 0.4 &lt; 1, so that counts as the bottom face.
        /// </summary>
        public int UnitDistanceHalfBigger; //比半个偏移稍大一点 防止计算错误判断
        /// <summary>
        /// Names of center pieces attached during endless mode; AttachChildrens sends this list
        /// with SendEndLessModeAttachData after every attach.
        /// </summary>
        List<string> AttachCenterNameList = new List<string>();
        /// <summary>
        /// The six center piece names; only parts whose name is in this list are recorded in
        /// AttachCenterNameList, and only in endless mode.
        /// </summary>
        readonly List<string> MidFaceNameList = new List<string>() { "mid23", "mid32", "mid21", "mid12", "top22", "bot22" };//专业解构中心模块的

        #endregion


        #region 属性

        #region 单例创建相关
        /// <summary>
        /// ThreadStatic gives each thread its own field, so Instance builds a separate object the
        /// first time each thread reads it.
        /// </summary>
        [ThreadStatic]
        private static McTripleCubeCorner _instance;

        /// <summary>
        /// Private, so instances come only from Instance; the two unit values are fixed here and
        /// never changed by this class.
        /// </summary>
        private McTripleCubeCorner()
        {
            UnitDistane = 23;
            UnitDistanceHalfBigger = 33;
        }

        public static McTripleCubeCorner Instance
        {
            get
            {
                return _instance ?? (_instance = new McTripleCubeCorner());
            }
        }

        #endregion

        /// <summary>
        /// Read through FreeView_TripleCube on every access instead of being cached, so a turn uses
        /// whatever axes that view holds at that moment.
        /// </summary>
        Vector3 AxisZ
        {
            get
            {
                return FreeView_TripleCube.Instance.AxisZ;
            }
        }

        Vector3 AxisX
        {
            get
            {
                return FreeView_TripleCube.Instance.AxisX;
            }
        }

        Vector3 AxisY
        {
            get
            {
                return FreeView_TripleCube.Instance.AxisY;
            }
        }

        #endregion


        #region 切换

        /// <summary>
        /// The piece first touched; OnPick keeps the previous value when the event payload is not a
        /// GameObject.
        /// </summary>
        Transform pickGO = null;

        /// <summary>
        /// The piece the pointer has moved onto; compared with pickGO to decide whether a drag has
        /// started a turn.
        /// </summary>
        Transform dragGo = null;

        /// <summary>
        /// Axis of the current turn; it is also written into the "name~axis" text that
        /// SetCurrRotate parses back.
        /// </summary>
        Vector3 CurrentAxis;

        /// <summary>
        /// 这个函数里面逻辑是,不管的拼接的是哪一块面,都是拼接到一个找得到的父节点,然后再转回来
        /// </summary>
        public override void AttachChildrens()
        {

            // In endless mode, record the rotating part's own corner when it is a center piece,
            // before any other corners are gathered.
            if (isInEndLessMode && MidFaceNameList.Contains(CurrentRotatePart.transform.parent.name))
            {
                AttachCenterNameList.Add(CurrentRotatePart.transform.parent.name);
            }

            /* 逻辑：
             * 1.找到要添加到的骰块，方法：先判断这个骰块的旋转轴所在的平面，判断他大于0还是小于0
             * 2.预设骰块旋转轴平面的绝对值为X，其他两个轴的平面值为Y，Z；
             * 3.遍历骰块，如果找到该骰重点有一个(X,Y,Z)与(-X,Z,Y)的话，那么拼接即可
             */
            var attachTo = CurrentRotatePart.transform.FindChild("p");

            // A missing "p" child is only logged; the method carries on with attachTo as null.
            if (attachTo == null)
            {
                RyDebuger.Log(this.CurrentRotatePart.name);
            }

            // Every corner except the rotating part's own corner is tested. The axis picks one
            // branch: with |x| < 1 and |y| < 1 the axis lies along Z, so corners whose z is within
            // 5 of the rotating corner's z join it. For example, with axis (0, 0, 1) and the
            // rotating corner at z = 33, corners with z between 28 and 38 are attached.
            foreach (var corner in RotateDictionary.Values.Where((value) => { return !CurrentRotatePart.transform.parent.name.Equals(value.Corner.name); }))
            {
                //解构骰中心模块一共6个,只会向一个找的
                if ((Mathf.Abs(CurrentAxis.x) < 1) && (Mathf.Abs(CurrentAxis.y) < 1) && AttachByZ(corner.Corner))
                {
                    AttachUsing(corner.Corner, attachTo);
                }
                else if ((Mathf.Abs(CurrentAxis.y) < 1) && (Mathf.Abs(CurrentAxis.z) < 1) && AttachByX(corner.Corner))
                {
                    AttachUsing(corner.Corner, attachTo);
                }
                else if ((Mathf.Abs(CurrentAxis.x) < 1) && (Mathf.Abs(CurrentAxis.z) < 1) && AttachByY(corner.Corner))
                {
                    AttachUsing(corner.Corner, attachTo);
                }
            }


            // Called after every attach, so the axis text and the collected names are sent whether
            // or not endless mode is on.
            SendEndLessModeAttachData(AttachCenterNameList, CurrentAxis.ToString());
        }

        /// <summary>
        /// Reparents one corner under the rotating part's "p" child so it turns with it. In endless
        /// mode it also records center names, and it highlights the corner's meshes when the touch
        /// effect is on.
        /// </summary>
        private void AttachUsing(GameObject needToAttach, Transform attachTo)
        {
            needToAttach.transform.parent = attachTo;

            if (isInEndLessMode && MidFaceNameList.Contains(needToAttach.name))
            {
                AttachCenterNameList.Add(needToAttach.name);
            }


            if (isTouchEffectAbleOnCurrentRotate)
            {
                FindSonBaseMeshRednerer(needToAttach);
            }
        }
        #endregion


        #region 断开

        /// <summary>
        /// While a rotation runs and start is not yet allowed, the current update list is paused,
        /// and its pause action clears isRotating before running callBack. Otherwise callBack runs
        /// at once. isNeedToMoveIndex is passed straight to Pause.
        /// </summary>
        public override void RequestBreakInit(bool isNeedToMoveIndex = true, Action callBack = null)
        {

            if (mcRotateManager.isMcRotating && !(mcRotateManager.IsAllowStart))
            {
                UpdateList ul = mcRotateManager.GetCurrentUDL(-1);
                ul.SetPauseAction(null, () =>
                    {
                        isRotating = false;
                        if (callBack != null)
                        {
                            callBack();
                        }
                    });
                ul.Pause(isNeedToMoveIndex);
            }
            else
            {
                if (callBack != null)
                {
                    callBack();
                }
            }
        }


        /// <summary>
        /// 父子断离:将属于p块的子物体,重新归为对应的parent
        /// </summary>
        public override void DetachChildrens()
        {
            //获取到所有的子物体
            List<Transform> detachFathers = new List<Transform>();

            // Without a current part there is no "p" to empty, so the method logs and stops.
            if (CurrentRotatePart == null)
            {
                RyDebuger.LogError("这里竟然是空！");
                return;
            }

            Transform p = CurrentRotatePart.transform.FindChild("p");
            int i = p.childCount;
            // Children are collected first and reparented in a second loop, because changing a
            // parent while indexing p's children would shift the indices and skip entries.
            for (int j = 0; j < i; j++)
            {
                var panent = p.GetChild(j);
                //找到风景贴的父亲，将其从断离中排除
                if (!panent.name.Contains("Outside_panel_"))
                {
                    detachFathers.Add(panent);
                }
            }

            int childCount = detachFathers.Count;
            for (int j = 0; j < childCount; j++)
            {
                // The chain goes from the child to p, then to the rotating part, then to its
                // corner, then to that corner's parent. Each piece therefore becomes a sibling of
                // the rotating corner again.
                detachFathers[j].parent = detachFathers[j].parent.parent.parent.parent;
            }

            // The Outside_panel_ children kept under p above are included in this count.
            if (p.childCount != 0)
            {
                RyDebuger.LogError(string.Format("p仍然存在子物体,这个P来自旋转块{0}", CurrentRotatePart));
            }

            // Restores the original materials once every piece is back in place.
            RecoveryOriMAfterTouchEffect();
        }
        #endregion


        #region 其他

        /// <summary>
        /// Does nothing while a turn runs. Otherwise it builds a "parentName~axis" description from
        /// the current state, broadcasts it during a socket fight, and queues a one-step rotation.
        /// When that step finishes, the pieces are detached, the dto is appended to
        /// PathOfPlay_list, the move event is raised, and isPickOnce is cleared so a new pick can
        /// begin.
        /// </summary>
        public override void CalculateBeforeUpdate()
        {
            if (isRotating)
            {
                return;
            }

            // With corner "top22" and axis (0, 0, 1), Vector3.ToString gives "top22~(0.0, 0.0,
            // 1.0)", which the "~" branch of SetCurrRotate parses back.
            string currentRotationImformation = (CurrentRotatePart.transform.parent.name) + "~" + CurrentAxis;
            DtoPathOfMc _dto = DtoFactory.CreateDtoPathOfMc(currentRotationImformation, CurrentRotation);

            if (mcRotateManager.isOnSocketFight)
            {
                this.ExIssueEvent(EventCode.Logic_Mc_CurrentDrag_DtoPathOfMc, _dto);
            }

            // beforeRotate is given so that, before the step, the part and axis are re-derived
            // from the dto and the layer is attached again.
            var ud = StaticRotateUpdate.Instance.CreatUL(_dto, RotateSpeed) //方块自转不需要关键帧
                            .SetCalBeforeRotate(this.beforeRotate)
                            .SetEachRotateAction((roe) =>
                            {
                                isRotating = true;
                                PlayDragTurnSoundEffect();
                            }, (dto) =>
                            {
                                isRotating = false;
                                DetachChildrens();
                                mcRotateManager.PathOfPlay_list.Add(dto);
                                IssMoveEventAndJudge(dto);
                                this.isPickOnce = false;
                            })
                            .Init();
            // The list's ID is handed to the manager, which RequestBreakInit later relies on
            // through GetCurrentUDL.
            mcRotateManager.SaveRotateID(ud.ID);

        }

        /// <summary>
        /// Left empty; the frame-by-frame turning is carried out by the StaticRotateUpdate list.
        /// </summary>
        public override void RotateUpdate()
        {

        }



        /// <summary>
        /// Records the current turn in the same "name~axis" format as CalculateBeforeUpdate,
        /// without rotating anything.
        /// </summary>
        protected override void AddToPlayList()
        {
            string currentRotationImformation = (CurrentRotatePart.transform.parent.name) + "~" + CurrentAxis;
            DtoPathOfMc _dto = DtoFactory.CreateDtoPathOfMc(currentRotationImformation, CurrentRotation);
            mcRotateManager.PathOfPlay_list.Add(_dto);
        }

        /// <summary>
        /// 直接根据数据状态完成逻辑处理，不需要中间的过程
        /// 用于撤销，重做操作
        /// </summary>
        /// <param name="dtoPathOfMc"></param>
        public override void RotateNoRember(DtoPathOfMc dtoPathOfMc)
        {
            //查询该骰子
            SetCurrRotate(dtoPathOfMc.CornerName, dtoPathOfMc.Rotation);

            //检索骰子
            AttachChildrens();
            //转动骰子
            int rotation = dtoPathOfMc.Rotation == 0 ? CurrentRotation : dtoPathOfMc.Rotation;
            // RotateAround turns the corner at once around CorePos, carrying the pieces under p. A
            // dto rotation of 0 falls back to CurrentRotation, which SetCurrRotate has just set.
            // The "=" and "~" formats set it to that same 0, while the touch format lets
            // ReviseAxisAndRotation set ±90.
            CurrentRotatePart.transform.parent.RotateAround(CorePos, CurrentAxis, rotation);

            //断离骰子
            DetachChildrens();
        }

        /// <summary>
        /// Only forwards to RotateNoRember, so nothing extra is recorded here.
        /// </summary>
        public override void RotateAndRember(DtoPathOfMc dtoPathOfMc)
        {
            this.RotateNoRember(dtoPathOfMc);
        }

        /// <summary>
        /// 监听显示在屏幕上的cell,然后直接操作这个cell
        /// </summary>
        public override void SetSelfRotateCell()
        {
            mcRotateManager.CoreCell.SendGameObject();
        }

        public override void BeforeFightInit()
        {
        }
        #endregion


        #region 鼠标消息事件

        /// <summary>
        /// Only the first pick since release that is not the mask collider arms a drag; later picks
        /// update pickGO but do not re-arm it or highlight again.
        /// </summary>
        public override void OnPick(Rycommon.Event.RyEventData eventData)
        {
            GameObject obj = eventData.Data as GameObject;

            if (obj != null)
            {
                pickGO = obj.transform;
            }
            if (!isPickOnce && !pickGO.name.Equals("cube_mask_collider"))
            {
                isPickOnce = true;
                isDrag = true;          

                if (isTouchEffectAbleOnCurrentRotate)
                {
                    FindSonBaseMeshRednerer(pickGO.parent.gameObject);
                }
            }
        }


        /// <summary>
        /// Calls Remove on the CornerRotateCell component attached to Core.
        /// </summary>
        public override void RemoveRotateCell()
        {

            var corner = this.Core.GetComponent<CornerRotateCell>();

            corner.Remove();
        }

        /// <summary>
        /// Both flags are cleared by the touch-up handler added in InitData. isPickOnce is also
        /// cleared when a dragged turn finishes.
        /// </summary>
        bool isPickOnce = false;
        bool isDrag = false;
        /// <summary>
        /// The first time the pointer reaches a piece other than pickGO (and not the mask
        /// collider), one turn is started and isDrag is cleared. A single drag can therefore start
        /// at most one turn.
        /// </summary>
        public override void OnDrag(Rycommon.Event.RyEventData eventData)
        {

            if (isDrag)
            {
                GameObject obj = eventData.Data as GameObject;

                if (obj != null)
                {
                    dragGo = obj.transform;
                }

                if (dragGo != pickGO && !dragGo.name.Equals("cube_mask_collider"))
                {
                    //无效切换
                    if (!AllowToDragTwoBall())
                    {
                        RyDebuger.Log("此次拖动无效");
                        isDrag = false;
                        return;
                    }

                    // While a turn is running, the part and axis are left alone, and
                    // CalculateBeforeUpdate returns at once because isRotating is true.
                    if (!isRotating)
                    {
                        SetCurrRotate();

                        this.AttachChildrens();
                    }
                    CalculateBeforeUpdate();
                    isDrag = false;
                    // A drag made while play has not started or is paused also starts play.
                    if (!mcRotateManager.IsAllowStart || mcRotateManager.IsAllPause || mcRotateManager.isPausePlay)
                    {
                        ViewPlayClassic.Instance.OnClickButtonStartPlaying();
                    }
                }
            }

        }

        /// <summary>
        /// Clears the shared pick, drag and turn state so a later session does not reuse stale
        /// pieces or axes.
        /// </summary>
        public override void CleanAllData()
        {
            base.CleanAllData();

            pickGO = null;
            dragGo = null;
            CurrentAxis = new Vector3();
            CurrentRotation = 0;
            CurrentRotatePart = null;
        }

        #endregion


        #region 自动初始化显示

        /// <summary>
        /// After the base setup, DoNextInitPath queues the stored init path.
        /// </summary>
        public override void ShowInitPath(int customRotateSpeed = 0)
        {
            base.ShowInitPath(customRotateSpeed);
            DoNextInitPath();
        }

        /// <summary>
        /// Accepts three formats. "name=(x,y,z)" and "name~(x,y,z)" are parsed the same way: the
        /// part becomes the "face" child of the named corner, and the axis is parsed and corrected.
        /// Any other text is read as "pickParent,pickChild,dragParent,dragChild" and located with
        /// GameObject.Find.
        /// </summary>
        void SetCurrRotate(string exDesc, int rotation = 0)
        {
            //是主动找的旋转路径            xxx=12  
            if (exDesc.Contains("="))
            {
                string[] cornerStr = exDesc.Split('=');
                this.CurrentRotatePart = GetFaceGameObject(cornerStr[0]);

                CurrentRotation = rotation;

                // "(0.0, 0.0, 1.0)" splits into "0.0", " 0.0" and " 1.0" once empty entries are
                // removed. The invariant culture keeps '.' as the decimal mark on every locale.
                string[] str = cornerStr[1].Split(new char[] { '(', ')', ',' }, StringSplitOptions.RemoveEmptyEntries);
                CurrentAxis = new Vector3(float.Parse(str[0], CultureInfo.InvariantCulture), float.Parse(str[1], CultureInfo.InvariantCulture), float.Parse(str[2], CultureInfo.InvariantCulture));

                CurrentAxis = CheckAndReviseAxis(CurrentAxis);

            }
            else if (exDesc.Contains("~"))
            {

                string[] cornerStr = exDesc.Split('~');
                this.CurrentRotatePart = GetFaceGameObject(cornerStr[0]);

                CurrentRotation = rotation;

                string[] str = cornerStr[1].Split(new char[] { '(', ')', ',' }, StringSplitOptions.RemoveEmptyEntries);
                CurrentAxis = new Vector3(float.Parse(str[0], CultureInfo.InvariantCulture), float.Parse(str[1], CultureInfo.InvariantCulture), float.Parse(str[2], CultureInfo.InvariantCulture));

                CurrentAxis = CheckAndReviseAxis(CurrentAxis);

            }
            else//是触摸拖动的
            {
                //xy=feg,bcd
                string[] desc = exDesc.Split(',');
                //移动名,移动块名,被移动名,被移动块名

                pickGO = GameObject.Find(desc[0]).transform.FindChild(desc[1]);

                // The turn is derived only when two different pieces are named; otherwise
                // CurrentAxis, CurrentRotation and CurrentRotatePart keep their earlier values.
                dragGo = GameObject.Find(desc[2]).transform.FindChild(desc[3]);

                if (pickGO != dragGo)
                {
                    SetCurrRotate();
                }

            }
        }

        /// <summary>
        /// 切片函数调用,外部切片切掉,有些较原始的
        /// </summary>
        public DtoPathOfMc GetSpliteDto(string desc, int rotation = 0)
        {
            // Turns any accepted description into the "parentName~axis" form. As a side effect it
            // sets the current part, axis and rotation.
            SetCurrRotate(desc, rotation);
            return DtoFactory.CreateDtoPathOfMc(CurrentRotatePart.transform.parent.name + "~" + CurrentAxis, CurrentRotation);
        }

        /// <summary>
        /// 切片函数调用,外部切片切掉,有些较原始的
        /// </summary>
        public DtoPathOfMc GetSpliteDto(DtoPathOfMc dtoPathOfMc)
        {
            return GetSpliteDto(dtoPathOfMc.CornerName, dtoPathOfMc.Rotation);
        }

        /// <summary>
        /// 轴向矫正
        /// </summary>
        Vector3 CheckAndReviseAxis(Vector3 Axis)
        {
            // Counts the components whose magnitude is above 0.01. With exactly one, the axis is
            // returned unchanged. Otherwise every component under 1 in magnitude is zeroed and the
            // change is logged: (0.5, 0, 1) becomes (0, 0, 1), while (0, 0, 0) stays (0, 0, 0).
            int lessNumber = 0;
            if (Math.Abs(Axis.x) > 0.01)
            {
                lessNumber++;
            }
            if (Math.Abs(Axis.y) > 0.01)
            {
                lessNumber++;
            }
            if (Math.Abs(Axis.z) > 0.01)
            {
                lessNumber++;
            }
            if (lessNumber == 1)
            {
                return Axis;
            }

            float xBool = Mathf.Abs(Axis.x) < 1 ? 0 : Axis.x;
            float yBool = Mathf.Abs(Axis.y) < 1 ? 0 : Axis.y;
            float zBool = Mathf.Abs(Axis.z) < 1 ? 0 : Axis.z;

            Vector3 target = new Vector3(xBool, yBool, zBool);
            RyDebuger.LogError(string.Format("左右版,轴修正函数修正前（{0}，{1}，{2}）修正后{3}", Axis.x, Axis.y, Axis.z, target));
            return target;

        }

        /// <summary>
        /// Looks up the corner by dictionary key and returns its child whose name contains "face".
        /// If several match, the last one wins because later matches overwrite rt. A missing key,
        /// corner or face yields null and a log.
        /// </summary>
        GameObject GetFaceGameObject(string parentName)
        {
            if (!(mcRotateManager.McRotateDictionary.ContainsKey(parentName)))
            {
                RyDebuger.LogError(string.Format("找不到这个块！！！  {0}", parentName));
                return null;
            }

            var corner = mcRotateManager.McRotateDictionary[parentName].Corner;

            if (corner == null)
            {
                RyDebuger.LogError(string.Format("找不到这个块！！！  {0}", parentName));
                return null;
            }

            int k = corner.transform.childCount;
            GameObject rt = null;

            for (int i = 0; i < k; i++)
            {
                Transform child = corner.transform.GetChild(i);

                if (child.name.Contains("face"))
                {
                    rt = child.gameObject;

                }
            }

            if (rt != null)
            {
                return rt;
            }

            RyDebuger.LogError(string.Format("！！！没有这个物体！！！传入的名字{0}", parentName));
            return null;



        }


        /// <summary>
        /// Pieces under the same parent are always allowed. Otherwise the "p" positions must differ
        /// by more than 1 on at most one axis. For example, pick (33, 10, 0) and drag (33, -10, 0)
        /// differ only on y and are allowed, while drag (0, -10, 33) differs on three axes and is
        /// rejected.
        /// </summary>
        bool AllowToDragTwoBall()
        {
            int differenceCount = 0;
            if (pickGO.parent == dragGo.parent)
            {
                return true;
            }

            Vector3 pickPos = pickGO.FindChild("p").position;
            Vector3 dragPos = dragGo.FindChild("p").position;

            if (Mathf.Abs(pickPos.x - dragPos.x) > 1)
            {
                differenceCount++;
            }
            if (Mathf.Abs(pickPos.y - dragPos.y) > 1)
            {
                differenceCount++;
            }
            if (Mathf.Abs(pickPos.z - dragPos.z) > 1)
            {
                differenceCount++;
            }

            return differenceCount <= 1;

        }

        /// <summary>
        /// 将X轴改成需求的方向
        /// </summary>
        void SetCurrRotate()
        {
            // Axis and angle are taken from the positions first; the dragged piece then becomes
            // the rotating part, so its corner is the one turned.
            ReviseAxisAndRotation();

            CurrentRotatePart = dragGo.gameObject;

        }

        /// <summary>
        /// 根据拾取块与拖动块的位置确定旋转轴与旋转角度
        /// </summary>
        void ReviseAxisAndRotation()
        {

            #region X轴判断
            // The blocks are tested in order, and the first one that matches returns. Here the
            // pick lies on the top or bottom face and the drag keeps its z, giving AxisZ. For
            // example, pick at (0, 33, 5) and drag at (10, 33, 5): the z difference is 0, y > 0
            // and the drag x is larger, so the angle is +90.
            if (Mathf.Abs(Mathf.Abs(pickGO.FindChild("p").position.y) - UnitDistanceHalfBigger) < 1)
            {

                if (Mathf.Abs(dragGo.FindChild("p").position.z - pickGO.FindChild("p").position.z) < 1)//正方向
                {
                    CurrentAxis = AxisZ;
                    if (pickGO.FindChild("p").position.y > 0)
                    {
                        if (dragGo.FindChild("p").position.x > pickGO.FindChild("p").position.x)
                        {
                            CurrentRotation = 90;
                        }
                        else
                        {
                            CurrentRotation = -90;
                        }
                    }
                    else
                    {
                        if (dragGo.FindChild("p").position.x > pickGO.FindChild("p").position.x)
                        {
                            CurrentRotation = -90;
                        }
                        else
                        {
                            CurrentRotation = 90;
                        }

                    }
                    return;

                }


            }
            #endregion

            //正前方
            if (Mathf.Abs(Mathf.Abs(pickGO.FindChild("p").position.x) - UnitDistanceHalfBigger) < 1)
            {

                // Pick on the ±x face with the drag keeping its z gives AxisZ. The sign comes from
                // which side the pick is on and whether the drag moved down in y.
                if (Mathf.Abs(dragGo.FindChild("p").position.z - pickGO.FindChild("p").position.z) < 1)//正方向
                {
                    CurrentAxis = AxisZ;
                    if (pickGO.FindChild("p").position.x > 0)
                    {
                        if (dragGo.FindChild("p").position.y < pickGO.FindChild("p").position.y)
                        {
                            CurrentRotation = 90;
                        }
                        else
                        {
                            CurrentRotation = -90;
                        }
                    }
                    else
                    {
                        if (dragGo.FindChild("p").position.y < pickGO.FindChild("p").position.y)
                        {
                            CurrentRotation = -90;
                        }
                        else
                        {
                            CurrentRotation = 90;
                        }


                    }
                    return;

                }


            }

            #region Z轴判断
            // This repeats the face test of the first block, so it is reached only when that
            // block's z match failed. A drag that keeps its x gives AxisX.
            if (Mathf.Abs(Mathf.Abs(pickGO.FindChild("p").position.y) - UnitDistanceHalfBigger) < 1)
            {

                if (Mathf.Abs(dragGo.FindChild("p").position.x - pickGO.FindChild("p").position.x) < 1)//正方向
                {
                    CurrentAxis = AxisX;
                    if (pickGO.FindChild("p").position.y > 0)
                    {
                        if (dragGo.FindChild("p").position.z < pickGO.FindChild("p").position.z)
                        {
                            CurrentRotation = 90;
                        }
                        else
                        {
                            CurrentRotation = -90;
                        }
                    }
                    else
                    {

                        if (dragGo.FindChild("p").position.z < pickGO.FindChild("p").position.z)
                        {
                            CurrentRotation = -90;
                        }
                        else
                        {
                            CurrentRotation = 90;
                        }

                    }
                    return;

                }


            }
            #endregion

            //右切面
            if (Mathf.Abs(Mathf.Abs(pickGO.FindChild("p").position.z) - UnitDistanceHalfBigger) < 1)
            {

                // Pick on the ±z face with the drag keeping its x gives AxisX. The sign comes from
                // the side and whether the drag moved up in y.
                if (Mathf.Abs(dragGo.FindChild("p").position.x - pickGO.FindChild("p").position.x) < 1)//正方向
                {
                    CurrentAxis = AxisX;
                    if (pickGO.FindChild("p").position.z > 0)
                    {
                        if (dragGo.FindChild("p").position.y > pickGO.FindChild("p").position.y)
                        {
                            CurrentRotation = 90;
                        }
                        else
                        {
                            CurrentRotation = -90;
                        }
                    }
                    else
                    {
                        if (dragGo.FindChild("p").position.y > pickGO.FindChild("p").position.y)
                        {
                            CurrentRotation = -90;
                        }
                        else
                        {
                            CurrentRotation = 90;
                        }


                    }
                    return;

                }


            }

            #region Y轴判断

            // Pick on the ±z face with the drag keeping its y gives AxisY. The sign comes from the
            // side and whether the drag moved up in x.
            if (Mathf.Abs(Mathf.Abs(pickGO.FindChild("p").position.z) - UnitDistanceHalfBigger) < 1)
            {

                if (Mathf.Abs(dragGo.FindChild("p").position.y - pickGO.FindChild("p").position.y) < 1)//正方向
                {
                    CurrentAxis = AxisY;
                    if (pickGO.FindChild("p").position.z > 0)
                    {
                        if (dragGo.FindChild("p").position.x > pickGO.FindChild("p").position.x)
                        {
                            CurrentRotation = 90;
                        }
                        else
                        {
                            CurrentRotation = -90;
                        }
                    }
                    else
                    {
                        if (dragGo.FindChild("p").position.x > pickGO.FindChild("p").position.x)
                        {
                            CurrentRotation = -90;
                        }
                        else
                        {
                            CurrentRotation = 90;
                        }


                    }
                    return;
                }
            }

            // The final case: pick on the ±x face with the drag keeping its y gives AxisY. If no
            // block matches, CurrentAxis and CurrentRotation keep their previous values.
            if (Mathf.Abs(Mathf.Abs(pickGO.FindChild("p").position.x) - UnitDistanceHalfBigger) < 1)
            {

                if (Mathf.Abs(dragGo.FindChild("p").position.y - pickGO.FindChild("p").position.y) < 1)//正方向
                {

                    CurrentAxis = AxisY;
                    if (pickGO.FindChild("p").position.x > 0)
                    {
                        if (dragGo.FindChild("p").position.z < pickGO.FindChild("p").position.z)
                        {
                            CurrentRotation = 90;
                        }
                        else
                        {
                            CurrentRotation = -90;
                        }
                    }
                    else
                    {
                        if (dragGo.FindChild("p").position.z < pickGO.FindChild("p").position.z)
                        {
                            CurrentRotation = -90;
                        }
                        else
                        {
                            CurrentRotation = 90;
                        }
                    }
                }
            }
            #endregion

        }


        #region 辅助

        /// <summary>
        /// 通过X轴坐标判定是否小于1/2,如果是,说明是不等切片,抛掉
        /// 如果拿到的不是整数块,恢复初始位置,需要我们之前的正确数据再抛一次
        /// </summary>
        bool AttachByX(GameObject corner)
        {
            // True when the corner's x lies within 5 of the rotating corner's x. With the rotating
            // corner at x = 33, a corner at x = 30 joins (3 < 5) but one at x = 10 does not.
            if (Mathf.Abs(CurrentRotatePart.transform.parent.position.x - corner.transform.position.x) < 5)
            {
                return true;
            }
            return false;
        }
        
		/// <summary>
		/// The same 5-unit test as AttachByX, applied to y.
		/// </summary>
		bool AttachByY(GameObject corner)
        {
            if (Mathf.Abs(CurrentRotatePart.transform.parent.position.y - corner.transform.position.y) < 5)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The same 5-unit test as AttachByX, applied to z.
        /// </summary>
        bool AttachByZ(GameObject corner)
        {
            if (Mathf.Abs(CurrentRotatePart.transform.parent.position.z - corner.transform.position.z) < 5)
            {
                return true;
            }
            return false;
        }

        #endregion



        #endregion

        #region 重写

        protected override void InitData()
        {
            // Touch release clears both flags, so the next touch starts a fresh pick.
            EasyTouch.On_TouchUp += (Gesture gesture) =>
                {
                    isPickOnce = false;
                    isDrag = false;
                };
            // Gives the base class the same pre-step function that the update lists use.
            calculateBeforeRotate = this.beforeRotate;
        }

        protected override void InitPathUpdate()
        {
        }

        /// <summary>
        /// When an init break was requested with a callback, it runs between MinusInitRotation and
        /// RaiseInitRotation (both empty here), clears the flag and queues nothing. When the index
        /// is past the end, it is reset and start is allowed. Otherwise the whole InitPathList is
        /// queued; each step detaches and is recorded in ActuallyInitPathList.
        /// </summary>
        protected override void DoNextInitPath()
        {
            if (isInitBreak && BreakInitCallBack != null)
            {
                MinusInitRotation();
                this.BreakInitCallBack();
                RaiseInitRotation();
                isInitBreak = false;
                return;
            }

            if (InitListIndex >= InitPathList.Count)
            {               //表示遍历完毕
                InitListIndex = 0;
                AllowStart();
            }
            else
            {
                var ud = StaticRotateUpdate.Instance.CreatUL(InitPathList, InitRotateSpeed) //方块自转不需要关键帧
                                .SetCalBeforeRotate(this.beforeRotate)
                                .SetEachRotateAction((roe) =>
                                {
                                    isRotating = true;
                                    PlaySelfTurnSoundEffect();
                                }, (dto) =>
                                {
                                    isRotating = false;
                                    DetachChildrens();
                                    mcRotateManager.ActuallyInitPathList.Add(dto);
                                })
                                .SetEdgeAction(() =>
                                {
                                    // The edge actions passed here are a call that turns the touch
                                    // effect off, followed by AllowStart.
                                    RequestSetTouchEffectAble(false);
                                }, AllowStart)


                                .Init();
                mcRotateManager.SaveRotateID(ud.ID);
            }
        }



        protected override void MinusInitRotation()
        {

        }

        protected override void RaiseInitRotation()
        {
        }

        protected override void InitCorner(string CornerName)
        {
        }


        /// <summary>
        /// OriSkin turns on every renderer gathered by InitMeshRenderList; NoOriSkin does nothing.
        /// </summary>
        protected override void InjectSkinAction()
        {
            SetTwoActionToSkinManager(OriSkin, NoOriSkin);
        }

        void OriSkin()
        {
            meshRenderers.ForEach((m) =>
            {
                m.enabled = (true);
            });
        }

        void NoOriSkin()
        {
        }

        List<MeshRenderer> meshRenderers = new List<MeshRenderer>();
        /// <summary>
        /// Rebuilt from scratch on each call. For corners whose key contains "top", "mid" or "bot",
        /// the MeshRenderer of every child named with "face" is collected.
        /// </summary>
        protected override void InitMeshRenderList()
        {
            meshRenderers.Clear();

            foreach (var corner in mcRotateManager.McRotateDictionary)
            {
                if (corner.Key.Contains("top") || corner.Key.Contains("mid") || corner.Key.Contains("bot"))
                {
                    int childCount = corner.Value.Corner.transform.childCount;
                    for (int i = 0; i < childCount; i++)
                    {
                        Transform t = corner.Value.Corner.transform.GetChild(i);
                        if (t.name.Contains("face"))
                        {
                            var meshRender = t.GetComponent<MeshRenderer>();

                            meshRenderers.Add(meshRender);

                        }
                    }
                }
            }


        }

        /// <summary>
        /// On touch down, highlights the touched piece's parent when the touch effect is on and the
        /// mask collider was not hit.
        /// </summary>
        protected override void OnTouchDown(Rycommon.Event.RyEventData eventData)
        {
            Gesture gesture = eventData.Data as Gesture;

            if (gesture != null && gesture.pickedObject != null && !gesture.pickedObject.name.Equals("cube_mask_collider") && isTouchEffectAbleOnCurrentRotate)
            {
                FindSonBaseMeshRednerer(gesture.pickedObject.transform.parent.gameObject);
            }
        }

        /// <summary>
        /// Called by the update list before each step. It re-parses the dto, attaches the layer,
        /// and returns an element that turns the rotating corner by the dto's rotation about
        /// CurrentAxis around CorePos.
        /// </summary>
        RotateElement beforeRotate(DtoPathOfMc dtoPathOfMc)
        {
            SetCurrRotate(dtoPathOfMc.CornerName, dtoPathOfMc.Rotation);

            AttachChildrens();

            RotateElement roe = new RotateElement(CurrentRotatePart.transform.parent.gameObject, dtoPathOfMc.Rotation, CurrentAxis, CorePos);

            return roe;
        }

        #endregion
        /// <summary>
        /// Refused while a turn runs; otherwise the dto is wrapped into a one-item list.
        /// </summary>
        public override bool RequestRotate(DtoPathOfMc dtoPathOfMc, Action onEachFinish = null, Action onWholeRotateFinish = null, int speed = 0)
        {

            if (isRotating)
            {
                return false;
            }

            var list = new List<DtoPathOfMc>() { dtoPathOfMc };
            return RequestRotate(list, onEachFinish, onWholeRotateFinish, speed);

        }

        /// <summary>
        /// A speed of 0 means RotateSpeed. After each step the pieces are detached, isRotating is
        /// cleared and onEachFinish runs; onWholeRotateFinish is given as the closing edge action.
        /// Returns true once queued, not when the turns complete.
        /// </summary>
        protected override bool RequestRotate(List<DtoPathOfMc> list, Action onEachFinish = null, Action onWholeRotateFinish = null, int speed = 0)
        {
            if (isRotating)
            {
                return false;
            }

            var ud = StaticRotateUpdate.Instance.CreatUL(list, speed == 0 ? RotateSpeed : speed)
                            .SetCalBeforeRotate(this.beforeRotate)
                            .SetEachRotateAction((re) =>
                            {
                                isRotating = true;
                            }, (dto) =>
                            {
                                DetachChildrens();
                                isRotating = false;
                                if (onEachFinish != null)
                                {
                                    onEachFinish();
                                }

                            })
                            .SetEdgeAction(null, () =>
                            {
                                if (onWholeRotateFinish != null)
                                {
                                    onWholeRotateFinish();
                                }

                            })
                            .Init();
            mcRotateManager.SaveRotateID(ud.ID);

            return true;
        }
    }
}
