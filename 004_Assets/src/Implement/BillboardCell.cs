/*
 * Renders one row of an experience-ordered leaderboard from a DtoBillboard and wires the row's
 * buttons to fight, friend, mail and profile actions. The RyCell base calls GetElement to cache
 * child widgets, then InitData to take the row's data object, then Draw. Draw paints the text and
 * icons, picks a head image and binds the clicks. A remote head picture arrives later through a
 * global head-loaded event, which the cell subscribes to at most once and unsubscribes from in
 * DestroyClean. A fight click writes the opponent's details into the shared FightManager before
 * the level list view is opened.
 */
using Rycommon;
using System;
using System.Linq;
using UnityEngine;
using Velmelor.View;
using Velmelor.Net;
using static Com.Dorvilio.Model.McProtobufMessage;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.Extend;
using Rycommon.Event;
using Rycommon.BaseType.InheritEnum;
using Share_mc.Protocol;
using Implement.Manager;
using Manager;
using Velmelor.Frame;

namespace Implement
{
	public sealed class BillboardCell : RyCell
	{
		/// <summary>
		/// Shared manager resolved when the cell is constructed. OnFightClick writes the opponent's
		/// details into it, so its fields hold whichever row last set them.
		/// </summary>
		private FightManager fightManager = RyAbsFrame.GetRyManager<FightManager> ();

		/// <summary>
		/// Set in InitData from the item's data. Every draw and click handler dereferences it, so
		/// it must be non-null before Draw runs.
		/// </summary>
		private DtoBillboard dtoBillboard;
		
		private UILabel label_billboard_name;
		private UILabel label_billboard_rank;
		private UILabel label_billboard_score;
		
		private UISprite sprite_background;
		
		private UILabel label_exp_level;
		
		/// <summary>
		/// 称号标签
		/// </summary>
		private UILabel label_honor_title;
		
		private UILabel label_rank_star_count;
		
		private UISprite sprite_head;
		
		private UISprite sprite_sex;
		
		/// <summary>
		/// 國籍
		/// </summary>
		private UISprite sprite_nationality;
		
		/// <summary>
		/// 称号
		/// </summary>
		private UISprite sprite_honor;

		/// <summary>
		/// 头像框
		/// </summary>
		private UISprite sprite_player_head_background;

		private UISprite sprite_rank_num ;
		
		private UISprite sprite_rank_star ;
		
		private RyUEButton button_head;

		private RyUEButton button_fight;
		private RyUEButton button_friend_apply;
		private RyUEButton button_send_message;
		private UITexture  texture_head;
		private UIButton   uibutton_head;

		/// <summary>
		/// Guards the subscription to the remote-head event so repeated draws add only one handler.
		/// DestroyClean clears it when it unsubscribes.
		/// </summary>
		private bool isRegistedThridHead = false;
		
		private BillboardCell ()
		{
		}
		
