/*
 * Turns keystrokes in a Workbookview into selection moves, scrolling, editor actions and edit
 * commands. KeyDownAsync sorts each key by its virtual key code into one of the Process methods.
 * Each of those returns whether it consumed the key, and that result is written back to
 * key.Handled. The handlers read and change the view's selection, active cell and active area
 * index through thin private properties over the control. Every cell move ends in the SelectAsync
 * overloads, which add the extend flag for Shift and then complete the selection on the control.
 * Most moves first ask the editor to leave edit mode and stop there if it refuses, and on a
 * protected sheet they step between unlocked cells instead of plain cells.
 */
using System;
using System.Threading.Tasks;

using SpreadsheetGear;
using SpreadsheetGear.Commands;

namespace SpreadsheetGear.Windows.Controls
{
	/// <summary>
	/// Represents a handler for keystrokes in a workbook view.
	/// </summary>
	abstract partial class NavigationListener : IKeyListener
	{
		/// <summary>
		/// The view whose state every property below reads and writes; it is set once in the
		/// constructor.
		/// </summary>
		private readonly Workbookview _control;

		internal NavigationListener(IKeyResolver resolver, Workbookview control) : base (resolver) {
			_control = control; 
		}

		private IRange ActiveCell
		{
			get { return Control.ActiveCell; }
		}

		private RangeAddress ActiveCellAddress
		{
			get { return Control.ActiveCellAddress; }
		}

		private int ActiveAreaIndex
		{
			get { return Control.ActiveAreaIndex; }
			// Writing here changes the control's active area, which ProcessEnterOrTabAsync uses to
			// remember which area of a multi-area selection it is cycling through.
			set { Control.ActiveAreaIndex = value; }
		}

		private RangeSelection Selection
		{
			get { return Control.Selection; }
		}

		private IRange SelectionRange
		{
			get { return Control.SelectionRange; }
		}

		private IWorksheet ActiveWorksheet
		{
			get { return Control.ActiveWorksheet; }
		}

		private Workbookview Control
		{
			get { return _control; }
		}

		/// <summary>
		/// Page handling builds panes from this builder both before and after scrolling, so it can
		/// compare the two visible areas.
		/// </summary>
		private ViewPane.Builder GetPaneBuilder()
		{
			return Control.PaneBuilder;
		}

		#region IKeyListener Members
		/// <summary>
		/// The base handles the key first, and nothing more is done if it did, if Alt is down, or
		/// if the view disallows edit commands. For the letter keys, Ctrl is tested before the
		/// permissions are fetched, so plain letters never start the asynchronous permission
		/// lookup. Format changes apply to the whole SelectionRange but toggle from the active
		/// cell's state: with A1 bold and B1 plain, Ctrl+B over A1:B1 makes both not bold. C, V, X,
		/// Y, Z and J are routed here but have no case below, so only the base can handle them.
		/// </summary>
		internal override async Task<bool> ProcessCommandKeyAsync(AsyncScope context, IKey key)
		{
			bool handled = await TaskHelper.WithContext(context, base.ProcessCommandKeyAsync(context, key));
			if(handled || key.Alt || !View.AllowEditCommands)
				return handled;
			switch(key.VKey)
			{
				case VirtualKeys.B:
					if(key.Control && !key.Shift && (await TaskHelper.WithContext(context, GetPermissionsAsync(context))).CanFormatCells)
					{
						EditCommands.FormatCells command = new EditCommands.FormatCells(SelectionRange);
						command.Font.Bold = !ActiveCell.Font.Bold;
						await TaskHelper.WithContext(context, ExecuteCommandAsync(context, command, true));
						handled = true;
					}
					break;
				case VirtualKeys.I:
					if(key.Control && !key.Shift && (await TaskHelper.WithContext(context, GetPermissionsAsync(context))).CanFormatCells)
					{
						EditCommands.FormatCells command = new EditCommands.FormatCells(SelectionRange);
						command.Font.Italic = !ActiveCell.Font.Italic;
						await TaskHelper.WithContext(context, ExecuteCommandAsync(context, command, true));
						handled = true;
					}
					break;
				case VirtualKeys.U:
					if(key.Control && !key.Shift && (await TaskHelper.WithContext(context, GetPermissionsAsync(context))).CanFormatCells)
					{
						EditCommands.FormatCells command = new EditCommands.FormatCells(SelectionRange);
						// Only a single underline counts as on: single becomes none, and any other
						// style becomes single.
						if(ActiveCell.Font.Underline == UnderlineStyle.Single)
							command.Font.Underline = UnderlineStyle.None;
						else
							command.Font.Underline = UnderlineStyle.Single;
						await TaskHelper.WithContext(context, ExecuteCommandAsync(context, command, true));
						handled = true;
					}
					break;
				case VirtualKeys.D:
					// Ctrl+D and Ctrl+R fill the selection down or right, which needs cell edit
					// rights rather than format rights.
					if(key.Control && !key.Shift && (await TaskHelper.WithContext(context, GetPermissionsAsync(context))).CanEditCells)
					{
						Command command = new EditCommands.FillDown(SelectionRange);
						await TaskHelper.WithContext(context, ExecuteCommandAsync(context, command, true));
						handled = true;
					}
					break;
				case VirtualKeys.R:
					if(key.Control && !key.Shift && (await TaskHelper.WithContext(context, GetPermissionsAsync(context))).CanEditCells)
					{
						Command command = new EditCommands.FillRight(SelectionRange);
						await TaskHelper.WithContext(context, ExecuteCommandAsync(context, command, true));
						handled = true;
					}
					break;
				case VirtualKeys.F:
					if(key.Control && !key.Shift && (await TaskHelper.WithContext(context, GetPermissionsAsync(context))).CanEditCells)
					{
						// ShowDialog may return null, which leaves the key unhandled; Ctrl+F and
						// Ctrl+H open the same dialog and differ only in the tab they select.
						IFindReplaceDialog dialog = (IFindReplaceDialog)ShowDialog("FindReplaceDialog");
						if(dialog != null)
						{
							dialog.SelectFindTab();
							handled = true;
						}
					}
					break;
				case VirtualKeys.H:
					if(key.Control && !key.Shift && (await TaskHelper.WithContext(context, GetPermissionsAsync(context))).CanEditCells)
					{
						IFindReplaceDialog dialog = (IFindReplaceDialog)ShowDialog("FindReplaceDialog");
						if(dialog != null)
						{
							dialog.SelectReplaceTab();
							handled = true;
						}
					}
					break;
				case VirtualKeys.Delete:
					// Delete with or without Ctrl, but not with Shift, clears the contents of the
					// whole selection.
					if(!key.Shift && (await TaskHelper.WithContext(context, GetPermissionsAsync(context))).CanEditCells)
					{
						Command command = CommandFactory.CreateCommandClearContents(SelectionRange);
						await TaskHelper.WithContext(context, ExecuteCommandAsync(context, command, true));
						handled = true;
					}
					break;
				case VirtualKeys.S:
					// Ctrl+Shift+S acts only when the active cell's text equals the fixed string
					// below. It then shows a notification with product text, the running framework
					// version, " 64 Bit" when pointers are eight bytes, and the managed memory in
					// use after a forced collection.
					if(key.Control && key.Shift)
					{
						string text = ActiveCell.Text;
						if(text != null && text.Equals("SpreadsheetGear Easter Egg"))
						{
							View.Notifications.Show(NotificationIcon.Information, NotificationButtons.Ok, "Performance Spreadsheet Components",
								"\nContributors to SpreadsheetGear 2023 have included:\n    Avery Sample\n    Blake Sample\n    Casey Sample\n    Drew Sample\n    Emery Sample\n    Finley Sample\n    Gray Sample\n    Harper Sample\n\nCopyright © SpreadsheetGear LLC. All Rights Reserved.\n\nSpreadsheetGear® is a registered trademark of SpreadsheetGear LLC.\n\n"
								+ ProductInfo.Version.ToString()
								+ string.Format("\n.NET Framework: {0}", EnvironmentInfo.FrameworkVersion)
								+ (IntPtr.Size == 8 ? " 64 Bit" : "")
								+ string.Format("\nMemory Used: {0}", GC.GetTotalMemory(true)),
								64, 32, 15000, true);
							handled = true;
						}
					}
					break;
			}
			return handled;
		}

