/*
 * Implements the in-cell editor for a worksheet grid: it validates the cell text before editing
 * starts, shows the editor, routes keys between the text box and the grid, and validates and
 * commits the edited text through a command. A State value moves among Ready, Edit, Enter and
 * Point through SetStateAsync, which attaches or detaches the shared SpreadsheetGearTextBoxImpl so
 * that pointing at cells can feed references into a formula. The end and commit paths first let
 * the grid view rewrite the text, push any rewritten text back into the layout, and only then
 * refresh, run the command and return to Ready. The nested EditRectangle holds the view, selection
 * and edit range captured when editing begins, supplies colors, font and alignment from that
 * range, grows the editor across neighbouring cells until the text fits, and appends a percent
 * sign to plain numbers typed into percent-formatted cells.
 */
using CommandManager = SpreadsheetGear.Commands.CommandManager;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using SpreadsheetGear.Advanced.Cells;
using CellValueType = SpreadsheetGear.Advanced.Cells.ValueType;

namespace SpreadsheetGear.Themes.Generic
{
	internal abstract partial class EditModeCell 
		: DefaultCell
		, SpreadsheetGearTextBoxImpl.ISpreadsheetGearEditModeCellImpl
	{
		internal EditModeCell(DefaultSetup setup
			) : base(setup
			)
		{
			// The helper receives this cell as its ISpreadsheetGearEditModeCellImpl, which gives
			// it PutFormula as the way to write formula text and selection back into the editor.
			textBoxImpl = new SpreadsheetGearTextBoxImpl(this);
		}
		
		private readonly SpreadsheetGearTextBoxImpl textBoxImpl;
		
		/// <summary>
		/// Hides the base Rect with a cast, so the base rectangle must be an EditRectangle or every
		/// use of this property throws.
		/// </summary>
		internal new EditRectangle Rect
		{
			get {return (EditRectangle)base.Rect;}
		}
		
		internal override GridElement GridElement
		{
			get {return GridElement.EditModeCell;}
		}
		
		/// <summary>
		/// Pointing is possible while already in Point state, or when the caret sits right after an
		/// operator in a formula.
		/// </summary>
		internal override bool CanPoint
		{
			get {return IsPointMode || CanStartPoint;}
		}
		
		internal override async Task<bool> TryBeginPointAsync(UIContext context
			)
		{
			// Switches to Point only when CanStartPoint holds; then, whether the switch just
			// happened or the cell was already pointing, the helper is attached to the window's
			// point target. The return value tells whether the cell ends in Point state.
			if (CanStartPoint)
				await TaskHelper.Wrap(context, SetStateAsync(context, EditState.Point));
			if (IsPointMode)
				TextBoxImpl.Attach(DefaultPointTarget);
			return IsPointMode;
		}
		
		internal override async Task<bool> BeginEditAsync(UIContext context
			, DefaultCell.CellRectangle info
			)
		{
			// A locked cell on a sheet with protected contents is refused with a message before
			// anything else runs.
			if (!info.CanEdit)
			{
				await TaskHelper.Wrap(context, Messages.ShowMessageAsync(context, "Locked cells cannot be modified when protection is enabled."));
				return false;
			}
			EditRectangle rect = info as EditRectangle;
			await TaskHelper.Wrap(context, rect.View.UpdateAsync(context, ViewUpdate.ActiveCell));
			string text = info.Text;
			// The host validates and may rewrite the starting text; a rewritten text is stored
			// back into info even when validation fails, and only valid text goes on to set the
			// rectangle, apply the state carried by info and show the editor.
			Tuple<bool, string> result = await TaskHelper.Wrap(context, info.Host.ValidateEditAsync(context, info.Target, text));
			bool goodText = result.Item1;
			text = result.Item2;
			if (!string.Equals(text, info.Text))
				info.Text = text;
			if (!goodText)
				return false;
			SetRect(info);
			await TaskHelper.Wrap(context, SetStateAsync(context, info.State));
			await ShowAsync(context);
			return true;
		}

		internal override async Task<bool> EndEditAsync(UIContext context
			, EndEditFlags flags
			)
		{
			// Silent is tested as a bit, so any other flags set with it do not change this method.
			bool silent = (flags & EndEditFlags.Silent) != 0;
			Tuple<bool, string> result = await GridView.ValidateEditAsync(context, Rect.Selection, Rect.Range, EditText);
			bool goodText = result.Item1;
			string text = result.Item2;
			// Checked after the await because editing may have stopped while validation ran; true
			// then means there is nothing left to end.
			if (!IsEditing)
				return true;
			// When validation returned different text, the layout is rebuilt from it and the caret
			// moved to its end, so the editor shows the text that will be used.
			if (!string.Equals(text, EditText))
			{
				TextLayout layout = Rect.EditLayout.WithText(text, false);
				ApplyTextLayout(null, layout);
				UpdateCaret();
			}
			// Invalid text keeps the editor open unless Silent is set: goodText false and silent
			// false returns false with the state unchanged.
			if (!(goodText | silent))
				return false;
			await TaskHelper.Wrap(context, Rect.RefreshAsync(context, !silent));
			// Only a non-silent end redraws the selection.
			if (!silent)
				await TaskHelper.Wrap(context, Rect.View.UpdateAsync(context, ViewUpdate.Selection));
			await TaskHelper.Wrap(context, SetStateAsync(context, EditState.Ready));
			return true;
		}

		internal override async Task<CommitResult> CommitEditAsync(UIContext context
			, CommitTarget target
			, EndEditFlags flags
			)
		{
			// The result starts as Invalid. A successful command gives Committed; a failed one
			// gives Canceled when silent, when no prompt can be shown, or when the command reports
			// a Canceled error, and otherwise stays Invalid. Committed and Canceled return to
			// Ready, while Invalid goes back to Edit and refocuses the text box.
			bool silent = (flags & EndEditFlags.Silent) != 0;
			// Captured before any await and used at the end to refocus the editor on an Invalid
			// result.
			var textBox = TextBox;
			string text = EditText;
			Tuple<bool, string> result = await TaskHelper.Wrap(context, GridView.PrepareCommitAsync(context, Rect.Selection, Rect.Range, text));
			bool goodText = result.Item1;
			text = result.Item2;
			// Editing may have stopped during preparation; nothing is committed and the state is
			// left alone.
			if (!IsEditing)
				return CommitResult.NotEditing;
			if (!string.Equals(text, EditText))
			{
				TextLayout layout = Rect.EditLayout.WithText(text, false);
				ApplyTextLayout(null, layout);
				UpdateCaret();
			}
			CommitResult commitResult = CommitResult.Invalid;
			if (goodText | silent)
			{
				var command = Rect.CreateCommand(target, text);
				// A silent commit shows no exception and runs the command non-interactively.
				command.DisplayException = !silent;
				command.SetInteractive(!silent);
				if (await TaskHelper.Wrap(context, CommandManager.ExecuteAsync(context, command)))
					commitResult = CommitResult.Committed;
				else if (silent || !Messages.CanPrompt(this))
					commitResult = CommitResult.Canceled;
				else if (command.HasError && command.Error.Kind == CommandErrorKind.Canceled)
					commitResult = CommitResult.Canceled;
			}
			// Unlike EndEditAsync, the refresh argument here is true regardless of Silent, and the
			// refresh is skipped once editing has stopped.
			if (IsEditing)
				await TaskHelper.Wrap(context, Rect.RefreshAsync(context, true));
			if (commitResult == CommitResult.Canceled || commitResult == CommitResult.Committed)
				await TaskHelper.Wrap(context, SetStateAsync(context, EditState.Ready));
			else if (commitResult == CommitResult.Invalid)
			{
				await TaskHelper.Wrap(context, SetStateAsync(context, EditState.Edit));
				textBox.Focus();
			}
			return commitResult;
		}
		
		internal override Task FocusEditorAsync(UIContext context)
		{
			// Focus moves into the editor only when this cell already has focus; otherwise the
			// task completes at once.
			if (HasFocus)
				return TaskHelper.Wrap(context, Editor.FocusAsync(context));
			return TaskHelper.Completed;
		}
		
		internal override Task OnKeyDownAsync(UIContext context
			, object sender
			, GridKeyEventArgs e
			)
		{
			// Alt+Enter inserts a line break in the cell, while plain Enter, Tab, Escape and
			// paging keys go to the grid. Arrow, Home and End keys stay with the text box while
			// IsEditMode holds and go to the grid otherwise. Ctrl or Shift with Space goes to the
			// grid only when pointing is possible. F2, F4 and F5 go to HandleFunctionKeyAsync,
			// which acts only on F2 and F4.
			switch (e.KeyCode)
			{
				case GridKey.Enter:
					if (e.Alt)
					{
						TextBox.InsertLineBreak();
						e.Handled = true;
						// Marked handled with its key press suppressed, so no further processing
						// follows this Alt+Enter.
						e.SuppressKeyPress = true;
					}
					else
						ForwardKeyToGrid(e);
					break;
				case GridKey.Tab:
				case GridKey.Escape:
				case GridKey.PageUp:
				case GridKey.PageDown:
					ForwardKeyToGrid(e);
					break;
				case GridKey.End:
				case GridKey.Home:
				case GridKey.Left:
				case GridKey.Up:
				case GridKey.Right:
				case GridKey.Down:
					if (!IsEditMode)
						ForwardKeyToGrid(e);
					break;
				case GridKey.Space:
					if ((e.Control || e.Shift) && CanPoint)
						ForwardKeyToGrid(e);
					break;
				case GridKey.F2:
				case GridKey.F4:
				case GridKey.F5:
					return TaskHelper.Wrap(context, HandleFunctionKeyAsync(context, e));
			}
			return TaskHelper.Completed;
		}
		
		internal override Task OnKeyPressAsync(UIContext context
			, object sender
			, GridKeyPressEventArgs e
			)
		{
			// In a percent-formatted cell, typing % just before a trailing % steps over it: for
			// text "12%" with caret 2 the key is swallowed and the caret moves to 3.
			if (e.KeyChar == '%' && Rect.IsPercentFormat)
			{
				int caret = TextBox.SelectionStart;
				string text = TextBoxText;
				int length = text.Length;
				// length > 0 guards the index, and caret == length - 1 makes text[caret] the last
				// character.
				if (length > 0 && caret == length - 1 && text[caret] == '%')
				{
					e.Handled = true;
					TextBox.Select(caret + 1, 0);
				}
			}
			// Every key press, handled or not, leaves Point state for Enter, so typing after
			// pointing continues normal entry.
			return TaskHelper.Wrap(context, LeavePointModeAsync(context));
		}
		
		internal override void OnPreviewKeyDown(object sender
			, GridKeyEventArgs e
			)
		{
			// Each key that OnKeyDownAsync may route is marked handled with its key press
			// suppressed at the preview stage; any other key passes untouched.
			switch (e.KeyCode)
			{
				case GridKey.Tab:
				case GridKey.Enter:
				case GridKey.Escape:
				case GridKey.Space:
				case GridKey.PageUp:
				case GridKey.PageDown:
				case GridKey.End:
				case GridKey.Home:
				case GridKey.Left:
				case GridKey.Up:
				case GridKey.Right:
				case GridKey.Down:
				case GridKey.F2:
				case GridKey.F4:
				case GridKey.F5:
					e.Handled = true;
					e.SuppressKeyPress = true;
					break;
			}
		}
		
		internal override Task OnMouseDownAsync(UIContext context
			, object sender
			, GridMouseEventArgs e
			)
		{
			// Any mouse press while editing, including in Point or Enter state, switches to Edit.
			if (IsEditing)
				return TaskHelper.Wrap(context, SetStateAsync(context, EditState.Edit));
			return TaskHelper.Completed;
		}
		
		private SpreadsheetGearTextBoxImpl.IPointTarget DefaultPointTarget
		{
			get {return Owner.Window.PointTarget;}
		}
		
		private bool CanStartPoint
		{
			get
			{
				// Pointing may start only in an active formula text box when the character just
				// before the caret is an operator. For "=A1+" with caret 4 the backward search
				// finds '+' at 3, which equals caret - 1, so the result is true; for "=SUM(A1)"
				// with caret 8 ')' is skipped and '(' at 4 is found, so it is false.
				if (IsTextBoxActive && Rect.IsFormula)
				{
					int caret = TextBox.SelectionStart;
					if (caret > 0)
						return FindOperator(TextBoxText, caret, true, false) == caret - 1;
				}
				return false;
			}
		}
		
		private SpreadsheetGearTextBoxImpl.IPointTarget PointTarget
		{
			// Unlike DefaultPointTarget, this is the edit rectangle's view, and null once the cell
			// is not attached.
			get
			{
				if (!IsAttached)
					return null;
				return Rect.View;
			}
		}
		
		private SpreadsheetGearTextBoxImpl TextBoxImpl
		{
			get {return textBoxImpl;}
		}
		
		private Task LeavePointModeAsync(UIContext context)
		{
			// Only Point state changes, to Enter; every other state is left alone.
			if (IsPointMode)
				return TaskHelper.Wrap(context, SetStateAsync(context, EditState.Enter));
			return TaskHelper.Completed;
		}
		
		private void ForwardKeyToGrid(GridKeyEventArgs e)
		{
			// Copies the event before marking the original handled, then posts the copy at input
			// priority to the grid view without awaiting it, so this handler returns before the
			// grid sees the key. The grid view is activated first, and the replay is dropped if
			// the cell's GridView changed meanwhile; key codes outside the navigation and Enter,
			// Tab, Escape and Space set are ignored.
			var args = new GridKeyEventArgs(e);
			e.SuppressKeyPress = true;
			e.Handled = true;
			var view = GridView;
			if (view != null)
			{
				TaskHelper.Forget(false, view.Post(UIContext.Priority.Input, (Func<UIContext, Task>)(async (context) =>
				{
					await TaskHelper.Wrap(context, ((IGridHost)view).ActivateAsync(context));
					if (view != GridView)
						return;
					var keyboard = view.Keyboard;
					switch (args.KeyCode)
					{
						case GridKey.Tab:
						case GridKey.Enter:
						case GridKey.Escape:
						case GridKey.Space:
						case GridKey.PageUp:
						case GridKey.PageDown:
						case GridKey.End:
						case GridKey.Home:
						case GridKey.Left:
						case GridKey.Up:
						case GridKey.Right:
						case GridKey.Down:
							await TaskHelper.Wrap(context, keyboard.OnKeyDownAsync(context, args));
							break;
					}
				})));
			}
		}
		
		/// <summary>
		/// Returns the index of the nearest operator character, or -1. Backward checks start - 1
		/// down to 0, so the character at start is not examined; forward checks start through the
		/// end, including start. For "=A1+B2" from 4, backward gives 3 and forward gives -1.
		/// </summary>
		private int FindOperator(string text, int start, bool backward, bool includeCloseParen)
		{
			if (backward)
			{
				int index = start;
				while (index-- > 0)
				{
					if (IsOperator(text[index], includeCloseParen))
						return index;
				}
			}
			else
			{
				for (int index = start; index < text.Length; index++)
				{
					if (IsOperator(text[index], includeCloseParen))
						return index;
				}
			}
			return -1;
		}
		
		private Task HandleFunctionKeyAsync(UIContext context, GridKeyEventArgs e)
		{
			// Only unmodified F2 (toggle edit mode) and F4 (toggle reference) are marked handled;
			// F5 and any F2 or F4 with Alt, Ctrl or Shift complete with no action.
			bool alt = e.Alt;
			bool control = e.Control;
			bool shift = e.Shift;
			switch (e.KeyCode)
			{
				case GridKey.F2:
					if (alt || control || shift)
						break;
					e.Handled = true;
					return TaskHelper.Wrap(context, ToggleEditModeAsync(context));
				case GridKey.F4:
					if (alt || control || shift)
						break;
					e.Handled = true;
					return TaskHelper.Wrap(context, ToggleReferenceAsync(context));
			}
			return TaskHelper.Completed;
		}
		
		private bool IsOperator(char c, bool includeCloseParen)
		{
			// The culture's list separator is checked first, so it counts as an operator even when
			// it is not among the characters below.
			if (c == Culture.ListSeparator)
				return true;
			switch (c)
			{
				case ' ':
				case '!':
				case '&':
				case '(':
				case '*':
				case '+':
				case '-':
				case '.':
				case '/':
				case ':':
				case '<':
				case '=':
				case '>':
				case '^':
					return true;
				// ')' counts only when includeCloseParen is set, as in the F4 token search; the
				// pointing check leaves it out.
				case ')':
					return includeCloseParen;
				default:
					return false;
			}
		}
		
		private void UpdateCaret()
		{
			// Used after validation rewrote the text, so the caret lands after the new text; it is
			// scrolled into view only while the cell has focus.
			TextBox.MoveCaretToEnd();
			if (HasFocus)
				Editor.EnsureCaretVisible();
		}
		
		private async Task SetStateAsync(UIContext context, EditState state)
		{
			// Setting the current state again does nothing. Ready detaches the helper and
			// refocuses the editor, Edit and Enter only detach it, and Point attaches it to the
			// view's point target with the current text and selection.
			if (State == state)
				return;
			// Captured before State changes, so the rectangle is refreshed only when IsEditing
			// flipped; OnEditEnded then runs whenever the new state is not editing.
			bool wasEditing = IsEditing;
			State = state;
			switch (state)
			{
				case EditState.Ready:
					TextBoxImpl.Detach();
					await TaskHelper.Wrap(context, FocusEditorAsync(context));
					break;
				case EditState.Edit:
				case EditState.Enter:
					TextBoxImpl.Detach();
					break;
				case EditState.Point:
					TextBoxImpl.Attach(PointTarget, TextBoxText, TextBox.SelectionStart, TextBox.SelectionLength, false, true);
					break;
			}
			if (wasEditing != IsEditing)
				await TaskHelper.Wrap(context, Rect.RefreshAsync(context));
			if (!IsEditing)
				OnEditEnded();
		}
		
		private async Task ToggleReferenceAsync(UIContext context)
		{
			// Runs under an exclusive UI lock that the finally block releases even if toggling
			// throws.
			await TaskHelper.Wrap(context, context.EnterAsync(UIContext.LockKind.Exclusive));
			try
			{
				if (IsEditing)
				{
					bool toggled = false;
					// In Point state the helper toggles the reference it already holds; otherwise,
					// in a formula, the token around the selection is found, the helper is
					// attached to it just long enough to toggle it, and then detached. A beep
					// follows when nothing was toggled.
					if (IsPointMode)
						toggled = TextBoxImpl.ToggleReference();
					else if (Rect.IsFormula)
					{
						int selectionStart = TextBox.SelectionStart;
						if (selectionStart > 0)
						{
							string text = TextBoxText;
							int selectionLength = TextBox.SelectionLength;
							int selectionEnd = selectionStart + selectionLength;
							int length = text.Length;
							// For "=SUM(A1)" with caret 6 and no selection, the backward search
							// from 6 finds '(' at 4, giving tokenStart 5, and the forward search
							// finds ')' at 7, so the span "A1" of length 2 is toggled. With no
							// operator before the caret, -1 + 1 makes the token start at 0.
							int tokenStart = FindOperator(text, selectionStart, true, true) + 1;
							int tokenEnd = FindOperator(text, selectionEnd, false, true);
							// No operator after the selection means the token runs to the end of
							// the text.
							if (tokenEnd == -1)
								tokenEnd = length;
							// An empty token, such as a caret directly between two operators,
							// toggles nothing and beeps.
							if (tokenEnd > tokenStart)
							{
								bool notAtEnd = !(selectionStart == length);
								TextBoxImpl.Attach(PointTarget, text, tokenStart, tokenEnd - tokenStart, notAtEnd, false);
								toggled = TextBoxImpl.ToggleReference();
								TextBoxImpl.Detach();
							}
						}
					}
					if (!toggled)
						Sound.Beep();
				}
			}
			finally
			{
				await TaskHelper.Wrap(context, context.ExitAsync());
			}
		}
		
		private Task ToggleEditModeAsync(UIContext context)
		{
			// F2 flips Edit to Enter; every other state, including Ready and Point, goes to Edit.
			if (IsEditMode)
				return TaskHelper.Wrap(context, SetStateAsync(context, EditState.Enter));
			return TaskHelper.Wrap(context, SetStateAsync(context, EditState.Edit));
		}
		
		void SpreadsheetGearTextBoxImpl.ISpreadsheetGearEditModeCellImpl.PutFormula(string text, int selectionStart, int selectionLength
			)
		{
			// Callback for the text box helper: the layout is rebuilt before selecting so that the
			// selection indices refer to the new text.
			TextLayout layout = Rect.EditLayout.WithText(text, false);
			ApplyTextLayout(null, layout);
			TextBox.Select(selectionStart, selectionLength);
		}
		
		internal partial class EditRectangle : DefaultCell.CellRectangle
		{
			internal EditRectangle(DefaultCell cell
				, WorksheetView view
				, EditOptions options
				, EditState state
				, string text
				) : base(cell, view.Owner
				)
			{
				// Selection and edit range are captured from the view once, at creation, and used
				// for the whole edit.
				this.view = view;
				selection = view.Selection;
				range = view.EditRange;
				// With no text supplied the range's edit text is used, and a non-empty one turns
				// an Enter state into Edit.
				if (text == null)
				{
					text = RangeHelper.GetEditText(range, false);
					if (state == EditState.Enter && !string.IsNullOrEmpty(text))
						state = EditState.Edit;
				}
				// A percent number format sets both flags; PendingPercent is later cleared by
				// OnTextLayoutChanged, while IsPercentFormat stays for OnKeyPressAsync.
				if (range.NumberFormatType == NumberFormatType.Percent)
				{
					bool percent;
					PendingPercent = percent = true;
					IsPercentFormat = percent;
				}
				Options = options;
				State = state;
				Text = text;
			}
			
			private WorksheetView view;
			private IRange selection;
			private IRange range;
			private bool pendingPercent;
			private bool isPercentFormat;
			
			internal IRange Range
			{
				get {return range;}
			}
			
			internal override Color BackColor
			{
				get
				{
					// The cell fill is used only when fully opaque (alpha 255); any transparency
					// falls back to the system window color.
					Color color = GridDrawing.ToColor(Range.Interior);
					if (color.A == 255)
						return color;
					return SpreadsheetGear.SystemColors.Window;
				}
			}
			
			internal override Color BorderColor
			{
				get {return SpreadsheetGear.Colors.Empty;}
			}
			
			internal override Color ForeColor
			{
				get {return GridDrawing.ToColor(Range.Font);}
			}
			
			internal override DrawingFont Font
			{
				get {return RangeHelper.GetFont(Range).ToDrawingFont();}
			}
			
			internal void GetAlignment(out HAlign hAlign, out VAlign vAlign, out bool wrapText)
			{
				// Reduces the cell's alignment to Left, Center or Right and Top, Center or Bottom.
				// When formulas are displayed the horizontal alignment is always Left; otherwise
				// General resolves by value: null values and formulas Left, numbers Right,
				// logicals and errors Center, anything else Left.
				hAlign = HAlign.Left;
				vAlign = Range.VerticalAlignment;
				wrapText = Range.WrapText;
				if (!WindowInfo.DisplayFormulas)
				{
					hAlign = Range.HorizontalAlignment;
					if (hAlign == HAlign.General)
					{
						IValue value = RangeHelper.GetValue(Range);
						if (value == null || value.HasFormula)
							hAlign = HAlign.Left;
						else
						{
							switch (value.Type)
							{
								case CellValueType.Number:
									hAlign = HAlign.Right;
									break;
								case CellValueType.Logical:
								case CellValueType.Error:
									hAlign = HAlign.Center;
									break;
								default:
									hAlign = HAlign.Left;
									break;
							}
						}
					}
				}
				switch (hAlign)
				{
					case HAlign.Center:
					case HAlign.CenterAcrossSelection:
					case HAlign.Distributed:
						hAlign = HAlign.Center;
						break;
					case HAlign.Right:
						hAlign = HAlign.Right;
						break;
					// Justify is shown as Left with wrapping forced on.
					case HAlign.Justify:
						hAlign = HAlign.Left;
						wrapText = true;
						break;
					default:
						hAlign = HAlign.Left;
						break;
				}
				// Center and Distributed map to Center, Bottom stays Bottom, and every other value
				// becomes Top.
				switch (vAlign)
				{
					case VAlign.Center:
					case VAlign.Distributed:
						vAlign = VAlign.Center;
						break;
					case VAlign.Bottom:
						vAlign = VAlign.Bottom;
						break;
					default:
						vAlign = VAlign.Top;
						break;
				}
			}
			
			internal override void GetCorners(out GridPoint[] corners)
			{
				IRange cell = Range;
				GridDrawing.GetCellCorners(InternalWorksheet, cell.Row, cell.Column, out corners);
			}
			
			internal override bool CanEdit
			{
				// Editable unless the sheet protects contents and the range is locked.
				get {return !Worksheet.ProtectContents || !Range.Locked;}
			}
			
			internal bool PendingPercent
			{
				get {return pendingPercent;}
				set {pendingPercent = value;}
			}
			
			internal bool IsPercentFormat
			{
				get {return isPercentFormat;}
				set {isPercentFormat = value;}
			}
			
			internal IRange Selection
			{
				get {return selection;}
			}
			
			internal IWorksheet Worksheet
			{
				get {return Window.Worksheet;}
			}
			
			internal WorksheetCore InternalWorksheet
			{
				get {return Worksheet as WorksheetCore;}
			}
			
			internal WorksheetView View
			{
				get {return view;}
			}
			
			internal IWorksheetWindowInfo WindowInfo
			{
				get {return Window.WindowInfo;}
			}
			
			internal SetCellTextCommand CreateCommand(CommitTarget target, string text)
			{
				// The command carries the plain text and the rich text of the edit layout, which
				// must be a RichTextLayout or the cast throws.
				var command = new SetCellTextCommand(Selection, Range, text, target);
				command.SetRichText(((RichTextLayout)EditLayout).RichText);
				return command;
			}
			
			internal override void Detach()
			{
				// After the base detach the captured view, selection and range are cleared, so
				// View, Selection and Range return null from then on and members that dereference
				// them cannot run.
				base.Detach();
				view = null;
				selection = null;
				range = null;
			}
			
			internal int GetLayoutCellIndex()
			{
				WorksheetView worksheetView = View;
				IRange mergeArea = Range.MergeArea;
				// Uses the top-left of the merge area, so every cell of a merged block maps to one
				// layout index.
				return worksheetView.Layout.GetCell(mergeArea.Row, mergeArea.Column, CellLookup.MergedArea, true).Index;
			}
			
			internal TextLayout UpdateLayout(bool measure, IntRect minimumBounds)
			{
				((LayoutBase)EditLayout).Invalidate();
				// Without measure the layout is only invalidated. With measure, and only when the
				// merge area's top-left is visible in its pane, the cell bounds (widened by
				// minimumBounds when given) are clipped to the available bounds, the text is
				// measured unwrapped and wrapped, the area grows by rows and columns found by
				// hit-testing until the text fits, and the result is clipped again and stored with
				// the alignment.
				if (measure)
				{
					TextMeasurer measurer = CreateMeasurer();
					try
					{
						WorksheetView worksheetView = View;
						IRange mergeArea = Range.MergeArea;
						CellLayout cell = worksheetView.Layout.GetCell(mergeArea.Row, mergeArea.Column, CellLookup.MergedArea, true);
						PaneLayout pane = cell.Pane;
						CellArea area = RangeHelper.ToArea(mergeArea);
						EditLayout.SetCellIndex(cell.Index);
						if (pane.Contains(area.FirstRow, area.FirstColumn, area.FirstRow, area.FirstColumn, PaneLayout.Region.Visible))
						{
							IntRect bounds = Cell.GetBounds(pane, area);
							int left = bounds.Left;
							int top = bounds.Top;
							int right = bounds.Right;
							int bottom = bounds.Bottom;
							if (!minimumBounds.IsEmpty)
							{
								left = Math.Min(left, minimumBounds.Left);
								top = Math.Min(top, minimumBounds.Top);
								right = Math.Max(right, minimumBounds.Right);
							}
							HAlign hAlign;
							VAlign vAlign;
							bool wrapText;
							GetAlignment(out hAlign, out vAlign, out wrapText);
							int availableLeft, availableTop, availableRight, availableBottom;
							Cell.GetAvailableBounds(cell, wrapText, left, right, out availableLeft, out availableTop, out availableRight, out availableBottom);
							left = Math.Max(left, availableLeft);
							top = Math.Max(top, availableTop);
							right = Math.Min(right, availableRight);
							bottom = Math.Min(bottom, availableBottom);
							int height = bottom - top;
							int centerX = (left + right) / 2;
							int textLeft;
							int textWidth;
							switch (hAlign)
							{
								case HAlign.Center:
								{
									// Centered text may spread equally on both sides, limited by
									// the nearer available edge: left 100, right 200,
									// availableLeft 40 and availableRight 300 give spread 60, a
									// span of 40 to 260, textLeft -60 and textWidth 220.
									int spread = Math.Min(left - availableLeft, availableRight - right);
									availableLeft = left - spread;
									availableRight = right + spread;
									textLeft = availableLeft - left;
									textWidth = availableRight - availableLeft;
									break;
								}
								case HAlign.Right:
									// Right-aligned text may extend leftward only, so textLeft is
									// negative by the room on the left and the width ends at the
									// cell's right edge.
									textLeft = availableLeft - left;
									textWidth = right - availableLeft;
									break;
								default:
									// Left-aligned text starts at the cell's left edge and may run
									// to the available right edge.
									textLeft = 0;
									textWidth = availableRight - left - textLeft;
									break;
							}
							
							var richLayout = (RichTextLayout)EditLayout;
							((LayoutBase)EditLayout).Invalidate();
							// The first pass gives the single-line height and line count, the
							// second wraps at textWidth; WordWrap then stays on only if wrapping
							// added lines.
							richLayout.WordWrap = false;
							measurer.Measure((IMeasurable)EditLayout);
							int singleLineHeight = (int)richLayout.Height;
							double singleLineCount = richLayout.LineCount;
							((LayoutBase)EditLayout).Invalidate();
							richLayout.MaxWidth = (float)textWidth;
							richLayout.WordWrap = true;
							measurer.Measure((IMeasurable)EditLayout);
							int wrappedWidth = (int)richLayout.Width;
							int wrappedHeight = (int)richLayout.Height;
							richLayout.WordWrap = richLayout.LineCount > singleLineCount;
							// Wrapped text fits when its height is within the cell; unwrapped text
							// fits only when wrapping at textWidth did not change the height.
							bool fits = wrapText ? wrappedHeight <= height : singleLineHeight == wrappedHeight;
							
							int textTop;
							switch (vAlign)
							{
								case VAlign.Center:
									textTop = (height - (wrapText ? wrappedHeight : singleLineHeight)) / 2;
									break;
								case VAlign.Bottom:
									textTop = height - (wrapText ? wrappedHeight : singleLineHeight);
									break;
								default:
									textTop = 0;
									break;
							}
							// Wrapped text never starts above the cell top; unwrapped text may get
							// a negative textTop, which the step below absorbs by growing upward.
							if (wrapText)
								textTop = Math.Max(textTop, 0);
							int textHeight = availableBottom - top - textTop;
							
							if (!wrapText)
							{
								// A single line taller than the cell with Center or Bottom
								// alignment grows the area up to the row under desiredTop, and
								// textTop shifts by the added height.
								int desiredTop = top + textTop;
								if (top > desiredTop)
								{
									CellPosition position = Cell.HitTest(pane, left, desiredTop);
									area.FirstRow = position.Row;
									IntRect expanded = Cell.GetBounds(pane, area);
									textTop += top - expanded.Top;
									top = expanded.Top;
									bottom = expanded.Bottom;
								}
							}
							// The area grows downward to the row holding the bottom of the wrapped
							// text.
							int desiredBottom = top + textTop + wrappedHeight;
							if (bottom < desiredBottom)
							{
								CellPosition position = Cell.HitTest(pane, left, desiredBottom);
								area.LastRow = position.Row;
								IntRect expanded = Cell.GetBounds(pane, area);
								top = expanded.Top;
								bottom = expanded.Bottom;
							}
							
							if (!wrapText)
							{
								switch (hAlign)
								{
									case HAlign.Center:
									{
										// Unwrapped centered text widens around centerX: columns
										// under both desired edges are added, then the extent is
										// the smaller distance from centerX to the expanded edges
										// within the available bounds, keeping the box symmetric.
										int halfWidth = wrappedWidth / 2;
										int desiredLeft = centerX - halfWidth;
										int desiredRight = centerX + halfWidth;
										if (left > desiredLeft || right < desiredRight)
										{
											CellPosition leftPosition = Cell.HitTest(pane, desiredLeft, top);
											CellPosition rightPosition = Cell.HitTest(pane, desiredRight, top);
											area.FirstColumn = leftPosition.Column;
											area.LastColumn = rightPosition.Column;
											IntRect expanded = Cell.GetBounds(pane, area);
											int expandedLeft = Math.Max(expanded.Left, availableLeft);
											int expandedRight = Math.Min(expanded.Right, availableRight);
											int extent = Math.Min(centerX - expandedLeft, expandedRight - centerX);
											left = centerX - extent;
											right = centerX + extent;
											textLeft = availableLeft - left;
										}
										break;
									}
									case HAlign.Right:
									{
										// Right-aligned text grows leftward to the column under
										// the needed left edge.
										int neededLeft = right - wrappedWidth;
										if (left > neededLeft)
										{
											area.FirstColumn = Cell.HitTest(pane, neededLeft, top).Column;
											IntRect expanded = Cell.GetBounds(pane, area);
											left = expanded.Left;
											right = expanded.Right;
											textLeft = availableLeft - left;
										}
										break;
									}
									default:
									{
										// Left-aligned text grows rightward to the column under
										// the needed right edge.
										int neededRight = left + wrappedWidth;
										if (right < neededRight)
										{
											CellPosition position = Cell.HitTest(pane, neededRight, top);
											area.LastColumn = position.Column;
											IntRect expanded = Cell.GetBounds(pane, area);
											left = expanded.Left;
											right = expanded.Right;
										}
										break;
									}
								}
							}
							
							// Final clip to the available bounds; negative sizes are clamped to
							// zero before the bounds are stored.
							left = Math.Max(left, availableLeft);
							top = Math.Max(top, availableTop);
							right = Math.Min(right, availableRight);
							bottom = Math.Min(bottom, availableBottom);
							int width = right - left;
							height = bottom - top;
							// Fitting text fills the whole box from its top; text that does not
							// fit is forced to Top alignment.
							if (fits)
							{
								textTop = 0;
								textHeight = height;
							}
							else
								vAlign = VAlign.Top;
							width = Math.Max(0, width);
							height = Math.Max(0, height);
							textWidth = Math.Max(0, textWidth);
							textHeight = Math.Max(0, textHeight);
							((LayoutBase)EditLayout).SetBounds(left, top, width, height);
							EditLayout.SetTextBounds(new IntRect(textLeft, textTop, textWidth, textHeight));
							richLayout.SetAlignment(hAlign);
							richLayout.SetAlignment(vAlign);
						}
					}
					finally
					{
						ReleaseMeasurer();
					}
				}
				return EditLayout;
			}
			
			internal TextMeasurer CreateMeasurer()
			{
				// Measurers come from the host, and UpdateLayout pairs each one with
				// ReleaseMeasurer in a finally block.
				return ((IGridHost)Host).CreateMeasurer();
			}
			
			internal void ReleaseMeasurer()
			{
			}
			
			internal override void OnTextLayoutChanged(TextLayout layout)
			{
				string text = ((RichTextLayout)layout).Text;
				// IsFormula is recomputed on every text change from the first character, which
				// must be +, - or =.
				IsFormula = text.Length > 0 && IsFormulaStart(text[0]);
				// While PendingPercent is set, any '%' in the text clears it. Otherwise, when not
				// editing or the caret is at the end, a fully numeric text gets '%' appended on a
				// copy of the layout with the caret before it: "12" becomes "12%" with caret 2,
				// and typing % next only steps over it.
				if (PendingPercent)
				{
					int length = text.Length;
					if (text.IndexOf('%') >= 0)
						PendingPercent = false;
					else if (!Grid.IsEditing || Cell.TextBox.SelectionStart == length)
					{
						var parser = new NumberParser(Grid.Culture, text);
						double value = 0d;
						// IsAtEnd requires the whole text to be consumed as a number under the
						// grid culture; otherwise nothing is appended and the flag stays set.
						if (parser.TryParse(ref value) && parser.IsAtEnd)
						{
							var percentLayout = new TextLayout();
							percentLayout.CopyFrom(layout);
							var run = ((RichTextLayout)percentLayout).RichText.CurrentRun;
							run.Text = string.Concat(run.Text, "%");
							percentLayout.SetCaretIndex(length);
							layout = percentLayout;
							PendingPercent = false;
						}
					}
				}
				base.OnTextLayoutChanged(layout);
			}
			
			private bool IsFormulaStart(char c)
			{
				// These are the leading characters that switch the editor into formula handling
				// for pointing and F4.
				switch (c)
				{
					case '+':
					case '-':
					case '=':
						return true;
					default:
						return false;
				}
			}
		}
	}
}
