// Stand-in for the AvalonEdit text-editor library (not served), written from its callers: the editor control is a plain
// WPF shell around its text area whose text operations (selection, clipboard, undo, scrolling to a line) work on the
// document; the comparison row, the editor commands and the editor's comparison and state members are the fork's additions.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using AlbeTix.DiffMatchPatchText;
using AlbeTix.EnumLib;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Editing;
using ICSharpCode.AvalonEdit.Highlighting;

// The markup name under which XAML files declare the editor.
[assembly: XmlnsDefinition("http://icsharpcode.net/sharpdevelop/avalonedit", "ICSharpCode.AvalonEdit")]

namespace ICSharpCode.AvalonEdit
{
    public class TextEditor : Control
    {
        private static readonly RoutedEvent PreviewMouseHoverEvent = EventManager.RegisterRoutedEvent(
            nameof(PreviewMouseHover), RoutingStrategy.Tunnel, typeof(MouseEventHandler), typeof(TextEditor));
        private static readonly RoutedEvent PreviewMouseHoverStoppedEvent = EventManager.RegisterRoutedEvent(
            nameof(PreviewMouseHoverStopped), RoutingStrategy.Tunnel, typeof(MouseEventHandler), typeof(TextEditor));

        private TextDocument watched;

        /// <summary>
        /// The plain default template its callers walk: a Border holding a ScrollViewer that holds the TextArea.
        /// </summary>
        static TextEditor()
        {
            FrameworkElementFactory scrollViewer = new FrameworkElementFactory(typeof(ScrollViewer));
            scrollViewer.SetValue(FocusableProperty, false);
            scrollViewer.SetBinding(ContentControl.ContentProperty, new Binding(nameof(TextArea)) { RelativeSource = RelativeSource.TemplatedParent });
            FrameworkElementFactory border = new FrameworkElementFactory(typeof(Border));
            border.SetValue(Border.BackgroundProperty, new TemplateBindingExtension(BackgroundProperty));
            border.AppendChild(scrollViewer);
            TemplateProperty.OverrideMetadata(typeof(TextEditor), new FrameworkPropertyMetadata(new ControlTemplate(typeof(TextEditor)) { VisualTree = border }));
        }

        public TextEditor()
        {
            TextArea = new TextArea { Document = new TextDocument() };
            TextArea.DocumentChanged += (sender, e) => WatchDocument();
            WatchDocument();
        }

        public TextArea TextArea { get; }

        /// <summary>
        /// The document position under a point given relative to the editor, or null outside the text view.
        /// </summary>
        public TextViewPosition? GetPositionFromPoint(Point point)
        {
            Rendering.TextView textView = TextArea.TextView;
            Point p = TranslatePoint(point, textView);
            if (p.X < 0 || p.Y < 0 || p.X > textView.ActualWidth || p.Y > textView.ActualHeight)
                return null;
            p += textView.ScrollOffset;
            return textView.GetVisualLineFromVisualTop(p.Y)?.GetTextViewPosition(p, false);
        }
        public int LineCount => TextArea.Document.LineCount;

        public TextDocument Document
        {
            get => TextArea.Document;
            set => TextArea.Document = value;
        }

        public TextEditorOptions Options
        {
            get => TextArea.Options;
            set => TextArea.Options = value;
        }

        /// <summary>
        /// Setting the text starts a new history: the caret goes to the start and nothing is left to undo.
        /// </summary>
        public string Text
        {
            get => Document?.Text ?? "";
            set
            {
                Document.Text = value ?? "";
                CaretOffset = 0;
                Document.UndoStack.ClearAll();
            }
        }

        /// <summary>
        /// Raised after each change of the text outside an update, or once after an update, and when another document
        /// takes the place of the editor's.
        /// </summary>
        public event EventHandler TextChanged;

        protected virtual void OnTextChanged(EventArgs e) => TextChanged?.Invoke(this, e);

