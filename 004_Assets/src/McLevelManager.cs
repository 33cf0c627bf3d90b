/*
 * Runs the level-selection and level-entry flow for a puzzle in the game. Its first part paints
 * numbered planes that rotate as the player swipes, cloning one base material per index texture.
 * Its second part talks to the server: it asks for saved archives, spends stamina to enter a
 * level, fetches any extra formula images, and stores the award and remaining-count numbers the
 * reply carries. Its last part keeps the current level index and uses a two-key table to choose
 * the next level after a result. RegisterCareEvent must run once before the planes, the next-level
 * table or the selection event are used.
 */
using Com.Dorvilio.Model;
using static Com.Dorvilio.Model.McProtobufMessage;
using Implement;
using Rycommon.BaseType.InheritEnum;
using Velmelor.Enum;
using Velmelor.Frame;
using Velmelor.Il8n;
using Velmelor.Manager;
using Velmelor.View;
using Share_mc.Protocol;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Rycommon;
using Velmelor.Extend;
using Rycommon.Event;
using Velmelor;
using Velmelor.Net;
using View;
using Implement.Mc.AbsBaseClass;
using Rycommon.Debug;
using Newtonsoft.Json;
public class McLevelManager : RyAbsManager
{
	#region 在关卡选择显示的序号板
	/// <summary>
	/// The index planes are the children of "Level_Index_Plane" in child order; CurrentPlaneIndex
	/// moves through them in a ring.
	/// </summary>
	List<MeshRenderer> LevelIndexPlaneList;
	List<Texture> LevelTextureList;
	#region  复用改造
	/// <summary>
	/// Keyed by each classic texture's name read as an integer; filled by InitMomMaterial.
	/// </summary>
	Dictionary<int, Material> ClassicLevelIndexMaterialDic = new Dictionary<int, Material>();
	/// <summary>
	/// Keyed by texture names built as a difficulty word plus "_chn" or "_eng", which is how OnDare
	/// looks them up.
	/// </summary>
	Dictionary<string, Material> DareLevelIndexMaterialDic = new Dictionary<string, Material>();
	Material EmptyLevelIndexMaterial;

	#endregion




	/// <summary>
	///   <para>为什么说这里还需要去关注与它同名版本的数量， 是因为决定edge的当前值的不是它的index，而是你当前使用的材质， 所以只有当当前材质不是目标材质的时候，才会轮换， 否则edge的当前值会不发生变化</para>
	/// </summary>
	int CurrentPlaneIndex;

	/// <summary>
	/// Maps dare level indexes 1 to 3 to the words that start the dare texture names. Any other
	/// index throws when OnDare looks it up.
	/// </summary>
	readonly Dictionary<int, string> diffcultyDic = new Dictionary<int, string>() { { 1, "easy" }, { 2, "medium" }, { 3, "hard" } };


	#endregion
	#region 设置index板子选择的类型
	/// <summary>
	/// Rebuilds the plane list on each call and resets the ring to plane 0. Dare planes are scaled
	/// up by two on each call, so calling it twice on the same object makes them four times as
	/// large.
	/// </summary>
	public void InitLevelIndexPlane(GameObject go, Com.Dorvilio.Model.McProtobufMessage.PassLevelType type)
	{
		LevelIndexPlaneList = new List<MeshRenderer>();
		Transform t = go.transform.FindChild("Level_Index_Plane");

		for (int i = 0; i != t.childCount; ++i)
		{
			var child = t.GetChild(i);
			if (type == PassLevelType.Dare)
			{
				child.localScale *= 2;
			}

			var meshRe = child.GetComponent<MeshRenderer>();
			LevelIndexPlaneList.Add(meshRe);
		}

		CurrentPlaneIndex = 0;
	}
	#endregion

