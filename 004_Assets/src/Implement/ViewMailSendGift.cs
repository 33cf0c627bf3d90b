/*
 * Shows a gift-sending view for one friend, with the friend's head image, their nickname and two
 * buttons. Each button mails that friend one unit of gold or stamina. Both handlers build the mail
 * with CreateDtoMail and attach the friend's user id. On a success code they show a float tip and
 * store the user data from the reply. InitData must set dtoFriend before the view is drawn or a
 * button is clicked.
 */
using System;
using Rycommon.BaseType.InheritEnum;
using Velmelor.Extend;
using Share_mc.Protocol;
using static Com.Dorvilio.Model.McProtobufMessage;
using Implement.View;
using Velmelor.Frame;
using Velmelor.Data;
using Velmelor.Net;
using Velmelor.View;
using UnityEngine;
using Velmelor.UIExtendFrame.Ngui;

namespace Implement
{
	public sealed class ViewMailSendGift : Velmelor.View.Ngui.RyViewBase
	{
		/// <summary>
		/// With ThreadStatic, each thread has its own field, so Instance lazily builds a separate
		/// view on every thread that reads it.
		/// </summary>
		[ThreadStatic]
		private static ViewMailSendGift m_Instance;
		private DtoFriend dtoFriend;
		private RyUEButton button_send_stamina, button_send_intellect;
		private UISprite sprite_reciver_icon;

		// 单例模式
		public static ViewMailSendGift Instance
		{
			get { return m_Instance ?? (m_Instance = new ViewMailSendGift()); }
		}

		// 构造函数
		private ViewMailSendGift()
			: base("view_mail_send_gift", false, RyViewType.Normal, ImplViewId.ViewMailSendGift, ViewHasFixedType.Have, false, true) {}

		// 初始化数据
		protected override void InitData()
		{
			// The as cast gives null when Data is not a DtoFriend, and DrawFixedView and both
			// handlers would then throw on dtoFriend.
			dtoFriend = Data as DtoFriend;
		}

		// 初始化外部UI元素
		protected override void InitExternalUiElement() { }

		// 初始化固定元素
		protected override void InitFixdeElement()
		{
			button_send_intellect = GetElement<RyUEButton>("button_send_intellect");
			button_send_stamina = GetElement<RyUEButton>("button_send_stamina");
			sprite_reciver_icon = GetElement<UISprite>("sprite_reciver_icon");
		}

		// 初始化动态元素
		protected override void InitDynamicElement() { }

		// 注册固定界面事件
		protected override void RegisterFixedEvent()
		{
			button_send_intellect.OnClicked = OnClickSendIntellect;
			button_send_stamina.OnClicked = OnClickSendStamina;
		}

		// 注册动态界面事件
		protected override void RegisterDynamicEvent() { }

		// 注册外部事件
		protected override void RegisterExternalEvent() { }

		// 绘制固定界面
		protected override void DrawFixedView()
		{
			sprite_reciver_icon.spriteName = dtoFriend.HeadImage;
			SetRyLabelNoIl8n("label_reciver", dtoFriend.NickName);
		}

		// 绘制动态界面
		protected override void DrawDynamicView() { }

		#region 一些工具和杂事
		/// <summary>
		/// Takes the sender fields from the current user's data and the receiver from dtoFriend.
		/// Both counts start at zero, so each caller sets only the amount it sends.
		/// </summary>
		private DtoMail CreateDtoMail()
		{
			DtoUserExtend DtoSelf = RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend;
			return new DtoMail()
			{
				SenderNickName = DtoSelf.NickName,
				SenderHeadImage = DtoSelf.HeadImage,
				ReceiverNickName = dtoFriend.NickName,
				ContentDesc = null,
				GoldCount = 0,
				StaminaCount = 0
			};
		}
		/// <summary>
		/// Despite the button's name, this handler sends GoldCount 1.
		/// </summary>
		private void OnClickSendIntellect()
		{
			DtoMail tmpMail = CreateDtoMail();
			tmpMail.GoldCount = 1;
			tmpMail.ContentDesc = "发送金币测试";
			RyAbsProtocol.Init(McLogicCode.Mail_SendMail, tmpMail)
				.AppendData("TargetID", dtoFriend.UserId)
				.SendProtocol(protocol =>
				{
					// Any other error code is dropped with no tip and no data update.
					if(protocol.ErrorCode == ((RyUshortEnum)RyErrorCode.Common_Success).Value)
					{
						this.ExIssueEvent(Rycommon.Event.RyEventCode.View_CreateFloatTip, "成功赠送金币");
						DtoUserExtend dtoSelfExtend = protocol.GetMessage<DtoUserExtend>();
						// Replaces the cached user data with the server's copy, so later reads of
						// AbsUserData see the state after the gift.
						RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend = dtoSelfExtend;
					}
				});
		}
		private void OnClickSendStamina()
		{
			DtoMail tmpMail = CreateDtoMail();
			tmpMail.StaminaCount = 1;
			tmpMail.ContentDesc = "发送体力测试";
			RyAbsProtocol.Init(McLogicCode.Mail_SendMail, tmpMail)
				.AppendData("TargetID", dtoFriend.UserId)
				.SendProtocol(protocol =>
				{
					if(protocol.ErrorCode == ((RyUshortEnum)RyErrorCode.Common_Success).Value)
					{
						this.ExIssueEvent(Rycommon.Event.RyEventCode.View_CreateFloatTip, "成功赠送体力");
						DtoUserExtend dtoSelfExtend = protocol.GetMessage<DtoUserExtend>();
						RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend = dtoSelfExtend;
					}
				});
		}
		#endregion
	}
}