        private void WatchDocument()
        {
            TextDocument previous = watched;
            if (previous == Document)
                return;
            if (previous != null)
                previous.TextChanged -= OnDocumentTextChanged;
            watched = Document;
            if (watched != null)
                watched.TextChanged += OnDocumentTextChanged;
            if (previous != null)
                OnTextChanged(EventArgs.Empty);
        }

        private void OnDocumentTextChanged(object sender, EventArgs e) => OnTextChanged(e);

        /// <summary>
        /// Blocks the user's edits (typing, cut, paste, delete), not the program's changes to the document.
        /// </summary>
        public bool IsReadOnly
        {
            get => TextArea.ReadOnly;
            set => TextArea.ReadOnly = value;
        }

        public int CaretOffset
        {
            get => TextArea.Caret.Offset;
            set => TextArea.Caret.Offset = value;
        }

        /// <summary>
        /// The start of the selection, or the caret when nothing is selected; setting it keeps the length.
        /// </summary>
        public int SelectionStart
        {
            get => TextArea.Selection.IsEmpty ? CaretOffset : TextArea.Selection.Segments.First().StartOffset;
            set => Select(value, SelectionLength);
        }

        public int SelectionLength
        {
            get => TextArea.Selection.Length;
            set => Select(SelectionStart, value);
        }

        public string SelectedText => TextArea.Selection.GetText();

        /// <summary>
        /// Selects length characters from start and puts the caret at the selection's end.
        /// </summary>
        public void Select(int start, int length)
        {
            if (start < 0 || length < 0 || start + length > Document.TextLength)
                throw new ArgumentOutOfRangeException(nameof(start));
            TextArea.Selection = Selection.Create(TextArea, start, start + length);
            CaretOffset = start + length;
        }

        public void SelectAll() => Select(0, Document.TextLength);

        /// <summary>
        /// Brackets changes that are to be one undo step and raise one TextChanged.
        /// </summary>
        public void BeginChange() => Document.BeginUpdate();

        public void EndChange() => Document.EndUpdate();

        public void AppendText(string textData) => Document.Insert(Document.TextLength, textData);

        public bool CanUndo => Document.UndoStack.CanUndo;
        public bool CanRedo => Document.UndoStack.CanRedo;

        public bool Undo() => Document.UndoStack.Undo();

        public bool Redo() => Document.UndoStack.Redo();

        /// <summary>
        /// What cut and copy take with nothing selected: the caret's whole line when the options say so, else nothing.
        /// </summary>
        private SimpleSegment UnselectedSegment()
        {
            DocumentLine line = Document.GetLineByOffset(CaretOffset);
            return Options.CutCopyWholeLine ? new SimpleSegment(line.Offset, line.TotalLength) : new SimpleSegment(CaretOffset, 0);
        }

        public void Copy()
        {
            string text = TextArea.Selection.IsEmpty ? Document.GetText(UnselectedSegment()) : TextArea.Selection.GetText();
            if (text.Length > 0)
                Clipboard.SetText(text);
        }

        public void Cut()
        {
            if (IsReadOnly)
                return;
            Copy();
            if (!TextArea.Selection.IsEmpty)
                TextArea.ReplaceSelectionWithText("");
            else if (UnselectedSegment() is { Length: > 0 } line)
                Document.Replace(line, "");
        }

        public void Paste()
        {
            if (!IsReadOnly && Clipboard.ContainsText())
                TextArea.ReplaceSelectionWithText(Clipboard.GetText());
        }

        /// <summary>
        /// Deletes the selection, or the character (or line delimiter) after the caret.
        /// </summary>
        public void Delete()
        {
            if (IsReadOnly)
                return;
            if (!TextArea.Selection.IsEmpty)
            {
                TextArea.ReplaceSelectionWithText("");
                return;
            }
            DocumentLine line = Document.GetLineByOffset(CaretOffset);
            int length = CaretOffset == line.EndOffset ? line.DelimiterLength : 1;
            if (length > 0)
                Document.Remove(CaretOffset, length);
        }

        /// <summary>
        /// Scrolls so that the line, and the column from 1 when given, are in sight.
        /// </summary>
        public void ScrollTo(int line, int column) => TextArea.TextView.MakeVisible(line, column - 1);

