/*
 * Connects one WPF text editor, either a plain TextBox or a RichTextBox, to the workbook's edit
 * manager in both directions. Input events (text, selection, keys, mouse, wheel and size) are
 * turned into edit manager calls, most of them made under the view lock or inside a UI job that is
 * waited on synchronously. In the other direction, the two LocalPaint passes push editor state
 * into the control: the first writes text, wrap and selection, and the second sets alignment,
 * Enter handling, kerning and focus. A scratch EditorState remembers the last text written or
 * read, so unchanged text is not rewritten, and a flag suppresses the TextChanged echo of
 * programmatic writes.
 */
using TextBoxEditor = SpreadsheetGear.Windows.Controls.Shapes.TextBoxEditor;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using SpreadsheetGear;
using SpreadsheetGear.Windows.Controls;

namespace SpreadsheetGear.Windows
{
    partial class EditControl
    {
        /// <summary>
        /// Routes the input of the TextBox and RichTextBox editors to the EditManager and
        /// paints the editor state into them.
        /// </summary>
        internal class EditControlListener
        {
            readonly EditControl myEditControl;
            readonly Control myActiveControl;
            /// <summary>
            /// Holds the last text pushed to or read from the control; LocalPaint compares against
            /// it to skip rewriting identical text.
            /// </summary>
            EditorState myScratchTextAttributes;
            int myScratchOriginalSelectionLength;
            bool myIsLocalPainting;

            internal EditControlListener(EditControl editControl, Control activeControl)
            {
                myEditControl = editControl;
                myActiveControl = activeControl;
                myScratchTextAttributes = new EditorState();
                // Starts at 100, so the first LocalPaint with a context at any other zoom rewrites
                // the text even if it matches.
                ScratchOriginalSelectionLength = 100;
            }

            internal bool IsLocalPainting { get { return false; } }

            /// <summary>
            /// Null when the control is not bound to a view; handlers test HasEditManager before
            /// using it.
            /// </summary>
            internal EditManager EditManager { get { return HasEditManager ? WorkbookView.EditManager : null; } }
            internal EditControl EditControl { get { return myEditControl; } }
            internal EditorState ScratchTextAttributes { get { return myScratchTextAttributes; } }
            internal Editor Editor { get { return EditManager.Editor as Editor; } }
            internal bool HasEditManager { get { return WorkbookView != null; } }
            internal bool IsEditingShape { get { return EditManager.IsEditingShape; } }
            internal int ScratchOriginalSelectionLength { get { return myScratchOriginalSelectionLength; } set { myScratchOriginalSelectionLength = value; } }
            internal WorkbookView WorkbookView { get { return EditControl.WorkbookView; } }

            EditSource.Site EditSite { get { return EditManager.Site; } }
            bool IsSettingText { get { return myIsLocalPainting; } set { myIsLocalPainting = value; } }
            bool IsEditing { get { return HasEditManager && ((IEditStatus)EditManager).IsEditing(); } }
            bool IsFocusSuspended { get { return EditManager.IsFocusSuspended; } }
            bool IsRichText { get { return ActiveControl == EditControl.RichTextEditControl; } }
            IEditorSurface Surface { get { return ActiveControl as IEditorSurface; } }
            Control ActiveControl { get { return myActiveControl; } }
            RichTextBoxEditor RichTextEditControl { get { return EditControl.RichTextEditControl; } }
            TextBoxEditor TextEditControl { get { return EditControl.TextEditControl; } }

