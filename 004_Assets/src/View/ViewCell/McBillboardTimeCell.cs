/*
 * Draws one leaderboard row from a DtoMcBillboard and wires the row's buttons. Draw calls
 * AboutDraw for name, rank, level, sex, nationality and avatar frame, sets the time label, and
 * calls ShowHead. ShowHead shows a local sprite head, or subscribes once to
 * Data_GetThridHeadSuccess, whose handler swaps in a texture from McThridHeadData. DestroyClean
 * removes that subscription. The buttons open private mail, send a friend request after a
 * confirmation dialog, start a fight through a protocol request, or request the player's visiting
 * card. SetToSingleTime and SetToAverageTime redraw the text with a different time caption.
 */
using System;
using static Com.Dorvilio.Model.McProtobufMessage;
using Implement;
using Implement.Manager;
using Velmelor.Frame;
using Velmelor.UIExtendFrame.Ngui;
using Rycommon;
using Rycommon.BaseType.InheritEnum;
using Rycommon.Event;
using Velmelor.Extend;
using Velmelor.Net;
using Velmelor.View;
using Share_mc.Protocol;
using UnityEngine;

namespace View.ViewCell
{
	public sealed class McBillboardTimeCell : RyCell
	{
		#region About component

		private UILabel label_exp_level; //等级label
		private UILabel label_player_name; //名字label
		private UILabel label_player_time; //用时label
		private UILabel label_player_rank; //排名label

		private UILabel label_grade;
		private UILabel label_rank_star_count;

		private RyUEButton button_send_message; //私聊按钮
		private RyUEButton button_friend_apply; //好友申请按钮
		private RyUEButton button_fight; //对战按钮
		private RyUEButton button_head; //头像按钮

		private UIButton uibutton_head;
		private UITexture texture_player_head;

		private UISprite sprite_rank_num;
		private UISprite sprite_rank_star;

		private UISprite sprite_player_head;

		//性别、国籍
		private UISprite sprite_sex;
		private UISprite sprite_nationality;
		private UISprite sprite_honor;
		private UISprite sprite_player_head_background; // 头像背景

		/// <summary>
		/// Child paths are fixed. The rank star count label and the rank number and star sprites
		/// sit under sprite_honor, and the head texture, sprite and background sit under
		/// button_head.
		/// </summary>
		protected override void GetElement ()
		{
			label_exp_level = transform.FindChild ("label_exp_level").GetComponent<UILabel> ();
			label_player_name = transform.FindChild ("label_player_name").GetComponent<UILabel> ();
			label_player_time = transform.FindChild ("label_player_time").GetComponent<UILabel> ();
			label_player_rank = transform.FindChild ("label_player_rank").GetComponent<UILabel> ();

			label_grade = transform.FindChild ("label_grade").GetComponent<UILabel> ();
			label_rank_star_count = transform.FindChild ("sprite_honor/label_rank_star_count").GetComponent<UILabel> ();

			button_send_message = transform.FindChild ("button_send_message").GetComponent<RyUEButton> ();
			button_fight = transform.FindChild ("button_fight").GetComponent<RyUEButton> ();
			button_friend_apply = transform.FindChild ("button_friend_apply").GetComponent<RyUEButton> ();
			button_head = transform.FindChild ("button_head").GetComponent<RyUEButton> ();

			texture_player_head = transform.FindChild ("button_head/texture_head").GetComponent<UITexture> ();
			sprite_player_head = transform.FindChild ("button_head/sprite_head").GetComponent<UISprite> ();
			sprite_player_head_background = transform.FindChild ("button_head/sprite_player_head_background").GetComponent<UISprite> ();//头像背景
			sprite_sex = transform.FindChild ("sprite_sex").GetComponent<UISprite> ();
			sprite_nationality = transform.FindChild ("sprite_nationality").GetComponent<UISprite> ();
			sprite_honor = transform.FindChild ("sprite_honor").GetComponent<UISprite> ();

			sprite_rank_num = transform.FindChild ("sprite_honor/sprite_rank_num").GetComponent<UISprite> ();
			sprite_rank_star = transform.FindChild ("sprite_honor/sprite_rank_star").GetComponent<UISprite> ();

			// The underlying UIButton is kept so the head handlers can retarget its tween and
			// normal sprite when switching between the sprite head and the texture head.
			uibutton_head = button_head.GetUiButton ();
		}

		#endregion

		#region About data

		private DtoMcBillboard mcBillboard;

		protected override void InitData ()
		{
			// If the bound data is not a DtoMcBillboard, the as cast leaves mcBillboard null.
			mcBillboard = ItemBase.data as DtoMcBillboard;
		}

		#endregion

		#region

