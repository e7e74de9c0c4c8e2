/*
 * Plain text box used to edit a shape's text inside the shape editor panel. ApplyShapeFormat
 * copies colors, a zoomed font and the shape's text from the owner context and puts the caret at
 * the end. Only then does it set isEditing, so its own Text assignment is not reported as an edit.
 * While editing, each text change goes to the input handler and raises a TextChanged shape action,
 * bracketed by BeginChange and EndChange.
 */
using ITextEditor = SpreadsheetGear.ITextEditor;
using System;
using System.Drawing;
using System.Windows.Forms;
using SpreadsheetGear.Windows.Forms;

internal partial class ShapeEditController : ShapeEditorBase
{
	internal partial class CellEditor : Control
	{
		internal class CellTextBox : TextBox, ITextEditor, IFocusTarget
		{
			/// <summary>
			/// Enclosing panel; the controller is reached through GetOwner and the edit context
			/// through GetOwnerContext.
			/// </summary>
			private CellEditor panel;
			/// <summary>
			/// Font created by ApplyShapeFormat; ResetEditor disposes it and clears it after
			/// restoring the default font.
			/// </summary>
			private Font editFont;
			/// <summary>
			/// True from the end of ApplyShapeFormat until ResetEditor, and it gates OnTextChanged.
			/// </summary>
			private bool isEditing;

			internal CellTextBox(CellEditor panel)
			{
				this.panel = panel;
			}

			/// <summary>
			/// isEditing is cleared before Text is emptied, so that change is not forwarded.
			/// </summary>
			internal void ResetEditor()
			{
				isEditing = false;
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
			/// Only Tab is claimed as an input key, so it reaches OnKeyDown instead of moving
			/// focus.
			/// </summary>
			protected override bool IsInputKey(Keys keyData)
			{
				if (keyData == Keys.Tab)
				{
					return true;
				}
				return base.IsInputKey(keyData);
			}

			protected override void OnGotFocus(EventArgs e)
			{
				base.OnGotFocus(e);
				panel.GetOwner().OnEditorFocused(EditorFocusKind.ShapeText);
			}

			/// <summary>
			/// The handler may change the shortcut; it is applied back to e, and base processing
			/// runs only if e is still unhandled.
			/// </summary>
			protected override void OnKeyDown(KeyEventArgs e)
			{
				ShapeKeyDownClosure closure = new ShapeKeyDownClosure();
				closure.textBox = this;
				closure.shortcut = UiHelper.ToKeyShortcut(e);
				closure.inputHandler = panel.GetOwner().GetInputHandler();
				closure.inputHandler.RunJob(UiJob.JobKind.KeyDown, new Action<UiJob>(closure.Run));
				UiHelper.ApplyKeyShortcut(e, closure.shortcut);
				if (!e.Handled)
				{
					base.OnKeyDown(e);
				}
			}

			protected override void OnKeyUp(KeyEventArgs e)
			{
				KeyShortcut shortcut = UiHelper.ToKeyShortcut(e);
				panel.GetOwner().GetInputHandler().KeyUp(this, shortcut);
				UiHelper.ApplyKeyShortcut(e, shortcut);
				if (!e.Handled)
				{
					base.OnKeyUp(e);
				}
			}

			/// <summary>
			/// Wheel input goes to the controller, and base handling is skipped.
			/// </summary>
			protected override void OnMouseWheel(MouseEventArgs e)
			{
				panel.GetOwner().ForwardMouseWheel(e);
			}

			/// <summary>
			/// Both isEditing and controller.IsEditing must hold. EndChange runs in finally, so the
			/// change bracket closes even when the handler or the shape action throws.
			/// </summary>
			protected override void OnTextChanged(EventArgs e)
			{
				base.OnTextChanged(e);
				if (isEditing)
				{
					ShapeEditController controller = panel.GetOwner();
					if (controller.IsEditing())
					{
						controller.BeginChange();
						try
						{
							controller.GetInputHandler().TextChanged(this, BuildShapeValue());
							ShapeEditorBase.ShapeEditContext context = panel.GetOwnerContext();
							controller.GetContentHost().FireShapeAction(context.GetShape(), ShapeActionType.TextChanged, this);
						}
						finally
						{
							controller.EndChange();
						}
					}
				}
			}

			/// <summary>
			/// Font info is released in finally even if font creation fails, and the cloned font is
			/// kept for disposal in ResetEditor.
			/// </summary>
			internal void ApplyShapeFormat()
			{
				ClearBounds();
				ShapeEditorBase.ShapeEditContext context = panel.GetOwnerContext();
				BackColor = SpreadsheetGear.Drawing.Color.GetDrawingColor(context.GetBackColor());
				panel.BackColor = BackColor;
				ForeColor = SpreadsheetGear.Drawing.Color.GetDrawingColor(context.GetForeColor());
				EditFontInfo fontInfo = context.GetFontInfo();
				string text;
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
				text = context.GetText();
				Text = text;
				// Puts the caret at the end of the text: for "abc" this selects at index 3 with
				// length 0.
				Select(text.Length, 0);
				isEditing = true;
			}

			/// <summary>
			/// The context's edit text with its text replaced by the box's current contents.
			/// </summary>
			private EditText BuildShapeValue()
			{
				return panel.GetOwnerContext().GetEditText().WithText(Text, false);
			}

			private void ClearBounds()
			{
				if (!Bounds.IsEmpty)
				{
					SetBounds(0, 0, 0, 0);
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

			void ITextEditor.InsertLineBreak()
			{
			}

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

			/// <summary>
			/// Only the text is replaced; unlike the cell text box, no caret position from editText
			/// is applied.
			/// </summary>
			void ITextEditor.SetEditText(EditText editText)
			{
				Text = editText.GetText();
			}

			/// <summary>
			/// Holds the handler captured in OnKeyDown and stores its KeyDown result on the job.
			/// </summary>
			internal sealed class ShapeKeyDownClosure
			{
				internal InputHandler inputHandler;
				internal CellTextBox textBox;
				internal KeyShortcut shortcut;

				internal void Run(UiJob job)
				{
					JobResult.SetResult(job, inputHandler.KeyDown(job, textBox, shortcut));
				}
			}
		}
	}
}
