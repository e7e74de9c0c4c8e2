// Stand-in for the AvalonEdit text-editor library (not served), written from its callers: the text view and its visual
// lines are plain shells (the stand-in lays out no text; scrolling and positions follow from the line height), with the
// placeholder-row counts and the line-number flag that the fork adds.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.TextFormatting;
using System.Windows.Threading;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Editing;

namespace ICSharpCode.AvalonEdit.Rendering
{
    /// <summary>
    /// The view of a text area's document. It lays out no text, so it has no visual lines; positions follow from the
    /// line height and the width of a space in its font, as in a view of unwrapped, unfolded monospaced lines.
    /// </summary>
    public class TextView : FrameworkElement
    {
        private readonly TextArea textArea;

        internal TextView(TextArea textArea) { this.textArea = textArea; }

        public TextDocument Document { get; internal set; }

        public IList<IVisualLineTransformer> LineTransformers { get; } = new List<IVisualLineTransformer>();
        public IList<IBackgroundRenderer> BackgroundRenderers { get; } = new List<IBackgroundRenderer>();

        /// <summary>
        /// The lines laid out for the visible area; the stand-in lays out none.
        /// </summary>
        public ReadOnlyCollection<VisualLine> VisualLines { get; } = new List<VisualLine>().AsReadOnly();

        /// <summary>
        /// VisualLines may be read: the stand-in's (empty) collection always may.
        /// </summary>
        public bool VisualLinesValid => true;

        public event EventHandler VisualLinesChanged;

        /// <summary>
        /// The services of the text area the view belongs to: the area itself, its document, the view.
        /// </summary>
        public object GetService(Type serviceType) =>
            new object[] { textArea, Document, this }.FirstOrDefault(service => serviceType.IsInstanceOfType(service));

        /// <summary>
        /// Lays the lines out anew (the stand-in has none to lay out) and draws again.
        /// </summary>
        public void Redraw()
        {
            InvalidateVisual();
            VisualLinesChanged?.Invoke(this, EventArgs.Empty);
        }

        public void Redraw(int offset, int length, DispatcherPriority redrawPriority) => Dispatcher.BeginInvoke(redrawPriority, new Action(Redraw));

        public Vector ScrollOffset { get; private set; }
        public double VerticalOffset => ScrollOffset.Y;
        internal double HorizontalOffset => ScrollOffset.X;
        public event EventHandler ScrollOffsetChanged;

        internal void SetScrollOffset(Vector offset)
        {
            offset = new Vector(Math.Max(0, offset.X), Math.Max(0, offset.Y));
            if (offset == ScrollOffset)
                return;
            ScrollOffset = offset;
            ScrollOffsetChanged?.Invoke(this, EventArgs.Empty);
            Redraw();
        }

        /// <summary>
        /// Scrolls the least that brings the line (from 1) and, when not negative, the visual column into sight.
        /// </summary>
        internal void MakeVisible(int line, int visualColumn)
        {
            Point top = GetVisualPosition(new TextViewPosition(line, 1) { VisualColumn = Math.Max(0, visualColumn) }, VisualYPosition.TextTop);
            double x = visualColumn < 0 || (top.X >= HorizontalOffset && top.X + WideSpaceWidth <= HorizontalOffset + ActualWidth) ? HorizontalOffset : top.X - ActualWidth / 2;
            double y = top.Y < VerticalOffset ? top.Y : top.Y + DefaultLineHeight > VerticalOffset + ActualHeight ? top.Y + DefaultLineHeight - ActualHeight : VerticalOffset;
            SetScrollOffset(new Vector(x, y));
        }

        /// <summary>
        /// The document line shown at a height (from the top of the document), the last one below the text.
        /// </summary>
        public DocumentLine GetDocumentLineByVisualTop(double visualTop) =>
            Document.GetLineByNumber(Math.Clamp((int)(visualTop / DefaultLineHeight) + 1, 1, Document.LineCount));

