/*
 * Lays out a grid of gradient variant cells whose size depends on the layout mode. Mode 0 gives 8
 * cells in 4 columns, mode 1 gives 5 cells in 5 columns, and any other mode gives none. Apply
 * stores the workbook, gradient kind and a copy of the stops, then rebuilds the cells when the
 * mode changes and otherwise only drops their cached images. Static tables map a cell index to an
 * angle or an alignment, and the thumbnails read these when they render. A separate preview
 * thumbnail is created with each cell list and disposed with it.
 */
using 勅 = SpreadsheetGear.勅;
using System.Collections.Generic;

internal partial class GradientVariantLayout : PickerGridLayout<GradientVariantThumbnail>
{
	private GradientVariantThumbnail previewThumbnail;

	private 羑 layoutMode;

	private 勅 workbook;

	internal GradientVariantLayout(PickerGridLayout<GradientVariantThumbnail>.IRenderContextProvider P_0)
		: base(P_0)
	{
		layoutMode = (羑)0;
		// Until Apply runs, mode 0 is in effect, so the grid has 8 items in 4 columns.
		ark = (GradientKind)0;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal int GetColumnCount()
	{
		return GetLayoutModeValue() switch
		{
			(羑)0 => 4, 
			(羑)1 => 5, 
			_ => 0, 
		};
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal GradientVariantThumbnail GetHeaderPage()
	{
		return previewThumbnail;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal 羑 GetLayoutModeValue()
	{
		return layoutMode;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal List<GradientStop> GetSources()
	{
		return arl;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal GradientKind GetDirection()
	{
		return ark;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal int GetItemCount()
	{
		return GetLayoutModeValue() switch
		{
			(羑)0 => 8, 
			(羑)1 => 5, 
			_ => 0, 
		};
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal int GetRowCount()
	{
		// Rounds the row count up: 8 items in 4 columns give 2 rows, and 5 items in 5 columns give
		// 1.
		int num = GetItemCount();
		int num2 = GetColumnCount();
		int num3 = num / num2;
		if (num % num2 > 0)
		{
			num3++;
		}
		return num3;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal 勅 GetWorkbookValue()
	{
		return workbook;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal void SetWorkbook(勅 P_0)
	{
		workbook = P_0;
	}

	internal override List<GradientVariantThumbnail> 淖()
	{
		// The preview cell is not in the returned list; it starts at index 0 and is replaced each
		// time the list is built.
		previewThumbnail = new GradientVariantThumbnail(this, 0);
		List<GradientVariantThumbnail> list = new List<GradientVariantThumbnail>(GetItemCount());
		for (int i = 0; i < GetItemCount(); i++)
		{
			list.Add(new GradientVariantThumbnail(this, i));
		}
		return list;
	}

	internal override System.Drawing.Size 港(舀 P_0)
	{
		// zr() supplies the outer margin and zu() the width and height of each square cell.
		int num = P_0.zr();
		int num2 = P_0.zu();
		int left = num;
		int top = num;
		int num3 = 0;
		int num4 = 0;
		int num5 = GetColumnCount();
		for (int i = 0; i < GetItemCount(); i++)
		{
			GetItems()[i].Bounds(new System.Drawing.Rectangle(left, top, num2, num2));
			left += num2;
			num3++;
			if (num3 >= num5)
			{
				num3 = 0;
				left = num;
				top += num2;
				num4++;
			}
		}
		// With a margin of 2 and cells of 20 in mode 0, the size is 20*4+4 = 84 by 20*2+4 = 44.
		return new System.Drawing.Size(num2 * GetColumnCount() + num * 2, num2 * GetRowCount() + num * 2);
	}

	protected override void 胵()
	{
		// The preview is not among the items, so it has to be released here before the base
		// cleanup.
		if (previewThumbnail != null)
		{
			previewThumbnail.産();
		}
		base.胵();
	}

	internal override int 溈(int P_0, bool P_1, bool P_2)
	{
		return 艙.aac(P_0, GetRowCount(), GetColumnCount(), P_1, P_2);
	}

	/// <summary>
	/// Indices 0 to 7 each get their own angle in degrees; any other index falls back to 90, the
	/// same as index 0.
	/// </summary>
	internal static double GetAngleForIndex(int P_0)
	{
		return P_0 switch
		{
			0 => 90.0, 
			1 => 270.0, 
			2 => 0.0, 
			3 => 180.0, 
			4 => 45.0, 
			5 => 135.0, 
			6 => 315.0, 
			7 => 225.0, 
			_ => 90.0, 
		};
	}

	/// <summary>
	/// Indices 0 to 4 each get their own value; any other index gets the same value as index 0.
	/// </summary>
	internal static GradientColor GetAlignmentForIndex(int P_0)
	{
		return P_0 switch
		{
			0 => (GradientColor)128, 
			1 => (GradientColor)96, 
			2 => (GradientColor)0, 
			3 => (GradientColor)64, 
			4 => (GradientColor)32, 
			_ => (GradientColor)128, 
		};
	}

	internal bool Apply(勅 P_0, 羑 P_1, GradientKind P_2, List<GradientStop> P_3)
	{
		// The workbook is stored even when the call turns out to be a no-op.
		SetWorkbook(P_0);
		bool flag = !(layoutMode == P_1);
		// Returns false, and changes nothing else, when mode and kind are unchanged and the check
		// on the stored and new stop lists passes.
		if (!flag && ark == P_2 && 艙.aac(GetSources(), P_3))
		{
			return false;
		}
		layoutMode = P_1;
		ark = P_2;
		int count = P_3.Count;
		if (GetSources() == null)
		{
			arl = new List<GradientStop>();
		}
		// The stops are copied one by one into the layout's own list, so later Add or Remove calls
		// on the caller's list do not reach this layout.
		GetSources().Clear();
		arl.Capacity = count;
		for (int i = 0; i < count; i++)
		{
			GetSources().Add(P_3[i]);
		}
		// Item and column counts depend on the mode, so a mode change calls Rebuild. Otherwise the
		// cells keep their indices and only their bitmaps are released, so GetImage renders them
		// again with the new kind and stops.
		if (flag)
		{
			Rebuild();
		}
		else
		{
			ReleaseImages();
		}
		return true;
	}

	private void ReleaseImages()
	{
		if (previewThumbnail != null)
		{
			previewThumbnail.ReleaseImage();
		}
		if (GetItems() != null)
		{
			foreach (GradientVariantThumbnail thumbnail in GetItems())
			{
				thumbnail.ReleaseImage();
			}
		}
	}
}
