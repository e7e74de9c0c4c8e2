/*
 * Contract for the set of brushes a workbook is painted with. CreateRenderState reads each one
 * into a paint state. DisposeBrushes releases whatever an implementation created for itself.
 */
using System.Drawing;

internal abstract class ThemeBrushes
{
	internal abstract Brush BackgroundBrush();

	internal abstract Brush HighlightBrush();

	internal abstract Brush FaceBrush();

	internal abstract Brush ShadowBrush();

	internal abstract SolidBrush LightBorderBrush();

	internal abstract Brush SelectionTextBrush();

	internal abstract Brush SelectionFillBrush();

	internal abstract Brush DimTextBrush();

	internal abstract Brush HeaderBrush();

	internal abstract Brush HeaderSelectionBrush();

	internal abstract Brush GridBrush();

	internal abstract Brush ButtonBrush();

	internal abstract Brush HoverBrush();

	internal abstract Brush HoverTextBrush();

	internal abstract SolidBrush WindowSolidBrush();

	internal abstract SolidBrush WindowTextBrush();

	/// <summary>
	/// Callers may keep asking for brushes afterwards, so implementations must be able to recreate
	/// them.
	/// </summary>
	internal abstract void DisposeBrushes();
}
