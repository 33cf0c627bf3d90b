/*
 * Shows a popup grid of head images the player can choose from, and sends the chosen one to the
 * server. The list has the head atlas sprites whose names do not contain "charge", followed by the
 * Content of each owned head item. InitData gathers the names and the current head,
 * InitFixdeElement binds the widgets, and DrawFixedView fills the grid. Clicking the current head
 * only shows a tip. Any other head sends an update, and local state changes only when the reply
 * arrives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Com.Dorvilio.Model.McProtobufMessage;
using Implement;
using Rycommon.Event;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.Net;
using Velmelor.View;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.View.Ngui;
using Share_mc.Protocol;
using UnityEngine;

namespace View.ViewScript
{
	public class ViewChangeHead : RyViewBase
	{
		[ThreadStatic]
		private static ViewChangeHead m_Instance = null;

		public static ViewChangeHead Instance
		{
			// The field is ThreadStatic, so each thread lazily creates and keeps its own instance.
			get { return m_Instance ?? (m_Instance = new ViewChangeHead()); }
		}

		private ViewChangeHead():base("view_change_head",false,
			RyViewType.Popup,Implement.View.ImplViewId.ViewChangeHead,ViewHasFixedType.NotHave,false,true,false)
		{
			
		}

		#region 界面元素

		#region 动态

		private Rygrid rygrid_head;
		private RyUEButton button_back;
		private UIScrollView scroll_view_head;

		#endregion

		#endregion

		private List<string> headList;
		private string headNow;

		#region UI基础函数
		
		protected override void InitData()
		{
			headList = GetHeadList();
			List<DtoOwnInvisibleItem> tempList = RyAbsFrame.GetRyData<StaticItemData>().OwnHeadList;
            
			// Owned heads are appended after the atlas sprites, so the grid shows atlas names
			// first and then owned items in list order.
			if (tempList != null && tempList.Count > 0)
			{
				headList.AddRange(tempList.Select((DtoOwnInvisibleItem temp) => { return temp.Content; }));
			}

			// Kept so that a click on the head already in use can be recognised without a request.
			this.headNow = RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend.HeadImage;
		}

		protected override void InitExternalUiElement()
		{
		}

		protected override void InitFixdeElement()
		{
			button_back = GetElement<RyUEButton>("button_back");
			rygrid_head = GetElement<Rygrid>("rygrid_head");
			scroll_view_head = GetElement<UIScrollView>("scroll_view_head");
		}

		protected override void InitDynamicElement()
		{
		}

		protected override void RegisterFixedEvent()
		{
			button_back.OnClicked = OnReturnClick;
		}

		protected override void RegisterDynamicEvent()
		{
		}

		protected override void RegisterExternalEvent()
		{
		}

		protected override void DrawFixedView()
		{
			SetRyLabelForIl8n("label_change_head_title", "更换头像");
			SetHeadGrid();
		}

		protected override void DrawDynamicView()
		{
		}

		#endregion

		private void SetHeadGrid()
		{
			// Creates one cell per name in headList, using the same prefab name for both template
			// arguments.
			this.rygrid_head.SetTemplate(this.headList, "button_head_cell", "button_head_cell");
			this.rygrid_head.OnItemClick = OnCLickItem;
			int childCount = this.rygrid_head.transform.childCount;
			for (int i = 0; i < childCount; i++)
			{
				Transform child = this.rygrid_head.GetChild(i);
				HeadImgCell component = child.GetComponent<HeadImgCell>();
				// Children that already carry a HeadImgCell are skipped, so redrawing never adds a
				// second component to a reused cell.
				if (component != null)
				{
					continue;
				}

				component = child.gameObject.AddComponent<HeadImgCell>();
				// Each new cell is initialised with the name of this view's root object.
				component.Init(this.ViewRoot.name);
			}
		}

		private void OnReturnClick()
		{
			this.CloseAndReturn();
		}

		private List<string> GetHeadList()
		{
			GameObject gameObject = Resources.Load("atlas/Atlas_UI_Head", typeof(GameObject)) as GameObject;
			if (gameObject == null)
			{
				return null;
			}
            
			UIAtlas component = gameObject.GetComponent<UIAtlas>();
			List<string> tempList = new List<string>();
			// Sprites are filtered by name, and the rest keep atlas order; for example, a sprite
			// with "charge" in its name never appears in the grid.
			component.spriteList.Where((UISpriteData at) => !at.name.Contains("charge")).ToList<UISpriteData>()
				.ForEach(delegate(UISpriteData a) { tempList.Add(a.name); });
			return tempList;
		}

		private void OnCLickItem(GridItemBase itemBase)
		{
			// The cell data is the head name string that SetTemplate received from headList.
			string headName = itemBase.data as string;
			this.PlaySoundEffect();
			if (headName.Equals(headNow))
			{
				this.CreateFloatTipView("当前头像");
				return;
			}

			// The reply handler updates the user extend head, raises DataChange, records headNow
			// and runs OnClickWidgetRoot, then shows the success tip; nothing changes locally
			// before the reply.
			RyAbsProtocol.Init(McLogicCode.User_UpdateHead).AppendData("head", headName).SendProtocol(delegate(RyAbsProtocol s)
			{
				RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend.HeadImage = headName;
				RyAbsFrame.GetRyData<AbsUserData>().DataChange();
				this.headNow = headName;
				this.OnClickWidgetRoot();
				this.ExIssueEvent(RyEventCode.View_CreateFloatTip, "更换头像成功", null);
			});
		}

		private void PlaySoundEffect()
		{
			McUsing.SendSoundEffect(this, "soundeffect_click_new");
		}
	}
}
