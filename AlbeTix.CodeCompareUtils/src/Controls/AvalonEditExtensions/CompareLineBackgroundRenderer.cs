using ICSharpCode.AvalonEdit.Rendering;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using ICSharpCode.AvalonEdit;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Editing;
using System.Xml.Linq;
using System.Windows.Controls;
using AlbeTix.DiffMatchPatchText;
using AlbeTix.CodeCompareUtils.Controls.ImaginaryLine;
using static ICSharpCode.AvalonEdit.AplCodeCompare;



namespace AlbeTix.CodeCompareUtils.Controls.AvalonEditExtensions
{
    /// <summary>
    /// Paints diff backgrounds, red or green boxes around changed spans, and hatched placeholder
    /// rows that keep both editors aligned.
    /// </summary>
    public class CompareLineBackgroundRenderer : IBackgroundRenderer
    {
        /// <summary>
        /// Draw reads this editor's comparison list, its read-only and compare flags, and its
        /// colours; nothing is drawn for a side whose comparison list is null or empty.
        /// </summary>
        private readonly TextEditor _compareAETE;
        private Pen pen { get; set; }
        /// <summary>
        /// A zero-width transparent pen fills rectangles without drawing an outline.
        /// </summary>
        private static readonly Pen BorderlessPen;
        /// <summary>
        /// Static, so every constructor call replaces the pens shared by all instances.
        /// </summary>
        private static Pen OrigModPen = null;
        private static Pen CurrModPen = null;

        /// <summary>
        /// Runs once, before the first instance or static member is used, so BorderlessPen exists
        /// before any Draw call.
        /// </summary>
        static CompareLineBackgroundRenderer()
        {
            SolidColorBrush transparentBrush = new SolidColorBrush(Colors.Transparent);
            // Frozen brushes and pens can be shared between renders without change tracking.
            transparentBrush.Freeze();
            BorderlessPen = new Pen(transparentBrush, 0);
            BorderlessPen.Freeze();
        }

        /// <summary>
        /// The editor is required, because every Draw step reads its comparison data.
        /// </summary>
        public CompareLineBackgroundRenderer(TextEditor compareAETE)
        {
            if (compareAETE == null)
                throw new ArgumentNullException("textEditor");
            this._compareAETE = compareAETE;
            // Both pens are 2 pixels wide, so the boxes are inset by 1 pixel top and bottom. Red
            // boxes deleted spans on the original side and green boxes inserted spans on the
            // current side.
            OrigModPen = new Pen(new SolidColorBrush(Colors.Red), 2);
            OrigModPen.Freeze();
            CurrModPen = new Pen(new SolidColorBrush(Colors.Green), 2);
            CurrModPen.Freeze();
        }

        /// <summary>
        /// Background layer renderers draw beneath the text, so the tints and boxes never cover the
        /// characters or the caret.
        /// </summary>
        public KnownLayer Layer
        {
            get { return KnownLayer.Background; }
        }

        /// <summary>
        /// Each pair holds inclusive visual column bounds, hence the + 1; only the first rectangle
        /// is drawn, so a wrapped span is boxed on its first row only.
        /// </summary>
        private void DrawRectAroundModifiedText(TextView textView, DrawingContext drawingContext, List<(int, int)> rectPositions, System.Windows.Media.Pen pen, VisualLine visualline, Brush brush)
        {
            for (int i = 0; i < rectPositions.Count; i++)
            {
                // The end column passed in is exclusive, so a run (3,5) covers columns 3 to 6,
                // which is three characters. First throws if the segment yields no rectangle.
                var r = BackgroundGeometryBuilder.GetRectsFromVisualSegment(textView, visualline, rectPositions[i].Item1, rectPositions[i].Item2 + 1).First();
                // For example, a row with top 40 and height 16 drawn with the 2-pixel pen gives a
                // rectangle at top 41 with height 14. The stroke is centred on that rectangle's
                // edges, so the outer edge of the box stays within 40 to 56.
                double halfThickness = pen.Thickness / 2;
                // The box is inset by half the pen width top and bottom so the stroke stays inside
                // the row and does not spill into the next line.
                drawingContext.DrawRectangle(brush, pen, new System.Windows.Rect(r.X, r.Top + halfThickness, r.Width, r.Height - pen.Thickness));
            }
        }

