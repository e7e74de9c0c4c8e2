/*
 * A picker grid backed by a GradientVariantLayout, which it creates in 泋. Update passes its
 * arguments to the layout's Apply and, only when Apply reports a change, resets the control to its
 * default size and repaints it. The getters read the selected cell's angle or alignment and return
 * 0 when there is no selection. The setters pass SetHoveredWhere a test that matches a cell by
 * that same value.
 */
using 勅 = SpreadsheetGear.勅;
using System.Collections.Generic;

internal class GradientVariantPicker : PickerGrid<GradientVariantThumbnail>
{
	private GradientVariantLayout layout;

	public GradientVariantPicker()
	{
	}

	internal override PickerGridLayout<GradientVariantThumbnail> 泋()
	{
		return layout = new GradientVariantLayout(this);
	}

	internal void Update(勅 workbook, 羑 layoutMode, GradientKind gradientKind, List<GradientStop> stops)
	{
		if (Layout().Apply(workbook, layoutMode, gradientKind, stops))
		{
			// A mode change can alter the cell count, so the size goes back to DefaultSize.
			base.Size = DefaultSize;
			InvalidateAll();
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal 羑 GetLayoutMode()
	{
		return Layout().GetLayoutModeValue();
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal GradientVariantLayout Layout()
	{
		return layout;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal double ZoomScale()
	{
		GradientVariantThumbnail thumbnail = GetSelectedPage();
		if (thumbnail == null)
		{
			return 0.0;
		}
		return thumbnail.GetAngle();
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal void SetZoom(double P_0)
	{
		// Exact equality works because angles come from fixed table literals: 45.0 matches only
		// index 4.
		SetHoveredWhere((GradientVariantThumbnail thumbnail) => thumbnail.GetAngle() == P_0);
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal GradientColor GetRotation()
	{
		GradientVariantThumbnail thumbnail = GetSelectedPage();
		if (thumbnail == null)
		{
			return (GradientColor)0;
		}
		return thumbnail.GetOrientation();
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal void SetRotation(GradientColor P_0)
	{
		// In mode 1 all five cells have distinct alignments, so at most one cell matches.
		SetHoveredWhere((GradientVariantThumbnail thumbnail) => thumbnail.GetOrientation() == P_0);
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal GradientVariantThumbnail GetSelectedPage()
	{
		return GetSelectedItem();
	}
}
