/*
 * Base for scenes that let a swipe orbit the view around a model. Swipe start records the pointer,
 * and each swipe step turns the pointer's movement into a rotation axis and an angle. The camera
 * then rotates around a pivot, or the visual manager rotates its empty parent instead. A
 * constructor flag selects snapping mode, in which the swipe direction is first matched to one of
 * 24 angle areas and bent toward that area's standard direction. AddEvent hooks camera control to
 * the scene's create and close callbacks; subclasses that override AddEvent subscribe and
 * unsubscribe themselves. Load turns the scene's event payload into an asset load request.
 */
using UnityEngine;
using Velmelor.Asset;
using Rycommon.Event;
using Velmelor.Extend;
using Velmelor.Frame;
using Implement;
using DG.Tweening;
using System.Collections.Generic;
using Velmelor.Input;
using System;
using System.Linq;
namespace Implement
{
    public abstract class SceneFreeView : Velmelor.Scene.RySceneBase
    {
        /// <summary>
        /// isStandardAeraAngle chooses the snapping path in RotateDistribution; the area table
        /// itself is only built later, by AddEvent through MakeStandardAngleAeraDic.
        /// </summary>
        protected SceneFreeView(string assetName, bool isCache = false, bool isStandardAeraAngle = false)
            : base(assetName, isCache)
        {
            isStandardAngle = isStandardAeraAngle;
        }

        private McSelectMcManager mcSelectMcManager;
        protected McVisualManager mcVisualManager;

        /// <summary>
        /// Managers are fetched before any swipe can arrive, since both rotation paths read
        /// mcVisualManager; the input subscriptions wait until the scene is created and are dropped
        /// on close.
        /// </summary>
        protected override void AddEvent()
        {

            GetManager();
            MakeStandardAngleAeraDic();

            OnCreate += this.AddCameraControl;
            OnClose += this.RemoveCameraControl;
        }
        /// <summary>
        /// Must run before the first snapped swipe, because TestRotateView searches the area table,
        /// which stays empty until MakeDic fills it.
        /// </summary>
        protected void MakeStandardAngleAeraDic()
        {
            if (isStandardAngle)
            {
                MakeDic();
            }
        }
        protected void GetManager()
        {
            mcVisualManager = RyAbsFrame.GetRyManager<McVisualManager>();
            mcSelectMcManager = RyAbsFrame.GetRyManager<McSelectMcManager>();
        }

