/*
 * Base for bag items backed by a DtoItem. Init lets the subclass register its dialog buttons
 * through AddInfoList, then stores the DtoItem, whose ItemID selects the cached static table row.
 * ClickInBag opens a details dialog with those buttons. RequireUsedItem hands the DtoItem to
 * ItemManager with OnSendUseItemProtocol as the callback; on success that runs UseItem, which
 * calls OnUsedItem, and then raises Data_AfterUseItem with the returned lists. Sell asks for
 * confirmation first, and TrueSell then sends Item_SellToSystem and replaces the user extension
 * and owned-item list from the reply.
 */
using System.Collections.Generic;
using static Com.Dorvilio.Model.McProtobufMessage;
using Implement;
using Rycommon;
using Rycommon.BaseType.InheritEnum;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.Net;
using Rycommon.Event;
using Share_mc.Protocol;

namespace Assets.mccode.Item.Abs
{
	public abstract class AbsItem : IItem
	{
		private int _itemID;
		protected DtoItem dtoItem;
        public abstract string ItemType { get; }
		protected StaticItemData staticItemData = RyAbsFrame.GetRyData<StaticItemData>();
	    /// <summary>
	    /// Created lazily by AddInfoList, so it stays null if a subclass adds no buttons.
	    /// </summary>
	    protected List<itemDialogInfoSingle> InfoSingleList;

		protected AbsItem()
		{

		}

		public int StaticItemID
		{
			get { return dtoItem.ItemID; }
		}

		public bool isDtoItem
		{
			get { return dtoItem != null; }
		}

		public virtual IItem Init( object item )
		{
		    // Runs before dtoItem is assigned, so button registration may only store delegates and
		    // must not read ItemTable.
		    InitInfoSingleList();
			dtoItem = item as DtoItem;
		    return this;
		}

		/// <summary>
		/// 使用道具
		/// </summary>
		public abstract void OnUsedItem();



		public virtual void UseItem()
		{
		    OnUsedItem();

		}

        public virtual void ClickInBag(System.Action onBuySuccess = null, System.Action onBuyCancel = null, System.Action onUseSuccess = null, System.Action onUseCancel = null, object obj = null)
		{
            // Only the description reaches the dialog; ShowDialog uses a fixed title.
            ShowDialog( McUsing.TryGetIl8nContentFromJson( ItemTable.Name ),
                McUsing.TryGetIl8nContentFromJson( ItemTable.Desc ) );
		}

	    protected void AddInfoList( string name,System.Action action )
	    {
	        if( InfoSingleList == null )
	        {
	            InfoSingleList = new List<itemDialogInfoSingle>();
	        }
	        InfoSingleList.Add( new itemDialogInfoSingle( name,action ) );
	    }
        protected abstract void InitInfoSingleList();

		/// <summary>
		/// 物品静态表
		/// </summary>
		protected LD_StaticItemTable ItemTable
		{
			// Looked up on first access and then cached. It needs dtoItem set, and an ItemID
			// missing from ItemDic makes the dictionary indexer throw KeyNotFoundException.
			get { return _itemTable ?? ( _itemTable = GetCurrentStaticTable() ); }
		}
		private LD_StaticItemTable _itemTable;
		
		#region 使用道具
		protected void RequireUsedItem()
		{
			ItemManager itemMgr = RyAbsFrame.GetRyManager<ItemManager>();
			itemMgr.UseItem( dtoItem, OnSendUseItemProtocol);
		}
        #endregion
        



        #region 静态辅助
        private LD_StaticItemTable GetCurrentStaticTable()
		{
			return RyAbsFrame.GetRyData<StaticItemData>().ItemDic[ StaticItemID ];
		}
		protected void ShowDialog( string title, string desc )
		{
			ItemDialogInfo info = new ItemDialogInfo( "详情", desc, ItemTable,InfoSingleList );
			this.ExIssueEvent( EventCode.View_OpenItemDialog, info );
		}
		protected void CloseView()
		{
			this.ExIssueEvent( RyEventCode.View_Close );
		}

