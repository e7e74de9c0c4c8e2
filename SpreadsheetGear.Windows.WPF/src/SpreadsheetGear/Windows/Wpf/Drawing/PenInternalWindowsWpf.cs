/*
 * Represents a pen for WPF rendering in one of two forms: a pen over any WPF brush, or a
 * solid-color pen whose caps, join and dash pattern come from spreadsheet settings. The stroke
 * settings live in a PenParent. Initialize freezes that PenParent, and the Pen property builds one
 * frozen System.Windows.Media.Pen from it on first access and reuses it. All tests whether a WPF
 * Shape's stroke already matches this pen. IsEqual compares two pens by the identity of their
 * PenParent.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

using SpreadsheetGear.Drawing;

namespace SpreadsheetGear.Windows.Wpf.Drawing
{
	using Brush = System.Windows.Media.Brush;
	class PenInternalWindowsWpf : PenInternal
	{
		/// <summary>
		/// The kind decides how All compares strokes. A Brush pen compares the brush itself, while
		/// a Solid pen compares only the color of a SolidColorBrush.
		/// </summary>
		enum PenKind { Brush, Solid };
		PenKind _kind;
		PenParent _parent;
		/// <summary>
		/// Only the solid-color constructor sets this field. For a brush-based pen, Color returns
		/// the default SpreadsheetGear.Color.
		/// </summary>
		readonly SpreadsheetGear.Color _colorIfSolid;
		System.Windows.Media.Pen _penForReuse;

		internal PenInternalWindowsWpf(System.Windows.Media.Brush brush, double thickness)
		{
			this._kind = PenKind.Brush;
			this._parent = new PenParent(brush, thickness);
		}

		/// <summary>
		/// Both line caps take lineStartCap. The caps are set before SetLineDashStyle runs because
		/// that method reads LineStartCap to choose round dash caps.
		/// </summary>
		internal PenInternalWindowsWpf(SpreadsheetGear.Color color, double thickness, PenLineCap lineStartCap, PenLineJoin lineJoin, SpreadsheetGear.Shapes.LineDashStyle lineDashStyle)
		{
			this._kind = PenKind.Solid;
			this._colorIfSolid = color;
			System.Windows.Media.SolidColorBrush solidColorBrush = new System.Windows.Media.SolidColorBrush(WpfUtilsInternal.Convert(color));
			this._parent = new PenParent(solidColorBrush, thickness);
			this._parent.LineStartCap = lineStartCap;
			this._parent.LineEndCap = lineStartCap;
			this._parent.LineJoin = lineJoin;
			this._parent.SetLineDashStyle(lineDashStyle);
		}

		internal override SpreadsheetGear.Color Color
		{
			get { return this._colorIfSolid; }
		}

		internal PenParent Parent { get { return this._parent; } }

		/// <summary>
		/// The pen is built once from the PenParent and then frozen, so later changes to the
		/// PenParent do not reach a pen that already exists.
		/// </summary>
		internal System.Windows.Media.Pen Pen
		{
			get
			{
				if (this._penForReuse == null)
				{
					this._penForReuse = new System.Windows.Media.Pen(this._parent.Brush, this._parent.Thickness);
					DoubleCollection dashStyle = this._parent.DashArray;
					// A DashStyle is attached only when the dash array has entries. An empty
					// array, as left by a solid dash style, keeps the default solid stroke.
					if (dashStyle != null && dashStyle.Count > 0)
					{
						System.Windows.Media.DashStyle style = new System.Windows.Media.DashStyle();
						style.Dashes = dashStyle;
						style.Offset = this._parent.LineDashOffset;
						this._penForReuse.DashStyle = style;
						this._penForReuse.DashCap = this._parent.LineDashCap;
					}
					this._penForReuse.EndLineCap = this._parent.LineEndCap;
					this._penForReuse.LineJoin = this._parent.LineJoin;
					this._penForReuse.MiterLimit = this._parent.MiterLimit;
					this._penForReuse.StartLineCap = this._parent.LineStartCap;
					this._penForReuse.Thickness = this._parent.Thickness;
					// Freezing makes the pen read-only, so the single cached instance can be
					// handed out on every access.
					this._penForReuse.Freeze();
				}
				return this._penForReuse;
			}
		}

		internal override float Thickness
		{
			get { return (float)this._parent.Thickness; }
		}

		/// <summary>
		/// Returns true only when the shape's stroke brush and every stroke setting equal this
		/// pen's. Thickness, offset and miter limit are compared as exact doubles.
		/// </summary>
		internal bool All(Shape shape)
		{
			Brush b = shape.Stroke;
			switch (this._kind)
			{
				case PenKind.Brush:
					if (!WpfUtilsInternal.Equals(b, this._parent.Brush))
						return false;
					break;
				case PenKind.Solid:
					System.Windows.Media.SolidColorBrush scb = b as System.Windows.Media.SolidColorBrush;
					// A null stroke, or any brush that is not a SolidColorBrush, counts as a
					// mismatch for a solid pen.
					if (scb == null || !WpfUtilsInternal.Equals(scb.Color, Color))
						return false;
					break;
			}
			return
				WpfUtilsInternal.Equals(shape.StrokeDashArray, this._parent.DashArray) &&
				shape.StrokeDashCap == this._parent.LineDashCap &&
				shape.StrokeDashOffset == this._parent.LineDashOffset &&
				shape.StrokeEndLineCap == this._parent.LineEndCap &&
				shape.StrokeLineJoin == this._parent.LineJoin &&
				shape.StrokeMiterLimit == this._parent.MiterLimit &&
				shape.StrokeStartLineCap == this._parent.LineStartCap &&
				shape.StrokeThickness == this._parent.Thickness;
		}

		/// <summary>
		/// The other pen must be a PenInternalWindowsWpf, or the cast throws. Two pens are equal
		/// only when they share the same PenParent instance, not when they merely have matching
		/// settings.
		/// </summary>
		internal override bool IsEqual(PenInternal other)
		{
			return ((PenInternalWindowsWpf)other).Parent == this.Parent;
		}

		internal override void Dispose()
		{
		}

		/// <summary>
		/// Freezes the brush and dash array. SetLineDashStyle can no longer change the dash array
		/// after this, because a frozen DoubleCollection cannot be cleared or added to.
		/// </summary>
		internal override void Initialize()
		{
			this._parent.Freeze();
		}
	}
}