		/// <summary>
		/// F2 with no modifier starts in-cell editing in Edit mode. Shift+F5 opens the find and
		/// replace dialog when edit commands and cell edits are allowed, and Shift+F6 opens the
		/// range explorer when the view allows it. A dialog that fails to open leaves the key
		/// unhandled. F3, F7, F9 and F12 are handled only if the base handles them.
		/// </summary>
		internal override async Task<bool> ProcessFunctionKeyAsync(AsyncScope context, IKey key)
		{
			bool handled = await TaskHelper.WithContext(context, base.ProcessFunctionKeyAsync(context, key));
			if(handled)
				return handled;
			switch(key.VKey)
			{
				case VirtualKeys.F2:
					if(key.Alt || key.Control || key.Shift)
						break;
					handled = true;
					await TaskHelper.WithContext(context, Editor.StartEditAsync(context, EditSource.Keyboard, EditMode.Edit, EditOptions.InCell, null));
					break;
				case VirtualKeys.F5:
					if(key.Alt || key.Control || !key.Shift)
						break;
					if(View.AllowEditCommands && (await TaskHelper.WithContext(context, GetPermissionsAsync(context))).CanEditCells && ShowDialog("FindReplaceDialog") != null)
						handled = true;
					break;
				case VirtualKeys.F6:
					if(!key.Alt && !key.Control && key.Shift && View.AllowRangeExplorer && ShowDialog("RangeExplorer") != null)
						handled = true;
					break;
			}
			return handled;
		}