	/// <summary>
	/// 这里的material是它的同位材质（python中是同名材质）
	/// 这里的资源加载是各种不可维护了，需要最后整理
	/// </summary>
	void InitMomMaterial()
	{
		// Every index material is a copy of this base material with only the main texture changed,
		// so the planes share its shader and settings.
		Material mainMaterial = Resources.Load<Material>("Materials/LevelIndexPlane/LevelIndexPlaneMom");

		EmptyLevelIndexMaterial = Resources.Load<Material>("Materials/LevelIndexPlane/LevelIndexPlaneMomEmpty");
		Texture[] textures = Resources.LoadAll<Texture>("texture/LevelIndexPlane/classic");
		// Clearing first lets a second call rebuild the tables. Within one call, two textures with
		// the same name make Add throw.
		ClassicLevelIndexMaterialDic.Clear();
		for (int i = 0; i != textures.Length; ++i)
		{
			var newMat = new Material(mainMaterial);
			newMat.name = "(Copy)LevelIndexMaterial_" + textures[i].name;
			newMat.mainTexture = textures[i];
			// Classic texture names must be whole numbers, or Convert.ToInt32 throws.
			ClassicLevelIndexMaterialDic.Add(Convert.ToInt32(textures[i].name), newMat);
		}
		
		Texture[] dareTextures = Resources.LoadAll<Texture>("texture/LevelIndexPlane/dare");
		DareLevelIndexMaterialDic.Clear();
		for (int i = 0; i != dareTextures.Length; i++)
		{
			var newMat = new Material(mainMaterial);
			newMat.name = "(Copy)LevelIndexMaterial_" + dareTextures[i].name;
			newMat.mainTexture = dareTextures[i];
			DareLevelIndexMaterialDic.Add(dareTextures[i].name, newMat);
		}
	}

	/// <summary>
	/// Any type other than Classisc and Dare leaves the planes unchanged.
	/// </summary>
	public void SetPlane(int levelIndex, int max, int change, PassLevelType type)
	{
		if (type == PassLevelType.Classisc)
		{
			OnClassic(levelIndex, max, change);
		}
		else if (type == PassLevelType.Dare)
		{
			OnDare(levelIndex, max, change);
		}
	}

	/// <param name="levelIndex">目标关卡值</param>
	/// <param name="change">对应left+1</param>
	void OnClassic(int levelIndex, int max, int change)
	{
		// When levelIndex and change are both 0, the ring does not move and the center shows level
		// 1. This paints the first view without rotating.
		if (levelIndex == change && levelIndex == 0)
		{
			levelIndex = 1;
		}
		else
		{
			CurrentPlaneIndex += change;
		}
		// The wrap puts the index back in range only when it moved one step past either end, so
		// change is expected to be -1, 0 or 1.
		if (CurrentPlaneIndex >= LevelIndexPlaneList.Count)
		{
			CurrentPlaneIndex = 0;
		}
		else if (CurrentPlaneIndex < 0)
		{
			CurrentPlaneIndex = LevelIndexPlaneList.Count - 1;
		}
		// The center plane gets the target level's material, or none when no texture has that
		// number.
		LevelIndexPlaneList[CurrentPlaneIndex].material = ClassicLevelIndexMaterialDic.ContainsKey(levelIndex) ? ClassicLevelIndexMaterialDic[levelIndex] : null;

		// The plane before the center shows the previous level, or the empty material at level 1.
		// With 3 planes, center 0 and level 5, plane 2 gets texture 4 and plane 1 gets texture 6,
		// or the empty material if max is 5.
		LevelIndexPlaneList[(CurrentPlaneIndex - 1) < 0 ? LevelIndexPlaneList.Count - 1 : CurrentPlaneIndex - 1].material = levelIndex - 1 <= 0 ? EmptyLevelIndexMaterial : ClassicLevelIndexMaterialDic[levelIndex - 1];

		// Looking up levelIndex + 1 throws when that level has no texture but is still at most
		// max.
		LevelIndexPlaneList[(CurrentPlaneIndex + 1) >= LevelIndexPlaneList.Count ? 0 : CurrentPlaneIndex + 1].material = levelIndex + 1 > max ? EmptyLevelIndexMaterial : ClassicLevelIndexMaterialDic[levelIndex + 1];
	}

