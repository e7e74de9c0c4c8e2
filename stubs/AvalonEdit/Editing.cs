// Stand-in for the AvalonEdit text-editor library (not served), written from its callers: the editing area is a plain
// WPF control holding its document, text view, caret, selection, left margins and command slots; caret and selection
// follow the document's changes, and typed text replaces the selection.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Rendering;

namespace ICSharpCode.AvalonEdit.Editing
{
    public class TextArea : Control
    {
        private TextDocument document;
        private Selection selection;

        public TextArea()
        {
            TextView = new TextView(this);
            Caret = new Caret(this);
            selection = new EmptySelection(this);
            LeftMargins.CollectionChanged += OnLeftMarginsChanged;
            // The fork's editor commands are bound here without handlers; a host puts its own binding in the slot.
            foreach (RoutedCommand command in AvalonEditCommands.All)
                CommandBindings.Add(new CommandBinding(command));
        }

        public TextDocument Document
        {
            get => document;
            set
            {
                if (document == value)
                    return;
                if (document != null)
                    document.Changed -= OnDocumentChanged;
                document = value;
                if (document != null)
                    document.Changed += OnDocumentChanged;
                TextView.Document = value;
                Follow(new EmptySelection(this), 0);
                DocumentChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        internal event EventHandler DocumentChanged;

        public TextView TextView { get; }
        public Caret Caret { get; }
        internal TextEditorOptions Options { get; set; } = new TextEditorOptions();
        /// <summary>
        /// The margins left of the text; an AbstractMargin among them is connected to the text view.
        /// </summary>
        public ObservableCollection<UIElement> LeftMargins { get; } = new ObservableCollection<UIElement>();
        public Brush SelectionBrush { get; set; }
        public Brush SelectionForeground { get; set; }
        public Pen SelectionBorder { get; set; }
        /// <summary>
        /// The index origin of the row numbers the fork's line-number margin shows.
        /// </summary>
        public int axesIo { get; set; }
        internal bool ReadOnly { get; set; }

        public Selection Selection
        {
            get => selection;
            set
            {
                ArgumentNullException.ThrowIfNull(value);
                if (value.TextArea != this)
                    throw new ArgumentException("The selection belongs to another text area.");
                if (value.Equals(selection))
                    return;
                selection = value;
                SelectionChanged?.Invoke(this, EventArgs.Empty);
                TextView.Redraw();
            }
        }

        public event EventHandler SelectionChanged;

        public void ClearSelection() => Selection = new EmptySelection(this);

        /// <summary>
        /// Text typed by the user: it replaces the selection (or goes in at the caret), unless the editor is read-only.
        /// </summary>
        public void PerformTextInput(string text)
        {
            if (!ReadOnly && Document != null && !string.IsNullOrEmpty(text))
                ReplaceSelectionWithText(text);
        }

        /// <summary>
        /// Each selected segment (or the caret) gets the text, as one undo step; the caret ends after the last text.
        /// </summary>
        internal void ReplaceSelectionWithText(string text)
        {
            List<ISegment> segments = Selection.IsEmpty ? new List<ISegment> { new SimpleSegment(Caret.Offset, 0) } : Selection.Segments.Cast<ISegment>().ToList();
            ClearSelection();
            Document.BeginUpdate();
            try
            {
                for (int i = segments.Count - 1; i >= 0; i--)
                {
                    Document.Replace(segments[i], text);
                    if (i == segments.Count - 1)
                        Caret.Offset = segments[i].Offset + text.Length;
                }
            }
            finally
            {
                Document.EndUpdate();
            }
        }

        private void OnDocumentChanged(object sender, DocumentChangeEventArgs e) => Follow(selection.UpdateOnDocumentChange(e), e.GetNewOffset(Caret.Offset));

        /// <summary>
        /// Selection and caret both move before either tells of it, so that neither handler sees the other one stale.
        /// </summary>
        private void Follow(Selection next, int caretOffset)
        {
            Selection previous = selection;
            selection = next;
            Caret.Offset = caretOffset;
            if (!next.Equals(previous))
            {
                SelectionChanged?.Invoke(this, EventArgs.Empty);
                TextView.Redraw();
            }
        }

        private void OnLeftMarginsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (AbstractMargin margin in e.OldItems?.OfType<AbstractMargin>() ?? Enumerable.Empty<AbstractMargin>())
                margin.TextView = null;
            foreach (AbstractMargin margin in e.NewItems?.OfType<AbstractMargin>() ?? Enumerable.Empty<AbstractMargin>())
                margin.TextView = TextView;
        }
    }