        /// <summary>
        /// The laid-out line at a height (from the top of the document), or null when none is laid out there.
        /// </summary>
        public VisualLine GetVisualLineFromVisualTop(double visualTop) =>
            VisualLines.FirstOrDefault(line => line.VisualTop <= visualTop && visualTop < line.VisualTop + line.Height);

        /// <summary>
        /// A position in document coordinates: the visual column (or the column less one) times a space's width across,
        /// the line's top or bottom down.
        /// </summary>
        public Point GetVisualPosition(TextViewPosition position, VisualYPosition yPositionMode)
        {
            double top = (position.Line - 1) * DefaultLineHeight;
            return new Point((position.VisualColumn >= 0 ? position.VisualColumn : position.Column - 1) * WideSpaceWidth,
                yPositionMode == VisualYPosition.LineBottom ? top + DefaultLineHeight : top);
        }

        /// <summary>
        /// The visual line showing the document line, or null when it is not laid out.
        /// </summary>
        public VisualLine GetVisualLine(int documentLineNumber)
        {
            foreach (VisualLine line in VisualLines)
                if (line.FirstDocumentLine.LineNumber <= documentLineNumber && documentLineNumber <= line.LastDocumentLine.LineNumber)
                    return line;
            return null;
        }

        public double DefaultLineHeight => Math.Ceiling(TextBlock.GetFontSize(this) * TextBlock.GetFontFamily(this).LineSpacing);

        internal double WideSpaceWidth => new FormattedText(" ", CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
            new Typeface(TextBlock.GetFontFamily(this), FontStyles.Normal, FontWeights.Normal, FontStretches.Normal),
            TextBlock.GetFontSize(this), Brushes.Black, 1.0).WidthIncludingTrailingWhitespace;

        /// <summary>
        /// Placeholder rows below the line being laid out, which keep a code comparison's two views aligned.
        /// </summary>
        public int NumImaginaryLines { get; set; }
        /// <summary>
        /// Placeholder rows above the first document line.
        /// </summary>
        public int NumImaginaryLinesPriorToFirstLine { get; set; }
        /// <summary>
        /// Rows the line being laid out takes to match the taller side of the comparison; 0 when unset.
        /// </summary>
        public int MaxTextLines { get; set; }
        /// <summary>
        /// Whether the fork's line-number margin shows the caret's line number in reversed colours.
        /// </summary>
        public bool APL64ReverseColorLineNumber { get; set; }
    }

    /// <summary>
    /// One or more document lines (folded together) as laid out: a visual column is a position in the shown text. The
    /// stand-in's elements show the text as it is, so a visual column equals the offset from the first line's start.
    /// </summary>
    public class VisualLine
    {
        public DocumentLine FirstDocumentLine { get; internal set; }
        public DocumentLine LastDocumentLine { get; internal set; }
        public ReadOnlyCollection<VisualLineElement> Elements { get; internal set; } = new List<VisualLineElement>().AsReadOnly();
        /// <summary>
        /// The wrapped rows of the line.
        /// </summary>
        public ReadOnlyCollection<TextLine> TextLines { get; internal set; } = new List<TextLine>().AsReadOnly();
        internal double VisualTop { get; set; }
        public bool IsDisposed { get; internal set; }

        public int NumImaginaryLines { get; set; }
        public int NumImaginaryLinesPriorToFirstLine { get; set; }
        public int MaxTextLines { get; set; }

        public int StartOffset => FirstDocumentLine.Offset;
        public int VisualLength => LastDocumentLine.EndOffset - FirstDocumentLine.Offset;

        /// <summary>
        /// One more column than the text when the line ends in a delimiter, for the end-of-line marker.
        /// </summary>
        public int VisualLengthWithEndOfLineMarker => VisualLength + (LastDocumentLine.TotalLength > LastDocumentLine.Length ? 1 : 0);