        /// <summary>
        /// Each call adds one more handler to each input event, so every call needs a matching
        /// RemoveCameraControl.
        /// </summary>
        protected void AddCameraControl()
        {
            RyAbsFrame.GetRyModule<RyAbsInputModule>().On_Swipe += RotateDistribution;
            RyAbsFrame.GetRyModule<RyAbsInputModule>().On_SwipeStart += OnSwipeStart;
        }
        protected void RemoveCameraControl()
        {
            RyAbsFrame.GetRyModule<RyAbsInputModule>().On_Swipe -= RotateDistribution;
            RyAbsFrame.GetRyModule<RyAbsInputModule>().On_SwipeStart -= OnSwipeStart;
        }
        /// <summary>
        /// Pointer position at the last rotation step; each step's angle is the distance from here
        /// to the current pointer, so it is reset on swipe start and after every applied step.
        /// </summary>
        protected Vector2 mouseBP;
        /// <summary>
        /// Degrees per pixel of pointer travel: a 50-pixel move between steps rotates by 50 × 0.2 =
        /// 10 degrees.
        /// </summary>
        protected float SpeedX = 0.2f;
        protected bool isAllowFreeView = true;
        private Quaternion mRotation;
        private Vector3 mScreenPoint;
        private Vector3 mOffset;
        private bool IsViewPlay;
        private bool IsMcSelect;
        /// <summary>
        /// When true, swipes still rotate the view while the pointer is over NGUI UI; when false
        /// those steps are ignored.
        /// </summary>
        protected bool isBanOverUi;
        Vector2 cen = new Vector2(Screen.width / 2f, Screen.height / 2f);
        /// <summary>
        /// Chooses the snapped or the free rotation for each swipe step, based on the mode set in
        /// the constructor or by MakeDic.
        /// </summary>
        protected virtual void RotateDistribution(Gesture gesture)
        {
            if (isStandardAngle)
            {
                TestRotateView(gesture);

            }
            else
            {
                RotateCamera(gesture);

            }
        }
        /// <summary>
        /// A step is dropped when the subclass forbids rotation, when over UI without the ban flag,
        /// during the guide status, when free view is off, or when the pointer did not move.
        /// </summary>
        protected virtual void RotateCamera(Gesture gesture)
        {

            if (!JudgeAllowRotateView(gesture))
            {
                return;
            }
            if (UICamera.isOverUI&&!isBanOverUi)
            {
                return;
            }
            if (RyApp.Status == RyAppStatus.Guide || !isAllowFreeView)
            {
                return;
            }
            if (gesture.deltaPosition == new Vector2(0, 0))
            {
                return;
            }
            // The pivot is the object named "corep" if present, else the world origin.
            GameObject core = GameObject.Find("corep");
            Vector3 center = Vector3.zero;
            if (core != null)
            {
                center = core.transform.position;
            }
            // Both world points come from screen positions around the projection of the world
            // origin, one shifted by the swipe delta; their cross product is the axis, so the drag
            // direction sets the axis while pointer travel sets the amount.
            Vector3 corimid = Camera.main.WorldToScreenPoint(Vector3.zero);
            var cross = Vector3.Cross(
                Camera.main.ScreenToWorldPoint(new Vector2(corimid.x + gesture.deltaPosition.x, corimid.y + gesture.deltaPosition.y)),
                Camera.main.ScreenToWorldPoint(new Vector2(corimid.x, corimid.y)));
            //𝑎×𝑏=(𝑎₂𝑏₃−𝑎₃𝑏₂,𝑎₃𝑏₁−𝑎₁𝑏₃,𝑎₁𝑏₂−𝑎₂𝑏₁)

            if (!mcVisualManager.isEmptyParentMode)
            {
                // Plain mode orbits the camera itself around the pivot; empty-parent mode hands
                // only the axis and angle to the visual manager, without the pivot.
                Camera.main.transform.RotateAround(center, cross, Vector2.Distance(mouseBP, Input.mousePosition) * SpeedX);
            }
            else
            {
                mcVisualManager.RequestEmptyParentRotateAround(cross, Vector2.Distance(mouseBP, Input.mousePosition) * SpeedX);
            }
            OnMoving();
            mouseBP = Input.mousePosition;
        }
        /// <summary>
        /// Default allows every swipe; overrides veto both swipe start and each rotation step.
        /// </summary>
        protected virtual bool JudgeAllowRotateView(Gesture gesture)
        {
            return true;
        }
        /// <summary>
        /// Hook called after each applied rotation step, not after dropped ones.
        /// </summary>
        protected virtual void OnMoving()
        {
        }
        /// <summary>
        /// Resets the reference point so the first step of a new swipe does not include the jump
        /// from where the previous swipe ended.
        /// </summary>
        private void OnSwipeStart(Gesture gesture)
        {
            if (!JudgeAllowRotateView(gesture))
            {
                return;
            }

            mouseBP = Input.mousePosition;
            OnSwipeStart_Action();

        }
        protected virtual void OnSwipeStart_Action()
        {
        }
        float ClampAngle(float angle, float min, float max)
        {
            if (angle < -360F) angle += 360F; if (angle > 360F) angle -= 360F;
            return Mathf.Clamp(angle, min, max);
        }

