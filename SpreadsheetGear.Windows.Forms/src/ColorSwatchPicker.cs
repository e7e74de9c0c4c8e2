/*
 * Gallery control that lets the user pick a fill from a grid of color swatches, exposed through
 * IColorSwatchPicker. CreateModel stores the ColorSwatchModel it creates, and the color, worksheet
 * and selection members delegate to it, so they need CreateModel to have run first. Setting colors
 * rebuilds the swatches, resets the control to its default size and repaints it.
 */
using System;
using System.Collections.Generic;

internal partial class ColorSwatchPicker : GalleryControl<ColorSwatch>, IColorSwatchPicker
{
	private ColorSwatchModel swatchModel;

	public ColorSwatchPicker()
	{
	}

	internal override GalleryModel<ColorSwatch> CreateModel()
	{
		return swatchModel = new ColorSwatchModel(this);
	}

	internal List<PatternFillInfo> GetColors()
	{
		return swatchModel.GetColors();
	}

	internal void SetColors(List<PatternFillInfo> colors)
	{
		swatchModel.SetColors(colors);
		Size = DefaultSize;
		Invalidate();
	}

	/// <summary>
	/// Returns null when no swatch is selected.
	/// </summary>
	internal PatternFillInfo GetSelectedColor()
	{
		ColorSwatch swatch = SelectedSwatch;
		if (swatch == null)
		{
			return null;
		}
		return swatch.GetColor();
	}

	/// <summary>
	/// Marks as hovered the swatch whose fill matches color by IsSameFill, through the base
	/// SetHoveredWhere.
	/// </summary>
	internal void SetSelectedColor(PatternFillInfo color)
	{
		SwatchMatchClosure closure = new SwatchMatchClosure();
		closure.color = color;
		SetHoveredWhere(new Predicate<ColorSwatch>(closure.Matches));
	}

	internal SpreadsheetGear.IWorksheet GetWorksheet()
	{
		return swatchModel.GetWorksheet();
	}

	internal void SetWorksheet(SpreadsheetGear.IWorksheet worksheet)
	{
		swatchModel.SetWorksheet(worksheet);
	}

	private ColorSwatch SelectedSwatch
	{
		get { return GetSelectedItem(); }
	}

	List<PatternFillInfo> IColorSwatchPicker.Colors
	{
		get { return GetColors(); }
		set { SetColors(value); }
	}

	string IColorSwatchPicker.Name
	{
		get { return Name; }
		set { Name = value; }
	}

	PatternFillInfo IColorSwatchPicker.SelectedColor
	{
		get { return GetSelectedColor(); }
		set { SetSelectedColor(value); }
	}

	/// <summary>
	/// Captures the target fill so the predicate can compare each swatch's fill with it.
	/// </summary>
	private sealed class SwatchMatchClosure
	{
		internal PatternFillInfo color;

		internal bool Matches(ColorSwatch swatch)
		{
			return swatch.GetColor().IsSameFill(color);
		}
	}
}