        public void ScrollToLine(int line) => TextArea.TextView.MakeVisible(line, -1);

        public void ScrollToHorizontalOffset(double offset) => TextArea.TextView.SetScrollOffset(new Vector(offset, TextArea.TextView.VerticalOffset));

        public bool ShowLineNumbers { get; set; }
        public Brush LineNumbersForeground { get; set; }
        public IHighlightingDefinition SyntaxHighlighting { get; set; }

        /// <summary>
        /// Hovering names a place in the laid-out text (the handlers look up the visual line under the mouse); the
        /// stand-in lays out none, so nothing raises these.
        /// </summary>
        public event MouseEventHandler PreviewMouseHover
        {
            add => AddHandler(PreviewMouseHoverEvent, value);
            remove => RemoveHandler(PreviewMouseHoverEvent, value);
        }

        public event MouseEventHandler PreviewMouseHoverStopped
        {
            add => AddHandler(PreviewMouseHoverStoppedEvent, value);
            remove => RemoveHandler(PreviewMouseHoverStoppedEvent, value);
        }

        /// <summary>
        /// The rows comparing the original text with the edited one, shared by the two editors of a comparison.
        /// </summary>
        public List<AplCodeCompare> CodeComparisons { get; set; }
        public bool IsCodeCompare { get; set; }
        public SolidColorBrush ColorBackgroundModified { get; set; }
        public SolidColorBrush ColorBackgroundModifiedText { get; set; }
        public SolidColorBrush ColorBackgroundDeletedOriginal { get; set; }
        public SolidColorBrush ColorBackgroundInsertedCurrent { get; set; }
        public Brush LineNumbersBackground { get; set; }
        /// <summary>
        /// How the fork's margins treat the text shown: a session history, a function being edited, a read-only listing.
        /// </summary>
        public Enums.AplStmtsEditStateOpts AplStmtsEditStateOpt { get; set; }
        /// <summary>
        /// The index origin of the row numbers the fork's line-number margin shows.
        /// </summary>
        public int axesIo { get; set; }
    }

    /// <summary>
    /// The editor's settings; the stand-in acts on CutCopyWholeLine and EnableVirtualSpace, and keeps the others for the
    /// parts of an editor it does not have (typing keys, drag and drop, links, input method, scrolling past the end).
    /// </summary>
    public class TextEditorOptions
    {
        public bool AllowScrollBelowDocument { get; set; }
        public bool ConvertTabsToSpaces { get; set; }
        public bool CutCopyWholeLine { get; set; } = true;
        public bool EnableEmailHyperlinks { get; set; } = true;
        public bool EnableHyperlinks { get; set; } = true;
        public bool EnableImeSupport { get; set; } = true;
        public bool EnableTextDragDrop { get; set; } = true;
        public bool EnableVirtualSpace { get; set; }
        public int IndentationSize { get; set; } = 4;
    }

    /// <summary>
    /// A position in the text view: line and column from 1, and the visual column from 0 (-1 when not known), which
    /// may lie past the line's end in virtual space.
    /// </summary>
    public record struct TextViewPosition(int Line, int Column)
    {
        public int VisualColumn { get; set; } = -1;

        public TextLocation Location => new TextLocation(Line, Column);
    }

