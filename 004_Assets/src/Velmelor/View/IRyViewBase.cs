/*
 * Defines the four view layers and the contract every view exposes: read-only identity, layer,
 * behaviour flags and root object, plus lifecycle calls and setters.
 */
using System;
using UnityEngine;
using Velmelor.Enum;

namespace Velmelor.View {
	public enum RyViewType { Normal, Fixed, Popup, Top }
	public interface IRyViewBase {
		RyViewType RyViewType { get; }
		ViewHasFixedType HasFixed { get; }
		bool IsMain { get; }
		RyViewId RyViewId { get; }
		RyViewId FixedViewId { get; }
		bool IsBlankClose { get; }
		bool IsCloseTop { get; }
		bool IsHideOther { get; }
		GameObject ViewRoot { get; }
		RyViewInfo RyViewInfo { get; }

		string AssetName { get; }
		void Hide();
		void Active();
		void Close();
		void AddLifeEventHandle(RyViewLifeEventType ryViewLifeEventType, Action<IRyViewBase> action, int executeCount = -1);
		void Init(object data = null);
		/// <summary>
		/// Both setters return the view itself, so SetRyViewId(id).SetViewType(type) can be chained
		/// in one expression.
		/// </summary>
		IRyViewBase SetRyViewId(RyViewId ryViewId);
		IRyViewBase SetViewType(RyViewType ryViewType);
	}
}
