/*
 * System brush set that swaps the highlight for a lazily created
 * ProfessionalColors.ButtonSelectedGradientEnd brush, reuses it for header selection, and hovers
 * in white with black text.
 */
using System.Drawing;
using System.Windows.Forms;

internal class ProfessionalThemeBrushes : SystemThemeBrushes
{
    private Brush highlightBrush;

    internal override Brush HighlightBrush()
    {
        // Created on first use and reused until DisposeBrushes.
        if (highlightBrush == null)
        {
            highlightBrush = new SolidBrush(ProfessionalColors.ButtonSelectedGradientEnd);
        }
        return highlightBrush;
    }

    internal override Brush SelectionTextBrush()
    {
        return SystemBrushes.WindowText;
    }

    internal override Brush HeaderSelectionBrush()
    {
        return HighlightBrush();
    }

    internal override Brush HoverBrush()
    {
        return Brushes.White;
    }

    internal override Brush HoverTextBrush()
    {
        return Brushes.Black;
    }

    internal override void DisposeBrushes()
    {
        if (highlightBrush != null)
        {
            highlightBrush.Dispose();
            // Clearing the field lets the next HighlightBrush call create a fresh brush.
            highlightBrush = null;
        }
    }
}
