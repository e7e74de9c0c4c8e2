/*
 * Hosts the plain text box used to edit a cell's text inside the editor panel. It routes keyboard
 * and mouse input to the controller's input handler as UI jobs, and adapts the box to the
 * text-editor and focus interfaces. ApplyCellFormat prepares the box for an edit by copying
 * colors, a zoomed font and the current edit text from the panel's edit context, and ResetEditor
 * returns it to an empty, zero-size state. Key results are written back into the WinForms event
 * args, and base handling runs only when the handler left the event unhandled.
 */
using ITextEditor = SpreadsheetGear.ITextEditor;
using SpreadsheetGearImpl.Shared.Editing;
using System;
using System.Drawing;
using System.Windows.Forms;

internal partial class CellEditController : CellEditorBase
{
	internal partial class RichCellEditorPanel : Control
	{
		internal class RichCellTextBox : TextBox, ITextEditor, IFocusTarget
		{
			/// <summary>
			/// Panel that owns this box; both the controller and the edit context are reached
			/// through it.
			/// </summary>
			private RichCellEditorPanel owner;
			/// <summary>
			/// Font created by ApplyCellFormat for the current edit; ResetEditor disposes it and
			/// sets it back to null.
			/// </summary>
			private Font editFont;
			/// <summary>
			/// Set from PreferredHeight after the edit font is assigned, so it holds the height of
			/// one line in that font.
			/// </summary>
			private int lineHeight;

			internal RichCellTextBox(RichCellEditorPanel owner)
			{
				this.owner = owner;
			}

			internal int GetLineHeight()
			{
				return lineHeight;
			}

			/// <summary>
			/// The default system font is assigned before the edit font is disposed, so the box
			/// never keeps a disposed font as its Font.
			/// </summary>
			internal void ResetEditor()
			{
				Text = "";
				ClearBounds();
				if (editFont != null)
				{
					Font = SystemFonts.DefaultFont;
					editFont.Dispose();
					editFont = null;
				}
			}

			/// <summary>
			/// Tab and Enter are claimed as input keys, so they reach OnKeyDown and the input
			/// handler instead of being used for dialog navigation.
			/// </summary>
			protected override bool IsInputKey(Keys keyData)
			{
				if (keyData == Keys.Tab)
				{
					return true;
				}
				if (keyData == Keys.Enter)
				{
					return true;
				}
				return base.IsInputKey(keyData);
			}

			/// <summary>
			/// Only notifies the controller that cell text has focus; base.OnGotFocus is not called
			/// here.
			/// </summary>
			protected override void OnGotFocus(EventArgs e)
			{
				Controller.OnEditorFocused(EditorFocusKind.CellText);
			}

			/// <summary>
			/// The handler's KeyDown runs through the dispatcher as a KeyDown job and may change
			/// the shortcut. That shortcut is then applied back to e, and base processing happens
			/// only if e is still unhandled.
			/// </summary>
			protected override void OnKeyDown(KeyEventArgs e)
			{
				KeyDownClosure closure = new KeyDownClosure();
				closure.textBox = this;
				closure.shortcut = UiHelper.ToKeyShortcut(e);
				closure.inputHandler = Controller.GetInputHandler();
				closure.inputHandler.GetDispatcher().Invoke(UiJob.JobKind.KeyDown, new Action<UiJob>(closure.Run));
				UiHelper.ApplyKeyShortcut(e, closure.shortcut);
				if (!e.Handled)
				{
					base.OnKeyDown(e);
				}
			}

			/// <summary>
			/// The whole key press, including the fallback to the base handler, runs inside the
			/// job. The TextBox therefore inserts the character only when KeyPressClosure finds
			/// args unhandled.
			/// </summary>
			protected override void OnKeyPress(KeyPressEventArgs e)
			{
				KeyPressClosure closure = new KeyPressClosure();
				closure.args = e;
				closure.textBox = this;
				Controller.GetInputHandler().RunJob(UiJob.JobKind.KeyPress, new Action<UiJob>(closure.Run));
			}