	void OnDare(int levelIndex, int max, int change)
	{
		// The language in use picks the texture set, so the same difficulty shows Chinese or
		// English art.
		RyIl8nVersion currentVersion = RyAbsFrame.GetRyModule<RyAbsIl8NModule>().CurrentVersion;
		string lastStr = currentVersion == RyIl8nVersion.Chinese ? "_chn" : "_eng";
		CurrentPlaneIndex += change;
		if (CurrentPlaneIndex >= LevelIndexPlaneList.Count)
		{
			CurrentPlaneIndex = 0;
		}
		else if (CurrentPlaneIndex < 0)
		{
			CurrentPlaneIndex = LevelIndexPlaneList.Count - 1;
		}
		// Unlike OnClassic, there is no first-view case, and a missing texture key throws. For the
		// neighbour lookups not to throw, max must stay at 3 or below.
		LevelIndexPlaneList[CurrentPlaneIndex].material = DareLevelIndexMaterialDic[diffcultyDic[levelIndex] + lastStr];
		LevelIndexPlaneList[(CurrentPlaneIndex - 1) < 0 ? LevelIndexPlaneList.Count - 1 : CurrentPlaneIndex - 1].material = levelIndex - 1 <= 0 ? EmptyLevelIndexMaterial : DareLevelIndexMaterialDic[diffcultyDic[levelIndex - 1] + lastStr];
		LevelIndexPlaneList[(CurrentPlaneIndex + 1) >= LevelIndexPlaneList.Count ? 0 : CurrentPlaneIndex + 1].material = levelIndex + 1 > max ? EmptyLevelIndexMaterial : DareLevelIndexMaterialDic[diffcultyDic[levelIndex + 1] + lastStr];
	}

	/// <summary>
	/// 是否正在旋转
	/// </summary>
	public bool isRotating { get; private set; }

	public void StartRotate()
	{

		// Nothing in this class clears the flag.
		isRotating = true;
	}

	public void EndRotate()
	{
	}



	/// <summary>
	/// A left swipe moves to the next level and a right swipe to the previous one. Only the stored
	/// level index changes; the planes are repainted through SetPlane.
	/// </summary>
	public void AfterAllowRotate(EasyTouch.SwipeDirection swipeDirection)
	{
		CurrentLevelndex += swipeDirection == EasyTouch.SwipeDirection.Left ? 1 : -1;

	}
	Dictionary<EasyTouch.SwipeDirection, bool> CreatEmptyAllowSwipeDic()
	{
		return new Dictionary<EasyTouch.SwipeDirection, bool>
			{
				{ EasyTouch.SwipeDirection.Left, true },
				{ EasyTouch.SwipeDirection.Right,true },
			};
	}



	public void RequestEnterLevel()
	{

	}

	#region 类的初始化

	/// <summary>
	/// Fills the next-level table: the outer key is isDarePvP and the inner key is isLevelSuccess.
	/// Only a successful non-PvP level moves forward. Add throws on duplicate keys, so a second
	/// call on the same instance throws here.
	/// </summary>
	protected override void RegisterCareEvent()
	{
		nextLevelDictionary[true].Add(true, OnNotChangeLevel);
		nextLevelDictionary[true].Add(false, OnNotChangeLevel);
		nextLevelDictionary[false].Add(true, OnPvESuccess);
		nextLevelDictionary[false].Add(false, OnNotChangeLevel);

		this.ExWatchEvent(EventCode.Scene_EnterSelectLevel, OnEnterSelectLevel);

		// Closing that scene drops any loaded save slot, so a later level does not start as a
		// load.
		ScenePyraminx.Instance.OnClose += ClearLoadSlot;

		mcRotateManager = RyAbsFrame.GetRyManager<McRotateManager>();
		// The index materials are built here, so SetPlane needs this method to have run first.
		InitMomMaterial();
	}



	/// <summary>
	/// Expects the event data to be a McLevelDataInfo; anything else gives a null and the next line
	/// throws.
	/// </summary>
	void OnEnterSelectLevel(RyEventData eventData)
	{
		CurrentMcInfo = eventData.Data as McLevelDataInfo;
		currentMcName = mcRotateManager.GetStandardMcName(CurrentMcInfo.McAssetName);
	}

	public string currentMcName;

	/// <summary>
	/// -99 means the max level has not been read yet; MaxLevelFInish loads it when needed.
	/// </summary>
	int currentMaxLevel = -99;

	#region 单例
	/// <summary>
	/// ThreadStatic gives each thread its own instance, so the singleton is shared only within one
	/// thread.
	/// </summary>
	[ThreadStatic]
	static McLevelManager _instance;
	private McLevelManager() { }


	public static McLevelManager Instance
	{
		get
		{
			return _instance ?? (_instance = new McLevelManager());
		}
	}


