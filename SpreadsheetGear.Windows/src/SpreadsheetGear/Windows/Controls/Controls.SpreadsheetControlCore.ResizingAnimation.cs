/*
 * Lays out a sheet that has no panes. It places at most one vertical bar at the right edge over
 * the full height, and one horizontal bar at the bottom that can share its row with the sheet
 * tabs. Second bars are never shown. Its scroll bars get fixed values, and scroll requests report
 * that nothing moved.
 */
using System.Threading.Tasks;

namespace SpreadsheetGear.Windows.Controls
{
	#region SimpleSheetLayout
	internal abstract partial class SimpleSheetLayout : SheetLayout
	{
		#region Constructor
		internal SimpleSheetLayout(SheetLayoutHost host)
			: base(host)
		{
		}
		#endregion

		#region Internal Methods
		internal override void Arrange(double tabRatio, int verticalScrollBarWidth, int horizontalScrollBarHeight, bool showTabs, bool showHorizontalScrollBar, bool showVerticalScrollBar)
		{
			var left = Bounds.Left;
			var top = Bounds.Top;
			var right = Bounds.Right;
			var bottom = Bounds.Bottom;
			var width = Bounds.Width;
			var height = Bounds.Height;
			// The second vertical and second horizontal bars are always hidden.
			ScrollBars.SetLayout(false, true, false, false, 0, 0, 0, 0, 0, 0);
			ScrollBars.SetLayout(false, false, false, false, 0, 0, 0, 0, 0, 0);
			int tabsRight;
			if (showVerticalScrollBar)
				ScrollBars.SetLayout(true, true, true, false, right, right, top, top, verticalScrollBarWidth, height);
			else
				ScrollBars.SetLayout(true, true, false, false, 0, 0, 0, 0, 0, 0);
			tabsRight = right;
			// Tabs reach across the vertical bar's column unless a horizontal bar beside the tabs
			// cuts them short below.
			if (showVerticalScrollBar)
				tabsRight += verticalScrollBarWidth;
			if (showHorizontalScrollBar)
			{
				int scrollBarLeft;
				if (showTabs)
				{
					// Tabs take a tabRatio share of the width, and the bar fills the rest up to
					// right; e.g. 0.25 of 800 puts the bar at left + 200.
					scrollBarLeft = left + (int)(tabRatio * width);
					tabsRight = scrollBarLeft;
				}
				else
					scrollBarLeft = left;
				ScrollBars.SetLayout(true, false, true, false, scrollBarLeft, scrollBarLeft, bottom, bottom, right - scrollBarLeft, horizontalScrollBarHeight);
			}
			else
				ScrollBars.SetLayout(true, false, false, false, 0, 0, 0, 0, 0, 0);
			if (showTabs)
			{
				ScrollBars.SetTabs(true, left, bottom, tabsRight - left, horizontalScrollBarHeight);
				return;
			}
			ScrollBars.SetTabs(false, 0, 0, 0, 0);
		}

		internal override void UpdateScrollBar(bool first, bool vertical)
		{
			if (ScrollBars.IsVisible(first, vertical))
				ScrollBars.SetValues(first, vertical, 0, 9, 1, 10, 0);
		}

		internal override Task<bool> ScrollAsync(AsyncContext context, bool vertical, ScrollAction action, bool absolute, int position, bool userInitiated)
			=> TaskTracker.Completed(false);

		internal override Task<bool> ScrollPaneAsync(AsyncContext context, bool first, bool vertical, ScrollAction action, bool absolute, int position, bool userInitiated, bool animate)
			=> TaskTracker.Completed(false);
		#endregion
	}
	#endregion
}
