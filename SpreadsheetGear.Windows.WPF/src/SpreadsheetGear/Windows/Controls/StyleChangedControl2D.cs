/*
 * Hosts a WPF RichTextBox used as the formatted-text editor of StyleChangedControl. Input, focus,
 * text and selection events reach an EditorContext exactly as in the plain TextBox editor. Its
 * IFont setters apply formatting straight to the current selection with ApplyPropertyValue, and
 * its getters read the Run at or after the selection start. The plain TextBox editor borrows the
 * owner's instance of this class: it loads content with SetContent, selects a range with Select,
 * and writes attributes through Font. Positions here are counted in insertion positions (caret
 * stops), walking TextPointers one stop at a time.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using SpreadsheetGear;

namespace SpreadsheetGear.Windows.Controls
{
    partial class StyleChangedControl
    {
        /// <summary>
        /// Nested rich editor whose ITextEditor members take caret-stop offsets, so callers can
        /// treat it like the plain editor.
        /// </summary>
        internal class RichTextBox : System.Windows.Controls.RichTextBox, ITextEditor, IEditorControl, IFont, ISelectionColor
        {
            #region Constructor

            /// <summary>
            /// Builds the context before any handler can use it, and clears background, border and
            /// scroll bars as the plain editor does. TextWrapping is not set here.
            /// </summary>
            internal RichTextBox(StyleChangedControl control)
            {
                this.context = new EditorContext(control, this);
                base.Background = null;
                base.BorderThickness = new Thickness(0);
                base.HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden;
                base.VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;

                // If AcceptsReturn is false, after pasting a string 
                // containing a return, the UI does not reflect data properly. 
                // So I use work around. I handle Paste and change AcceptsReturn temporary so that 
                // UI will be updated properly.
                this.TextChanged += new TextChangedEventHandler(this.RichTextBox_TextChanged);
                this.SelectionChanged += new RoutedEventHandler(this.TextBox_SelectionChanged);
                System.Windows.DataObject.AddPastingHandler(this, TypedTextBox_Paste);
                base.AddHandler(System.Windows.Input.CommandManager.ExecutedEvent,
                    new RoutedEventHandler(this.TypedTextBox_Paste_Done), true);
            }

            /// <summary>
            /// Runs before insertion. AcceptsReturn is turned on only if it was off, and isPasting
            /// records that so the reset undoes only this change.
            /// </summary>
            private void TypedTextBox_Paste(object sender, DataObjectPastingEventArgs e)
            {
                if (this.AcceptsReturn == false)
                {
                    this.AcceptsReturn = this.isPasting = true;
                }
            }

            /// <summary>
            /// Executed fires for every command, handled or not, so the flag keeps this reset tied
            /// to the paste that set it.
            /// </summary>
            private void TypedTextBox_Paste_Done(object sender, RoutedEventArgs e)
            {
                if (this.isPasting == true)
                {
                    this.AcceptsReturn = this.isPasting = false;
                }
            }

            /// <summary>
            /// Created in the constructor and never replaced; every handler reaches the owning
            /// control through it.
            /// </summary>
            private EditorContext context;

            /// <summary>
            /// True only while a paste has temporarily enabled AcceptsReturn.
            /// </summary>
            private bool isPasting = false;

            /// <summary>
            /// Any document change, typed or pasted, is reported to the context as editing.
            /// </summary>
            private void RichTextBox_TextChanged(object sender, TextChangedEventArgs e)
            {
                this.Context.OnTextEditing(e);
            }

            #endregion Constructor

            #region Overriding Methods

            /// <summary>
            /// The context gets each key first, and the RichTextBox's own handling is skipped when
            /// the context marks the event handled.
            /// </summary>
            protected override void OnPreviewKeyDown(System.Windows.Input.KeyEventArgs e)
            {
                this.Context.OnTextEditing(e);
                if (e.Handled == false) { base.OnPreviewKeyDown(e); }
            }

            /// <summary>
            /// Key-up, text input and mouse wheel refresh the style first, then fall through to
            /// base only when the event is still unhandled.
            /// </summary>
            protected override void OnPreviewKeyUp(System.Windows.Input.KeyEventArgs e)
            {
                this.Context.UpdateStyle(e);
                if (e.Handled == false) { base.OnPreviewKeyUp(e); }
            }

            /// <summary>
            /// Base handling runs first. The event is then converted to MouseArgs for the context,
            /// and the handled flag is copied back to the WPF event.
            /// </summary>
            protected override void OnMouseDown(System.Windows.Input.MouseButtonEventArgs e)
            {
                base.OnMouseDown(e);
                MouseArgs args = InputHelper.ToMouseArgs(e, this);
                this.Context.UpdateStyle(args);
                InputHelper.CopyHandled(e, args);
            }

            protected override void OnPreviewTextInput(System.Windows.Input.TextCompositionEventArgs e)
            {
                this.Context.UpdateStyle(e);
                if (e.Handled == false) { base.OnPreviewTextInput(e); }
            }

            protected override void OnGotFocus(RoutedEventArgs e)
            {
                base.OnGotFocus(e);
                // The context is told only after WPF focus handling has finished.
                this.Context.OnEditorGotFocus();
            }

            protected override void OnMouseWheel(System.Windows.Input.MouseWheelEventArgs e)
            {
                this.Context.UpdateStyle(e);
                if (e.Handled == false) { base.OnMouseWheel(e); }
            }

            #endregion Overriding Methods

            #region Event Handlers

            /// <summary>
            /// Moving the caret may enter a Run with different formatting, so the style is
            /// refreshed.
            /// </summary>
            private void TextBox_SelectionChanged(object sender, RoutedEventArgs e)
            {
                this.Context.UpdateStyle(e);
            }

            #endregion Event Handlers

            #region Raising Commands

            internal EditorContext Context
            {
                get
                {
                    return this.context;
                }
            }

            /// <summary>
            /// Collapses the selection at the document's ContentEnd, after all content.
            /// </summary>
            internal void MoveToEnd()
            {
                var p = this.ContentEnd;
                this.Selection.Select(p, p);
            }

            /// <summary>
            /// Collapses the selection at the document's ContentStart.
            /// </summary>
            internal void MoveToStart()
            {
                var p = this.ContentStart;
                this.Selection.Select(p, p);
            }

            /// <summary>
            /// Start and length are counted in insertion positions from the first position inside a
            /// Run, the same caret stops that SelectionStart counts, so element tags between runs
            /// and paragraphs do not count. If the document has no Run, nothing is selected.
            /// </summary>
            internal void Select(int start, int length)
            {
                var tp1 = this.FindRun(this.ContentStart);
                if (tp1 == null) { return; }
                var tp2 = tp1;
                // Each step moves one caret stop. Example: in a single Run "abc", start 2 lands
                // before 'c', and length 1 then ends after it, selecting "c".
                for (var i = 0; i < start; ++i) { tp2 = tp2.GetNextInsertionPosition(LogicalDirection.Forward); }
                var tp3 = tp2;
                for (var i = 0; i < length; ++i) { tp3 = tp3.GetNextInsertionPosition(LogicalDirection.Forward); }
                this.Selection.Select(tp2, tp3);
            }

            #endregion Raising Commands

            #region Getting Excel Font Object

            /// <summary>
            /// ContentEnd and ContentStart are shorthands for the FlowDocument's boundary pointers.
            /// </summary>
            TextPointer ContentEnd
            {
                get
                {
                    return this.Document.ContentEnd;
                }
            }

            TextPointer ContentStart
            {
                get
                {
                    return this.Document.ContentStart;
                }
            }

            /// <summary>
            /// Character count of the selection's plain text, not a count of caret stops. It backs
            /// ITextEditor.SelectionLength.
            /// </summary>
            private int SelectedTextLength
            {
                get
                {
                    var p = this.Selection.Text;
                    return p.Length;
                }
            }

            /// <summary>
            /// Counts insertion positions walking backward from the selection start until none is
            /// left. The result is a caret-stop index, the unit that Select takes.
            /// </summary>
            int SelectionStart
            {
                get
                {
                    var v = 0;
                    var p = this.Selection.Start;
                    // Example: with the caret before 'c' in a single Run "abc", stepping back
                    // reaches before 'b', then before 'a', and the next step returns null, so the
                    // result is 2. Select(2, …) lands at the same place.
                    while ((p = p.GetNextInsertionPosition(LogicalDirection.Backward)) != null) { ++v; }
                    return v;
                }
            }

            /// <summary>
            /// Walks forward one insertion position at a time until it reaches one whose parent is
            /// a Run. It returns null if none is found, for example in a document whose only
            /// paragraph is empty.
            /// </summary>
            private TextPointer FindRun(TextPointer p)
            {
                while (p != null)
                {
                    if (p.Parent is System.Windows.Documents.Run) { break; }
                    p = p.GetNextInsertionPosition(LogicalDirection.Forward);
                }
                return p;
            }

            /// <summary>
            /// Uses the Run at or after the selection start. When no Run exists, FindRun returns
            /// null and a default FontInfo is returned.
            /// </summary>
            private FontInfo GetFontAtStart()
            {
                var sp = this.Selection.Start;
                var run = this.FindRun(sp);
                var font = new FontInfo();
                if (run == null) { return font; }
                // The pointer's parent is the Run itself, so the font is read from that Run's
                // properties at the current zoom.
                var parent = run.Parent as System.Windows.Documents.Run;
                FontHelper.ReadFont(font, parent, this.Context.GetZoom());
                return font;
            }

            #endregion Getting Excel Font Object

            #region Editor Members

            bool IEditorControl.HasFocus
            {
                get { return InputHelper.HasFocus(this); }
            }

            bool IEditorControl.CanFocus
            {
                get { return InputHelper.CanFocus(this); }
            }

            /// <summary>
            /// Always reports Default; assignments are ignored.
            /// </summary>
            EditorMode IEditorControl.Mode
            {
                get
                {
                    return EditorMode.Default;
                }

                set
                {
                }
            }

            void IEditorControl.Commit()
            {
                this.Context.Commit(false);
            }

            bool ITextEditor.IsEditing
            {
                get { return this.Context.IsEditing(); }
            }

            /// <summary>
            /// Returns this object, so the IFont members below apply to the current selection.
            /// </summary>
            IFont ITextEditor.Font
            {
                get { return this; }
            }

            /// <summary>
            /// Start is measured in caret stops and length in characters; see SelectedTextLength.
            /// </summary>
            int ITextEditor.SelectionLength
            {
                get { return this.SelectedTextLength; }
            }

            int ITextEditor.SelectionStart
            {
                get { return this.SelectionStart; }
            }

            /// <summary>
            /// Checks whether the selection end is the last insertion position before the selection
            /// text is replaced. If it is, the caret goes to ContentEnd. Otherwise the selection
            /// collapses at the saved end pointer.
            /// </summary>
            void ITextEditor.InsertLineBreak()
            {
                var end = this.Selection.End;
                var atEnd = end.GetNextInsertionPosition(LogicalDirection.Forward) == null;
                this.Selection.Text = "\n";
                if (atEnd)
                {
                    this.MoveToEnd();
                    return;
                }
                this.Selection.Select(end, end);
            }

            /// <summary>
            /// Intentionally empty for this editor.
            /// </summary>
            void ITextEditor.UpdateRange(int start, int length)
            {
            }

            void ITextEditor.Cut()
            {
                base.Cut();
            }

            void ITextEditor.Copy()
            {
                base.Copy();
            }

            void ITextEditor.Paste()
            {
                base.Paste();
            }

            void ITextEditor.MoveToEnd()
            {
                this.MoveToEnd();
            }

            void ITextEditor.Select(int start, int length)
            {
                this.Select(start, length);
            }

            /// <summary>
            /// Content goes through the context, passing null as the first argument. The plain
            /// editor calls this before selecting and formatting a range.
            /// </summary>
            void ITextEditor.SetContent(FormattedContent content)
            {
                this.Context.ApplyContent(null, content);
            }

            #endregion Editor Members

            #region Overriding IFont Members

            /// <summary>
            /// Get reads the Run at the selection start. Set applies Bold or Normal weight only to
            /// the selected range.
            /// </summary>
            bool IFont.Bold
            {
                get
                {
                    return this.GetFontAtStart().Bold;
                }

                set
                {
                    var b = value ? FontWeights.Bold : FontWeights.Normal;
                    this.Selection.ApplyPropertyValue(Control.FontWeightProperty, b);
                }
            }

            /// <summary>
            /// Bold, Italic, Name, Size, Strikethrough, Underline and Color always report as
            /// defined. Outline, Shadow, Subscript and Superscript report as undefined.
            /// </summary>
            bool IFont.BoldDefined
            {
                get { return true; }
            }

            /// <summary>
            /// Always Colors.Empty, and writes are dropped. Foreground color is handled by
            /// ISelectionColor.SelectionColor.
            /// </summary>
            SpreadsheetGear.Color IFont.Color
            {
                get
                {
                    return SpreadsheetGear.Colors.Empty;
                }

                set
                {
                }
            }

            bool IFont.ColorDefined
            {
                get { return true; }
            }

            int IFont.ColorIndex
            {
                get
                {
                    return 0;
                }

                set
                {
                }
            }

            bool IFont.Italic
            {
                get
                {
                    return this.GetFontAtStart().Italic;
                }

                // Maps true to Italic and false to Normal style on the selection.
                set
                {
                    var b = value ? FontStyles.Italic : FontStyles.Normal;
                    this.Selection.ApplyPropertyValue(Control.FontStyleProperty, b);
                }
            }

            bool IFont.ItalicDefined
            {
                get { return true; }
            }

            string IFont.Name
            {
                get
                {
                    return this.GetFontAtStart().Name;
                }

                // The name is converted to a FontFamily by FontHelper before it is applied to the
                // selection.
                set
                {
                    var family = FontHelper.ToFontFamily(value);
                    this.Selection.ApplyPropertyValue(Control.FontFamilyProperty, family);
                }
            }

            bool IFont.NameDefined
            {
                get { return true; }
            }

            /// <summary>
            /// Outline, Shadow, Subscript and Superscript are fixed at false and ignore writes.
            /// </summary>
            bool IFont.OutlineFont
            {
                get
                {
                    return false;
                }

                set
                {
                }
            }

            bool IFont.OutlineFontDefined
            {
                get { return false; }
            }

            bool IFont.Shadow
            {
                get
                {
                    return false;
                }

                set
                {
                }
            }

            bool IFont.ShadowDefined
            {
                get { return false; }
            }

            double IFont.Size
            {
                get
                {
                    return this.GetFontAtStart().Size;
                }

                set
                {
                    // Converts points to WPF device-independent units, with zoom as a percentage.
                    // Example: 12 pt at zoom 100 is 12 × 1 × 96 / 72 = 16, and at zoom 150 it is
                    // 24.
                    var size = value * this.Context.GetZoom() * 1e-2 * 96d * (1d / 72d);
                    this.Selection.ApplyPropertyValue(Control.FontSizeProperty, size);
                }
            }

            bool IFont.SizeDefined
            {
                get { return true; }
            }

            bool IFont.Strikethrough
            {
                get
                {
                    return this.GetFontAtStart().Strikethrough;
                }

                // Strikethrough and underline both write TextDecorations, and each passes the
                // current state of the other one, read from the Run at the selection start.
                set
                {
                    // Underline counts as present only when the start Run reads
                    // UnderlineStyle.Single; any other style is passed as false.
                    var underline = this.GetFontAtStart().Underline == UnderlineStyle.Single;
                    var b = FontHelper.ToTextDecorations(value, underline);
                    this.Selection.ApplyPropertyValue(Inline.TextDecorationsProperty, b);
                }
            }

            bool IFont.StrikethroughDefined
            {
                get { return true; }
            }

            bool IFont.Subscript
            {
                get
                {
                    return false;
                }

                set
                {
                }
            }

            bool IFont.SubscriptDefined
            {
                get { return false; }
            }

            bool IFont.Superscript
            {
                get
                {
                    return false;
                }

                set
                {
                }
            }

            bool IFont.SuperscriptDefined
            {
                get { return false; }
            }

            /// <summary>
            /// ThemeColor stays None and TintAndShade stays 0; writes to either are ignored.
            /// </summary>
            SpreadsheetGear.Themes.ColorSchemeIndex IFont.ThemeColor
            {
                get
                {
                    return SpreadsheetGear.Themes.ColorSchemeIndex.None;
                }

                set
                {
                }
            }

            double IFont.TintAndShade
            {
                get
                {
                    return 0;
                }

                set
                {
                }
            }

            UnderlineStyle IFont.Underline
            {
                get
                {
                    return this.GetFontAtStart().Underline;
                }

                // Single becomes an underline and every other style becomes none. The existing
                // strikethrough state is kept because both flags share one TextDecorations value.
                set
                {
                    var underline = value == UnderlineStyle.Single;
                    var strike = this.GetFontAtStart().Strikethrough;
                    var b = FontHelper.ToTextDecorations(strike, underline);
                    this.Selection.ApplyPropertyValue(Inline.TextDecorationsProperty, b);
                }
            }

            bool IFont.UnderlineDefined
            {
                get { return true; }
            }

            IWorkbookSet IFont.WorkbookSet
            {
                // Taken from the context's view, not from this control.
                get { return this.Context.GetView().WorkbookSet; }
            }

            #endregion Overriding IFont Members

            FontColor ISelectionColor.SelectionColor
            {
                get
                {
                    // Wraps the start Run's color with FontColor.FromColor, passing true, the same
                    // way the plain editor does.
                    return FontColor.FromColor(this.GetFontAtStart().Color, true);
                }

                set
                {
                    // Resolves the FontColor against the context's view, converts the result to a
                    // media color, and applies it to the selection as a new SolidColorBrush on
                    // Foreground.
                    var brush = new System.Windows.Media.SolidColorBrush(FontHelper.ToMediaColor(value.ToColor(this.Context.GetView(), true)));
                    this.Selection.ApplyPropertyValue(TextElement.ForegroundProperty, brush);
                }
            }
        }
    }
}