		/// <summary>
		/// The key is marked handled up front, and that mark is then replaced with the result of
		/// the handler for its code; codes with no case are marked unhandled.
		/// </summary>
		internal override async Task KeyDownAsync(AsyncScope context, IKey key)
		{
			key.Handled = true;
			switch(key.VKey)
			{
				case VirtualKeys.Back:
					key.Handled = await TaskHelper.WithContext(context, ProcessBackspaceAsync(context, key));
					break;
				case VirtualKeys.Tab:
				case VirtualKeys.Enter:
					key.Handled = await TaskHelper.WithContext(context, ProcessEnterOrTabAsync(context, key));
					break;
				case VirtualKeys.Escape:
					key.Handled = await TaskHelper.WithContext(context, ProcessEscapeAsync(context, key));
					break;
				case VirtualKeys.Space:
				case VirtualKeys.A:
					key.Handled = await TaskHelper.WithContext(context, ProcessSelectKeyAsync(context, key));
					break;
				case VirtualKeys.PageUp:
				case VirtualKeys.PageDown:
					key.Handled = await TaskHelper.WithContext(context, ProcessPageKeyAsync(context, key));
					break;
				case VirtualKeys.End:
				case VirtualKeys.Home:
					key.Handled = await TaskHelper.WithContext(context, ProcessHomeOrEndAsync(context, key));
					break;
				case VirtualKeys.Left:
				case VirtualKeys.Up:
				case VirtualKeys.Right:
				case VirtualKeys.Down:
					key.Handled = await TaskHelper.WithContext(context, ProcessArrowKeyAsync(context, key));
					break;
				case VirtualKeys.Delete:
				case VirtualKeys.B:
				case VirtualKeys.C:
				case VirtualKeys.D:
				case VirtualKeys.F:
				case VirtualKeys.H:
				case VirtualKeys.I:
				case VirtualKeys.J:
				case VirtualKeys.R:
				case VirtualKeys.S:
				case VirtualKeys.U:
				case VirtualKeys.V:
				case VirtualKeys.X:
				case VirtualKeys.Y:
				case VirtualKeys.Z:
					key.Handled = await TaskHelper.WithContext(context, ProcessCommandKeyAsync(context, key));
					break;
				case VirtualKeys.L:
					key.Handled = await TaskHelper.WithContext(context, ProcessFilterKeyAsync(context, key));
					break;
				case VirtualKeys.ProcessKey:
					key.Handled = await TaskHelper.WithContext(context, ProcessImeKeyAsync(context, key));
					break;
				case VirtualKeys.F2:
				case VirtualKeys.F3:
				case VirtualKeys.F5:
				case VirtualKeys.F6:
				case VirtualKeys.F7:
				case VirtualKeys.F9:
				case VirtualKeys.F12:
					key.Handled = await TaskHelper.WithContext(context, ProcessFunctionKeyAsync(context, key));
					break;
				default:
					key.Handled = false;
					break;
			}
		}

		/// <summary>
		/// Releasing Shift, F5 or F6 tells the resolver a key was released and counts as handled;
		/// every other release is left unhandled.
		/// </summary>
		internal override Task KeyUpAsync(AsyncScope context, IKey key)
		{
			key.Handled = true;
			VirtualKeys code = key.VKey;
			if(code == VirtualKeys.ShiftKey || code == VirtualKeys.F5 || code == VirtualKeys.F6)
				return TaskHelper.WithContext(context, Resolver.OnKeyReleasedAsync(context));
			key.Handled = false;
			return TaskHelper.CompletedTask;
		}

