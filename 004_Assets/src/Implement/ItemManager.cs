/*
 * Keeps one IItem object per item table row, keyed by item ID, and rebuilds or refreshes those
 * objects from server data. At setup, reflection finds every IItem class in the executing assembly
 * and maps each one's ItemType string to its Type, so a table row's ItemType can later pick the
 * class to instantiate. It also caches UI atlases by name and attaches the data-event handlers.
 * When the full user item list arrives, ItemDic is cleared and rebuilt: head, head ring, Mc and Mc
 * skin rows are paired with their owned record from StaticItemData or null, and other rows with
 * the server's DtoItem or the bare table row. Later update events re-Init existing entries, and
 * the click, buy and show methods read ItemDic, so they need a rebuild first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Velmelor.Data;
using Velmelor.Manager;
using Assets.mccode.Item.Abs;
using Rycommon.Event;
using Velmelor.LocalData;
using Velmelor.Frame;
using Rycommon.Utility;
using static Com.Dorvilio.Model.McProtobufMessage;
using Velmelor.Net;
using Implement.Mc.AbsBaseClass;
using Velmelor.Extend;

namespace Implement {
	public sealed class ItemManager:RyAbsManager {
		private ItemManager ()
		{

		}
		/// <summary>
		/// ThreadStatic gives each thread its own field, so reading Instance on another thread
		/// lazily builds a separate ItemManager.
		/// </summary>
		[ThreadStatic]
		private static ItemManager _instance;

		/// <summary>
		/// Filled from local data in RegisterCareEvent, keyed by ItemID; ToDictionary throws if two
		/// rows share an ItemID, and the field stays null until then.
		/// </summary>
		public Dictionary<int,LD_ItemLocalExtraDataTable> ItemLocalExtraDic;
		/// <summary>
		/// Maps an ItemType string to the IItem class that reports it; filled by GetAllItemScript,
		/// and Add throws if two classes report the same ItemType.
		/// </summary>
		Dictionary<string,Type> ItemInterfaceDic=new Dictionary<string, Type> ();
		public Dictionary<int,IItem> ItemDic=new Dictionary<int, IItem> ();
		/// <summary>
		/// Read when the singleton is constructed, so a StaticItemData must already be registered
		/// with the frame at that point.
		/// </summary>
		StaticItemData staticItemData=RyAbsFrame.GetRyData<StaticItemData>();

		/// <summary>
		/// Keyed by the atlas asset name; two atlases with the same name make Add throw.
		/// </summary>
		public Dictionary<string,UIAtlas> AtlasDic=new Dictionary<string, UIAtlas>();
		public static ItemManager Instance{
			get{ 
				return _instance??(_instance=new ItemManager());	
			}
		}
		/// <summary>
		/// Only the first call initialises and registers the instance with the frame; later calls
		/// just log.
		/// </summary>
		public static void SetToFrame(){
			if(!RyAbsFrame.IsSetManager<ItemManager> ()){
				var tempInstnace = Instance;
				tempInstnace.Init ();
				RyAbsFrame.SetRyManager<ItemManager> (tempInstnace);
			}

			else{
				Rycommon.Debug.RyDebuger.Log (Instance + " is Inited");
			}
		}
		/// <summary>
		/// GetAllItemScript runs before any handler is attached, because every handler that creates
		/// items looks classes up in ItemInterfaceDic.
		/// </summary>
		protected override void RegisterCareEvent ()
		{				
			GetAllItemScript ();
			ReadAllAtlas ();
			GetRuleDic ();
			RyAbsFrame.StaticWatchEvent (EventCode.Data_GetUserAllItem, OnGetUserAllItem);
			RyAbsFrame.StaticWatchEvent (EventCode.Data_InvisiableItemHeadListUpdate, UpdateInvisiableItem_Head);
			RyAbsFrame.StaticWatchEvent (EventCode.Data_InvisiableItemHeadRingListUpdate,UpdateInvisiableItem_HeadRing);
			RyAbsFrame.StaticWatchEvent (EventCode.Data_InvisiableItemMcListUpdate,UpdateInvisiableItem_Mc);
			RyAbsFrame.StaticWatchEvent (EventCode.Data_InvisiableItemSkinListUpdate, UpdateInvisiableItem_McSkin);
			//更新专属道具附加表
			ItemLocalExtraDic=RyLocalDataWrapper<LD_ItemLocalExtraDataTable>.AllData.ToDictionary (it => it.ItemID, it => it);
		}
		void GetRuleDic ()
		{
		}
		/// <summary>
		/// For each Mc and skin table row, re-Inits the existing entry or creates and adds a new
		/// one, pairing it with the owned record. Mc rows match owned Content against the Mc name,
		/// and skin rows match on the SkinID parsed from ItemExtra. When nothing is owned, Find
		/// yields the default value, which is null for a class.
		/// </summary>
		public void OnFirstInitMcAndSkinItnerface(){

			staticItemData.McList.ForEach (mc => {
				//如果女神列表中已经拥有女神
				var resMC=staticItemData.OwnMcList.Find(te=>te.Content.Equals(mc.Mc));

				if(ItemDic.ContainsKey(mc.ID))
				ItemDic[mc.ID].Init(new InvisibleItem(mc,resMC));
				else
				{
					// Throws KeyNotFoundException if no IItem class reports this row's ItemType.
					var newInterface=Activator.CreateInstance(this.ItemInterfaceDic[mc.ItemType])as IItem;
					ItemDic.Add (mc.ID,newInterface.Init (new InvisibleItem(mc,resMC)));
				}
			});
			staticItemData.SkinList.ForEach (skin => {
				// ItemExtra holds the skin ID as text, e.g. "12" becomes 12; non-numeric text
				// throws FormatException.
				var skinID=Convert.ToInt32(skin.ItemExtra);
				//如果皮肤列表中已经拥有皮肤
				var resSkin=staticItemData.OwnSkinList.Find(te=>te.SkinID.Equals(skinID));
				if(ItemDic.ContainsKey(skin.ID))
				ItemDic[skin.ID].Init(new InvisibleItem_Skin(skin,resSkin));
				else
				{
					var newInterface=Activator.CreateInstance(this.ItemInterfaceDic[skin.ItemType])as IItem;
					ItemDic.Add (skin.ID,newInterface.Init (new InvisibleItem_Skin(skin,resSkin)));
				}
			});
		}
		void ReadAllAtlas ()
		{
			// Loads every UIAtlas under a Resources folder path "atlas".
			var arr=UnityEngine.Resources.LoadAll<UIAtlas> ("atlas");
			foreach (var item in arr) {
				AtlasDic.Add (item.name, item);
			}
		}
		void GetAllItemScript ()
		{
			// Only classes in this assembly are scanned, so IItem implementations elsewhere never
			// get an ItemType mapping.
			var mAssembly=Assembly.GetExecutingAssembly ();
			//得到继承ItemInterface的所有类的类型
			var typedict=RyReflection.GetTypeDictionary<IItem> (mAssembly);
			//对未能或已经实例化的物品做实例化
			foreach (var item in typedict.Values) {		
				// The instance is created only to read its ItemType, so each IItem class needs a
				// public parameterless constructor.
				var temp=Activator.CreateInstance (item)as IItem;

				ItemInterfaceDic.Add (temp.ItemType, item);
			}
		}
		void OnGetUserAllItem (RyEventData eventData)
		{			
			var data=eventData.Data as DtoItemListAndPriceList;		
			// Old IItem objects are dropped rather than reused, so any outside reference to them
			// no longer sees later updates.
			ItemDic.Clear ();
			// Each lookup is built with ToDictionary, which throws on a duplicate key.
			var dicAllItemSvr=data.OwnItemList.ToDictionary (item => item.ItemID, item => item);
			var dicHeadSvr=staticItemData.OwnHeadList.ToDictionary (head => head.Content, head => head);
			var dicHeadRSvr=staticItemData.OwnHeadRingList.ToDictionary (headR => headR.Content, headR => headR);
			var dicMcSvr=staticItemData.OwnMcList.ToDictionary (mc => mc.Content, mc => mc);
			var dicSkinSvr=staticItemData.OwnSkinList.ToDictionary (skin => skin.SkinID, skin => skin);

			// Every table row gets exactly one new entry, whether or not the user owns it.
			foreach (var itemTable in RyAbsFrame.GetRyData<StaticItemData>().ItemDic.Values) {
				var newInterface=Activator.CreateInstance (this.ItemInterfaceDic [itemTable.ItemType]) as IItem;
				//新创建的道具为隐藏道具的时候
				if (itemTable.ItemType == ItemType.Head.ToString ()) {
					// Head and head ring rows find ownership by matching ItemExtra against the
					// owned record's Content; the paired record is null when the item is not
					// owned.
					ItemDic.Add (itemTable.ID, newInterface.Init (new InvisibleItem (itemTable, dicHeadSvr.ContainsKey (itemTable.ItemExtra) ? dicHeadSvr [itemTable.ItemExtra] : null)));
				} 

				else if(itemTable.ItemType == ItemType.HeadRing.ToString ()){
					ItemDic.Add (itemTable.ID, newInterface.Init (new InvisibleItem (itemTable, dicHeadRSvr.ContainsKey (itemTable.ItemExtra) ? dicHeadRSvr [itemTable.ItemExtra] : null)));
				}
				//新创建的道具为女神的时候
				else if (itemTable.ItemType == ItemType.McItem.ToString ()) {
					// Mc rows match on the Mc field instead of ItemExtra.
					ItemDic.Add (itemTable.ID, newInterface.Init (new InvisibleItem (itemTable, dicMcSvr.ContainsKey (itemTable.Mc) ? dicMcSvr [itemTable.Mc] : null)));
				}
				//新创建的道具为女神皮肤的时候
				else if (itemTable.ItemType == ItemType.McSkin.ToString ()) {
					var skinID=Convert.ToInt32(itemTable.ItemExtra);
					ItemDic.Add (itemTable.ID, newInterface.Init (new InvisibleItem_Skin (itemTable, dicSkinSvr.ContainsKey (skinID) ? dicSkinSvr [skinID] : null)));
				}
				else {					
					// Other items use one of two Init overloads: the server's DtoItem if owned,
					// otherwise the table row alone.
					ItemDic.Add (itemTable.ID, dicAllItemSvr.ContainsKey (itemTable.ID) ? newInterface.Init (dicAllItemSvr [itemTable.ID]) : newInterface.Init (itemTable));
				}
			}
		}
		/// <summary>
		/// Re-Inits the existing entry for each owned head. A Content with no matching table row
		/// leaves tab null and throws, and an ID not yet in ItemDic throws KeyNotFoundException.
		/// </summary>
		void UpdateInvisiableItem_Head (RyEventData eventData)
		{
			var headdata=eventData.Data as List<DtoOwnInvisibleItem>;
			headdata.ForEach (head => {
				//为StaticTable赋值新的属性
				var tab=staticItemData.HeadList.Find(item=>item.ItemExtra.Equals(head.Content));
				ItemDic[tab.ID].Init(new InvisibleItem(tab,head));
			});
		}
		void UpdateInvisiableItem_HeadRing (RyEventData eventData)
		{
			var headRingData=eventData.Data as List<DtoOwnInvisibleItem>;
			headRingData.ForEach (headR => {
				//为StaticTable赋值新的属性
				var tab=staticItemData.HeadRingList.Find(item=>item.ItemExtra.Equals(headR.Content));
				ItemDic[tab.ID].Init(new InvisibleItem(tab,headR));
			});
		}
		void UpdateInvisiableItem_Mc (RyEventData eventData)
		{
			var mcdata=eventData.Data as List<DtoOwnInvisibleItem>;
			mcdata.ForEach (mc => {
				//为StaticTable赋值新的属性
				var tab=staticItemData.McList.Find(item=>item.Mc.Equals(mc.Content));
				ItemDic[tab.ID].Init(new InvisibleItem(tab,mc));
			});
		}
		void UpdateInvisiableItem_McSkin(RyEventData eventData)
		{
			var mcSkindata=eventData.Data as List<DtoOwnMcSkinItem>;
			mcSkindata.ForEach (mc => {
				//为StaticTable赋值新的属性
				var tab=staticItemData.SkinList.Find(item=>item.ItemExtra.Equals(mc.SkinID.ToString()));
				ItemDic[tab.ID].Init(new InvisibleItem_Skin(tab,mc));
			});
		}
		/// <summary>
		/// 尝试打开新手礼包的界面.如果新手礼包存在为打开过的,就尝试弹新手礼包界面
		/// </summary>
		public void TryOpenViewNewPlayerGift(){
			var reItem=RyAbsFrame.GetRyData<AbsUserData>().GetItemList("NewPlayerGift");

			// The view opens only when exactly one NewPlayerGift item exists and its IsOverAble is
			// 0.
			if(reItem.Count==1&&reItem[0].IsOverAble==0){
				this.ExIssueEvent(EventCode.View_OpenNewPlayerGift);	
			}
		}

		/// <summary>
		/// Sends Item_Use with the item. In the SendProtocol callback it force-closes the HTTP
		/// module before handing the protocol to the optional caller callback.
		/// </summary>
		public void UseItem(DtoItem item,Action<RyAbsProtocol> protolAction){
			RyAbsProtocol.Init (Share_mc.Protocol.McLogicCode.Item_Use,item).SetIsCloseOpsat(false).
				SendProtocol (p => {
					RyAbsFrame.GetRyModule<RyAbsHttpModule> ().ForceClose ();
					if(protolAction!=null)
						protolAction (p);
				});
		}
		/// <summary>
		/// 在背包中使用道具时调用此方法,如果背包中没有这个ID的道具则不作处理,如果有这个道具则标记需要使用的道具id,当拉取成功后自动调用
		/// </summary>
		/// <param name="itemID">道具ID.</param>
		/// <param name="onUseSuccess">拉取数据成功后的回调</param>
		public void ClickItem(int itemID,Action onUseSuccess=null){

			// An unknown ID is only logged; the callback is never run.
			if (ItemDic.ContainsKey (itemID)) {
				ItemDic [itemID].ClickInBag (null,null,onUseSuccess);
			} else {
				Rycommon.Debug.RyDebuger.LogError (string.Format("道具未找到,道具ID【{0}",itemID));
			}
		}
		/// <summary>
		/// 请求购买女神。
		/// </summary>
		/// <param name="mcName">女神名称.</param>
		/// <param name="onBuySuccess">成功购买后的操作</param>
		public void RequestBuyMc(string mcName,Action onBuySuccess=null){
			// An unknown Mc name leaves tab null and throws when ItemDic is indexed.
			var tab=staticItemData.McList.Find(mc=>mc.Mc.Equals(mcName));
			// Before the caller's callback, it asks ActivityManager to check the unlock for this
			// Mc.
			ItemDic[tab.ID].ClickInBag (()=>{
				RyAbsFrame.GetRyManager<ActivityManager>().CheckUnlockMc(mcName);
				if(onBuySuccess!=null)
				onBuySuccess ();
			});
		}
		/// <summary>
		/// 请求购买女神皮肤。
		/// </summary>
		/// <param name="skinID">皮肤ID.</param>
		/// <param name="onBuySuccess">成功购买后的回调操作</param>
		public void RequestBuyMcSkin(int skinID,Action onBuySuccess=null){
			var tab=staticItemData.SkinList.Find(skin=>skin.ItemExtra.Equals(skinID.ToString()));
			ItemDic[tab.ID].ClickInBag (onBuySuccess);
		}
		/// <summary>
		/// Only McSkin and McItem rows open the item show scene; other IDs, or IDs missing from the
		/// table, do nothing.
		/// </summary>
		public void TryShowItemScene(int ItemID){
			if(staticItemData.ItemDic.ContainsKey(ItemID)){
				var tab=staticItemData.ItemDic[ItemID];
				if(tab.ItemType==ItemType.McSkin.ToString()||tab.ItemType==ItemType.McItem.ToString()){					
					// Local extra data is optional and passed as null when absent. The first
					// callback prepares rotation for the shown object, and the second starts the
					// rotate manager's item show.
					var sceneShowInfo=new SceneItemShowInfo(ItemLocalExtraDic.ContainsKey(ItemID)?ItemLocalExtraDic [ItemID]:null,staticItemData.ItemDic[ItemID],(go,skinID)=>{
						RyAbsFrame.GetRyManager<McRotateManager>().InitDataForItemShow(go);
						// A skinID of -1 skips the skin step; any other value sends the
						// InvisibleItemSkinList entry for this item ID to McSkinManager.
						if(skinID!=-1){
							var data=staticItemData.InvisibleItemSkinList.Find(sk=>sk.ItemTable.ID==ItemID);
							RyAbsFrame.GetRyManager<McSkinManager>().ItemShow(data);
						}


					},(go)=>{
						RyAbsFrame.GetRyManager<McRotateManager>().ItemShow(go);

					});
					this.ExIssueEvent(EventCode.Scene_EnterSceneItemShow,sceneShowInfo);
				}
			}
		}

	}
}
