/*
 * Colors the lines of an AvalonEdit editor by passing the text of each non-empty document line to
 * a caller-supplied highlight delegate. That delegate can paint ranges back through the public
 * ChangeLinePart overloads while the line is being built. Colorize runs once per visual line. It
 * clears the error flag through a second delegate when the line has no elements, then lets the
 * base class call ColorizeLine for each document line. Last, it repaints any selected range with
 * the text area's selection brushes, so the selection stays visible over the delegate's colors.
 * The brush properties are shared state: ChangeLinePart writes them and the ApplyChanges callbacks
 * read them.
 */
using ICSharpCode.AvalonEdit;
using ICSharpCode.AvalonEdit.Rendering;
using System;
using System.Linq;
using ICSharpCode.AvalonEdit.Editing;
using System.Windows.Media;
using ICSharpCode.AvalonEdit.Document;
using static ICSharpCode.AvalonEdit.AplCodeCompare;
using System.Windows;
using System.Linq.Expressions;
using System.Security.Cryptography;


namespace AlbeTix.CodeCompareUtils.Controls.AvalonEditExtensions
{
    public class CompareCodeEditColorizerTransformer : DocumentColorizingTransformer
    {
        /// <summary>
        /// Receives the line number, the line's start and end document offsets (the end excludes
        /// the line delimiter) and the line text, and is called from ColorizeLine.
        /// </summary>
        public delegate void HighlightForegroundColorDelegateType(int linenumber, int offset, int endoffset, string text);


        /// <summary>
        /// Supplies the selection and its brushes; it stays null with the parameterless
        /// constructor, which turns off the selection repaint in Colorize.
        /// </summary>
        private TextArea _textArea;

        public CompareCodeEditColorizerTransformer()
        {
        }

        public CompareCodeEditColorizerTransformer(
            HighlightForegroundColorDelegateType hfcd,
            ToggleErrorFlagDelegateType tefd,
            TextArea ta)
        {
            if (ta == null)
            {
                // Both delegates may be null and are checked before each call, but a text area is
                // required here.
                throw new ArgumentNullException("textArea");
            }
            this.HighlightForegroundColorDelegate = hfcd;
            this.ToggleErrorFlagDelegate = tefd;
            _textArea = ta;
        }

        public HighlightForegroundColorDelegateType HighlightForegroundColorDelegate { get; set; }

        /// <summary>
        /// Called with false for a visual line that has no elements yet when Colorize starts.
        /// </summary>
        public delegate void ToggleErrorFlagDelegateType(int linenumber, bool error);
        public ToggleErrorFlagDelegateType ToggleErrorFlagDelegate { get; set; }

        /// <summary>
        /// Written by ChangeLinePart just before the base call applies the matching ApplyChanges
        /// callback, so they hold the brushes from the most recent call.
        /// </summary>
        public Brush ForegroundBrush { get; set; }
        public Brush BackgroundBrush { get; set; }
        public VisualLine VisLine { get; set; }
        /// <inheritdoc/>
        protected override void Colorize(ITextRunConstructionContext context)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            int lineStartOffset = context.VisualLine.FirstDocumentLine.Offset;
            // TotalLength includes the line delimiter, so the range covers the newline: a line at
            // offset 100 with 20 characters and CRLF gives 100 to 122.
            int lineEndOffset = context.VisualLine.LastDocumentLine.Offset + context.VisualLine.LastDocumentLine.TotalLength;
            VisLine = context.VisualLine;
            if (context.VisualLine.Elements.Count == 0)
            {
                DocumentLine textLine = context.VisualLine.FirstDocumentLine;
                if (ToggleErrorFlagDelegate != null)
                {
                    ToggleErrorFlagDelegate(textLine.LineNumber, false);
                }
            }
            // The base pass calls ColorizeLine once for each document line in this visual line;
            // the selection loop runs afterwards so its brushes override those set by the
            // highlight delegate.
            base.Colorize(context);

