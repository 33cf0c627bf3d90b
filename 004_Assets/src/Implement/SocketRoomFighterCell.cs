/*
 * Draws one player in a fight room: the nickname, plus a head that is either a named sprite or a
 * texture cached in ExtraData. The UIButton on the cell root gets its tween target and normal
 * sprite pointed at whichever head is shown. GetElement runs its lookups once per instance, and
 * InitData must set userExtend before Draw.
 */
using System.Collections.Generic;
using Rycommon;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.Frame;
using Velmelor.View;
using UnityEngine;

using static Com.Dorvilio.Model.McProtobufMessage;

namespace Implement {

	/// <summary>
	/// Socket对战-房间内选手
	/// </summary>
	public sealed class SocketRoomFighterCell : RyCell {

		/// <summary>
		/// "文本":名称
		/// </summary>
		private UILabel label_fighter_name;

		/// <summary>
		/// "图片":好友头像
		/// </summary>
		private UISprite sprite_fighter_head;

		/// <summary>
		/// "材质":好友头像
		/// </summary>
		private UITexture texture_fighter_head;

		/// <summary>
		/// "按钮":头像
		/// </summary>
		private UIButton button_head;


		/// <summary>
		/// 用戶额外信息
		/// </summary>
		private DtoUserExtend userExtend;

		/// <summary>
		/// 是否初始化
		/// </summary>
		private bool isInit;


		/// <summary>
		/// 给与属性赋值
		/// </summary>
		protected override void GetElement() {
			if(!isInit) {
				label_fighter_name = transform.FindChild("label_fighter_name").GetComponent<UILabel>();
				sprite_fighter_head = transform.FindChild("sprite_fighter_head").GetComponent<UISprite>();
				texture_fighter_head = transform.FindChild("texture_fighter_head").GetComponent<UITexture>();
				// The UIButton sits on this cell's own object, not on a child.
				button_head = transform.GetComponent<UIButton>();

				isInit = true;
			}

		}


		protected override void InitData() {
			userExtend = ItemBase.data as DtoUserExtend;
		}


		/// <summary>
		/// 绘制
		/// </summary>
		protected override void Draw() {
			label_fighter_name.text = userExtend.NickName;

			//头像图片或贴图
			if(RyCommonExtend.IsNullOrEmpty(userExtend.HeadImage)) {
				// A null or empty HeadImage selects the texture path.
				texture_fighter_head.gameObject.SetActive(true);
				sprite_fighter_head.gameObject.SetActive(false);

				// Looks up the texture by user Id in a Dictionary<int, Texture2D> stored in
				// ExtraData under SOCKET_FIGHT_ROOM_THRID_HEAD; an Id missing from that dictionary
				// throws KeyNotFoundException.
				texture_fighter_head.mainTexture = RyAbsFrame.GetRyData<ExtraData>().GetData<Dictionary<int, Texture2D>>("SOCKET_FIGHT_ROOM_THRID_HEAD")[userExtend.Id];

				button_head.tweenTarget = texture_fighter_head.gameObject;
				button_head.normalSprite = texture_fighter_head.mainTexture.name;
			}
			else {
				texture_fighter_head.gameObject.SetActive(false);
				sprite_fighter_head.gameObject.SetActive(true);

				sprite_fighter_head.spriteName = userExtend.HeadImage;

				button_head.tweenTarget = sprite_fighter_head.gameObject;
				button_head.normalSprite = userExtend.HeadImage;
			}
		}

	}

}