		private void OnFightClick ()
		{
			PlayClickSoundEffect();
			
			// The self check runs before any FightManager state is written, so a rejected click
			// leaves the previous opponent data untouched.
			if (IsMySelf()) 
			{
				RyUnityExtend.ExIssueEvent(this, RyEventCode.View_CreateFloatTip, "不能向自己发起挑战", null);
				return;
			}
			
			global::Manager.McSceneClickManager.Instance.SelectLevelType = PassLevelType.Fight;
			
			// These fields are filled before ViewMcListInfo is built from
			// fightManager.ForViewMcList, so the opponent's details are already set when the view
			// is opened.
			fightManager.IsSponsor = true;
			fightManager.FighterName       = dtoBillboard.NickName;
			fightManager.FighterAvatarBox  = dtoBillboard.AvatarBox;
			fightManager.FighterHeadImage  = dtoBillboard.HeadImage;
			fightManager.FighterHeadMd5    = dtoBillboard.PngMd5;
			fightManager.FighterUID        = dtoBillboard.UserId;
			fightManager.FighterExpLevel   = dtoBillboard.ExpLevel;
			fightManager.FighterRankScore  = dtoBillboard.Rank;
			fightManager.FightFrom = "view_billboard";

			// The titles are hidden only while the billboard view root exists. The delegate passed
			// below turns them back on.
			if (ViewBillboard.Instance.ViewRoot != null)
			{
				ViewBillboard.Instance.SetBothTitle(false);
			}
			
			ViewMcListInfo viewMcListInfo = new ViewMcListInfo(this.fightManager.ForViewMcList,
			                                                   delegate
			                                                   {
				ViewBillboard.Instance.SetBothTitle(true);
			});
			
			RyUnityExtend.ExIssueEvent(this, EventCode.View_OpenMcList, viewMcListInfo, null);
		}

		
		/// <summary>
		/// 请求添加好友
		/// </summary>
		private void ApplyFriend()
		{
			PlayClickSoundEffect();

			string targetName = dtoBillboard.NickName;

			// The friend check comes before the self check, so a name that is both a friend and
			// the player's own shows the friend tip.
			bool isFrined = RyAbsFrame.GetRyData<AbsFriendData>().IsFriend(targetName);

			if (isFrined)
			{
				RyUnityExtend.ExIssueEvent(this, RyEventCode.View_CreateFloatTip, "已经是好友不能重复添加", null);
			}
			else if (IsMySelf())
			{
				RyUnityExtend.ExIssueEvent(this, RyEventCode.View_CreateFloatTip, "不能向自己发起申请", null);
			}
			else
			{
				// The confirm delegate captures targetName, so the request goes to the name shown
				// in the dialog even if dtoBillboard changes before the user confirms.
				RyViewDialogInfo info = new RyViewDialogInfo("申请添加好友", targetName, null,delegate 
				                                             {                                       
					RyAbsProtocol.Init(McLogicCode.Friend_AddFriend, null)
						.AppendData("targetNickName", targetName)
						.SendProtocol(delegate(RyAbsProtocol p) 
					              {
						// Only these three response codes produce a tip. Any other code ends with
						// no message.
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
           		}, false, true, true);                       

				RyUnityExtend.ExIssueEvent(this, RyEventCode.View_CreateDialog, info, null);
			}
		}

		private bool IsMySelf() 
		{
			// Compares nicknames with string.Equals, which is ordinal and case-sensitive. A null
			// NickName on the row throws here.
			string myUsername = RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend.NickName;

			if( dtoBillboard.NickName.Equals(myUsername) )
			{
				return true;
			}

			return false;
		}

		protected override void GetElement()
		{
			// Each path is looked up under this transform. A missing child makes FindChild return
			// null and the GetComponent call throw, so the prefab's names must match these
			// strings.
			this.label_billboard_name  = this.transform.FindChild("label_billboard_name").GetComponent<UILabel>();
			this.label_billboard_rank  = this.transform.FindChild("label_billboard_rank").GetComponent<UILabel>();
			this.label_billboard_score = this.transform.FindChild("label_billboard_score").GetComponent<UILabel>();

			this.label_honor_title     = this.transform.FindChild("label_honor_title").GetComponent<UILabel>();
			this.label_exp_level  	   = this.transform.FindChild("label_exp_level").GetComponent<UILabel>();
			this.label_rank_star_count = this.transform.FindChild("sprite_honor/label_rank_star_count").GetComponent<UILabel>();

			this.sprite_background     = this.transform.FindChild("sprite_background").GetComponent<UISprite>();
			this.sprite_head           = this.transform.FindChild("button_head/sprite_head").GetComponent<UISprite>(); 
			this.sprite_player_head_background = this.transform.FindChild("button_head/sprite_player_head_background").GetComponent<UISprite>();
			this.sprite_sex            = this.transform.FindChild("sprite_sex").GetComponent<UISprite>();
			this.sprite_nationality    = this.transform.FindChild("sprite_nationality").GetComponent<UISprite>();
			this.sprite_honor 		   = this.transform.FindChild("sprite_honor").GetComponent<UISprite>();
			this.sprite_rank_num       = this.transform.FindChild("sprite_honor/sprite_rank_num").GetComponent<UISprite>();
			this.sprite_rank_star      = this.transform.FindChild("sprite_honor/sprite_rank_star").GetComponent<UISprite>();

			this.button_fight          = this.transform.FindChild("button_fight").GetComponent<RyUEButton>();
			this.button_friend_apply   = this.transform.FindChild("button_friend_apply").GetComponent <RyUEButton>();
			this.button_head           = this.transform.FindChild("button_head").GetComponent <RyUEButton>();
			this.button_send_message   = this.transform.FindChild("button_send_message").GetComponent<RyUEButton>();
			this.texture_head		   = transform.FindChild("button_head/texture_head").GetComponent<UITexture>();
			// The UIButton behind the head button. The head-drawing methods retarget its tween and
			// normal sprite to whichever head widget is visible.
			this.uibutton_head 		   = McUsing.GetUiButton (button_head);
		}

		protected override void InitData()
		{
			// The as cast yields null for any other data type, and the draw and click methods do
			// not check for it.
			this.dtoBillboard = this.ItemBase.data as DtoBillboard;
		}

		protected override void Draw()
		{            
			// Text and icons are drawn first, then the head image, then the click bindings.
			this.AboutDraw();
			this.ShowHead();
			this.AboutBiding();
		}

		private void AboutDraw()
		{        
			DtoUserExtend user = RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend;

			if ( dtoBillboard.NickName.Equals(user.NickName) )
			{
				// Only the player's own row gets this tint. Each channel is divided by 256, so 114
				// becomes about 0.445.
				this.sprite_background.color = new Color(114/256f, 248/256f, 89/256f);
			}

			this.label_billboard_name.text = dtoBillboard.NickName;
			// DataIndex is zero-based, so index 0 displays rank 1.
			this.label_billboard_rank.text = (this.ItemBase.DataIndex + 1).ToString();

			// Ranks 1 to 3 keep the prefab's label effect color. Rank 4 and below get a green
			// effect.
			if (this.ItemBase.DataIndex + 1 <= 3)
			{
			}
			else
			{
				label_billboard_rank.effectColor = Color.green;
			}

			label_honor_title.text = string.Empty;

			// An empty or "None" sex value falls back to the "no_sex" sprite, and an empty
			// nationality falls back to "Other".
			this.sprite_sex.spriteName         = dtoBillboard.Sex.IsNullOrEmpty() || dtoBillboard.Sex.Equals("None") ? "no_sex" : dtoBillboard.Sex;
			this.sprite_nationality.spriteName = dtoBillboard.Nationality.IsNullOrEmpty() ? "Other" : dtoBillboard.Nationality;
			this.sprite_honor.spriteName 	   = dtoBillboard.LevelType;

			// Takes the first title whose RequireExp is at least the player's Exp, so the result
			// depends on the list's order.
			LD_McTitleTable title = RyAbsFrame.GetRyData<StaticMcTitleData>().McTitleList.FirstOrDefault(delegate(LD_McTitleTable item)
			{
				return item.RequireExp >= dtoBillboard.Exp;
			});

			// Shows the matched title's Index minus one, clamped at 0, or the last title's Index
			// when no title matches. For example, with titles of Index 0, 1 and 2 needing 100, 300
			// and 600 Exp, Exp 250 matches Index 1 and shows Lv.0. Exp 700 matches none and shows
			// Lv.2.
			this.label_exp_level.text = string.Format("Lv.[FFF001FF]{0}[-]", title == null ? RyAbsFrame.GetRyData<StaticMcTitleData>().McTitleList.Last().Index : title.Index == 0 ? 0 : (title.Index - 1));	            
			
			this.label_billboard_score.text = McUsing.GetIl8N("Exp:[FFFFFFFF]{0}[-]", dtoBillboard.Exp.ToString());

			McUsing.SetAvatarBox(sprite_player_head_background,dtoBillboard.AvatarBox);

			McUsing.SetGradeDescForCell(sprite_honor, sprite_rank_num, sprite_rank_star, label_rank_star_count, dtoBillboard.LevelScore);
		}

		private void AboutBiding()
		{
			// The fight and friend buttons are bound only if their GameObject is active at draw
			// time. The head and mail buttons are always bound.
			if (button_fight != null && button_fight.gameObject.activeSelf)
			{
				button_fight.OnClicked = this.OnFightClick;
			}
			if (button_friend_apply != null && button_friend_apply.gameObject.activeSelf)
			{
				button_friend_apply.OnClicked = this.ApplyFriend;
			}
			
			button_head.OnClicked = OnClickHead;

			button_send_message.OnClicked = this.SendFriendMessage;
		}
		
		private void PlayClickSoundEffect()
		{
			McUsing.SendSoundEffect(this, "soundeffect_click_new");
		}
		
		private void ShowHead()
		{
			// With no picture hash, the local sprite is used at once. Otherwise the head stays as
			// it is until the remote-head event fires.
			if (dtoBillboard.PngMd5.IsNullOrEmpty())
			{
				OnLocalHead();
			}
			else
			{
				if (isRegistedThridHead == false)
				{
					RyAbsFrame.StaticWatchEvent(EventCode.Data_GetThridHeadSuccess, OnThridHeadSuccess);
					isRegistedThridHead = true;
				}	
			}
		}

		private void OnClickHead()
		{
			RyAbsFrame.GetRyData<AbsUserData>().RequestOtherVistingCard(dtoBillboard.NickName);
		}
		
		/// <summary>
		/// eventData is ignored, so every remote-head event triggers a lookup by this row's UserId.
		/// A null texture falls back to the local sprite.
		/// </summary>
		private void OnThridHeadSuccess(RyEventData eventData)
		{
			Texture2D head = RyAbsFrame.GetRyData<McThridHeadData>().GetThridHead(dtoBillboard.UserId);

			if (head == null) 
			{
				OnLocalHead();
			}
			else 
			{
				// Only one of sprite_head and texture_head is active at a time. The button's tween
				// target follows the visible one so its press and hover effects apply to it.
				sprite_head.gameObject.SetActive(false);
				texture_head.gameObject.SetActive(true);
				
				texture_head.mainTexture = head;
				
				uibutton_head.tweenTarget = texture_head.gameObject;
				uibutton_head.normalSprite = texture_head.mainTexture.name;
				uibutton_head.defaultColor = Color.white;
			}
		}
		
		private void OnLocalHead()
		{
			sprite_head.gameObject.SetActive(true);
			texture_head.gameObject.SetActive(false);

			// An empty HeadImage falls back to "head_000".
			sprite_head.spriteName = dtoBillboard.HeadImage.IsNullOrEmpty () ? "head_000" : dtoBillboard.HeadImage;

			uibutton_head.tweenTarget = sprite_head.gameObject;
			uibutton_head.normalSprite = sprite_head.spriteName;
			uibutton_head.defaultColor = Color.white;
		}
		
		public override void DestroyClean()
		{
			// Unsubscribes only if ShowHead subscribed, and clears the flag so a second call does
			// nothing.
			if (isRegistedThridHead)
			{
				isRegistedThridHead = false;
				RyAbsFrame.ExRemoveEvent(EventCode.Data_GetThridHeadSuccess, OnThridHeadSuccess);
			}
		}


		private void SendFriendMessage()
		{
			RyUnityExtend.ExIssueEvent(this, EventCode.View_OpenSendMailContent, new SendMailToHowInfo (dtoBillboard.NickName, null, dtoBillboard.UserId), null);
		}
			
		public void DrawToRank()
		{
			AboutDraw();
			
			// Replaces the Exp text that AboutDraw wrote to the same label with the LevelScore.
			// The order matters, because AboutDraw would otherwise overwrite it.
			label_billboard_score.text = McUsing.GetIl8N("段位分:{0}", dtoBillboard.LevelScore.ToString());
		}
		
		public void DrawToExp()
		{
			// Same as AboutDraw alone, so the score label keeps its Exp text.
			AboutDraw();
		}

		/// <summary>
		/// 获得CELL 对应的名次
		/// </summary>
		/// <returns>The current rank.</returns>
		public int GetCurrentRank()
		{
			// Uses the same zero-based to one-based conversion as the rank label.
			return ItemBase.DataIndex + 1;
		}

		/// <summary>
		/// 判断当前CELL 是否是自己
		/// </summary>
		/// <returns><c>true</c>, if my self was ised, <c>false</c> otherwise.</returns>
		/// <param name="myName">My name.</param>
		public bool isMySelf(string myName)
		{
			// Uses the same ordinal nickname comparison as IsMySelf, but against a name the caller
			// supplies.
			return dtoBillboard.NickName.Equals(myName);
		}
	}
}