        /// <summary>
        /// Boxes inserted spans on the current side; a span crossing a wrap boundary gets one
        /// rectangle per row.
        /// </summary>
        private void DrawRectAroundModifiedEText(TextView textView, DrawingContext drawingContext, List<TxtDiff> diffs, System.Windows.Media.Pen pen, VisualLine visualline, Brush brush)
        {
            // Only INSERT entries are boxed here. Their opstartpos and oplength are used directly
            // as visual columns of this line, so a start of 4 with length 3 covers columns 4 up
            // to, but not including, 7.
            foreach (TxtDiff diff in diffs)
            {
                if (diff.operation == DiffMatchPatch.Operation.INSERT)
                {
                    int numvisualtextlines = visualline.TextLines.Count;
                    int startoffset = diff.opstartpos;
                    int _oplength = diff.oplength;
                    double halfThickness = pen.Thickness / 2;
                    // Each text row the span touches yields its own rectangle, so a span that
                    // wraps onto a second row is boxed in two pieces.
                    foreach (Rect rectpart in BackgroundGeometryBuilder.GetRectsFromVisualSegment(textView, visualline, startoffset, startoffset + _oplength))
                    {
                        drawingContext.DrawRectangle(brush, pen, new System.Windows.Rect(rectpart.X, rectpart.Top + halfThickness, rectpart.Width, rectpart.Height - pen.Thickness));
                    }
                }
            }
        }

        /// <summary>
        /// Boxes deleted spans on the original side, mirroring DrawRectAroundModifiedEText.
        /// </summary>
        private void DrawRectAroundModifiedOText(TextView textView, DrawingContext drawingContext, List<TxtDiff> diffs, System.Windows.Media.Pen pen, VisualLine visualline, Brush brush)
        {
            foreach (TxtDiff diff in diffs)
            {
                // Only DELETE entries are boxed. Their fill colour is the deleted-original
                // background passed in by Draw.
                if (diff.operation == DiffMatchPatch.Operation.DELETE)
                {
                    int numvisualtextlines = visualline.TextLines.Count;
                    int startoffset = diff.opstartpos;
                    int _oplength = diff.oplength;
                    double halfThickness = pen.Thickness / 2;
                    foreach (Rect rectpart in BackgroundGeometryBuilder.GetRectsFromVisualSegment(textView, visualline, startoffset, startoffset + _oplength))
                    {
                        drawingContext.DrawRectangle(brush, pen, new System.Windows.Rect(rectpart.X, rectpart.Top + halfThickness, rectpart.Width, rectpart.Height - pen.Thickness));
                    }
                }
            }
        }



        /// <summary>
        /// Merges consecutive indices holding -1 into inclusive runs, e.g. [0,-1,-1,3,-1] gives
        /// (1,2) and (4,4).
        /// </summary>
        private List<(int, int)> CreateRectPositionsModifiedText(List<int> textchangepositions)
        {
            // Each tuple is (first index, last index), both inclusive, which
            // DrawRectAroundModifiedText converts to an exclusive end.
            List<(int, int)> lbIndex = new List<(int, int)>();
            for (int i = 0; i < textchangepositions.Count; i++)
            {
                // Entries other than -1 are skipped. They end a run implicitly, because the next
                // -1 will not directly follow the last run's end index.
                if (textchangepositions[i] == -1)
                {
                    if (lbIndex.Count == 0)
                    {
                        lbIndex.Add((i, i));
                    }
                    else
                    {
                        // Extends the last run only if this index follows it directly; otherwise a
                        // new run starts.
                        if (lbIndex[lbIndex.Count - 1].Item2 == i - 1)
                        {
                            (int a, int b) tp = lbIndex[lbIndex.Count - 1];
                            // A tuple read from a list is a value copy, so it is changed locally
                            // and written back at the same index.
                            tp.Item2 = i;
                            lbIndex[lbIndex.Count - 1] = tp;
                        }
                        else
                        {
                            lbIndex.Add((i, i));
                        }
                    }
                }
            }
            return lbIndex;
        }