            if (_textArea != null && _textArea.Selection.Segments.Count() > 0)
            {
                foreach (SelectionSegment segment in _textArea.Selection.Segments)
                {
                    int selectionStart = segment.StartOffset;
                    // Segments that start at or after the line end, or end at or before the line
                    // start, do not touch this line.
                    if (selectionStart >= lineEndOffset)
                        continue;
                    int selectionEnd = segment.EndOffset;
                    if (selectionEnd <= lineStartOffset)
                        continue;

                    int segmentStart, segmentEnd;
                    if (selectionStart < lineStartOffset)
                    {
                        // A selection that began on an earlier line is painted from visual column
                        // 0.
                        segmentStart = 0;
                    }
                    else
                    {
                        segmentStart = context.VisualLine.ValidateVisualColumn(segment.StartOffset, segment.StartVisualColumn, _textArea.Selection.EnableVirtualSpace);
                    }
                    if (selectionEnd > lineEndOffset)
                    {
                        // With virtual space the selection can reach past the text, so its end is
                        // left open; otherwise it stops after the end-of-line marker.
                        if (_textArea.Selection.EnableVirtualSpace)
                            segmentEnd = int.MaxValue;
                        else
                            segmentEnd = context.VisualLine.VisualLengthWithEndOfLineMarker;
                    }
                    else
                    {
                        segmentEnd = context.VisualLine.ValidateVisualColumn(segment.EndOffset, segment.EndVisualColumn, _textArea.Selection.EnableVirtualSpace);
                    }
                    ChangeVisualElements(segmentStart, segmentEnd, (VisualLineElement element) =>
                        {
                            if (_textArea.SelectionBrush != null)
                                element.TextRunProperties.SetBackgroundBrush(_textArea.SelectionBrush);
                            if (_textArea.SelectionForeground != null)
                                element.TextRunProperties.SetForegroundBrush(_textArea.SelectionForeground);
                        });
                }
            }
        }

        /// <inheritdoc/>
        protected override void ColorizeLine(DocumentLine line)
        {
            // Deleted and empty lines skip the delegate, so the delegate never receives empty
            // text.
            if (!line.IsDeleted)
            {
                ITextRunConstructionContext context = CurrentContext;

                string superString = "";
                if (line.Length > 0)
                {
                    superString = context.Document.GetText(line.Offset, line.EndOffset - line.Offset);
                    if (HighlightForegroundColorDelegate != null)
                    {
                        // The base ChangeLinePart works on the line currently being colorized, so
                        // calls made from this delegate apply to this line and need offsets
                        // between line.Offset and line.EndOffset.
                        HighlightForegroundColorDelegate(line.LineNumber, line.Offset, line.EndOffset, superString);

                    }
                }

            }
        }

        /// <summary>
        /// Paints both the foreground and the background of the range offset to endoffset on the
        /// current line.
        /// </summary>
        public void ChangeLinePart(int offset, int endoffset, Brush foregroundBrush, Brush backgroundBrush)
        {
            ForegroundBrush = foregroundBrush;
            BackgroundBrush = backgroundBrush;
            ChangeLinePart(offset, endoffset, ApplyChanges);
        }

        private void ApplyChanges(VisualLineElement element)
        {

            element.TextRunProperties.SetForegroundBrush(ForegroundBrush);
            element.TextRunProperties.SetBackgroundBrush(BackgroundBrush);
        }

        /// <summary>
        /// Paints only one side: true sets the foreground and false the background; the other brush
        /// property keeps its earlier value but is not applied.
        /// </summary>
        public void ChangeLinePart(int offset, int endoffset, Brush bfBrush, Boolean isForegroundBrush)
        {
            if (isForegroundBrush)
            {
                ForegroundBrush = bfBrush;
                ChangeLinePart(offset, endoffset, ApplyChangesModifiedForeground);

            }
            else
            {
                BackgroundBrush = bfBrush;
                ChangeLinePart(offset, endoffset, ApplyChangesModifiedBackground);
            }
        }

        private void ApplyChangesModifiedBackground(VisualLineElement element)
        {
            element.TextRunProperties.SetBackgroundBrush(BackgroundBrush);
        }

        private void ApplyChangesModifiedForeground(VisualLineElement element)
        {
            element.TextRunProperties.SetForegroundBrush(ForegroundBrush);
        }

    }
}
