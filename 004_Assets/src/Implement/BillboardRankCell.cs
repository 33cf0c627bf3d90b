/*
 * Renders one row of a grade-score leaderboard from a DtoUserLevelBillboard, with fight, friend,
 * mail and profile buttons. GetElement caches child widgets once per instance and InitData takes
 * the row's data. Draw then rebinds the clicks, chooses a head image and paints the name, rank,
 * sex, nationality and grade icons. A fight click first sends a Fight_Enter request, and only on
 * success fills the shared FightManager and opens the level list view. Remote head pictures come
 * through a global event that is subscribed at most once and removed in DestroyClean.
 */
using Rycommon;
using System;
using UnityEngine;
using Velmelor.View;
using Velmelor.Net;
using Velmelor.UIExtendFrame.Ngui;
using static Com.Dorvilio.Model.McProtobufMessage;
using Velmelor.Extend;
using Velmelor.Frame;
using Rycommon.Event;
using Rycommon.BaseType.InheritEnum;
using Share_mc.Protocol;
using Implement.Manager;

namespace Implement
{
	public sealed class BillboardRankCell : RyCell
	{
		/// <summary>
		/// Shared manager that OnSendFightSuccess fills with the opponent's details. readonly fixes
		/// only the reference, not its fields.
		/// </summary>
		private readonly FightManager fightManager = RyAbsFrame.GetRyManager<FightManager> ();

		private RyUEButton button_fight;
		private RyUEButton button_friend_apply;
		private RyUEButton button_send_message;
		private RyUEButton button_head;
		private UIButton   uibutton_head;

		private UILabel label_user_name;
		private UILabel label_rank_score;
		private UILabel label_player_rank;
		private UILabel label_grade;
		private UILabel label_rank_star_count;
	
		private UISprite sprite_rank_num;
		private UISprite sprite_rank_star;
		private UISprite sprite_ring;
		private UISprite sprite_nationality;
		private UISprite sprite_head;
		private UISprite sprite_rank_type;
		private UISprite sprite_sex;
		
		private UITexture texture_head;

		/// <summary>
		/// Makes GetElement do its child lookups only the first time it is called on this instance.
		/// </summary>
		private bool isInit = false;

		/// <summary>
		/// Null until InitData runs. The draw and click methods dereference it without checks.
		/// </summary>
		private DtoUserLevelBillboard dtoUserLevelBillboard = null;

		public BillboardRankCell ()
		{
		}

		
		
		protected override void GetElement()
		{
			// These paths must match the prefab. A missing child makes FindChild return null and
			// GetComponent throw.
			if (isInit == false) 
			{
				this.button_fight        = this.transform.FindChild ("button_fight").GetComponent<RyUEButton> ();
				this.button_friend_apply = this.transform.FindChild ("button_friend_apply").GetComponent<RyUEButton> ();
				this.button_send_message = this.transform.FindChild("button_send_message").GetComponent<RyUEButton>();
				this.button_head 		 = this.transform.FindChild ("button_head").GetComponent<RyUEButton> ();
				this.uibutton_head 		 = McUsing.GetUiButton (button_head);
				
				this.label_user_name 	  = this.transform.FindChild ("label_user_name").GetComponent<UILabel> ();
				this.label_rank_score 	  = this.transform.FindChild ("label_rank_score").GetComponent<UILabel> ();
				this.label_player_rank 	  = this.transform.FindChild ("label_player_rank").GetComponent<UILabel> ();
				this.label_grade 	  	  = this.transform.FindChild ("label_grade").GetComponent<UILabel> ();
				this.label_rank_star_count = this.transform.FindChild("sprite_rank_type/label_rank_star_count").GetComponent<UILabel>();
				
				this.sprite_head 		  = this.transform.FindChild ("button_head/sprite_head").GetComponent<UISprite> ();  
				this.sprite_rank_type     = this.transform.FindChild ("sprite_rank_type").GetComponent<UISprite> ();
				this.sprite_ring          = this.transform.FindChild ("button_head/sprite_ring").GetComponent<UISprite>();
				this.sprite_rank_num      = this.transform.FindChild ("sprite_rank_type/sprite_rank_num").GetComponent<UISprite>();
				this.sprite_rank_star     = this.transform.FindChild ("sprite_rank_type/sprite_rank_star").GetComponent<UISprite>();

				
				this.sprite_nationality   = this.transform.FindChild ("sprite_nationality").GetComponent<UISprite> ();
				this.sprite_sex 		  = this.transform.FindChild ("sprite_sex").GetComponent<UISprite> ();
				this.texture_head		  = transform.FindChild("button_head/texture_head").GetComponent<UITexture>();
				
				isInit = true;
			}
		}
		
