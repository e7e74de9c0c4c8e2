/*
 * Gives the AvalonEdit TextEditor a two-way bindable Text dependency property. Values set by a
 * binding flow through OnTextPropertyChanged into Document.Text, and edits typed in the editor
 * flow through OnTextChanged back into Text. The equality check in the callback stops the round
 * trip from looping.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;

using ICSharpCode.AvalonEdit;

namespace AlbeTix.APL64WpfSession
{
    public class AvalonEditTextEditorWithBindableTextProperty : TextEditor, INotifyPropertyChanged
    {
        /// <summary>
        /// BindsTwoWayByDefault makes a binding with no Mode push editor edits back to its source.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string),
                typeof(AvalonEditTextEditorWithBindableTextProperty),
                new FrameworkPropertyMetadata
                {
                    DefaultValue = null,
                    BindsTwoWayByDefault = true,
                    PropertyChangedCallback = new PropertyChangedCallback(OnTextPropertyChanged),
                });

        public string Text
        {
            get
            {
                return (string)GetValue(TextProperty);
            }
            set
            {
                SetValue(TextProperty, value);
                // Bindings call SetValue directly, so PropertyChanged fires only when code assigns
                // through this setter.
                OnPropertyChanged(nameof(Text));
            }
        }
        protected static void OnTextPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            AvalonEditTextEditorWithBindableTextProperty ctrl = (AvalonEditTextEditorWithBindableTextProperty)obj;
            // Before a Document exists, the value is only stored in the property and never copied
            // into the editor.
            if (ctrl.Document != null)
            {
                // The caret is saved before the text is replaced and then clamped to the new
                // length. For example, a caret at 10 followed by a 4-character text ends at 4.
                int CaretOffsetOld = ctrl.CaretOffset;

                object? newEditorText = args.NewValue;
                // A null value is treated as an empty document.
                if (null == newEditorText)
                {
                    newEditorText = "";
                }
                if (ctrl.Document.Text == (string)newEditorText)
                {
                    return;
                }
                ctrl.Document.Text = (string)newEditorText;

                ctrl.CaretOffset = Math.Min(CaretOffsetOld, newEditorText.ToString().Length);
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            if (Document != null)
            {
                // Pushing editor edits back into Text calls OnTextPropertyChanged, which finds
                // Document.Text already equal and leaves the document and caret untouched.
                this.Text = this.Document.Text;
            }
            base.OnTextChanged(e);
        }

        public event PropertyChangedEventHandler? PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string name = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }


        public AvalonEditTextEditorWithBindableTextProperty(): base()
        {

        }
    }
}
