/*
 * Drives the double-triangle puzzle's turns in the scene. Touch events pick a part, either a
 * single-letter corner part or a "face" part, and a drag sets the direction. Each turn becomes a
 * DtoPathOfMc queued on StaticRotateUpdate. Before each step, GetRotateElement resolves the part
 * and its "<name>v" center marker and moves every face and edge piece within 30 units of that
 * center under the part, so the pieces turn with it. The finish callbacks then move the pieces
 * back out and record the turn on mcRotateManager. Drag turns, the scramble init path, guide
 * turns, RequestRotate calls and the instant RotateAndRember/RotateNoRember paths all use this
 * attach, rotate and detach sequence.
 */
using System.Linq;
using static Com.Dorvilio.Model.McProtobufMessage;
using Velmelor;
using Velmelor.Extend;
using Velmelor.Frame;
using Rycommon.Event;
using UnityEngine;
using System.Collections.Generic;
using System;
using Rycommon.Debug;
using Implement.View;
using Rycommon;
using Share_mc;
using Mc.AbsBaseClass;

namespace Implement.Mc.AbsBaseClass
{
    /// <summary>
    /// Instance creates the object lazily into a thread-static field, so there is one instance per
    /// thread, and the private constructor leaves Instance as the only way to get it.
    /// </summary>
    public sealed class McDoubleTriangleCorner : AbsRotateCorner
    {
        //每次点击，对当前所有旋转几何体赋予一次碰撞事件，旋转完毕后再连接
        [ThreadStaticAttribute]
        private static McDoubleTriangleCorner _instance;

        //单例
        public static McDoubleTriangleCorner Instance { get { return _instance ?? (_instance = new McDoubleTriangleCorner()); } }


        private McDoubleTriangleCorner()
        {
        }

        //标记碰到
        private bool IsPickOnce = false;
        //标记拖动
        private bool IsDrag = false;

        // 面
        private GameObject faceA;
        private GameObject faceB;
        private GameObject faceC;
        private GameObject faceD;

        // 棱
        private GameObject lineAB;
        private GameObject lineAC;
        private GameObject lineAD;
        private GameObject lineBC;
        private GameObject lineBD;
        private GameObject lineCD;

        /// <summary>
        /// One-shot callback for the guide, set by GuideRotate. EachStepFinish invokes it after a
        /// finished turn only while RyApp.Status is Guide, then clears it.
        /// </summary>
        public Action GuideCallBack;

        protected override void InitCorner(string cornerName)
        {
            // Resolves the rotating part, then its axis marker, which is named after the part's
            // lowercase name plus "v" (part "A" uses "av"). If no marker is found, CurrentCenter
            // keeps its previous value.
            CurrentRotatePart = GetRotateObjectByName(cornerName);

            string cornerName_LowerCase=CurrentRotatePart.name.ToLower();
            string centerName =cornerName_LowerCase+"v";

            GameObject center = GetOtherObjectByName(centerName);
            if (center != null)
            {
                // 大三角
                CurrentCenter = center;
            }
        }

        //每次换角都会调用
        private void AllCalculate(Gesture gesture)
        {
            // Reset first, so every early return below leaves a rotation of 0, which OnDrag treats
            // as no turn yet.
            CurrentRotation = 0;

            GameObject currentPickedObject=gesture.GetCurrentPickedObject();
            if(currentPickedObject==null)
            {
                return;
            }
            // The hit collider sits one level below the piece wrapper, and the parent is the
            // object that carries the part's name.
            currentPickedObject = currentPickedObject.transform.parent.gameObject;

            // Only three combinations start a turn: a face part dragged onto a corner piece
            // switches the turn to that corner, a corner part dragged onto a face keeps the
            // corner, and a corner dragged onto itself keeps it. Anything else returns with
            // rotation still 0.
            if (CurrentRotatePart.name.Contains("face") && currentPickedObject.name.Length ==1)
            {
                //当前转动为面，滑动面或角块
                InitCorner(currentPickedObject.name);
            }
            else if (CurrentRotatePart.name.Length == 1 && currentPickedObject.name.Contains("face"))
            {
                //当前转动为角块，滑动面或角块
                InitCorner(CurrentRotatePart.name);
            }
            else if(CurrentRotatePart.name.Equals( currentPickedObject.name) && currentPickedObject.name.Length==1)
            {
                //单纯转动面
                InitCorner(CurrentRotatePart.name);
            }
            else
            {
                return;
            }



            // The center is projected to screen space so both drag points can be measured relative
            // to it.
            Vector3 thisCenterScreenPos = Camera.main.WorldToScreenPoint(this.CurrentCenter.transform.position);

            //这行计算叉积， 注意unity左是z正方向
            Vector3 tempCross = Vector3.Cross(gesture.startPosition
                                              - new Vector2(thisCenterScreenPos.x, thisCenterScreenPos.y),
                                              gesture.position - new Vector2(
                                                  thisCenterScreenPos.x,
                                                  thisCenterScreenPos.y));
            // The Vector2 operands widen to Vector3 with z 0, so z is the 2D cross product of the
            // start and current offsets, and its sign picks the direction. Example: center (0,0),
            // start (10,0), current (0,10) gives z = 10*10 - 0*0 = 100, so the rotation is -120. A
            // z of exactly 0 also yields -120.
            CurrentRotation = tempCross.z < 0 ? 120 : -120;

        }