        /// <summary>
        /// When the payload is an event carrying level data, its McAssetName replaces the
        /// constructor's asset name; the request uses that name for both asset and bundle and
        /// completes through LoadCallback.
        /// </summary>
        protected override void Load()
        {
            RyEventData eventData = Data as RyEventData;
            if (eventData != null)
            {
                McLevelDataInfo data = eventData.GetEventData<McLevelDataInfo>();
                this.AssetName = data.McAssetName;
            }
            RyAssetRequest request = new RyAssetRequest(RyAssetType.Scene, AssetName, AssetName, LoadCallback);
            EventModule.HandleEvent(RyEventCode.Asset_Load, null, this, request);
        }
        float StandardAngle;
        bool isStandardAngle;
        /// <summary>
        /// 24 areas of 15 degrees each cover the full circle.
        /// </summary>
        protected const int StandardAeraNums = 24;
        /// <summary>
        /// Keyed by area index 0 to 23, filled by MakeDic.
        /// </summary>
        readonly Dictionary<int, StandendAngleAera> standendAngleAerasDic = new Dictionary<int, StandendAngleAera>();
        /// <summary>
        /// Same gates and pivot as RotateCamera, but the swipe direction is snapped before the axis
        /// is computed.
        /// </summary>
        void TestRotateView(Gesture gesture)
        {
            if (!JudgeAllowRotateView(gesture))
            {
                return;
            }

            if (UICamera.isOverUI && !isBanOverUi)
            {
                return;
            }
            if (RyApp.Status == RyAppStatus.Guide || !isAllowFreeView)
            {
                return;
            }
            if (gesture.deltaPosition == new Vector2(0, 0))
            {
                return;
            }
            GameObject core = GameObject.Find("corep");
            Vector3 center = Vector3.zero;
            if (core != null)
            {
                center = core.transform.position;
            }
            Vector3 corimid = Camera.main.WorldToScreenPoint(Vector3.zero);

            // Swipe direction in degrees, moved from (-180, 180] into [0, 360): a delta of (-1,
            // -1) gives -135, then 225.
            float angle = (float)(Mathf.Atan2(gesture.deltaPosition.y, gesture.deltaPosition.x) * (180 / Math.PI));
            if (angle < 0)
                angle = (angle + 360) % 360;
            // Area bounds are inclusive on both sides, so an angle such as 22.5 lies in two areas
            // and the first one enumerated wins.
            var area = standendAngleAerasDic.Values.First((t) => { return t.JudgeIsInAera(angle); });
            if (area == null)
            {
                return;
            }

            // Keeps the horizontal delta and rebuilds the vertical one from the area's standard
            // angle: a delta of (-4, -5) points at about 231 degrees, in area 15 (217.5 to 232.5)
            // with standard angle 225, and tan 225 is 1, so it becomes (-4, -4). Areas holding 0,
            // 90, 180 or 270 keep the raw vertical delta, since tan is unbounded at 90 and 270.
            var targetY = area.IsAxis ? (gesture.deltaPosition.y) : (gesture.deltaPosition.x * Mathf.Tan(area.StandendAngle * Mathf.Deg2Rad));
            var v1 = Camera.main.ScreenToWorldPoint(new Vector2(corimid.x + gesture.deltaPosition.x, corimid.y + targetY));
            var v0 = Camera.main.ScreenToWorldPoint(new Vector2(corimid.x, corimid.y));
            var cross = Vector3.Cross(v1, v0);
            //𝑎×𝑏=(𝑎₂𝑏₃−𝑎₃𝑏₂,𝑎₃𝑏₁−𝑎₁𝑏₃,𝑎₁𝑏₂−𝑎₂𝑏₁)
            if (!mcVisualManager.isEmptyParentMode)
            {
                Camera.main.transform.RotateAround(center, cross, Vector2.Distance(mouseBP, Input.mousePosition) * SpeedX);
            }
            else
            {
                mcVisualManager.RequestEmptyParentRotateAround(cross, Vector2.Distance(mouseBP, Input.mousePosition) * SpeedX);
            }
            OnMoving();
            mouseBP = Input.mousePosition;
        }
        /// <summary>
        /// Area 0 wraps around zero, from 352.5 to 7.5; area i covers (i-1)·15+7.5 to i·15+7.5, so
        /// area 1 is 7.5 to 22.5 with standard angle 15, and area 6 is 82.5 to 97.5, contains 90
        /// and is an axis area. Clearing first keeps repeated calls from throwing on duplicate
        /// keys.
        /// </summary>
        void MakeDic()
        {
            StandardAngle = 15;
            isStandardAngle = true;
            float halfStandard = StandardAngle / 2;
            standendAngleAerasDic.Clear();
            for (int i = 0; i < StandardAeraNums; i++)
            {
                standendAngleAerasDic.Add(i, i == 0 ? new StandendAngleAera(i, 360 - halfStandard, halfStandard) : new StandendAngleAera(i, (i - 1) * StandardAngle + halfStandard, i * StandardAngle + halfStandard));
            }


        }

        #region StandendAngle
        /// <summary>
        /// One sector of swipe directions together with the direction it snaps to.
        /// </summary>
        class StandendAngleAera
        {
            public StandendAngleAera(int index, float begin, float end)
            {
                this.Index = index;
                this.BeginAngle = begin;
                this.EndAngle = end;
                // Area 0 straddles 0/360, where the midpoint formula would give (352.5 + 7.5) / 2
                // = 180, so its standard angle is fixed at 0; other areas use the truncated
                // midpoint.
                this.StandendAngle = index == 0 ? 0 : (int)((begin + end) / 2);
                // Must follow the range assignments, since JudgeIsInAera reads them.
                this.IsAxis = JudgeIsInAera(0) || JudgeIsInAera(90) || JudgeIsInAera(180) || JudgeIsInAera(270);
            }
            public float StandendAngle { get; private set; }
            public bool IsAxis { get; private set; }
            public int Index;
            public float BeginAngle;
            public float EndAngle;
            public bool JudgeIsInAera(float angle)
            {
                if (Index == 0)
                {
                    // Area 0 wraps, so it matches either end of the circle rather than one
                    // interval.
                    return angle >= BeginAngle || angle <= EndAngle;
                }
                else
                    return angle >= BeginAngle && angle <= EndAngle;
            }

        }
        #endregion

    }

}
