/*
 * A drop-down that hosts a PresetGradientPicker and passes the workbook and the selected gradient
 * type through to it. The 肜 override returns the layout's shared preview thumbnail moved to the
 * selected cell's index, or null when nothing is selected.
 */
using 勅 = SpreadsheetGear.勅;
using System;
using SpreadsheetGear.Shapes;

internal class PresetGradientDropDown : PickerGridDropDown<PresetGradientThumbnail>
{
	private PresetGradientPicker picker;

	public PresetGradientDropDown()
	{
	}

	internal override PickerGrid<PresetGradientThumbnail> 洤()
	{
		return picker = new PresetGradientPicker();
	}

	internal void SetWorkbook(勅 P_0)
	{
		Layout().SetWorkbook(P_0);
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal PresetGradientPicker Layout()
	{
		return picker;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal override PresetGradientThumbnail 肜()
	{
		PresetGradientThumbnail selected = Layout().GetSelectedThumbnail();
		if (selected != null)
		{
			// The layout's GetSelectedThumbnail returns its preview cell, not the picker's
			// selection, and that preview is what gets re-indexed here.
			PresetGradientThumbnail preview = Layout().Layout().GetSelectedThumbnail();
			preview.SetIndex(selected.Index());
			return preview;
		}
		return null;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal PresetGradientType GetGradientType()
	{
		return Layout().GetGradientType();
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal void SetGradientType(PresetGradientType P_0)
	{
		Layout().SetGradientType(P_0);
	}
}
