/*
 * Drop-down button for choosing an arrowhead size. It passes line color, head style, worksheet and
 * the chosen size to the picker it creates, and the picker hands the first three on to its item
 * list. The color, style and worksheet setters repaint the button only when the value changes.
 * Setting the size goes through the picker's selection instead, and the base button handles the
 * picker's Changed event by repainting.
 */
using System.Drawing;

internal class ArrowheadSizePickerButton : DropDownPickerButton<ArrowheadSizeItem>
{
    private ArrowheadSizePicker picker;

    public ArrowheadSizePickerButton()
    {
    }

    public override Size GetPreferredSize(Size proposedSize)
    {
        Size size = base.GetPreferredSize(proposedSize);
        // Halves the width and adds a quarter to the height of the base size, so a base of 80 by
        // 20 becomes 40 by 25.
        size.Width = size.Width * 50 / 100;
        size.Height = size.Height * 125 / 100;
        return size;
    }

    internal override ItemPicker<ArrowheadSizeItem> CreatePicker()
    {
        // Called from the base constructor; it keeps the typed picker so the properties below can
        // reach its size-specific members.
        return this.picker = new ArrowheadSizePicker();
    }

    internal ArrowheadSizePicker Picker
    {
        get
        {
            return this.picker;
        }
    }

    internal SpreadsheetGear.Color LineColor
    {
        get
        {
            return this.Picker.LineColor;
        }
        set
        {
            if (this.Picker.LineColor != value)
            {
                this.Picker.LineColor = value;
                base.Invalidate();
            }
        }
    }

    internal ArrowheadSizeKind ArrowheadSize
    {
        get
        {
            return this.Picker.ArrowheadSize;
        }
        set
        {
            // There is no Invalidate here. When the new size changes the picker's selection, the
            // picker raises Changed, and the base button then repaints and raises its own Changed
            // event.
            this.Picker.ArrowheadSize = value;
        }
    }

    internal SpreadsheetGear.Shapes.ArrowheadStyle HeadStyle
    {
        get
        {
            return this.Picker.HeadStyle;
        }
        set
        {
            if (this.Picker.HeadStyle != value)
            {
                this.Picker.HeadStyle = value;
                base.Invalidate();
            }
        }
    }

    internal SpreadsheetGear.IWorksheet Worksheet
    {
        get
        {
            return this.Picker.Worksheet;
        }
        set
        {
            if (this.Worksheet != value)
            {
                this.Picker.Worksheet = value;
                base.Invalidate();
            }
        }
    }
}