		/// <summary>
		/// Alt turns PageUp and PageDown into a horizontal page move. Scroll animation is switched
		/// off for the whole method and restored in the finally block, even on an early return. If
		/// the editor refuses to leave edit mode, or the pane shows no rows or is already at the
		/// end, the key is consumed without moving.
		/// </summary>
		internal override async Task<bool> ProcessPageKeyAsync(AsyncScope context, IKey key)
		{
			if(await TaskHelper.WithContext(context, base.ProcessPageKeyAsync(context, key)))
				return true;
			bool vertical = !key.Alt;
			bool pageDown = key.VKey == VirtualKeys.PageDown;
			if(!await TaskHelper.WithContext(context, Editor.ExitEditModeAsync(context)))
				return true;
			bool animated = Scroller.Animated;
			Scroller.Animated = false;
			try
			{
				bool protectedSelection = ActiveWorksheet.ProtectContents && ActiveWorksheet.EnableSelection != EnableSelection.AllCells;
				RangeAddress active = ActiveCellAddress;
				int activeRow = active.Row;
				int activeColumn = active.Column;
				RangeAddress area = Selection.ActiveArea;
				int areaRow = area.Row;
				int areaColumn = area.Column;
				int areaLastRow = area.LastRow;
				int areaLastColumn = area.LastColumn;
				int row, column;
				bool scrolled;
				if(vertical)
				{
					// With Shift, the moving edge is the side of the active area away from the
					// active cell. With active row 10, an area of rows 4 to 10 starts from row 4,
					// and an area of rows 10 to 20 starts from row 20.
					int startRow = key.Shift ? (areaRow < activeRow ? areaRow : areaLastRow) : activeRow;
					ViewPane pane = GetPaneBuilder().Build(startRow, activeColumn, LayoutMode.FromCell, true);
					ViewArea visible = pane.VisibleArea;
					if(pane.Metrics.VisibleRowCount <= 0)
						return true;
					// PageDown is ignored once the visible area already reaches the last row of
					// the sheet bounds.
					if(pageDown && visible.EndRow >= visible.Bounds.RowCount)
						return true;
					int oldTopRow = visible.TopRow;
					scrolled = await TaskHelper.WithContext(context, Scroller.ScrollAsync(context, vertical, pageDown ? ScrollDirection.Forward : ScrollDirection.Backward, true, 1));
					// A start row inside the frozen rows does not scroll with the page. The target
					// is then either the old top row (Shift+PageUp) or the first fully visible row
					// of the scrolled pane.
					if(Control.IsRowFrozen(startRow))
					{
						if(key.Shift && !pageDown)
							row = oldTopRow;
						else
							row = GetPaneBuilder().Build(false, vertical).VisibleArea.FirstFullRow;
					}
					else
					{
						visible = GetPaneBuilder().Build(false, vertical).VisibleArea;
						int topRow = visible.TopRow;
						int firstFullRow = visible.FirstFullRow;
						int bottomRow = visible.BottomRow;
						int lastFullRow = visible.LastFullRow;
						// Keeps the start row's offset from the top of the view. For example, old
						// top row 10, start row 15 and new top row 40 give row 45. That row is
						// then moved to the first visible row from there, or, if it falls outside
						// the new view, bounded by MathHelper.Clamp against the new top and bottom
						// rows.
						row = topRow + (startRow - oldTopRow);
						if(row >= topRow && row <= bottomRow)
							row = Control.FirstVisibleRowFrom(row);
						else
							row = MathHelper.Clamp(topRow, row, bottomRow);
						// Without Shift, a start row that is still fully visible after scrolling stays
						// where it is, so the active cell does not jump when the scroll did not
						// carry it away.
						bool stillVisible = startRow >= firstFullRow && !(startRow > lastFullRow);
						if(key.Shift)
						{
							// With Shift, when the scroll did nothing and the view was already at
							// row 0, the selection is extended to row 0.
							if(!scrolled && oldTopRow == 0)
								row = oldTopRow;
						}
						else if(stillVisible)
							row = startRow;
					}
					// Shift targets the column edge away from the active column, so the area keeps
					// its column span; without Shift the column is unchanged.
					column = key.Shift ? (areaLastColumn > activeColumn ? areaLastColumn : areaColumn) : activeColumn;
				}
				else
				{
					// Same steps as the vertical branch, with columns in place of rows, so
					// Alt+PageUp and Alt+PageDown page left or right.
					int startColumn = key.Shift ? (areaColumn < activeColumn ? areaColumn : areaLastColumn) : activeColumn;
					ViewPane pane = GetPaneBuilder().Build(activeRow, startColumn, LayoutMode.FromCell, true);
					ViewArea visible = pane.VisibleArea;
					if(pane.Metrics.VisibleColumnCount <= 0)
						return true;
					if(pageDown && visible.EndColumn >= visible.Bounds.ColumnCount)
						return true;
					int oldLeftColumn = visible.LeftColumn;
					scrolled = await TaskHelper.WithContext(context, Scroller.ScrollAsync(context, vertical, pageDown ? ScrollDirection.Forward : ScrollDirection.Backward, true, 1));
					if(Control.IsColumnFrozen(startColumn))
					{
						if(key.Shift && !pageDown)
							column = oldLeftColumn;
						else
							column = GetPaneBuilder().Build(false, vertical).VisibleArea.FirstFullColumn;
					}
					else
					{
						visible = GetPaneBuilder().Build(false, vertical).VisibleArea;
						int leftColumn = visible.LeftColumn;
						int firstFullColumn = visible.FirstFullColumn;
						int rightColumn = visible.RightColumn;
						int lastFullColumn = visible.LastFullColumn;
						column = leftColumn + (startColumn - oldLeftColumn);
						if(column >= leftColumn && column <= rightColumn)
							column = Control.FirstVisibleColumnFrom(column);
						else
							column = MathHelper.Clamp(leftColumn, column, rightColumn);
						bool stillVisible = startColumn >= firstFullColumn && !(startColumn > lastFullColumn);
						if(key.Shift)
						{
							if(!scrolled && oldLeftColumn == 0)
								column = oldLeftColumn;
						}
						else if(stillVisible)
							column = startColumn;
					}
					row = key.Shift ? (areaLastRow > activeRow ? areaLastRow : areaRow) : activeRow;
				}
				// On a protected sheet a selection is made only when unlocked cells may be
				// selected, and then with the Protected flag; otherwise the page still scrolls but
				// the active cell stays.
				SelectMode mode = key.Shift ? SelectMode.ExtendSelection : SelectMode.MoveActiveCell;
				bool selected = false;
				if(protectedSelection)
				{
					if(ActiveWorksheet.EnableSelection == EnableSelection.UnlockedCells)
						selected = await TaskHelper.WithContext(context, SelectAsync(context, row, column, mode, SelectFlags.ScrollIntoView | SelectFlags.Protected, key.Shift));
				}
				else
				{
					selected = await TaskHelper.WithContext(context, SelectAsync(context, row, column, mode, SelectFlags.None, key.Shift));
				}
				// If the page scrolled but no selection was made, EnsureActiveCellVisible brings
				// the active cell back into view.
				if(scrolled && !selected)
					EnsureActiveCellVisible(ActionSource.Keyboard);
			}
			finally
			{
				Scroller.Animated = animated;
			}
			return true;
		}
		#endregion

