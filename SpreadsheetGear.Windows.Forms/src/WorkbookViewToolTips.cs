/*
 * Keeps one WinForms ToolTip per ToolTipKind, created on first show and positioned relative to the
 * workbook view. Hiding leaves a tooltip in the dictionary for reuse. Detach hides and disposes
 * all of them and clears the view reference, after which GetView returns null.
 */
using ToolTipKind = SpreadsheetGear.Windows.Controls.ToolTipKind;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

internal partial class WorkbookViewToolTips : IToolTipHost {
	internal WorkbookViewToolTips(SpreadsheetGear.Windows.Forms.WorkbookView A_0) {
		view = A_0;
	}
	private void Detach() {
		if (HasToolTips()) {
			foreach (ToolTipKind key in toolTips.Keys) {
				ToolTip toolTip = this.FindToolTip(key);
				if (toolTip != null) {
					toolTip.Hide(GetView());
					toolTip.Dispose();
				}
			}
			toolTips = null;
		}
		view = null;
	}
	private void Close(ToolTipKind A_0) {
		Hide(A_0);
	}
	private void HideAll() {
		if (HasToolTips()) {
			foreach (ToolTipKind key in toolTips.Keys)
				try {
					this.Hide(key);
				} catch {
				}
		}
	}
	private void HideAllIfUnfocused() {
		// ContainsFocus also covers child controls, so tooltips stay up while any part of the view
		// has focus.
		if (HasToolTips() && !GetView().ContainsFocus)
			foreach (ToolTipKind key in toolTips.Keys)
				Hide(key);
	}
	private void ShowToolTip(ToolTipKind A_0, ToolTipIcon A_1, string A_2, string A_3, int A_4, int A_5, int A_6, bool A_7) {
		ToolTip toolTip = this.FindToolTip(A_0);
		if (toolTip == null) {
			// The dictionary is created on demand too, which is why FindToolTip and HasToolTips
			// treat it as possibly null.
			toolTip = new ToolTip();
			if (toolTips == null)
				toolTips = new Dictionary<ToolTipKind, ToolTip>();
			toolTips.Add(A_0, toolTip);
		}
		toolTip.UseFading = A_7;
		toolTip.ToolTipIcon = A_1;
		toolTip.ToolTipTitle = A_2;
		// Under this ToolTip.Show overload, A_4 and A_5 are the position relative to the view and
		// A_6 is the display duration in milliseconds.
		toolTip.Show(A_3, GetView(), A_4, A_5, A_6);
	}
	[SpecialName]
	private bool HasToolTips() {
		return toolTips != null && toolTips.Count > 0;
	}
	[SpecialName]
	private SpreadsheetGear.Windows.Forms.WorkbookView GetView() {
		return view;
	}
	private ToolTip FindToolTip(ToolTipKind A_0) {
		ToolTip toolTip;
		if (toolTips != null)
			toolTips.TryGetValue(A_0, out toolTip);
		else
			toolTip = null;
		return toolTip;
	}
	private void Hide(ToolTipKind A_0) {
		ToolTip toolTip = this.FindToolTip(A_0);
		if (toolTip != null)
			toolTip.Hide(GetView());
	}
}