        /// <summary>
        /// Draw returns silently if the editor has no comparisons or the view has no visual lines
        /// yet. A null drawing context throws instead.
        /// </summary>
        public void Draw(TextView textView, DrawingContext drawingContext)
        {
            if (_compareAETE == null)
                return;
            if (drawingContext == null)
                throw new ArgumentNullException("drawingContext");
            if (_compareAETE.CodeComparisons == null)
                return;
            if (_compareAETE.CodeComparisons.Count == 0)
                return;
            if (textView.VisualLines.Count == 0)
                return;

            // A 5x5 tile of diagonal strokes; the two extra segments cross the tile corners so the
            // lines join seamlessly between tiles.
            var forwardDiagonalHatchBrush = new DrawingBrush();
            // A tile mode with absolute 5-pixel viewport and viewbox keeps the stripes the same
            // size however tall or wide the filled rectangle is.
            forwardDiagonalHatchBrush.TileMode = TileMode.Tile;
            forwardDiagonalHatchBrush.Viewport = new Rect(0, 0, 5, 5);
            forwardDiagonalHatchBrush.ViewportUnits = BrushMappingMode.Absolute;
            forwardDiagonalHatchBrush.Viewbox = new Rect(0, 0, 5, 5);
            forwardDiagonalHatchBrush.ViewboxUnits = BrushMappingMode.Absolute;
            var lineDrawing = new DrawingGroup();
            var lineGeometry = new GeometryDrawing(new SolidColorBrush(Colors.Transparent),
                                         new Pen(new SolidColorBrush(Colors.SlateGray), 1),
                                         Geometry.Parse("M0,5 L5,0 M-2,2 L2,-2 M3,7 L7,3"));
            lineGeometry.Pen = new Pen(new SolidColorBrush(Colors.SlateGray), 1);
            lineDrawing.Children.Add(lineGeometry);
            forwardDiagonalHatchBrush.Drawing = lineDrawing;
            // Rebuilt on every draw; freezing keeps rendering from tracking changes to it.
            forwardDiagonalHatchBrush.Freeze();

            List<(int height, int maxcnt, int curcnt)> Heights = new List<(int height, int maxcnt, int curcnt)>();


            // The loop is bounded by this text area's document line count, and each line number is
            // also looked up in the text view.
            TextArea compareAETA = _compareAETE.TextArea;
            // When the editor is not in compare mode, nothing is drawn at all.
            if (_compareAETE.IsCodeCompare)
            {
                Stopwatch sw = new Stopwatch();
                if (true)
                {
                    // Document line numbers start at 1, so the loop runs from 1 to LineCount
                    // inclusive.
                    int line = 1;
                    // Walks every document line, but GetVisualLine returns null for lines outside
                    // the visible area, so only those are drawn.
                    while (line <= compareAETA.Document.LineCount)

                    {
                        DocumentLine compdoc = compareAETA.Document.GetLineByNumber(line);
                        var x = textView.GetVisualLine(line);
                        if (x != null)
                        {
                            // A disposed visual line no longer belongs to the current layout, so
                            // its geometry is not measured.
                            if (!x.IsDisposed)
                            {
                                // The read-only editor shows the original text and matches rows by
                                // OriginalLineNumber; the editable one matches by
                                // ModifiedLineNumber.
                                if (_compareAETE.IsReadOnly)
                                {
                                    // Comparison line numbers are zero-based while document lines
                                    // start at 1, hence line - 1.
                                    int codecomparespos = _compareAETE.CodeComparisons.FindIndex(x => x.OriginalLineNumber == line - 1);
                                    NumberImaginaryLines nImagData = CodeCompare.GetNumImaginaryLines(
                                        _compareAETE.CodeComparisons,
                                        _compareAETE.IsCodeCompare && _compareAETE.IsReadOnly,
                                        x.FirstDocumentLine.LineNumber);

                                    // A line with no comparison entry gets no tint, no boxes and
                                    // no placeholder rows.
                                    if (codecomparespos > -1)
                                    {
                                        // Hatched rows above line 1 appear only while line 1 is
                                        // visible, since they are drawn at the top of the view.
                                        if (line == 1 && nImagData.Prior > 0)
                                        {
                                            // Set before the helper call, because
                                            // DrawImaginaryLineBeforeFirstLineBackground returns
                                            // early when this view counter is 0.
                                            textView.NumImaginaryLinesPriorToFirstLine = nImagData.Prior;
                                            DrawImaginaryLineBeforeFirstLineBackground(textView, drawingContext, x, forwardDiagonalHatchBrush);
                                        }


                                        // A deleted line is tinted for its own wrapped rows only.
                                        // It has no span boxes.
                                        if (_compareAETE.CodeComparisons[codecomparespos].AplAEDocLineChange == AplAEDocLineChangeType.Deleted)
                                        {
                                            textView.NumImaginaryLines = 1;
                                            DrawBackground(textView, drawingContext, x, _compareAETE.ColorBackgroundDeletedOriginal);
                                        }
                                        else
                                        if (_compareAETE.CodeComparisons[codecomparespos].AplAEDocLineChange == AplAEDocLineChangeType.Modified)
                                        {
                                            textView.NumImaginaryLines = 1;
                                            // When the other side wraps to more rows, the tint is
                                            // stretched to MaxTextLines so both sides stay the
                                            // same height.
                                            if (x.TextLines.Count < _compareAETE.CodeComparisons[codecomparespos].MaxTextLines)
                                            {
                                                // For example, a line wrapped to one row here whose
                                                // comparison entry holds MaxTextLines 3 is tinted
                                                // three rows tall. Math.Max keeps the height at
                                                // least one row.
                                                DrawBackground(textView, drawingContext, x, _compareAETE.ColorBackgroundModified, null,
                                                    Math.Max(1, _compareAETE.CodeComparisons[codecomparespos].MaxTextLines));
                                            }
                                            else
                                            {
                                                DrawBackground(textView, drawingContext, x, _compareAETE.ColorBackgroundModified);
                                            }
                                            // A null TxtDiffs list gives a null count, the
                                            // comparison is false, and no boxes are drawn.
                                            if (_compareAETE.CodeComparisons[codecomparespos].TxtDiffs?.Count > 0)
                                            {
                                                DrawRectAroundModifiedOText(textView, drawingContext, _compareAETE.CodeComparisons[codecomparespos].TxtDiffs, OrigModPen, x, _compareAETE.ColorBackgroundDeletedOriginal);
                                            }
                                        }

                                        // On the last line, any comparison rows left have no line
                                        // on this side and are added as placeholder rows below it.
                                        if ((line == _compareAETE.LineCount) && (codecomparespos < _compareAETE.CodeComparisons.Count - 1))
                                        {
                                            // The count includes the entry matched by this last
                                            // line. With 10 entries and a match at index 6,
                                            // indices 6 to 9 give 4 entries, whose MaxTextLines
                                            // values are summed.
                                            int numremaining = _compareAETE.CodeComparisons.Count - codecomparespos;
                                            textView.NumImaginaryLines = 0;
                                            for (int i = 0; i < numremaining; i++)
                                            {
                                                // maximum number of textlines occuring in the context
                                                textView.NumImaginaryLines = textView.NumImaginaryLines + _compareAETE.CodeComparisons[codecomparespos + i].MaxTextLines;
                                            }
                                        }
                                        else
                                        {
                                            textView.NumImaginaryLines = x.NumImaginaryLines;
                                        }
                                        // These assignments overwrite the counts set above, so
                                        // drawing always uses the values from
                                        // GetNumImaginaryLines.
                                        textView.NumImaginaryLinesPriorToFirstLine = nImagData.Prior;
                                        textView.NumImaginaryLines = nImagData.After;
                                        
                                        // Taken from the visual line, and read by the check below
                                        // that decides whether extra modified-colour rows are
                                        // needed.
                                        textView.MaxTextLines = x.MaxTextLines;
                                        if (textView.NumImaginaryLines > 0)
                                        {
                                            // The hatched block is drawn directly under this
                                            // line's own wrapped rows.
                                            DrawImaginaryLineBackground(textView, drawingContext, x, forwardDiagonalHatchBrush);
                                        }

                                        // Tints the extra rows, beyond this line's own wrapped
                                        // rows, that match the taller wrapped line on the other
                                        // side.
                                        if (textView.MaxTextLines > x.TextLines.Count)
                                        {
                                            // For example, MaxTextLines 3 on a line wrapped to one
                                            // row gives 2 tinted rows below it.
                                            DrawEmptyLineBackground(textView, drawingContext, x, _compareAETE.ColorBackgroundModified, _compareAETE.CodeComparisons[codecomparespos].MaxTextLines - x.TextLines.Count);
                                        }
                                    }
                                }
                                else
                                {
                                    // The editable side never sets a taller wrap height, so only
                                    // hatched rows are drawn below its lines.
                                    int codecomparespos = _compareAETE.CodeComparisons.FindIndex(x => x.ModifiedLineNumber == line - 1);
                                    // IsReadOnly is false in this branch, so false is passed as
                                    // the flag, and the entry is looked up by ModifiedLineNumber.
                                    NumberImaginaryLines nImagData = CodeCompare.GetNumImaginaryLines(_compareAETE.CodeComparisons, _compareAETE.IsCodeCompare && _compareAETE.IsReadOnly,
                                        x.FirstDocumentLine.LineNumber);
                                    if (codecomparespos > -1)
                                    {
                                        if (line == 1 && nImagData.Prior > 0)
                                        {
                                            textView.NumImaginaryLinesPriorToFirstLine = nImagData.Prior;
                                            DrawImaginaryLineBeforeFirstLineBackground(textView, drawingContext, x, forwardDiagonalHatchBrush);
                                        }


                                        // Inserted lines exist only on this side, so they take the
                                        // inserted-current colour for their own wrapped rows.
                                        if (_compareAETE.CodeComparisons[codecomparespos].AplAEDocLineChange == AplAEDocLineChangeType.Inserted)
                                        {
                                            textView.NumImaginaryLines = 1;
                                            DrawBackground(textView, drawingContext, x, _compareAETE.ColorBackgroundInsertedCurrent);

                                        }
                                        else
                                        if (_compareAETE.CodeComparisons[codecomparespos].AplAEDocLineChange == AplAEDocLineChangeType.Modified)
                                        {
                                            textView.NumImaginaryLines = 1;
                                            if (x.TextLines.Count < _compareAETE.CodeComparisons[codecomparespos].MaxTextLines)
                                            {
                                                // Stretched to MaxTextLines in the same way as the
                                                // original side, so modified rows line up across
                                                // both editors.
                                                DrawBackground(textView, drawingContext, x, _compareAETE.ColorBackgroundModified, null,
                                                    Math.Max(1, _compareAETE.CodeComparisons[codecomparespos].MaxTextLines));
                                            }
                                            else
                                            {
                                                DrawBackground(textView, drawingContext, x, _compareAETE.ColorBackgroundModified);
                                            }
                                            if (_compareAETE.CodeComparisons[codecomparespos].TxtDiffs?.Count > 0)
                                            {
                                                // Green boxes around INSERT spans, filled with the
                                                // inserted-current colour.
                                                DrawRectAroundModifiedEText(textView, drawingContext, _compareAETE.CodeComparisons[codecomparespos].TxtDiffs, CurrModPen, x, _compareAETE.ColorBackgroundInsertedCurrent);
                                            }
                                        }


                                        // For example, 10 entries with the last line matching
                                        // index 6 give 4 placeholder rows, one per entry. Wrap
                                        // heights are not summed here, unlike the original side.
                                        if ((line == _compareAETE.LineCount) && (codecomparespos < _compareAETE.CodeComparisons.Count - 1))
                                        {
                                            int numremaining = _compareAETE.CodeComparisons.Count - codecomparespos;
                                            textView.NumImaginaryLines = numremaining;
                                            // Copied into nImagData so that the overwrite below
                                            // keeps the remaining-row count.
                                            nImagData.After = numremaining;
                                        }
                                        else
                                        {
                                            textView.NumImaginaryLines = x.NumImaginaryLines;
                                        }
                                        textView.NumImaginaryLinesPriorToFirstLine = nImagData.Prior;
                                        // After holds the remaining count on the last line, and
                                        // the GetNumImaginaryLines value on any other line.
                                        textView.NumImaginaryLines = nImagData.After;
                                        if (textView.NumImaginaryLines > 0)
                                        {
                                            DrawImaginaryLineBackground(textView, drawingContext, x, forwardDiagonalHatchBrush);
                                        }

                                    }
                                }
                            }

                        }
                        // The line number advances for every line, whether it was visible,
                        // disposed or unmatched.
                        line = line + 1;
                    }
                }
            }
        }

