/*
 * Routes keyboard and text input from a workbook view to undo and redo, clipboard, function-key,
 * paging and cell-edit actions. KeyDownAsync, TextInputAsync and KeyUpAsync drop input while
 * InputState reports it suspended and skip events already marked handled. Remaining events go to
 * abstract core methods that subclasses implement, and those cores can call the virtual helpers
 * here for particular key groups. Every collaborator is reached through a chain of properties
 * rooted in the host passed to the constructor, and each awaited call is wrapped in
 * LockHelper.Unlocked with the caller's WorkbookSetLock.
 */
using System.Threading.Tasks;
using SpreadsheetGear.Commands;

namespace SpreadsheetGear.Windows.EntryPane
{
	abstract class DefaultKeyboardService
	{
		private readonly WorkbookViewHost host;

		internal abstract Task KeyDownCoreAsync(WorkbookSetLock set, ViewKeyEventArgs e);
		internal abstract Task KeyUpCoreAsync(WorkbookSetLock set, ViewKeyEventArgs e);

		internal DefaultKeyboardService(WorkbookViewHost host)
		{
			this.host = host;
		}

		/// <summary>
		/// Supplies the validator consulted before cut, copy or paste.
		/// </summary>
		internal Task<ClipboardValidator> GetActiveValidatorAsync(WorkbookSetLock set) =>
			LockHelper.Unlocked(set, CommandManager.GetActiveValidatorAsync(set));
		internal CommandManager CommandManager => ViewModel.CommandManager;
		internal WorkbookDesignerLauncher Designer => WorkbookView.DesignerLauncher;
		internal CellEditManager CellEditor => ViewModel.CellEditor;
		internal WorkbookViewHost Host => host;
		internal InputStateManager InputState => Host.InputState;
		internal ScrollManager Scroller => Host.Scroller;
		internal CommandExecuter CommandExecuter => WorkbookView.CommandExecuter;
		internal WorkbookViewModel ViewModel => WorkbookView.ViewModel;
		internal WorkbookView WorkbookView => Host.WorkbookView;

		internal Task<bool> ExecuteCommandAsync(WorkbookSetLock set, Command command, bool uiOnly) =>
			CommandExecuter.ExecuteCommandAsync(set, command, uiOnly);

		internal void ExecuteCommand(CommandType command) => CommandExecuter.ExecuteCommand(command);

		/// <summary>
		/// Takes Ctrl+Z, Y, X, C or V only with Control held and without Shift or Alt, and only
		/// while the view allows edit commands. It returns true once a key is taken. For example,
		/// Ctrl+Z with UndoEnabled false returns false and runs nothing.
		/// </summary>
		internal virtual async Task<bool> EditCommandKeyDownAsync(WorkbookSetLock set, ViewKeyEventArgs e)
		{
			bool handled = false;
			if (e.Alt || !WorkbookView.AllowEditCommands)
				return handled;

			switch (e.Key)
			{
				case KeyCode.Z:
					if (e.Control && !e.Shift && CommandManager.UndoEnabled)
					{
						handled = true;
						await LockHelper.Unlocked(set, CommandManager.UndoAsync(set));
					}
					break;

				case KeyCode.Y:
					if (e.Control && !e.Shift && CommandManager.RedoEnabled)
					{
						handled = true;
						await LockHelper.Unlocked(set, CommandManager.RedoAsync(set));
					}
					break;

				case KeyCode.X:
					// The validator is fetched only after the modifiers match, so a plain X never
					// queries it.
					bool canCut = e.Control && !e.Shift;
					if (canCut)
						canCut = (await LockHelper.Unlocked(set, GetActiveValidatorAsync(set))).CanCut;
					if (canCut)
					{
						handled = true;
						await LockHelper.Unlocked(set, WorkbookView.CutAsync(set));
					}
					break;

				case KeyCode.C:
					bool canCopy = e.Control && !e.Shift;
					if (canCopy)
						canCopy = (await LockHelper.Unlocked(set, GetActiveValidatorAsync(set))).CanCopy;
					if (canCopy)
					{
						handled = true;
						await LockHelper.Unlocked(set, WorkbookView.CopyAsync(set));
					}
					break;

				case KeyCode.V:
					bool canPaste = e.Control && !e.Shift;
					if (canPaste)
					{
						// Paste needs two awaited checks: the validator first, then its
						// CanPasteAsync.
						ClipboardValidator validator = await LockHelper.Unlocked(set, GetActiveValidatorAsync(set));
						canPaste = await LockHelper.Unlocked(set, validator.CanPasteAsync());
					}
					if (canPaste)
					{
						handled = true;
						await LockHelper.Unlocked(set, WorkbookView.PasteAsync(set));
					}
					break;
			}
			return handled;
		}

