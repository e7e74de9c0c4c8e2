/*
 * A picker grid backed by a PresetGradientLayout, which it creates in 泋 and which receives the
 * workbook through Attach. The gradient type getter reads the selected cell. The setter passes
 * SetHoveredWhere a test that matches a cell by its type.
 */
using 勅 = SpreadsheetGear.勅;
using SpreadsheetGear.Shapes;

internal class PresetGradientPicker : PickerGrid<PresetGradientThumbnail>
{
	private PresetGradientLayout layout;

	public PresetGradientPicker()
	{
	}

	internal override PickerGridLayout<PresetGradientThumbnail> 泋()
	{
		return layout = new PresetGradientLayout(this);
	}

	internal void SetWorkbook(勅 P_0)
	{
		Layout().Attach(P_0);
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal PresetGradientLayout Layout()
	{
		return layout;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal PresetGradientThumbnail GetSelectedThumbnail()
	{
		return GetSelectedItem();
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal PresetGradientType GetGradientType()
	{
		PresetGradientThumbnail thumbnail = GetSelectedThumbnail();
		if (thumbnail == null)
		{
			// With no selection, type 0 is returned.
			return (PresetGradientType)0;
		}
		return thumbnail.GetGradientType();
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal void SetGradientType(PresetGradientType P_0)
	{
		// The table holds each type once, so at most one cell matches.
		SetHoveredWhere(delegate (PresetGradientThumbnail thumbnail)
		{
			return thumbnail.GetGradientType() == P_0;
		});
	}
}