        public TextDocument Document { get; internal set; }
        internal double Height => TextLines.Sum(row => row.Height);

        public int GetVisualColumn(int relativeTextOffset) => relativeTextOffset;

        /// <summary>
        /// The visual column for a position given by both offset and column: the column wins while it lies on the
        /// offset (or past the text's end at it), the offset otherwise; past the text only when virtual space is allowed.
        /// </summary>
        public int ValidateVisualColumn(int offset, int visualColumn, bool allowVirtualSpace)
        {
            int relativeOffset = offset - FirstDocumentLine.Offset;
            if (visualColumn < 0)
                return GetVisualColumn(relativeOffset);
            if (Math.Min(visualColumn, VisualLength) != GetVisualColumn(relativeOffset))
                return GetVisualColumn(relativeOffset);
            if (visualColumn > VisualLength && !allowVirtualSpace)
                return VisualLength;
            return visualColumn;
        }

        /// <summary>
        /// The offset from the first line's start that a visual column shows.
        /// </summary>
        public int GetRelativeOffset(int visualColumn) => visualColumn;

        /// <summary>
        /// The wrapped row at a height (from the top of the document); the last row below the line.
        /// </summary>
        public TextLine GetTextLineByVisualYPosition(double visualTop)
        {
            double y = VisualTop;
            foreach (TextLine row in TextLines)
            {
                y += row.Height;
                if (visualTop < y)
                    return row;
            }
            return TextLines[^1];
        }

        public int GetTextLineVisualStartColumn(TextLine textLine) => TextLines.TakeWhile(row => row != textLine).Sum(row => row.Length);

        /// <summary>
        /// The top or bottom of a wrapped row, from the top of the document.
        /// </summary>
        public double GetTextLineVisualYPosition(TextLine textLine, VisualYPosition yPositionMode)
        {
            double top = VisualTop + TextLines.TakeWhile(row => row != textLine).Sum(row => row.Height);
            return yPositionMode == VisualYPosition.LineBottom ? top + textLine.Height : top;
        }

        /// <summary>
        /// The position nearest a point (in document coordinates): the caret stop closest to it, or with
        /// GetTextViewPositionFloor the character under it. The stand-in's rows hold their text only, so a point past
        /// the text gives the line's end, with or without virtual space.
        /// </summary>
        public TextViewPosition GetTextViewPosition(Point visualPosition, bool allowVirtualSpace) => GetPosition(visualPosition, false);

        public TextViewPosition GetTextViewPositionFloor(Point visualPosition, bool allowVirtualSpace) => GetPosition(visualPosition, true);

        private TextViewPosition GetPosition(Point point, bool floor)
        {
            TextLine row = GetTextLineByVisualYPosition(point.Y);
            CharacterHit hit = row.GetCharacterHitFromDistance(point.X);
            int column = Math.Min(GetTextLineVisualStartColumn(row) + hit.FirstCharacterIndex + (floor ? 0 : hit.TrailingLength), VisualLength);
            TextLocation location = Document.GetLocation(FirstDocumentLine.Offset + GetRelativeOffset(column));
            return new TextViewPosition(location.Line, location.Column) { VisualColumn = column };
        }
    }

    /// <summary>
    /// A run of a visual line, from VisualColumn for VisualLength columns, drawn with its run properties.
    /// </summary>
    public class VisualLineElement
    {
        public VisualLineElement(int visualColumn, int visualLength)
        {
            VisualColumn = visualColumn;
            VisualLength = visualLength;
        }

        public int VisualColumn { get; }
        public int VisualLength { get; }
        public VisualLineElementTextRunProperties TextRunProperties { get; } = new VisualLineElementTextRunProperties();
    }

    public class VisualLineElementTextRunProperties
    {
        public Brush ForegroundBrush { get; private set; }
        public Brush BackgroundBrush { get; private set; }

