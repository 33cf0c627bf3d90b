/*
 * Turns pieces of a puzzle with four corners by 120 degrees around reference corners looked up by
 * the names av, bv, cv and dv. Touch input flows from OnPick to OnDrag, where the state in
 * currentEffective moves from None to Pick to Execute. Along the way it settles which piece to
 * attach and which reference corner turns, and the drag direction sets the sign. Every rotation
 * (touch, initial path, RequestRotate, item show) calls TestRE, which reparents the moving pieces
 * under the reference corner, and each finished step moves them back with TestDetach. Animated
 * turns are queued on StaticRotateUpdate with their IDs saved on the manager, and a twin corner
 * such as A2 also records its turn under A.
 */
using static Com.Dorvilio.Model.McProtobufMessage;
using DG.Tweening;
using Velmelor.Extend;
using Velmelor.Frame;
using Rycommon.Debug;
using Rycommon.Event;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Implement.Mc.AbsBaseClass
{
    public sealed class McTripleTriangleCorner : AbsTriangleCorner
    {
        #region  单例
        /// <summary>
        /// The private constructor plus the ThreadStatic backing field give one lazily created
        /// instance per thread, reached only through Instance.
        /// </summary>
        private McTripleTriangleCorner() { }
        [ThreadStatic]
        private static McTripleTriangleCorner _instance;
        public static McTripleTriangleCorner Instance
        {
            get
            {
                return _instance ?? (_instance = new McTripleTriangleCorner());
            }
        }
        #endregion
        /// <summary>
        /// Maps corner names to reference corner objects; each reference is stored twice, e.g. "av"
        /// yields keys "A" and "A2" pointing to the same object, so a single corner and its twin
        /// turn around the same reference.
        /// </summary>
        private Dictionary<string, GameObject> ReferenceCornersDic = new Dictionary<string, GameObject>();

        private GameObject lineAB;
        private GameObject lineAC;
        private GameObject lineAD;
        private GameObject lineBC;
        private GameObject lineBD;
        private GameObject lineCD;
        public Action<List<Vector2>> CalculateRotation;
        public Action AttachChildren;

        /// <summary>
        /// 初始化referenceCorner
        /// </summary>
        /// <param name="referenceCornerName"></param>
        private void InitReferenceCorner(string referenceCornerName)
        {
            // Strips the "v" and upper-cases, so "av" becomes "A"; Add throws on an existing key,
            // which is why InitData clears the dictionary before rebuilding it.
            string cornerName = referenceCornerName.Replace("v",string.Empty).ToUpper();
            GameObject cornerGo = mcRotateManager.GetOtherObjectByName(referenceCornerName);
            ReferenceCornersDic.Add(cornerName, cornerGo);
            ReferenceCornersDic.Add(cornerName + "2", cornerGo);
        }

        protected override void OnTouchDown(RyEventData eventData)
        {
            //这里只关系和Base有关的Effect，所以只要盯着Base即可
            Gesture gesture = eventData.Data as Gesture;
            // Only touches whose picked object's grandparent is McRoot highlight anything, and
            // only while touch effects are enabled; the highlighted object is the picked object's
            // parent.
            if (gesture != null && gesture.pickedObject != null)
            {
                if (gesture.pickedObject.transform.parent.parent.name.Equals(McRoot.name) && isTouchEffectAbleOnCurrentRotate)
                {
                    FindSonBaseMeshRednerer(gesture.pickedObject.transform.parent.gameObject);
                }
            }
        }

        #region 测试方法
        GameObject pickGo = null;
        GameObject dragGo = null;
        GameObject AttachSignCorner = null;
        CurrentEffective currentEffective = CurrentEffective.None;
        private Vector3 CurrentAxis;
        private bool isDrag;

        /// <summary>
        /// 为了减少判断，规定初始操作一定为放置在Att,Bxx,Cxx,Dxx上的旋转（轴心，子集合）
        /// </summary>
        /// <param name="eventData"></param>
        void TestPick(RyEventData eventData)
        {
            GameObject go = eventData.Data as GameObject;
            // Picks are ignored during a rotation; the parent is used because the collider sits on
            // a child of the named piece.
            if (isRotating || go == null) return;
            go = go.transform.parent.gameObject;
            // Only the first pick of a gesture counts: once the state leaves None, later picks are
            // ignored until a finished rotation resets it.
            if (currentEffective == CurrentEffective.None)
            {
                // A one-letter name is a standalone corner, which can turn alone, so the state
                // jumps straight to Execute with its own reference corner as the part to rotate.
                if (go.name.Length == 1)//A,B,C,D就只有长度1，意味着这独立存在的Att,Blr,Cma,Dne
                {
                    pickGo = go;
                    AttachSignCorner = go;
                    CurrentRotatePart = ReferenceCornersDic[pickGo.name];
                    currentEffective = CurrentEffective.Execute;
                }
                else if (!go.name.Equals("Empty_Collider"))
                {
                    // Any other named piece (a twin such as "A2" or a "Line_" piece) is only
                    // remembered as Pick; TestDrag decides the rotation once the finger reaches a
                    // second piece.
                    pickGo = go;
                    currentEffective = CurrentEffective.Pick;//记录鼠标或手指最先拾取到的初始物体为Pick
                }
                if (pickGo != null) FindSonBaseMeshRednerer(pickGo);
            }
        }

        void TestDrag(RyEventData eventData)
        {
            Gesture gesture = eventData.Data as Gesture;
            GameObject go = gesture.GetCurrentPickedObject();
            // Dragging over nothing or over "Empty_Collider" leaves the state unchanged.
            if (go == null || go.name.Equals("Empty_Collider"))
            {
                return;
            }

            go = go.transform.parent.gameObject;
            // Pairing happens only while in Pick and only when the finger has moved onto a piece
            // other than the first one.
            if (currentEffective == CurrentEffective.Pick && !go.name.Equals(pickGo.name))
            {
                // Twin corner first, then an edge piece: the edge's son position must lie 24.49 ±
                // 5 (between 19.49 and 29.49) from the twin's reference corner, i.e. the edge must
                // belong to that corner; otherwise the gesture is cancelled.
                if (pickGo.name.Contains("2") && go.name.Contains("Line_"))
                {
                    float distance = Vector3.Distance(McUsing.GetSonP_Posstion(go),
                        ReferenceCornersDic[pickGo.name].transform.position);
                    if (Mathf.Abs(distance - 24.49f) < 5f)
                    {
                        AttachSignCorner = pickGo;
                        CurrentRotatePart = ReferenceCornersDic[pickGo.name];
                        currentEffective = CurrentEffective.Execute;
                    }
                    else
                    {
                        currentEffective = CurrentEffective.None;
                        RyDebuger.LogError(string.Format("先选中{0}，后触发{1},距离{2}，与额定距离23.6相差过远判断无效", pickGo.name, go.name, distance));
                        pickGo = null;
                    }
                }
                else if (pickGo.name.Contains(Line) && go.name.Length == 2 && go.name.Contains("2"))
                {
                    float distance = Vector3.Distance(McUsing.GetSonP_Posstion(pickGo),
                        ReferenceCornersDic[go.name].transform.position);
                    if (Mathf.Abs(distance - 24.49f) < 5f)
                    {
                        AttachSignCorner = go;
                        CurrentRotatePart = ReferenceCornersDic[go.name];
                        currentEffective = CurrentEffective.Execute;
                    }
                    else
                    {
                        currentEffective = CurrentEffective.None;
                        RyDebuger.LogError(string.Format("先选中{0}，后触发{1},距离{2}，与额定距离23.6相差过远判断无效", pickGo.name, go.name, distance));
                        pickGo = null;
                    }
                }
                else if (pickGo.name.Contains("2") && go.name.Length == 1)//注意参考物体
                {
                    AttachSignCorner = RotateDictionary[go.name + "2"].Corner;
                    CurrentRotatePart = ReferenceCornersDic[go.name];
                    currentEffective = CurrentEffective.Execute;
                }
            }


            // In Execute, the drag direction is taken from the screen position of the rotating
            // reference corner; the z of the cross product of start and current offsets gives the
            // turn sense, e.g. start (1,0) and current (0,1) give z = 1, so the rotation is -120,
            // while a negative z gives +120.
            if (currentEffective == CurrentEffective.Execute)
            {
                Vector3 ScreenCoordinate = Camera.main.WorldToScreenPoint(CurrentRotatePart.transform.position);
                Vector3 dir = Vector3.Cross(gesture.startPosition - new Vector2(ScreenCoordinate.x, ScreenCoordinate.y)
                    , gesture.position - new Vector2(ScreenCoordinate.x, ScreenCoordinate.y));
                CurrentRotation = dir.z < 0 ? 120 : -120;
                TestDoRotate();
            }
        }

        void TestAttach()
        {
            // A standalone corner moves alone: only it is parented under its reference corner and
            // highlighted.
            if (AttachSignCorner.name.Length == 1)//单独的
            {
                GameObject referenceCorner = ReferenceCornersDic[AttachSignCorner.name];
                AttachSignCorner.transform.parent = referenceCorner.transform;
                FindSonBaseMeshRednerer(AttachSignCorner);
            }
            else//冗余的
            {
                // A twin corner carries its base corner (the name without "2") plus every edge
                // piece whose son position is 24.49 ± 3 from the reference corner, so the whole
                // group turns with the reference.
                GameObject referenceCorner = ReferenceCornersDic[AttachSignCorner.name];
                AttachSignCorner.transform.parent = referenceCorner.transform;
                GameObject correspondCorner = mcRotateManager.McRotateDictionary[AttachSignCorner.name.Replace("2", string.Empty)].Corner;
                correspondCorner.transform.parent = referenceCorner.transform;
                FindSonBaseMeshRednerer(correspondCorner);
                List<GameObject> EdgeCorner = mcRotateManager.McRotateDictionary.Values.Select(value => value.Corner).Where(value => value.name.Contains("Line_") && Mathf.Abs(Vector3.Distance(McUsing.GetSonP_Posstion(value), referenceCorner.transform.position) - 24.49f) < 3f).ToList();
                EdgeCorner.ForEach((item) => {
                    item.transform.parent = referenceCorner.transform;
                    if (isTouchEffectAbleOnCurrentRotate)
                    {
                        FindSonBaseMeshRednerer(item);
                    }
                });
            }
        }

        void TestDetach()
        {
            // The first reference corner that has children is the one to empty; since the
            // dictionary holds each reference twice, either key may find it.
            GameObject temp = ReferenceCornersDic.Values.ToList().Find(value => value.transform.childCount > 0);
            if (temp == null)
            {
                RyDebuger.LogError("并没有东西需要Detach");
                return;
            }
            int tempchildrenNumber = temp.transform.childCount;
            // Children are copied into a list first because reparenting removes them from temp,
            // which would shift the indices of GetChild during the loop.
            List<Transform> tempTs = new List<Transform>();
            for (int j = 0; j < tempchildrenNumber; j++)
            {
                Transform childTemp = temp.transform.GetChild(j);
                tempTs.Add(childTemp);
            }
            tempTs.ForEach((item) =>
            {
                // Children go back to the reference corner's own parent, which undoes TestAttach,
                // then the touch highlight is restored.
                item.parent = temp.transform.parent;
            });
            RecoveryOriMAfterTouchEffect();
        }

        /// <summary>
        /// Turns a path entry into a RotateElement: it sets the attached corner, the reference
        /// corner to rotate, the angle and the axis, and attaches the moving pieces before the
        /// animation reads them.
        /// </summary>
        RotateElement TestRE(DtoPathOfMc dtoPathOfMc)
        {
            AttachSignCorner = mcRotateManager.McRotateDictionary[dtoPathOfMc.CornerName].Corner;
            CurrentRotatePart = ReferenceCornersDic[dtoPathOfMc.CornerName];
            CurrentRotation = dtoPathOfMc.Rotation;
            CurrentAxis = CurrentRotatePart.transform.position;
            TestAttach();
            return new RotateElement(CurrentRotatePart, CurrentRotation, CurrentAxis, CorePos);
        }

        private void TestDoRotate()
        {
            DtoPathOfMc dto = new DtoPathOfMc();
            dto.CornerName = AttachSignCorner.name;
            dto.Rotation = CurrentRotation;
            List<DtoPathOfMc> lis = new List<DtoPathOfMc>() { dto };
            // In a socket fight the drag move is also raised as an event before the local
            // animation starts.
            if (mcRotateManager.isOnSocketFight)
            {
                this.ExIssueEvent(EventCode.Logic_Mc_CurrentDrag_DtoPathOfMc, dto);
            }
            // Queues a one-entry rotation at speed 8, using TestRE to prepare it.
            UpdateList ul = RyMonoSingleton<StaticRotateUpdate>.Instance.CreatUL(lis, 8)
                 .SetCalBeforeRotate(TestRE)
                 .SetEachRotateAction((RotateElement re) =>
                 {
                     isRotating = true;
                     PlayDragTurnSoundEffect();
                 }, (DtoPathOfMc pathofmc) =>
                 {
                     // A drag starts play if play has not started or is paused.
                     if (!mcRotateManager.IsAllowStart || mcRotateManager.IsAllPause || mcRotateManager.isPausePlay)
                     {
                         ViewPlayClassic.Instance.OnClickButtonStartPlaying();
                     }
                     // On finish the rotation is recorded, appended to the played path and
                     // mirrored to the base corner for a twin; then the pieces are detached and
                     // the gesture state is reset so the next pick is accepted.
                     mcRotateManager.AddRotationByName(AttachSignCorner.name, CurrentRotation);
                     mcRotateManager.PathOfPlay_list.Add(dto);
                     CheckIfOtherRember(pathofmc);
                     TestDetach();
                     currentEffective = CurrentEffective.None;
                     isRotating = false;
                     IssMoveEventAndJudge(pathofmc);
                 })
                 .Init();
            mcRotateManager.SaveRotateID(ul.ID);
        }
        #endregion

        protected override void InitCorner(string CornerName)
        {
        }

        /// <summary>
        /// Maps a corner or its twin to its centre object, e.g. "A" and "A2" both give "av";
        /// Replace with null removes every "2".
        /// </summary>
        private GameObject AutoFindSelfCenter(string cornerName)
        {
            string selfCenterName = string.Empty;
            if (!cornerName.Contains("2"))
            {
                selfCenterName = cornerName.ToLower() + "v";
            }
            else
            {
                selfCenterName = cornerName.Replace("2", null).ToLower() + "v";
            }
            return GetOtherObjectByName(selfCenterName);
        }

        /// <summary>
        /// A twin corner's turn also moves its base corner, so its rotation is added under the base
        /// name; other names record nothing extra.
        /// </summary>
        public override void CheckIfOtherRember(DtoPathOfMc pathOfMc)
        {
            switch (pathOfMc.CornerName)
            {
                case "A2":
                    mcRotateManager.AddRotationByName("A", pathOfMc.Rotation);
                    break;
                case "B2":
                    mcRotateManager.AddRotationByName("B", pathOfMc.Rotation);
                    break;
                case "C2":
                    mcRotateManager.AddRotationByName("C", pathOfMc.Rotation);
                    break;
                case "D2":
                    mcRotateManager.AddRotationByName("D", pathOfMc.Rotation);
                    break;
            }
        }


        public override void OnPick(RyEventData eventData)
        {
            TestPick(eventData);
        }

        public override void OnDrag(RyEventData eventData)
        {
            TestDrag(eventData);
        }

        protected override void InitData()
        {
            // TestRE becomes the calculation step the base class uses before rotations, and the
            // four reference corners are rebuilt from scratch.
            calculateBeforeRotate = TestRE;
            ReferenceCornersDic.Clear();
            InitReferenceCorner("av");
            InitReferenceCorner("bv");
            InitReferenceCorner("cv");
            InitReferenceCorner("dv");
        }

        public override void SetSelfRotateCell()
        {
            mcRotateManager.CoreCell.SendGestrue();
        }

        public override void CalculateBeforeUpdate()
        {
        }

        /// <summary>
        /// Rotates at once without animation: TestRE attaches the group, RotateAround turns it
        /// about CorePos, then it is detached and the rotation recorded, including the twin's base
        /// corner.
        /// </summary>
        public override void RotateAndRember(DtoPathOfMc dtoPathOfMc)
        {
            TestRE(dtoPathOfMc);
            CurrentRotatePart.transform.RotateAround(CorePos, CurrentAxis, dtoPathOfMc.Rotation);
            Detachildren();
            mcRotateManager.AddRotationByName(dtoPathOfMc);
            CheckIfOtherRember(dtoPathOfMc);
        }

        /// <summary>
        /// Same instant rotation as RotateAndRember but nothing is recorded on the manager.
        /// </summary>
        public override void RotateNoRember(DtoPathOfMc dtoPathOfMc)
        {
            TestRE(dtoPathOfMc);
            CurrentRotatePart.transform.RotateAround(CorePos, CurrentAxis, dtoPathOfMc.Rotation);
            Detachildren();
        }

        public override void AttachChildrens()
        {
            TestAttach();
        }

        public override void DetachChildrens()
        {
            TestDetach();
        }

        private void Detachildren()//取消所有固定链接，并将自己恢复到N
        {
            TestDetach();
        }

        public override void ShowInitPath(int customRotateSpeed = 0)
        {
            base.ShowInitPath(customRotateSpeed);
            DoNextInitPath();
        }

        protected override void InitPathUpdate()
        {
        }

        protected override void DoNextInitPath()
        {
            // A pending break with a callback stops initialisation: the callback runs, the flag
            // resets and RaiseInitRotation is called instead of queuing more turns.
            if (isInitBreak && BreakInitCallBack != null)
            {
                RyDebuger.LogError("终止初始化");
                BreakInitCallBack();
                isInitBreak = false;
                RaiseInitRotation();
                return;
            }
            // When the index has passed the end of InitPathList it is reset to 0 and play is
            // allowed without queuing anything.
            if (InitListIndex >= InitPathList.Count)
            {
                InitListIndex = 0;
                AllowStart();
                return;
            }
            // The whole initial path is queued as one list at InitRotateSpeed; each finished step
            // records the rotation, detaches and is appended to ActuallyInitPathList, and the edge
            // actions switch touch effects off and later call AllowStart.
            UpdateList ul = RyMonoSingleton<StaticRotateUpdate>.Instance.CreatUL(InitPathList, InitRotateSpeed)
                  .SetCalBeforeRotate( (dto) =>
                  {
                      PlaySelfTurnSoundEffect();
                      RotateElement re = TestRE(dto);
                      return re;
                  })
                  .SetEachRotateAction((RotateElement roe) =>
                  {
                      isRotating = true;
                  }, (DtoPathOfMc dto) =>
                  {
                      mcRotateManager.AddRotationByName(dto);
                      CheckIfOtherRember(dto);
                      DetachChildrens();
                      isRotating = false;
                      mcRotateManager.ActuallyInitPathList.Add(dto);
                  })
                  .SetEdgeAction(()=>{
                      RequestSetTouchEffectAble(false);
                  },AllowStart)
                  .Init();
            mcRotateManager.SaveRotateID(ul.ID);
        }

        public override void BeforeFightInit()
        {
        }

        public override bool RequestRotate(DtoPathOfMc dtoPathOfMc, Action onEachFinish = null, Action onWholeRotateFinish = null, int speed = 0)
        {
            // Refused while a rotation runs; otherwise the single entry is wrapped in a list and
            // handled by the list overload.
            if (isRotating) return false;
            List<DtoPathOfMc> list = new List<DtoPathOfMc>() { dtoPathOfMc };
            return RequestRotate(list, onEachFinish, onWholeRotateFinish, speed);
        }

        protected override bool RequestRotate(List<DtoPathOfMc> list, Action onEachFinish = null, Action onWholeRotateFinish = null, int speed = 0)
        {
            if (isRotating) return false;
            // A speed of 0 falls back to RotateSpeed; unlike drag and initial-path turns, these
            // steps only detach and call back, they do not record rotations on the manager.
            UpdateList ul = RyMonoSingleton<StaticRotateUpdate>.Instance.CreatUL(list, speed == 0 ? RotateSpeed : speed)
                 .SetCalBeforeRotate(TestRE)
                 .SetEachRotateAction((RotateElement re) =>
                 {
                     isRotating = true;
                 }, (DtoPathOfMc dto) =>
                 {
                     isRotating = false;
                     DetachChildrens();
                     if (onEachFinish != null) onEachFinish();
                 })
                 .SetEdgeAction(null, ()=> { if (onWholeRotateFinish != null) onWholeRotateFinish(); })
                 .Init();
            mcRotateManager.SaveRotateID(ul.ID);
            return true;
        }

        protected override void FindSonBaseMeshRednerer(GameObject go)
        {
            if (!isTouchEffectAbleOnCurrentRotate)
            {
                return;
            }
            // Corner names of one or two characters map to a child named after the lower-cased
            // name, e.g. "A2" to "a2_son_base".
            if (go.name.Length == 1 || go.name.Length == 2)
            {
                MeshRenderer mr = go.transform.FindChild(go.name.ToLower() + "_son_base").gameObject.GetComponent<MeshRenderer>();
                AddToMrListAndEffect(mr);
            }
            if (go.name.Contains("Line_"))
            {
                // Edge names take the two letters after "Line_", e.g. "Line_AB" gives
                // "ab_son_base".
                string sonBaseName = go.name.Substring(5, 2).ToLower() + "_son_base";
                MeshRenderer mr = go.transform.FindChild(sonBaseName).gameObject.GetComponent<MeshRenderer>();
                AddToMrListAndEffect(mr);
            }
        }
        #region ShowMcCard
        public GameObject GetCurrentROtate
        {
            get
            {
                return CurrentRotatePart;
            }
        }
        public Vector3 GetAxis
        {
            get
            {
                // Direction from CorePos to the current centre, used as the rotation axis when
                // showing a card.
                return CurrentCenter.transform.position - CorePos;
            }
        }
        public Vector3 GetPoint
        {
            get
            {
                return CorePos;
            }
        }
        #endregion
        /// <summary>
        /// 初始化四个物体，并attach上去，为ShowMcCard准备
        /// </summary>
        /// <param name="cornerName"></param>
        public void initcorner(string cornerName)
        {
            // InitCorner is empty here, so this only invokes the AttachChildren action, which must
            // be assigned before the call.
            InitCorner(cornerName);
            AttachChildren();
        }

        protected override void RealExcuteItemShowRotate()
        {
            // Plays the selected show part's path at twice RotateSpeed, detaching after each step
            // and calling NextPart when the list ends.
            UpdateList ul = RyMonoSingleton<StaticRotateUpdate>.Instance.CreatUL(ItemShowPartDic[CurrentShowPart], RotateSpeed * 2)
                .SetCalBeforeRotate(TestRE)
                .SetEachRotateAction((RotateElement re) => {
                    isRotating = true;
                },(DtoPathOfMc dto) => {
                    isRotating = false;
                    DetachChildrens();
                })
                .SetEdgeAction(null,NextPart)
                .Init();
            mcRotateManager.SaveRotateID(ul.ID);
        }
    }
}
