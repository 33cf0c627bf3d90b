/*
 * Runs the main hub scene as a per-thread singleton. Once the scene root is loaded, InitCompleted
 * caches the floating labels, the camera angles from the camera table and a name-to-position map
 * of zoomable buildings, and starts the decorative tweens. While the scene is shown, swipe and
 * drag gestures orbit the main camera around the world origin. A long tap on a tagged building
 * starts a zoom that ZoomIn or ZoomOut, called every frame, plays out by changing the orthographic
 * size and sliding the scene root. The zoom flags are shared by the tap handler, the per-frame
 * steps and the orbit handler, so orbiting is refused until a zoom ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using Velmelor.Frame;
using Velmelor.Extend;
using Rycommon.Debug;
using Velmelor.Asset;
using Velmelor.Input;
using Rycommon.Event;
using Implement.Manager;
using Manager;
using Velmelor.LocalData;
using Velmelor.Scene;

/// <summary>
/// Plain holder of five world positions, one per entry; SceneMain hands its instance to
/// OnMainRotate subscribers.
/// </summary>
public class DetailPosition
{
    public Vector3 ClassicPos;
    public Vector3 DarePos;
    public Vector3 NotYetPos;
    public Vector3 VrRoomPos;
    public Vector3 FightPos;
    public DetailPosition()
    {

    }
    /// <summary>
    /// Arguments are stored by name, not in field order, so callers must pass fight third and
    /// notyet last.
    /// </summary>
    public DetailPosition(Vector3 classic, Vector3 dare, Vector3 fight, Vector3 vrroom, Vector3 notyet)
    {
        ClassicPos = classic;
        DarePos = dare;
        FightPos = fight;
        VrRoomPos = vrroom;
        NotYetPos = notyet;
    }
}

namespace Implement
{
    /// <summary>
    /// 场景主界面(魔方工坊)
    /// </summary>
    public sealed class SceneMain : RySceneBase
    {
        /// <summary>
        /// ThreadStatic gives each thread its own slot, so Instance builds a separate SceneMain the
        /// first time it is read on each thread.
        /// </summary>
        [ThreadStatic]
        private static SceneMain m_Instance;
        /// <summary>
        /// 魔方属性表
        /// </summary>
        private LD_McCameraTable mcCamera;
        /// <summary>
        /// 相机旋转值x坐标
        /// </summary>
        private float mX;
        /// <summary>
        /// 相机旋转值y坐标
        /// </summary>
        private float mY;
        /// <summary>
        /// 旋转值
        /// </summary>
        private Quaternion mRotation;
        /// <summary>
        /// 自由视角距离
        /// </summary>
        private float Distance;
        /// <summary>
        /// 经典模式cube物体
        /// </summary>
        private GameObject cube_classic;
        /// <summary>
        /// 挑战模式cube物体
        /// </summary>
        private GameObject cube_dare;
        private GameObject effect_gold_ball_main;
        /// <summary>
        /// 场景id+资源名
        /// </summary>
        public string IDAndAssestName;
        /// <summary>
        /// 瀑布纹理动画
        /// </summary>
        private Tweener anim_waterFall;
        private DetailPosition detailPosition;

        private GameObject classic_float_tip;
        private TextMesh text_classic_tip;
        private GameObject dare_float_tip;
        private TextMesh text_dare_tip;
        private GameObject notyet_float_tip;
        private TextMesh text_notyet_tip;
        private GameObject vrroom_float_tip;
        private TextMesh text_vrroom_tip;
        private GameObject fight_float_tip;
        private TextMesh text_fight_tip;

        /// <summary>
        /// Raised with detailPosition after init and after every orbit or zoom step; in ZoomIn and
        /// ZoomOut the labels are re-aimed only when this event has a subscriber.
        /// </summary>
        public event Action<DetailPosition> OnMainRotate;
        public bool IsInMain;

        private SceneMain()
            : base("scene_main", true)
        {

        }
        /// <summary>
        /// 实例
        /// </summary>
        public static SceneMain Instance
        {
            get
            {
                return m_Instance ?? (m_Instance = new SceneMain());
            }
        }
        public override ushort SceneID
        {
            get { return (ushort)global::Implement.SceneID.SCENE_MAIN; }
        }

        /// <summary>
        /// Runs once the scene root exists, which every Root.transform lookup below relies on;
        /// GetFloatTipObject must fill the label fields before the language event or ExcuteLookAt
        /// can use them.
        /// </summary>
        protected override void InitCompleted()
        {
            base.InitCompleted();
            effect_gold_ball_main = GameObject.Find("effect_gold_ball_main");
            effect_gold_ball_main.SetActive(false);
            rotateCent = Root.transform.position;
            // Resting root position that ZoomIn starts from and ZoomOut returns to.
            main_position = Root.transform.position;
            // Both handlers run every frame but return at once until a long tap sets isZoomInStart
            // or isZoomOutStart.
            RyAbsFrame.RyMonoAssist.EventUpdate += ZoomIn;
            RyAbsFrame.RyMonoAssist.EventUpdate += ZoomOut;
            RyAbsFrame.StaticIssueEvent(EventCode.View_EnterGame);

            List<LD_McCameraTable> list = RyLocalDataWrapper<LD_McCameraTable>.AllData;
            // The table must hold a row for this scene ID and asset name; Find returns null
            // otherwise and the next line throws.
            mcCamera = list.Find(e => e.SceneId == SceneID && e.McName == AssetName);
            // mX is later used as the Euler y angle (yaw) and mY as the Euler x angle (pitch), so
            // the table's rY goes to mX and rX to mY.
            mX = mcCamera.rY;
            mY = mcCamera.rX;
            // Orbit radius: RotateCamera places the camera at rotation * (0, 10, -500).
            Distance = 500;
            //跳转到详情
            EasyTouch.On_LongTap += ZoomTargetCheck;
            AddTweenMonoScript();
            RyAbsFrame.GetRyManager<McCameraManager>().InitLight();
            AnimWaterFall();

            if (OnMainRotate != null)
            {
                OnMainRotate(detailPosition);
            }
            GetFloatTipObject();
            //多语言
            RyAbsFrame.StaticWatchEvent(RyEventCode.App_Il8nChange, OnIl8nChange);
            InitZoomPositionDic();
        }

        /// <summary>
        /// Maps a building name to the world position of its "position_object", which
        /// ZoomTargetCheck reads as the zoom target. Objects tagged ZoomCameraChild are keyed by
        /// their parent's name and look one level higher; objects tagged ZoomCamera use their own
        /// name. The ContainsKey checks make the first entry for a name win. Positions are captured
        /// once per load, and CloseClean clears them.
        /// </summary>
        private void InitZoomPositionDic()
        {
            var zoomChildGos = GameObject.FindGameObjectsWithTag(TagType.ZoomCameraChild.ToString()).ToList();
            zoomChildGos.ForEach(item =>
            {
                if (!ZoomTargetPositionDic.ContainsKey(item.transform.parent.name))
                {
                    ZoomTargetPositionDic.Add(item.transform.parent.name, item.transform.parent.parent.FindChild("position_object").transform.position);
                }
            });
            var zoomGos = GameObject.FindGameObjectsWithTag(TagType.ZoomCamera.ToString()).ToList();
            zoomGos.ForEach(item =>
            {
                if (!ZoomTargetPositionDic.ContainsKey(item.name))
                {
                    ZoomTargetPositionDic.Add(item.name, item.transform.parent.FindChild("position_object").transform.position);
                }
            });
        }

        private void GetFloatTipObject()
        {
            // Paths are fixed relative to Root; a missing child throws when .gameObject or
            // GetComponent is reached.
            classic_float_tip = Root.transform.FindChild("float_tip/classic_float_tip").gameObject;
            dare_float_tip = Root.transform.FindChild("float_tip/dare_float_tip").gameObject;
            vrroom_float_tip = Root.transform.FindChild("float_tip/vrroom_float_tip").gameObject;
            notyet_float_tip = Root.transform.FindChild("float_tip/notyet_float_tip").gameObject;
            fight_float_tip = Root.transform.FindChild("ccj/top_platform/fight_float_tip").gameObject;
            
            text_classic_tip = classic_float_tip.transform.FindChild("text_classic_tip").GetComponent<TextMesh>();
            text_dare_tip = dare_float_tip.transform.FindChild("text_dare_tip").GetComponent<TextMesh>();
            text_vrroom_tip = vrroom_float_tip.transform.FindChild("text_vrroom_tip").GetComponent<TextMesh>();
            text_notyet_tip = notyet_float_tip.transform.FindChild("text_notyet_tip").GetComponent<TextMesh>();
            text_fight_tip = fight_float_tip.transform.FindChild("text_fight_tip").GetComponent<TextMesh>();

            // OnIl8nChange ignores its argument, so null is enough to fill the labels in the
            // current language right away.
            OnIl8nChange(null);
            ExcuteLookAt();
        }

        /// <summary>
        /// 执行面朝相机
        /// </summary>
        private void ExcuteLookAt()
        {
            // Turns each label's forward axis toward the main camera; this has to be repeated
            // after every camera move because the camera orbits and zooms.
            classic_float_tip.transform.LookAt(Camera.main.transform);
            dare_float_tip.transform.LookAt(Camera.main.transform);
            vrroom_float_tip.transform.LookAt(Camera.main.transform);
            notyet_float_tip.transform.LookAt(Camera.main.transform);
            fight_float_tip.transform.LookAt(Camera.main.transform);
        }

        private void OnIl8nChange(RyEventData eventData)
        {
            // Each label text comes from a fixed key through McUsing.GetIl8N; the same handler is
            // watched for App_Il8nChange, so labels follow language switches.
            text_classic_tip.text = McUsing.GetIl8N("经典教学");
            text_dare_tip.text = McUsing.GetIl8N("挑战升级");
            text_fight_tip.text = McUsing.GetIl8N("实时对战");
            text_vrroom_tip.text = McUsing.GetIl8N("虚拟时空");
            text_notyet_tip.text = McUsing.GetIl8N("魔方精灵");
        }

        private void AddTweenMonoScript()
        {
            tw_box_main_2 = Root.transform.FindChild("ccj/tw_box_main_2");
            tw_box_main_3 = Root.transform.FindChild("ccj/tw_box_main_3");
            top_platform = Root.transform.FindChild("ccj/top_platform");
            // tw_box_main_1 sits under top_platform, so its path goes through that node.
            tw_box_main_1 = Root.transform.FindChild("ccj/top_platform/tw_box_main_1");

            tw_box_main_1.gameObject.AddComponent<Tw_RandomRotate>();
            tw_box_main_2.gameObject.AddComponent<Tw_RandomRotate>();
            tw_box_main_3.gameObject.AddComponent<Tw_RandomRotate>();

            Tw_TopPlatform_main task = top_platform.gameObject.AddComponent<Tw_TopPlatform_main>();
            task.max = 0.42f;
            task.min = 0.35f;
        }

        private Transform tw_box_main_1;
        private Transform tw_box_main_2;
        private Transform tw_box_main_3;
        private Transform top_platform;

        protected override void AddEvent()
        {
            // Handlers are registered under this scene's ToString() key.
            EventModule.AddEvent((RyEventCode)EventCode.View_LeaveMain, Hide, ToString());
            EventModule.AddEvent((RyEventCode)EventCode.View_ReturnMain, Active, ToString());
            EventModule.AddEvent((RyEventCode)EventCode.Logic_SceneMain_SetFreeView, SetFreeView, ToString());
            EventModule.AddEvent(RyEventCode.App_ReturnInit, OnReturnInit, ToString());
            EventModule.AddEvent((RyEventCode)EventCode.RedPoint_FightUpdate, OnFightRedPointUpdate, ToString());
            // Each show subscribes the orbit handlers and sends Scene_In; each hide unsubscribes
            // them and sends Scene_Out.
            OnActive += AddCameraControl;
            OnActive += Enter;
            OnUntive += RemoveCameraControl;
            OnUntive += Out;
            // Hiding forces isZoomEnd back to true, so RotateCamera and ZoomTargetCheck are not
            // left blocked by a zoom that was running when the scene was hidden.
            OnUntive += () =>
            {
                isZoomEnd = true;
            };
        }

        /// <summary>
        /// 界面显示
        /// </summary>
        private void Enter()
        {
            // Builds the "<SceneID>,<AssetName>" string that Out later sends with Scene_Out, so
            // both events name the same scene.
            IDAndAssestName = SceneID + "," + AssetName;
            _CameraSettingInfo = new CameraSettingInfo((int)SceneID, AssetName, true);
            RyAbsFrame.StaticIssueEvent(EventCode.Scene_In, _CameraSettingInfo);
            this.ExIssueEvent(RyEventCode.Music_Play, "music_main");
            // On an activation before GetFloatTipObject has run, the label fields are still null,
            // so aiming is skipped.
            if (classic_float_tip != null)
            {
                ExcuteLookAt();
            }
        }

        /// <summary>
        /// 界面隐藏
        /// </summary>
        private void Out()
        {
            RyAbsFrame.StaticIssueEvent(EventCode.Scene_Out, IDAndAssestName);
        }

        protected override void CloseClean()
        {
            // Kill(false) stops the endless waterfall tween without jumping it to its end value.
            anim_waterFall.Kill(false);
            EventModule.RemoveEvent((RyEventCode)EventCode.Logic_SceneMain_SetFreeView, SetFreeView);
            EventModule.RemoveEvent(RyEventCode.App_Il8nChange, OnIl8nChange);
            EventModule.RemoveEvent((RyEventCode)EventCode.RedPoint_FightUpdate, OnFightRedPointUpdate);
            // Clearing lets InitZoomPositionDic refill the map on the next load; its ContainsKey
            // guard would otherwise keep the old positions.
            ZoomTargetPositionDic.Clear();
        }

        protected override void CloseCompleted()
        {

        }

        protected override void InitData()
        {

        }

        private bool IsAllowFreeView = true;

        private void SetFreeView(RyEventData eventData)
        {
            // eventData.Data must be a boxed bool; any other type makes the cast throw.
            IsAllowFreeView = (bool)eventData.Data;
        }

        /// <summary>
        /// 增加摄像机控制
        /// </summary>
        private void AddCameraControl()
        {
            // Swipe and drag drive the same orbit; because this is paired with RemoveCameraControl
            // through OnActive and OnUntive, each show adds one subscription and each hide removes
            // it.
            RyAbsFrame.GetRyModule<RyAbsInputModule>().On_Swipe += RotateCamera;
            RyAbsFrame.GetRyModule<RyAbsInputModule>().On_Drag += RotateCamera;
            RyDebuger.LogError("增加相机控制");
        }

        /// <summary>
        /// 移除摄像机控制
        /// </summary>
        private void RemoveCameraControl()
        {
            RyAbsFrame.GetRyModule<RyAbsInputModule>().On_Swipe -= RotateCamera;
            RyAbsFrame.GetRyModule<RyAbsInputModule>().On_Drag -= RotateCamera;
            RyDebuger.LogError("移除相机控制");
        }
        /// <summary>
        /// 检查当前z轴射线物体是否与ui重叠
        /// </summary>
        private bool isOverUi(Vector2 vector2)
        {
            if (uiCamera == null)
            {
                // Found by name on first use and cached; a camera named ui_camera_root must exist.
                uiCamera = Camera.allCameras.ToList().Find(c => c.name.Equals("ui_camera_root"));
            }
            Ray _TheRay = uiCamera.ScreenPointToRay(vector2);
            var raycasts = Physics.RaycastAll(_TheRay);
            // Any collider hit by the ray from the UI camera through the touch point counts as UI,
            // whatever object it belongs to.
            return raycasts.Length > 0;
        }

        private float SpeedX = 80f;
        private float SpeedY = 80f;
        private float MinLimitY = 10;
        private float MaxLimitY = 50;
        private Camera uiCamera;
        /// <summary>
        /// Building name to zoom destination; InitZoomPositionDic fills it and ZoomTargetCheck
        /// reads it.
        /// </summary>
        private Dictionary<string, Vector3> ZoomTargetPositionDic = new Dictionary<string, Vector3>();
        /// <summary>
        /// 摇晃实现
        /// </summary>
        private void RotateCamera(Gesture gesture)
        {
            // The view stays put for gestures over UI, while the main view is hidden, during a
            // zoom or during the guide.
            if (UICamera.isOverUI || isOverUi(gesture.position))
            {
                return;
            }
            if (ViewMain.Instance.ViewRoot == null || !ViewMain.Instance.ViewRoot.activeInHierarchy)
            {
                return;
            }
            if (!isZoomEnd)
            {
                return;
            }
            //引导中不允许移动视角
            if (RyApp.Status == RyAppStatus.Guide)
            {
                return;
            }
            if (IsAllowFreeView)
            {
                // The orbit reads the mouse axes, not the gesture's delta; each axis unit turns
                // the view by 80 * 0.02 = 1.6 degrees, so an X reading of 2 adds 3.2 degrees of
                // yaw.
                mX += Input.GetAxis("Mouse X") * SpeedX * 0.02f;
                mY -= Input.GetAxis("Mouse Y") * SpeedY * 0.02f;
                // Pitch is held between 10 and 50 degrees.
                mY = ClampAngle(mY, MinLimitY, MaxLimitY);
                mRotation = Quaternion.Euler(mY, mX, 0);
                Camera.main.transform.rotation = mRotation;
                // The camera circles the world origin: at pitch 30 and yaw 0, (0, 10, -500)
                // rotates to about (0, 258.7, -428), looking down 30 degrees.
                Vector3 position = mRotation * new Vector3(0.0f, 10, -Distance);
                Camera.main.transform.position = position;
                ExcuteLookAt();
                if (OnMainRotate != null)
                {
                    OnMainRotate(detailPosition);
                }
            }
        }

        private float ClampAngle(float angle, float min, float max)
        {
            // The angle is wrapped by one 360 step when it lies outside -360..360, then clamped;
            // with 10..50, -370 wraps to -10 and clamps to 10, while 30 passes unchanged.
            if (angle < -360F)
            {
                angle += 360F;
            }
            if (angle > 360F)
            {
                angle -= 360F;
            }
            return Mathf.Clamp(angle, min, max);
        }

        /// <summary>
        /// limit (15) is the orthographic size when zoomed in and cameraSize (50) the size when
        /// zoomed out, changed by zoomSpeed 1.4 per frame, so a full zoom takes 35 / 1.4 = 25
        /// frames. isZoomIn says whether the next valid tap zooms in, and isZoomEnd is false only
        /// while a zoom plays.
        /// </summary>
        private int limit = 15;
        private bool isZoomIn = true;
        private bool isZoomEnd = true;
        private float zoomSpeed = 1.4f;
        private float cameraSize = 50f;

        /// <summary>
        /// 可放大物体点击检测
        /// </summary>
        private void ZoomTargetCheck(Gesture gesture)
        {
            if (UICamera.isOverUI)
            {
                return;
            }
            GameObject go = EasyTouch.GetCurrentPickedObject(0);
            // Only the first picked object is checked, and only the two zoom tags go further.
            if (go == null || (go.tag != TagType.ZoomCamera.ToString() && go.tag != TagType.ZoomCameraChild.ToString()))
            { return; }

            if (!isZoomEnd)
            {
                return;
            }
            // When zoomed out, the tapped building becomes lastZoomGo and its stored position the
            // target, with a child-tagged part standing for its parent; a name missing from
            // ZoomTargetPositionDic throws KeyNotFoundException.
            if (isZoomIn)
            {
                isZoomInStart = true;
                isZoomEnd = false;
                if (go.tag.Equals(TagType.ZoomCamera.ToString()))
                {
                    lastZoomGo = go;
                    target_position = ZoomTargetPositionDic[go.name];
                }
                else if (go.tag.Equals(TagType.ZoomCameraChild.ToString()))
                {
                    target_position = ZoomTargetPositionDic[go.transform.parent.name];
                    lastZoomGo = go.transform.parent.gameObject;
                }
            }
            else
            {
                // When zoomed in, only a tap on the building already zoomed to, or one of its
                // child-tagged parts, starts the zoom back out.
                if (go.tag == TagType.ZoomCameraChild.ToString() && (go.transform.parent.gameObject != lastZoomGo))
                {
                    return;
                }
                else if (go.tag == TagType.ZoomCamera.ToString() && go != lastZoomGo)
                {
                    return;
                }
                if (isZoomIn)
                {
                    return;
                }
                if (!isZoomEnd)
                {
                    return;
                }
                isZoomOutStart = true;
            }
        }
        /// <summary>
        /// 放大/缩小是否完成
        /// </summary>
        public bool IsZoomEnd
        {
            get { return isZoomEnd; }
        }
        Vector3 rotateCent;//旋转中心点
        Vector3 main_position;//主界面初始位置
        Vector3 target_position;//视图放大目的地点
        private bool isZoomInStart = false;//视图放大开始否
        private bool isZoomOutStart = false;//视图缩小开始否

        /// <summary>
        /// Per-frame zoom-in step, idle until isZoomInStart is set. Each frame shrinks the size by
        /// 1.4 and moves Root from main_position toward (0,10,0) - target_position, which brings
        /// the target point to (0,10,0) when main_position is the origin.
        /// </summary>
        private void ZoomIn()
        {
            if (!isZoomInStart)
            {
                return;
            }
            if (Camera.main.orthographicSize > limit)
            {
                Camera.main.orthographicSize -= zoomSpeed;
                // t = 1 - (size - 15) / 1.4 / 25 runs from 0 to 1 as the size falls from 50 to 15;
                // the first frame gives size 48.6 and t = 1 - 33.6 / 35 = 0.04. Lerp clamps t, so
                // a step below 15 stays at the end point.
                Root.transform.position = Vector3.Lerp(main_position, new Vector3(0, 10, 0) - target_position, 1 - (Camera.main.orthographicSize - limit) / zoomSpeed / 25);
                if (OnMainRotate != null)
                {
                    ExcuteLookAt();
                    OnMainRotate(detailPosition);
                }
            }
            // Finishing makes the next tap zoom out and tells McSceneClickManager which building
            // is now zoomed.
            if (Camera.main.orthographicSize <= limit)
            {
                isZoomInStart = false;
                isZoomEnd = true;
                isZoomIn = false;
                RyAbsFrame.GetRyManager<McSceneClickManager>().SetZoomBuilding(lastZoomGo.name);
            }
        }

        /// <summary>
        /// Mirror of ZoomIn, started by isZoomOutStart: the size grows by 1.4 per frame up to 50
        /// while Root slides back to main_position.
        /// </summary>
        private void ZoomOut()
        {
            if (!isZoomOutStart)
            {
                return;
            }
            if (Camera.main.orthographicSize < cameraSize)
            {
                Camera.main.orthographicSize += zoomSpeed;
                // Here t = (size - 15) / 1.4 / 25 rises from 0 to 1; the first frame from size 15
                // gives 16.4 and t = 1.4 / 35 = 0.04.
                Root.transform.position = Vector3.Lerp(new Vector3(0, 10, 0) - target_position, main_position, (Camera.main.orthographicSize - limit) / zoomSpeed / 25);
                if (OnMainRotate != null)
                {
                    ExcuteLookAt();
                    OnMainRotate(detailPosition);
                }
            }
            // Finishing clears lastZoomGo and the manager's zoomed building, so the next tap zooms
            // in again.
            if (Camera.main.orthographicSize >= cameraSize)
            {
                isZoomOutStart = false;
                isZoomEnd = true;
                isZoomIn = true;
                lastZoomGo = null;
                RyAbsFrame.GetRyManager<McSceneClickManager>().SetZoomBuilding(null);
            }
        }
        /// <summary>
        /// 放大后的物体
        /// </summary>
        private GameObject lastZoomGo;

        private void OnLongTap()
        {
            GameObject go = EasyTouch.GetCurrentPickedObject(0);
            Debug.Log(go);
        }
        /// <summary>
        /// 重新初始化
        /// </summary>
        private void OnReturnInit(RyEventData eventData)
        {
            //重载初始值
            RyAbsFrame.GetRyData<McCameraData>().ReLoad();
            LD_McCameraTable temp = RyAbsFrame.GetRyData<McCameraData>().GetSingla((ushort)global::Implement.SceneID.SCENE_MAIN, AssetName);
            // A missing row leaves every field as it was; otherwise the angles, all four zoom
            // flags and the root position are reset, with Root at the origin.
            if (temp == null) return;
            mX = temp.rY;
            mY = temp.rX;
            //参数初始化
            isZoomIn = true;
            isZoomEnd = true;
            isZoomInStart = false;
            isZoomOutStart = false;
            Root.transform.position = new Vector3(0, 0, 0);
        }

        private void OnFightRedPointUpdate(RyEventData eventData)
        {
            FightManager _FightManager = RyAbsFrame.GetRyManager<FightManager>();

            // The gold ball effect is shown while either the accepter count or the sponsor count
            // is non-zero.
            var status = _FightManager.GetAccepterNum() != 0 ||
                         _FightManager.GetSponsorNum() != 0;
            effect_gold_ball_main.SetActive(status);
        }

        public void ReSetDataForCamera()
        {
            // Only the stored angles change; the camera takes them up on the next orbit gesture.
            LD_McCameraTable temp = RyAbsFrame.GetRyData<McCameraData>().GetSingla((ushort)global::Implement.SceneID.SCENE_MAIN, AssetName);
            mX = temp.rY;
            mY = temp.rX;
        }

        private void AnimWaterFall()
        {
            Transform trans = Root.transform.FindChild("building_dare/Box095");
            var materials = trans.GetComponent<MeshRenderer>().sharedMaterials;
            // The waterfall is the material named "sl" on Box095; editing a shared material
            // changes it for every renderer that uses it.
            Material material = materials.ToList().Find(m => m.name.Equals("sl"));
            material.mainTextureOffset = Vector2.zero;
            // The offset resets to zero, then scrolls to (0, 5) over 5 seconds, one unit per
            // second, linear and looping without end until CloseClean kills it.
            anim_waterFall = material.DOOffset(new Vector2(0, 5f), 5).SetLoops(-1).Play().SetEase(Ease.Linear);
        }

        /// <summary>
        /// Built in Enter and sent with Scene_In each time the scene is shown.
        /// </summary>
        public CameraSettingInfo _CameraSettingInfo;
    }
}