		/// <summary>
		/// Only Ctrl+L is handled here. Ctrl+Shift+L toggles the AutoFilter on the selection when
		/// the sheet allows adding or removing one, and passes whether adding is allowed.
		/// Ctrl+Alt+L reapplies the AutoFilter taken from the permissions. Ctrl+Alt+Shift+L and
		/// plain Ctrl+L match neither branch and stay unhandled.
		/// </summary>
		private async Task<bool> ProcessFilterKeyAsync(AsyncScope context, IKey key)
		{
			bool handled = false;
			if(key.VKey != VirtualKeys.L || !key.Control)
				return handled;
			if(key.Shift && !key.Alt)
			{
				CommandPermissions permissions = await TaskHelper.WithContext(context, GetPermissionsAsync(context));
				if(permissions.CanAddAutoFilter || permissions.CanRemoveAutoFilter)
				{
					EditCommands.ToggleAutoFilter command = new EditCommands.ToggleAutoFilter(SelectionRange, permissions.CanAddAutoFilter);
					await TaskHelper.WithContext(context, ExecuteCommandAsync(context, command, true));
					handled = true;
				}
			}
			if(key.Alt && !key.Shift)
			{
				CommandPermissions permissions = await TaskHelper.WithContext(context, GetPermissionsAsync(context));
				if(permissions.CanReapplyAutoFilter)
				{
					EditCommands.ReapplyAutoFilter command = new EditCommands.ReapplyAutoFilter(permissions.AutoFilter, true);
					await TaskHelper.WithContext(context, ExecuteCommandAsync(context, command, true));
					handled = true;
				}
			}
			return handled;
		}

		/// <summary>
		/// Alt+Up or Alt+Down opens the active pane's cell drop-down and reports whether it opened;
		/// other Alt arrows are unhandled. With Scroll Lock on, arrows scroll the view one step
		/// instead of moving the cell, and Shift with Scroll Lock is unhandled.
		/// </summary>
		private async Task<bool> ProcessArrowKeyAsync(AsyncScope context, IKey key)
		{
			VirtualKeys code = key.VKey;
			if(key.Alt)
			{
				if(code == VirtualKeys.Up || code == VirtualKeys.Down)
					return Control.ActivePane.CellDropDown.Open();
				return false;
			}
			bool vertical = code == VirtualKeys.Up || code == VirtualKeys.Down;
			bool forward = code == VirtualKeys.Right || code == VirtualKeys.Down;
			if(key.ScrollLock)
			{
				if(key.Shift)
					return false;
				await TaskHelper.WithContext(context, Scroller.ScrollAsync(context, vertical, forward ? ScrollDirection.Forward : ScrollDirection.Backward, key.Control, 1));
				return true;
			}
			// A refusal to leave edit mode consumes the key without moving.
			if(!await TaskHelper.WithContext(context, Editor.ExitEditModeAsync(context)))
				return true;
			bool protectedSelection = ActiveWorksheet.ProtectContents && ActiveWorksheet.EnableSelection != EnableSelection.AllCells;
			RangeAddress active = ActiveCellAddress;
			int activeRow = active.Row;
			int activeColumn = active.Column;
			int row, column;
			SelectMode mode = SelectMode.MoveActiveCell;
			SelectFlags flags = SelectFlags.ScrollIntoView;
			// On a protected sheet, plain arrows step to the next unlocked cell in their
			// direction; if that search returns the active cell itself, the key is consumed and
			// nothing is selected. When selection is disabled, every arrow is unhandled. Shift or
			// Ctrl arrows take the general branch with the Protected flag instead.
			if(protectedSelection && (ActiveWorksheet.EnableSelection == EnableSelection.NoSelection || !key.Shift && !key.Control))
			{
				if(ActiveWorksheet.EnableSelection == EnableSelection.NoSelection)
					return false;
				CellPosition next;
				if(vertical)
					next = forward ? Control.Model.UnlockedCellBelow(activeRow, activeColumn) : Control.Model.UnlockedCellAbove(activeRow, activeColumn);
				else
					next = forward ? Control.Model.NextUnlockedCell(activeRow, activeColumn) : Control.Model.PreviousUnlockedCell(activeRow, activeColumn);
				if(activeRow == next.Row && activeColumn == next.Column)
					return true;
				row = next.Row;
				column = next.Column;
			}
			else
			{
				if(protectedSelection)
					flags |= SelectFlags.Protected;
				// The active cell address may cover more than one cell, so forward moves start
				// from its last row or column and step past all of it.
				int lastRow = active.LastRow;
				int lastColumn = active.LastColumn;
				RangeAddress area = Selection.ActiveArea;
				int areaRow = area.Row;
				int areaColumn = area.Column;
				int areaLastRow = area.LastRow;
				int areaLastColumn = area.LastColumn;
				if(vertical)
				{
					if(forward)
					{
						// With Shift, the edge that moves is the one away from the active cell.
						// With active row 5, an area of rows 3 to 5 moves row 3 down to 4 and
						// shrinks, while an area of rows 5 to 8 moves row 8 to 9. Ctrl jumps with
						// EndDown from that row; otherwise NextVisibleRow skips hidden rows.
						bool areaAbove = areaRow < activeRow;
						row = key.Shift ? (areaAbove ? areaRow : areaLastRow) : lastRow;
						if(key.Control)
							row = ActiveWorksheet.Cells[row, activeColumn].EndDown.Row;
						else
							row = Control.NextVisibleRow(row);
					}
					else
					{
						// Moving up compares against the active cell's last row: an area reaching
						// below it moves its bottom edge, and otherwise its top edge moves.
						bool areaBelow = areaLastRow > lastRow;
						row = key.Shift ? (areaBelow ? areaLastRow : areaRow) : activeRow;
						if(key.Control)
							row = ActiveWorksheet.Cells[row, activeColumn].EndUp.Row;
						else
							row = Control.PreviousVisibleRow(row);
					}
					// Shift targets the column edge away from the active column, so the new corner
					// keeps the area's width while only its rows change.
					if(key.Shift)
						column = areaLastColumn > activeColumn ? areaLastColumn : areaColumn;
					else
						column = activeColumn;
				}
				else
				{
					// Left and right mirror the vertical steps, using EndRight, EndLeft and the
					// visible-column helpers.
					if(forward)
					{
						bool areaLeft = areaColumn < activeColumn;
						column = key.Shift ? (areaLeft ? areaColumn : areaLastColumn) : lastColumn;
						if(key.Control)
							column = ActiveWorksheet.Cells[activeRow, column].EndRight.Column;
						else
							column = Control.NextVisibleColumn(column);
					}
					else
					{
						bool areaRight = areaLastColumn > lastColumn;
						column = key.Shift ? (areaRight ? areaLastColumn : areaColumn) : activeColumn;
						if(key.Control)
							column = ActiveWorksheet.Cells[activeRow, column].EndLeft.Column;
						else
							column = Control.PreviousVisibleColumn(column);
					}
					if(key.Shift)
						row = areaLastRow > activeRow ? areaLastRow : areaRow;
					else
						row = activeRow;
				}
				if(key.Shift)
					mode = SelectMode.ExtendSelection;
			}
			await TaskHelper.WithContext(context, SelectAsync(context, row, column, mode, flags, key.Shift));
			return true;
		}

