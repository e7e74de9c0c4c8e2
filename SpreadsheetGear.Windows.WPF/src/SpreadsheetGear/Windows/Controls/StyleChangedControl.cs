/*
 * Hosts a plain WPF TextBox that the owning StyleChangedControl uses as a text editor. Keyboard,
 * mouse, text-input, focus, text and selection events are passed to an EditorContext created in
 * the constructor, and the base handling runs only when the context leaves the event unhandled.
 * Font getters read this control's own font properties through FontHelper.ReadFont, so they report
 * one font for the whole box whatever the selection. Font setters copy the content into the
 * owner's RichTextBox, select the same range there, set the attribute on that editor's font, and
 * push the result back to the owner. Attributes the box cannot show return fixed values and ignore
 * writes.
 */
using System.Windows;
using System.Windows.Controls;
using SpreadsheetGear;

namespace SpreadsheetGear.Windows.Controls
{
    partial class StyleChangedControl : ContentControl
    {
        /// <summary>
        /// Nested editor that exposes itself through ITextEditor, IEditorControl, IFont and
        /// ISelectionColor, so callers can drive editing and formatting through those interfaces.
        /// </summary>
        internal class TextBox : System.Windows.Controls.TextBox, ITextEditor, IEditorControl, IFont, ISelectionColor
        {
            #region Constructor

            /// <summary>
            /// The EditorContext is built first because every handler below goes through Context.
            /// Background, border and scroll bars are cleared so only the text shows, and long
            /// lines wrap instead of scrolling.
            /// </summary>
            internal TextBox(StyleChangedControl control)
            {
                this.context = new EditorContext(control, this);
                base.Background = null;
                base.BorderThickness = new Thickness(0);
                base.HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden;
                base.VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;
                base.TextWrapping = TextWrapping.Wrap;

                // If AcceptsReturn is false, after pasting a string 
                // containing a return, the UI does not reflect data properly. 
                // So I use work around. I handle Paste and change AcceptsReturn temporary so that 
                // UI will be updated properly.
                this.TextChanged += new TextChangedEventHandler(this.TextBox_TextChanged);
                // A selection change can move the caret into differently styled text, so the
                // context refreshes the style.
                this.SelectionChanged += new RoutedEventHandler(this.TextBox_SelectionChanged);
                System.Windows.DataObject.AddPastingHandler(this, TextBox_Paste);
                // handledEventsToo is true, so this handler still runs after the paste command has
                // marked its Executed event handled. It fires for every executed command, so
                // isPasting limits the reset to a paste that turned AcceptsReturn on.
                base.AddHandler(System.Windows.Input.CommandManager.ExecutedEvent,
                    new RoutedEventHandler(this.TextBox_Paste_Done), true);
            }

            /// <summary>
            /// Runs before the pasted text is inserted. AcceptsReturn is turned on only when it was
            /// off, and isPasting records that, so the later reset never turns off a setting this
            /// class did not change.
            /// </summary>
            private void TextBox_Paste(object sender, DataObjectPastingEventArgs e)
            {
                if (this.AcceptsReturn == false)
                {
                    this.AcceptsReturn = this.isPasting = true;
                }
            }

            /// <summary>
            /// Restores AcceptsReturn to false once the paste command has executed, and clears the
            /// flag so later commands leave it alone.
            /// </summary>
            private void TextBox_Paste_Done(object sender, RoutedEventArgs e)
            {
                if (this.isPasting == true)
                {
                    this.AcceptsReturn = this.isPasting = false;
                }
            }

            /// <summary>
            /// Set once in the constructor and read through Context; it links this editor to the
            /// owning control.
            /// </summary>
            private EditorContext context;

            /// <summary>
            /// True only between a paste that switched AcceptsReturn on and the next executed
            /// command.
            /// </summary>
            private bool isPasting = false;

            #endregion Constructor

            #region Overriding Methods

            /// <summary>
            /// The context sees each key before the TextBox does; if it marks the event handled,
            /// the TextBox's own key handling is skipped.
            /// </summary>
            protected override void OnPreviewKeyDown(System.Windows.Input.KeyEventArgs e)
            {
                this.Context.OnTextEditing(e);
                if (e.Handled == false) { base.OnPreviewKeyDown(e); }
            }

            /// <summary>
            /// The style is refreshed after the key has been processed, because the caret or text
            /// may have changed.
            /// </summary>
            protected override void OnPreviewKeyUp(System.Windows.Input.KeyEventArgs e)
            {
                this.Context.UpdateStyle(e);
                if (e.Handled == false) { base.OnPreviewKeyUp(e); }
            }

            /// <summary>
            /// Unlike the preview handlers, base handling runs first. The WPF event is then
            /// converted to MouseArgs for the context, and the context's handled flag is copied
            /// back to the original event.
            /// </summary>
            protected override void OnMouseDown(System.Windows.Input.MouseButtonEventArgs e)
            {
                base.OnMouseDown(e);
                MouseArgs args = InputHelper.ToMouseArgs(e, this);
                this.Context.UpdateStyle(args);
                InputHelper.CopyHandled(e, args);
            }

            /// <summary>
            /// Typed text goes to the context before insertion, and the box inserts it only if the
            /// context leaves it unhandled.
            /// </summary>
            protected override void OnPreviewTextInput(System.Windows.Input.TextCompositionEventArgs e)
            {
                this.Context.UpdateStyle(e);
                if (e.Handled == false) { base.OnPreviewTextInput(e); }
            }

            protected override void OnGotFocus(RoutedEventArgs e)
            {
                base.OnGotFocus(e);
                // Runs after base focus handling, so the context sees the box already focused.
                this.Context.OnEditorGotFocus();
            }

