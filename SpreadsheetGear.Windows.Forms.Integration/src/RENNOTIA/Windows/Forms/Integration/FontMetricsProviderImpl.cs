/*
 * Supplies font measurements to the workbook engine from WPF typefaces, with only the em height
 * taken from System.Drawing. TryLoadFontMetrics builds a Typeface from the key's family name and
 * italic and bold flags. On success it packages spacing, baseline, decoration positions, glyph map
 * and advance widths into a FontMetricsImpl.
 */
using System.Collections.Generic;
using System.Windows.Media;
using WM = System.Windows.Media;

namespace RENNOTIA.Windows.Forms.Integration
{
	class FontMetricsProviderImpl : FontMetricsProvider
	{
		/// <summary>
		/// Returns false with null metrics when no glyph typeface exists or any step throws, for
		/// example when System.Drawing rejects an unknown family name.
		/// </summary>
		bool TryLoadFontMetrics(IFontKey key, out FontMetricsImpl fontMetrics)
		{
			fontMetrics = null;
			try
			{
				string fontFamilyName = key.FontFamilyName;
				WM.FontFamily fontFamily = new WM.FontFamily(fontFamilyName);
				System.Windows.FontStyle fontStyle = FontUtil.GetFontStyle((key.FontStyles & FontStyles.Italic) != 0);
				System.Windows.FontWeight fontWeight = FontUtil.GetFontWeight((key.FontStyles & FontStyles.Bold) != 0);
				Typeface typeface = new Typeface(fontFamily, fontStyle, fontWeight, System.Windows.FontStretches.Normal);
				GlyphTypeface glyphTypeface;
				if (typeface.TryGetGlyphTypeface(out glyphTypeface))
				{
					using (System.Drawing.FontFamily sysDrawFontFamily = new System.Drawing.FontFamily(fontFamilyName))
					{
						// default is FontStyle.Regular, so the em height is the regular style's
						// even for bold or italic keys.
						int emHeight = sysDrawFontFamily.GetEmHeight(default);
						// These come from the family rather than the chosen typeface and are in em
						// units.
						double lineSpacing = fontFamily.LineSpacing;
						double baseline = fontFamily.Baseline;
						double strikethroughPosition = typeface.StrikethroughPosition;
						double strikethroughThickness = typeface.StrikethroughThickness;
						double underlinePosition = typeface.UnderlinePosition;
						double underlineThickness = typeface.UnderlineThickness;
						IDictionary<int, ushort> characterToGlyphMap = glyphTypeface.CharacterToGlyphMap;
						ICollection<int> characters = characterToGlyphMap.Keys;
						IDictionary<ushort, double> advanceWidths = glyphTypeface.AdvanceWidths;

						FontMetricsImpl ifm = new FontMetricsImpl(
							key,
							emHeight,
							lineSpacing,
							baseline,
							strikethroughPosition,
							strikethroughThickness,
							underlinePosition,
							underlineThickness,
							characterToGlyphMap,
							characters,
							advanceWidths);
						fontMetrics = ifm;

						return true;
					}
				}
			}
			catch
			{
			}
			return false;
		}
	}
}