		/// <summary>
		/// Alt+Backspace is unhandled. Ctrl or Shift with Backspace scrolls the active cell into
		/// view, and plain Backspace starts in-cell editing in Enter mode with empty text.
		/// </summary>
		private async Task<bool> ProcessBackspaceAsync(AsyncScope context, IKey key)
		{
			if(key.Alt)
				return false;
			if(key.Control || key.Shift)
				await TaskHelper.WithContext(context, Control.ScrollToActiveCellAsync(context, ActionSource.Keyboard));
			else
				await TaskHelper.WithContext(context, Editor.StartEditAsync(context, EditSource.Keyboard, EditMode.Enter, EditOptions.InCell, ""));
			return true;
		}

		/// <summary>
		/// Ctrl+Enter commits the edit to every selected cell, and Ctrl+Shift+Enter commits it as
		/// an array formula. Alt+Enter alone, and Tab with Ctrl or Alt, are unhandled. Other Enter
		/// and Tab presses accept the edit and then move: Enter goes down and Tab goes right, with
		/// Shift reversing either.
		/// </summary>
		private async Task<bool> ProcessEnterOrTabAsync(AsyncScope context, IKey key)
		{
			bool isEnter = key.VKey == VirtualKeys.Enter;
			if(isEnter)
			{
				if(key.Alt)
				{
					if(!key.Shift && !key.Control)
						return false;
				}
				else if(key.Control)
				{
					await TaskHelper.WithContext(context, Editor.CommitToSelectionAsync(context, key.Shift ? CommitMode.ArrayFormula : CommitMode.AllSelectedCells, EditOptions.None));
					return true;
				}
			}
			else if(key.Control || key.Alt)
				return false;
			// A rejected edit keeps the key consumed and the active cell in place.
			if(!await TaskHelper.WithContext(context, Editor.AcceptEditAsync(context)))
				return true;
			RangeSelection selection = Selection;
			RangeAddress active = ActiveCellAddress;
			WorksheetModel model = Control.Model;
			bool protectedSelection = model.ProtectContents && model.EnableSelection != EnableSelection.AllCells;
			// A protected sheet, or a selection of one area equal to the active cell, counts as a
			// single cell, so the move replaces the selection; otherwise the active cell cycles
			// inside the selection and the selection is kept.
			bool singleCell = protectedSelection || selection.Count == 1 && selection.GetArea().Equals(active);
			int activeRow = active.Row;
			int activeColumn = active.Column;
			int lastRow = active.LastRow;
			int lastColumn = active.LastColumn;
			int row = activeRow;
			int column = activeColumn;
			// A hidden active cell stops the move.
			if(!model.IsCellVisible(row, column))
				return true;
			if(protectedSelection)
			{
				if(model.EnableSelection == EnableSelection.NoSelection)
					return true;
				CellPosition next;
				// On a protected sheet, Enter and Tab step to the next unlocked cell, with Shift
				// reversing. Disabled selection, or a search that returns the active cell, leaves
				// everything as it is.
				if(isEnter)
					next = key.Shift ? model.UnlockedCellAbove(row, column) : model.UnlockedCellBelow(row, column);
				else
					next = key.Shift ? model.PreviousUnlockedCell(row, column) : model.NextUnlockedCell(row, column);
				if(row == next.Row && column == next.Column)
					return true;
				row = next.Row;
				column = next.Column;
			}
			else if(singleCell)
			{
				// A lone cell moves from the far edge of the active cell address, so a multi-cell
				// active cell is stepped past, and hidden rows or columns are skipped.
				if(isEnter)
					row = key.Shift ? Control.PreviousVisibleRow(activeRow) : Control.NextVisibleRow(lastRow);
				else
					column = key.Shift ? Control.PreviousVisibleColumn(activeColumn) : Control.NextVisibleColumn(lastColumn);
			}
			else
			{
				// Walks from the active cell through the selection. Enter goes down each column of
				// the area and then to the top of the next column; Tab goes across each row and
				// then to the start of the next row. Passing the area's last cell continues at the
				// next area, wrapping from the last area to the first. For area B2:C3 with the
				// active cell at B3, a step past row 3 wraps to row 2 in column C, giving C2.
				// Shift runs the same walk backward.
				int areaIndex = ActiveAreaIndex;
				RangeAddress area = selection.GetArea(areaIndex);
				while(true)
				{
					if(isEnter)
					{
						if(key.Shift)
						{
							row = model.PreviousVisibleRow(row, area.Row);
							if(row < area.Row)
							{
								row = area.LastRow;
								column = model.PreviousVisibleColumn(column, area.Column);
								if(column < area.Column)
								{
									areaIndex--;
									if(areaIndex < 0)
										areaIndex = selection.Count - 1;
									area = selection.GetArea(areaIndex);
									row = area.LastRow;
									column = area.LastColumn;
								}
							}
						}
						else
						{
							row = model.NextVisibleRow(row, area.LastRow);
							if(row > area.LastRow)
							{
								row = area.Row;
								column = model.NextVisibleColumn(column, area.LastColumn);
								if(column > area.LastColumn)
								{
									areaIndex++;
									if(areaIndex >= selection.Count)
										areaIndex = 0;
									area = selection.GetArea(areaIndex);
									row = area.Row;
									column = area.Column;
								}
							}
						}
					}
					else if(key.Shift)
					{
						column = model.PreviousVisibleColumn(column, area.Column);
						if(column < area.Column)
						{
							column = area.LastColumn;
							row = model.PreviousVisibleRow(row, area.Row);
							if(row < area.Row)
							{
								areaIndex--;
								if(areaIndex < 0)
									areaIndex = selection.Count - 1;
								area = selection.GetArea(areaIndex);
								row = area.LastRow;
								column = area.LastColumn;
							}
						}
					}
					else
					{
						column = model.NextVisibleColumn(column, area.LastColumn);
						if(column > area.LastColumn)
						{
							column = area.Column;
							row = model.NextVisibleRow(row, area.LastRow);
							if(row > area.LastRow)
							{
								areaIndex++;
								if(areaIndex >= selection.Count)
									areaIndex = 0;
								area = selection.GetArea(areaIndex);
								row = area.Row;
								column = area.Column;
							}
						}
					}
					// The walk stops at a visible cell that is not merged, or at the corner by
					// which this direction enters a merge. Hidden cells loop again. Landing on any
					// other cell of a merge moves the position to the merge's far edge, so the
					// next pass steps out of it: Enter landing on B3 of merge B2:B4 jumps to row 4
					// and then continues below.
					if(Control.Model.IsCellVisible(row, column))
					{
						RangeAddress cell = new RangeAddress(row, column);
						RangeAddress mergeArea = Control.GetMergeArea(cell);
						if(cell.Equals(mergeArea))
							break;
						if(isEnter)
						{
							if(key.Shift)
							{
								if(row == mergeArea.LastRow && column == mergeArea.Column)
									break;
								row = mergeArea.Row;
							}
							else
							{
								if(row == mergeArea.Row && column == mergeArea.Column)
									break;
								row = mergeArea.LastRow;
							}
						}
						else if(key.Shift)
						{
							if(row == mergeArea.Row && column == mergeArea.LastColumn)
								break;
							column = mergeArea.Column;
						}
						else
						{
							if(row == mergeArea.Row && column == mergeArea.Column)
								break;
							column = mergeArea.LastColumn;
						}
					}
				}
				// Storing the area index lets the next Enter or Tab continue in the area where
				// this walk ended.
				ActiveAreaIndex = areaIndex;
			}
			SelectFlags flags = protectedSelection ? SelectFlags.ScrollIntoView | SelectFlags.Protected : SelectFlags.ScrollIntoView;
			// MoveWithinSelection keeps a multi-cell selection while only the active cell moves.
			SelectMode mode = singleCell ? SelectMode.MoveActiveCell : SelectMode.MoveWithinSelection;
			await TaskHelper.WithContext(context, SelectAsync(context, row, column, mode, flags, key.Shift));
			return true;
		}

