/*
 * One cell in a color picker grid, holding its color as a ColorFormat in dhx. ColorPalettePanel
 * predicates mark three special items. The djp item opens a ColorDialog when 괜 runs and draws the
 * more-colors image. The dju item draws "Automatic" or a bold "A", and the djw item draws "None"
 * or a red diagonal. Every other item fills a swatch with its color resolved against
 * panel.Selection, then draws a border. Value and SetValue convert between ColorChoice and
 * ColorFormat through the same panel key.
 */
using 勅 = SpreadsheetGear.勅;
using ColorFormat = SpreadsheetGear.Shapes.ColorFormat;
using System.Drawing;
using System.Windows.Forms;

internal partial class ColorItem : PickerGridCell
{
	/// <summary>
	/// Supplies the key that colors are resolved against, so it must be set before any conversion
	/// runs.
	/// </summary>
	private ColorPalettePanel panel;

	internal ColorItem(int index, ColorPalettePanel panel)
		: base(index)
	{
		dhx = new ColorFormat(SpreadsheetGear.Colors.Empty);
		this.panel = panel;
	}

	internal ColorItem(int index, ColorPalettePanel panel, ColorFormat color)
		: this(index, panel)
	{
		// The chained constructor has already set panel, which ConvertValue and ItemKey need.
		SetColorValue(color);
	}

	internal ColorItem(int index, ColorPalettePanel panel, ColorChoice value)
		: this(index, panel)
	{
		SetValue(value);
	}

	internal override bool 곃()
	{
		return !ColorPalettePanel.djp(this);
	}

	internal 勅 ItemKey()
	{
		return panel.Selection;
	}

	private bool PanelHasSelection()
	{
		return panel.HasSelection;
	}

	internal override bool 괜()
	{
		if (ColorPalettePanel.djp(this))
		{
			ColorDialog colorDialog = new ColorDialog();
			ColorItem selectedItem = panel.GetSelectedItem();
			// The dialog is seeded with the selected item's resolved color only when there is a
			// selected item and Palette is not null; otherwise it opens on its own default.
			if (selectedItem != null && Palette() != null)
			{
				colorDialog.Color = SpreadsheetGear.Drawing.Color.GetDrawingColor(selectedItem.ColorValue().__nbc987b8a2ef6c371173c3c4c(ItemKey()));
			}
			colorDialog.FullOpen = true;
			// A cancelled dialog returns false and leaves dhx unchanged.
			if (colorDialog.ShowDialog() != DialogResult.OK)
			{
				return false;
			}
			ColorFormat chosen = new ColorFormat(SpreadsheetGear.Drawing.Color.GetSpreadsheetGearColor(colorDialog.Color));
			// Picking the color already held still returns true, but dhx is left as is and
			// Selected(false) is skipped.
			if (!chosen.Equals((object)ColorValue()))
			{
				SetColorValue(chosen);
				Selected(false);
			}
			return true;
		}
		return base.괜();
	}

	internal ColorFormat ColorValue()
	{
		return dhx;
	}

	internal void SetColorValue(ColorFormat value)
	{
		dhx = value;
	}

	internal ColorChoice Value()
	{
		// The order of checks matters: dju wins over djw, and an ordinary item with no key reports
		// the same choice as the djw item.
		if (ColorPalettePanel.dju(this))
		{
			return ColorChoice.__nd3d5aef8d9089b9a45e08a37;
		}
		if (ColorPalettePanel.djw(this))
		{
			return ColorChoice.__nd4fe012e34da90638e4e5613;
		}
		if (ItemKey() != null)
		{
			return dhx.__n21c46a61a5a1bff62d72788a(ItemKey());
		}
		return ColorChoice.__nd4fe012e34da90638e4e5613;
	}

	internal void SetValue(ColorChoice value)
	{
		dhx = ConvertValue(value);
	}

	internal ColorFormat ConvertValue(ColorChoice value)
	{
		// With no key there is nothing to resolve against, so the result is Transparent whatever
		// the value is.
		if (ItemKey() == null)
		{
			return new ColorFormat(SpreadsheetGear.Colors.Transparent);
		}
		// The call is bound at run time on the actual type of value, passing the key and the
		// panel's HasSelection flag.
		return ((dynamic)value).__nd4fe012e34da90638e4e5613(ItemKey(), PanelHasSelection());
	}

	internal override string 满()
	{
		if (ItemKey() == null)
		{
			return string.Empty;
		}
		return ColorPalettePanel.djp(this, ItemKey());
	}

	internal override bool 痕()
	{
		return false;
	}

	internal 㤋 Palette()
	{
		return panel.SelectedColor;
	}

	internal override void 漺(議 context, Graphics graphics, 舀 font, Rectangle bounds, bool showText, bool highlighted)
	{
		if (ColorPalettePanel.dju(this))
		{
			if (showText)
			{
				艙.aac(graphics, font, FontStyle.Regular, bounds, "Automatic", highlighted, -1);
				return;
			}
			graphics.FillRectangle(SystemBrushes.Window, bounds);
			艙.aac(graphics, font, FontStyle.Bold, bounds, "A", highlighted, -1);
			return;
		}
		if (ColorPalettePanel.djw(this))
		{
			if (showText)
			{
				艙.aac(graphics, font, FontStyle.Regular, bounds, "None", highlighted, -1);
				return;
			}
			graphics.FillRectangle(SystemBrushes.Window, bounds);
			using Pen pen = new Pen(Color.Red, 2f);
			// Right and Bottom lie just outside the rectangle, so the -1 keeps the bottom-left to
			// top-right stroke inside bounds.
			graphics.DrawLine(pen, bounds.X, bounds.Bottom - 1, bounds.Right - 1, bounds.Top);
			return;
		}
		// With showText true, the djp item falls through and draws as an ordinary swatch.
		if (ColorPalettePanel.djp(this) && !showText)
		{
			graphics.DrawImage(SpreadsheetGear.Windows.Forms.Properties.Resources.moreColors_Image, bounds);
			return;
		}
		if (Palette() != null)
		{
			ColorFormat color = ColorValue();
			if (color != null)
			{
				using SolidBrush brush = new SolidBrush(SpreadsheetGear.Drawing.Color.GetDrawingColor(color.__nbc987b8a2ef6c371173c3c4c(ItemKey())));
				graphics.FillRectangle(brush, bounds);
			}
		}
		// Drawn for every item that reaches this point, including items where Palette or the color
		// is null.
		DrawBorder(graphics, bounds, showText, highlighted);
	}
}