            internal void LocalPaint(SheetPaintContext context, EditorState state)
            {
                bool wrap;
                // Text is rewritten when it differs from the last copy, or when a context is
                // supplied whose zoom differs from the recorded one; with a null context only a
                // text change triggers a rewrite. Example: same text, recorded zoom 100, context
                // zoom 150 gives a rewrite and records 150.
                if (!ScratchTextAttributes.IsSameText(state) || context != null && ScratchOriginalSelectionLength != context.Zoom)
                {
                    // A null context is replaced by the sheet panel's paint context, which is
                    // fetched under the view lock.
                    context = GetContext(context);
                    DisplaySettings settings = context.DisplaySettings;
                    RichText.Runs runs = ((TextState)state).Runs;
                    TextFont.Face face = context.GetFontFace(runs);
                    ScaleInfo.ForControl scale = context.GetScaling().For(EditControl);
                    ScratchOriginalSelectionLength = context.Zoom;
                    // While this flag is set, HandleTextChanged ignores the TextChanged events
                    // raised by this programmatic write, so the write is not sent back to the edit
                    // manager as typing.
                    IsSettingText = true;
                    if (IsRichText)
                        WpfHelper.ApplyText(settings, runs, face, false, RichTextEditControl, scale);
                    else
                        WpfHelper.ApplyText(settings, runs, face, false, TextEditControl, scale);
                    // The copy is taken after the write, so the next call with the same text and
                    // zoom skips straight to wrap and selection.
                    ScratchTextAttributes.CopyFrom(state);
                    IsSettingText = false;
                }

                // Wrap and selection are applied on every call, even when the text was left
                // unchanged.
                wrap = ((TextState)state).WordWrap;
                if (IsRichText)
                    WpfHelper.SetWrap(RichTextEditControl, wrap);
                else
                    WpfHelper.SetWrap(TextEditControl, wrap);

                ApplySelection(state);
            }

            internal void LocalPaint(PaintContext context, EditorState state, TextAlignment hAlign)
            {
                // Does nothing unless the state reports an alignment change, so focus and
                // selection are reapplied only then.
                if (HasEditManager && state.AlignmentChanged)
                {
                    if (IsRichText)
                    {
                        RichTextBoxEditor rt = RichTextEditControl;
                        WpfHelper.SetAlignment(rt, hAlign);
                        // Enter inserts a line break only while a shape is being edited.
                        rt.AcceptsReturn = IsEditingShape;
                        // Kerning is on for rich text only when a cell is being edited and the
                        // display settings are not simplified; the plain TextBox always has it
                        // off.
                        bool kerning = !IsEditingShape && !context.DisplaySettings.IsSimplified;
                        rt.SetValue(Typography.KerningProperty, kerning);
                    }
                    else
                    {
                        TextBoxEditor tb = TextEditControl;
                        WpfHelper.SetAlignment(tb, hAlign);
                        tb.AcceptsReturn = IsEditingShape;
                        tb.SetValue(Typography.KerningProperty, false);
                    }

                    // Focus is not forced here, so the edit manager's focus suspension is
                    // respected.
                    Focus(false);
                    ApplySelection(state);
                }
            }

            internal void HandleTextChanged(RoutedEventArgs e)
            {
                // Ignores events when there is no edit manager, when no edit is in progress, or
                // when the event comes from the control's own LocalPaint write.
                if (!HasEditManager || !IsEditing || IsSettingText)
                    return;

                LockView();
                try
                {
                    // Reading the state also replaces the scratch copy, so a later LocalPaint with
                    // the same text does not rewrite the control.
                    EditManager.ProcessTextChanged(ActiveControl, ReadEditorState());
                    if (IsEditingShape)
                    {
                        Controller.ShapeSite site = EditSite as Controller.ShapeSite;
                        WorkbookView.FireShapeAction(site.ShapeName, ShapeActionType.TextChanged, ActiveControl);
                    }
                }
                finally
                {
                    // The finally block releases the view lock even when processing throws.
                    UnlockView();
                }
            }

            internal void HandleSelectionChanged()
            {
                if (HasEditManager)
                {
                    LockView();
                    try
                    {
                        // The target tells the edit manager whether the selection belongs to shape
                        // text or cell text.
                        EditManager.ProcessSelectionChanged(IsEditingShape ? EditTarget.Shape : EditTarget.Cell);
                    }
                    finally
                    {
                        UnlockView();
                    }
                }
            }