        /// <summary>
        /// Needs InitData (which caches the ten pieces) and InitCorner (which sets CurrentCenter
        /// and CurrentRotatePart) to have run, because it reads those fields.
        /// </summary>
        public override void AttachChildrens()
        {
            SetParent(faceA);
            SetParent(faceB);
            SetParent(faceC);
            SetParent(faceD);
            SetParent(lineAB);
            SetParent(lineAC);
            SetParent(lineAD);
            SetParent(lineBC);
            SetParent(lineBD);
            SetParent(lineCD);
            if (isTouchEffectAbleOnCurrentRotate)
            {
                // The turning part itself is highlighted as well, not only the pieces attached to
                // it.
                FindSonBaseMeshRednerer(CurrentRotatePart);
            }
        }

        void SetParent(GameObject go)
        {
            // Pieces within 30 units of the axis marker belong to this turn. The piece's parent
            // wrapper is what gets moved, so the whole wrapper follows the rotation.
            if (Vector3.Distance(CurrentCenter.transform.position, go.transform.position) < 30.0f)
            {
                go.transform.parent.parent = CurrentRotatePart.transform;
                if (isTouchEffectAbleOnCurrentRotate)
                {
                    FindSonBaseMeshRednerer(go.transform.parent.gameObject);
                }
            }
        }

        
        //中断初始化旋转，暂停后执行回调
        public override void RequestBreakInit(bool isNeedToMoveIndex = true, Action callBack = null)
        {


            // A pause is only requested while an update list is running and play has not been
            // allowed yet. Otherwise the callback runs at once.
            if (mcRotateManager.isMcRotating && !mcRotateManager.IsAllowStart)
            {
                UpdateList uDL0 = mcRotateManager.GetCurrentUDL(-1);
                // The callback waits until the pause takes effect, and isRotating is cleared there
                // so that later RequestRotate calls are accepted again.
                uDL0.SetPauseAction(null, () =>
                {
                    isRotating = false;
                    RyDebuger.LogError("暂停！");
                    if (callBack != null)
                        callBack();
                });
                uDL0.Pause(isNeedToMoveIndex);
            }
            else
            {
                if (callBack != null)
                    callBack();
            }
        }

        //当前魔方方向需要准备的内容
        public override void BeforeFightInit()
        {

        }

        protected override void InitData()
        {
            // Caches the six edge and four face pieces that AttachChildrens reparents.
            lineAB = GetOtherObjectByName("lab");
            lineAC = GetOtherObjectByName("lac");
            lineAD = GetOtherObjectByName("lad");
            lineBC = GetOtherObjectByName("lbc");
            lineBD = GetOtherObjectByName("lbd");
            lineCD = GetOtherObjectByName("lcd");

            // 面
            faceA = GetOtherObjectByName("fa");
            faceB = GetOtherObjectByName("fb");
            faceC = GetOtherObjectByName("fc");
            faceD = GetOtherObjectByName("fd");

            // Registers GetRotateElement as the step that attaches pieces before each rotation.
            calculateBeforeRotate = GetRotateElement;
        }

        //获得魔方中心
        public override void SetSelfRotateCell()
        {
            mcRotateManager.CoreCell.SendGestrue();
        }

        //返回的不是眼前的对象，而是对象的最外层（因为要旋转），所以要加一层判断
        //碰撞开始事件，用来判断起始转面
        public override void OnPick(RyEventData eventData)
        {
            GameObject picked = eventData.Data as GameObject;

            // Only the first pick of a gesture is taken, and hits on "Empty_Collider" are ignored.
            // Both flags stay set until OnDrag starts a turn.
            if (picked != null && !IsPickOnce && !picked.name.Equals("Empty_Collider"))
            {
                CurrentRotatePart = picked.transform.parent.gameObject;
                IsPickOnce = true;
                IsDrag = true;
                FindSonBaseMeshRednerer(CurrentRotatePart);
            }
        }

