/*
 * Holds the mutable stroke settings (brush, thickness, caps, join, miter limit and dash pattern)
 * that PenInternalWindowsWpf turns into a WPF Pen or compares against a Shape's stroke.
 * SetLineDashStyle turns a spreadsheet dash style into a WPF dash array. Freeze makes the brush
 * and dash array read-only once the settings are final.
 */
using System.Windows.Media;
using SpreadsheetGear.Drawing;

namespace SpreadsheetGear.Windows.Wpf.Drawing
{
	using Brush = System.Windows.Media.Brush;
	class PenParent
	{
		Brush _brush;
		DoubleCollection _dashArray;
		PenLineCap _lineDashCap;
		double _lineDashOffset;
		SpreadsheetGear.Shapes.LineDashStyle _lineDashStyle;
		PenLineCap _lineEndCap;
		PenLineJoin _lineJoin;
		double _miterLimit;
		PenLineCap _lineStartCap;
		double _thickness;

		/// <summary>
		/// The defaults match a plain solid WPF stroke: flat caps, miter join, miter limit 10 and
		/// an empty dash array.
		/// </summary>
		internal PenParent(Brush brush, double thickness)
		{
			this.Brush = brush;
			this.DashArray = new DoubleCollection();
			this.LineDashCap = PenLineCap.Flat;
			this.LineDashOffset = 0;
			this.LineDashStyle = SpreadsheetGear.Shapes.LineDashStyle.Solid;
			this.LineEndCap = PenLineCap.Flat;
			this.LineJoin = PenLineJoin.Miter;
			this.MiterLimit = 10;
			this.LineStartCap = PenLineCap.Flat;
			this.Thickness = thickness;
		}

		internal Brush Brush { get { return this._brush; } set { this._brush = value; } }
		internal DoubleCollection DashArray { get { return this._dashArray; } set { this._dashArray = value; } }
		internal PenLineCap LineDashCap { get { return this._lineDashCap; } set { this._lineDashCap = value; } }
		internal double LineDashOffset { get { return this._lineDashOffset; } set { this._lineDashOffset = value; } }
		internal SpreadsheetGear.Shapes.LineDashStyle LineDashStyle { get { return this._lineDashStyle; } set { this._lineDashStyle = value; } }
		internal PenLineCap LineEndCap { get { return this._lineEndCap; } set { this._lineEndCap = value; } }
		internal PenLineJoin LineJoin { get { return this._lineJoin; } set { this._lineJoin = value; } }
		internal double MiterLimit { get { return this._miterLimit; } set { this._miterLimit = value; } }
		internal PenLineCap LineStartCap { get { return this._lineStartCap; } set { this._lineStartCap = value; } }
		internal double Thickness { get { return this._thickness; } set { this._thickness = value; } }

		/// <summary>
		/// Rebuilds the dash array from scratch for the given style. LineStartCap must already be
		/// set, because it decides whether dashes get round caps. This must run before Freeze,
		/// since clearing a frozen collection throws.
		/// </summary>
		internal void SetLineDashStyle(SpreadsheetGear.Shapes.LineDashStyle lineDashStyle)
		{
			this.DashArray.Clear();
			this.LineDashCap = PenLineCap.Flat;
			this.LineDashOffset = 0;
			this.LineDashStyle = lineDashStyle;
			// When the style has no dash pattern, the array stays empty and the line is drawn
			// solid.
			float[] ds = DashStyles.GetDashStyle(lineDashStyle);
			if (ds != null)
			{
				if (this.LineStartCap == PenLineCap.Round)
					this.LineDashCap = PenLineCap.Round;
				for (int i = 0; i < ds.Length; i++)
				{
					double d = ds[i];
					// In WPF, dash lengths are in units of pen thickness, and a round dash cap
					// adds half a thickness to each end of a dash. Shortening each dash by 1 and
					// lengthening each gap by 1 keeps the visible pattern. For example, a pattern
					// of 3, 1 becomes 2, 2.
					if (this.LineDashCap == PenLineCap.Round)
					{
						switch (i)
						{
							// Indices 0, 2 and 4 are treated as dashes and lose 1. Every other
							// index gains 1.
							case 0: case 2: case 4: d -= 1; break;
							default: d += 1; break;
						}
					}
					this.DashArray.Add(d);
				}
			}
		}

		/// <summary>
		/// The brush and dash array are shared with any Pen built from them, and freezing lets that
		/// Pen be frozen as well.
		/// </summary>
		internal void Freeze()
		{
			this.Brush.Freeze();
			this.DashArray.Freeze();
		}
	}
}