	/// <summary>
	/// Registers the instance with the frame only once, but calls RegisterCareEvent on every call.
	/// </summary>
	public static void SetToFrame()
	{
		if (RyAbsFrame.IsSetManager<McLevelManager>() == false)
		{
			McLevelManager mcManager = Instance;
			RyAbsFrame.SetRyManager<McLevelManager>(mcManager);

		}
		Instance.RegisterCareEvent();
	}

	#endregion
	#endregion

	#region ServerQuery
	public McLevelDataInfo CurrentMcInfo;


	#region 发送的协议
	/// <summary>
	/// Starts the classic entry flow. It copies the scene's level index into this manager and into
	/// the scene's LastLevelIndex, then builds a pass whose level index is the puzzle's max level.
	/// </summary>
	public void SelectMaxLevel(string mcName)
	{
		currentMcName = mcName;
		CurrentLevelndex = Implement.SceneSelectLevel.Instance.LevelIndex;
        Implement.SceneSelectLevel.Instance.LastLevelIndex = CurrentLevelndex;
		currentMaxLevel = RyAbsFrame.GetRyData<StaticClassicLevelData>().GetMaxLevelIndex(mcName);
		DtoUserExtend dtoUserExtend = RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend;
		var dtoPass = DtoFactory.CreateDtoPass(0, 0, mcName, currentMaxLevel, PassLevelType.Classisc, ClassiscResult.Fail, string.Empty, string.Empty, dtoUserExtend.Nationality);
		OnRequestArchives(dtoPass);
	}


	/// <summary>
	/// Queries saved archives for currentMcName. With none, it starts a new game. Otherwise a
	/// dialog lets the player load one or start new. If the query does not succeed, nothing
	/// happens.
	/// </summary>
	public void OnRequestArchives(DtoPass dtoPass)
	{

		RyAbsProtocol.Init(McLogicCode.Pass_ArchiveQuery)
						.AppendData("mcname", currentMcName)
						.SendProtocol(protocol =>
						{
							
							if (protocol.ErrorCode == RyErrorCode.Common_Success.Value)
							{

                                List<DtoBoth_McArchive> archives = protocol.GetMessage<List<DtoBoth_McArchive>>();
							    if (archives == null || archives.Count == 0)
								{
									// The new game starts in a coroutine so the stamina request is
									// sent after the current frame ends.
									RyAbsFrame.StaticStartCoroutine(SendNestingProtocol(dtoPass));
									return;
								}
								int count = archives.Count;
								Il8nString title = new Il8nString("发现{0}个存档，是否读取?", new string[] { count.ToString() });

								Il8nString sure = new Il8nString("读取存档");
								ViewDialogInfoCancel viewInfo = new ViewDialogInfoCancel(title, sure, null, () =>
								{
									//确定按钮
									//前往存档选择页面
									if (archives.Count == 1)
									{
										// With exactly one archive, the choice list is skipped and
										// that archive is loaded at once.
										var loadSlot = McUsing.LoadSlotCreater(archives[0]);
										RyAbsFrame.GetRyManager<McLevelManager>().RequestLoadTheSlot(loadSlot);
									}
									else
									{
										//打开存档界面
										this.ExIssueEvent(EventCode.View_OpenLoadSlot, archives);
									}
								}, () =>
								{
									RyAbsFrame.StaticStartCoroutine(SendNestingProtocol(dtoPass));
								}, "读取", "新开局", true, true, true);
								this.ExIssueEvent(EventCode.View_OpenViewDialogWithCancel, viewInfo);

							}




						});
	}

	/// <summary>
	/// Waits for the end of the frame, then spends stamina. Success stores the new user data, shows
	/// loading and enters play at dtoPass.LevelIndex as a classic level.
	/// </summary>
	IEnumerator SendNestingProtocol(DtoPass dtoPass)
	{
		yield return new WaitForEndOfFrame();
		SendStaminaProtocol(dtoPass, (p) =>
		{
			p.ErrorCode.Swith(p)
				.Case(RyErrorCode.Common_Success.Value, s =>
							{
								RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend = s.GetMessage<Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend>();
								RyAbsFrame.StaticIssueEvent(RyEventCode.View_CreateLoading);

								McLevelDataInfo info = new McLevelDataInfo(currentMcName, PassLevelType.Classisc, dtoPass.LevelIndex, McLoadType.Normal);
								RyAbsFrame.StaticIssueEvent(EventCode.Scene_EnterPlay, info);
							})
							.Case(McErrorCode.Pass_StaminaNotEnough.Value, n =>
							{
								var dialogView = new RyViewDialogInfo("前往商城", "没有足够体力", null, () =>
								{
									this.ExIssueEvent(EventCode.View_OpenShop, CurrencyType.Stamina);
								}, true, false, true);
								this.ExIssueEvent(RyEventCode.View_CreateDialog, dialogView);
							})
							.Default(null);
		}, () =>
		{
			//体能不足后的回调
			this.CreateDialogView("没有足够体力", null, null, null, true, false, true);
		});
	}