    /// <summary>
    /// The fork's editor commands: moving between the keywords of a control structure, outlining regions and matching
    /// glyphs. A text area binds each without a handler; the host supplies the handlers.
    /// </summary>
    public static class AvalonEditCommands
    {
        public static readonly RoutedCommand ControlStructureBottomKeywordCurrentCommand = new RoutedCommand(nameof(ControlStructureBottomKeywordCurrentCommand), typeof(TextArea));
        public static readonly RoutedCommand ControlStructureDownToNextCmd = new RoutedCommand(nameof(ControlStructureDownToNextCmd), typeof(TextArea));
        public static readonly RoutedCommand ControlStructureNextKeywordCurrentCmd = new RoutedCommand(nameof(ControlStructureNextKeywordCurrentCmd), typeof(TextArea));
        public static readonly RoutedCommand ControlStructurePreviousKeywordCurrentCmd = new RoutedCommand(nameof(ControlStructurePreviousKeywordCurrentCmd), typeof(TextArea));
        public static readonly RoutedCommand ControlStructureTopKeywordCurrentCmd = new RoutedCommand(nameof(ControlStructureTopKeywordCurrentCmd), typeof(TextArea));
        public static readonly RoutedCommand ControlStructureUpToPreviousCmd = new RoutedCommand(nameof(ControlStructureUpToPreviousCmd), typeof(TextArea));
        public static readonly RoutedCommand MatchAndTagGlyphsCmd = new RoutedCommand(nameof(MatchAndTagGlyphsCmd), typeof(TextArea));
        public static readonly RoutedCommand MatchGlyphsCmd = new RoutedCommand(nameof(MatchGlyphsCmd), typeof(TextArea));
        public static readonly RoutedCommand OutliningCollapseAllRegionCmd = new RoutedCommand(nameof(OutliningCollapseAllRegionCmd), typeof(TextArea));
        public static readonly RoutedCommand OutliningCollapseCurrentRegionCmd = new RoutedCommand(nameof(OutliningCollapseCurrentRegionCmd), typeof(TextArea));
        public static readonly RoutedCommand OutliningExpandAllRegionCmd = new RoutedCommand(nameof(OutliningExpandAllRegionCmd), typeof(TextArea));
        public static readonly RoutedCommand OutliningExpandCurrentRegionCmd = new RoutedCommand(nameof(OutliningExpandCurrentRegionCmd), typeof(TextArea));
        public static readonly RoutedCommand OutliningToggleAllRegionCmd = new RoutedCommand(nameof(OutliningToggleAllRegionCmd), typeof(TextArea));
        public static readonly RoutedCommand OutliningToggleCurrentRegionCmd = new RoutedCommand(nameof(OutliningToggleCurrentRegionCmd), typeof(TextArea));

        internal static readonly RoutedCommand[] All =
        {
            ControlStructureBottomKeywordCurrentCommand, ControlStructureDownToNextCmd, ControlStructureNextKeywordCurrentCmd,
            ControlStructurePreviousKeywordCurrentCmd, ControlStructureTopKeywordCurrentCmd, ControlStructureUpToPreviousCmd,
            MatchAndTagGlyphsCmd, MatchGlyphsCmd, OutliningCollapseAllRegionCmd, OutliningCollapseCurrentRegionCmd,
            OutliningExpandAllRegionCmd, OutliningExpandCurrentRegionCmd, OutliningToggleAllRegionCmd, OutliningToggleCurrentRegionCmd,
        };
    }

    /// <summary>
    /// One row of a side-by-side comparison of an original and an edited text: the zero-based line on each side (-1
    /// where that side has none), how the line changed, its character diffs, and the text lengths that size the row.
    /// </summary>
    public class AplCodeCompare
    {
        /// <summary>
        /// Modified is the renderer's name for Changed; the editors name None Unchanged, Inserted Added and Changed Replace.
        /// </summary>
        public enum AplAEDocLineChangeType { None, Changed, Inserted, Deleted, Modified = Changed, Unchanged = None, Added = Inserted, Replace = Changed }

        public int OriginalLineNumber { get; set; }
        public int ModifiedLineNumber { get; set; }
        public AplAEDocLineChangeType AplAEDocLineChange { get; set; }
        public List<TxtDiff> TxtDiffs { get; set; }
        public int OriginalLineTextLength { get; set; }
        public int EditedLineTextLength { get; set; }
        /// <summary>
        /// Rows the taller side of the row takes, as of the last UpdateMaxTextLines.
        /// </summary>
        public int MaxTextLines { get; private set; }

        /// <summary>
        /// The stand-in editor does not wrap lines, so a side with text takes one row and an empty side none.
        /// </summary>
        public void UpdateMaxTextLines() => MaxTextLines = OriginalLineTextLength > 0 || EditedLineTextLength > 0 ? 1 : 0;
    }
}
