/*
 * Renders text for the shared drawing layer as WPF glyph runs. The constructor maps the base font
 * name, italic and bold flags to a WPF typeface and tries to load its glyph typeface; glyph
 * rendering is offered only when that succeeds. Glyph metrics come first from the font manager,
 * with the typeface's character map as a fallback. DrawText gathers indices and advances and draws
 * them as one GlyphRun.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using SpreadsheetGear;
using SpreadsheetGear.Drawing;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Threading;
using SpreadsheetGear.Windows.Media;
using SpreadsheetGear.Drawing.Charts;
using SpreadsheetGear.Drawing.Charts.CellValues;
using SpreadsheetGear.Windows.Drawing.Charts;

namespace SpreadsheetGear.Windows.Controls
{
	using Brush = System.Windows.Media.Brush;
	internal class SpreadsheetGearRenderer : SpreadsheetGear.Drawing.Renderer
	{
		#region Instance Fields
		private GlyphTypeface _gt;
		private FontFamily _fontFamily;
		private FontStyle _fontStyle;
		private FontWeight _fontWeight;
		private TextDecorationCollection _textDecorations;
		private IDictionary<int, ushort> _characterMap;
		#endregion

		#region Constructor
		internal SpreadsheetGearRenderer(GraphicsSettings settings, SpreadsheetGear.Drawing.Rectangle clipRect, SpreadsheetGear.Drawing.Size size)
			: base(settings, clipRect, size)
		{
			_fontFamily = WpfUtils.FontFamily(base.FontName);
			_fontStyle = WpfUtils.FontStyle(base.Italic);
			_fontWeight = WpfUtils.FontWeight(base.Bold);
			Typeface typeface = new Typeface(_fontFamily, _fontStyle, _fontWeight, FontStretches.Normal);
			// When no glyph typeface is available, _gt stays null and no character map is set.
			if (typeface.TryGetGlyphTypeface(out _gt))
				_characterMap = _gt.CharacterToGlyphMap;
		}
		#endregion

		#region Private Properties
		internal FontFamily FontFamily { get { return _fontFamily; } }
		internal FontStyle FontStyle { get { return _fontStyle; } }
		internal FontWeight FontWeight { get { return _fontWeight; } }
		internal override bool SupportsGlyphRendering { get { return _gt != null; } }
		/// <summary>
		/// Built on first use from the underline settings, then cached.
		/// </summary>
		internal TextDecorationCollection TextDecorations { get { if (_textDecorations == null) _textDecorations = WpfUtils.TextDecorations(base.UnderlineStyle, base.DoubleUnderline); return _textDecorations; } }
		internal override void DisposeImplementation()
		{
			base.DisposeImplementation();
			_gt = null;
			_characterMap = null;
			_fontFamily = null;
		}
		#endregion

		#region Methods
		/// <summary>
		/// Glyphs the font manager did not find are completed here. Spaces get glyph index 0, and
		/// other characters take their index from the character map. Either way the glyph is marked
		/// found and its metrics are recomputed. The advance width then goes through
		/// MakeIntegerIfClose.
		/// </summary>
		internal override void GetGlyphMetricsImplementation(int dpi, ref SpreadsheetGear.Drawing.GlyphInfo glyph)
		{
			base.FontManager.GetGlyphMetrics(dpi, ref glyph);
			if (!glyph.Found)
			{
				if (glyph.IsSpace)
					glyph.glyphIndex = 0;
				else if (_characterMap.TryGetValue(glyph.character, out ushort temp))
					glyph.glyphIndex = temp;
				glyph.Found = true;
				base.UpdateGlyphMetrics(dpi, ref glyph);
			}
			glyph.widthFontUnits = (float)MakeIntegerIfClose(glyph.widthFontUnits);
		}

		/// <summary>
		/// The local callback fills the parallel index and advance arrays as GetGlyphsInfo walks
		/// the span. The whole span is drawn in the first glyph's color, starting at (left,
		/// baseline), with bidi level 0.
		/// </summary>
		internal override void DrawText(IGraphics graphics, SpreadsheetGear.Drawing.TextLine text, ref SpreadsheetGear.Drawing.TextLayout.GlyphSpan firstGlyph, double left, double baseline, double cellOriginLeft)
		{
			int count = firstGlyph.Count;
			ushort[] glyphIndices = new ushort[count];
			double[] advanceWidths = new double[count];
			Point[] offsets = null;
			void getGlyphAdvanceWidth(int index, ushort glyphIndex, double advanceWidth)
			{
				glyphIndices[index] = glyphIndex;
				advanceWidths[index] = advanceWidth;
			};

			GetGlyphsInfo(text, ref firstGlyph, getGlyphAdvanceWidth);
			Graphics g = (Graphics)graphics;
			DrawingContext context = g.DrawingContext;
			Brush brush = g.SolidColorBrush(firstGlyph.Color).ToBrush();
			GlyphRun glyphs = new GlyphRun(_gt, 0, false, FontSize, (float)g.Dpi,
				glyphIndices, new Point(left, baseline), advanceWidths, offsets,
				null, null, null, null, null);
			context.DrawGlyphRun(brush, glyphs);
		}
		#endregion
	}
}