	/// <summary>
	/// 发布体能回调
	/// </summary>
	public void SendStaminaProtocol(DtoPass dtoPass, Action<RyAbsProtocol> OnSuccess = null, Action OnStaminaNotEnough = null, Action OnOther = null)
	{

		// Only the non-dare branch calls SetIsCloseOpsat(false) and ends in ForceClose on every
		// outcome.
		if (dtoPass.PassLevelType != PassLevelType.Dare)
		{
			RyAbsProtocol.Init(McLogicCode.Pass_EnterLevel, dtoPass)
					 .SetIsCloseOpsat(false)
					 .SendProtocol(p =>
					 {
						 p.ErrorCode.Swith(p)
							 .Case(RyErrorCode.Common_Success.Value, s =>
						  {
							  RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend = s.GetMessage<DtoUserExtend>();
							  int? intellectAward = s.GetInt("intellectAward");
							  int? goldAward = s.GetInt("goldAward");
							  int? expAward = s.GetInt("expAward");
							  int? levelAward = s.GetInt("levelAward");
							  int? residueGoldCount = s.GetInt("residueGoldCount");
							  int? residueIntellectCount = s.GetInt("residueIntellectCount");
							  int? residueExpCount = s.GetInt("residueExpCount");

							  CurrentIntellectAward = intellectAward == null ? 0 : intellectAward.Value;
							  CurrentExpAward = expAward == null ? 0 : expAward.Value;
							  CurrentGoldAward = goldAward == null ? 0 : goldAward.Value;
							  CurrentRankSAward = levelAward == null ? 0 : levelAward.Value;

							  this.residueExpCount = residueExpCount == null ? 0 : residueExpCount.Value;
							  this.residueGoldCount = residueGoldCount == null ? 0 : residueGoldCount.Value;
							  this.residueIntellectCount = residueIntellectCount == null ? 0 : residueIntellectCount.Value;
							  // OnSuccess is delayed until the extra-formula query and any image
							  // downloads have finished.
							  QueryExtraClassicFormula(dtoPass.McName, dtoPass.LevelIndex, () =>
							  {
								  if (OnSuccess != null)
								  {
									  OnSuccess(s);
								  }
							  });


						  })
							 .Case(McErrorCode.Pass_StaminaNotEnough.Value, n =>
						  {
							  RyAbsFrame.GetRyModule<RyAbsHttpModule>().ForceClose();
							  if (OnStaminaNotEnough != null) OnStaminaNotEnough.Invoke();

						  })
							 .Default(d =>
							 {
								 RyDebuger.LogError(string.Format("体能协议返回的是：{0}", ((RyErrorCode)d.ErrorCode).TypeName));
								 RyAbsFrame.GetRyModule<RyAbsHttpModule>().ForceClose();
								 if (OnOther != null)
								 {
									 OnOther.Invoke();
								 }
							 });
					 });
		}
		else
		{
			//--------------Dare的enter---------------//
			string levelStr = GetDiffculty(dtoPass.LevelIndex);
			// The dare request also carries the difficulty word from GetDiffculty, which is an
			// empty string for indexes outside 1 to 3.
			RyAbsProtocol.Init(McLogicCode.Pass_EnterLevel, dtoPass)
					 .AppendData("difficulty", levelStr)
					 .SendProtocol(p =>
					 {
						 p.ErrorCode.Swith(p)
							  .Case(RyErrorCode.Common_Success.Value, s =>
							   {
								   RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend = s.GetMessage<DtoUserExtend>();
								   int? intellectAward = s.GetInt("intellectAward");
								   int? goldAward = s.GetInt("goldAward");
								   int? expAward = s.GetInt("expAward");
								   int? levelAward = s.GetInt("levelAward");
								   int? residueGoldCount = s.GetInt("residueGoldCount");
								   int? residueIntellectCount = s.GetInt("residueIntellectCount");
								   int? residueExpCount = s.GetInt("residueExpCount");
								   // Only this puzzle's reply includes the remaining score count.
								   if (dtoPass.McName.Equals("mc_double_triangle"))
								   {
									   int? residueBattleScoreCount = s.GetInt("residueScoreCount");
									   residueMcDoubleTriangleScoreCount = residueBattleScoreCount == null ? 0 : residueBattleScoreCount.Value;
								   }

								   CurrentIntellectAward = intellectAward == null ? 0 : intellectAward.Value;
								   CurrentExpAward = expAward == null ? 0 : expAward.Value;
								   CurrentGoldAward = goldAward == null ? 0 : goldAward.Value;
								   CurrentRankSAward = levelAward == null ? 0 : levelAward.Value;
								   if (CurrentRankSAward != 0)
								   {
									   // Integer division by the difficulty index: 7 rank award at
									   // index 2 gives a base of 3. When the rank award is 0, the
									   // base keeps its previous value.
									   CurrentBaseRankAward = CurrentRankSAward / dtoPass.LevelIndex;
								   }

								   this.residueExpCount = residueExpCount == null ? 0 : residueExpCount.Value;
								   this.residueGoldCount = residueGoldCount == null ? 0 : residueGoldCount.Value;
								   this.residueIntellectCount = residueIntellectCount == null ? 0 : residueIntellectCount.Value;
								   if (OnSuccess != null)
								   {
									   OnSuccess(s);
								   }

							   })
								.Case(McErrorCode.Pass_StaminaNotEnough.Value, n =>
							    {
									RyDebuger.LogError("体力不住");
									if (OnStaminaNotEnough != null) OnStaminaNotEnough.Invoke();

							    })
								.Default(d =>
								{
									RyDebuger.LogError(string.Format("体能协议返回的是：{0}", ((RyErrorCode)d.ErrorCode).TypeName));
									if (OnOther != null)
									{
										OnOther.Invoke();
									}
								});
					 });
		}


	}


