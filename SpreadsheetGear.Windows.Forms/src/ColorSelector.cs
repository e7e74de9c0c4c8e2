/*
 * Drop-down grid of ColorItem cells whose layout is the ColorPalettePanel that 泋 creates and keeps
 * in palettePanel. Every member that reads palettePanel depends on 泋 having run first. A selection
 * can be set as a ColorFormat or as a ColorChoice. Both setters scan the items through
 * SetHoveredWhere, copy the value into the djp item, and flag only the first matching item. The
 * drop-down is repainted only when that match is the djp item. ColorsEqual compares formats with
 * their numeric parts rounded to two decimals.
 */
using 䚚 = SpreadsheetGear.䚚;
using ColorFormat = SpreadsheetGear.Shapes.ColorFormat;
using 勅 = SpreadsheetGear.勅;
using System;

internal partial class ColorSelector : PickerGrid<ColorItem>
{
	private ColorPalettePanel palettePanel;

	internal override PickerGridLayout<ColorItem> 泋()
	{
		return palettePanel = new ColorPalettePanel(this);
	}

	internal 勅 SelectedColor()
	{
		return palettePanel.Selection;
	}

	internal bool IsAutomatic()
	{
		return palettePanel.HasSelection;
	}

	internal void SetSelectedColor(勅 color, bool automatic)
	{
		// Casting to object compares references, so an equal but distinct color object still
		// counts as a change and triggers the update and Invalidate.
		if ((object)SelectedColor() != (object)color || palettePanel.HasSelection != automatic)
		{
			palettePanel.djp(color, automatic);
			Invalidate();
		}
	}

	internal ColorFormat SelectedSpreadsheetColor()
	{
		ColorItem item = GetCurrentItem();
		if (item == null)
		{
			// With no current item, an empty color is reported instead of null.
			return new ColorFormat(SpreadsheetGear.Colors.Empty);
		}
		return item.ColorValue();
	}

	internal void SetSelectedSpreadsheetColor(ColorFormat color)
	{
		// Captured by the lambda across all items, so once hasMatch is set no later item can
		// match.
		bool hasMatch = false;
		bool changed = false;
		SetHoveredWhere(item =>
		{
			bool matched = false;
			bool isMoreColors = ColorPalettePanel.djp(item);
			ColorPalettePanel.dju(item);
			// Uses the non-short-circuit | to let the djp item take part even when it is not
			// visible.
			if (item.Visible() | isMoreColors)
			{
				if (isMoreColors)
				{
					// The djp item first takes the requested color, so it matches whenever no
					// earlier item did. For example, a color missing from the palette ends up
					// selected on the djp item and sets changed.
					item.SetColorValue(color);
				}
				matched = !hasMatch && ColorsEqual(item.ColorValue(), color);
				if (isMoreColors & matched)
				{
					changed = true;
				}
			}
			hasMatch |= matched;
			return matched;
		});
		if (changed)
		{
			InvalidateDropDown();
		}
	}

	private bool ColorsEqual(ColorFormat first, ColorFormat second)
	{
		if (!first.__n21c46a61a5a1bff62d72788a(second))
		{
			return false;
		}
		// Entries are equal when their first values match exactly and their second values agree
		// after rounding to two places. For example, 0.251 and 0.254 both round to 0.25.
		return 䚚.__nd3d5aef8d9089b9a45e08a37<ColorFormat.__nbc987b8a2ef6c371173c3c4c>(first.ⲇ(), second.ⲇ(), (left, right) => left.__nd4fe012e34da90638e4e5613() == right.__nd4fe012e34da90638e4e5613() && Math.Round((double)left.__nd3d5aef8d9089b9a45e08a37(), 2) == Math.Round((double)right.__nd3d5aef8d9089b9a45e08a37(), 2));
	}

	internal ColorChoice SelectedColorValue()
	{
		ColorItem item = GetCurrentItem();
		if (item == null)
		{
			// With no current item, the choice is built from an empty color and the current
			// IsAutomatic flag.
			return ColorChoice.__nd3d5aef8d9089b9a45e08a37(SpreadsheetGear.Colors.Empty, IsAutomatic());
		}
		return item.Value();
	}

	internal void SetSelectedValue(ColorChoice value)
	{
		bool hasMatch = false;
		bool changed = false;
		SetHoveredWhere(item =>
		{
			bool matched = false;
			bool isMoreColors = ColorPalettePanel.djp(item);
			bool isAutomaticItem = ColorPalettePanel.dju(item);
			bool isNoneItem = ColorPalettePanel.djw(item);
			if (item.Visible() | isMoreColors)
			{
				// Each item converts the value itself because the result depends on the panel key
				// and selection flag.
				ColorFormat converted = item.ConvertValue(value);
				if (isMoreColors)
				{
					item.SetColorValue(converted);
				}
				// Priority is: an earlier match blocks the item, then the dju and djw items match
				// on the value's flags, and otherwise the converted colors are compared.
				if (hasMatch)
				{
					matched = false;
				}
				else if ((isAutomaticItem && value.__n3dbd8a0ced0f8fcadc81d608()) || (isNoneItem && value.__nc7445d8d9791d5c6b618d16d()))
				{
					matched = true;
				}
				else
				{
					matched = ColorsEqual(item.ColorValue(), converted);
				}
				// Only a match on the djp item changes what the drop-down shows, so only that case
				// repaints it.
				if (isMoreColors & matched)
				{
					changed = true;
				}
			}
			hasMatch |= matched;
			return matched;
		});
		if (changed)
		{
			InvalidateDropDown();
		}
	}

	internal bool ShowAutomatic()
	{
		return palettePanel.ShowThemeColors;
	}

	internal void SetShowNone(bool value)
	{
		palettePanel.dju(value);
	}

	internal bool ShowNone()
	{
		return palettePanel.ShowStandardColors;
	}

	internal void SetShowMore(bool value)
	{
		palettePanel.djw(value);
	}

	internal bool ShowMore()
	{
		return palettePanel.ShowMoreColors;
	}

	internal void SetSelectedFlag(bool value)
	{
		palettePanel.djp(value);
	}

	private ColorItem GetCurrentItem()
	{
		return GetSelectedItem();
	}
}