        /// <summary>
        /// A DrawingBrush takes precedence over the solid brush; with maxtextlines 0 the height
        /// follows the line's own wrapped rows.
        /// </summary>
        private void DrawBackground(TextView textView, DrawingContext drawingContext, VisualLine visline, SolidColorBrush scb, DrawingBrush db = null, int maxtextlines = 0)
        {
            // Measures from column 0 to the end of the text, and takes the first row's rectangle
            // for the line's top and single-row height. The fill then spans the full view width
            // from x 0, whatever the text length.
            Rect lineGeometry = ICSharpCode.AvalonEdit.Rendering.BackgroundGeometryBuilder.GetRectsFromVisualSegment(textView,
                                                visline, visline.GetVisualColumn(0), visline.GetVisualColumn(visline.VisualLength)).First();
            if (db != null)
            {
                drawingContext.DrawRectangle(db,
                                             BorderlessPen,
                                             new Rect(0, lineGeometry.Top, textView.ActualWidth, lineGeometry.Height * visline.TextLines.Count)
                                             );
            }
            else
            {
                if (maxtextlines == 0)
                {
                    drawingContext.DrawRectangle(scb,
                                               BorderlessPen,
                                               new Rect(0, lineGeometry.Top, textView.ActualWidth, lineGeometry.Height * visline.TextLines.Count)
                                               );
                }
                else
                {
                    drawingContext.DrawRectangle(scb,
                                               BorderlessPen,
                                               new Rect(0, lineGeometry.Top, textView.ActualWidth, lineGeometry.Height * maxtextlines)
                                               );
                }

            }
        }