	/// <summary>
	/// Every path ends with ForceClose on the http module followed by onFinish. A non-empty list is
	/// first saved under "ExtraClassicFormula_" + mcName + "_" + levelIndex, and the image request
	/// is sent before that happens.
	/// </summary>
	void QueryExtraClassicFormula(string mcName, int levelIndex, Action onFinish)
	{

		RyAbsProtocol.Init(McLogicCode.CustomFormula_ExtraClassicQuery)
					 .SetIsCloseOpsat(false)
					 .AppendData("LevelIndex", levelIndex)
					 .AppendData("McName", mcName)
					 .SendProtocol(protocol =>
					 {
						 if (protocol.ErrorCode == RyErrorCode.Common_Success.Value)
						 {
							 var response = protocol.GetMessage<Dto_ExtraClassicFormulaList>();

							 if (response == null || response.FormulaList.Count == 0)
							 {
								 RyAbsFrame.GetRyModule<RyAbsHttpModule>().ForceClose();
								 if (onFinish != null)
								 {
									 onFinish();
								 }
								 return;
							 }

							 //将响应数据保存在本地
							 RyAbsFrame.GetRyData<ExtraData>().SaveData<Dto_ExtraClassicFormulaList>("ExtraClassicFormula_" + mcName + "_" + levelIndex, response, false);

							 //下面拼装需要请求图片的ID和path

							 Request_ExtraClassFormulaIDAndTexture reuqest = new Request_ExtraClassFormulaIDAndTexture(mcName, response.FormulaList.Where(fo => !fo.TexturePath.IsNullOrEmpty()).Select(f => new ExtraClassFormulaIDAndTexture(f.TexturePath, f.Id)).ToList(),
								 () =>
								{
									RyAbsFrame.GetRyModule<RyAbsHttpModule>().ForceClose();
									if (onFinish != null)
									{
										onFinish();
									}
								});

							 RyAbsFrame.GetRyManager<FormulaImgManager>().ReuqestExtraClassicIMG(reuqest);
						 }
						 else
						 {
							 RyAbsFrame.GetRyModule<RyAbsHttpModule>().ForceClose();
							 if (onFinish != null)
							 {
								 onFinish();
							 }
						 }


					 });

	}
	/// <summary>
	///   <para>当滚轮与地图达成一致时，可以传入当前序号给服务器， 保存当前进度</para>
	/// </summary>
	public void SendUpdateLevel(DtoPass dtoPass)
	{
		//当该次请求序号与当前序号一致时，不再请求
		if (dtoPass.LevelIndex == Implement.SceneSelectLevel.Instance.dtoMcLevel.Current)
		{
			return;
		}
		#region  发送协议

		DtoSelectMc dtoSelectMc = DtoFactory.CreateDtoSelectMc(dtoPass.McName, (int)dtoPass.PassLevelType, dtoPass.LevelIndex);

		RyAbsProtocol.Init(McLogicCode.Pass_UpdateLastMc, dtoSelectMc)
					 .Reset()
					 .SendProtocol(p =>
					 {
						 if (p.ErrorCode == RyErrorCode.Common_Success.Value)
						 {
							 // Both scene values are updated only after the server succeeds, so a
							 // failed request leaves them as they were.
							 Implement.SceneSelectLevel.Instance.dtoMcLevel.Current = dtoPass.LevelIndex;
							 SceneSelectLevel.Instance.LevelIndex = dtoPass.LevelIndex;
							 RyDebuger.LogError("更新关卡");
						 }
					 });
		#endregion
	}

