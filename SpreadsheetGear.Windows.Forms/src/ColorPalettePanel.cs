/*
 * Builds, lays out and draws a ten-column color picker grid. GenerateSwatches creates 73 items in
 * a fixed index order: ten theme colors, fifty tint cells, ten standard colors, then Automatic,
 * None and More Colors. GetSwatchLayouts assigns their rectangles, and Init stores a theme source
 * and rewrites the tint cells from that scheme's colors. The three extra cells share the top
 * header row with the theme label, and UpdateExtras right-aligns them whenever layout or their
 * visibility changes. Static helpers turn a swatch back into menu text by reading its luminance
 * transforms and finding the nearest named color.
 */
using ColorFormat = SpreadsheetGear.Shapes.ColorFormat;
using RenderContext = SpreadsheetGear.RenderContext;
using System;
using System.Collections.Generic;
using System.Drawing;
using SpreadsheetGear.Themes;
using Colors = System.Drawing.Color;
using GridItem = PickerGridCell;

/// <summary>
/// A color palette grid holding theme colors, their tints, standard colors
/// and the automatic, none and more colors choices.
/// </summary>
internal partial class ColorPalettePanel : GeneralGrid<ColorItem>
{
    /// <summary>
    /// Swatch indexes are fixed and GetItems() is indexed directly by them: 0-9 theme row, 10-59
    /// five tint rows, 60-69 standard row, 70-72 the extras.
    /// </summary>
    private const int ColumnCount = 10;
    private const int TintRowCount = 5;
    private const int ThemeColorsCount = 60;
    private const int StandardColorsStart = 60;
    private const int StandardColorsCount = 10;
    private const int AutomaticIndex = 70;
    private const int NoneIndex = 71;
    private const int MoreColorsIndex = 72;
    /// <summary>
    /// Counted in cell pitches from the top, the standard header follows the theme header, the
    /// theme row and five tint rows.
    /// </summary>
    private const int StandardHeaderRowOffset = 7;
    private const int WrapWidth = 10;
    /// <summary>
    /// Nine pitches tall: theme header, theme row, five tint rows, standard header and standard
    /// row.
    /// </summary>
    private const int LayoutRowCount = 9;
    /// <summary>
    /// Set by GetSwatchLayouts and read by Draw and UpdateExtras, so layout has to run before
    /// either of them.
    /// </summary>
    private Rectangle themeRowHeaderRect, standardRowHeaderRect;

    ThemeSource selection;
    bool hasSelection;