        /// <summary>
        /// Starts below the line's own wrapped rows, using DefaultLineHeight rather than the
        /// measured row height. For example, top 32, two rows and a default height of 16 place it
        /// at 64; with 3 placeholder rows on the visual line it is 48 pixels tall.
        /// </summary>
        private void DrawImaginaryLineBackground(TextView textView, DrawingContext drawingContext, VisualLine visline, DrawingBrush db)
        {
            // The view counter set by Draw gates the drawing, while the height comes from the
            // visual line's own NumImaginaryLines.
            if (textView.NumImaginaryLines == 0)
                return;
            Rect lineGeometry = ICSharpCode.AvalonEdit.Rendering.BackgroundGeometryBuilder.GetRectsFromVisualSegment(textView,
                                    visline,
                                    visline.GetVisualColumn(0), visline.GetVisualColumn(visline.VisualLength)).First();

            drawingContext.DrawRectangle(
                db,
                BorderlessPen,
                new Rect(0, lineGeometry.Top + (textView.DefaultLineHeight * Math.Max(1, visline.TextLines.Count)),
                textView.ActualWidth, visline.NumImaginaryLines * textView.DefaultLineHeight));
        }

        private void DrawImaginaryLineBeforeFirstLineBackground(TextView textView, DrawingContext drawingContext, VisualLine visline, DrawingBrush db)
        {
            // The view counter gates the drawing, while the height uses the visual line's
            // NumImaginaryLinesPriorToFirstLine, for example 2 rows of 16 giving 32 pixels.
            if (textView.NumImaginaryLinesPriorToFirstLine == 0)
                return;

            drawingContext.DrawRectangle(
                    db,
                    BorderlessPen,
                    new Rect(0, 0,
                    textView.ActualWidth, textView.DefaultLineHeight * visline.NumImaginaryLinesPriorToFirstLine));
        }

        /// <summary>
        /// Like the placeholder block, this starts under the line's own rows and is numemptylines
        /// default-height rows tall. It is filled with the solid modified colour instead of the
        /// hatch.
        /// </summary>
        private void DrawEmptyLineBackground(TextView textView, DrawingContext drawingContext, VisualLine visline, SolidColorBrush scb, int numemptylines)
        {
            Rect lineGeometry = ICSharpCode.AvalonEdit.Rendering.BackgroundGeometryBuilder.GetRectsFromVisualSegment(textView,
                                   visline,
                                   visline.GetVisualColumn(0), visline.GetVisualColumn(visline.VisualLength)).First();

            drawingContext.DrawRectangle(scb,
                                         BorderlessPen,
                                         new Rect(0, lineGeometry.Top + (textView.DefaultLineHeight * Math.Max(1, visline.TextLines.Count)),
                                         textView.ActualWidth, numemptylines * textView.DefaultLineHeight));
        }
    }
}