			/// <summary>
			/// Key up is passed to the handler directly, without a job; the possibly changed
			/// shortcut is applied back before deciding on base handling.
			/// </summary>
			protected override void OnKeyUp(KeyEventArgs e)
			{
				KeyShortcut shortcut = UiHelper.ToKeyShortcut(e);
				Controller.GetInputHandler().KeyUp(this, shortcut);
				UiHelper.ApplyKeyShortcut(e, shortcut);
				if (!e.Handled)
				{
					base.OnKeyUp(e);
				}
			}

			/// <summary>
			/// The base MouseDown processing runs before the controller's mouse-down job is
			/// started.
			/// </summary>
			protected override void OnMouseDown(MouseEventArgs e)
			{
				MouseDownClosure closure = new MouseDownClosure();
				closure.textBox = this;
				closure.args = e;
				base.OnMouseDown(closure.args);
				Controller.GetInputHandler().RunJob(UiJob.JobKind.MouseDown, new Action<UiJob>(closure.Run));
			}

			/// <summary>
			/// Wheel input is forwarded to the controller, and base handling is skipped.
			/// </summary>
			protected override void OnMouseWheel(MouseEventArgs e)
			{
				Controller.ForwardMouseWheel(e);
			}

			/// <summary>
			/// Changes made while the controller reports no active edit neither mark the panel
			/// modified nor reach the input handler.
			/// </summary>
			protected override void OnTextChanged(EventArgs e)
			{
				base.OnTextChanged(e);
				if (Controller.IsEditing())
				{
					OwnerPanel.SetModified(true);
					Controller.GetInputHandler().TextChanged(this, BuildEditText());
				}
			}

			/// <summary>
			/// The font info is released in finally even if font creation throws. The clone kept in
			/// editFont is the font that ResetEditor later disposes. lineHeight is read after the
			/// font is assigned, so PreferredHeight reflects it, and the edit text is shown last.
			/// </summary>
			internal void ApplyCellFormat()
			{
				ClearBounds();
				CellEditorBase.CellEditContext context = OwnerPanel.GetEditContext();
				BackColor = SpreadsheetGear.Drawing.Color.GetDrawingColor(context.GetBackColor());
				OwnerPanel.BackColor = BackColor;
				ForeColor = SpreadsheetGear.Drawing.Color.GetDrawingColor(context.GetForeColor());
				EditFontInfo fontInfo = context.GetFontInfo();
				try
				{
					Font font = GeometryHelper.CreateFont(fontInfo, context.GetZoom());
					editFont = (Font)font.Clone();
					Font = editFont;
				}
				finally
				{
					context.ReleaseFontInfo();
				}
				lineHeight = PreferredHeight;
				ShowEditText(context.GetEditText());
			}

			private CellEditController Controller
			{
				get { return OwnerPanel.GetController(); }
			}

			private RichCellEditorPanel OwnerPanel
			{
				get { return owner; }
			}

			private bool IsAltDown
			{
				get { return (Control.ModifierKeys & Keys.Alt) != 0; }
			}

			/// <summary>
			/// Builds the value sent with TextChanged: the context's edit text with its text
			/// replaced by what the box now holds.
			/// </summary>
			private EditText BuildEditText()
			{
				return OwnerPanel.GetEditContext().GetEditText().WithText(Text, false);
			}

			/// <summary>
			/// Collapses the box to a zero rectangle at the origin; this is skipped when the bounds
			/// are already empty.
			/// </summary>
			private void ClearBounds()
			{
				if (!Bounds.IsEmpty)
				{
					SetBounds(0, 0, 0, 0);
				}
			}

