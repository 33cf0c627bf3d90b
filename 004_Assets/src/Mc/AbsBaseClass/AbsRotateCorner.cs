/*
 * Base class for the rotation logic of one puzzle model. Most of its state is held on the shared
 * McRotateManager: the rotating flag, core, root and dictionaries. Init loads the touch material
 * and runs subclass data set-up. It then reads speeds from the part table, subscribes to touch
 * events and finally installs the subclass's rotate cell. Drag turns advance in RotateUpdate,
 * hooked to EventFixedUpdate, one degree per loop pass. When a turn ends, it is recorded,
 * announced and any pending binding event is run. Item show keeps cycling a random path and its
 * reverse through StaticRotateUpdate. While touched, the base mesh of a part is tinted with a
 * touch material and restored afterwards. CleanAllData resets state and removes the event
 * subscriptions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using static Com.Dorvilio.Model.McProtobufMessage;
using Implement;
using Implement.Mc.AbsBaseClass;
using Mc.AbsBaseClass;
using Newtonsoft.Json;
using Rycommon;
using Rycommon.Debug;
using Rycommon.Event;
using Velmelor.Extend;
using Velmelor.Frame;
using UnityEngine;
using RyDebuger = Rycommon.Debug.RyDebuger;

namespace Mc.AbsBaseClass
{
    public abstract class AbsRotateCorner : IRotateCorner
    {
        /// <summary>
        /// 转动速度
        /// </summary>
        protected int RotateSpeed;

        /// <summary>
        ///     当前转动角
        /// </summary>
        protected int LoopAngle;

        /// <summary>
        ///     循环变量
        /// </summary>
        protected int CurrentRotation;

        /// <summary>
        /// Fetched as a field initializer, so the manager must already be registered when a
        /// subclass is constructed.
        /// </summary>
        protected readonly McRotateManager mcRotateManager =
            RyAbsFrame.GetRyManager<McRotateManager>();
        /// <summary>
        /// 一定要有public set方法
        /// </summary>
        public GameObject CurrentRotatePart { get; set; }
        /// <summary>
        /// McRoot, Core, isRotating and RotateDictionary all proxy the manager, so every corner
        /// object that uses it sees the same values.
        /// </summary>
        protected GameObject McRoot
        {
            get { return mcRotateManager.McRoot; }
        }

        /// <summary>
        ///     初始化单个转块队列
        /// </summary>
        private List<DtoPathOfMc> _InitPathList = new List<DtoPathOfMc>();

        /// <summary>
        /// 在处理问题之前 事件绑定列表
        /// </summary>
        private UpdateList.BindingEvent _BindingEvent;

        /// <summary>
        ///     拓展反转使用的队列，反转开始位置
        /// </summary>
        protected int InitListIndex;

        /// <summary>
        /// Filled from the part table in AddEvent; ShowInitPath may override it.
        /// </summary>
        protected int InitRotateSpeed;
        protected Action BreakInitCallBack;
        protected bool isInitBreak;

        protected abstract void InitData();

        public abstract void SetSelfRotateCell();

        public abstract void OnPick(RyEventData eventData);

        public abstract void OnDrag(RyEventData eventData);

        public abstract void CalculateBeforeUpdate();

        protected abstract void InitPathUpdate();

        protected abstract void DoNextInitPath();

        protected abstract void InitCorner(string CornerName);

        public abstract void BeforeFightInit();

        public abstract bool RequestRotate(DtoPathOfMc dtoPathOfMc, Action onEachFinish = null,
            Action onWholeRotateFinish = null, int speed = 0);

        protected abstract bool RequestRotate(List<DtoPathOfMc> list, Action onEachFinish = null,
            Action onWholeRotateFinish = null, int speed = 0);

        /// <summary>
        ///     初始化单个转块队列
        /// </summary>
        public List<DtoPathOfMc> InitPathList
        {
            get { return _InitPathList; }
            set { _InitPathList = value; }
        }

        public GameObject CurrentCenter { get; set; }

        protected bool isRotating
        {
            get { return mcRotateManager.isRotating; }
            set { mcRotateManager.isRotating = value; }
        }

        protected Vector3 CorePos
        {
            get { return Core.transform.position; }
        }

        protected Dictionary<string, CornerDetail> RotateDictionary
        {
            get { return mcRotateManager.McRotateDictionary; }
        }

        public UpdateList.BindingEvent BindingEvent
        {
            get { return _BindingEvent; }
            set { _BindingEvent = value; }
        }

        protected GameObject Core
        {
            get { return mcRotateManager.Core; }
        }
        protected McEndLessManager mcEndLessManager;

        protected bool isInEndLessMode
        {
            get
            {
                // Fetched lazily on the first read and cached afterwards.
                if (mcEndLessManager == null)
                {
                    mcEndLessManager = RyAbsFrame.GetRyManager<McEndLessManager>();
                }
                return mcEndLessManager.isEnterEndLess;
            }
        }

        protected void SendEndLessModeAttachData(List<string> list, string axis)
        {
            // Outside endless mode the caller's list is emptied and no event is sent. Inside it,
            // the list is copied into the payload and the caller's list is left as is.
            if (!isInEndLessMode)
            {
                list.Clear();
                return;
            }
            PacketTData data = new PacketTData();
            List<string> attList = new List<string>();
            attList.AddRange(list);
            data.AddData("AttachDataList", attList);
            data.AddData("Axis", axis);
            this.ExIssueEvent(EventCode.Logic_ThrowAttachCornerData, data);
        }

        public virtual void RequestBreakInit(bool isNeedToMoveIndex = true, Action callBack = null)
        {
            // A pause is requested only while the manager reports rotating and start is not yet
            // allowed, that is, during the initial sequence. Otherwise callBack runs at once.
            if (mcRotateManager.isMcRotating && mcRotateManager.IsAllowStart == false)
            {
                UpdateList ud = mcRotateManager.GetCurrentUDL();
                ud.SetPauseAction(null, () =>
                {

                    //在这里继续初始化的处理
                    isRotating = false;
                    RyDebuger.LogError("暂停！");
                    if (callBack != null)
                    {
                        callBack();
                    }
                });
                ud.Pause(isNeedToMoveIndex);
            }
            else
            {
                if (callBack != null)
                {
                    callBack();
                }
            }
        }

        public void RecoverInit(Action callBack = null)
        {
        }

        //撤销转动
        protected virtual void MinusInitRotation()
        {
            // Records the inverse of each entry from InitListIndex onward. For example, an entry
            // with Rotation 90 at or after that index adds -90 for the same corner name.
            int count = InitPathList.Count;
            for (int i = InitListIndex; i < count; i++)
            {
                DtoPathOfMc tempRD =
                    DtoFactory.CreateDtoPathOfMc(
                        InitPathList[i].CornerName, -InitPathList[i].Rotation);
                mcRotateManager.AddRotationByName(tempRD);
                CheckIfOtherRember(tempRD);
            }
        }

        //拓展初始化
        protected virtual void RaiseInitRotation()
        {
            int count = InitPathList.Count;
            for (int i = InitListIndex; i < count; i++)
            {
                DtoPathOfMc tempRD = InitPathList[i];
                mcRotateManager.AddRotationByName(tempRD);
                CheckIfOtherRember(tempRD);
            }
            // Unlike MinusInitRotation, this sets the start index back to 0 after applying the
            // remaining entries unchanged.
            InitListIndex = 0;
        }

        private void AddEvent()
        {
            LD_McAllPartsTable mpt = mcRotateManager.GetSinglePart();
            // Speeds are read here, inside Init, so RotateUpdate and ShowInitPath use zero until
            // Init has run.
            InitRotateSpeed = mpt.InitRotateSpeed;
            RotateSpeed = mpt.RotateSpeed;
            // These four subscriptions are removed in CleanAllData.
            RyAbsFrame.StaticWatchEvent(EventCode.Logic_TouchDownRotatePart, OnTouchDown);
            RyAbsFrame.StaticWatchEvent(EventCode.Logic_SetTouchEffectAble, SetTouchEffectAble);
            RyAbsFrame.StaticWatchEvent(EventCode.Logic_TouchUpRotatePart, OnTouchUp);
            RyAbsFrame.StaticWatchEvent(EventCode.Logic_RequestBeginRotateBaseObjEffect, RequestBeginRotateBaseObjEffect);

        }

        protected void RequestSetTouchEffectAble(bool request)
        {
            // Switching the effect off while it is on first restores the tinted renderers'
            // original material.
            if (isTouchEffectAbleOnCurrentRotate && request == false)
            {
                RecoveryOriMAfterTouchEffect();
            }

            isTouchEffectAbleOnCurrentRotate = request;
        }

        private void SetTouchEffectAble(RyEventData eventData)
        {
            // The event payload must be a boxed bool, or the cast throws.
            bool isAble = (bool)eventData.Data;
            RequestSetTouchEffectAble(isAble);

        }

        protected virtual void InjectSkinAction()
        {
            SetTwoActionToSkinManager(null, null);
        }


        protected virtual void WatchExEvent()
        {
        }


        public virtual void AttachChildrens() { }

        public virtual void DetachChildrens() { }

        public void Init()
        {
            // Loads the touch material before anything can tint a renderer. SetSelfRotateCell runs
            // last, after events and skin actions are in place.
            InitData_Base();
            InitData();
            InitMeshRenderList();
            AddEvent();
            //处理皮肤逻辑

            InjectSkinAction();
            WatchExEvent();
            SetSelfRotateCell();
        }

        public void RemoveInitUpdate()
        {
            RyAbsFrame.RyMonoAssist.EventFixedUpdate -= InitPathUpdate;
        }

        private void InitData_Base()
        {
            TouchEffectMaterial = Resources.Load<Material>("Model/rebuild/Materials/touch_effect/touch_effect");
        }

        public virtual void RotateAndRember(DtoPathOfMc dtoPathOfMc)
        {
        }

        public virtual void CheckIfOtherRember(DtoPathOfMc dtoPathOfMc)
        {
        }

        public virtual void RotateNoRember(DtoPathOfMc dtoPathOfMc)
        {
        }


        public virtual void ExcuteCommand(string command, params object[] objects)
        {
            // This is the only command handled. objects[0] must be a PacketTData with the keys
            // Speed, List and OnShowFinish.
            if (command.Equals("CreatEndLessLevel"))
            {
                PacketTData data = objects[0] as PacketTData;
                int speed = data.GetData<int>("Speed");
                List<DtoPathOfMc> list = data.GetData<List<DtoPathOfMc>>("List");
                Action onShowFinish = data.GetData<Action>("OnShowFinish");
                RequestRotate(list, null, onShowFinish, speed);
            }
        }




        protected virtual void InitMeshRenderList()
        {

        }

        protected void IssMoveEventAndJudge(DtoPathOfMc dtoPathOfMc)
        {
            mcRotateManager.RequestCheckMcFinish();

            this.ExIssueEvent(EventCode.Logic_MagicCubeMoveStep, dtoPathOfMc);
        }
        protected void SetTwoActionToSkinManager(Action ori, Action noOri)
        {
            RyAbsFrame.GetRyManager<McSkinManager>().SetNoOriSkinAction(noOri);
            RyAbsFrame.GetRyManager<McSkinManager>().SetOriSkinAction(ori);
        }

        public virtual void RotateUpdate()
        {
            // Each fixed update turns the part by up to RotateSpeed degrees, one degree per pass.
            // With CurrentRotation -90 and RotateSpeed 3, dir is -1 and LoopAngle reaches -90
            // after 30 updates. The finish branch then runs. If CurrentRotation is 0, LoopAngle
            // equals it and the finish branch runs straight away.
            for (int i = 0; i < RotateSpeed; i++)
            {
                //比较循环角度与当前角度，如果相等就停止执行，同时转块要归0
                if (LoopAngle != CurrentRotation && CurrentRotation != 0)
                {
                    int dir = CurrentRotation / (Mathf.Abs(CurrentRotation));
                    // The turn axis points from the core to the current center, pivoting on the
                    // core.
                    CurrentRotatePart.transform.RotateAround(CorePos,
                                             (CurrentCenter.transform.position - CorePos), dir);
                    LoopAngle += dir;
                }
                else if (LoopAngle == CurrentRotation)
                {
                    // Unhooks itself first so no more degrees are applied. The play list and the
                    // manager rotation are recorded before CurrentRotation is reset, because both
                    // read it.
                    RyAbsFrame.RyMonoAssist.EventFixedUpdate -= RotateUpdate;
                    AddToPlayList();
                    mcRotateManager.AddRotationByName(CurrentRotatePart.name, CurrentRotation);
                    DtoPathOfMc dtoPathOfMc1 =
                        DtoFactory.CreateDtoPathOfMc(CurrentRotatePart.name, CurrentRotation);
                    isRotating = false;
                    LoopAngle = 0;
                    CurrentRotation = 0;
                    DetachChildrens();
                    // The guide callback fires only in guide status and is cleared, so it runs
                    // once.
                    if (McDoubleTriangleCorner.Instance.GuideCallBack != null && RyApp.Status == RyAppStatus.Guide)
                    {
                        McDoubleTriangleCorner.Instance.GuideCallBack();
                        McDoubleTriangleCorner.Instance.GuideCallBack = null;
                    }
                    IssMoveEventAndJudge(dtoPathOfMc1);
                    // A binding event marked for clearing is skipped. If running it marks it for
                    // clearing, the manager's binding is removed.
                    if (_BindingEvent != null)
                    {
                        if (!_BindingEvent.isNeedToClear)
                        {
                            _BindingEvent.Excute();
                            if (_BindingEvent.isNeedToClear)
                            {
                                mcRotateManager.RemoveBinding();
                            }
                        }
                    }
                    // Leaves the loop so the remaining passes of this update do not run.
                    return;
                }
            }
        }

        protected virtual void AddToPlayList()
        {
            mcRotateManager.PathOfPlay_list.Add(
                    DtoFactory.CreateDtoPathOfMc(CurrentRotatePart.name, CurrentRotation));
        }

        public virtual void ShowInitPath(int customRotateSpeed = 0)
        {
            if (customRotateSpeed != 0)
            {
                InitRotateSpeed = customRotateSpeed;
            }
            // The manager's custom speed is checked second, so it wins. With an argument of 5 and
            // a manager speed of 10, InitRotateSpeed becomes 10.
            if (mcRotateManager.CustomRotateSpeed != 0)
            {
                InitRotateSpeed = mcRotateManager.CustomRotateSpeed;
            }
        }

        //从McRotateUpdateManager中获取需要转动的块
        public virtual Dictionary<string, CornerDetail> InitRotatePartList(string desc)
        {
            // Names missing from McWholeDic are skipped. A name repeated in desc makes
            // Dictionary.Add throw.
            string[] nameArray = desc.Split(',');
            Dictionary<string, CornerDetail> tempDic = new Dictionary<string, CornerDetail>();
            nameArray.ToList().ForEach(s =>
            {
                if (mcRotateManager.McWholeDic.ContainsKey(s))
                {
                    tempDic.Add(s, new CornerDetail(mcRotateManager.McWholeDic[s], 0));
                }
            });
            return tempDic;
        }

        public virtual void RemoveRotateCell()
        {
            // With no core there is nothing to remove, and no error is logged.
            if (Core == null)
            {
                return;
            }
            CornerRotateCell cornerRotateCell = Core.GetComponent<CornerRotateCell>();
            if (cornerRotateCell == null)
            {
                RyDebuger.LogError("获取不到拖动脚本！无法移除");
                return;
            }
            cornerRotateCell.Remove();
        }

        protected void AllowStart()
        {
            // Logs the time elapsed since the manager's timeNow, then unlocks input and the touch
            // effect.
            RyDebuger.LogError(string.Format("初始化转动完成，用时：{0}", (DateTime.Now - mcRotateManager.timeNow)));
            isRotating = false;
            mcRotateManager.IsAllowStart = true;
            isTouchEffectAbleOnCurrentRotate = true;
        }

        protected void PlaySelfTurnSoundEffect()
        {
            McUsing.SendSoundEffect(this, "soundeffect_selfturn");
        }

        protected void PlayDragTurnSoundEffect()
        {
            McUsing.SendSoundEffect(this, "soundeffect_turn");
        }

        protected GameObject GetOtherObjectByName(string name)
        {
            return mcRotateManager.GetOtherObjectByName(name);
        }

        protected GameObject GetRotateObjectByName(string name)
        {
            return mcRotateManager.GetRotateObjectByName(name);
        }

        protected GameObject GetObjectByName(string name)
        {
            return mcRotateManager.GetObjectByName(name);
        }

        public virtual void CleanAllData()
        {
            // Renderers are cleared without restoring their material, and the saved original is
            // dropped.
            isRotating = false;
            LoopAngle = 0;
            CurrentCenter = null;
            CurrentRotatePart = null;
            CurrentRotation = 0;
            InitListIndex = 0;
            isTouchEffectAbleOnCurrentRotate = false;
            OriginalMaterialBeforeTouchEffect = null;
            RyAbsFrame.ExRemoveEvent(EventCode.Logic_TouchDownRotatePart, OnTouchDown);
            RyAbsFrame.ExRemoveEvent(EventCode.Logic_TouchUpRotatePart, OnTouchUp);
            RyAbsFrame.ExRemoveEvent(EventCode.Logic_SetTouchEffectAble, SetTouchEffectAble);
            RyAbsFrame.ExRemoveEvent(EventCode.Logic_RequestBeginRotateBaseObjEffect, RequestBeginRotateBaseObjEffect);
            MeshRendererList.Clear();
        }

        //初始化部件分块字典
        public virtual Dictionary<string, GameObject> InitPositionPartDic(string nameSp)
        {
            Dictionary<string, GameObject> tempDic = new Dictionary<string, GameObject>();
            nameSp.Split(',').ToList().ForEach(s =>
            {
                if (mcRotateManager.McWholeDic.ContainsKey(s))
                {
                    tempDic.Add(s, mcRotateManager.McWholeDic[s]);
                }
            });
            return tempDic;
        }

        //初始化face材质分块部分 眼部嘴部
        public virtual Dictionary<string, GameObject> InitFacePartDic(string nameSp)
        {
            Dictionary<string, GameObject> tempDic = new Dictionary<string, GameObject>();
            nameSp.Split(',').ToList().ForEach(s =>
            {
                if (mcRotateManager.McWholeDic.ContainsKey(s))
                {
                    // A repeated name in nameSp makes Add throw; the name is logged before the
                    // exception is rethrown.
                    try
                    {
                        tempDic.Add(s, mcRotateManager.McWholeDic[s]);
                    }
                    catch (Exception)
                    {
                        Debug.Log(s);
                        throw;
                    }
                }
            });
            return tempDic;
        }

        #region 新加的代码
        /// <summary>
        /// 前置条件处理策略
        /// </summary>
        public CalculateBeforeRotate calculateBeforeRotate { get; set; }


        /// <summary>
        /// 以前时候自转的方法，现在都是调用自己的id
        /// </summary>
        /// <param name="dtoPathOfMc"></param>
        /// <returns></returns>
        protected virtual RotateElement BeforeRotate_SelfTrun(DtoPathOfMc dtoPathOfMc)
        {
            // calculateBeforeRotate must be assigned first; invoking a null delegate throws.
            PlaySelfTurnSoundEffect();
            return calculateBeforeRotate(dtoPathOfMc);
        }

        /// <summary>
        /// 以前是拖拽时候调用的方法，现在调用自己的id方法
        /// </summary>
        /// <param name="dtoPathOfMc"></param>
        /// <returns></returns>
        protected virtual RotateElement BeforeRotate_DragTrun(DtoPathOfMc dtoPathOfMc)
        {
            PlayDragTurnSoundEffect();
            return calculateBeforeRotate(dtoPathOfMc);
        }



        public virtual void itemShow(List<DtoPathOfMc> randomPath)
        {
            // The reverse path is built with RotateNoRember passed as the callback.
            List<DtoPathOfMc> reversePath = McUsing.MakeReverseMcPath(randomPath, RotateNoRember);

            // Cleared so that a new call replaces both halves instead of colliding on Add.
            ItemShowPartDic.Clear();
            ItemShowPartDic.Add(ItemShowPart.RandomFront, randomPath);
            ItemShowPartDic.Add(ItemShowPart.RandomBack, reversePath);
            CurrentShowPart = ItemShowPart.RandomFront;
            //展示前回初始化
            ExcuteItemShowRotate();

        }

        private void ExcuteItemShowRotate()
        {
            this.ExIssueEvent(EventCode.Logic_ItemShowMcBeginRotate);
            RealExcuteItemShowRotate();
        }

        /// <summary>
        /// 道具展示时候的转动
        /// </summary>
        protected virtual void RealExcuteItemShowRotate()
        {
            // Item show plays at twice the drag speed, and the list ID is saved on the manager.
            UpdateList ul = RyMonoSingleton<StaticRotateUpdate>.Instance.CreatUL(ItemShowPartDic[CurrentShowPart], RotateSpeed * 2)
                .SetCalBeforeRotate(this.calculateBeforeRotate)
                .SetEachRotateAction(re => { isRotating = true; }, dto =>
                {
                    isRotating = false;
                    DetachChildrens();
                })
                .SetEdgeAction(null, NextPart)
                .Init();
            mcRotateManager.SaveRotateID(ul.ID);
        }

        protected void NextPart()
        {
            // RandomBack wraps to RandomFront; any other part moves to the next enum value.
            if (CurrentShowPart == ItemShowPart.RandomBack)
            {
                CurrentShowPart = ItemShowPart.RandomFront;
                RyDebuger.LogError("完成一圈，重新开始");
            }
            else
            {
                CurrentShowPart = CurrentShowPart + 1;
            }
            // Each finished list schedules the next after 1.5 seconds, so the show keeps cycling.
            RyAbsFrame.StaticStartCoroutine(WaitSecs());

        }

        private IEnumerator WaitSecs()
        {
            yield return new WaitForSeconds(1.5f);
            ExcuteItemShowRotate();
        }


        protected Dictionary<ItemShowPart, List<DtoPathOfMc>> ItemShowPartDic = new Dictionary<ItemShowPart, List<DtoPathOfMc>>();
        protected ItemShowPart CurrentShowPart;
        private List<MeshRenderer> MeshRendererList = new List<MeshRenderer>();
        #endregion

        #region 新加的触碰变色代码
        private Material TouchEffectMaterial;
        private Material OriginalMaterialBeforeTouchEffect;

        protected bool isTouchEffectAbleOnCurrentRotate { get; private set; }

        protected void RecoveryOriMAfterTouchEffect()
        {
            // Every tinted renderer gets the single material saved from the first one.
            MeshRendererList.ForEach(mr => { mr.material = OriginalMaterialBeforeTouchEffect; });
            MeshRendererList.Clear();
        }

        protected void AddToMrListAndEffect(MeshRenderer mr)
        {
            // Only non-null renderers not already listed are tinted, and only while the effect is
            // enabled.
            if ((MeshRendererList.Contains(mr) == false) && mr != null && isTouchEffectAbleOnCurrentRotate)
            {
                MeshRendererList.Add(mr);
                if (OriginalMaterialBeforeTouchEffect == null)
                {
                    // Only the first renderer's material is kept as the original. The "
                    // (Instance)" suffix is stripped from its name.
                    OriginalMaterialBeforeTouchEffect = mr.material;
                    OriginalMaterialBeforeTouchEffect.name = OriginalMaterialBeforeTouchEffect.name.Replace(" (Instance)", string.Empty);
                }
                mr.material = TouchEffectMaterial;
            }
        }

        protected virtual void FindSonBaseMeshRednerer(GameObject go)
        {
            if (isTouchEffectAbleOnCurrentRotate == false)
            {
                return;
            }
            // Looks for a direct child named "base"; a missing one is logged and skipped.
            Transform baseTrans = go.transform.FindChild("base");
            if (baseTrans == null)
            {
                Debug.LogError("物体【" + go.name + "】并没有base");
                return;
            }
            MeshRenderer mr = baseTrans.gameObject.GetComponent<MeshRenderer>();
            AddToMrListAndEffect(mr);
        }

        protected void FindSonBaseMeshRednerer(Transform t)
        {
            FindSonBaseMeshRednerer(t.gameObject);
        }

        protected virtual void OnTouchDown(RyEventData eventData)
        {
            Gesture ges = eventData.Data as Gesture;
            if (ges != null && ges.pickedObject != null)
            {
                // A touch re-enables the effect before the picked object's base mesh is looked up.
                isTouchEffectAbleOnCurrentRotate = true;
                FindSonBaseMeshRednerer(ges.pickedObject);
            }
        }

        protected virtual void OnTouchUp(RyEventData eventData)
        {
            // Restores materials only while the effect is enabled; the flag itself stays set.
            if (isTouchEffectAbleOnCurrentRotate)
            {
                RecoveryOriMAfterTouchEffect();
            }
        }

        private void RequestBeginRotateBaseObjEffect(RyEventData eventData)
        {
            isTouchEffectAbleOnCurrentRotate = true;
        }

        #endregion

        #region 错误回调
        private McWrongControlTipsData tipsData = RyAbsFrame.GetRyData<McWrongControlTipsData>();
        protected void WrongDragTips(string key)
        {
            // Tips appear only in Classisc levels, and a null or empty tip is not shown.
            if (mcRotateManager.LevelType != PassLevelType.Classisc)
            {
                return;
            }
            string content = tipsData.TryGetTip(mcRotateManager.McName, key);
            if (!content.IsNullOrEmpty())
            {
                this.ExIssueEvent(RyEventCode.View_CreateFloatTip, content);
            }
        }


        #endregion
    }
}
