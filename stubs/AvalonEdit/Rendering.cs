// Stand-in for the AvalonEdit text-editor library (not served), written from its callers: the text view and its visual
// lines are plain shells (the stand-in lays out no text), with the placeholder-row counts that the code-compare fork adds.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.TextFormatting;
using ICSharpCode.AvalonEdit.Document;

namespace ICSharpCode.AvalonEdit.Rendering
{
    public class TextView : FrameworkElement
    {
        /// <summary>
        /// The lines laid out for the visible area; the stand-in lays out none.
        /// </summary>
        public ReadOnlyCollection<VisualLine> VisualLines { get; } = new List<VisualLine>().AsReadOnly();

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

        public int VisualLength => LastDocumentLine.EndOffset - FirstDocumentLine.Offset;

        /// <summary>
        /// One more column than the text when the line ends in a delimiter, for the end-of-line marker.
        /// </summary>
        public int VisualLengthWithEndOfLineMarker => VisualLength + (LastDocumentLine.TotalLength > LastDocumentLine.Length ? 1 : 0);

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