		/// <summary>
		/// F3 opens the designer only with no modifiers and when AllowWorkbookDesigner is set. F5
		/// and F6 run no action here: they only report handled when the named element exists. F9 is
		/// handled with any modifiers: Control plus Alt runs CalculateFull, and anything else runs
		/// Calculate.
		/// </summary>
		internal virtual Task<bool> FunctionKeyDownAsync(WorkbookSetLock set, ViewKeyEventArgs e)
		{
			bool handled = false;
			switch (e.Key)
			{
				case KeyCode.F3:
					if (!e.Alt && !e.Control && !e.Shift && WorkbookView.AllowWorkbookDesigner)
					{
						Designer.Show(set, WorkbookView.DesignerContext);
						handled = true;
					}
					break;

				case KeyCode.F5:
					if (!e.Alt && !e.Control && !e.Shift && GetElement("GotoDialog") != null)
						handled = true;
					break;

				case KeyCode.F6:
					if (!e.Alt && !e.Control && !e.Shift && WorkbookView.AllowWorkbookExplorer && GetElement("WorkbookExplorer") != null)
						handled = true;
					break;

				case KeyCode.F9:
					if (e.Control & e.Alt)
						ViewModel.WorkbookSet.CalculateFull();
					else
						ViewModel.WorkbookSet.Calculate();
					handled = true;
					break;
			}
			return LockHelper.FromResult(handled);
		}

		/// <summary>
		/// Begins editing only when the event was raised by the element itself, not passed up from
		/// a child, seeding the editor with the typed text and the caret at the end.
		/// </summary>
		internal virtual Task TextInputCoreAsync(WorkbookSetLock set, ViewTextInputEventArgs e)
		{
			if (e.OriginalSource == e.Source)
			{
				e.Handled = true;
				return LockHelper.Unlocked(set, CellEditor.BeginEditAsync(set, EditMode.Edit, CaretPosition.End, EditSource.Keyboard, e.Text));
			}
			return LockHelper.Completed;
		}

		/// <summary>
		/// Ctrl+PageUp or Ctrl+PageDown moves to the adjacent sheet whatever Shift and Alt are.
		/// Otherwise, when CanScroll is set, unshifted presses scroll up or down, with !Alt as the
		/// first scroll argument. Shifted presses are marked handled without scrolling. Without
		/// Control or CanScroll the method returns false.
		/// </summary>
		internal virtual async Task<bool> PageKeyDownAsync(WorkbookSetLock set, ViewKeyEventArgs e)
		{
			bool handled = false;
			bool noAlt = !e.Alt;
			bool next = e.Key == KeyCode.PageDown;
			if (e.Control)
			{
				await LockHelper.Unlocked(set, WorkbookView.SheetTabs.SelectAdjacentSheetAsync(set, next));
				handled = true;
			}
			else if (e.CanScroll)
			{
				if (!e.Shift)
					await LockHelper.Unlocked(set, Scroller.ScrollAsync(set, noAlt, next ? ScrollDirection.Down : ScrollDirection.Up, true, 1));
				handled = true;
			}
			return handled;
		}

		/// <summary>
		/// Outside an edit it sets PendingEdit and returns BeginEditAsync's result with empty text;
		/// during an edit it simply reports handled.
		/// </summary>
		internal virtual Task<bool> BeginEditKeyDownAsync(WorkbookSetLock set, ViewKeyEventArgs e)
		{
			if (!CellEditor.IsEditing)
			{
				CellEditor.PendingEdit = true;
				return LockHelper.Unlocked(set, CellEditor.BeginEditAsync(set, EditMode.Edit, CaretPosition.End, EditSource.Keyboard, ""));
			}
			return LockHelper.FromResult(true);
		}

		internal async Task KeyDownAsync(WorkbookSetLock set, ViewKeyEventArgs e)
		{
			if (InputState.IsInputSuspended)
				return;

			// The core handler is skipped if an earlier handler already took the event.
			if (!e.Handled)
				await LockHelper.Unlocked(set, KeyDownCoreAsync(set, e));

			// These navigation keys are flagged as input keys after the core has run, whether or
			// not it handled them.
			switch (e.Key)
			{
				case KeyCode.Back:
				case KeyCode.Tab:
				case KeyCode.Enter:
				case KeyCode.Escape:
				case KeyCode.PageUp:
				case KeyCode.PageDown:
				case KeyCode.End:
				case KeyCode.Home:
				case KeyCode.Left:
				case KeyCode.Up:
				case KeyCode.Right:
				case KeyCode.Down:
					e.IsInputKey = true;
					break;
			}
		}

		internal Task TextInputAsync(WorkbookSetLock set, ViewTextInputEventArgs e)
		{
			if (!InputState.IsInputSuspended && !e.Handled)
				return LockHelper.Unlocked(set, TextInputCoreAsync(set, e));
			return LockHelper.Completed;
		}

		internal Task KeyUpAsync(WorkbookSetLock set, ViewKeyEventArgs e)
		{
			if (!InputState.IsInputSuspended && !e.Handled)
				return LockHelper.Unlocked(set, KeyUpCoreAsync(set, e));
			return LockHelper.Completed;
		}

		/// <summary>
		/// Searches from the view's element root; a null result counts as not found for F5 and F6.
		/// </summary>
		internal ViewElement GetElement(string name) => ViewModel.FindElement(WorkbookView.ElementRoot, name);
	}
}