    internal ColorPalettePanel(GeneralGrid<ColorItem>.IRenderContextProvider provider) : base(provider)
    {
    }
    internal override List<ColorItem> GenerateSwatches()
    {
        List<ColorItem> swatches = new List<ColorItem>(63);

        // First row holds the theme colors, the rest their tints.
        for (int row = -1; row < TintRowCount; row++)
        {
            for (int col = 0; col < ColumnCount; col++)
            {
                // Indexes run row-major from 0 to 59. Every cell, tint rows included, starts as
                // the plain scheme color of its column, and BuildMenu adds the tint transforms
                // later.
                int i = (row + 1) * ColumnCount + col;
                ColorFormat brush = new ColorFormat(ThemeColorSchemeIndexes[col]);
                swatches.Add(new ColorItem(i, this, brush));
            }
        }

        // "Standard Colors" color cells.
        for (int col = 0; col < StandardColorsCount; col++)
        {
            int index = StandardColorsStart + col;
            ColorFormat brush = new ColorFormat((SpreadsheetGear.Color)StandardColors[col]);
            swatches.Add(new ColorItem(index, this, brush));
        }

        // Automatic, none and more colors cells.
        swatches.Add(new ColorItem(AutomaticIndex, this, ColorChoice.Automatic));
        swatches.Add(new ColorItem(NoneIndex, this, ColorChoice.None));
        // The More Colors cell is built without any color.
        swatches.Add(new ColorItem(MoreColorsIndex, this));

        return swatches;
    }
    internal override Size GetSwatchLayouts(RenderContext context)
    {
        // w is the cell pitch: an h-pixel cell plus a one-pixel separator. For example, with h =
        // 16 and gap = 4, w = 17, each header is 169 wide and the returned size is 177 by 164.
        int gap = context.Scale(4);
        int h = context.GetCellSize();
        int w = h + 1;
        int cellSize = w * ColumnCount - 1;
        themeRowHeaderRect = new Rectangle(gap, gap, cellSize, h);
        // The y is one gap at the top, one extra gap under the theme row, then seven pitches
        // (header, theme row, five tints); with the example values that is 127.
        standardRowHeaderRect = new Rectangle(gap, gap * 2 + w * StandardHeaderRowOffset, cellSize, h);

        int x;
        int yOffset = gap + w;
        int cellIndex = 0;
        for (int row = -1; row < TintRowCount; row++)
        {
            x = gap;
            // The extra gap comes only before the first tint row and separates the theme row from
            // the tints; the tint rows themselves are contiguous.
            if (row == 0)
            {
                yOffset += gap;    // Gap under theme colors
            }
            for (int col = 0; col < ColumnCount; col++)
            {
                GetItems()[cellIndex++].Bounds(new Rectangle(x, yOffset, h, h));
                x += w;
            }
            yOffset += w;
        }

        // "Standard colors" row.
        yOffset += w;
        x = gap;    // Standard colors are under theme colors
        for (int col = 0; col < StandardColorsCount; col++)
        {
            GetItems()[cellIndex++].Bounds(new Rectangle(x, yOffset, h, h));
            x += w;
        }

        // Remaining items
        x = gap;
        // All three extras get the same rectangle in the top header row, and UpdateExtras then
        // sets only their Left.
        yOffset = gap;
        GetItems()[cellIndex++].Bounds(new Rectangle(x, yOffset, h, h));
        GetItems()[cellIndex++].Bounds(new Rectangle(x, yOffset, h, h));
        GetItems()[cellIndex++].Bounds(new Rectangle(x, yOffset, h, h));

        UpdateExtras();

        return new Size(w * ColumnCount + gap * 2 - 1, w * LayoutRowCount + gap * 3 - 1);
    }
    private void BuildMenu()
    {
        // Without a scheme, the tint cells keep the untransformed column colors from
        // GenerateSwatches.
        if (SelectedColor != null)
        {
            for (int i = 0; i < ColumnCount; i++)
            {
                // The tint table is chosen by the brightness of the resolved theme color. Black
                // gets only lighter variants, white only darker ones, and mid-range colors three
                // lighter and two darker.
                Colors color = SpreadsheetGear.Drawing.Color.GetDrawingColor(SelectedColor.GetColor(ThemeColorSchemeIndexes[i]).RGB);
                Single brightness = color.GetBrightness();
                float[] tints;
                if (brightness == 0f)
                    tints = themeTintsForBlack;
                else if (brightness < 0.2)
                    tints = themeTintsForVeryDark;
                else if (brightness < 0.8)
                    tints = themeTintsForMediumBrightness;
                else if (brightness < 1f)
                    tints = themeTintsForNotWhite;
                else
                    tints = themeTintsForWhite;

                for (int row = 0; row < TintRowCount; row++)
                {
                    ColorItem cell = GetItems()[ColumnCount * (row + 1) + i];
                    ColorFormat.Builder newColor = new ColorFormat.Builder(ThemeColorSchemeIndexes[i]);
                    float t = tints[row];
                    // A negative t darkens by scaling luminance to 1 + t, so -0.25 gives
                    // modulation 0.75. A positive t lightens with modulation 1 - t plus offset t,
                    // so 0.8 gives 0.2 and 0.8. GetTint and TryGetTint read these two shapes back.
                    if (t < 0)
                    {
                        newColor.AddTransform(new ColorFormat.Transform(ColorFormat.Transform.TransformType.LuminanceModulation, 1f + t));
                    }
                    else if (t > 0)
                    {
                        newColor.AddTransform(new ColorFormat.Transform(ColorFormat.Transform.TransformType.LuminanceModulation, 1f - t));
                        newColor.AddTransform(new ColorFormat.Transform(ColorFormat.Transform.TransformType.LuminanceOffset, t));
                    }
                    cell.SetColorValue(newColor.Build());
                }
            }
        }
    }
    private static double GetTint(ColorFormat brush)
    {
        // Inverts BuildMenu's encoding: a lone modulation of 0.75 yields -0.25, and a
        // modulation-plus-offset pair yields the offset. Any other transform layout counts as no
        // tint.
        if (brush.GetTransformCount() == 1)
        {
            if (brush.GetTransformType(0) == ColorFormat.Transform.TransformType.LuminanceModulation)
            {
                return brush.GetTransformValue(0) - 1d;
            }
        }
        else if (brush.GetTransformCount() == 2 &&
                 brush.GetTransformType(0) == ColorFormat.Transform.TransformType.LuminanceModulation &&
                 brush.GetTransformType(1) == ColorFormat.Transform.TransformType.LuminanceOffset)
        {
            return brush.GetTransformValue(1);
        }
        return 0;
    }
    internal override Int32 AdjustSelectedSwatchIndex(Int32 index, Boolean reverse, Boolean wrap)
    {
        bool hasAutomatic = AutomaticItem.Visible();
        bool hasNone = NoneItem.Visible();
        bool hasMoreColors = MoreColorsItem.Visible();
        // When any extra is visible, the visible extras act as the right end of a virtual row 0
        // above the grid, and every grid index is shifted up by 10 so navigation can move into
        // them.
        if (hasAutomatic | hasNone | hasMoreColors)
        {
            var tempList = new List<GridItem>();
            if (hasAutomatic)
            {
                tempList.Add(AutomaticItem);
            }
            if (hasNone)
            {
                tempList.Add(NoneItem);
            }
            if (hasMoreColors)
            {
                tempList.Add(MoreColorsItem);
            }
            // Visible extras fill the rightmost virtual columns, so the first one sits at column
            // 10 minus their count.
            Int32 offset = WrapWidth - tempList.Count;

            index += 10;
            // With all three extras visible, offset is 7: an index of 70 becomes 80 and is
            // remapped to 7, None to 8, and More Colors to 9.
            for (int i = 0; i < tempList.Count; i++)
            {
                if (index == tempList[i].Index() + 10)
                    index = offset + i;
            }
            // Eight rows are wrapped here, the virtual row plus the grid's seven.
            index = UiHelper.AdjustWrappedIndex(index, 8, WrapWidth, reverse, wrap);

            // check if index is now on an extra cell
            if (index < 10)
            {
                if (index >= offset)
                    return tempList[index - offset].Index();
                else if (reverse)
                {
                    if (wrap)
                        return index;
                }
                else if (wrap)
                {
                    // Moving forward with wrapping onto an empty column of the virtual row jumps
                    // to the first visible extra.
                    if (index < offset)
                        return tempList[0].Index();
                }
                else
                    index = 0;
            }
            else
                return index - 10;    // ok
        }
        // With no visible extras, the grid wraps as seven rows of ten.
        return UiHelper.AdjustWrappedIndex(index, 7, WrapWidth, reverse, wrap);
    }
    internal override void Draw(Graphics g, RenderContext context, Boolean ffc)
    {
        Int32 labelRightBound = themeRowHeaderRect.X;
        Int32 borderAndNoFillCellsRightBound = themeRowHeaderRect.Right;

        // Don't draw the label over the extra cells.
        if (ShowThemeColors)
        {
            borderAndNoFillCellsRightBound = Math.Min(borderAndNoFillCellsRightBound, AutomaticItem.Left() - labelRightBound - 1);
        }
        if (ShowStandardColors)
        {
            borderAndNoFillCellsRightBound = Math.Min(borderAndNoFillCellsRightBound, NoneItem.Left() - labelRightBound - 1);
        }

        // The theme header's rule stops short of the visible extras, while the standard header's
        // rule runs the full header width. The swatches are drawn afterwards by the base grid.
        DrawText(g, context, themeRowHeaderRect, "Theme colors", borderAndNoFillCellsRightBound, ffc);
        DrawText(g, context, standardRowHeaderRect, "Standard colors", standardRowHeaderRect.Right, ffc);
        base.Draw(g, context, ffc);
    }
    private void DrawText(Graphics g, RenderContext context, Rectangle r, string text, Int32 rightBound, Boolean ffc)
    {
        // The label is inset 4 pixels. A horizontal rule at the rectangle's vertical middle is
        // drawn on each side of it: from one pixel left of the rectangle to the text start, and
        // from the text's end to rightBound.
        Int32 x = r.X + 4;
        Size textSize = UiHelper.DrawTextRun(g, context, FontStyle.Regular, r, text, ffc, x);
        Int32 x2 = x;

        x = r.X - 1;
        Int32 y = r.Y + r.Height / 2;

        g.DrawLine(SystemPens.ControlDark, x, y, x2, y);

        x = x2 + textSize.Width - 1;
        x2 = rightBound;

        g.DrawLine(SystemPens.ControlDark, x, y, x2, y);
    }
    internal ThemeSource Selection { get { return selection; } }
    internal ThemeColorScheme SelectedColor
    {
        get { return Selection == null ? null : Selection.GetColorScheme(); }
    }
    internal Boolean HasSelection { get { return hasSelection; } }
    internal void Init(ThemeSource selection, Boolean hasSelection)
    {
        // Must run after the swatches exist, because BuildMenu writes into the tint cells through
        // GetItems().
        this.selection = selection;
        this.hasSelection = hasSelection;
        BuildMenu();
    }
    /// <summary>
    /// Each setter re-runs UpdateExtras so the remaining visible extras close up against the right
    /// edge.
    /// </summary>
    internal Boolean ShowThemeColors { get { return AutomaticItem.Visible(); } set { AutomaticItem.Visible(value); UpdateExtras(); } }
    internal Boolean ShowStandardColors { get { return NoneItem.Visible(); } set { NoneItem.Visible(value); UpdateExtras(); } }
    internal Boolean ShowMoreColors { get { return MoreColorsItem.Visible(); } set { MoreColorsItem.Visible(value); UpdateExtras(); } }
    private void UpdateExtras()
    {
        // Right-aligns the extras: More Colors always takes the tenth column, and each hidden cell
        // lets its left neighbour move one pitch right. For example, with More Colors hidden, None
        // takes column ten and Automatic column nine.
        int gap = MoreColorsItem.Width() + 1;
        MoreColorsItem.Left(themeRowHeaderRect.X + gap * 9);
        NoneItem.Left(MoreColorsItem.Left() - (ShowMoreColors ? gap : 0));
        AutomaticItem.Left(NoneItem.Left() - (ShowStandardColors ? gap : 0));
    }
    private ColorItem AutomaticItem { get { return GetItems()[AutomaticIndex]; } }
    private ColorItem NoneItem { get { return GetItems()[NoneIndex]; } }
    private ColorItem MoreColorsItem { get { return GetItems()[MoreColorsIndex]; } }
    /// <summary>
    /// Extras are recognised purely by their fixed index.
    /// </summary>
    public static Boolean IsAutomatic(ColorItem item) { return item.Index() == AutomaticIndex; }
    public static Boolean IsNone(ColorItem item) { return item.Index() == NoneIndex; }
    public static Boolean IsMoreColors(ColorItem item) { return item.Index() == MoreColorsIndex; }
    static internal int CalculateColorDistance(System.Drawing.Color a, System.Drawing.Color b)
    {
        // Squared RGB distance weighted by the mean red r, in integer math: red weight (512 +
        // r)/256, green 4, blue (767 - r)/256. Alpha is ignored, and the result is 0 only for
        // equal RGB. Example: red 255 against black gives r = 127, Δr = 255 and 639 * 65025 >> 8 =
        // 162308.
        int r = (a.R + b.R) >> 1;
        int Δr = a.R - b.R;
        int Δg = a.G - b.G;
        int Δb = a.B - b.B;
        return ((512 + r) * Δr * Δr >> 8) + 4 * Δg * Δg + ((767 - r) * Δb * Δb >> 8);
    }
    static internal KnownColor TryGetKnownColor(System.Drawing.Color c)
    {
        // A named non-system color is returned as is, with no distance check.
        if (c.IsKnownColor && !c.IsSystemColor)
            return c.ToKnownColor();
        // Otherwise it scans every known color except system, empty and fully transparent ones,
        // starting from Black. Only a strictly smaller distance replaces the best, so the earlier
        // enum value wins ties, and an exact match ends the scan.
        KnownColor bestValue = KnownColor.Black;
        int distance = CalculateColorDistance(c, System.Drawing.Color.FromKnownColor(bestValue));
        if (distance != 0)
        {
            foreach (KnownColor x in Enum.GetValues(typeof(KnownColor)))
            {
                System.Drawing.Color y = System.Drawing.Color.FromKnownColor(x);
                if (!y.IsSystemColor && !y.IsEmpty && y.A != 0)
                {
                    int d = CalculateColorDistance(c, y);
                    if (d < distance)
                    {
                        bestValue = x;
                        distance = d;
                        if (distance == 0)
                            break;
                    }
                }
            }
        }
        return bestValue;
    }
    static private string AddSpaceBeforeUpperCase(string text)
    {
        // Walks from the end down to index 1, so each insertion only shifts characters already
        // visited. A space goes before any uppercase letter that follows a non-uppercase one, so
        // "DarkSlateGray" becomes "Dark Slate Gray" and runs of capitals stay together.
        int index = text.Length;
        while (index-- > 1)
        {
            if (char.IsUpper(text[index]) && !char.IsUpper(text[index - 1]))
                text = text.Insert(index, " ");
        }
        return text;
    }
    static internal String GetMenuItemText(ColorItem swatch, ThemeSource owningItem)
    {
        // maps a palette item to its respective text
        ThemeColorScheme scheme = owningItem.GetColorScheme();
        // With no color scheme, every swatch gets an empty label, extras included.
        if (scheme == null)
            return String.Empty;
        else if (IsAutomatic(swatch))
            return "Automatic";
        else if (IsNone(swatch))
            return "None";
        else if (IsMoreColors(swatch))
            return "More Colors...";
        else
        {
            ColorFormat color = swatch.ColorValue();
            // Theme and tint cells resolve their scheme slot through the current scheme; standard
            // cells go to the else branch and are named from their resolved color.
            if (swatch.Index() < ThemeColorsCount)
            {
                // The nearest known color name is combined with the theme name of the cell's
                // column (index % 10).
                string text = AddSpaceBeforeUpperCase(TryGetKnownColor(SpreadsheetGear.Drawing.Color.GetDrawingColor(scheme.GetColor(color.GetSchemeIndex()).RGB)).ToString());
                text += ", " + UiHelper.ThemeColorNames[swatch.Index() % 10];
                // The theme row itself (indexes 0-9) gets no tint suffix.
                if (swatch.Index() >= 10)
                {
                    double tint = GetTint(color);
                    // Rounds half away from zero. A tint of 0.8f reads as about 0.80000001, giving
                    // 80 and "Lighter 80%". A tint of -0.25 gives (int)(-25.5) = -25 and "Darker
                    // 25%".
                    int percent = (int)(tint * 100 + 0.5 * Math.Sign(tint));
                    if (percent < 0)
                        text += ", " + String.Format("Darker {0}%", (-percent));
                    else if (percent > 0)
                        text += ", " + String.Format("Lighter {0}%", percent);
                }
                return text;
            }
            else
                return AddSpaceBeforeUpperCase(TryGetKnownColor(SpreadsheetGear.Drawing.Color.GetDrawingColor(color.ToColor(owningItem))).ToString());
        }
    }

