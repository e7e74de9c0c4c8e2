/*
 * Draws a debug-flag margin beside an AvalonEdit text view and reports left clicks on its lines.
 * MeasureOverride reads the inherited TextBlock font settings and works out one line's pixel
 * height, which OnRender then uses to size a gray band and a flag image for each visible line. The
 * image comes from AplFlags, indexed by zero-based document line. OnTextViewChanged subscribes to
 * VisualLinesChanged so the margin repaints on scrolling or edits, and it caches the TextArea that
 * the mouse handlers need. A left click captures the mouse, stores the zero-based line in
 * LineNumberClicked and raises MarginClickedEH; releasing the button ends the capture.
 */
using AlbeTix.EnumLib;
using BrideTo.Core;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Editing;
using ICSharpCode.AvalonEdit.Rendering;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.TextFormatting;

namespace AlbeTix.APL64WpfSession
{
    public class AplFlagMargin : AbstractMargin
    {
        /// <summary>
        /// Width the margin reports in MeasureOverride; OnRender also derives both rectangle widths
        /// from it.
        /// </summary>
        private const int marginx = 19;
        private const int marginy = 15;
        /// <summary>
        /// Set only in MeasureOverride, as the rounded-up height of the text "99", so it is zero
        /// until the first measure pass.
        /// </summary>
        private double renderHeight; // height of a line         
        /// <summary>
        /// Comes from the text view's services and is null whenever no text view is attached; the
        /// mouse-down handler does nothing while it is null.
        /// </summary>
        private TextArea textArea;
        protected Typeface typeface;
        protected double emSize;
        /// <summary>
        /// Anchored to the document so its offsets follow edits while the mouse is captured; set on
        /// mouse down and cleared on mouse up.
        /// </summary>
        private AnchorSegment selectionStart;
        /// <summary>
        /// True only between a captured mouse down and the matching mouse up.
        /// </summary>
        private bool selecting;

        /// <summary>
        /// Keeps the caller's list itself, so entries the caller changes later show up on the next
        /// render.
        /// </summary>
        public AplFlagMargin(List<DebugFlags> debugflags, AlbeTix.EnumLib.Enums.AplStmtsEditStateOpts editState)
        {
            this.AplFlags = debugflags;
            this.AplDebugImageMarginEditState = editState;
        }

        static AplFlagMargin()
        {
            // Makes WPF look up a style keyed to this type rather than inheriting the base
            // margin's default style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(AplFlagMargin), new FrameworkPropertyMetadata(typeof(AplFlagMargin)));
        }

        /// <summary>
        /// Entry i is the flag for document line i+1; a null or empty list makes OnRender draw
        /// nothing.
        /// </summary>
        public List<DebugFlags> AplFlags { get; set; }

        public int LineNumberClicked { get; set; }
        private Enums.AplStmtsEditStateOpts AplDebugImageMarginEditState { get; set; }

        /// <summary>
        /// Reports a hit for every point in bounds, so clicks reach the mouse handlers even where
        /// nothing is painted.
        /// </summary>
        protected override HitTestResult HitTestCore(PointHitTestParameters hitTestParameters)
        {
            return new PointHitTestResult(this, hitTestParameters.HitPoint);
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            this.emSize    = (double)this.GetValue(TextBlock.FontSizeProperty);
            this.typeface  = new Typeface((FontFamily)this.GetValue(TextBlock.FontFamilyProperty),
                                          (FontStyle)this.GetValue(TextBlock.FontStyleProperty),
                                          (FontWeight)this.GetValue(TextBlock.FontWeightProperty),
                                          (FontStretch)this.GetValue(TextBlock.FontStretchProperty));

            // The height of two digits in the current font is rounded up, for example 15.96
            // becomes 16, so the rectangles keep whole-pixel heights.
            this.renderHeight = Math.Ceiling(new FormattedText(new string('9', 2), 
                                             CultureInfo.CurrentCulture,  FlowDirection.LeftToRight, this.typeface, this.emSize,
                                             (Brush)this.GetValue(TextBlock.ForegroundProperty),  VisualTreeHelper.GetDpi(this).PixelsPerDip).Height);
            // Fixed width and zero height, so the margin takes its height from the layout rather
            // than from its content.
            return new Size(marginx, 0);
        }