		#endregion


		#region 出售道具
		/// <summary>
		/// 物品出售请求
		/// </summary>
		public virtual void Sell()
		{
			int goldNum = staticItemData.ItemPriceDic[ ItemTable.ID ].Sell_Gold;
			int intellectNum = staticItemData.ItemPriceDic[ ItemTable.ID ].Sell_Intellect;
			// The first slot reads "魔方" for experience cards and "皮肤" for every other type. The
			// amount shows gold unless the gold price is 0; for example, Sell_Gold 0 and
			// Sell_Intellect 50 give "50" with "智力".
			string content = McUsing.GetIl8N( "你已经拥有该{0}，出售该体验卡获得{1}{2}", ( ItemType == Com.Dorvilio.Model.McProtobufMessage.ItemType.McExperienceCard.ToString() ? "魔方" : "皮肤" ), ( goldNum == 0 ? intellectNum.ToString() : goldNum.ToString() ), ( goldNum == 0 ? "智力" : "金币" ) );

            // The sale request is only sent from this confirm callback, through TrueSell.
            this.CreateDialogView( content,null,null,()=>
            {
                TrueSell();
            }, true,false,true);
		}


		/// <summary>
		/// When onFinish is given, it runs instead of the default "出售成功" tip.
		/// </summary>
		protected void TrueSell( System.Action onFinish = null )
		{
			RyAbsProtocol.Init( McLogicCode.Item_SellToSystem )
				.AppendData( "ItemID", ItemTable.ID )
				.SetIsCloseOpsat( false )
				.SendProtocol( protocol =>
				{
					protocol.ErrorCode.Swith( protocol )
					.Case( RyErrorCode.Common_Success.Value, ( success ) =>
					{
						Dto_AfterSellItemUpdateList list = success.GetMessage<Dto_AfterSellItemUpdateList>();
						RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend = list.UserExtend;
						staticItemData.OwnItems = list.OwnItemList;
						
						this.ExIssueEvent( EventCode.Data_ItemListUpdate );
					    // The request was sent with SetIsCloseOpsat(false), and each handled
					    // branch calls ForceClose itself.
					    RyAbsFrame.GetRyModule<RyAbsHttpModule>().ForceClose();
					    
					    if ( onFinish != null )
				        {
				            onFinish();
				        }
					    else
				        {
                            this.ExIssueEvent( RyEventCode.View_CreateFloatTip, "出售成功" );
				        }
						
					} )
					.Case( McErrorCode.Item_SellNoItem.Value, ( noitem ) =>
					{
					    RyAbsFrame.GetRyModule<RyAbsHttpModule>().ForceClose();
                        this.ExIssueEvent( RyEventCode.View_CreateFloatTip, "道具出售失败" );
					} )
					.Default();
                 } );
        }


		#endregion

		#region 道具使用
		protected virtual void OnSendUseItemProtocol( RyAbsProtocol protocol )
		{
			if( protocol.ErrorCode == RyErrorCode.Common_Success.Value )
			{
				// UseItem is virtual and by default forwards to OnUsedItem, so the subclass reacts
				// to a confirmed use before the item list update is published.
				UseItem();
				SendUpdateItemList( protocol );
			}
			else if( protocol.ErrorCode == McErrorCode.Item_OverTime.Value )
			{
				this.CreateFloatTipView( "道具超时" );
			}
			else if( protocol.ErrorCode == McErrorCode.Item_DontExit.Value )
			{
				this.CreateFloatTipView( "道具不存在或者已经用完" );
			}
			else
			{
				OnOtherErrcode( protocol );
			}
		}

		protected void SendUpdateItemList( RyAbsProtocol protocol )
		{
			DtoItemListAndPriceList dtoData = protocol.GetMessage<DtoItemListAndPriceList>();
			this.ExIssueEvent( EventCode.Data_AfterUseItem, dtoData ); //更新物品数量
		}
		protected virtual void OnOtherErrcode( RyAbsProtocol protocol )
		{

		}

		#endregion
	}
}
