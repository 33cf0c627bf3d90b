/*
 * Dialog description that adds a cancel callback and optional button captions to RyViewDialogInfo.
 * Both constructors forward the message, title, skip, ensure and flag arguments to the base, one
 * using plain strings and one using Il8nString.
 */
using Rycommon;
using Velmelor.Frame;
using Velmelor.View;

namespace View{
	public class ViewDialogInfoCancel:RyViewDialogInfo{
		/// <summary>
		/// 取消事件
		/// </summary>
		public EventDelegate.Callback CancelAction;

		public ViewDialogInfoCancel(string message, string title = null, EventDelegate.Callback skip = null, EventDelegate.Callback ensure = null,EventDelegate.Callback cancel = null,string buttonOkName = null,string buttonCancelName = null,bool hasConfirm = true, bool hasCancel = false, bool isBanClickRootClose = false) : base(message, title, skip, ensure, hasConfirm, hasCancel, isBanClickRootClose) {
			// The cancel callback is stored even when hasCancel is false; that flag only goes to
			// the base constructor.
			CancelAction = cancel;
			// A null or empty caption argument keeps the base class's CancelTxt or ConfirmTxt.
			if(!RyCommonExtend.IsNullOrEmpty(buttonCancelName)) {
				this.CancelTxt = buttonCancelName;
			}
			if(!RyCommonExtend.IsNullOrEmpty(buttonOkName)) {
				this.ConfirmTxt = buttonOkName;
			}
		}

		public ViewDialogInfoCancel(Il8nString messageIl8NString, Il8nString titleIl8NString, EventDelegate.Callback skip = null, EventDelegate.Callback ensure = null, EventDelegate.Callback cancel = null, string buttonOkName = null, string buttonCancelName = null, bool hasConfirm = true, bool hasCancel = false, bool isBanClickRootClose = false) : base(messageIl8NString, titleIl8NString, skip, ensure, hasConfirm, hasCancel, isBanClickRootClose) {
			CancelAction = cancel;
			if(!RyCommonExtend.IsNullOrEmpty(buttonCancelName)) {
				this.CancelTxt = buttonCancelName;
			}
			if(!RyCommonExtend.IsNullOrEmpty(buttonOkName)) {
				this.ConfirmTxt = buttonOkName;
			}
		}
	}
}
