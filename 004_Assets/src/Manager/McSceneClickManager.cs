/*
 * Turns EasyTouch taps and releases in three scenes (main, puzzle select, level select) into game
 * events, and runs the request chain that decides whether a chosen puzzle may be entered. Each
 * scene's open and close events add or remove tap and touch-up handlers, and IsAllow flags decide
 * whether a release acts. A tap stores the picked object's name in PickName, and a release acts
 * only on that same object when no collider lies under the UI camera ray. A pick in the puzzle
 * select scene sends an ownership query; its answer either opens a buy dialog or calls
 * OnAllowEnterMc, which enters play or level select. The Current fields carry the pending pick
 * between these asynchronous callbacks.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using DG.Tweening;
using Velmelor.Frame;
using Velmelor.Manager;
using Rycommon.Event;
using Velmelor.Extend;
using static Com.Dorvilio.Model.McProtobufMessage;
using Share_mc.Protocol;
using Velmelor.Net;
using Rycommon;
using Rycommon.Debug;
using Rycommon.BaseType.InheritEnum;
using Implement;
using Implement.Mc.AbsBaseClass;

namespace Manager
{
	/// <summary>
	/// Used as a lazily created singleton that SetToFrame hands to RyAbsFrame.
	/// </summary>
	public sealed class McSceneClickManager : RyAbsManager
	{
		#region === 成员变量 ===

		/// <summary>
		/// ThreadStatic gives each thread its own field, so Instance builds a separate manager on
		/// any thread other than the one that first used it.
		/// </summary>
		[ThreadStatic]
		private static McSceneClickManager _instance;
		/// <summary>
		/// Set by the main scene when cube_classic or cube_dare is released, then copied into the
		/// level info sent from the puzzle select scene.
		/// </summary>
		public PassLevelType SelectLevelType = PassLevelType.Classisc;

		/// <summary>
		/// Each IsAdd flag records whether that scene's handlers are subscribed, so a repeated
		/// enter event does not add them twice. Each IsAllow flag only gates release handling, and
		/// TurnTheSwitch, SetLevelAllowClick and OnReturnInit can change it.
		/// </summary>
		private bool IsAddMain = false;
		private bool IsAllowMain = false;
		private bool IsAddMcSelect = false;
		private bool IsAllowMcSelect = false;
		private bool IsAddLevelSelect = false;
		private bool IsAllowLevelSelect = false;

		/// <summary>
		/// Cleared at the start of each allowed main-scene release and set only for the classic or
		/// dare cube, so a stale value never starts the select coroutine.
		/// </summary>
		private bool IsNeedToOpenSceneMcSelect = false;

		/// <summary>
		/// Written on tap and compared on release, which makes a click count only when it starts
		/// and ends on the same object.
		/// </summary>
		private string PickName = string.Empty; 	// 注意初始化

		/// <summary>
		/// Found on first use by its name, ui_camera_root, and then kept.
		/// </summary>
		private Camera uiCamera;
		private GameObject targetGo;

	    public bool TempIsUnlock = false;

        /// <summary>
        /// These four fields hold the pending request from SendRequestMcLevel until its server
        /// callbacks run; a second request overwrites them.
        /// </summary>
        McLevelDataInfo CurrentLevelDataInfo;
	    System.Action CurrentCallBack;


        // 魔方mode
        McMode CurrentMcMode;

	    /// <summary>
	    /// Set only by OnEnterSelectLevel and read by OnLevelSelectDown; CurrentMcName is shared
	    /// with the request chain above.
	    /// </summary>
	    McLevelDataInfo CurrentMcInfo;
	    string CurrentMcName;

		/// <summary>
		/// Fetched in the constructor, so McRotateManager must already be registered when Instance
		/// is first read.
		/// </summary>
		McRotateManager mcRotateManager;
	    /// <summary>
	    /// Gets every hit of a UI ray and decides whether it counts as a UI hit.
	    /// </summary>
	    delegate bool JudgeRaycastHit(RaycastHit[] allHit);
		#endregion

		#region  构造函数 & 程序入口方法 + Instance

		/// <summary>
		/// Private, so instances come only from Instance.
		/// </summary>
		McSceneClickManager()
		{
			mcRotateManager = RyAbsFrame.GetRyManager<McRotateManager>();
		}

		public static McSceneClickManager Instance
		{
			get
			{
				return _instance ?? (_instance = new McSceneClickManager());
			}
		}

		// 注册事件
		void RegisterSceneMouseEvent()
		{
			// The main scene uses its activate and deactivate events, while the two select scenes
			// use create and close.
			SceneMain.Instance.OnActive += OnSceneMainIn;
			SceneMain.Instance.OnUntive += OnSceneMainOut;

			SceneMcSelect.Instance.OnCreate += OnSceneMcSelectIn;
			SceneMcSelect.Instance.OnClose += OnSceneMcSelectOut;

			SceneSelectLevel.Instance.OnCreate += OnSceneLevelSelectIn;
			SceneSelectLevel.Instance.OnClose += OnSceneLevelSelectOut;

			// Ui相机判断
			EasyTouch.On_TouchDown += OnTouchDown;
			// These two handlers are never removed; they run in every scene, besides the
			// scene-specific ones below.
			EasyTouch.On_TouchUp += OnTouchUp;
		}

		#endregion

		#region  主场景鼠标事件

		/// <summary>
		/// Allows clicks every time the scene activates, but subscribes only once while IsAddMain
		/// is false.
		/// </summary>
		void OnSceneMainIn()
		{
			IsAllowMain = true;

			if (!IsAddMain)
			{
				EasyTouch.On_SimpleTap += OnMainDown;
				EasyTouch.On_TouchUp += OnMainUp;
				IsAddMain = true;
			}
		}

		/// <summary>
		/// Unsubscribes only; IsAllowMain keeps its value.
		/// </summary>
		void OnSceneMainOut()
		{
			if (IsAddMain)
			{
				EasyTouch.On_TouchUp -= OnMainUp;
				EasyTouch.On_SimpleTap -= OnMainDown;
				IsAddMain = false;
			}
		}

		void OnTouchDown(BaseFinger baseFinger)
		{
			UiRayCheck(baseFinger.position);
		}

		void OnTouchUp(BaseFinger baseFinger)
		{
			// Raised on every release in any scene, before or after any scene-specific handler.
			this.ExIssueEvent(EventCode.Logic_MouseUp);
		}

		/// <summary>
		/// Records the tap target for OnMainUp; a tap over a UI collider leaves PickName empty, so
		/// the release cannot match.
		/// </summary>
		void OnMainDown(BaseFinger baseFinger)
		{
			PickName = string.Empty;
			if (!isOverUi(baseFinger.position)) // 点击区域不是嵌套页区域
			{
				ViewMain.Instance.HideAllClickEffect();
				GameObject go = baseFinger.pickedObject;
				if (go == null) return;
				PickName = go.name;
				// A child tagged ZoomCameraChild stands for its parent, so any part of a building
				// counts as the building.
				if (go.tag.Equals("ZoomCameraChild"))
				{
					PickName = go.transform.parent.name;
				}
			}
		}

		bool isOverUi(Vector2 vector2)
		{
			// Default rule: any collider hit by the UI camera ray means the point is over UI.
			return isOverUi(vector2, allHit => { return allHit.Length > 0; });
		}
		// UI射线检测，判断是否点击到了UI元素上。
		bool isOverUi(Vector2 vector2, JudgeRaycastHit jrch)
		{
			if (uiCamera == null)
			{
				uiCamera = Camera.allCameras.ToList().Find(c => { return c.name.Equals("ui_camera_root"); });
			}

			Ray ray = uiCamera.ScreenPointToRay(vector2);
			// RaycastAll returns all colliders along the ray, not only the nearest.
			RaycastHit[] allHit = Physics.RaycastAll(ray);

			return jrch(allHit);
		}

		// 有碰撞到UI上执行
		void UiRayCheck(Vector2 v2)
		{
			if (uiCamera == null)
			{
				uiCamera = Camera.allCameras.ToList().Find(c => { return c.name.Equals("ui_camera_root"); });
			}

			Ray ray = uiCamera.ScreenPointToRay(v2);
			RaycastHit[] allHit = Physics.RaycastAll(ray);

			// Raises Logic_MouseDown once for each hit collider whose name contains "button_", so
			// stacked buttons each get an event.
			allHit.Select(hit => { return hit.collider.name; }).ToList().ForEach(hit =>
			{
				if (hit.Contains("button_"))
				{
					this.ExIssueEvent(EventCode.Logic_MouseDown, hit);
				}
			});
		}

		/// <summary>
		/// Acts on a release only when IsAllowMain is set and IsZoom confirms the release matches
		/// the tap and the zoomed building. The classic and dare cubes start the select scene; the
		/// fight collider, the VR room and spring_building have their own actions.
		/// </summary>
		void OnMainUp(BaseFinger baseFinger)
		{
			if (!isOverUi(baseFinger.position))
			{
				if (IsAllowMain)
				{
					IsNeedToOpenSceneMcSelect = false;

				    GameObject pickedObject = baseFinger.pickedObject;
				    if (pickedObject == null) return;
				    if (pickedObject.tag.Equals("ZoomCameraChild"))
				    {
				        // Same parent substitution as OnMainDown, so targetGo and PickName name
				        // the same object.
				        pickedObject = pickedObject.transform.parent.gameObject;
				    }
				    targetGo = pickedObject;
				    if (pickedObject.name.Equals("cube_classic") && IsZoom())
					{
						SelectLevelType = PassLevelType.Classisc;
						IsNeedToOpenSceneMcSelect = true;
					}
					else if (pickedObject.name.Equals("cube_dare") && IsZoom())
					{
						SelectLevelType = PassLevelType.Dare;
						IsNeedToOpenSceneMcSelect = true;
					}
					else if (targetGo.name.Equals("fight_collider") && IsZoom())
					{
						PlaySoundEffect();
						this.ExIssueEvent(EventCode.View_OpenFight);
						IsNeedToOpenSceneMcSelect = false;
					}
					else
					{
						// A release on the VR room or one of its direct children starts that
						// coroutine and returns before the select-scene check.
						if (targetGo.name.Equals("cube_vr_room") || targetGo.transform.parent.name.Equals("cube_vr_room"))
						{
							if (IsZoom())
							{
								RyAbsFrame.StaticStartCoroutine(CreatSceneVrRoom());
								return;
							}
						}
						if (targetGo.name.Equals("spring_building") && IsZoom())
						{
							PlaySoundEffect();
							this.CreateFloatTipView("我想静静……");
						}
					}

					if (IsNeedToOpenSceneMcSelect)
					{
						RyAbsFrame.StaticStartCoroutine(CreatSceneMcSelect());
					}
				}
			}

			PickName = string.Empty;
		}

		/// <summary>
		/// Plays the click sound, raises the loading view, waits half a second, then asks to enter
		/// the VR room; the view opens in the event's callback.
		/// </summary>
		IEnumerator CreatSceneVrRoom()
		{
            PlaySoundEffect();
            this.ExIssueEvent(RyEventCode.View_CreateLoading);
			
            yield return new WaitForSeconds(0.5f);

			this.ExIssueEvent(EventCode.Scene_EnterVrRoom, null, eventData =>
			{
				RyAbsFrame.StaticIssueEvent(EventCode.View_OpenVrRoom);
			});
		}

		/// <summary>
		/// Same loading pause as the VR room path, then raises the event that enters puzzle select.
		/// </summary>
		IEnumerator CreatSceneMcSelect()
		{
			PlaySoundEffect();
			this.ExIssueEvent(RyEventCode.View_CreateLoading);

			yield return new WaitForSeconds(0.5f);
			
            this.ExIssueEvent(EventCode.Scene_Enter_Mc_Select);	
		}

		/// <summary>
		/// For example, tapping and releasing cube_classic gives true only if no building is
		/// zoomed, or the zoomed one is cube_classic, and SceneMain reports its zoom finished; if
		/// cube_dare is zoomed, it gives false.
		/// </summary>
		private bool IsZoom()
		{
			return targetGo.name.Equals(PickName) && (currentZoomBuilding.IsNullOrEmpty() || currentZoomBuilding.Equals(PickName)) && SceneMain.Instance.IsZoomEnd;
		}

		private void PlaySoundEffect()
		{
		    McUsing.SendSoundEffect(this, "soundeffect_click_new" );
        }

		#endregion

        #region 场景 七巧板 选择事件

        /// <summary>
        /// Same subscribe-once pattern as the main scene, for the puzzle select scene.
        /// </summary>
        void OnSceneMcSelectIn()
		{
			IsAllowMcSelect = true;

			if (!IsAddMcSelect)
			{
				EasyTouch.On_SimpleTap += OnMcSelectDown;
				EasyTouch.On_TouchUp += OnMcSelectUp;
				IsAddMcSelect = true;
			}
		}

		void OnSceneMcSelectOut()
		{
			if (IsAddMcSelect)
			{
				EasyTouch.On_SimpleTap -= OnMcSelectDown;
				EasyTouch.On_TouchUp -= OnMcSelectUp;
				IsAddMcSelect = false;
			}
		}

		/// <summary>
		/// Unlike the main scene, no ZoomCameraChild parent substitution happens here.
		/// </summary>
		void OnMcSelectDown(BaseFinger baseFinger)
		{
			PickName = string.Empty;
			if (!isOverUi(baseFinger.position)) // 点击区域不是嵌套页区域
			{
				GameObject go = baseFinger.pickedObject;
				if (go == null) return;
				PickName = go.name;
			}
		}

		/// <summary>
		/// On a matching release, builds level info named after the picked object with level index
		/// -99. It keeps Classisc unless the main scene chose Dare, then starts the ownership
		/// query.
		/// </summary>
		void OnMcSelectUp(BaseFinger baseFinger)
		{
			if (!isOverUi(baseFinger.position))
			{
				if (IsAllowMcSelect)
				{
					GameObject go = baseFinger.pickedObject;
					if (go == null) return;
					if (go.name.Equals(PickName))
					{
						PlaySoundEffect();

						McLevelDataInfo mcLevelInfo = new McLevelDataInfo(PickName, PassLevelType.Classisc, -99);
						if (SelectLevelType == PassLevelType.Dare)
						{
							mcLevelInfo.LevelType = PassLevelType.Dare;
						}

						SendRequestMcLevel(mcLevelInfo);
					}
				}
			}

			PickName = string.Empty;
		}
        #endregion

        #region  进入selectLevel


	    /// <summary>
	    /// Used by the guide: asks for a fixed dare-mode puzzle at level index 1 and passes the
	    /// guide callback through.
	    /// </summary>
	    public void GuideGoInSelectLevel(System.Action callBack = null)
	    {
            McLevelDataInfo mcDataInfo = new McLevelDataInfo("mc_double_triangle_fire_level_select", PassLevelType.Dare,1);
            SendRequestMcLevel(mcDataInfo, callBack);

        }

	    /// <summary>
	    /// Stores mode, standard puzzle name, level info and callback in the Current fields, then
	    /// sends Pass_OwnMcQuery for that name. Only a success code reaches OnMcQuerySuccess.
	    /// </summary>
	    public void SendRequestMcLevel(McLevelDataInfo mcLevelDataInfo, System.Action callBack = null)
	    {
            //新手引导用数据
	        CurrentCallBack = callBack;
            // 开启小关卡用的数据
	        CurrentMcMode = McMode.ClassicsMode;
            if (mcLevelDataInfo.LevelType == PassLevelType.Dare)
            {
                CurrentMcMode = McMode.DareMode;
            }

			CurrentMcName = mcRotateManager.GetStandardMcName(mcLevelDataInfo.McAssetName);
			CurrentLevelDataInfo = mcLevelDataInfo;
	        SelectLevelType = mcLevelDataInfo.LevelType;

	        Velmelor.Net.RyAbsProtocol.Init(McLogicCode.Pass_OwnMcQuery).SetIsCloseOpsat(false).AppendData("mcname", CurrentMcName)
	            .SendProtocol(
	                (p) =>
	                {
	                    p.ErrorCode.Swith(p).Case(RyErrorCode.Common_Success.Value, OnMcQuerySuccess).Default();
	                });

	    }

	    /// <summary>
	    /// When the server says IsOwn is false, a limit type stored under the puzzle name may still
	    /// grant access. For example, "limitFree" with an unexpired entry for the user's country
	    /// sets isOwn true and goes straight to OnAllowEnterMc.
	    /// </summary>
	    void OnMcQuerySuccess(RyAbsProtocol protocol)
	    {
	        bool? isOwn = protocol.GetBool("IsOwn");
	        string limitType = protocol.GetString(CurrentMcName);
	        if (isOwn == false)
	        {
	            if (!limitType.IsNullOrEmpty())
	            {
	                switch (limitType)
	                {
                        // 小体验卡
	                    case "ExperienceCard":
	                        isOwn = JudgeExperienceCardFree();
	                        break;
                        // 国别限免
	                    case "limitFree":
	                        isOwn = JudgeLimitFree();
	                        break;
	                }
	            }
	        }
            

	        // The buy dialog appears only when access is still denied and CheckIsNewMc is true for
	        // the puzzle; otherwise entry goes ahead.
	        if (!isOwn.Value && mcRotateManager.CheckIsNewMc(CurrentMcName))
	        {
	            var mciInfo = RyAbsFrame.GetRyData<McDetailData>().GetMccInfo(CurrentMcName);
	            // Confirming runs ExcuteBuyMc; the other two callbacks both call
	            // OnForceCloseOPSAT.
	            BuyMcDialogInfo buyMcDialogInfo = new BuyMcDialogInfo(mciInfo, ExcuteBuyMc, OnForceCloseOPSAT, OnForceCloseOPSAT);
                // 魔方分享
	            if (mciInfo.McName.Equals("mc_skewb_cube"))
	            {
	                // For this one puzzle, a successful share also enters it, with the same stored
	                // state as a purchase.
	                buyMcDialogInfo.OnShareSuccess = () =>
	                {
	                    OnAllowEnterMc(CurrentMcMode, CurrentMcName, CurrentLevelDataInfo, CurrentCallBack);
	                };
	            }
	            this.ExIssueEvent(EventCode.View_OpenBuyMcDialog, buyMcDialogInfo);
	        }
	        else
	        {
	            OnAllowEnterMc(CurrentMcMode, CurrentMcName, CurrentLevelDataInfo, CurrentCallBack);
	        }
	    }

	    /// <summary>
	    /// True when any ExperienceCard item names this puzzle in AdditionalRemark and its OverDate
	    /// is later than the current time.
	    /// </summary>
	    bool JudgeExperienceCardFree()
	    {
	        AbsUserData userData = RyAbsFrame.GetRyData<AbsUserData>();
	        var itemlist = userData.GetItemList("ExperienceCard");
	        if (itemlist.Exists(item=>item.AdditionalRemark.Equals(CurrentMcName) && DateTime.Parse(item.OverDate) > DateTime.Now))
	        {
	            return true;
	        }
            return false;
	    }

        /// <summary>
        /// True when the puzzle has an unexpired limit-free entry whose country is "All" or equals
        /// the user's nationality.
        /// </summary>
        bool JudgeLimitFree()
        {
            var nationality = RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend.Nationality;
            var limitFreeDic = RyAbsFrame.GetRyData<McDetailData>().LimitFreeMcDictionary;
            if (limitFreeDic.ContainsKey(CurrentMcName) && DateTime.Parse(limitFreeDic[CurrentMcName].OverDate) > DateTime.Now)
            {
                if (limitFreeDic[CurrentMcName].Country.Equals("All") || limitFreeDic[CurrentMcName].Country.Equals(nationality))
                {
                    return true;
                }
            }
            return false;
        }

	    void OnForceCloseOPSAT()
	    {
            RyAbsFrame.GetRyModule<RyAbsHttpModule>().ForceClose();
        }

	    /// <summary>
	    /// Force-closes the HTTP module first, then buys only if IntellectCount is at least the
	    /// price; equal counts are enough.
	    /// </summary>
	    void ExcuteBuyMc()
	    {
	        OnForceCloseOPSAT();
	        var mciInfo = RyAbsFrame.GetRyData<McDetailData>().GetMccInfo(CurrentMcName);
	        AbsUserData userData = RyAbsFrame.GetRyData<AbsUserData>();
	        if (userData.DtoUserExtend.IntellectCount < mciInfo.Price)
	        {
	            this.CreateFloatTipView("智力不足");
	        }
	        else
	        {
	            RyAbsFrame.GetRyManager<ItemManager>().RequestBuyMc(CurrentMcName, ()=>OnAllowEnterMc(CurrentMcMode, CurrentMcName, CurrentLevelDataInfo, CurrentCallBack));

            }
        }

        /// <summary>
        /// When the mode is classic and CheckIsNewMc is true for the puzzle, it goes straight to
        /// play at the highest stored classic level. Otherwise it fetches the last level data and
        /// opens level select.
        /// </summary>
        void OnAllowEnterMc(McMode type, string mcName, McLevelDataInfo mcLevelDataInfo, System.Action callBack = null)
	    {
	        if (type == McMode.ClassicsMode &&
        mcRotateManager.CheckIsNewMc(mcName))
	        {
	            DtoUserExtend dtoUserExtend = RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend;
	            McLevelManager mcLevelManager = RyAbsFrame.GetRyManager<McLevelManager>();
	            int levelIndex = RyAbsFrame.GetRyData<StaticClassicLevelData>().GetMaxLevelIndex(mcName);

	            DtoPass dtoPass = new DtoPass();
	            dtoPass.LevelIndex = levelIndex;
	            dtoPass.McName = mcName;
	            dtoPass.Nationality = dtoUserExtend.Nationality;

	            McLevelDataInfo mcLevelInfo = new McLevelDataInfo(mcName, PassLevelType.Classisc, levelIndex);

	            // The stamina reply replaces the stored user extend data before play begins.
	            mcLevelManager.SendStaminaProtocol(dtoPass,
	                staminaProtocol =>
	                {
	                    var dto = staminaProtocol.GetMessage<DtoUserExtend>();
	                    // 这一局打的是小关卡
	                    RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend = dto;
	                    mcLevelManager.isDarePvP = false;
	                    mcLevelManager.currentMcName = mcName;
	                    RyAbsFrame.StaticIssueEvent(RyEventCode.View_CreateLoading);
	                    RyAbsFrame.StaticIssueEvent(EventCode.Scene_EnterPlay, mcLevelInfo);
	                });
	        }
	        else
	        {
	            DtoSelectMc dtoSelectMc = new DtoSelectMc();
	            dtoSelectMc.Mc = mcName;
	            dtoSelectMc.Mode = (int)type;
	            var mateData = RyAbsFrame.GetRyData<McMatchingData>().GetDataByMcName(mcName);
	            // Matching data is requested only when none is stored locally, and this request is
	            // not awaited before Pass_LastMcData is sent.
	            if (mateData == null || mateData.Count == 0)
	            {
	                RyDebuger.LogError("本地每有数据，请求");
	                RequestMetaData(mcName, null);
	            }
	            else
	            {
	                RyDebuger.LogError("本地有数据不用申请");
	            }

	            RyAbsProtocol.Init(McLogicCode.Pass_LastMcData, dtoSelectMc).SendProtocol(
	                p =>
	                {
	                    p.ErrorCode.Swith(p).Case(RyErrorCode.Common_Success.Value, s =>
	                    {
	                        // Release handling in level select stays off until something sets it
	                        // again, such as OnSceneLevelSelectIn.
	                        IsAllowLevelSelect = false;
	                        int current = 0;
	                        if (type == McMode.DareMode)
	                        {
	                            DtoMcLevel dtoMcLevel = s.GetMessage<DtoMcLevel>();
	                            SceneSelectLevel.Instance.SaveDtoMcLevel(dtoMcLevel);
	                            current = dtoMcLevel.Current;
	                        }
							// 经典模式需保存本地简介和解法
	                        else if (type == McMode.ClassicsMode)
	                        {
	                            DtoMcLevelClassic dtoMcLevel = s.GetMessage<DtoMcLevelClassic>();
	                            RyAbsFrame.GetRyData<StaticClassicLevelData>().SaveClassicIntroduceAndSolveIdea(dtoMcLevel.Introduce, dtoMcLevel.SolveIdea, dtoSelectMc.Mc);
	                            // Classic data is converted to the dare DTO shape, so
	                            // SceneSelectLevel stores one type for both modes.
	                            DtoMcLevel dtoMcLevelDare = dtoMcLevel.ToDtoMcLevel();
	                            SceneSelectLevel.Instance.SaveDtoMcLevel(dtoMcLevelDare);
	                            current = dtoMcLevel.Current;
	                        }

	                        mcLevelDataInfo.LevelIndex = current;

	                        // The previous level index, or -99 when there is none: current 5 gives
	                        // 4, and current 1 or 0 gives -99.
	                        SceneSelectLevel.Instance.LastLevelIndex = (current - 1 <= 0) ? -99 : current - 1;
	                        this.ExIssueEvent(EventCode.Scene_EnterSelectLevel, mcLevelDataInfo);

	                        // The stored callback runs only while the app is in guide status.
	                        if (RyApp.Status == RyAppStatus.Guide && callBack != null)
	                        {
	                            //回调
	                            callBack();
	                        }
	                    }).Default();
	                });
	        }
	    }

	    /// <summary>
	    /// Fetches matching data for one puzzle and saves it under that name when the response
	    /// carries a complex body; OnSuccess runs after a success even if nothing was saved.
	    /// </summary>
	    void RequestMetaData(string mcName, System.Action OnSuccess = null)           //请求匹配区数据
	    {
	        DtoReq_Requestmeta dataPass = new DtoReq_Requestmeta();
	        dataPass.McName = mcName;
	        var da = JsonUtility.ToJson(dataPass);
	        RyAbsProtocol.Init(McLogicCode.Pass_ReqMateData).SetIsCloseOpsat(false).AppendData("mcname",mcName).SendProtocol(protocol =>
	        {
	            protocol.ErrorCode.Swith(protocol).Case(RyErrorCode.Common_Success.Value, s =>
	            {

	                if (protocol.RespComplex != null)
	                {
	                    var Ryata = protocol.GetMessage<List<DtoResp_Mate>>();
	                    RyAbsFrame.GetRyData<McMatchingData>().SaveData(Ryata, mcName);
	                }

	                if (OnSuccess != null)
	                {
	                    OnSuccess();
	                }

	            }).Default();
	        });
	    }

		#endregion


		#region  场景 关卡选择事件
		/// <summary>
		/// Same subscribe-once pattern, and it re-enables level clicks each time the scene is
		/// created.
		/// </summary>
		void OnSceneLevelSelectIn()
		{
			IsAllowLevelSelect = true;

			if (!IsAddLevelSelect)
			{
				EasyTouch.On_SimpleTap += OnLevelSelectDown;
				EasyTouch.On_TouchUp += OnLevelSelectUp;
				IsAddLevelSelect = true;
			}
		}

		void OnSceneLevelSelectOut()
		{
			if (IsAddLevelSelect)
			{
				EasyTouch.On_SimpleTap -= OnLevelSelectDown;
				EasyTouch.On_TouchUp -= OnLevelSelectUp;
				IsAddLevelSelect = false;
			}
		}

		/// <summary>
		/// For a classic puzzle where isMcClassicLevelOnlyZero is true, PickName stays empty, so a
		/// release on a named object cannot match.
		/// </summary>
		void OnLevelSelectDown(BaseFinger baseFinger)
		{
			PickName = string.Empty;
			if (!isOverUi(baseFinger.position)) // 点击区域不是嵌套页区域
			{
				if (null != baseFinger.pickedObject)
				{
					if (CurrentMcInfo.LevelType == PassLevelType.Classisc)
					{
						if (RyAbsFrame.GetRyData<StaticClassicLevelData>().isMcClassicLevelOnlyZero(CurrentMcName))
						{
							return;
						}
					}

					PickName = baseFinger.pickedObject.name;
				}
			}
		}

		/// <summary>
		/// One matching release raises Logic_LevelSelected and turns clicks off, which blocks
		/// repeats until SetLevelAllowClick or the scene's create event turns them on again.
		/// </summary>
		void OnLevelSelectUp(BaseFinger baseFinger)
		{
			if (!isOverUi(baseFinger.position)) // 点击区域不是嵌套页区域
			{
				if (IsAllowLevelSelect)
				{
					if (null != baseFinger.pickedObject)
					{
						if (baseFinger.pickedObject.name.Equals(PickName))
						{
							IsAllowLevelSelect = false;
							RyAbsFrame.StaticIssueEvent(EventCode.Logic_LevelSelected);
						}
					}
				}
			}
		}

		public void SetLevelAllowClick(bool isAllow)
		{
			IsAllowLevelSelect = isAllow;
		}

		#endregion

		#region  关闭某场景事件

		/// <summary>
		/// Matches asset names in order: an exact "scene_main", then names containing
		/// "scene_mc_select_", then names containing "_level_select". Other names change nothing.
		/// </summary>
		public void TurnTheSwitch(string AssestName, bool TurnTo)
		{
			if (AssestName.Equals("scene_main"))
			{
				IsAllowMain = TurnTo;
			}
			else if (AssestName.Contains("scene_mc_select_"))
			{
				IsAllowMcSelect = TurnTo;
			}
			else if (AssestName.Contains("_level_select"))
			{
				IsAllowLevelSelect = TurnTo;
			}
		}

		#endregion

		#region 设置是否走主场景点击事件

        // 记录当前mc关卡信息
		void OnEnterSelectLevel(RyEventData eventData)
		{
			// The cast yields null if the event data is not McLevelDataInfo.
			CurrentMcInfo = eventData.Data as McLevelDataInfo;

			CurrentMcName = mcRotateManager.GetStandardMcName(CurrentMcInfo.McAssetName);
		}

		/// <summary>
		/// 当前正在闪耀建筑 ，建筑物名字
		/// </summary>
		public string currentZoomBuilding { get; private set; }
		/// <summary>
		/// Calling it with no argument clears the zoomed building; IsZoom treats null or empty as
		/// no restriction.
		/// </summary>
		public void SetZoomBuilding(string target = null)
		{
			currentZoomBuilding = target;
		}

		/// <summary>
		/// Resets click state and zoom, but leaves every EasyTouch subscription in place.
		/// </summary>
		void OnReturnInit(RyEventData eventData)
		{
			currentZoomBuilding = null;
			IsAllowMain = false;
			IsAllowMcSelect = false;
			IsAllowLevelSelect = false;
			IsNeedToOpenSceneMcSelect = false;
			PickName = string.Empty;
			targetGo = null;

		}
		#endregion


		#region 公共方法

		/// <summary>
		/// Registers the singleton once after Init; later calls only log.
		/// </summary>
		public static void SetToFrame()
		{
			if (!RyAbsFrame.IsSetManager<McSceneClickManager>())
			{
				McSceneClickManager newInstance = McSceneClickManager.Instance;
				newInstance.Init();
				RyAbsFrame.SetRyManager<McSceneClickManager>(newInstance);
			}
			else
			{
				RyDebuger.Log(string.Format("{0} is inited,", Instance));
			}
		}

		/// <summary>
		/// Resets the main scene root to the origin and uses an empty name, which IsZoom treats
		/// like null.
		/// </summary>
		public void SceneMainBackToZero()
		{
			SceneMain.Instance.Root.transform.position = new Vector3(0, 0, 0);
			SceneMain.Instance.ReSetDataForCamera();
			currentZoomBuilding = string.Empty;
		}

		#endregion

		#region 事件注册
		/// <summary>
		/// Also watches Scene_EnterSelectLevel, the event OnAllowEnterMc raises, so
		/// OnEnterSelectLevel picks up the level info sent with it.
		/// </summary>
		protected override void RegisterCareEvent()
		{
			RegisterSceneMouseEvent();
			RyAbsFrame.StaticWatchEvent(RyEventCode.App_ReturnInit, OnReturnInit);
			this.ExWatchEvent(EventCode.Scene_EnterSelectLevel, OnEnterSelectLevel);
		}
		#endregion
	}
}
