/*
 * Wraps a WPF LinearGradientBrush as the WPF-side brush for a gradient IGradientBrush. The parent
 * goes to the base class, and the WPF brush is exposed through Brush.
 */
using System.Windows;
using System.Windows.Media;
using SpreadsheetGear.Drawing;

namespace SpreadsheetGear.Windows.Wpf.Drawing
{
	using Brush = System.Windows.Media.Brush;
	class GradientBrushInternalWindowsWpf : BrushInternalWindowsWpf
	{
		readonly LinearGradientBrush _brush;

		private GradientBrushInternalWindowsWpf(LinearGradientBrush brush, SpreadsheetGear.Drawing.IGradientBrush parent)
			: base(parent)
		{
			this._brush = brush;
		}

		internal override Brush Brush { get { return this._brush; } }
	}
}
