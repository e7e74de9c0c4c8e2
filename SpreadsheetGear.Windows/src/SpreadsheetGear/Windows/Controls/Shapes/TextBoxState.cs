/*
 * Holds the state for editing the text of the first shape in a ShapeSelection's transformable
 * range and turns it into what the editor overlay needs. When no original text is passed, the
 * constructor takes the shape's current text. Colors, alignment and formatted text are read from
 * the shape on each access, and alignments are folded to left, center or right and top, center or
 * bottom. PrepareEditedTextAsync lays the text out inside a BeginTextEdit and EndTextEdit bracket
 * and writes the scale, width, clipped bounds, offsets and alignment into EditedText.
 * CreateTextCommand packages EditedText into a set-text command.
 */
using System;
using System.Threading.Tasks;
using SpreadsheetGear.Shapes;

namespace SpreadsheetGear.Windows.Controls.Shapes;
internal partial class TextBoxState : ShapeState
{
    private ShapeSelection selection;

    internal TextBoxState(ShapeEditor editor, ShapeHost host, ShapeSelection selection, TextEditOptions options, EditState editState, string originalText)
        : base(editor, host)
    {
        // This is assigned first because Shape, which is read just below for a missing original
        // text, goes through Selection.
        this.selection = selection;
        if (originalText == null)
        {
            originalText = Shape.TextFrame.Characters.Text;
        }
        this.InitOptions(options);
        this.InitEditState(editState);
        this.InitOriginalValue(originalText);
    }

    internal override Color InputColor
    {
        get
        {
            Color fill = ShapeFormatting.GetColor(Shape.Fill);
            // Only a fully opaque fill, with alpha 255, is used as the input background. Any
            // transparency falls back to the system window color.
            if (fill.A == byte.MaxValue)
            {
                return fill;
            }
            return SystemColors.Window;
        }
    }

    internal override Color InputLineColor => ShapeFormatting.GetColor(Shape.Line);

    internal override Color TextColor => ShapeFormatting.GetFontColor(TextBox.Characters.Font);

    internal override FormattedText Text => ((IFormattedTextSource)TextBox.Characters).GetFormattedText();

    internal HAlign HorizontalAlignment
    {
        get
        {
            // Center-across-selection shows as Center. Every value other than center or right
            // shows as Left.
            switch (TextBox.HorizontalAlignment)
            {
                case HAlign.Center:
                case HAlign.CenterAcrossSelection:
                    return HAlign.Center;
                case HAlign.Right:
                    return HAlign.Right;
                default:
                    return HAlign.Left;
            }
        }
    }

    internal VAlign VerticalAlignment
    {
        get
        {
            // Justify maps to Top and Distributed maps to Center; unknown values also show as Top.
            switch (TextBox.VerticalAlignment)
            {
                case VAlign.Top:
                case VAlign.Justify:
                    return VAlign.Top;
                case VAlign.Center:
                case VAlign.Distributed:
                    return VAlign.Center;
                case VAlign.Bottom:
                    return VAlign.Bottom;
                default:
                    return VAlign.Top;
            }
        }
    }

    internal override bool CanEdit => !ShapeProtection.IsLocked(Shape);

    /// <summary>
    /// Returns null when the selection has no transformable range; otherwise only the first shape
    /// in the range is edited.
    /// </summary>
    internal IShape Shape
    {
        get
        {
            IShapeRange transformableShapeRange = Selection.TransformableShapeRange;
            if ((object)transformableShapeRange == null)
            {
                return null;
            }
            return transformableShapeRange[0];
        }
    }

    internal ShapeSelection Selection => selection;

    internal ITextFrame TextBox => Shape.TextFrame;

    /// <summary>
    /// Returns null when there is no shape, which CommitAsync treats as a cancel.
    /// </summary>
    internal ShapeCommands.SetTextCommand CreateTextCommand(EditMode mode)
    {
        IShape shape = Shape;
        if (shape != null)
        {
            return new ShapeCommands.SetTextCommand(shape, EditedText, mode);
        }
        return null;
    }

    /// <summary>
    /// The base state is disposed first, then the selection is dropped; Shape and every member
    /// built on it need the selection.
    /// </summary>
    internal override void Dispose()
    {
        base.Dispose();
        selection = null;
    }