        public void SetForegroundBrush(Brush foregroundBrush) => ForegroundBrush = foregroundBrush;

        public void SetBackgroundBrush(Brush backgroundBrush) => BackgroundBrush = backgroundBrush;
    }

    public interface ITextRunConstructionContext
    {
        TextDocument Document { get; }
        TextView TextView { get; }
        VisualLine VisualLine { get; }
    }

    /// <summary>
    /// Changes the elements of a visual line while it is built.
    /// </summary>
    public interface IVisualLineTransformer
    {
        void Transform(ITextRunConstructionContext context, IList<VisualLineElement> elements);
    }

    /// <summary>
    /// Colours a visual line one document line at a time, by offsets in the document.
    /// </summary>
    public abstract class DocumentColorizingTransformer : IVisualLineTransformer
    {
        private IList<VisualLineElement> currentElements;
        private int firstLineStart;

        protected ITextRunConstructionContext CurrentContext { get; private set; }

        public void Transform(ITextRunConstructionContext context, IList<VisualLineElement> elements)
        {
            currentElements = elements;
            CurrentContext = context;
            try
            {
                Colorize(context);
            }
            finally
            {
                currentElements = null;
                CurrentContext = null;
            }
        }

        protected virtual void Colorize(ITextRunConstructionContext context)
        {
            firstLineStart = context.VisualLine.FirstDocumentLine.Offset;
            for (int n = context.VisualLine.FirstDocumentLine.LineNumber; n <= context.VisualLine.LastDocumentLine.LineNumber; n++)
                ColorizeLine(context.Document.GetLineByNumber(n));
        }

        protected abstract void ColorizeLine(DocumentLine line);

        /// <summary>
        /// Applies the action to the part of the line between two document offsets.
        /// </summary>
        protected void ChangeLinePart(int startOffset, int endOffset, Action<VisualLineElement> action)
        {
            VisualLine line = CurrentContext.VisualLine;
            ChangeVisualElements(line.GetVisualColumn(startOffset - firstLineStart), line.GetVisualColumn(endOffset - firstLineStart), action);
        }

        /// <summary>
        /// Applies the action to each element overlapping the columns; the stand-in changes such an element whole
        /// rather than splitting it at the range's ends.
        /// </summary>
        protected void ChangeVisualElements(int visualStartColumn, int visualEndColumn, Action<VisualLineElement> action)
        {
            foreach (VisualLineElement element in currentElements)
                if (element.VisualColumn < visualEndColumn && element.VisualColumn + element.VisualLength > visualStartColumn)
                    action(element);
        }
    }

    public enum KnownLayer
    {
        Background
    }

    /// <summary>
    /// Which height of a row a position names.
    /// </summary>
    public enum VisualYPosition
    {
        TextTop,
        LineBottom
    }

    /// <summary>
    /// Draws on a layer of the text view before its text.
    /// </summary>
    public interface IBackgroundRenderer
    {
        KnownLayer Layer { get; }
        void Draw(TextView textView, DrawingContext drawingContext);
    }

    public static class BackgroundGeometryBuilder
    {
        /// <summary>
        /// One rectangle per wrapped row that the visual columns cover, in the text view's coordinates.
        /// </summary>
        public static IEnumerable<Rect> GetRectsFromVisualSegment(TextView textView, VisualLine line, int startVisualColumn, int endVisualColumn)
        {
            double y = line.VisualTop;
            int rowStart = 0;
            foreach (TextLine row in line.TextLines)
            {
                int start = Math.Max(startVisualColumn, rowStart), end = Math.Min(endVisualColumn, rowStart + row.Length);
                if (start < end)
                    foreach (TextBounds bounds in row.GetTextBounds(start, end - start))
                        yield return new Rect(bounds.Rectangle.X, y, bounds.Rectangle.Width, row.Height);
                y += row.Height;
                rowStart += row.Length;
            }
        }
    }
}
