/*
 * Passes layout queries and commands on to the layout of the window's active sheet. Host, window,
 * active sheet and layout are resolved again on every access, so each call reaches the sheet that
 * is active at that moment. Async calls are registered with TaskTracker under the caller's
 * context.
 */
using System.Threading.Tasks;

namespace SpreadsheetGear.Windows.Controls
{
	#region SheetLayoutHost
	internal class SheetLayoutHost
	{
		#region Constructor
		internal SheetLayoutHost(WorkbookViewHost host)
			=> host_ = host;
		#endregion

		#region Internal Properties
		internal bool IsAnimating
			=> Layout.IsAnimating;
		internal bool CanScroll
			=> Layout.CanScroll;
		internal bool ScrollBarsVisible
		{
			get => Layout.ScrollBarsVisible;
			set => Layout.ScrollBarsVisible = value;
		}
		internal SheetLayout Layout
			=> Sheet.Layout;
		internal SheetView Sheet
			=> Window.ActiveSheet;
		internal WorkbookWindow Window
			=> Host.Window;
		internal WorkbookViewHost Host
			=> host_;
		#endregion

		#region Internal Methods
		internal void Invalidate()
			=> Layout.Invalidate();

		internal Task EnsureVisibleAsync(AsyncContext context, object target, EnsureVisibleMode mode, bool activate, bool animate)
			=> TaskTracker.Track(context, Layout.EnsureVisibleAsync(context, target, mode, activate, animate));

		internal void Reset()
		{
		}

		internal void Arrange(double tabRatio, int verticalScrollBarWidth, int horizontalScrollBarHeight, bool showTabs, bool showHorizontalScrollBar, bool showVerticalScrollBar)
			=> Layout.Arrange(tabRatio, verticalScrollBarWidth, horizontalScrollBarHeight, showTabs, showHorizontalScrollBar, showVerticalScrollBar);

		internal Task<bool> ScrollAsync(AsyncContext context, bool vertical, ScrollAction action, bool absolute, int position)
			=> TaskTracker.TrackResult(context, Layout.ScrollAsync(context, vertical, action, absolute, position, true));
		#endregion

		#region Private Fields
		private readonly WorkbookViewHost host_;
		#endregion
	}
	#endregion
}
