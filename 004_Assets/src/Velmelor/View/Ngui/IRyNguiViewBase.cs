/*
 * Extends the view contract for NGUI views with the list of their UIPanel objects.
 */
using System.Collections.Generic;

namespace Velmelor.View.Ngui {
	public interface IRyNguiViewBase: IRyViewBase {
		List<UIPanel> AllPanelList { get; }
	}
}