        protected override void FindSonBaseMeshRednerer(GameObject go)
        {
            // A single-letter corner highlights its "<lowercase>_son_base" child, and a "face"
            // part highlights its "<name>_base" child. A name matches at most one branch, and any
            // other name adds nothing.
            if (isTouchEffectAbleOnCurrentRotate==false)
            {
                return;
            }
            //名字长度等于1，代表是角块，合并* ，和面
            if (go.name.Length == 1)
            {
                MeshRenderer mr = go.transform.FindChild(go.name.ToLower() + "_son_base").gameObject.GetComponent<MeshRenderer>();

                AddToMrListAndEffect(mr);
            }

            // 名字中包含face ，只转面时
            if (go.name.Contains("face"))
            {
                MeshRenderer mr = go.transform.FindChild(go.name + "_base").gameObject.GetComponent<MeshRenderer>();
                AddToMrListAndEffect(mr);
            }
        }

        //滑动开始事件，用来判断方向
        public override void OnDrag(RyEventData eventData)
        {
            if (IsDrag)
            {
                Gesture gesture = eventData.Data as Gesture;
                AllCalculate(gesture);


                // With nothing picked or an unsupported combination, the flags stay set, so later
                // drag events of the same gesture can still start the turn.
                if (CurrentRotation == 0)
                {
                    return;
                }

                IsDrag = false;
                IsPickOnce = false;
                CalculateBeforeUpdate();
            }

        }

        //确定旋转，发送消息，循环计时，旋转
        public override void CalculateBeforeUpdate()
        {
            // The turn is described by the part name and the ±120 angle. In an online fight the
            // same DTO is broadcast before it is animated locally.
            DtoPathOfMc dtoPathOfMc = DtoFactory.CreateDtoPathOfMc(CurrentRotatePart.name, CurrentRotation);
            //对战中发送拖动事件
            if (mcRotateManager.isOnSocketFight)
            {
                this.ExIssueEvent(EventCode.Logic_Mc_CurrentDrag_DtoPathOfMc, dtoPathOfMc);
            }

            List<DtoPathOfMc> list = new List<DtoPathOfMc>();
            list.Add(dtoPathOfMc);

            // Builds a one-step update list. The edge actions set isRotating for the whole run,
            // GetRotateElement attaches the pieces before the step, and EachStepFinish runs after
            // it.
            UpdateList updateList = RyMonoSingleton<StaticRotateUpdate>.Instance.CreatUL(list, RotateSpeed)
                .SetEdgeAction(() =>
            {
                isRotating = true;
            }, () =>
            {
                isRotating = false;
            }).SetCalBeforeRotate(GetRotateElement)
                .SetEachRotateAction((RotateElement roe) =>
            {
                PlayDragTurnSoundEffect();
                // A drag while the game is not started or is paused also starts play.
                if (mcRotateManager.IsAllowStart==false || mcRotateManager.IsAllPause ||mcRotateManager.isPausePlay )
                {
                    ViewPlayClassic.Instance.OnClickButtonStartPlaying();
                }
            }, EachStepFinish)
                .Init();
            mcRotateManager.SaveRotateID(updateList.ID);
        }


        //转面后的回调函数，包含需要赋角色数据时和不需要赋角色数据时的情况
        private void EachStepFinish(DtoPathOfMc dto)
        {
            // The rotation is recorded and the pieces are returned to their own parents before the
            // guide callback, the move event and the binding event run.
            mcRotateManager.AddRotationByName(dto);
            DetachChildrens();

            mcRotateManager.PathOfPlay_list.Add(dto);

            if (GuideCallBack != null && RyApp.Status == RyAppStatus.Guide)
            {
                GuideCallBack();
                GuideCallBack = null;
            }

            IssMoveEventAndJudge(dto);

            // A binding event runs after each finished step until it reports isNeedToClear, and
            // then the manager removes it.
            if (BindingEvent != null && !BindingEvent.isNeedToClear)
            {
                BindingEvent.Excute();
                if (BindingEvent.isNeedToClear)
                {
                    mcRotateManager.RemoveBinding();
                }
            }
        }