        /// <summary>
        /// Raised only on a captured left click on a line that has an AplFlags entry; the sender is
        /// this margin and the arguments are the mouse-button args.
        /// </summary>
        public event EventHandler MarginClickedEH;

        protected override void OnTextViewChanged(TextView oldTextView, TextView newTextView)
        {
            // Unhooking the old view first stops a replaced view from still triggering repaints of
            // this margin.
            if (oldTextView != null)
                oldTextView.VisualLinesChanged            -= new EventHandler(TextViewVisualLinesChanged);
            base.OnTextViewChanged(oldTextView, newTextView);
            if (newTextView != null)
            {
                newTextView.VisualLinesChanged            += new EventHandler(TextViewVisualLinesChanged);
                this.textArea                              = newTextView.GetService(typeof(TextArea)) as TextArea;
            }
            else
                this.textArea                              = null;
            this.InvalidateVisual();
        }

        void TextViewVisualLinesChanged(object sender, EventArgs e)
        {
            this.InvalidateVisual();
        }

        /// <summary>
        /// Maps the mouse's vertical position to the document segment of the wrapped text row under
        /// it, or returns SimpleSegment.Invalid when no visual line lies there.
        /// </summary>
        SimpleSegment GetTextLineSegment(MouseEventArgs e)
        {
            Point p                                       = e.GetPosition(this.TextView);
            p.X                                           = 0;
            // Clamping to the view's height makes a pointer above or below the editor resolve to
            // the first or last visible row.
            p.Y                                           = Math.Max(Math.Min(p.Y, this.TextView.ActualHeight), 0);
            // Adding the scroll offset turns view coordinates into document visual coordinates,
            // which GetVisualLineFromVisualTop expects.
            p.Y                                          += this.TextView.VerticalOffset;

            VisualLine visualLine = this.TextView.GetVisualLineFromVisualTop(p.Y);
            if (visualLine == null)
                return SimpleSegment.Invalid;

            TextLine textLine                             = visualLine.GetTextLineByVisualYPosition(p.Y);
            int start                                     = visualLine.GetTextLineVisualStartColumn(textLine);
            int end                                       = start + textLine.Length;

            var lineStartOffset                           = visualLine.FirstDocumentLine.Offset;
            // Visual columns are turned into document offsets relative to the visual line's first
            // document line.
            var startOffset                               = visualLine.GetRelativeOffset(start) + lineStartOffset;
            var endOffset                                 = visualLine.GetRelativeOffset(end) + lineStartOffset;

            if (endOffset == visualLine.LastDocumentLine.Offset + visualLine.LastDocumentLine.Length)
            {
                // should keep lastDocumentLine's Delimiter
                endOffset                                += visualLine.LastDocumentLine.DelimiterLength;
            }


            // Example: a 10-character last row at offset 20 with a two-character line break gives
            // endOffset 32 and a segment of offset 20, length 12.
            return new SimpleSegment(startOffset, endOffset - startOffset);
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            // Nothing happens if another handler already took the click or the margin is not
            // attached to a view and text area.
            if (!e.Handled && this.TextView != null && this.textArea != null)
            {
                e.Handled                                 = true;
                this.textArea.Focus();

                SimpleSegment currentSeg                  = this.GetTextLineSegment(e);
                // The event is already marked handled at this point, so a click below the last
                // line is swallowed without any effect.
                if (currentSeg == SimpleSegment.Invalid)
                    return;

                if (this.CaptureMouse())
                {
                    this.selecting                        = true;
                    this.selectionStart                   = new AnchorSegment(this.Document, currentSeg.Offset, currentSeg.Length);
                    // Document line numbers are 1-based, so one is subtracted to match the
                    // AplFlags indexing.
                    this.LineNumberClicked                = this.TextView.Document.GetLineByOffset(this.selectionStart.Offset).LineNumber - 1;
                    // This bound check means handlers can index AplFlags with LineNumberClicked
                    // without going out of range.
                    if (this.LineNumberClicked < this.AplFlags.Count)
                        this.MarginClickedEH?.Invoke(this, e);
                    // Forces a repaint of the text area's first left margin so it reflects the new
                    // click.
                    this.textArea.LeftMargins[0].InvalidateVisual();
                }
            }
        }
        /// <summary>
        /// Selects from the anchored start segment to the current row, with the caret at the moving
        /// end. Example: anchor at offset 20 with length 12 and the current row at offset 5 with
        /// length 10 selects 5 to 32 with the caret at 5. If the current row is instead at offset
        /// 40 with length 8, it selects 20 to 48 with the caret at 48.
        /// </summary>
        private void ExtendSelection(SimpleSegment currentSeg)
        {
            if (currentSeg.Offset < this.selectionStart.Offset)
            {
                this.textArea.Caret.Offset            = currentSeg.Offset;
                this.textArea.Selection               = Selection.Create(this.textArea, currentSeg.Offset, this.selectionStart.Offset + this.selectionStart.Length);
            }
            else
            {
                this.textArea.Caret.Offset            = currentSeg.Offset + currentSeg.Length;
                this.textArea.Selection               = Selection.Create(this.textArea, this.selectionStart.Offset, currentSeg.Offset + currentSeg.Length);
            }
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            // Cleanup runs only if this margin started the capture, so a button release that began
            // elsewhere passes through untouched.
            if (this.selecting)
            {
                this.selecting                        = false;
                this.selectionStart                   = null;
                this.ReleaseMouseCapture();
                e.Handled                             = true;
            }
            base.OnMouseLeftButtonUp(e);
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            TextView textView                         = this.TextView;
            // Drawing needs flags, an attached view and valid visual lines, because VisualLines
            // cannot be read while they are invalid.
            if (this.AplFlags != null && this.AplFlags.Count > 0 && textView != null && textView.VisualLinesValid)
            {
                foreach (VisualLine line in textView.VisualLines)
                {
                    int aplLineNumber                 = Math.Max(0, line.FirstDocumentLine.LineNumber - 1);
                    aplLineNumber                     = Math.Min(this.AplFlags.Count-1, aplLineNumber);
                    double lineTop = line.GetTextLineVisualYPosition(line.TextLines[0], VisualYPosition.TextTop);
                    const int border = 2;
                    // Band height is the line height times MaxTextLines when that is positive,
                    // otherwise times the number of wrapped rows, plus NumImaginaryLines when it
                    // is positive; for example, 16 × 2 rows + 0 gives 32.
                    int rectagleHeight = ( ((int)this.renderHeight) * ((textView.MaxTextLines<=0)  ? line.TextLines.Count : textView.MaxTextLines )) + Math.Max(0,textView.NumImaginaryLines);
                    // Subtracting the scroll offset places the band in margin coordinates; its
                    // width is 19 − 3 = 16.
                    Rect backgroundRectangle = new Rect(0,0.5 + lineTop - textView.VerticalOffset, marginx-3, rectagleHeight);
                    // The image is inset by the border on each side: x = 2, width 19 − 3 − 4 = 12,
                    // and height equal to the line height minus 4.
                    Rect foregroundRectangle = new Rect(border, border + lineTop - textView.VerticalOffset, marginx - 3 - (border*2), this.renderHeight - (border*2));
                    drawingContext.DrawRectangle(Brushes.LightGray, null, backgroundRectangle);

                    DrawingBrush debugImageBrush = new DrawingBrush();
                    debugImageBrush.Drawing = ConverterImplementations.GetDebugImageDrawingGroup(this.AplFlags[aplLineNumber]);
                    // UniformToFill keeps the image's aspect ratio and fills the whole inset
                    // rectangle, cropping any overflow.
                    debugImageBrush.Stretch = Stretch.UniformToFill;

                    drawingContext.DrawRectangle(debugImageBrush, null, foregroundRectangle);
                }

            }
        }
    }
}