		/// <summary>
		/// Escape always counts as handled: it hides the cut or copy marquee and then cancels any
		/// edit in progress.
		/// </summary>
		private async Task<bool> ProcessEscapeAsync(AsyncScope context, IKey key)
		{
			Control.ShowCutCopyMarquee(false);
			await TaskHelper.WithContext(context, Editor.CancelEditAsync(context));
			return true;
		}

		/// <summary>
		/// Alt+Home and Alt+End are unhandled, and a refusal to leave edit mode consumes the key
		/// without moving.
		/// </summary>
		private async Task<bool> ProcessHomeOrEndAsync(AsyncScope context, IKey key)
		{
			if(key.Alt)
				return false;
			if(!await TaskHelper.WithContext(context, Editor.ExitEditModeAsync(context)))
				return true;
			bool isEnd = key.VKey == VirtualKeys.End;
			ViewPane pane = Control.ActivePane;
			SelectMode mode = SelectMode.MoveActiveCell;
			bool protectedSelection = ActiveWorksheet.ProtectContents && ActiveWorksheet.EnableSelection != EnableSelection.AllCells;
			int row, column;
			// On a protected sheet without Shift, Home searches forward for an unlocked cell from
			// the fixed position below, and End searches backward from row 0, column 0. When
			// selection is disabled, the key is consumed and nothing moves.
			if(protectedSelection && (ActiveWorksheet.EnableSelection == EnableSelection.NoSelection || !key.Shift))
			{
				if(ActiveWorksheet.EnableSelection == EnableSelection.NoSelection || key.Shift)
					return true;
				CellPosition target = isEnd ? Control.Model.PreviousUnlockedCell(0, 0) : Control.Model.NextUnlockedCell(1048575, 16383);
				row = target.Row;
				column = target.Column;
			}
			else
			{
				int activeRow = ActiveCellAddress.Row;
				// Ctrl+End targets the control's last used cell, and Ctrl+Home the first
				// scrollable cell of the active pane. With Scroll Lock, the targets are the
				// corners of the visible area. Plain End goes to EndRight of the active cell in
				// the same row, and plain Home to the pane's first scrollable column.
				if(key.Control)
				{
					if(isEnd)
					{
						row = Control.LastUsedRow;
						column = Control.LastUsedColumn;
					}
					else
					{
						row = pane.FirstScrollableRow;
						column = pane.FirstScrollableColumn;
					}
				}
				else if(key.ScrollLock)
				{
					ViewArea visible = pane.VisibleArea;
					if(isEnd)
					{
						row = visible.BottomRightRow;
						column = visible.BottomRightColumn;
					}
					else
					{
						row = visible.TopLeftRow;
						column = visible.TopLeftColumn;
					}
				}
				else if(isEnd)
				{
					row = activeRow;
					column = ActiveCell.EndRight.Column;
				}
				else
				{
					row = activeRow;
					column = pane.FirstScrollableColumn;
				}
				// Hidden rows and columns are then stepped over: End moves back to the last
				// visible one up to the target, and Home moves forward to the first visible one
				// from it.
				if(isEnd)
				{
					row = Control.LastVisibleRowUpTo(row);
					column = Control.LastVisibleColumnUpTo(column);
				}
				else
				{
					row = Control.FirstVisibleRowFrom(row);
					column = Control.FirstVisibleColumnFrom(column);
				}
				// Shift extends the selection to the target cell instead of moving the active
				// cell.
				if(key.Shift)
					mode = SelectMode.ExtendSelectionToCell;
			}
			SelectFlags flags = protectedSelection ? SelectFlags.ScrollIntoView | SelectFlags.Protected : SelectFlags.ScrollIntoView;
			await TaskHelper.WithContext(context, SelectAsync(context, row, column, mode, flags, key.Shift));
			return true;
		}

