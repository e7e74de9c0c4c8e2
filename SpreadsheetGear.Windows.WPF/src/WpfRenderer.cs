/*
 * Supplies the text measurement, colour lookup, shape, picture and page-setup hooks that the base
 * renderer calls, backed by WPF. Single-font strings go through MeasureString, which tries a
 * metrics fast path and otherwise measures textBlock. Formatted runs go from ꆰ or ꈉ through
 * tq(runs) and tq(measurer, fonts) into MeasureText, which uses an attached 샭 when there is one
 * and a TextBlock otherwise. WpfFontMetrics objects are attached to fonts and reused only while
 * they still match this renderer's state. A nested table maps print media size names to paper
 * sizes.
 */
using SpreadsheetGear;

/// <summary>
/// Holds the brush given at construction; 볁 returns it as is, and 픤 derives its colour by passing
/// that same brush to 쉑.sw.
/// </summary>
internal class WpfBrushPaint : 삔 {
    private System.Windows.Media.Brush brush;
    internal WpfBrushPaint(System.Windows.Media.Brush pntClr) {
        brush = pntClr;
    }
    internal override System.Windows.Media.Brush 볁() {
        return brush;
    }
    internal override SpreadsheetGear.Color 픤() {
        return 쉑.sw(this.볁());
    }
}
internal partial class WpfFontMetrics : FontMetrics {
    /// <summary>
    /// Built once in the constructor from the font's name, style and scaled size, and handed out by
    /// tc(); WpfRenderer.tq(font) returns it whenever the cache check passes.
    /// </summary>
    private 셆 metrics;
    /// <summary>
    /// Copy of the owner's tm taken at construction; WpfRenderer.tq(font) compares it with the
    /// renderer's current tm and rebuilds the metrics on any mismatch.
    /// </summary>
    internal readonly int tb;
    internal WpfFontMetrics(WpfRenderer owner, 我 font) {
        // Captures the owner's value into the inherited field; tq(font) compares it later to
        // detect staleness, and the size below is multiplied by it.
        __nd3d5aef8d9089b9a45e08a37 = owner.__na51d692a2a39900fb89d01f7();
        string name = font.㓟();
        舍 style = 蛫.__nd3d5aef8d9089b9a45e08a37(font);
        // The size is the font's 㖑 value times the captured factor, narrowed to float and widened
        // back to double; for example 11 × 1.25 gives 13.75.
        float size = (float)(font.㖑() * __nd3d5aef8d9089b9a45e08a37);
        metrics = 셆.sc(owner, name, style, (double)size);
        tb = owner.tm;
    }
    internal 셆 tc() {
        return metrics;
    }
    /// <summary>
    /// Empty here; WpfRenderer.tq(font) calls it on a stale entry just before replacing it.
    /// </summary>
    internal override void 藠() {
    }
}
internal partial class WpfRenderer : 詥 {
    /// <summary>
    /// One list instance is reused: tq(runs) refills this same object and returns it, so a caller
    /// still holding an earlier result sees it change on the next call.
    /// </summary>
    private 셆.am fontList;
    /// <summary>
    /// Used for plain text by MeasureString and by MeasureText's fallback; richTextBlock is picked
    /// instead when the runs report rich content.
    /// </summary>
    private System.Windows.Controls.TextBlock textBlock;
    private System.Windows.Controls.TextBlock richTextBlock;
    private System.Windows.Media.TextHintingMode hintingMode;
    private System.Windows.Media.TextFormattingMode formattingMode;
    private System.Windows.Media.TextRenderingMode renderingMode;
    /// <summary>
    /// Set to 1 at the start of every ꁌ call, before the base layout runs.
    /// </summary>
    internal double tl;
    /// <summary>
    /// Stamp taken once per renderer; each WpfFontMetrics copies it into tb, and a differing value
    /// makes its cached metrics unusable here.
    /// </summary>
    internal readonly int tm;
    internal WpfRenderer() : base(false) {
        fontCache = new System.Collections.Generic.Dictionary<袨, 셆>();
        fontList = new 셆.am();
        fontCache = new System.Collections.Generic.Dictionary<袨, 셆>();
        textBlock = new System.Windows.Controls.TextBlock();
        richTextBlock = new System.Windows.Controls.TextBlock();
        ((System.Windows.FrameworkElement)textBlock).UseLayoutRounding = false;
        ((System.Windows.FrameworkElement)richTextBlock).UseLayoutRounding = false;
        // Both blocks are added to one Grid, which is kept only as a local, so the blocks share a
        // parent panel while being measured off screen.
        System.Windows.Controls.Grid host = new System.Windows.Controls.Grid();
        ((System.Windows.Controls.Panel)host).Children.Add((System.Windows.UIElement)textBlock);
        ((System.Windows.Controls.Panel)host).Children.Add((System.Windows.UIElement)richTextBlock);
        // These match the WPF defaults for TextOptions, so the blocks already agree with the
        // fields even though the setters below only push values that differ.
        formattingMode = System.Windows.Media.TextFormattingMode.Ideal;
        renderingMode = System.Windows.Media.TextRenderingMode.Auto;
        hintingMode = System.Windows.Media.TextHintingMode.Auto;
        tm = 㠀.__nd3d5aef8d9089b9a45e08a37();
    }
    /// <summary>
    /// Keyed by 袨 and exposed through to(); the methods of this class neither read nor add entries,
    /// and 鱹 drops the dictionary.
    /// </summary>
    private System.Collections.Generic.Dictionary<袨, 셆> fontCache;
    internal System.Collections.Generic.Dictionary<袨, 셆> to() {
        return fontCache;
    }
    internal System.Windows.Media.TextHintingMode tp() {
        return hintingMode;
    }
    /// <summary>
    /// Compares first so that repeated calls with the current mode make no property writes; both
    /// blocks always receive the same value, keeping plain and rich measurement consistent. The two
    /// overloads below follow the same pattern.
    /// </summary>
    internal void tq(System.Windows.Media.TextHintingMode value) {
        if (hintingMode != value) {
            hintingMode = value;
            System.Windows.Media.TextOptions.SetTextHintingMode((System.Windows.DependencyObject)textBlock, value);
            System.Windows.Media.TextOptions.SetTextHintingMode((System.Windows.DependencyObject)richTextBlock, value);
        }
    }
    internal System.Windows.Media.TextFormattingMode tr() {
        return formattingMode;
    }
    internal void tq(System.Windows.Media.TextFormattingMode value) {
        if (formattingMode != value) {
            formattingMode = value;
            System.Windows.Media.TextOptions.SetTextFormattingMode((System.Windows.DependencyObject)textBlock, value);
            System.Windows.Media.TextOptions.SetTextFormattingMode((System.Windows.DependencyObject)richTextBlock, value);
        }
    }
    internal System.Windows.Media.TextRenderingMode ts() {
        return renderingMode;
    }
    internal void tq(System.Windows.Media.TextRenderingMode value) {
        if (renderingMode != value) {
            renderingMode = value;
            System.Windows.Media.TextOptions.SetTextRenderingMode((System.Windows.DependencyObject)textBlock, value);
            System.Windows.Media.TextOptions.SetTextRenderingMode((System.Windows.DependencyObject)richTextBlock, value);
        }
    }
    internal override 躑 鰠() {
        return new 엋();
    }
    /// <summary>
    /// Runs the base teardown first and then clears the list, cache and both TextBlocks; after
    /// this, tq(runs) and the TextBlock measuring paths would dereference null, so no measuring may
    /// follow.
    /// </summary>
    internal override void 鱹() {
        base.鱹();
        fontList = null;
        fontCache = null;
        textBlock = null;
        richTextBlock = null;
    }
    internal override int __ne43308f9eb04022f2d19cbb3(SpreadsheetGear.Color.KnownColor kc) {
        return 쉑.sw(kc);
    }
    /// <summary>
    /// The attached metrics are reused only when all three checks hold: the captured factor equals
    /// the renderer's current one, the object is exactly WpfFontMetrics and not a subclass, and its
    /// tb equals tm. Otherwise any stale entry gets 藠, and a new WpfFontMetrics is built from this
    /// renderer and passed back to the font before its 셆 is returned.
    /// </summary>
    internal 셆 tq(我 font) {
        WpfFontMetrics cached = font.㗪() as WpfFontMetrics;
        if (cached != null) {
            if (cached.__nd3d5aef8d9089b9a45e08a37 == base.__na51d692a2a39900fb89d01f7() && cached.GetType() == typeof(WpfFontMetrics) && cached.tb == tm) {
                return cached.tc();
            }
            cached.藠();
        }
        WpfFontMetrics created = new WpfFontMetrics(this, font);
        font.__nd3d5aef8d9089b9a45e08a37((FontMetrics)created);
        return created.tc();
    }
    /// <summary>
    /// Size is the run's value × the base factor × 0.01; for example 1100 with a factor of 1.0
    /// gives 11. Unlike tq(font), this method keeps no cache of its own and calls 셆.sc for each
    /// run.
    /// </summary>
    internal 셆 tq(褁 run) {
        string name = run.__nc7445d8d9791d5c6b618d16d();
        舍 style = run.__na51d692a2a39900fb89d01f7();
        double size = run.__nb1fc52e581a17bb45e0b942f() * base.__nbc987b8a2ef6c371173c3c4c() * 0.01;
        return 셆.sc(this, name, style, size);
    }
    /// <summary>
    /// Calls st(count) on the shared fontList before the loop, then st once per run in run order,
    /// so the entry order matches the run indexes.
    /// </summary>
    internal 셆.am tq(褁.__nd3d5aef8d9089b9a45e08a37 runs) {
        int count = runs.__n31bf2dd0fe11c38dfb1669b9();
        fontList.st(count);
        for (int index = 0; index < count; index++) {
            褁 run = runs.__n21c46a61a5a1bff62d72788a(index);
            fontList.st(tq(run));
        }
        return fontList;
    }
    /// <summary>
    /// Starts from ss() and compares it with entries 1 to sq()−1, replacing the candidate only on a
    /// strictly larger sl(). Ties keep the earlier entry: if ss() gives 12 and entries 1 and 2 both
    /// give 14, entry 1 wins. With fewer than two entries the loop does not run and ss() is
    /// returned.
    /// </summary>
    internal 셆 tq(셆.am fonts) {
        셆 largest = fonts.ss();
        for (int index = 1; index < fonts.sq(); index++) {
            셆 font = fonts.sq(index);
            if (font.sl() > largest.sl()) {
                largest = font;
            }
        }
        return largest;
    }
    /// <summary>
    /// The height is sl() of the font's metrics plus the two vertical padding parts taken for mode
    /// 23; for example 15 + 2 + 1 = 18, which the base method then converts to an int.
    /// </summary>
    internal override int 鶄(蚒 mode, 我 font) {
        셆 metrics = tq(font);
        踸 padding = metrics.sc(this, (蚒)23);
        double height = metrics.sl() + (padding.__nd3d5aef8d9089b9a45e08a37() + padding.__n3acd49dc108b274cd968b1cf());
        return base.__na51d692a2a39900fb89d01f7(height);
    }
    internal override 谢 鷝(SpreadsheetGear.Shapes.IPictureFormat pictureFormat) {
        return 쓀.vf(pictureFormat);
    }
    internal override 谢 鸶(SpreadsheetGear.Printing.IGraphic graphic) {
        return 쓀.vf(graphic);
    }
    internal override PathShape 麏() {
        return WpfPathShape.ud();
    }
    internal override PathShape 黨(SpreadsheetGear.Shapes.AutoShapeType autoShapeType) {
        return WpfPathShape.ud(autoShapeType);
    }
    internal override PathShape 齁(SpreadsheetGear.Shapes.AutoShapeType autoShapeType, bool noText) {
        return WpfPathShape.ud(autoShapeType, noText);
    }
    internal override PathShape 龚(SpreadsheetGear.Shapes.ShapeType type) {
        return WpfPathShape.ud(type);
    }
    /// <summary>
    /// Created once by the static constructor and shared by every renderer;
    /// __n6a5abaa672b663831646373f returns it and tt() hands it to the base class.
    /// </summary>
    private static readonly ImageServices sharedInstance;
    internal override ImageServices __n6a5abaa672b663831646373f() {
        return sharedInstance;
    }
    internal static void tt() {
        詥.__nd3d5aef8d9089b9a45e08a37(sharedInstance);
    }
    internal override void 鿳(SpreadsheetGear.IPageSetup pageSetup) {
        쉑.sw(pageSetup);
    }
    /// <summary>
    /// Resets tl, then forwards the call with the fixed values 96 and 96 as the last two arguments.
    /// </summary>
    internal override void ꁌ(緡 isr, 我 font, bool autoFit, int colSpan) {
        tl = 1d;
        base.__nd3d5aef8d9089b9a45e08a37(isr, font, autoFit, colSpan, 96d, 96d);
    }
    internal override void ꂥ(SpreadsheetGear.Charts.IChart chart) {
        new 솟(chart).__nd3d5aef8d9089b9a45e08a37(this);
    }
    /// <summary>
    /// Three thin wrappers over MeasureString that differ only in flags: ꃾ has no wrapping and no
    /// limit, ꅗ passes maxWidth as a limit, and ꉢ wraps with haveMax set but no width limit.
    /// </summary>
    internal override void ꃾ(蚒 mode, string str, 我 font, out double width, out double height) {
        MeasureString(mode, font, str, false, false, 0d, 0d, out width, out height);
    }
    internal override void ꅗ(蚒 mode, string str, 我 font, double maxWidth, out double width, out double height) {
        MeasureString(mode, font, str, false, true, maxWidth, 0d, out width, out height);
    }
    /// <summary>
    /// Reuses the single measurer from GetMeasurer, loads it with ct, the alignment, the font, the
    /// indent and the merge count, runs ꈉ, and then reads its width and height back. Because the
    /// measurer is shared, the results must be read before any other measurement reuses it.
    /// </summary>
    internal override void ꆰ(蚒 mode, 硑.__nd3d5aef8d9089b9a45e08a37[] genAlign, ref 硑 ct, 我 font, int merges, double indentSize, out double width, out double height) {
        __n5025587e3e1976e895d409cb measurer = GetMeasurer();
        ((閅)measurer).__nd3d5aef8d9089b9a45e08a37(ref ct, genAlign, font);
        ((閅)measurer).__n3acd49dc108b274cd968b1cf(蛫.__nd4fe012e34da90638e4e5613(indentSize));
        ((閅)measurer).__nd4fe012e34da90638e4e5613(merges);
        ꈉ((딨)measurer);
        width = ((閅)measurer).㫈();
        height = ((閅)measurer).㬡();
    }
    internal override void ꈉ(딨 wpaMeas) {
        褁.__nd3d5aef8d9089b9a45e08a37 runs = ((閅)wpaMeas).㞧();
        // Only mode 6 touches the attached object: when the second mode is 23 and the runs report
        // true, a new 샭 is attached unless __nbc0b6466571a030ee443aeda() is already true; any
        // other mode-6 case attaches null, which sends MeasureText to the TextBlock path.
        if (((阷)wpaMeas).__n3acd49dc108b274cd968b1cf() == (蚒)6) {
            if (((阷)wpaMeas).㣾() == (蚒)23 && runs.__nb1fc52e581a17bb45e0b942f()) {
                if (!((阷)wpaMeas).__nbc0b6466571a030ee443aeda()) {
                    ((dynamic)((阷)wpaMeas)).__nd3d5aef8d9089b9a45e08a37((object)new 샭());
                }
            } else {
                ((dynamic)((阷)wpaMeas)).__nd3d5aef8d9089b9a45e08a37((object)null);
            }
        }
        셆.am fonts = tq(runs);
        tq((閅)wpaMeas, fonts);
    }
    internal override void ꉢ(蚒 mode, string str, 我 font, out double width, out double height) {
        MeasureString(mode, font, str, true, true, 0d, 0d, out width, out height);
    }
    internal void tq(閅 measurer, 셆.am fonts) {
        蚒 mode = ((阷)measurer).㣾();
        褁.__nd3d5aef8d9089b9a45e08a37 runs = measurer.㞧();
        // The entry with the greatest sl() decides both the padding and the line height for the
        // whole block, so a large run raises the line height used by every line.
        셆 largest = tq(fonts);
        踸 padding = largest.sc(this, mode);
        float horzPadding = padding.__nbc987b8a2ef6c371173c3c4c() + padding.__nd4fe012e34da90638e4e5613();
        float vertPadding = padding.__nd3d5aef8d9089b9a45e08a37() + padding.__n3acd49dc108b274cd968b1cf();
        double lineHeight = largest.sl();
        bool wrapText = measurer.__nd8d2aadf63aa358978a23c34();
        bool unbounded = measurer.ず();
        bool rotated = measurer.㗪();
        bool verticalText = measurer.㒆();
        bool keepHeight = measurer.__n796d19cfee394d00c0e2d24e();
        double angle = measurer.ⴹ();
        double textWidth = 0d;
        double textHeight = 0d;
        double totalWidth = 0d;
        double totalHeight = 0d;
        int lineCount = 1;
        double availWidth, availHeight;
        // A zero available size means no limit in every check below, so unbounded measurement
        // skips both padding subtractions.
        if (unbounded) {
            availWidth = availHeight = 0d;
        } else {
            availWidth = measurer.㫈();
            availHeight = measurer.㬡();
        }
        bool fits = true;
        // Padding is removed from the available box first; for example a width of 64 with 4 + 4
        // padding leaves 56. If padding meets or exceeds the box, fits is false, no text is
        // measured and every output stays zero.
        if (availWidth != 0d) {
            availWidth -= horzPadding;
            if (availWidth <= 0d) {
                fits = false;
            }
        }
        if (availHeight != 0d) {
            availHeight -= vertPadding;
            if (availHeight <= 0d) {
                fits = false;
            }
        }
        if (fits) {
            if (wrapText) {
                if (verticalText) {
                    MeasureText(measurer, fonts, 0d, availHeight, out textWidth, out textHeight);
                } else {
                    if (!unbounded) {
                        // For wrapped, bounded, rotated text, the available box is reshaped by the
                        // angle unless ㄌ() is true; vertical text instead wraps against height
                        // alone.
                        if (rotated && !measurer.ㄌ()) {
                            蛫.__nd4fe012e34da90638e4e5613(angle, ref availWidth, ref availHeight);
                        }
                    }
                    MeasureText(measurer, fonts, availWidth, availHeight, out textWidth, out textHeight);
                }
                // The line count is the truncated ratio of text height to sl(), with a minimum of
                // 1; for example 47 / 15 gives 3. For non-rich runs the height is then snapped to
                // 3 × 15 = 45.
                lineCount = (int)(textHeight / lineHeight);
                lineCount = System.Math.Max(lineCount, 1);
                if (!runs.__nb1fc52e581a17bb45e0b942f()) {
                    textHeight = lineHeight * lineCount;
                }
            } else {
                // Unwrapped text counts as one line; horizontal text also takes one line height as
                // its height unless keepHeight is set.
                lineCount = 1;
                if (verticalText) {
                    MeasureText(measurer, fonts, 0d, 0d, out textWidth, out textHeight);
                } else {
                    MeasureText(measurer, fonts, availWidth, 0d, out textWidth, out textHeight);
                    if (!keepHeight) {
                        textHeight = lineHeight * lineCount;
                    }
                }
            }
            totalWidth = textWidth + horzPadding;
            totalHeight = textHeight + vertPadding;
        } else {
            // Nothing was measured, so ri() is called on the attached 샭, if there is one, before
            // the zero outputs are written.
            샭 cache = ((dynamic)((阷)measurer)).__nd3d5aef8d9089b9a45e08a37() as 샭;
            if (cache != null) {
                cache.ri();
            }
        }
        double outerWidth, outerHeight, boundsWidth, boundsHeight, innerWidth, innerHeight, innerBoundsWidth, innerBoundsHeight;
        // Both totals stay zero when the box was too small or the text measured empty, and all
        // eight outputs are then zero.
        if (totalWidth == 0d && totalHeight == 0d) {
            outerWidth = outerHeight = boundsWidth = boundsHeight = innerWidth = innerHeight = innerBoundsWidth = innerBoundsHeight = 0d;
        } else {
            innerWidth = innerBoundsWidth = textWidth;
            innerHeight = innerBoundsHeight = textHeight;
            outerWidth = boundsWidth = totalWidth;
            outerHeight = boundsHeight = totalHeight;
            // For rotated text the outer and inner bounds are transformed by the angle. Unless 㐭()
            // is true, the padding totals are transformed too and split evenly: a rotated
            // horizontal total of 6 puts 3 on each side.
            if (rotated) {
                __n3acd49dc108b274cd968b1cf.__nd3d5aef8d9089b9a45e08a37(angle);
                __n3acd49dc108b274cd968b1cf.__nd3d5aef8d9089b9a45e08a37(ref boundsWidth, ref boundsHeight);
                __n3acd49dc108b274cd968b1cf.__nd3d5aef8d9089b9a45e08a37(ref innerBoundsWidth, ref innerBoundsHeight);
                if (!measurer.㐭()) {
                    float horz = padding.__nbc987b8a2ef6c371173c3c4c() + padding.__nd4fe012e34da90638e4e5613();
                    float vert = padding.__nd3d5aef8d9089b9a45e08a37() + padding.__n3acd49dc108b274cd968b1cf();
                    __n3acd49dc108b274cd968b1cf.__nd3d5aef8d9089b9a45e08a37(ref horz, ref vert);
                    float half = horz / 2f;
                    padding.__nd4fe012e34da90638e4e5613(half);
                    padding.__nbc987b8a2ef6c371173c3c4c(half);
                    half = vert / 2f;
                    padding.__n21c46a61a5a1bff62d72788a(half);
                    padding.__nd3d5aef8d9089b9a45e08a37(half);
                }
            }
        }
        // Every output except the raw inner width and height passes through
        // 蛫.__nd4fe012e34da90638e4e5613 before it is stored.
        measurer.__nd3d5aef8d9089b9a45e08a37(蛫.__nd4fe012e34da90638e4e5613(outerWidth));
        measurer.__nd4fe012e34da90638e4e5613(蛫.__nd4fe012e34da90638e4e5613(outerHeight));
        measurer.__n3acd49dc108b274cd968b1cf(蛫.__nd4fe012e34da90638e4e5613(boundsWidth));
        measurer.__na51d692a2a39900fb89d01f7(蛫.__nd4fe012e34da90638e4e5613(boundsHeight));
        measurer.__nd3d5aef8d9089b9a45e08a37(innerWidth);
        measurer.__nd4fe012e34da90638e4e5613(innerHeight);
        measurer.__nbc987b8a2ef6c371173c3c4c(蛫.__nd4fe012e34da90638e4e5613(innerBoundsWidth));
        measurer.__n21c46a61a5a1bff62d72788a(蛫.__nd4fe012e34da90638e4e5613(innerBoundsHeight));
        measurer.__nd3d5aef8d9089b9a45e08a37(padding);
        // Wrapped text also records its bounds rounded up to whole units; for example 60.2 becomes
        // 61.
        if (wrapText) {
            ((鈋)measurer).__nbc987b8a2ef6c371173c3c4c((int)System.Math.Ceiling(boundsWidth));
            ((鈋)measurer).__n21c46a61a5a1bff62d72788a((int)System.Math.Ceiling(boundsHeight));
        }
        // A non-positive sl() records zero lines instead of the count computed above.
        if (lineHeight > 0d) {
            measurer.__nbc987b8a2ef6c371173c3c4c(lineCount);
        } else {
            measurer.__nbc987b8a2ef6c371173c3c4c(0);
        }
        measurer.__nb1fc52e581a17bb45e0b942f(false);
    }
    internal override bool ꊻ() {
        return true;
    }
    internal override void ꌔ(PathShape graphic, 鄀 layout, double zoom, bool horzFlip, bool vertFlip) {
        쉑.sw(graphic, layout, zoom, horzFlip, vertFlip);
    }
    /// <summary>
    /// Creates the shared measurer on first use with a 샭 attached, and calls 萣 on every call, so
    /// each caller starts from the same object.
    /// </summary>
    private __n5025587e3e1976e895d409cb GetMeasurer() {
        if (tk == null) {
            tk = new __n5025587e3e1976e895d409cb();
            ((dynamic)((阷)tk)).__nd3d5aef8d9089b9a45e08a37((object)new 샭());
        }
        ((阷)tk).萣();
        return tk;
    }
    /// <summary>
    /// Has two paths: an attached 샭 measures when present, otherwise a TextBlock does. Either way,
    /// vertical width is scaled and the result is clamped to any positive limit.
    /// </summary>
    private void MeasureText(閅 measurer, 셆.am fonts, double maxWidth, double maxHeight, out double width, out double height) {
        width = height = 0d;
        褁.__nd3d5aef8d9089b9a45e08a37 runs = measurer.㞧();
        bool rich = runs.__nb1fc52e581a17bb45e0b942f();
        bool special = runs.__nc2d5df78c1455fd4954029ed();
        bool verticalText = measurer.㒆();
        bool hasMaxWidth = maxWidth > 0d;
        bool hasMaxHeight = maxHeight > 0d;
        샭 cache = ((dynamic)((阷)measurer)).__nd3d5aef8d9089b9a45e08a37() as 샭;
        if (cache != null) {
            bool measured = false;
            // The single-string fast path applies only to plain, horizontal, non-special runs,
            // measured with the first font; rj returning false falls through to the full
            // measurement.
            if (!rich && !verticalText && !special) {
                string text = runs.__nc7445d8d9791d5c6b618d16d().__n3acd49dc108b274cd968b1cf();
                셆 font = fonts.ss();
                if (!hasMaxWidth)
                    maxWidth = double.PositiveInfinity;
                if (cache.rj(text, font, maxWidth)) {
                    width = cache.rl();
                    height = cache.rj();
                    measured = true;
                }
            }
            if (!measured) {
                // The full cache call marks a missing width limit as 0 and a missing height limit
                // as double.MaxValue, unlike the infinity used by the fast path and by the
                // TextBlock path.
                if (!hasMaxWidth)
                    maxWidth = 0d;
                if (!hasMaxHeight)
                    maxHeight = double.MaxValue;
                cache.rj(this, runs, fonts, maxWidth, maxHeight, verticalText);
                width = cache.rl();
                height = cache.rj();
            }
        } else {
            bool haveMax = measurer.__n796d19cfee394d00c0e2d24e();
            System.Windows.Controls.TextBlock block = null;
            // Unless __n26105a95c99d4febb64daa02() is true, a block supplied by an attached 뼰 is
            // preferred; otherwise the shared rich or plain block is used.
            if (!measurer.__n26105a95c99d4febb64daa02()) {
                뼰 owner = ((dynamic)((阷)measurer)).__nd3d5aef8d9089b9a45e08a37() as 뼰;
                if (owner != null) {
                    block = owner.qg();
                    쉑.sw((System.Windows.FrameworkElement)block);
                }
            }
            if (block == null) {
                block = rich ? richTextBlock : textBlock;
            }
            ApplyText(runs, fonts, verticalText, block);
            if (!hasMaxWidth)
                maxWidth = double.PositiveInfinity;
            if (!hasMaxHeight)
                maxHeight = double.PositiveInfinity;
            MeasureTextBlock(block, haveMax, maxWidth, maxHeight, out width, out height);
        }
        // Vertical text width is scaled by 1.5, for example 40 to 60, and then clamped only
        // against a positive limit: 80 with a limit of 70 gives 70.
        if (verticalText) {
            width *= 1.5;
        }
        if (hasMaxWidth) {
            width = System.Math.Min(width, maxWidth);
        }
        if (hasMaxHeight) {
            height = System.Math.Min(height, maxHeight);
        }
    }
    /// <summary>
    /// Rich runs pass every run and its matching font; plain runs pass only the first font and the
    /// text.
    /// </summary>
    private void ApplyText(褁.__nd3d5aef8d9089b9a45e08a37 runs, 셆.am fonts, bool isVertText, System.Windows.Controls.TextBlock tb) {
        if (runs.__nb1fc52e581a17bb45e0b942f()) {
            쉑.sw((詥)this, runs, fonts, (翷.__nd3d5aef8d9089b9a45e08a37)null, isVertText, tb);
        } else {
            쉑.sw((詥)this, fonts.ss(), runs.__nc7445d8d9791d5c6b618d16d().__n3acd49dc108b274cd968b1cf(), isVertText, tb);
        }
    }
    /// <summary>
    /// Returns 0 by 0, with no padding added, when the padding consumes the whole width or height
    /// limit. Otherwise the padding is removed from the limits and added back at the end.
    /// </summary>
    private void MeasureString(蚒 mode, 我 font, string str, bool wordwrap, bool haveMax, double maxWidth, double maxHeight, out double width, out double height) {
        width = height = 0d;
        셆 metrics = tq(font);
        踸 padding = metrics.sc(this, mode);
        float horzPadding = padding.__nbc987b8a2ef6c371173c3c4c() + padding.__nd4fe012e34da90638e4e5613();
        float vertPadding = padding.__nd3d5aef8d9089b9a45e08a37() + padding.__n3acd49dc108b274cd968b1cf();
        bool hasMaxWidth = maxWidth > 0d;
        bool hasMaxHeight = maxHeight > 0d;
        if (hasMaxWidth) {
            maxWidth -= horzPadding;
            if (maxWidth <= 0d) {
                return;
            }
        } else {
            maxWidth = double.PositiveInfinity;
        }
        if (hasMaxHeight) {
            maxHeight -= vertPadding;
            if (maxHeight <= 0d) {
                return;
            }
        } else {
            maxHeight = double.PositiveInfinity;
        }
        // Wrapping always measures through textBlock; otherwise metrics.sc is tried first, and
        // textBlock is used only when that call returns false.
        if (wordwrap || !metrics.sc(str, out width, out height, maxWidth)) {
            쉑.sw((詥)this, metrics, str, wordwrap, textBlock);
            MeasureTextBlock(textBlock, haveMax, maxWidth, maxHeight, out width, out height);
        }
        // Wrapped widths are scaled by 1.5 before clamping; for example a limit of 100 with 6
        // padding becomes 94, a 120-wide text is clamped to 94, and the returned width is 100.
        if (wordwrap) {
            width *= 1.5;
        }
        if (hasMaxWidth) {
            width = System.Math.Min(width, maxWidth);
        }
        if (hasMaxHeight) {
            height = System.Math.Min(height, maxHeight);
        }
        width += horzPadding;
        height += vertPadding;
    }
    /// <summary>
    /// Applies 쉑.sw with haveMax, then runs WPF Measure against the limits; an infinite limit lets
    /// the block size itself to its content, and DesiredSize carries the result.
    /// </summary>
    private void MeasureTextBlock(System.Windows.Controls.TextBlock tb, bool haveMax, double maxWidth, double maxHeight, out double width, out double height) {
        쉑.sw(tb, haveMax);
        ((System.Windows.UIElement)tb).Measure(new System.Windows.Size(maxWidth, maxHeight));
        System.Windows.Size size = ((System.Windows.UIElement)tb).DesiredSize;
        width = size.Width;
        height = size.Height;
    }
    /// <summary>
    /// Builds the shared ImageServices instance once, before any renderer is used.
    /// </summary>
    static WpfRenderer() {
        sharedInstance = new 씙();
    }
    internal class ap {
        /// <summary>
        /// Static lookup from WPF print media names to paper sizes; Unknown maps to the default
        /// PaperSize, and a name missing from the table makes the Dictionary indexer throw
        /// KeyNotFoundException.
        /// </summary>
        internal static System.Collections.Generic.Dictionary<System.Printing.PageMediaSizeName, SpreadsheetGear.PaperSize> tu = new System.Collections.Generic.Dictionary<System.Printing.PageMediaSizeName, SpreadsheetGear.PaperSize>() {
            { System.Printing.PageMediaSizeName.Unknown, default(SpreadsheetGear.PaperSize) },
            { System.Printing.PageMediaSizeName.NorthAmericaLetter, SpreadsheetGear.PaperSize.Letter },
            { System.Printing.PageMediaSizeName.NorthAmericaTabloid, SpreadsheetGear.PaperSize.Tabloid },
            { System.Printing.PageMediaSizeName.NorthAmericaLegal, SpreadsheetGear.PaperSize.Legal },
            { System.Printing.PageMediaSizeName.NorthAmericaStatement, SpreadsheetGear.PaperSize.Statement },
            { System.Printing.PageMediaSizeName.NorthAmericaExecutive, SpreadsheetGear.PaperSize.Executive },
            { System.Printing.PageMediaSizeName.ISOA3, SpreadsheetGear.PaperSize.A3 },
            { System.Printing.PageMediaSizeName.ISOA4, SpreadsheetGear.PaperSize.A4 },
            { System.Printing.PageMediaSizeName.ISOA5, SpreadsheetGear.PaperSize.A5 },
            { System.Printing.PageMediaSizeName.ISOB4, SpreadsheetGear.PaperSize.B4 },
            { System.Printing.PageMediaSizeName.OtherMetricFolio, SpreadsheetGear.PaperSize.Folio },
            { System.Printing.PageMediaSizeName.NorthAmericaQuarto, SpreadsheetGear.PaperSize.Quarto },
            { System.Printing.PageMediaSizeName.NorthAmericaNote, SpreadsheetGear.PaperSize.Note },
            { System.Printing.PageMediaSizeName.NorthAmericaNumber9Envelope, SpreadsheetGear.PaperSize.Envelope9 },
            { System.Printing.PageMediaSizeName.NorthAmericaNumber10Envelope, SpreadsheetGear.PaperSize.Envelope10 },
            { System.Printing.PageMediaSizeName.NorthAmericaNumber11Envelope, SpreadsheetGear.PaperSize.Envelope11 },
            { System.Printing.PageMediaSizeName.NorthAmericaNumber12Envelope, SpreadsheetGear.PaperSize.Envelope12 },
            { System.Printing.PageMediaSizeName.NorthAmericaNumber14Envelope, SpreadsheetGear.PaperSize.Envelope14 },
            { System.Printing.PageMediaSizeName.NorthAmericaCSheet, SpreadsheetGear.PaperSize.CSheet },
            { System.Printing.PageMediaSizeName.NorthAmericaDSheet, SpreadsheetGear.PaperSize.DSheet },
            { System.Printing.PageMediaSizeName.NorthAmericaESheet, SpreadsheetGear.PaperSize.ESheet },
            { System.Printing.PageMediaSizeName.ISODLEnvelope, SpreadsheetGear.PaperSize.EnvelopeDL },
            { System.Printing.PageMediaSizeName.ISOC5Envelope, SpreadsheetGear.PaperSize.EnvelopeC5 },
            { System.Printing.PageMediaSizeName.ISOC3Envelope, SpreadsheetGear.PaperSize.EnvelopeC3 },
            { System.Printing.PageMediaSizeName.ISOC4Envelope, SpreadsheetGear.PaperSize.EnvelopeC4 },
            { System.Printing.PageMediaSizeName.ISOC6Envelope, SpreadsheetGear.PaperSize.EnvelopeC6 },
            { System.Printing.PageMediaSizeName.ISOC6C5Envelope, SpreadsheetGear.PaperSize.EnvelopeC65 },
            { System.Printing.PageMediaSizeName.ISOB4Envelope, SpreadsheetGear.PaperSize.EnvelopeB4 },
            { System.Printing.PageMediaSizeName.ISOB5Envelope, SpreadsheetGear.PaperSize.EnvelopeB5 },
            { System.Printing.PageMediaSizeName.OtherMetricItalianEnvelope, SpreadsheetGear.PaperSize.EnvelopeItaly },
            { System.Printing.PageMediaSizeName.NorthAmericaMonarchEnvelope, SpreadsheetGear.PaperSize.EnvelopeMonarch },
            { System.Printing.PageMediaSizeName.NorthAmericaPersonalEnvelope, SpreadsheetGear.PaperSize.EnvelopePersonal },
            { System.Printing.PageMediaSizeName.NorthAmericaGermanStandardFanfold, SpreadsheetGear.PaperSize.FanfoldStdGerman },
            { System.Printing.PageMediaSizeName.NorthAmericaGermanLegalFanfold, SpreadsheetGear.PaperSize.FanfoldLegalGerman }
        };
    }
}
