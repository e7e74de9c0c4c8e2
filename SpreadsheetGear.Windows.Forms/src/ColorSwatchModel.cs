/*
 * Gallery model behind the color swatch picker: it holds the list of fills, creates one swatch per
 * fill up to 64, and lays them out in a grid at most four columns wide. Arrow-key moves are mapped
 * onto that grid. When no list has been set, a three-color default list is created lazily. An
 * attached worksheet with a workbook set gives rendering a context tied to that worksheet;
 * otherwise the base context is used.
 */
using RenderContext = SpreadsheetGear.RenderContext;
using System;
using System.Collections.Generic;
using System.Drawing;

internal class ColorSwatchModel : GalleryModel<ColorSwatch>
{
	private List<PatternFillInfo> colors;
	private SpreadsheetGear.IWorksheet worksheet;

	internal ColorSwatchModel(GalleryModel<ColorSwatch>.IRenderContextProvider provider) : base(provider)
	{
	}

	/// <summary>
	/// Three default colors give 3 columns; four or more colors give 4.
	/// </summary>
	internal int GetColumnCount()
	{
		return Math.Min(GetSwatchCount(), 4);
	}

	/// <summary>
	/// Fills beyond the 64th stay in the list but never become swatches.
	/// </summary>
	internal int GetSwatchCount()
	{
		return Math.Min(GetColors().Count, 64);
	}

	internal List<PatternFillInfo> GetColors()
	{
		if (colors == null)
		{
			colors = new List<PatternFillInfo>(3);
			colors.Add(new PatternFillInfo(SpreadsheetGear.Colors.Red));
			colors.Add(new PatternFillInfo(SpreadsheetGear.Colors.Green));
			colors.Add(new PatternFillInfo(SpreadsheetGear.Colors.Blue));
		}
		return colors;
	}

	/// <summary>
	/// Rebuild runs after the assignment so the items are recreated from the new list. A null list
	/// makes the next GetColors fall back to the defaults.
	/// </summary>
	internal void SetColors(List<PatternFillInfo> colors)
	{
		this.colors = colors;
		Rebuild();
	}

	/// <summary>
	/// Ceiling division of swatches by columns: 10 swatches in 4 columns give 2 full rows plus 1
	/// for the remainder, so 3 rows. Zero columns means zero swatches and 0 rows.
	/// </summary>
	internal int GetRowCount()
	{
		int count = GetSwatchCount();
		int columns = GetColumnCount();
		if (columns == 0)
		{
			return 0;
		}
		int rows = count / columns;
		if (count % columns > 0)
		{
			rows++;
		}
		return rows;
	}

	internal SpreadsheetGear.IWorksheet GetWorksheet()
	{
		return worksheet;
	}

	internal void SetWorksheet(SpreadsheetGear.IWorksheet worksheet)
	{
		this.worksheet = worksheet;
	}

	internal override RenderContext CreateRenderContext(Graphics graphics, GalleryMetrics metrics)
	{
		if (GetWorksheet() != null && GetWorksheet().WorkbookSet != null)
		{
			return metrics.CreateRenderContext(graphics, GetWorksheet());
		}
		return base.CreateRenderContext(graphics, metrics);
	}

	/// <summary>
	/// Swatch i gets fill i, so item order matches color order.
	/// </summary>
	internal override List<ColorSwatch> CreateItems()
	{
		List<ColorSwatch> items = new List<ColorSwatch>(GetSwatchCount());
		for (int i = 0; i < GetSwatchCount(); i++)
		{
			items.Add(new ColorSwatch(this, i, GetColors()[i]));
		}
		return items;
	}

	/// <summary>
	/// Places items left to right and wraps after each full row. With padding 2, width 16 and 4
	/// columns, the fifth item lands at x 2, one item height below the first. The returned size is
	/// the grid plus padding on both sides.
	/// </summary>
	internal override Size ArrangeItems(GalleryMetrics metrics)
	{
		int padding = metrics.GetPadding();
		int itemWidth = metrics.GetItemWidth();
		int itemHeight = metrics.GetItemHeight();
		int x = padding;
		int y = padding;
		int column = 0;
		int columns = GetColumnCount();
		for (int i = 0; i < ItemCount(); i++)
		{
			GetItems()[i].Bounds = new Rectangle(x, y, itemWidth, itemHeight);
			x += itemWidth;
			column++;
			if (column >= columns)
			{
				column = 0;
				x = padding;
				y += itemHeight;
			}
		}
		return new Size(itemWidth * GetColumnCount() + padding * 2, itemHeight * GetRowCount() + padding * 2);
	}

	/// <summary>
	/// A grid move can land on an empty cell in the last row, and such an index wraps to 0 or
	/// clamps to the last swatch. With 10 swatches, last is 9, and an index of 11 becomes 0 with
	/// wrap or 9 without.
	/// </summary>
	internal override int MoveSelection(int index, bool vertical, bool wrap)
	{
		index = UiHelper.MoveGridIndex(index, GetRowCount(), GetColumnCount(), vertical, wrap);
		int last = GetSwatchCount() - 1;
		if (index > last)
		{
			index = wrap ? 0 : last;
		}
		return index;
	}
}