    /// <summary>
    /// The insertion point of a text area, an offset in its document; line and column count from 1, and a visual column
    /// (from 0) equals the column less one, since the stand-in shows the text as it is.
    /// </summary>
    public sealed class Caret
    {
        private readonly TextArea textArea;
        private int offset;

        internal Caret(TextArea textArea) { this.textArea = textArea; }

        public event EventHandler PositionChanged;

        /// <summary>
        /// Set outside the document, it is taken to the nearer end.
        /// </summary>
        public int Offset
        {
            get => offset;
            set
            {
                int next = Math.Clamp(value, 0, textArea.Document?.TextLength ?? 0);
                if (next == offset)
                    return;
                offset = next;
                PositionChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        internal TextLocation Location => textArea.Document?.GetLocation(offset) ?? new TextLocation(1, 1);
        public int Line => Location.Line;

        public int Column
        {
            get => Location.Column;
            set => Offset = textArea.Document.GetOffset(new TextLocation(Line, value));
        }

        public int VisualColumn => Column - 1;

        public TextViewPosition Position
        {
            get => new TextViewPosition(Line, Column) { VisualColumn = VisualColumn };
            set => Offset = textArea.Document.GetOffset(value.Location);
        }

        /// <summary>
        /// Scrolls the text view so that the caret is in sight.
        /// </summary>
        public void BringCaretToView() => textArea.TextView.MakeVisible(Line, VisualColumn);
    }

    /// <summary>
    /// What is selected in a text area: one range of offsets, a rectangle of columns over several lines, or nothing.
    /// Positions count lines and columns from 1; StartPosition is where the selection began, EndPosition its active end.
    /// </summary>
    public abstract class Selection
    {
        protected Selection(TextArea textArea) { TextArea = textArea; }

        internal TextArea TextArea { get; }
        public abstract IEnumerable<SelectionSegment> Segments { get; }
        public abstract TextViewPosition StartPosition { get; }
        public abstract TextViewPosition EndPosition { get; }
        public virtual bool IsMultiline => StartPosition.Line != EndPosition.Line;
        public bool IsEmpty => Length == 0;

        /// <summary>
        /// The length from the first segment's start to the last one's end.
        /// </summary>
        public int Length => Segments.Any() ? Segments.Last().EndOffset - Segments.First().StartOffset : 0;

        /// <summary>
        /// Whether the selection may reach past the end of a line: as the editor's options say, always for a rectangle.
        /// </summary>
        public virtual bool EnableVirtualSpace => TextArea.Options.EnableVirtualSpace;

        /// <summary>
        /// The selected text; a rectangle's rows are joined by new lines.
        /// </summary>
        public string GetText() => string.Join(Environment.NewLine, Segments.Select(s => TextArea.Document.GetText(s)));

        /// <summary>
        /// A simple selection between two offsets, or an empty one when they are equal.
        /// </summary>
        public static Selection Create(TextArea textArea, int startOffset, int endOffset) =>
            startOffset == endOffset ? new EmptySelection(textArea) : new SimpleSelection(textArea, startOffset, endOffset);

        internal abstract Selection UpdateOnDocumentChange(DocumentChangeEventArgs e);
    }

    internal sealed class EmptySelection : Selection
    {
        public EmptySelection(TextArea textArea) : base(textArea) { }

        public override IEnumerable<SelectionSegment> Segments => Array.Empty<SelectionSegment>();
        public override TextViewPosition StartPosition => TextArea.Caret.Position;
        public override TextViewPosition EndPosition => TextArea.Caret.Position;
        public override bool IsMultiline => false;

        internal override Selection UpdateOnDocumentChange(DocumentChangeEventArgs e) => this;

        public override bool Equals(object obj) => obj is EmptySelection other && other.TextArea == TextArea;

        public override int GetHashCode() => TextArea.GetHashCode();
    }

    internal sealed class SimpleSelection : Selection
    {
        private readonly int start, end;

        public SimpleSelection(TextArea textArea, int start, int end) : base(textArea) { (this.start, this.end) = (start, end); }

        public override IEnumerable<SelectionSegment> Segments => new[] { new SelectionSegment(Math.Min(start, end), -1, Math.Max(start, end), -1) };
        public override TextViewPosition StartPosition => Position(start);
        public override TextViewPosition EndPosition => Position(end);

        private TextViewPosition Position(int offset)
        {
            TextLocation location = TextArea.Document.GetLocation(offset);
            return new TextViewPosition(location.Line, location.Column) { VisualColumn = location.Column - 1 };
        }

        internal override Selection UpdateOnDocumentChange(DocumentChangeEventArgs e) => Create(TextArea, e.GetNewOffset(start), e.GetNewOffset(end));

        public override bool Equals(object obj) => obj is SimpleSelection other && other.TextArea == TextArea && other.start == start && other.end == end;

        public override int GetHashCode() => HashCode.Combine(TextArea, start, end);
    }

    /// <summary>
    /// The columns between two visual columns on each line between two positions; on a line too short for them the
    /// segment ends at the line's end while keeping the visual columns.
    /// </summary>
    public sealed class RectangleSelection : Selection
    {
        private readonly TextViewPosition start, end;
        // Each corner as the offset it lies on in the document when made, and how far it reaches past the line's end.
        private readonly (int offset, int beyond) startCorner, endCorner;

        public RectangleSelection(TextArea textArea, TextViewPosition start, TextViewPosition end) : base(textArea)
        {
            (this.start, startCorner) = Corner(start);
            (this.end, endCorner) = Corner(end);
        }

        private (TextViewPosition, (int, int)) Corner(TextViewPosition position)
        {
            if (position.VisualColumn < 0)
                position.VisualColumn = position.Column - 1;
            DocumentLine line = TextArea.Document.GetLineByNumber(position.Line);
            return (position, (line.Offset + Math.Min(position.VisualColumn, line.Length), Math.Max(0, position.VisualColumn - line.Length)));
        }

        public override TextViewPosition StartPosition => start;
        public override TextViewPosition EndPosition => end;
        public override bool EnableVirtualSpace => true;

        public override IEnumerable<SelectionSegment> Segments
        {
            get
            {
                int left = Math.Min(start.VisualColumn, end.VisualColumn), right = Math.Max(start.VisualColumn, end.VisualColumn);
                for (int n = Math.Min(start.Line, end.Line); n <= Math.Max(start.Line, end.Line); n++)
                {
                    DocumentLine line = TextArea.Document.GetLineByNumber(n);
                    yield return new SelectionSegment(line.Offset + Math.Min(left, line.Length), left, line.Offset + Math.Min(right, line.Length), right);
                }
            }
        }

        /// <summary>
        /// The corners follow the change as offsets, keeping how far they reach past their lines' ends.
        /// </summary>
        internal override Selection UpdateOnDocumentChange(DocumentChangeEventArgs e) =>
            new RectangleSelection(TextArea, Move(startCorner, e), Move(endCorner, e));

        private TextViewPosition Move((int offset, int beyond) corner, DocumentChangeEventArgs e)
        {
            TextLocation moved = TextArea.Document.GetLocation(e.GetNewOffset(corner.offset));
            return new TextViewPosition(moved.Line, moved.Column) { VisualColumn = moved.Column - 1 + corner.beyond };
        }

        public override bool Equals(object obj) => obj is RectangleSelection other && other.TextArea == TextArea && other.start == start && other.end == end;

        public override int GetHashCode() => HashCode.Combine(TextArea, start, end);
    }

    /// <summary>
    /// A selected range of offsets; a visual column of -1 means the selection ends on text, not in virtual space.
    /// </summary>
    public class SelectionSegment : ISegment
    {
        public SelectionSegment(int startOffset, int startVisualColumn, int endOffset, int endVisualColumn)
        {
            StartOffset = startOffset;
            StartVisualColumn = startVisualColumn;
            EndOffset = endOffset;
            EndVisualColumn = endVisualColumn;
        }

        public int StartOffset { get; }
        public int EndOffset { get; }
        public int StartVisualColumn { get; }
        public int EndVisualColumn { get; }
        public int Length => EndOffset - StartOffset;
        int ISegment.Offset => StartOffset;
    }

    /// <summary>
    /// A margin left of the text, connected to the text view when added to a text area's LeftMargins.
    /// </summary>
    public abstract class AbstractMargin : FrameworkElement
    {
        private TextView textView;

        public TextView TextView
        {
            get => textView;
            internal set
            {
                TextView old = textView;
                textView = value;
                if (old != value)
                    OnTextViewChanged(old, value);
            }
        }

        public TextDocument Document => textView?.Document;

        protected virtual void OnTextViewChanged(TextView oldTextView, TextView newTextView) { }
    }
}