            internal void HandleKeyDown(KeyEventArgs e)
            {
                if (HasEditManager)
                {
                    KeyInfo keyInfo = WpfEvents.ToKeyInfo(e);
                    // The async key handling runs in a UI job and is waited on, so the handled
                    // flag in keyInfo is final by the time it is copied back to the WPF event.
                    EditManager.RunJob(UIJob.Kind.KeyDown, job => TaskRunner.Wait(job, EditManager.ProcessKeyDownAsync(job, ActiveControl, keyInfo)));
                    WpfEvents.ApplyHandled(e, keyInfo);
                }
            }

            internal void HandleKeyUp(KeyEventArgs e)
            {
                if (HasEditManager)
                {
                    KeyInfo keyInfo = WpfEvents.ToKeyInfo(e);
                    EditManager.ProcessKeyUp(ActiveControl, keyInfo);
                    WpfEvents.ApplyHandled(e, keyInfo);
                }
            }

            internal void HandleMouseDown(MouseDownInfo info)
            {
                // Only the job depends on the edit manager; focus is forced and the event marked
                // handled in every case.
                if (HasEditManager)
                    EditManager.RunJob(UIJob.Kind.MouseDown, job => TaskRunner.Wait(job, EditManager.ProcessMouseDownAsync(job, ActiveControl, info)));

                Focus(true);
                info.Handled = true;
            }

            internal void HandleMouseWheel(MouseWheelEventArgs e)
            {
                if (HasEditManager)
                    WorkbookView.HandleMouseWheel(e);
            }

            internal void HandleSizeChanged(RoutedEventArgs e)
            {
                if (HasEditManager)
                    WorkbookView.InvokeUIStateChangeSafe(UIStateChange.EditControlSizeChanged);
            }

            internal void HandleTextInput(TextCompositionEventArgs e)
            {
                if (HasEditManager)
                {
                    // Conversion, processing and copying the handled flag back all happen inside
                    // the one UI job.
                    WorkbookView.WithUIJob(UIJob.Kind.TextInput, job =>
                    {
                        TextInputInfo info = WpfEvents.ToTextInput(e);
                        TaskRunner.Wait(job, EditManager.ProcessTextInputAsync(job, ActiveControl, info));
                        WpfEvents.ApplyHandled(e, info);
                    });
                }
            }

            internal void Focus(bool force)
            {
                // A forced focus bypasses both the edit manager check and focus suspension; an
                // unforced one needs an edit manager and no suspension.
                if (force || HasEditManager && !IsFocusSuspended)
                    WpfEvents.Focus(ActiveControl);
            }

            SheetPaintContext GetContext(SheetPaintContext context)
            {
                if (context == null)
                {
                    LockView();
                    try
                    {
                        context = WorkbookView.SheetPanel.GetPaintContext() as SheetPaintContext;
                    }
                    finally
                    {
                        UnlockView();
                    }
                }
                return context;
            }

            EditorState ReadEditorState()
            {
                // For rich text, a fresh reset state is filled from the RichTextBox runs, passing
                // the stored zoom. For plain text, the edit site's content converts the TextBox
                // string.
                if (IsRichText)
                {
                    myScratchTextAttributes = new EditorState();
                    ((EditorVisual)myScratchTextAttributes).Reset();
                    WpfHelper.ReadText((TextState)myScratchTextAttributes, RichTextEditControl, ScratchOriginalSelectionLength);
                }
                else
                {
                    myScratchTextAttributes = EditSite.Content.FromText(TextEditControl.Text, false);
                }
                return myScratchTextAttributes;
            }

            void LockView()
            {
                EditControl.LockView();
            }

            void UnlockView()
            {
                EditControl.UnlockView();
            }

            void ApplySelection(EditorState state)
            {
                // Without a selection, the control's current selection is left as is. A caret of
                // -1 selects all text; any other position puts a zero-length selection there, so
                // caret 4 gives Select(4, 0).
                if (state.HasSelection)
                {
                    int position = state.CaretPosition;
                    if (position != -1)
                    {
                        Surface.Select(position, 0);
                        return;
                    }
                    Surface.SelectAll();
                }
            }
        }
    }
}