	/// <summary>
	/// These words are sent to the server and differ from the texture words in diffcultyDic; for
	/// example, 2 gives "Middle" here and "medium" there.
	/// </summary>
	public string GetDiffculty(int levelIndex)
	{
		switch (levelIndex)
		{
			case 1:
				return "Easy";
			case 2:
				return "Middle";
			case 3:
				return "Hard";
			default:
				RyDebuger.LogError("难度找不到");
				return String.Empty;
		}
	}


	/// <summary>
	/// Reads the max and current level before ReSetData sets them back to the sentinel. On success
	/// it returns the max level, otherwise the level being played. For example, max 12 and current
	/// 5 give 12 on success and 5 on failure.
	/// </summary>
	public int MaxLevelFInish(bool isSuccess)
	{
		if (currentMaxLevel == -99)
		{
			currentMaxLevel = RyAbsFrame.GetRyData<StaticClassicLevelData>().GetMaxLevelIndex(currentMcName);
		}
		int max = currentMaxLevel;
		int current = CurrentLevelndex;
		ReSetData();
		return isSuccess ? max : current;
	}


	/// <summary>
	/// -99 marks the values as unset. The next MaxLevelFInish reloads the max, but it uses the
	/// current level as -99 unless something stores a level first.
	/// </summary>
	void ReSetData()
	{
		currentMaxLevel = -99;
		CurrentLevelndex = -99;
		currentMcName = string.Empty;
	}

	#endregion
	#endregion

	#region 跳转下一个关卡

	/// <summary>是否是从远程关卡跳转过来的， 这个参数是判定下一个关卡的核心出发点</summary>
	public bool isDarePvP;

	/// <summary>关卡是否通过</summary>
	public bool isLevelSuccess;

	/// <summary>当前正在进行的关卡序号</summary>
	int CurrentLevelndex = 0;

	/// <summary>标记是否是从选择关卡界面进来</summary>
	bool isSelectIndex;

	public void SaveLevelIndex(int level)
	{
		CurrentLevelndex = level;
	}

	delegate int NextLevel();

	Dictionary<bool, Dictionary<bool, NextLevel>> nextLevelDictionary = new Dictionary<bool, Dictionary<bool, NextLevel>>()
		{
			{ true, new Dictionary<bool, NextLevel>() },
			{ false, new Dictionary<bool, NextLevel>() }
		};


	/// <summary>
	/// For example, with isDarePvP false, isLevelSuccess true and level 4, it returns 5; every
	/// other pair returns 4. Before RegisterCareEvent runs, the inner tables are empty and this
	/// throws.
	/// </summary>
	public int RequestNextLevelIndex()
	{
		return nextLevelDictionary[isDarePvP][isLevelSuccess]();
	}

	int OnPvESuccess()
	{
		return CurrentLevelndex + 1;
	}

	int OnNotChangeLevel()
	{
		return CurrentLevelndex;
	}