            protected override void OnMouseWheel(System.Windows.Input.MouseWheelEventArgs e)
            {
                this.Context.UpdateStyle(e);
                if (e.Handled == false) { base.OnMouseWheel(e); }
            }

            #endregion Overriding Methods

            #region Event Handlers

            private void TextBox_SelectionChanged(object sender, RoutedEventArgs e)
            {
                this.Context.UpdateStyle(e);
            }

            /// <summary>
            /// Text changes from any source, including paste, reach the same context method that
            /// key-down uses.
            /// </summary>
            private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
            {
                this.Context.OnTextEditing(e);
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
            /// Collapses the selection after the last character. For Text "abc" this is Select(3,
            /// 0).
            /// </summary>
            internal void MoveToEnd()
            {
                this.Select(this.Text.Length, 0);
            }

            internal void MoveToStart()
            {
                this.Select(0, 0);
            }

            #endregion Raising Commands

            #region Getting Excel Font Object

            /// <summary>
            /// Returns a fresh FontInfo filled from this control's font at the current zoom. The
            /// selection is not consulted.
            /// </summary>
            private FontInfo GetFontAtStart()
            {
                var font = new FontInfo();
                FontHelper.ReadFont(font, this, this.Context.GetZoom());
                return font;
            }

            /// <summary>
            /// Loads the current content into the owner's shared RichTextBox and selects there the
            /// same start and length as this box's selection. Attributes set on the returned IFont
            /// then apply to that range in the rich editor, not to this box.
            /// </summary>
            private IFont GetExcelFontAtSelection()
            {
                var owner = this.Context.GetOwner();
                var content = this.Context.GetContent();
                var richTextBox = owner.GetRichTextBox();
                ((ITextEditor)richTextBox).SetContent(content);
                ((ITextEditor)richTextBox).Select(this.SelectionStart, this.SelectionLength);
                return ((ITextEditor)richTextBox).Font;
            }

            /// <summary>
            /// Must follow a write on the font from GetExcelFontAtSelection. It reads the formatted
            /// content back out of the RichTextBox and passes it to the owner, which is how the
            /// change becomes visible.
            /// </summary>
            private void ApplySelectionFont()
            {
                var owner = this.Context.GetOwner();
                var content = owner.GetRichTextBox().Context.GetContent();
                owner.SetContent(content);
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
            /// Returns this object, so the IFont members below serve as the editor's font.
            /// </summary>
            IFont ITextEditor.Font
            {
                get { return this; }
            }

            int ITextEditor.SelectionLength
            {
                get { return base.SelectionLength; }
            }

            int ITextEditor.SelectionStart
            {
                get { return base.SelectionStart; }
            }

            /// <summary>
            /// Replaces the selection with a newline and puts the caret right after it. Example:
            /// start 5 with three characters selected leaves "\n" at index 5 and the caret at 6.
            /// </summary>
            void ITextEditor.InsertLineBreak()
            {
                int start = base.SelectionStart;
                base.SelectedText = "\n";
                base.Select(start + 1, 0);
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
                base.Select(start, length);
            }

            /// <summary>
            /// Content is applied through the context, passing null as the first argument.
            /// </summary>
            void ITextEditor.SetContent(FormattedContent content)
            {
                this.Context.ApplyContent(null, content);
            }

            #endregion Editor Members

            #region Overriding IFont Members

            /// <summary>
            /// Get reads the control's font. Set goes through the RichTextBox round trip, so only
            /// the selected range changes in the owner's content.
            /// </summary>
            bool IFont.Bold
            {
                get
                {
                    return this.GetFontAtStart().Bold;
                }

                set
                {
                    var font = this.GetExcelFontAtSelection();
                    font.Bold = value;
                    this.ApplySelectionFont();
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
            /// Always Colors.Empty, and writes are dropped. Text color is read and set through
            /// ISelectionColor.SelectionColor instead.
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

            /// <summary>
            /// Fixed at 0; writes are ignored.
            /// </summary>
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

                set
                {
                    var font = this.GetExcelFontAtSelection();
                    font.Italic = value;
                    this.ApplySelectionFont();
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

                set
                {
                    var font = this.GetExcelFontAtSelection();
                    font.Name = value;
                    this.ApplySelectionFont();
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

            /// <summary>
            /// The getter returns the size FontHelper reads at the current zoom. The setter passes
            /// the value unchanged to the RichTextBox font, which does the zoom conversion.
            /// </summary>
            double IFont.Size
            {
                get
                {
                    return this.GetFontAtStart().Size;
                }

                set
                {
                    var font = this.GetExcelFontAtSelection();
                    font.Size = value;
                    this.ApplySelectionFont();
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

                set
                {
                    var font = this.GetExcelFontAtSelection();
                    font.Strikethrough = value;
                    this.ApplySelectionFont();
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

                set
                {
                    var font = this.GetExcelFontAtSelection();
                    font.Underline = value;
                    this.ApplySelectionFont();
                }
            }

            bool IFont.UnderlineDefined
            {
                get { return true; }
            }

            /// <summary>
            /// Taken from the context's view, not from this control.
            /// </summary>
            IWorkbookSet IFont.WorkbookSet
            {
                get { return this.Context.GetView().WorkbookSet; }
            }

            #endregion Overriding IFont Members

            /// <summary>
            /// Get wraps the control's font color with FontColor.FromColor, passing true. Set casts
            /// the RichTextBox font to ISelectionColor and uses the same round trip as the other
            /// setters.
            /// </summary>
            FontColor ISelectionColor.SelectionColor
            {
                get
                {
                    return FontColor.FromColor(this.GetFontAtStart().Color, true);
                }

                set
                {
                    ((ISelectionColor)this.GetExcelFontAtSelection()).SelectionColor = value;
                    this.ApplySelectionFont();
                }
            }
        }
    }
}
