/*
 * Lays out a fixed grid of 24 preset gradient cells, four per row in six rows. A static table maps
 * each cell index to a preset gradient type, so the table's order is the order shown. The layout
 * holds the workbook whose state the thumbnails copy when they render. It also holds a preview
 * thumbnail that is created and released along with the cells.
 */
using 勅 = SpreadsheetGear.勅;
using System.Collections.Generic;
using SpreadsheetGear.Shapes;

internal class PresetGradientLayout : PickerGridLayout<PresetGradientThumbnail>
{
	private PresetGradientThumbnail previewThumbnail;

	private const int RowCount = 6;

	private const int ColumnCount = 4;

	private 勅 workbook;

	/// <summary>
	/// The entries are the values 0 to 23, each once, so every type appears in exactly one cell.
	/// </summary>
	private static readonly PresetGradientType[] GradientTypes = new PresetGradientType[24]
	{
		(PresetGradientType)6,
		(PresetGradientType)12,
		(PresetGradientType)15,
		(PresetGradientType)4,
		(PresetGradientType)11,
		(PresetGradientType)5,
		(PresetGradientType)16,
		(PresetGradientType)1,
		(PresetGradientType)7,
		(PresetGradientType)8,
		(PresetGradientType)14,
		(PresetGradientType)18,
		(PresetGradientType)23,
		(PresetGradientType)17,
		(PresetGradientType)13,
		(PresetGradientType)0,
		(PresetGradientType)19,
		(PresetGradientType)20,
		(PresetGradientType)9,
		(PresetGradientType)10,
		(PresetGradientType)2,
		(PresetGradientType)3,
		(PresetGradientType)22,
		(PresetGradientType)21
	};

	internal PresetGradientLayout(PickerGridLayout<PresetGradientThumbnail>.IRenderContextProvider P_0)
		: base(P_0)
	{
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal PresetGradientThumbnail GetSelectedThumbnail()
	{
		return previewThumbnail;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal 勅 GetWorkbook()
	{
		return workbook;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal void SetWorkbook(勅 P_0)
	{
		workbook = P_0;
	}

	internal override List<PresetGradientThumbnail> 淖()
	{
		// This must equal the table length and RowCount times ColumnCount: 6*4 = 24.
		int num = 24;
		previewThumbnail = new PresetGradientThumbnail(this, 0);
		List<PresetGradientThumbnail> list = new List<PresetGradientThumbnail>(num);
		for (int i = 0; i < num; i++)
		{
			list.Add(new PresetGradientThumbnail(this, i));
		}
		return list;
	}

	internal override System.Drawing.Size 港(舀 P_0)
	{
		int num = P_0.zr();
		int num2 = P_0.zu();
		int left = num;
		int top = num;
		int num3 = 0;
		int num4 = 0;
		for (int i = 0; i < ItemCount(); i++)
		{
			// Cell i goes to column i % 4 and row i / 4, so cell 5 sits at column 1, row 1.
			GetItems()[i].Bounds(new System.Drawing.Rectangle(left, top, num2, num2));
			left += num2;
			num3++;
			if (num3 >= 4)
			{
				num3 = 0;
				left = num;
				top += num2;
				num4++;
			}
		}
		// With a margin of 2 and cells of 20, the size is 20*4+4 = 84 by 20*6+4 = 124.
		return new System.Drawing.Size(num2 * 4 + num * 2, num2 * 6 + num * 2);
	}

	protected override void 胵()
	{
		if (previewThumbnail != null)
		{
			previewThumbnail.産();
		}
		base.胵();
	}

	internal void Attach(勅 P_0)
	{
		SetWorkbook(P_0);
	}

	internal override int 溈(int P_0, bool P_1, bool P_2)
	{
		// The fixed row and column counts are passed along with the index and both flags.
		return 艙.aac(P_0, 6, 4, P_1, P_2);
	}

	internal static PresetGradientType GetGradientTypeForIndex(int P_0)
	{
		// An index outside 0 to 23 throws IndexOutOfRangeException.
		return GradientTypes[P_0];
	}
}