		protected override void InitData()
		{
			// The as cast leaves null for any other data type.
			this.dtoUserLevelBillboard = this.ItemBase.data as DtoUserLevelBillboard;
		}
		
		protected override void Draw()
		{
			// Handlers are assigned, not added, so redrawing the cell rebinds them without
			// stacking duplicates.
			button_send_message.OnClicked = this.SendFriendMessage;
			button_head.OnClicked = this.OnClickButtonHead;
			button_friend_apply.OnClicked = this.OnClickButtonFriendApply;
			button_fight.OnClicked = this.OnClickButtonFight;
			
			DrawHead ();
			
			// An empty nationality falls back to "Other". The rank-type sprite takes its name
			// directly from UserLevelType.
			this.sprite_nationality.spriteName = dtoUserLevelBillboard.Nationality.IsNullOrEmpty() ? "Other":dtoUserLevelBillboard.Nationality;
			this.sprite_rank_type.spriteName = dtoUserLevelBillboard.UserLevelType;
			this.label_rank_score.text         = McUsing.GetIl8N("段位分:{0}", dtoUserLevelBillboard.UserLevelScore.ToString());
			
			this.label_user_name.text  = dtoUserLevelBillboard.NickName;
			// DataIndex is zero-based, so the first row shows 1.
			this.label_player_rank.text  = (this.ItemBase.DataIndex + 1).ToString();
			// An empty sex value and "None" both map to the "no_sex" sprite.
			this.sprite_sex.spriteName = (this.dtoUserLevelBillboard.Sex.IsNullOrEmpty()
			                              || this.dtoUserLevelBillboard.Sex.Equals("None"))
				                           ? "no_sex"
					                       : this.dtoUserLevelBillboard.Sex;

			// Ranks 1 to 3 keep the prefab's effect color. Ranks from 4 down turn green.
			if (this.ItemBase.DataIndex + 1 <= 3)
			{
			}
			else
			{
				label_player_rank.effectColor = Color.green;
			}
			
			// The grade label is hidden on every draw.
			label_grade.gameObject.SetActive (false);
			
			McUsing.SetAvatarBox (sprite_ring, dtoUserLevelBillboard.AvatarBox);
			LD_GradeTable detail_LD_Grade = RyAbsFrame.GetRyData<StaticGradeData>().GetSingle(dtoUserLevelBillboard.UserLevelScore);
			
			// The rank-type icon, number sprite, star sprite and star count are all set from
			// UserLevelScore.
			McUsing.SetGradeDescForCell(sprite_rank_type, sprite_rank_num, sprite_rank_star, label_rank_star_count, dtoUserLevelBillboard.UserLevelScore);
		}	

		private void DrawHead()
		{
			// Without a picture hash, the local sprite is shown immediately. With one, the cell
			// waits for the remote-head event, subscribing at most once.
			if (dtoUserLevelBillboard.PngMd5.IsNullOrEmpty())
			{
				OnLocalHead();
			}
			else 
			{
				if (isRegistedThridHead == false)
				{
					RyAbsFrame.StaticWatchEvent(EventCode.Data_GetThridHeadSuccess,OnThridHeadSuccess);
					isRegistedThridHead = true;
				}
			}
		}