		protected override void Draw ()
		{
			AboutDraw ();
			label_player_time.text = "单次成绩:{0}".GetIl8N (mcBillboard.SpendTime.ChangeToStringTime ());
			ShowHead ();
			// The handlers are assigned with "=", so redrawing a recycled cell replaces them
			// instead of stacking them.
			button_send_message.OnClicked = SendFriendMessage;

			button_friend_apply.OnClicked = OnFriendApplyClick;	
			button_fight.OnClicked = OnFightClick;

			button_head.OnClicked = delegate {
				// The lambda reads mcBillboard when clicked, so it uses whichever row is bound at
				// that moment.
				GetRyData<AbsUserData> ().RequestOtherVistingCard (mcBillboard.NickName);
			};
			// The honor badge, rank number, star sprite and star count are all derived from
			// LevelScore.
			sprite_honor.SetGradeDescForCell (sprite_rank_num, sprite_rank_star, label_rank_star_count, mcBillboard.LevelScore);


		}

		private void AboutDraw ()
		{
			label_player_name.text = mcBillboard.NickName;
			// The rank is DataIndex plus one, so the first row shows 1.
			label_player_rank.text = (ItemBase.DataIndex + 1).ToString ();

			if (ItemBase.DataIndex + 1 <= 3) {
			} else {
				// Rows 4 and below get a green outline on the rank; rows 1 to 3 leave effectColor
				// as it is.
				label_player_rank.effectColor = Color.green;//显示排名处的描边颜色，用绿色去做区分
			}


			// The level is shown one below ExpLevel, and 0 stays 0, e.g. ExpLevel 5 shows Lv.4.
			// The [FFF001FF]...[-] pair is NGUI colour markup around the number.
			label_exp_level.text = string.Format ("Lv.[FFF001FF]{0}[-]",
				mcBillboard.ExpLevel == 0 ? 0 : mcBillboard.ExpLevel - 1);

			// A null, empty or "None" sex falls back to no_sex; any other value is used directly
			// as a sprite name.
			sprite_sex.spriteName = mcBillboard.Sex.IsNullOrEmpty () || mcBillboard.Sex.Equals ("None") ? "no_sex" : mcBillboard.Sex;
			sprite_nationality.spriteName = mcBillboard.Nationality;
			// An empty avatar box falls back to the head_outside_white frame.
			sprite_player_head_background.spriteName =  mcBillboard.AvatarBox.IsNullOrEmpty() ? "head_outside_white" :  mcBillboard.AvatarBox;

			label_grade.gameObject.SetActive (false);
		}

		private void ShowHead ()
		{
			// Without a PngHeadMd5 the sprite head is shown at once. Otherwise the cell subscribes
			// only on its first pass and shows nothing new until the event fires.
			if (mcBillboard.PngHeadMd5.IsNullOrEmpty ()) {
				OnLocalHead ();
			} else if (!isRegistedThridHead) {
				isRegistedThridHead = true;
				StaticWatchEvent (EventCode.Data_GetThridHeadSuccess, OnThridHeadSuccess);
			}
		}

		private void OnLocalHead ()
		{
			// An empty HeadImage falls back to head_000. The sprite is shown and the texture is
			// hidden.
			sprite_player_head.spriteName = mcBillboard.HeadImage.IsNullOrEmpty () ? "head_000" : mcBillboard.HeadImage;
			sprite_player_head.gameObject.SetActive (true);
			texture_player_head.gameObject.SetActive (false);

			// The button's tween target and normal sprite follow the visible head, so press states
			// act on it.
			uibutton_head.tweenTarget = sprite_player_head.gameObject;
			uibutton_head.normalSprite = sprite_player_head.spriteName;
			uibutton_head.defaultColor = Color.white;

		}

		/// <summary>
		/// True while subscribed to Data_GetThridHeadSuccess. It prevents repeat subscriptions on
		/// redraw and tells DestroyClean whether to unsubscribe.
		/// </summary>
		private bool isRegistedThridHead;

		private void OnThridHeadSuccess (RyEventData eventData)
		{
			// The head is looked up by UserId; a null result falls back to the local sprite head.
			Texture2D texture = GetRyData<McThridHeadData> ().GetThridHead (mcBillboard.UserId);
			if (null == texture) {
				OnLocalHead ();
				return;
			}

			sprite_player_head.gameObject.SetActive (false);
			texture_player_head.gameObject.SetActive (true);
			texture_player_head.mainTexture = texture;

			uibutton_head.tweenTarget = texture_player_head.gameObject;
			// The button's normal sprite name is set to the texture's name.
			uibutton_head.normalSprite = texture_player_head.mainTexture.name;
			uibutton_head.defaultColor = Color.white;

		}

		public override void DestroyClean ()
		{
			// The flag is reset before removing the handler, so a second call does nothing.
			if (isRegistedThridHead) {
				isRegistedThridHead = false;
				ExRemoveEvent (EventCode.Data_GetThridHeadSuccess, OnThridHeadSuccess);
			}
		}

		/// <summary>
		/// 发送私聊按钮
		/// </summary>
		private void SendFriendMessage ()
		{
			// Opens the mail composer addressed by nickname and user id, with null as the middle
			// argument.
			this.ExIssueEvent (EventCode.View_OpenSendMailContent,
				new SendMailToHowInfo (mcBillboard.NickName, null,
					mcBillboard.UserId));
		}

		/// <summary>
		/// 设置为单次时间显示
		/// </summary>
		public void SetToSingleTime ()
		{
			AboutDraw ();
			// Only the caption differs from SetToAverageTime; both format the same SpendTime.
			label_player_time.text = "单次成绩：{0}".GetIl8N (mcBillboard.SpendTime.ChangeToStringTime ());
		}