    static internal Boolean TryGetTint(ColorFormat brush, out float tint)
    {
        tint = 0;    // assume the worse
        // Only scheme colors can carry a tint. A scheme color with no transforms succeeds with
        // tint 0.
        if (brush.GetKind() != ColorFormat.ColorKind.Scheme)
            return false;

        if (brush.HasTransforms())
        {
            int numTrans = brush.GetTransformCount();
            switch (numTrans)
            {
                case 1:
                    if (brush.GetTransformType(0) != ColorFormat.Transform.TransformType.LuminanceModulation)
                        return false;
                    // This transform is 1 + the tint value
                    float x = brush.GetTransformValue(0);
                    // Only modulations from 0 through 1 are accepted. The value minus 1 is cut to
                    // five decimal places by int truncation.
                    if (x < 0 || x > 1)
                        return false;
                    x = (((int)((x - 1f) * 100000f + 0.5)) / 100000f);
                    tint = x;
                    break;
                case 2:
                    if (brush.GetTransformType(0) != ColorFormat.Transform.TransformType.LuminanceModulation ||
                        brush.GetTransformType(1) != ColorFormat.Transform.TransformType.LuminanceOffset)
                    {
                        return false;
                    }
                    float first = brush.GetTransformValue(0);
                    if (first < 0 || first > 1)
                        return false;
                    float second = brush.GetTransformValue(1);
                    // The pair must match BuildMenu's lightening form, with the offset equal to 1
                    // minus the modulation once both are rounded to five decimals. For example,
                    // 0.2 and 0.8 give tint 0.8.
                    if ((int)((1f - first) * 100000f + 0.5) != (int)(second * 100000f + 0.5))
                        return false;
                    tint = second;
                    break;
                // More than two transforms are never read as a tint.
                default:
                    return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Column order of the theme colors; column c of the theme row and of every tint row uses entry
    /// c.
    /// </summary>
    static readonly ColorSchemeIndex[] ThemeColorSchemeIndexes = new ColorSchemeIndex[]
    {
        ColorSchemeIndex.Light1, ColorSchemeIndex.Dark1, ColorSchemeIndex.Light2, ColorSchemeIndex.Dark2,
        ColorSchemeIndex.Accent1, ColorSchemeIndex.Accent2, ColorSchemeIndex.Accent3, ColorSchemeIndex.Accent4,
        ColorSchemeIndex.Accent5, ColorSchemeIndex.Accent6
    };
    /// <summary>
    /// Five tints per brightness band, for the top tint row first. Negative values darken and
    /// positive values lighten, as applied in BuildMenu.
    /// </summary>
    static readonly float[] themeTintsForBlack = { 0.50f, 0.35f, 0.25f, 0.15f, 0.05f };
    static readonly float[] themeTintsForVeryDark = { 0.90f, 0.75f, 0.50f, 0.25f, 0.10f };
    static readonly float[] themeTintsForMediumBrightness = { 0.80f, 0.60f, 0.40f, -0.25f, -0.50f };
    static readonly float[] themeTintsForNotWhite = { -0.10f, -0.25f, -0.50f, -0.75f, -0.90f };
    static readonly float[] themeTintsForWhite = { -0.05f, -0.15f, -0.25f, -0.35f, -0.50f };
    /// <summary>
    /// One opaque color for each standard-row column, left to right.
    /// </summary>
    static readonly SpreadsheetGear.Drawing.Color[] StandardColors = new SpreadsheetGear.Drawing.Color[]
    {
        SpreadsheetGear.Drawing.Color.FromArgb(255, 192, 0, 0), SpreadsheetGear.Drawing.Color.FromArgb(255, 255, 0, 0), SpreadsheetGear.Drawing.Color.FromArgb(255, 255, 192, 0),
        SpreadsheetGear.Drawing.Color.FromArgb(255, 255, 255, 0), SpreadsheetGear.Drawing.Color.FromArgb(255, 146, 208, 80), SpreadsheetGear.Drawing.Color.FromArgb(255, 0, 176, 80),
        SpreadsheetGear.Drawing.Color.FromArgb(255, 0, 176, 240), SpreadsheetGear.Drawing.Color.FromArgb(255, 0, 112, 192), SpreadsheetGear.Drawing.Color.FromArgb(255, 0, 32, 96),
        SpreadsheetGear.Drawing.Color.FromArgb(255, 112, 48, 160)
    };
}
