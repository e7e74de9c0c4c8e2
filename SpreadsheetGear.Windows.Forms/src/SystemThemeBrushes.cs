/*
 * Default brush set that WorkbookPainter copies into each paint state. Most brushes are shared
 * SystemBrushes, which this class must not dispose. Four brushes are instead created on first
 * request and cached in fields. DisposeBrushes disposes just those four and clears the fields, so
 * a later request builds them again. Because of the caching, the two brushes derived from
 * SystemColors keep the colors read when they were created until they are disposed.
 */
using System.Drawing;

internal class SystemThemeBrushes : ThemeBrushes
{
    private SolidBrush lightBorderBrush;

    private Brush gridBrush;

    private Brush selectionFillBrush;

    private Brush dimTextBrush;

    internal override Brush BackgroundBrush()
    {
        return SystemBrushes.Control;
    }

    internal override Brush HighlightBrush()
    {
        return SystemBrushes.Highlight;
    }

    internal override Brush FaceBrush()
    {
        return SystemBrushes.Control;
    }

    internal override Brush ShadowBrush()
    {
        return SystemBrushes.ControlDark;
    }

    internal override SolidBrush LightBorderBrush()
    {
        if (lightBorderBrush == null)
        {
            // An opaque light grey; the same color is used for the grid brush.
            lightBorderBrush = new SolidBrush(Color.FromArgb(208, 208, 208));
        }
        return lightBorderBrush;
    }

    internal override Brush SelectionTextBrush()
    {
        return SystemBrushes.HighlightText;
    }

    internal override Brush SelectionFillBrush()
    {
        if (selectionFillBrush == null)
        {
            // Alpha 96 of 255, about 38% opacity, lets the content show through the selection
            // fill.
            selectionFillBrush = new SolidBrush(Color.FromArgb(96, SystemColors.Highlight));
        }
        return selectionFillBrush;
    }

    internal override Brush DimTextBrush()
    {
        if (dimTextBrush == null)
        {
            // Alpha 166 of 255, about 65% opacity, dims the window text color.
            dimTextBrush = new SolidBrush(Color.FromArgb(166, SystemColors.WindowText));
        }
        return dimTextBrush;
    }

    internal override Brush HeaderBrush()
    {
        return SystemBrushes.Control;
    }

    internal override Brush HeaderSelectionBrush()
    {
        return SystemBrushes.Highlight;
    }

    internal override Brush GridBrush()
    {
        if (gridBrush == null)
        {
            gridBrush = new SolidBrush(Color.FromArgb(208, 208, 208));
        }
        return gridBrush;
    }

    internal override Brush ButtonBrush()
    {
        return SystemBrushes.Control;
    }

    internal override Brush HoverBrush()
    {
        return SystemBrushes.Highlight;
    }

    internal override Brush HoverTextBrush()
    {
        return SystemBrushes.HighlightText;
    }

    internal override SolidBrush WindowSolidBrush()
    {
        // The cast relies on SystemBrushes handing out SolidBrush instances and would throw
        // InvalidCastException otherwise.
        return (SolidBrush)SystemBrushes.Window;
    }

    internal override SolidBrush WindowTextBrush()
    {
        return (SolidBrush)SystemBrushes.WindowText;
    }

    internal override void DisposeBrushes()
    {
        // Only the brushes this class created are disposed; shared SystemBrushes stay untouched.
        if (lightBorderBrush != null)
        {
            lightBorderBrush.Dispose();
            lightBorderBrush = null;
        }
        if (selectionFillBrush != null)
        {
            selectionFillBrush.Dispose();
            selectionFillBrush = null;
        }
        if (dimTextBrush != null)
        {
            dimTextBrush.Dispose();
            dimTextBrush = null;
        }
        if (gridBrush != null)
        {
            gridBrush.Dispose();
            gridBrush = null;
        }
    }
}
