/*
 * Renders one system mail row: the localized title, the creation date and an unread dot. The head,
 * item icon, description and send button are all hidden. GetElement both resolves the child
 * widgets and reads the mail from ItemBase.data, once per instance behind isInit, while InitData
 * does nothing. Draw calls AboutBinding and then fills the row.
 */
using static Com.Dorvilio.Model.McProtobufMessage;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.View;

namespace Implement {
	/// <summary>
	/// 系统邮件
	/// </summary>
	public sealed class SystemMailCell : RyCell {
		/// <summary>
		/// 按钮
		/// </summary>
		private RyUEButton button_send_message;

		/// <summary>
		/// 文本
		/// </summary>
		private UILabel label_describing;

		/// <summary>
		/// 文本
		/// </summary>
		private UILabel label_is_get_mail;

		/// <summary>
		/// 文本
		/// </summary>
		private UILabel label_send_time;

		/// <summary>
		/// 文本
		/// </summary>
		private UILabel label_sender;

		/// <summary>
		/// 图片
		/// </summary>
		private UISprite sprite_head;

		/// <summary>
		/// 图片
		/// </summary>
		private UISprite sprite_head_ring;

		/// <summary>
		/// 图片
		/// </summary>
		private UISprite sprite_item_icon;

		/// <summary>
		/// 图片resource/尚未读取的邮件的小红点
		/// </summary>
		private UISprite sprite_red_point;

		/// <summary>
		/// 贴图
		/// </summary>
		private UITexture texture_head;

		/// <summary>
		/// 邮件信息
		/// </summary>
		private DtoSystemMail dtoMail;

		/// <summary>
		/// 是否初始化
		/// </summary>
		private bool isInit;

		/// <summary>
		/// 通过名字获取脚本
		/// </summary>
		protected override void GetElement() {
			if (!this.isInit) {
				this.button_send_message = this.transform.FindChild("button_send_message").GetComponent<RyUEButton>();
				this.label_describing = this.transform.FindChild("label_describing").GetComponent<UILabel>();
				this.label_is_get_mail = this.transform.FindChild("label_is_get_mail").GetComponent<UILabel>();
				this.label_send_time = this.transform.FindChild("label_send_time").GetComponent<UILabel>();
				this.label_sender = this.transform.FindChild("label_sender").GetComponent<UILabel>();
				this.sprite_head_ring = this.transform.FindChild("button_head/sprite_head_ring").GetComponent<UISprite>();
				this.sprite_head = this.transform.FindChild("button_head/sprite_head").GetComponent<UISprite>();
				this.sprite_item_icon = this.transform.FindChild("sprite_item_icon").GetComponent<UISprite>();
				this.sprite_red_point = this.transform.FindChild("sprite_red_point").GetComponent<UISprite>();
				this.texture_head = this.transform.FindChild("button_head/texture_head").GetComponent<UITexture>();
				// The mail is captured inside the isInit guard, so it comes from ItemBase.data
				// only on the first GetElement call; later data given to the same cell is not read
				// here.
				this.dtoMail = this.ItemBase.data as DtoSystemMail;
				this.isInit = true;
			}
		}

		/// <summary>
		/// 初始化Item数据
		/// </summary>
		protected override void InitData() {
		}

		/// <summary>
		/// 绘制
		/// </summary>
		protected override void Draw() {
			this.AboutBinding();
			this.label_sender.text = McUsing.TryGetIl8nContentFromJson(this.dtoMail.Title);
			this.label_describing.gameObject.SetActive(false);

			// DateTime.Parse uses the current culture and throws FormatException on an unparseable
			// CreatTime; only the date part is then shown, as year-month-day.
			System.DateTime dt = System.DateTime.Parse(dtoMail.CreatTime);
			this.label_send_time.text = dt.ToString("yyyy-MM-dd");
			// These parts are hidden on every draw for system mail, whatever an earlier draw
			// showed.
			this.sprite_head.gameObject.SetActive(false);
			this.sprite_head_ring.gameObject.SetActive(false);
			this.texture_head.gameObject.SetActive(false);
			this.sprite_item_icon.gameObject.SetActive(false);
			this.button_send_message.gameObject.SetActive(false);
			// The red dot shows only for Status 1; any other value hides it.
			this.sprite_red_point.gameObject.SetActive(this.dtoMail.Status == 1);
		}

		/// <summary>
		/// 设置 邮件是否领取/删除,回复的事件处理
		/// </summary>
		private void AboutBinding() {
		}

		/// <summary>
		/// 领取后的显示内容接受附件道具后处理过程如设置文本显示,
		/// 红点显示等等
		/// </summary>
		public void OnGetAward() {
		}
	}
}
