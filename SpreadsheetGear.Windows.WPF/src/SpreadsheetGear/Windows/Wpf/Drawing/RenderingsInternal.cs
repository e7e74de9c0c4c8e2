/*
 * Caches the WPF brushes and pens used while rendering so that equal requests get the same
 * instance back. Shareable IBrush objects are kept in a dictionary keyed by the brush. Solid-color
 * brushes and pens are kept in lists and found by comparing color and stroke settings. Each of
 * these also has a single most-recent entry that is checked before the list is scanned. New
 * brushes and pens are initialized before they are stored, so every cached item is already frozen
 * or prepared.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using SpreadsheetGear.Shapes;

namespace SpreadsheetGear.Windows.Wpf.Drawing
{
	class RenderingsInternal
	{
		RenderingsParent _parent;
		Dictionary<SpreadsheetGear.Drawing.IBrush, BrushInternal> _brushes;
		List<SolidColorBrushInternalWindowsWpf> _solidColorBrushes;
		List<PenInternalWindowsWpf> _pens;

		/// <summary>
		/// The last brush and pen returned. A repeat request with the same settings returns them
		/// without a list scan.
		/// </summary>
		SolidColorBrushInternalWindowsWpf _solidColorBrushCache;
		PenInternalWindowsWpf _penCache;

		internal RenderingsInternal(RenderingsParent parent)
		{
			this._parent = parent;
			this._brushes = new Dictionary<SpreadsheetGear.Drawing.IBrush, BrushInternal>();
			this._solidColorBrushes = new List<SolidColorBrushInternalWindowsWpf>();
			this._pens = new List<PenInternalWindowsWpf>();
		}

		internal RenderingsParent Parent { get { return this._parent; } }

		internal void Initialize()
		{
		}

		/// <summary>
		/// A shareable brush found in the dictionary is attached to the parent and reused.
		/// Otherwise a new internal brush is created and initialized. Only shareable ones are
		/// stored, so a non-shareable brush gets a fresh instance on every call.
		/// </summary>
		internal BrushInternal CacheBrush(SpreadsheetGear.Drawing.IBrush parentBrush)
		{
			bool shareable = parentBrush.IsShareable();
			BrushInternal brush;
			if (shareable && this._brushes.TryGetValue(parentBrush, out brush))
			{
				parentBrush.SetBrushInternal(brush);
			}
			else
			{
				brush = parentBrush.CreateBrushInternal();
				brush.Initialize();
				if (shareable)
					this._brushes.Add(parentBrush, brush);
			}
			return brush;
		}

		internal PenInternalWindowsWpf CachePen(SpreadsheetGear.Color color, double thickness, PenLineCap penLineCap, PenLineJoin penLineJoin, LineDashStyle lineDashStyle)
		{
			// An empty or transparent color yields no pen, and callers receive null.
			if (color.IsEmptyOrTransparent)
				return null;
			// Lookup order: last pen, then a linear scan of all cached pens, then a new pen. The
			// new pen is initialized, which freezes it, and then stored as both the last pen and a
			// list entry.
			if (!EqualPen(this._penCache, color, thickness, penLineCap, penLineJoin, lineDashStyle))
			{
				foreach (PenInternalWindowsWpf pen in this._pens)
				{
					if (EqualPen(pen, color, thickness, penLineCap, penLineJoin, lineDashStyle))
						return (this._penCache = pen);
				}
				this._penCache = new PenInternalWindowsWpf(color, thickness, penLineCap, penLineJoin, lineDashStyle);
				this._penCache.Initialize();
				this._pens.Add(this._penCache);
			}
			return this._penCache;
		}

		internal SolidColorBrushInternal CacheSolidColorBrush(SpreadsheetGear.Color color, bool checkTransparent = true)
		{
			// With checkTransparent false, a transparent or empty color still gets a cached brush
			// instead of null.
			if (checkTransparent)
				if (color.IsEmptyOrTransparent)
					return null;
			if (!EqualSolidColorBrush(this._solidColorBrushCache, color))
			{
				foreach (SolidColorBrushInternalWindowsWpf brush in this._solidColorBrushes)
				{
					if (EqualSolidColorBrush(brush, color))
						return (this._solidColorBrushCache = brush);
				}
				this._solidColorBrushCache = new SolidColorBrushInternalWindowsWpf(color);
				this._solidColorBrushCache.Initialize();
				this._solidColorBrushes.Add(this._solidColorBrushCache);
			}
			return this._solidColorBrushCache;
		}

		/// <summary>
		/// Colors are compared by their packed ARGB value. The end cap is compared with
		/// lineStartCap because PenInternalWindowsWpf uses that one value for both caps.
		/// </summary>
		bool EqualPen(PenInternalWindowsWpf penCache, SpreadsheetGear.Color color, double thickness, PenLineCap lineStartCap, PenLineJoin lineJoin, LineDashStyle lineDashStyle)
		{
			return penCache != null && penCache.Color.ToArgb() == color.ToArgb() && penCache.Parent.LineDashStyle == lineDashStyle && penCache.Parent.Thickness == thickness && penCache.Parent.LineStartCap == lineStartCap && penCache.Parent.LineEndCap == lineStartCap && penCache.Parent.LineJoin == lineJoin;
		}

		bool EqualSolidColorBrush(SolidColorBrushInternalWindowsWpf brushCache, SpreadsheetGear.Color color)
		{
			return brushCache != null && brushCache.Color.ToArgb() == color.ToArgb();
		}
	}
}
