/*
 * A drop-down that hosts a GradientVariantPicker, creates it in the 洤 override and keeps it in a
 * field. Updates and value queries go straight to that picker. The 肜 override reuses the layout's
 * single preview thumbnail and moves it to the selected cell's index, so each call returns the
 * same object.
 */
using 勅 = SpreadsheetGear.勅;
using System;
using System.Collections.Generic;

internal class GradientVariantDropDown : PickerGridDropDown<GradientVariantThumbnail>
{
	private GradientVariantPicker picker;

	public GradientVariantDropDown()
	{
	}

	internal override PickerGrid<GradientVariantThumbnail> 洤()
	{
		// The picker field is set only here, so Layout() returns null until this method has run.
		return picker = new GradientVariantPicker();
	}

	internal void Update(勅 P_0, 羑 P_1, GradientKind P_2, List<GradientStop> P_3)
	{
		Layout().Update(P_0, P_1, P_2, P_3);
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal GradientVariantPicker Layout()
	{
		return picker;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal 羑 GetLayoutMode()
	{
		return Layout().GetLayoutMode();
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal override GradientVariantThumbnail 肜()
	{
		GradientVariantThumbnail selected = Layout().GetSelectedPage();
		if (selected != null)
		{
			// SetIndex drops the preview's cached image only when the index really changes.
			GradientVariantThumbnail preview = Layout().Layout().GetHeaderPage();
			preview.SetIndex(selected.Index());
			return preview;
		}
		return null;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal double GetZoom()
	{
		// This returns the selected cell's gradient angle in degrees, or 0 when nothing is
		// selected.
		return Layout().ZoomScale();
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal void SetZoom(double P_0)
	{
		Layout().SetZoom(P_0);
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal GradientColor GetRotation()
	{
		// This returns the selected cell's alignment value, or 0 when nothing is selected.
		return Layout().GetRotation();
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal void SetRotation(GradientColor P_0)
	{
		Layout().SetRotation(P_0);
	}
}