		private void OnLocalHead()
		{
			// An empty Head falls back to "head_000". The button's normal sprite is then copied
			// from the chosen name so its idle state matches.
			this.sprite_head.spriteName = dtoUserLevelBillboard.Head.IsNullOrEmpty() ? "head_000" : dtoUserLevelBillboard.Head;

			this.sprite_head.gameObject.SetActive(true);
			this.texture_head.gameObject.SetActive(false);
			
			this.uibutton_head.tweenTarget = this.sprite_head.gameObject;
			this.uibutton_head.normalSprite = this.sprite_head.spriteName;
		}
		
		private void OnClickButtonHead()
		{
			RyAbsFrame.GetRyData<AbsUserData>().RequestOtherVistingCard(dtoUserLevelBillboard.NickName);
		}
		
		private void OnClickButtonFriendApply() 
		{
			this.PlaySoundEffect();
			
			string myNickname = RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend.NickName;
			
			// The friend check runs before the self check, so a friend match wins over the self
			// tip.
			bool isFrined = RyAbsFrame.GetRyData<AbsFriendData>().IsFriend(dtoUserLevelBillboard.NickName);

			if (isFrined)
			{
				RyUnityExtend.ExIssueEvent(this, RyEventCode.View_CreateFloatTip, "已经是好友不能重复添加", null);
			}
			else if (myNickname.Equals(dtoUserLevelBillboard.NickName)) 
			{
				RyUnityExtend.ExIssueEvent (this, RyEventCode.View_CreateFloatTip, "不能向自己发起申请", null);
			}
			else
			{
				// SendFriendApply is the confirm callback, so no request goes out unless the
				// dialog is confirmed.
				RyViewDialogInfo info = new RyViewDialogInfo("申请添加好友", dtoUserLevelBillboard.NickName, null, SendFriendApply, false, true, true);
				RyUnityExtend.ExIssueEvent(this, RyEventCode.View_CreateDialog, info, null);
			}
		}
		
		private void SendFriendApply()
		{
			// Reads the nickname from the current row when the request is sent, not when the
			// dialog opened.
			RyAbsProtocol.Init(McLogicCode.Friend_AddFriend, null)
				.AppendData("targetNickName", dtoUserLevelBillboard.NickName)
					.SendProtocol(delegate(RyAbsProtocol p) 
					              {
				// Only these three response codes show a tip. Other codes end with no message.
				if (p.ErrorCode == McErrorCode.FRIEND_APPLY_EXIST.Value)
				{
					RyUnityExtend.ExIssueEvent(this, RyEventCode.View_CreateFloatTip, "您已经发送过好友申请了。", null);
				}
				else if (p.ErrorCode == RyErrorCode.Common_Success.Value)
				{
					RyUnityExtend.ExIssueEvent(this, RyEventCode.View_CreateFloatTip, "成功发送添加好友申请", null);
				}
				else if (p.ErrorCode == McErrorCode.FRIEND_FRIENDS_EXIST.Value)
				{
					RyUnityExtend.ExIssueEvent(this, RyEventCode.View_CreateFloatTip, "已经是好友不能重复添加", null);
				}
			});
		}
		
		private void OnClickButtonFight()
		{
			this.PlaySoundEffect();

			if (IsMySelf()) 
			{
				RyUnityExtend.ExIssueEvent(this, RyEventCode.View_CreateFloatTip, "不能向自己发起申请", null);
				return;
			}
			
			// The server is asked to enter a fight before any local state changes. Stamina and
			// intellect failures each show a tip.
			RyAbsProtocol.Init(McLogicCode.Fight_Enter, null)
				.SendProtocol(delegate(RyAbsProtocol p) 
				              {
				// Codes other than the three listed cases are handed to Default with null.
				p.ErrorCode.Swith<ushort, RyAbsProtocol>(p)
					.Case(McErrorCode.Fight_StaminaNotEnough.Value, delegate (RyAbsProtocol s) 
					      {
						RyAbsFrame.StaticIssueEvent(RyEventCode.View_CreateFloatTip, "体力不足无法发起对战");
					})
						.Case(McErrorCode.Fight_IntellectNotEnough.Value, delegate (RyAbsProtocol i) 
					      {
						RyAbsFrame.StaticIssueEvent(RyEventCode.View_CreateFloatTip, "智力不足无法发起对战");
					})
						.Case(RyErrorCode.Common_Success.Value, OnSendFightSuccess)
						.Default(null);
			});
		}
		