		/// <summary>
		/// Ctrl+Space widens the active area to its entire columns, and Shift+Space to its entire
		/// rows. With both, the entire columns are widened again to entire rows, which covers the
		/// whole sheet. Ctrl+A selects ActiveWorksheet.Range. Any other combination is unhandled,
		/// and a handled key is flagged as a selection key.
		/// </summary>
		private async Task<bool> ProcessSelectKeyAsync(AsyncScope context, IKey key)
		{
			if(key.Alt)
				return false;
			if(!await TaskHelper.WithContext(context, Editor.ExitEditModeAsync(context)))
				return true;
			IRange range = null;
			switch(key.VKey)
			{
				case VirtualKeys.Space:
					if(key.Control || key.Shift)
					{
						RangeAddress area = Selection.ActiveArea;
						range = RangeConverter.ToRange(ActiveWorksheet, area);
						if(key.Control)
							range = range.EntireColumn;
						if(key.Shift)
							range = range.EntireRow;
					}
					break;
				case VirtualKeys.A:
					if(key.Control)
						range = ActiveWorksheet.Range;
					break;
			}
			if(range == null)
				return false;
			RangeAddress address = RangeConverter.ToAddress(range);
			key.IsSelectionKey = true;
			await TaskHelper.WithContext(context, SelectAsync(context, address, SelectMode.ExtendSelection, SelectFlags.ScrollIntoView, key.Shift));
			return true;
		}

		/// <summary>
		/// Selects the single cell at row and column by passing it as both corners.
		/// </summary>
		private Task<bool> SelectAsync(AsyncScope context, int row, int column, SelectMode mode, SelectFlags flags, bool shift)
		{
			return TaskHelper.WithContext(context, SelectAsync(context, row, column, row, column, mode, flags, shift));
		}

		private Task<bool> SelectAsync(AsyncScope context, int row, int column, int lastRow, int lastColumn, SelectMode mode, SelectFlags flags, bool shift)
		{
			RangeAddress address = new RangeAddress(row, column, lastRow, lastColumn);
			return TaskHelper.WithContext(context, SelectAsync(context, address, mode, flags, shift));
		}

		/// <summary>
		/// Shift adds the Extend flag. CompleteSelectionAsync runs after every attempt, whether or
		/// not the selection changed, and the result reports only whether Control.SelectAsync made
		/// the selection.
		/// </summary>
		private async Task<bool> SelectAsync(AsyncScope context, RangeAddress address, SelectMode mode, SelectFlags flags, bool shift)
		{
			if(shift)
				flags |= SelectFlags.Extend;
			bool selected = await TaskHelper.WithContext(context, Control.SelectAsync(context, address, mode, flags, ActionSource.Keyboard));
			await TaskHelper.WithContext(context, Control.CompleteSelectionAsync(context, shift));
			return selected;
		}
	}
}
