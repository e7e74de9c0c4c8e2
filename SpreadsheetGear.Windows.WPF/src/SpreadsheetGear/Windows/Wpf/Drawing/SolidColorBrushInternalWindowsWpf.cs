/*
 * Wraps one spreadsheet color as a WPF SolidColorBrush so the drawing layer can hand out the WPF
 * brush and the original color together.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Media;

using SpreadsheetGear.Drawing;

namespace SpreadsheetGear.Windows.Wpf.Drawing
{
	using Brush = System.Windows.Media.Brush;
	partial class SolidColorBrushInternalWindowsWpf : SolidColorBrushInternal
	{
		readonly SpreadsheetGear.Color _color;
		readonly System.Windows.Media.SolidColorBrush _brush;

		internal SolidColorBrushInternalWindowsWpf(SpreadsheetGear.Color color)
		{
			this._color = color;
			this._brush = new System.Windows.Media.SolidColorBrush(WpfUtilsInternal.Convert(color));
		}

		internal override Brush Brush { get { return this._brush; } }
		internal override SpreadsheetGear.Color Color { get { return this._color; } }

		/// <summary>
		/// Matches only another SolidColorBrush whose color equals this one's. Any other brush
		/// type, or null, returns false.
		/// </summary>
		internal override bool IsEqual(Brush other)
		{
			System.Windows.Media.SolidColorBrush scb = other as System.Windows.Media.SolidColorBrush;
			return scb != null && WpfUtilsInternal.Equals(scb.Color, Color);
		}
	}
}
