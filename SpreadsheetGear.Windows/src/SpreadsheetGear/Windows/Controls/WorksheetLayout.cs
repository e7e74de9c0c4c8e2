/*
 * Lays out and drives scrolling for a worksheet whose panes may be split. Arrange places the first
 * and second scroll bar of each direction and the sheet tabs from pane geometry and the split and
 * freeze state. UpdateScrollBar works out a bar's range and page from the pane's scroller and the
 * used range. Scroll requests gather the affected panes into a reused list and scroll them
 * together in ScrollPanesAsync. When animating, they hand the recorded states to
 * AnimateScrollAsync, which the nested AnimatedLayout implements by invalidating scrolled regions
 * and passing trimmed cell areas to subclass hooks.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SpreadsheetGear.Windows.Controls
{
	#region WorksheetLayout
	internal abstract partial class WorksheetLayout : SheetLayout
	{
		#region Constructor
		internal WorksheetLayout(SheetLayoutHost host)
			: base(host)
			=> affectedPanes_ = new List<Pane>(1);
		#endregion

		#region Abstract Methods
		internal abstract Task BeginScrollAsync(AsyncContext context);
		#endregion

		#region Internal Properties
		internal WorksheetView WorksheetView
			=> (WorksheetView)View;
		#endregion

		#region Internal Methods
		internal Pane.PaneCollection GetPanes()
			=> WorksheetView.Panes;

		internal override int AdjustToVisible(bool first, bool rows, bool forward, int index)
		{
			var view = WorksheetView;
			var worksheet = view.Worksheet;
			// Only a hidden row or column is moved: forward takes the next visible one, otherwise
			// the previous one. A visible index comes back unchanged.
			if (!(rows ? worksheet.IsRowVisible(index) : worksheet.IsColumnVisible(index)))
			{
				if (rows)
					index = forward ? view.NextVisibleRow(index) : view.PreviousVisibleRow(index);
				else
					index = forward ? view.NextVisibleColumn(index) : view.PreviousVisibleColumn(index);
			}
			return index;
		}

		internal override void Arrange(double tabRatio, int verticalScrollBarWidth, int horizontalScrollBarHeight, bool showTabs, bool showHorizontalScrollBar, bool showVerticalScrollBar)
		{
			var panes = GetPanes();
			var frozen = WorksheetView.IsFrozen;
			var columnSplit = showHorizontalScrollBar && WorksheetView.HasColumnSplit;
			var rowSplit = showVerticalScrollBar && WorksheetView.HasRowSplit;
			// A frozen split hides the first bar in that direction and leaves only the second bar.
			// E.g. horizontal bar on, column split, frozen: columnSplit is true and
			// firstHorizontal false.
			var firstHorizontal = showHorizontalScrollBar && (!columnSplit || !frozen);
			var firstVertical = showVerticalScrollBar && (!rowSplit || !frozen);
			// The split flag given to the bars is set only when the first bar shows and a split
			// exists, that is, for an unfrozen split.
			var horizontalSplit = firstHorizontal & columnSplit;
			var verticalSplit = firstVertical & rowSplit;
			var left = Bounds.Left;
			var right = Bounds.Right;
			var bottom = Bounds.Bottom;
			int tabsRight;

			if (firstVertical)
			{
				var pane = panes.GetPane(true, true);
				SetScrollBarLayout(true, true, true, verticalSplit, right, right, pane.Top, pane.Area.Top, verticalScrollBarWidth, pane.Height);
			}
			else
				SetScrollBarLayout(true, true, false, verticalSplit, 0, 0, 0, 0, 0, 0);

			if (rowSplit)
			{
				var pane = panes.GetPane(false, true);
				// The second vertical bar starts one unit below its pane's top when the first bar
				// shows, otherwise at the sheet view's top, and it ends at the pane's bottom.
				var top = firstVertical ? pane.Top + 1 : ((SheetView)WorksheetView).Top;
				SetScrollBarLayout(false, true, true, verticalSplit, right, right, top, pane.Area.Top, verticalScrollBarWidth, pane.Bottom - top);
			}
			else
				SetScrollBarLayout(false, true, false, verticalSplit, 0, 0, 0, 0, 0, 0);

			tabsRight = right;
			// Tabs reach across the vertical bar's column unless a horizontal bar beside the tabs
			// cuts them short below.
			if (showVerticalScrollBar)
				tabsRight += verticalScrollBarWidth;

			if (firstHorizontal)
			{
				var pane = panes.GetPane(true, false);
				int scrollBarLeft;
				if (showTabs)
				{
					// Tabs take a tabRatio share of the pane width from the left edge and the
					// horizontal bar starts where they end, e.g. 0.6 of 500 gives left + 300.
					scrollBarLeft = left + (int)(tabRatio * pane.Width);
					tabsRight = scrollBarLeft;
				}
				else
					scrollBarLeft = pane.Left;
				SetScrollBarLayout(true, false, true, horizontalSplit, scrollBarLeft, pane.Area.Left, bottom, pane.Width, pane.Right - scrollBarLeft, horizontalScrollBarHeight);
			}
			else
				SetScrollBarLayout(true, false, false, horizontalSplit, 0, 0, 0, 0, 0, 0);

			if (columnSplit)
			{
				var pane = panes.GetPane(false, false);
				int scrollBarLeft;
				// In an unfrozen split, the second horizontal bar starts one unit right of its
				// pane's left. When it is the only horizontal bar, it shares the row with the
				// tabs, measured against the whole sheet view width.
				if (firstHorizontal)
					scrollBarLeft = pane.Left + 1;
				else if (showTabs)
				{
					scrollBarLeft = left + (int)(tabRatio * ((SheetView)WorksheetView).Width);
					tabsRight = scrollBarLeft;
				}
				else
					scrollBarLeft = ((SheetView)WorksheetView).Left;
				SetScrollBarLayout(false, false, true, horizontalSplit, scrollBarLeft, pane.Area.Left, bottom, ((SheetView)WorksheetView).Width, pane.Right - scrollBarLeft, horizontalScrollBarHeight);
			}
			else
				SetScrollBarLayout(false, false, false, horizontalSplit, 0, 0, 0, 0, 0, 0);

			if (showTabs)
			{
				SetTabsLayout(true, left, bottom, tabsRight - left, horizontalScrollBarHeight);
				return;
			}
			SetTabsLayout(false, 0, 0, 0, 0);
		}

		internal override void UpdateScrollBar(bool first, bool vertical)
		{
			// Hidden bars keep their current values, and so do bars whose pane's scroller shows no
			// rows or columns in that direction.
			if (ScrollBars.IsVisible(first, vertical))
			{
				var pane = GetPanes().GetPane(first, vertical);
				var scroller = pane.Scroller;
				var visibleCount = vertical ? scroller.Rows.Count : scroller.Columns.Count;
				if (visibleCount > 0)
				{
					var usedRange = WorksheetView.Worksheet.UsedRange;
					int position, lastVisible, lowest, highest, lastUsed, minimumExtent;
					if (vertical)
					{
						position = scroller.TopRow;
						lastVisible = scroller.BottomRow;
						lowest = pane.MinRow;
						highest = pane.MaxRow;
						lastUsed = usedRange.Row + usedRange.RowCount - 1;
						// The range reaches at least row 20 or column 8, capped by the pane's
						// maximum, so even an empty sheet can be scrolled.
						minimumExtent = 20;
					}
					else
					{
						position = scroller.LeftColumn;
						lastVisible = scroller.RightColumn;
						lowest = pane.MinColumn;
						highest = pane.MaxColumn;
						lastUsed = usedRange.Column + usedRange.ColumnCount - 1;
						minimumExtent = 8;
					}
					// maximum is the furthest of the last visible index, the last used index and
					// the minimum extent, capped at highest; e.g. visible to 30 and used to 99
					// gives 99.
					var minimum = lowest;
					var maximum = lastVisible;
					maximum = Math.Max(maximum, lastUsed);
					maximum = Math.Max(maximum, minimumExtent);
					maximum = Math.Min(maximum, highest);
					var smallChange = 1;
					// Page size starts as the whole range; it is narrowed below.
					var largeChange = maximum - minimum + 1;
					int value;
					if (lastVisible < maximum)
					{
						// The acquired graphics must be given back, so ReleaseGraphics runs in
						// finally even if the lookup throws.
						var graphics = WorksheetView.AcquireGraphics();
						try
						{
							// The page shrinks by how far the returned first index lies past
							// position; e.g. position 0, maximum 99 and a returned index of 70
							// give an overflow of 70 and a page of 99 - 70 - 0 + 1 = 30.
							var overflow = (vertical ? scroller.GetTopRowFor(graphics, maximum) : scroller.GetLeftColumnFor(graphics, maximum)) - position;
							if (overflow > 0)
								largeChange = maximum - overflow - position + 1;
						}
						finally
						{
							WorksheetView.ReleaseGraphics();
						}
					}
					else
						largeChange = Math.Min(largeChange, visibleCount);
					largeChange = Math.Max(largeChange, 1);
					value = MathUtil.Clamp(minimum, position, maximum);
					// A range with nothing to scroll becomes a fixed 1..1 bar with a value of 1.
					if (maximum <= minimum)
					{
						minimum = 1;
						maximum = 1;
						value = 1;
						smallChange = 1;
						largeChange = 1;
					}
					ScrollBars.SetValues(first, vertical, minimum, maximum, smallChange, largeChange, value);
				}
			}
		}

		/// <summary>
		/// Scrolls every pane that Collect gathers for the direction, always animated, and refills
		/// the shared list on each call.
		/// </summary>
		internal override Task<bool> ScrollAsync(AsyncContext context, bool vertical, ScrollAction action, bool absolute, int position, bool userInitiated)
		{
			var panes = GetPanes();
			panes.Collect(affectedPanes_, vertical);
			return TaskTracker.TrackResult(context, ScrollPanesAsync(context, panes, affectedPanes_, vertical, action, absolute, position, userInitiated, true));
		}

		/// <summary>
		/// Scrolls only the panes that Collect gathers for one bar, with animation chosen by the
		/// caller.
		/// </summary>
		internal override Task<bool> ScrollPaneAsync(AsyncContext context, bool first, bool vertical, ScrollAction action, bool absolute, int position, bool userInitiated, bool animate)
		{
			var panes = GetPanes();
			panes.Collect(affectedPanes_, first, vertical);
			return TaskTracker.TrackResult(context, ScrollPanesAsync(context, panes, affectedPanes_, vertical, action, absolute, position, userInitiated, animate));
		}

		internal async Task<bool> ScrollPanesAsync(AsyncContext context, Pane.PaneCollection panes, List<Pane> scrollPanes, bool vertical, ScrollAction action, bool absolute, int position, bool userInitiated, bool animate)
		{
			var scrolled = false;
			var rowsChanged = false;
			var columnsChanged = false;
			var sizeChanged = false;
			var count = scrollPanes.Count;
			// Awaiting BeginScrollAsync first means it runs before any pane has moved.
			if (animate)
				await TaskTracker.Track(context, BeginScrollAsync(context));
			// Every pane's viewport state is reset, not only the scrolled ones, so no state from
			// an earlier scroll carries into this one.
			for (int i = 0; i < panes.Count; i++)
				panes[i].Viewport.State.Reset();
			for (int i = 0; i < count; i++)
				scrollPanes[i].Scroller.Scroll(vertical, action, absolute, position, userInitiated);
			for (int i = 0; i < count; i++)
			{
				var state = scrollPanes[i].Scroller.State;
				scrolled |= state.Scrolled;
				rowsChanged |= state.RowsChanged;
				columnsChanged |= state.ColumnsChanged;
				sizeChanged |= state.SizeChanged;
				// The flags accumulate, so when animating, once any pane has scrolled or changed
				// columns or size, it and every later pane stay uncommitted. Without animation,
				// each state commits at once.
				if (!animate || !(scrolled | columnsChanged | sizeChanged))
					state.Commit();
			}
			if (scrolled | columnsChanged | sizeChanged)
			{
				if (animate)
				{
					// Redraw is off while the animation runs and back on after it, even if the
					// animation throws.
					panes.SetRedraw(false);
					try
					{
						for (int i = 0; i < count; i++)
							scrollPanes[i].SetAnimating(true);
						await TaskTracker.Track(context, AnimateScrollAsync(context, panes, scrollPanes, rowsChanged, columnsChanged, sizeChanged));
					}
					finally
					{
						panes.SetRedraw(true);
					}
				}
				// Scroll bars refresh whenever something changed, whether or not it was animated.
				RefreshScrollBars();
			}
			// Only scrolling or a column change counts as a result; a change in rows or size alone
			// returns false.
			return scrolled | columnsChanged;
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Negative sizes become 0, e.g. when a tab share wider than the pane makes Right -
		/// scrollBarLeft fall below zero.
		/// </summary>
		private void SetScrollBarLayout(bool first, bool vertical, bool visible, bool split, int left, int originLeft, int top, int originTop, int width, int height)
		{
			width = Math.Max(0, width);
			height = Math.Max(0, height);
			ScrollBars.SetLayout(first, vertical, visible, split, left, originLeft, top, originTop, width, height);
		}

		private void SetTabsLayout(bool visible, int left, int top, int width, int height)
		{
			width = Math.Max(0, width);
			height = Math.Max(0, height);
			ScrollBars.SetTabs(visible, left, top, width, height);
		}
		#endregion

		#region Private Fields
		/// <summary>
		/// Created once with room for one pane, and refilled by Collect on every scroll request.
		/// </summary>
		private readonly List<Pane> affectedPanes_;
		#endregion

		#region AnimatedLayout
		/// <summary>
		/// Carries out the scroll animation in a fixed order: BeginAnimation, then AnimateAreas
		/// once for each trimmed area pair, then EndAnimationAsync. EndAnimationAsync runs even
		/// when an earlier step throws.
		/// </summary>
		internal abstract class AnimatedLayout : WorksheetLayout
		{
			#region Constructor
			internal AnimatedLayout(SheetLayoutHost host)
				: base(host)
			{
			}
			#endregion

			#region Abstract Methods
			internal abstract void BeginAnimation(bool cellsChanged);
			internal abstract void AnimateAreas(IntRect afterArea, IntRect beforeArea);
			#endregion

			#region Internal Methods
			/// <summary>
			/// Moves beforeArea by the column and row offsets recorded in the viewport state, and
			/// afterArea by the pane's current left column and top row. It then trims both by the
			/// same amount so neither passes its viewport's extent.
			/// </summary>
			internal void UpdateAreas(Pane pane, IntRect afterArea, IntRect beforeArea)
			{
				var state = pane.Viewport.State;
				beforeArea.Offset(state.ColumnOffset, state.RowOffset);
				var left = pane.GetLeftColumn(false);
				var top = pane.GetTopRow(false);
				afterArea.Offset(left, top);
				// The trim is the larger of the two excesses. E.g. a before right of 50 against 10
				// + 35 + 2 + 1 = 48 gives 2, and an after right of 45 against 12 + 30 + 1 = 43
				// gives 2, so both right edges move in by 2.
				var overflowColumns = Math.Max(beforeArea.Right - (state.ColumnOffset + pane.Viewport.ColumnCount + state.ExtraColumns + 1), afterArea.Right - (left + pane.Viewport.VisibleColumnCount + 1));
				if (overflowColumns > 0)
				{
					beforeArea.SetRight(beforeArea.RightEdge - overflowColumns);
					afterArea.SetRight(afterArea.RightEdge - overflowColumns);
				}
				var overflowRows = Math.Max(beforeArea.Bottom - (state.RowOffset + pane.Viewport.RowCount + state.ExtraRows + 1), afterArea.Bottom - (top + pane.Viewport.VisibleRowCount + 1));
				if (overflowRows > 0)
				{
					beforeArea.SetBottom(beforeArea.BottomEdge - overflowRows);
					afterArea.SetBottom(afterArea.BottomEdge - overflowRows);
				}
				AnimateAreas(afterArea, beforeArea);
			}

			internal override async Task AnimateScrollAsync(AsyncContext context, Pane.PaneCollection panes, List<Pane> scrollPanes, bool rowsChanged, bool columnsChanged, bool sizeChanged)
			{
				// BeginAnimation is told whether cells moved, and the finally below always awaits
				// EndAnimationAsync.
				BeginAnimation(rowsChanged | columnsChanged);
				try
				{
					// Areas are passed only when rows or columns changed. Panes outside the scroll
					// pass their visible area unchanged, and scrolled panes pass their cell block.
					if (rowsChanged | columnsChanged)
					{
						for (int i = 0; i < panes.Count; i++)
						{
							var pane = panes[i];
							if (!scrollPanes.Contains(pane))
							{
								var area = pane.VisibleArea;
								UpdateAreas(pane, area, area);
							}
							else
							{
								var state = pane.Viewport.State;
								if (state.RowsChanged || state.ColumnsChanged)
								{
									// Vertical moves use the full cell block and horizontal moves
									// only its visible part. A pane without such cells passes
									// nothing.
									if (state.VerticalScroll || state.VerticalResize)
									{
										var cells = pane.GetCells();
										if (cells.HasCells)
										{
											var area = IntRect.FromLTRB(cells.FirstColumn, cells.FirstRow, cells.LastColumn + 1, cells.LastRow + 1);
											UpdateAreas(pane, area, area);
										}
									}
									else if (state.HorizontalScroll || state.HorizontalResize)
									{
										var cells = pane.GetCells();
										if (cells.HasVisibleCells)
										{
											var area = IntRect.FromLTRB(cells.FirstColumn, cells.FirstRow, cells.LastVisibleColumn + 1, cells.LastVisibleRow + 1);
											UpdateAreas(pane, area, area);
										}
									}
								}
							}
						}
					}
					for (int i = 0; i < scrollPanes.Count; i++)
					{
						var pane = scrollPanes[i];
						var state = pane.Viewport.State;
						// Each pane that scrolled or changed columns has its whole bounds
						// invalidated for a scroll paint of cells.
						if (state.Scrolled | state.ColumnsChanged)
						{
							var bounds = default(PaneBounds);
							state.GetBounds(ref bounds, false, false);
							var invalidation = pane.Invalidation;
							invalidation.Setup(PaintReason.Scroll, PaintArea.Cells, PaintFlags.None);
							invalidation.Region.Set(bounds);
							if (state.RowsChanged | state.ColumnsChanged)
							{
								var afterArea = state.AfterArea;
								var beforeArea = state.BeforeArea;
								if (!beforeArea.IsEmpty)
								{
									var exposed = default(PaneBounds);
									if (state.GetBounds(ref exposed, true, true))
									{
										if (state.VerticalScroll)
										{
											exposed.Left = bounds.Left;
											exposed.Right = bounds.Right;
											if (state.VerticalDelta.Value > 0)
												exposed.Bottom = bounds.Bottom;
											else
												exposed.Top = bounds.Top;
										}
										else if (state.HorizontalScroll)
										{
											exposed.Top = bounds.Top;
											exposed.Bottom = bounds.Bottom;
											if (state.HorizontalDelta.Value > 0)
												exposed.Right = bounds.Right;
											else
												exposed.Left = bounds.Left;
										}
										if (exposed.HasArea)
											invalidation.Region.Add(exposed);
									}
									// The before and after areas are animated only when a before
									// area exists, and only after the invalidation is set up.
									UpdateAreas(pane, afterArea, beforeArea);
								}
							}
						}
					}
				}
				finally
				{
					await EndAnimationAsync(context, panes);
				}
			}
			#endregion
		}
		#endregion
	}
	#endregion
}