			/// <summary>
			/// The caret is placed only when the edit text carries a position, and -1 means the
			/// end. For text "abc" with caret -1, the selection starts at index 3 with length 0.
			/// </summary>
			private void ShowEditText(EditText editText)
			{
				string text = editText.GetText();
				Text = text;
				if (editText.HasCaretPosition())
				{
					int caret = editText.GetCaretPosition();
					if (caret == -1)
					{
						caret = text.Length;
					}
					Select(caret, 0);
				}
			}

			bool IFocusTarget.ContainsFocus
			{
				get { return ContainsFocus; }
			}

			bool IFocusTarget.Focused
			{
				get { return Focused; }
			}

			/// <summary>
			/// Always reports Default, and assigned values are ignored.
			/// </summary>
			FocusMode IFocusTarget.FocusMode
			{
				get { return FocusMode.Default; }
				set { }
			}

			void IFocusTarget.SetFocus()
			{
				Focus();
			}

			bool ITextEditor.IsRichText
			{
				get { return false; }
			}

			SpreadsheetGear.IFont ITextEditor.SelectionFont
			{
				get { return null; }
			}

			int ITextEditor.SelectionLength
			{
				get { return SelectionLength; }
			}

			int ITextEditor.SelectionStart
			{
				get { return SelectionStart; }
			}

			/// <summary>
			/// Replaces the current selection with CR LF.
			/// </summary>
			void ITextEditor.InsertLineBreak()
			{
				SelectedText = "\r\n";
			}

			/// <summary>
			/// Has no effect, because this box holds plain text (IsRichText is false).
			/// </summary>
			void ITextEditor.FormatCharacters(int start, int length)
			{
			}

			void ITextEditor.Cut()
			{
				Cut();
			}

			void ITextEditor.Copy()
			{
				Copy();
			}

			void ITextEditor.Paste()
			{
				Paste();
			}

			void ITextEditor.MoveToEnd()
			{
				Select(Text.Length, 0);
			}

			void ITextEditor.Select(int start, int length)
			{
				Select(start, length);
			}

			void ITextEditor.SetEditText(EditText editText)
			{
				ShowEditText(editText);
			}

			/// <summary>
			/// Lets KeyPressClosure reach the protected base key-press handler.
			/// </summary>
			private void BaseOnKeyPress(KeyPressEventArgs e)
			{
				base.OnKeyPress(e);
			}

			/// <summary>
			/// Carries the event args and the box into the KeyPress job. The handler's result is
			/// stored on the job, and key-info changes are copied back to args before base handling
			/// is decided.
			/// </summary>
			internal sealed class KeyPressClosure
			{
				internal KeyPressEventArgs args;
				internal RichCellTextBox textBox;

				internal void Run(UiJob job)
				{
					KeyPressInfo info = UiHelper.ToKeyPressInfo(args);
					JobResult.SetResult(job, textBox.Controller.GetInputHandler().KeyPress(job, textBox, info));
					UiHelper.ApplyKeyPressInfo(args, info);
					if (!args.Handled)
					{
						textBox.BaseOnKeyPress(args);
					}
				}
			}

			/// <summary>
			/// Converts the mouse args when the job runs and passes them to the controller's
			/// HandleMouseDown.
			/// </summary>
			internal sealed class MouseDownClosure
			{
				internal RichCellTextBox textBox;
				internal MouseEventArgs args;

				internal void Run(UiJob job)
				{
					textBox.Controller.HandleMouseDown(job, textBox, UiHelper.ToMouseInfo(args));
				}
			}

			/// <summary>
			/// Holds the handler captured before dispatch and stores its KeyDown result on the job.
			/// </summary>
			internal sealed class KeyDownClosure
			{
				internal InputHandler inputHandler;
				internal RichCellTextBox textBox;
				internal KeyShortcut shortcut;

				internal void Run(UiJob job)
				{
					JobResult.SetResult(job, inputHandler.KeyDown(job, textBox, shortcut));
				}
			}
		}
	}
}