        //有角块时，解除角块和转轴角块绑定
        private void Detachildren()
        {
            // Returns every child of the current part to the part's parent, except its
            // "Outside_panel_" and "_son_" children, which undoes AttachChildrens for that one
            // part. The instant rotations use this.
            List<Transform> transformList = new List<Transform>();
            for (int i = 0; i < CurrentRotatePart.transform.childCount; i++)
            {
                Transform tr = CurrentRotatePart.transform.GetChild(i);
                if (!tr.name.Contains("Outside_panel_") && !tr.name.Contains("_son_"))
                {
                    transformList.Add(tr);
                }
            }

            transformList.ForEach((Transform s) =>
            {
                s.parent = CurrentRotatePart.transform.parent;
            });
            RecoveryOriMAfterTouchEffect();
        }

        //无角块时解除绑定
        public override void DetachChildrens()
        {
            // Sweeps every corner in the manager's dictionary, so it works without knowing which
            // part turned.
            List<Transform> transformList = new List<Transform>();

            //所有of魔方角
            Dictionary<string, CornerDetail> dic
                = mcRotateManager.McRotateDictionary;
            foreach (string key in dic.Keys)
            {
                Transform tr = dic[key].Corner.transform;
                for (int i = 0, children = tr.childCount; i < children; i++)
                {
                    Transform trSun = tr.GetChild(i);
                    // Panel and "_son_" children belong to the corner itself and stay attached.
                    if (!trSun.name.Contains("Outside_panel_") && !trSun.name.Contains("_son_"))
                    {
                        transformList.Add(trSun);
                    }
                }

                transformList.ForEach((Transform s) =>
                {
                    s.parent = tr.parent;
                });
                RecoveryOriMAfterTouchEffect();
            }

            RecoveryOriMAfterTouchEffect();
        }

        public override void ShowInitPath(int customRotateSpeed = 0)
        {
            base.ShowInitPath(customRotateSpeed);

            // The scramble starts right after the base setup.
            DoNextInitPath();
        }

        protected override void InitPathUpdate()
        { }
        //赋给指引用
        public Action GuideRestartCallBack
        {
            // The getter is private. DoNextInitPath runs this callback once, in place of
            // AllowStart, when the init run ends in Guide status.
            private get;
            set;
        }

        //旋转
        protected override void DoNextInitPath()
        {
            RyDebuger.LogError("进入下一初始化path");
            // A requested break takes priority: the break callback runs, the flag clears,
            // RaiseInitRotation is called and each corner's angle is logged, and no new run
            // starts.
            if (isInitBreak && BreakInitCallBack != null)
            {
                RyDebuger.LogError("这里中断了？？？");
                BreakInitCallBack();
                isInitBreak = false;
                RaiseInitRotation();
                foreach (CornerDetail item in mcRotateManager.McRotateDictionary.Values)
                {
                    RyDebuger.LogError(string.Format("{0}，角度{1}", item.Corner.name, item.Rotation));
                }

                return;
            }

            // An index at or past the end means nothing is left to play. For example, an empty
            // InitPathList with index 0 resets the index and allows play directly.
            if (InitListIndex >= InitPathList.Count)
            {
                InitListIndex = 0;

                AllowStart();

                RyAbsFrame.GetRyManager<McGuideManager>().TryStartGuide(ImplViewId.ViewPlayClassic.Literals);
                return;
            }

            // The whole InitPathList goes into one update list at InitRotateSpeed. Each finished
            // step is recorded on the manager and appended to ActuallyInitPathList.
            UpdateList updateList = RyMonoSingleton<StaticRotateUpdate>.Instance.CreatUL(InitPathList, InitRotateSpeed)
                .SetCalBeforeRotate(GetRotateElement)
                .SetEachRotateAction((RotateElement roe) =>
            {
                PlaySelfTurnSoundEffect();
                isRotating = true;
            },
            (DtoPathOfMc roe) =>
            {
                mcRotateManager.AddRotationByName(roe);
                DetachChildrens();

                mcRotateManager.ActuallyInitPathList.Add(roe);

            })
                .SetEdgeAction(() =>
                {
                    // Touch highlighting is switched off for the scramble.
                    RequestSetTouchEffectAble(false); ;
                }, () =>
            {
                mcRotateManager.isRotating = false;
       
                //赋给指引用
                if (GuideRestartCallBack != null && RyApp.Status == RyAppStatus.Guide)
                {
                    GuideRestartCallBack();
                    GuideRestartCallBack = null;
                }
                else
                {
                    AllowStart();
                }
                RyAbsFrame.GetRyManager<McGuideManager>().TryStartGuide(ImplViewId.ViewPlayClassic.Literals);
            }).Init();
            mcRotateManager.SaveRotateID(updateList.ID);
        }