		/// <summary>
		/// 设置为平均时间显示
		/// </summary>
		public void SetToAverageTime ()
		{
			AboutDraw ();
			label_player_time.text = "平均成绩：{0}".GetIl8N (mcBillboard.SpendTime.ChangeToStringTime ());
		}

		/// <summary>
		/// 好友申请按钮点击
		/// </summary>
		void OnFriendApplyClick ()
		{
			// The checks run in this order: click sound, already-friends check, self check, and
			// only then the confirmation dialog.
			PlaySoundEffect ();
			string targetName = mcBillboard.NickName;
			string playerName = GetRyData<AbsUserData> ().DtoUserExtend.NickName;
			bool isFirend = GetRyData<AbsFriendData> ().IsFriend (targetName);


			if (isFirend) {
				this.ExIssueEvent (EventCode.View_CreateFloatTip, "已经是好友不能重复添加");
				return;
			}

			// Self is detected by an ordinal, case-sensitive nickname comparison.
			if (playerName.Equals (targetName)) {
				this.ExIssueEvent (EventCode.View_CreateFloatTip, "不能向自己发起申请");
				return;
			}
			// When confirmed, the dialog sends Friend_AddFriend with targetNickName. The replies
			// for an existing request, success and already-friends each raise a float tip; any
			// other error code shows nothing.
			RyViewDialogInfo info = new RyViewDialogInfo ("申请添加好友", targetName, null, delegate {
				RyAbsProtocol.Init (McLogicCode.Friend_AddFriend).AppendData ("targetNickName", targetName).SendProtocol (p => {
					if (p.ErrorCode == McErrorCode.FRIEND_APPLY_EXIST.Value) {
						this.ExIssueEvent (EventCode.View_CreateFloatTip, "您已经发送过好友申请了。");
					} else if (p.ErrorCode == RyErrorCode.Common_Success.Value) {
						this.ExIssueEvent (EventCode.View_CreateFloatTip, "成功发送添加好友申请");
					} else if (p.ErrorCode == McErrorCode.FRIEND_FRIENDS_EXIST.Value) {
						this.ExIssueEvent (EventCode.View_CreateFloatTip, "已经是好友不能重复添加");
					}
				});
			}, false, true, true);
			// Only the dialog is shown here; the protocol is sent from the dialog's confirm
			// callback.
			this.ExIssueEvent (EventCode.View_CreateDialog, info);
		}

		/// <summary>
		/// 对战按钮点击
		/// </summary>
		void OnFightClick ()
		{
			PlaySoundEffect ();
			if (IsMySelf ()) {
				this.ExIssueEvent (EventCode.View_CreateFloatTip, "不能向自己发起申请");
			} else {
				// Fight_Enter is sent without target data. Stamina or intellect shortages raise a
				// tip, success starts the fight, and any other code reaches Default(null).
				RyAbsProtocol.Init (McLogicCode.Fight_Enter).SendProtocol (p => {
					p.ErrorCode.Swith (p)
						.Case (McErrorCode.Fight_StaminaNotEnough.Value, s => {
							StaticIssueEvent (EventCode.View_CreateFloatTip, "体力不足无法发起对战");
						})
						.Case (McErrorCode.Fight_IntellectNotEnough.Value, i => {
							StaticIssueEvent (EventCode.View_CreateFloatTip, "智力不足无法发起对战");
						})
						.Case (RyErrorCode.Common_Success.Value, delegate(RyAbsProtocol c) {
							// On success the FightManager is filled with this row's player as the
							// opponent, marked as the sponsor, and tagged as coming from
							// view_billboard before the play scene is entered.
							FightManager manager = GetRyManager<FightManager> ();
							manager.IsSponsor = true;
							manager.FighterName = mcBillboard.NickName;
							manager.FighterAvatarBox = mcBillboard.AvatarBox;
							manager.FighterExpLevel = mcBillboard.ExpLevel;
							manager.FighterRankScore = mcBillboard.LevelScore;
							manager.FightFrom = "view_billboard";

							// The level info uses the puzzle name already held in
							// manager.FightMcName, with PassLevelType.Fight and McLoadType.Normal.
							McLevelDataInfo info = new McLevelDataInfo (manager.FightMcName, PassLevelType.Fight, 0, McLoadType.Normal);
							StaticIssueEvent (EventCode.Scene_EnterPlay, info);
							this.ExIssueEvent (RyEventCode.Music_Play, "music_battle");
						}).Default (null);
				});
			}

		}

		void PlaySoundEffect ()
		{
			this.SendSoundEffect ("soundeffect_click_new");
		}

		/// <summary>
		/// 判断是不是自己
		/// </summary>
		bool IsMySelf ()
		{
			// Returns true only when this row's nickname exactly matches the current user's
			// nickname.
			string playerName = GetRyData<AbsUserData> ().DtoUserExtend.NickName;

			if (mcBillboard.NickName.Equals (playerName)) {
				return true;
			}
			return false;
		}

		#endregion
	}
}
