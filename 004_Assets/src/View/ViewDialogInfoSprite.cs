/*
 * Dialog description that adds a background color to RyViewDialogInfo; every other argument goes
 * unchanged to the base constructor.
 */
using Velmelor.View;
using UnityEngine;

namespace View {
	public class ViewDialogInfoSprite:RyViewDialogInfo {
		public Color BackGroundColor;

		public ViewDialogInfoSprite(Color color, string message, string title = null, EventDelegate.Callback skip = null, EventDelegate.Callback ensure = null, bool hasConfirm = true, bool hasCancel = false, bool isBanClickRootClose = false) : base(message, title, skip, ensure, hasConfirm, hasCancel, isBanClickRootClose) {
			BackGroundColor = color;
		}
	}
}