        //当前旋转
        public override void RotateAndRember(DtoPathOfMc dtoPathOfMc)
        {
            InitCorner(dtoPathOfMc.CornerName);
            AttachChildrens();
            // Instant turn about CorePos, on the axis from CorePos to the center marker, followed
            // by a detach. Only this variant records the rotation on the manager.
            CurrentRotatePart.transform.RotateAround(CorePos, CurrentCenter.transform.position - CorePos, dtoPathOfMc.Rotation);
            Detachildren();
            mcRotateManager.AddRotationByName(dtoPathOfMc);
        }

        //程序内部 改变状态
        public override void RotateNoRember(DtoPathOfMc dtoPathOfMc)
        {
            InitCorner(dtoPathOfMc.CornerName);
            AttachChildrens();
            // Same instant turn, but the manager's rotation record is left unchanged.
            CurrentRotatePart.transform.RotateAround(CorePos, CurrentCenter.transform.position - CorePos, dtoPathOfMc.Rotation);
            Detachildren();
        }

        //取得一个旋转动作元素
        private RotateElement GetRotateElement(DtoPathOfMc pathOfMc)
        {
            InitCorner(pathOfMc.CornerName);
            AttachChildrens();
            // Attaching pieces here is a side effect, so every step in a list picks up the pieces
            // near its own axis. The axis and pivot match the instant turns.
            RotateElement rotateElement = new RotateElement(CurrentRotatePart, pathOfMc.Rotation,
 CurrentCenter.transform.position - CorePos, CorePos);
            return rotateElement;
        }

        public override bool RequestRotate(DtoPathOfMc dtoPathOfMc, Action onEachFinish = null,
            Action onWholeRotateFinish = null, int speed = 0)
        {
            // Refuses while a turn runs. The list overload checks the same flag again.
            if (isRotating)
            {
                return false;
            }

            List<DtoPathOfMc> list = new List<DtoPathOfMc>() { dtoPathOfMc };
            return RequestRotate(list, onEachFinish, onWholeRotateFinish, speed);
        }

        protected override bool RequestRotate(List<DtoPathOfMc> dtoPathOfMc, Action onEachFinish = null,
            Action onWholeRotateFinish = null, int speed = 0)
        {
            if (isRotating)
            {
                return false;
            }

            // A speed of 0 falls back to RotateSpeed. isRotating is cleared after each step, and
            // pieces are detached before onEachFinish runs.
            UpdateList updateList = RyMonoSingleton<StaticRotateUpdate>.Instance.CreatUL(dtoPathOfMc, speed == 0 ? RotateSpeed : speed)
                .SetCalBeforeRotate(GetRotateElement)
                .SetEachRotateAction((RotateElement re) =>
            {
                isRotating = true;
            }, (DtoPathOfMc dto) =>
            {
                isRotating = false;
                DetachChildrens();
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
            mcRotateManager.SaveRotateID(updateList.ID);

            return true;
        }

        protected override void OnTouchDown(RyEventData eventData)
        {
            Gesture gesture = eventData.Data as Gesture;

            if (gesture != null && gesture.pickedObject != null)
            {
                GameObject go = gesture.pickedObject.transform.parent.gameObject;

                // Highlights a piece only when its wrapper sits directly under McRoot, that is,
                // when AttachChildrens has not moved it under a rotating part.
                if (go.transform.parent.name.Equals(McRoot.name) && isTouchEffectAbleOnCurrentRotate)
                {
                    FindSonBaseMeshRednerer(go);
                }
            }
        }

        /// <summary>
        /// Turns part "C" in the direction of the guide's gesture and stores the callback as
        /// GuideCallBack for EachStepFinish. Nothing happens while a turn is running.
        /// </summary>
        public void GuideRotate(Gesture gesture, Action callback)
        {
            if (isRotating)
            {
                return;
            }
            GuideCallBack = callback;


            //指定旋转面：C
            this.CurrentRotatePart = GameObject.Find("C");

            
            InitCorner(this.CurrentRotatePart.name);

            // AllCalculate keeps "C" as the part only when the gesture's picked piece is "C"
            // itself or a face, and then sets the ±120 direction.
            AllCalculate(gesture);

            CalculateBeforeUpdate();
        }

    }
}