	/// <summary>
	/// 为了SPs做的一个本次关卡不可提交接口，因为Result 之后会Clear掉部分缓存数据，SPs的全部逻辑必须结束在Result之前，同时还不希望把HideOther的逻辑提到前面，所以在这里做一个设置接口
	/// （这个逻辑的保存是出现在关卡开始HasViewWithWaitModule == false之后， 清空是出现在ClearData中，这里也就是说，一旦因为意外没有清空，就会导致后续关卡的loadSlot有残留）
	/// </summary>
	/// <param name="isUseHelp"></param>
	public void SetLevelHelpIsUse(bool isUseHelp)
	{
		isLevelUseHelp = isUseHelp;
	}

	/// <summary>
	/// Resets only the next-level inputs; the load slot, help flag and award numbers keep their
	/// values.
	/// </summary>
	public void ClearData()
	{
		isDarePvP = false;
		isLevelSuccess = false;
		CurrentLevelndex = 0;
	}

	public LoadSlotCellData loadSlotCellData;
	/// <summary>
	/// 关卡是否是读档的
	/// </summary>
	public bool isLevelLoad { get { return loadSlotCellData != null; } }

	/// <summary>
	/// 当前关卡是否使用过道具(可以是自动解or正常解)
	/// </summary>
	public bool isLevelUseHelp { get; private set; }


	/// <summary>
	/// 从存档读取关卡
	/// </summary>
	/// <param name="loadSlotCellData">读档数据</param>
	public void RequestLoadTheSlot(LoadSlotCellData loadSlotCellData)
	{
		this.loadSlotCellData = loadSlotCellData;
		CurrentLevelndex = Implement.SceneSelectLevel.Instance.LevelIndex;
		int max = RyAbsFrame.GetRyData<StaticClassicLevelData>().GetMaxLevelIndex(loadSlotCellData.McName);
		DtoUserExtend dtoUserExtend = RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend;
		var dtoPass = DtoFactory.CreateDtoPass(0, 0, currentMcName, max, PassLevelType.Classisc, ClassiscResult.Fail, string.Empty, string.Empty, dtoUserExtend.Nationality);
		RyAbsFrame.StaticStartCoroutine(SendNestingProtocol(dtoPass));
	}

	public void ClearLoadSlot()
	{
		loadSlotCellData = null;
	}

	#endregion

	#region 当前场景通过后展示的相关信息

	public int CurrentIntellectAward = 0;

	/// <summary>当前关卡通过后获得的金币</summary>
	public int CurrentGoldAward = 0;

	/// <summary>当前关卡通过后获得的经验(该值可能需要重构，应当为 "沙土令")</summary>
	public int CurrentExpAward = 0;

	public int CurrentRankSAward = 0;
	public int CurrentBaseRankAward = 0;

	/// <summary>
	/// 用来实时存储当前关卡剩余的CD道具数量
	/// 特别注意：这里还是存储的剩余的，因为加上的时候有问题啊===_===
	/// </summary>
	public int residueGoldCount = 0;

	/// <summary>
	/// 用来实时存储当前关卡剩余的经验刀数量
	/// </summary>
	public int residueExpCount = 0;

	/// <summary>用来实时存储当前关卡剩余的无限体力刀数量</summary>
	public int residueIntellectCount = 0;

	/// <summary>用来实时存储当前关卡剩余双三角配色刀数量</summary>
	public int residueMcDoubleTriangleScoreCount = -1;//-1标识首次秘技 

	/// <summary>
	/// Leaves CurrentBaseRankAward and residueMcDoubleTriangleScoreCount unchanged.
	/// </summary>
	public void ClearAllCount()
	{
		CurrentIntellectAward = 0;
		CurrentGoldAward = 0;
		CurrentExpAward = 0;
		CurrentRankSAward = 0;
		residueGoldCount = 0;
		residueExpCount = 0;
		residueIntellectCount = 0;
	}


	#endregion

	#region Helper

	/// <summary>是否拖拽过去了</summary>
	public bool isSelectMaxLevel
	{
		// Reads the max level from static data on each get and compares it with the scene's
		// selected index.
		get
		{
			int max = RyAbsFrame.GetRyData<StaticClassicLevelData>().GetMaxLevelIndex(currentMcName);
			return Implement.SceneSelectLevel.Instance.LevelIndex == max;
		}
	}
	McRotateManager mcRotateManager;
	#endregion
}
