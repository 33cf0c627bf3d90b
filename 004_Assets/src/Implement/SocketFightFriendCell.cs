

/*
 * Draws one contact in a list: the nickname, a head image, and buttons for fight and spectate
 * requests. GetElement resolves the child widgets once per instance, and InitData casts the bound
 * data to UserExtendAndHead. Draw binds the three click callbacks, writes the name and calls
 * DrawHead. DrawHead shows either the supplied Head texture or the fallback sprite, then points
 * the head button's tween target and normal sprite at whichever one is visible.
 */
using Rycommon.Debug;

using Velmelor.UIExtendFrame.Ngui;
using Velmelor.View;

using UnityEngine;

namespace Implement {
	/// <summary>
	/// "联系人"组件
	/// </summary>
	public sealed class SocketFightFriendCell : RyCell {

		/// <summary>
		/// "文本":名称
		/// </summary>
		private UILabel label_friend_name;
		/// <summary>
		/// "按钮":头像
		/// </summary>
		private RyUEButton button_head;
		/// <summary>
		/// "图片":好友头像
		/// </summary>
		private UISprite sprite_friend_head;
		/// <summary>
		/// "图片":头像底框
		/// </summary>
		private UISprite sprite_head_circle;
		/// <summary>
		/// "材质":好友头像
		/// </summary>
		private UITexture texture_friend_head;
		/// <summary>
		/// "按钮":对战请求
		/// </summary>
		private RyUEButton button_fight_request;
		/// <summary>
		/// "文本":对战请求
		/// </summary>
		private UILabel label_fight_request;
		/// <summary>
		/// "按钮":观战请求
		/// </summary>
		private RyUEButton button_view_request;
		/// <summary>
		/// "文本":观战请求
		/// </summary>
		private UILabel label_view_request;


		/// <summary>
		/// 是否初始化
		/// </summary>
		private bool isInit;


		/// <summary>
		/// 用戶额外信息和头像包
		/// </summary>
		private UserExtendAndHead userExtendAndHead;

		/// <summary>
		/// 给与属性赋值
		/// </summary>
		protected override void GetElement() {
			// The isInit guard runs the child lookups only on the first call, so a reused cell
			// keeps the widgets it already resolved.
			if(!isInit) {
				label_friend_name = transform.FindChild("label_friend_name").GetComponent<UILabel>();
				button_head = transform.FindChild("button_head").GetComponent<RyUEButton>();
				sprite_friend_head = transform.FindChild("button_head/sprite_friend_head").GetComponent<UISprite>();
				sprite_head_circle = transform.FindChild("button_head/sprite_head_circle").GetComponent<UISprite>();
				texture_friend_head = transform.FindChild("button_head/texture_friend_head").GetComponent<UITexture>();
				this.button_fight_request = transform.FindChild("button_fight_request").GetComponent<RyUEButton>();
				this.label_fight_request = transform.FindChild("button_fight_request/label_fight_request").GetComponent<UILabel>();
				this.button_view_request = transform.FindChild("button_view_request").GetComponent<RyUEButton>();
				this.label_view_request = transform.FindChild("button_view_request/label_view_request").GetComponent<UILabel>();

				isInit = true;
			}
		}


		protected override void InitData() {
			// as gives null for other types; Draw then throws on userExtendAndHead.UserExtend.
			userExtendAndHead = ItemBase.data as UserExtendAndHead;
		}


		/// <summary>
		/// 绘制
		/// </summary>
		protected override void Draw() {
			//添加事件
			button_head.OnClicked = new EventDelegate.Callback(this.OnClickButtonHead);
			button_fight_request.OnClicked = new EventDelegate.Callback(this.OnClickButtonFightRequest);
			button_view_request.OnClicked = new EventDelegate.Callback(this.OnClickButtonViewRequest);

			//名字
			label_friend_name.text = userExtendAndHead.UserExtend.NickName;

			//头像
			this.DrawHead();
		}


		/// <summary>
		/// 绘制头像
		/// </summary>
		private void DrawHead() {
			// Gets the NGUI UIButton for button_head. Its tweenTarget decides which object
			// receives the hover and press effects.
			UIButton button_uiButton = McUsing.GetUiButton(button_head);

			if(userExtendAndHead.Head != null) {
				texture_friend_head.gameObject.SetActive(true);
				texture_friend_head.mainTexture = userExtendAndHead.Head;

				button_uiButton.tweenTarget = texture_friend_head.gameObject;
				// normalSprite takes the texture's name here and the sprite's current spriteName
				// in the else branch.
				button_uiButton.normalSprite = texture_friend_head.mainTexture.name;

				sprite_friend_head.gameObject.SetActive(false);
			}
			else {
				// Without a Head texture the sprite keeps whatever spriteName it already had; only
				// its visibility and the button wiring change.
				sprite_friend_head.gameObject.SetActive(true);

				button_uiButton.tweenTarget = sprite_friend_head.gameObject;
				button_uiButton.normalSprite = sprite_friend_head.spriteName;

				texture_friend_head.gameObject.SetActive(false);
			}
		}


		/// <summary>
		/// 实现点击"按钮-联系人-头像"打开个人菜单时应实现的逻辑
		/// </summary>
		private void OnClickButtonHead() {
			// Each of the three click handlers only writes an error-level log entry naming its
			// button; nothing else happens on click.
			RyDebuger.LogError("点击了按钮\"头像\"");
		}


		/// <summary>
		/// 实现点击"对战请求按钮"时应实现的逻辑
		/// </summary>
		private void OnClickButtonFightRequest() {
			RyDebuger.LogError("点击了按钮\"申请对战\"");
		}


		/// <summary>
		/// 实现点击"观战请求按钮"时应实现的逻辑
		/// </summary>
		private void OnClickButtonViewRequest() {
			RyDebuger.LogError("点击了按钮\"申请观战\"");
		}

	}

}