		private void OnSendFightSuccess(RyAbsProtocol protocol)
		{
			this.PlaySoundEffect();

			// The self check is repeated here, after the server reply and before FightManager is
			// touched.
			if (IsMySelf()) 
			{
				RyUnityExtend.ExIssueEvent(this, RyEventCode.View_CreateFloatTip, "不能向自己发起挑战", null);
				return;
			}
			
			global::Manager.McSceneClickManager.Instance.SelectLevelType = PassLevelType.Fight;
			
			// The opponent's details are written before the list view is opened with
			// fightManager.ForViewMcList.
			this.fightManager.IsSponsor        = true;
			fightManager.FighterName       = dtoUserLevelBillboard.NickName;
			fightManager.FighterAvatarBox  = dtoUserLevelBillboard.AvatarBox;
			fightManager.FighterHeadImage  = dtoUserLevelBillboard.Head;
			fightManager.FighterHeadMd5    = dtoUserLevelBillboard.PngMd5;
			fightManager.FighterUID        = dtoUserLevelBillboard.UserId;
			fightManager.FighterExpLevel   =dtoUserLevelBillboard.UserExpLevel;
			fightManager.FightFrom = "view_billboard";

			ViewMcListInfo viewMcListInfo = new ViewMcListInfo(this.fightManager.ForViewMcList,
			                                                   delegate
			                                                   {
				// Turns both billboard titles on through ViewBillboard.Instance.
				ViewBillboard.Instance.SetBothTitle(true);
			});
			
			RyUnityExtend.ExIssueEvent(this, EventCode.View_OpenMcList, viewMcListInfo, null);
		}
		
		private void PlaySoundEffect()
		{
			McUsing.SendSoundEffect(this, "soundeffect_click_new");	
		}

		private bool IsMySelf() 
		{
			// Ordinal, case-sensitive nickname comparison. A null NickName on the row throws.
			string myUsername = RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend.NickName;

			if( dtoUserLevelBillboard.NickName.Equals(myUsername) )
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Set by DrawHead when it subscribes to the remote-head event, and cleared by
		/// DestroyClean.
		/// </summary>
		private bool isRegistedThridHead = false;
		
		public override void DestroyClean()
		{
			// Unsubscribes only when subscribed, and resets the flag so repeated calls do nothing.
			if (this.isRegistedThridHead)
			{
				this.isRegistedThridHead = false;
				RyAbsFrame.ExRemoveEvent(EventCode.Data_GetThridHeadSuccess, OnThridHeadSuccess);
			}
		}
		
		private void OnThridHeadSuccess(RyEventData eventData)
		{
			// eventData is ignored, so every remote-head event triggers a lookup by this row's
			// UserId. A null result falls back to the local sprite.
			Texture2D head = RyAbsFrame.GetRyData<McThridHeadData>().GetThridHead(dtoUserLevelBillboard.UserId);
			
			if (head == null) 
			{
				OnLocalHead();
			}
			else 
			{
				// Only one head widget is active at a time, and the button's tween target and
				// normal sprite follow the visible one.
				sprite_head.gameObject.SetActive(false);
				texture_head.gameObject.SetActive(true);
				
				texture_head.mainTexture = head;
				
				uibutton_head.tweenTarget = texture_head.gameObject;
				uibutton_head.normalSprite = texture_head.mainTexture.name;
				uibutton_head.defaultColor = Color.white;
			}
		}		

		private void SendFriendMessage()
		{
			// Opens the mail composer addressed with this row's nickname and UserId.
			RyUnityExtend.ExIssueEvent(this, EventCode.View_OpenSendMailContent, new SendMailToHowInfo (dtoUserLevelBillboard.NickName, null, dtoUserLevelBillboard.UserId), null);
		}
	}
}