    internal async Task<int> GetScaleAsync(Control owner)
    {
        Tuple<TextLayout, ShapeView> tuple = await OwnerTasks.Track(owner, Selection.GetTextLayoutAsync(owner, Shape, true));
        ShapeView view = tuple.Item2;
        // The scale is 0 when layout yields no view.
        return view != null ? view.GetScale() : 0;
    }

    internal async Task<EditedTextBox> PrepareEditedTextAsync(Control owner, bool layout, bool inset)
    {
        EditedText.Invalidate();
        if (layout)
        {
            // BeginTextEdit is paired with EndTextEdit in the finally block, so the selection's
            // text edit ends even if layout throws.
            TextEditFormat format = BeginTextEdit();
            try
            {
                Tuple<TextLayout, ShapeView> tuple = await OwnerTasks.Track(owner, Selection.GetTextLayoutAsync(owner, Shape, true));
                TextLayout textLayout = tuple.Item1;
                ShapeView view = tuple.Item2;
                // The scale is stored before GetTextBounds, which reads it to size the bounds.
                EditedText.Scale = view != null ? view.GetScale() : 0;
                if (textLayout != null)
                {
                    HAlign horizontalAlignment = HorizontalAlignment;
                    VAlign verticalAlignment = VerticalAlignment;
                    PixelRect textBounds;
                    PixelRect clipBounds;
                    Selection.GetTextBounds(EditedText.Scale, textLayout, out textBounds, out clipBounds);
                    int clipLeft = clipBounds.Left;
                    int clipTop = clipBounds.Top;
                    int clipRight = clipBounds.Right;
                    int clipBottom = clipBounds.Bottom;
                    int textLeft = textBounds.Left;
                    int textTop = textBounds.Top;
                    // The inset moves the text origin 2 pixels right and 1 down while right and
                    // bottom stay put. For example, text spanning 10 to 110 horizontally becomes
                    // left 12 and width 98.
                    if (inset)
                    {
                        textLeft += 2;
                        ++textTop;
                    }

                    int textRight = textBounds.Right;
                    int textBottom = textBounds.Bottom;
                    int textWidth = textRight - textLeft;
                    int textHeight = textBottom - textTop;
                    EditedText.Invalidate();
                    EditedText.SetTextWidth(textWidth);
                    format.ApplyTo(EditedText);
                    // The visible rectangle is the intersection of the text and clip bounds. For
                    // example, clip 0,0 to 100,50 and text -10,5 to 110,60 give a visible area
                    // from 0,5 to 100,50, which is 100 wide and 45 high.
                    int visibleLeft = Math.Max(clipLeft, textLeft);
                    int visibleTop = Math.Max(clipTop, textTop);
                    int visibleRight = Math.Min(clipRight, textRight);
                    int visibleBottom = Math.Min(clipBottom, textBottom);
                    int visibleWidth = visibleRight - visibleLeft;
                    int visibleHeight = visibleBottom - visibleTop;
                    // An offset is negative only where the text starts before the clip edge;
                    // otherwise it is 0. For example, textLeft -10 and clipLeft 0 give offsetX
                    // -10. This places the text bounds relative to the visible rectangle's
                    // top-left corner.
                    int offsetX = Math.Min(0, textLeft - clipLeft);
                    int offsetY = Math.Min(0, textTop - clipTop);
                    EditedText.SetBounds(visibleLeft, visibleTop, visibleWidth, visibleHeight);
                    EditedText.SetTextBounds(new PixelRect(offsetX, offsetY, textWidth, textHeight));
                    EditedText.SetAlignment(horizontalAlignment);
                    EditedText.SetAlignment(verticalAlignment);
                }
            }
            finally
            {
                EndTextEdit();
            }
        }

        return EditedText;
    }

    internal TextEditFormat BeginTextEdit()
    {
        return Selection.BeginTextEdit();
    }

    internal void EndTextEdit()
    {
        Selection.EndTextEdit();
    }

    internal override void GetTextRuns(out TextRunBuilder.Run[] runs)
    {
        // A default builder is passed by reference so ShapeFormatting can fill it while producing
        // the runs.
        TextRunBuilder builder = default;
        ShapeFormatting.GetTextRuns(TextBox, ref builder, out runs);
    }
}
