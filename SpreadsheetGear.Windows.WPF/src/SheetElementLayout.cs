internal partial class SheetElementLayout {
    private 쑧 host;

    private 뚌 textCache;

    internal SheetElementLayout(쑧 owner) {
        host = owner;
        textCache = new 뚌();
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal bool yh() {
        return Host.ur();
    }

    /// <summary>
    /// Entry point for one element. When yh() is true the element is drawn directly by DrawElement
    /// and Host.褁 is not called. Otherwise Host.褁 runs first, then the kind picks the arranger: the
    /// four header-like kinds go to ArrangeHeader, FormControl goes to ArrangeFormControl, and
    /// every other kind falls through to ArrangeShape.
    /// </summary>
    internal void yi(딨 element, 翷 fill, Stroke stroke) {
        蚒 kind;
        // The kind is computed once here and passed down, so the helpers do not look it up again.
        kind = GetElementKind((閅)element);
        if (yh()) {
            DrawElement(element, kind, fill, stroke);
            return;
        }

        Host.褁((阷)element);
        switch (kind) {
            case 蚒.ColumnHeader:
            case 蚒.RowHeader:
            case 蚒.SheetTab:
            case 蚒.SelectAllButton: {
                ArrangeHeader(element, kind, fill, stroke);
                return;
            }

            case 蚒.FormControl: {
                ArrangeFormControl(element, fill, stroke);
                return;
            }
        }

        // Reached for any kind not listed in the switch, including Line, Connector and TextBox.
        ArrangeShape(element, kind, fill, stroke);
    }

    /// <summary>
    /// Measures an element. Host.uz runs for every element before the branches. Sheet tabs are
    /// measured through WPF and the results are written back onto the element. Other elements are
    /// measured either by the element itself, using the shared text cache, or through the
    /// WpfRenderer path, depending on the workbook flag.
    /// </summary>
    internal void yj(딨 element) {
        Host.uz((阷)element);
        SpreadsheetGear.Windows.Controls.SheetTab tab;
        System.Windows.Controls.TextBlock text;
        System.Windows.Size available;
        윯.av style;
        System.Windows.Size desired;
        if (GetElementKind((閅)element) == 蚒.SheetTab) {
            Host.褁((阷)element);
            tab = ((dynamic)((阷)element)).__nd3d5aef8d9089b9a45e08a37() as SpreadsheetGear.Windows.Controls.SheetTab;
            text = tab.TextBlockContent;
            // Only the width is left unbounded, so the tab reports its natural width for the
            // caption.
            available = new System.Windows.Size(double.PositiveInfinity, 0);
            style = Styles.ye(tab);
            // Style and caption are applied before Measure so that DesiredSize reflects the
            // current text and style, not the previous one.
            쉑.sw((System.Windows.FrameworkElement)tab);
            ApplyHeaderText((閅)element, (윯)style, (System.Windows.Controls.Control)tab, text);
            ((System.Windows.UIElement)tab).Measure(available);
            desired = ((System.Windows.UIElement)tab).DesiredSize;
            ((閅)element).__n3acd49dc108b274cd968b1cf((float)desired.Width);
            ((閅)element).__na51d692a2a39900fb89d01f7((float)desired.Height);
            ((閅)element).__nd3d5aef8d9089b9a45e08a37(new 踸(0, 0, (float)-tab.Overlap, 0));
            // Host.額 runs only after the size and margin have been stored on the element, and the
            // element flag is cleared after it.
            Host.額((阷)element);
            ((閅)element).__nb1fc52e581a17bb45e0b942f(false);
            return;
        }

        詥 workbook = ((議)Host).__n31bf2dd0fe11c38dfb1669b9();
        // The flag is read through dynamic. When it is true the element measures itself with
        // TextCache and the renderer path below is skipped.
        if (((dynamic)workbook).__nd3d5aef8d9089b9a45e08a37) {
            element.__nd3d5aef8d9089b9a45e08a37(workbook, TextCache);
            return;
        }

        // The same object returned by __n31bf2dd0fe11c38dfb1669b9 is cast to WpfRenderer. A format
        // is computed from the element's 㞧() and then passed back to tq together with the element.
        WpfRenderer formatter = (WpfRenderer)(object)((議)Host).__n31bf2dd0fe11c38dfb1669b9();
        셆.am format = formatter.tq(((閅)element).㞧());
        formatter.tq((閅)element, format);
    }

    /// <summary>
    /// Draws straight into the host's DrawingContext instead of positioning WPF elements. The fill
    /// goes down first, then the optional text, and the stroke goes last so the outline sits over
    /// the text. The text step computes alignment, origin, an optional clip and an optional
    /// rotation, then undoes the pushed state in reverse order.
    /// </summary>
    private void DrawElement(딨 element, 蚒 kind, 翷 fill, Stroke stroke) {
        int left;
        int top;
        int width;
        int height;
        // Drawing bounds come from 芿.Drawing; GetBounds adds one pixel to width and height for
        // most kinds.
        GetBounds((閅)element, 芿.Drawing, kind, out left, out top, out width, out height);
        Host.隐(fill, left, top, width, height);
        if (((閅)element).㓟()) {
            // Unlike ArrangeShape, this path passes a null cache instead of TextCache.
            element.__nbc987b8a2ef6c371173c3c4c((議)Host, (뚌)null);
            System.Windows.Media.DrawingContext context = Host.uq();
            bool rotated = ((閅)element).㗪();
            bool forceCenter = ((閅)element).㒆();
            bool forceLeft = ((閅)element).㔸();
            bool stacked = ((閅)element).__nc4a40ea8fe35627476f7f8cb();
            bool centerOnAnchor = ((閅)element).__na51d692a2a39900fb89d01f7();
            int anchor = ((閅)element).㭺();
            double textWidth = ((閅)element).__n3dbd8a0ced0f8fcadc81d608();
            double textHeight = ((閅)element).__n9139585261fde91a8abefa0e();
            double rotatedWidth = ((閅)element).㨖();
            double rotatedHeight = ((閅)element).㩯();
            int rotation = ((閅)element).ⴹ();
            SpreadsheetGear.HAlign hAlign = ((閅)element).㚜();
            SpreadsheetGear.VAlign vAlign = ((閅)element).__n21c46a61a5a1bff62d72788a();
            System.Windows.HorizontalAlignment horizontal = 쉑.sw(hAlign);
            System.Windows.VerticalAlignment vertical = 쉑.sw(vAlign);
            System.Windows.TextAlignment alignment = GetTextAlignment(horizontal, vertical, hAlign, rotation, rotated, forceCenter, forceLeft, stacked);
            샭 textElement = ((dynamic)((阷)element)).__nd3d5aef8d9089b9a45e08a37() as 샭;
            踸 margin = ((閅)element).__n40a026786c1a62c84ba842b8();
            // For justified text, the width is widened to fill the box between the margins before
            // the origin is computed.
            ExpandForJustify(ref margin, alignment, width, ref textWidth, ref rotatedWidth);
            double x;
            double y;
            // The origin is in absolute coordinates (left, top), because text is drawn directly
            // and not inside a positioned container.
            GetTextOrigin(ref margin, horizontal, vertical, left, top, width, height, textWidth, textHeight, anchor, centerOnAnchor, out x, out y);
            bool clip;
            // Clipping is forced when the element flag is set or when textElement.rj() exceeds
            // textHeight; in that case the element's flag is also set to true. Otherwise the
            // element decides from the bounds and the origin.
            if (((閅)element).__n03bc9369f9184ab0da6a86e4() || textElement.rj() > textHeight) {
                clip = true;
                ((閅)element).__nf948e5fa7573f70eb0bf311f(true);
            }
            else
            {
                clip = ((閅)element).__nd3d5aef8d9089b9a45e08a37(left, top, width, height, x, y);
            }

            if (clip) {
                // The clip pushed here is removed by Host.飿 after the text is drawn.
                鄀 clipRegion = new 鄀(left, top, width, height);
                Host.醲(clipRegion);
            }

            // Rotates about the centre of the unrotated text box, then shifts that centre onto the
            // centre of where the rotated box would be placed. Example: in a 100×100 box at 0,0
            // with top-left alignment and zero margin, 80×20 text gets centre (40,10). A 20×80
            // rotated box gets centre (10,40). The offset is therefore (-30,30).
            if (rotated) {
                엋 transform = CreateTransformBuilder();
                double centerX = x + textWidth / 2;
                double centerY = y + textHeight / 2;
                transform.蝄(rotation, centerX, centerY);
                double rotatedX;
                double rotatedY;
                GetTextOrigin(ref margin, horizontal, vertical, left, top, width, height, rotatedWidth, rotatedHeight, anchor, centerOnAnchor, out rotatedX, out rotatedY);
                double rotatedCenterX = rotatedX + rotatedWidth / 2;
                double rotatedCenterY = rotatedY + rotatedHeight / 2;
                double offsetX = rotatedCenterX - centerX;
                double offsetY = rotatedCenterY - centerY;
                transform.螝(offsetX, offsetY);
                System.Windows.Media.TransformGroup group = transform.vl();
                ((System.Windows.Freezable)group).Freeze();
                context.PushTransform((System.Windows.Media.Transform)group);
            }

            // The text element's width and height are set before it draws at x,y, so justification
            // and widening apply.
            textElement.rl(textWidth);
            textElement.rj(textHeight);
            textElement.rj(Host, (閅)element, alignment, x, y);
            // Pop matches the PushTransform above. It must come before the clip is removed,
            // because the clip was pushed first.
            if (rotated) {
                context.Pop();
            }

            if (clip) {
                Host.飿();
            }
        }

        // Stroke is drawn last over the same bounds used for the fill.
        Host.韴(stroke, left, top, width, height);
    }

    /// <summary>
    /// Positions the WPF container, background and TextBlock for a shape-like element. The
    /// container is placed at the element bounds; the background and text are laid out in the
    /// container's own coordinates starting at 0,0. With no text, the TextBlock is emptied and
    /// given zero size.
    /// </summary>
    private void ArrangeShape(딨 element, 蚒 kind, 翷 fill, Stroke stroke) {
        int left;
        int top;
        int width;
        int height;
        // Uses 芿.Element bounds, whereas DrawElement uses 芿.Drawing.
        GetBounds((閅)element, 芿.Element, kind, out left, out top, out width, out height);
        bool sized = ((閅)element).__n7f1d77d5e38baf25638efc9d();
        뼰 container = ((dynamic)((阷)element)).__nd3d5aef8d9089b9a45e08a37() as 뼰;
        System.Windows.Shapes.Rectangle background = container.qe();
        System.Windows.Controls.TextBlock text = container.qg();
        쉑.sw((System.Windows.FrameworkElement)container, left, top, width, height);
        if (sized) {
            쉑.sw((System.Windows.UIElement)container, width, height);
        }
        else
        {
            쉑.sx((System.Windows.UIElement)container);
        }

        // The background rectangle is optional. When present, it covers the whole container and
        // receives both fill and stroke.
        if (background != null) {
            쉑.sw((System.Windows.FrameworkElement)background, 0, 0, width, height);
            Host.uy(fill, (System.Windows.Shapes.Shape)background);
            Host.uy(stroke, (System.Windows.Shapes.Shape)background);
        }

        if (((閅)element).㓟()) {
            // This arranged path shares TextCache with yj's self-measuring branch.
            element.__nbc987b8a2ef6c371173c3c4c((議)Host, TextCache);
            詥 workbook = ((議)Host).__n31bf2dd0fe11c38dfb1669b9();
            bool rotated = ((閅)element).㗪();
            bool forceCenter = ((閅)element).㒆();
            bool forceLeft = ((閅)element).㔸();
            bool stacked = ((閅)element).__nc4a40ea8fe35627476f7f8cb();
            bool centerOnAnchor = ((閅)element).__na51d692a2a39900fb89d01f7();
            ((閅)element).__nd7c2d6609dfc1f24263e80b6();
            bool wrap = ((閅)element).__n796d19cfee394d00c0e2d24e();
            double textWidth = ((閅)element).__n3dbd8a0ced0f8fcadc81d608();
            double textHeight = ((閅)element).__n9139585261fde91a8abefa0e();
            double rotatedWidth = ((閅)element).㨖();
            double rotatedHeight = ((閅)element).㩯();
            int anchor = ((閅)element).㭺();
            int rotation = ((閅)element).ⴹ();
            SpreadsheetGear.HAlign hAlign = ((閅)element).㚜();
            SpreadsheetGear.VAlign vAlign = ((閅)element).__n21c46a61a5a1bff62d72788a();
            System.Windows.HorizontalAlignment horizontal = 쉑.sw(hAlign);
            System.Windows.VerticalAlignment vertical = 쉑.sw(vAlign);
            System.Windows.TextAlignment alignment = GetTextAlignment(horizontal, vertical, hAlign, rotation, rotated, forceCenter, forceLeft, stacked);
            // The margin is zeroed when rotated. The element's real margin is instead added to the
            // rotation offset further down, through GetMarginOffset.
            踸 margin = rotated ? new 踸() : ((閅)element).__n40a026786c1a62c84ba842b8();
            ExpandForJustify(ref margin, alignment, width, ref textWidth, ref rotatedWidth);
            double x;
            double y;
            // Placement uses the rotated size in local coordinates, so the anchor is shifted by
            // left. Example: anchor 150 and left 100 give 50; centred on the anchor with
            // rotatedWidth 40, x = 50 - 20 + 1 = 31.
            GetTextOrigin(ref margin, horizontal, vertical, 0, 0, width, height, rotatedWidth, rotatedHeight, anchor - left, centerOnAnchor, out x, out y);
            if (((閅)element).__n26105a95c99d4febb64daa02()) {
                쉑.sw((System.Windows.FrameworkElement)text, x, y, textWidth, textHeight);
            }
            else
            {
                쉑.sy((System.Windows.FrameworkElement)text, x, y);
            }

            褁.__nd3d5aef8d9089b9a45e08a37 format;
            翷.__nd3d5aef8d9089b9a45e08a37 resolved;
            // The text centre (halfWidth, halfHeight) is mapped through the rotation by 蟶, then
            // translated onto the centre of the rotated box. Example: if 蟶 maps (40,10) to
            // (-10,40) and the rotated box is 20×80 (half 10,40), the offset is (20,0) before
            // margins.
            if (rotated) {
                엋 transform = CreateTransformBuilder();
                transform.蛫(rotation);
                double halfRotatedWidth = rotatedWidth / 2;
                double halfRotatedHeight = rotatedHeight / 2;
                double halfWidth = textWidth / 2;
                double halfHeight = textHeight / 2;
                double pivotX;
                double pivotY;
                transform.蟶(halfWidth, halfHeight, out pivotX, out pivotY);
                double offsetX = halfRotatedWidth - pivotX;
                double offsetY = halfRotatedHeight - pivotY;
                踸 textMargin = ((閅)element).__n40a026786c1a62c84ba842b8();
                double marginX;
                double marginY;
                // The margin offset is added here because the margin passed to GetTextOrigin was
                // zeroed for rotated text.
                GetMarginOffset(ref textMargin, horizontal, vertical, out marginX, out marginY);
                offsetX += marginX;
                offsetY += marginY;
                transform.螝(offsetX, offsetY);
                쉑.sw((System.Windows.UIElement)text, (System.Windows.Media.Transform)transform.vl());
            }
            else
            {
                쉑.sw((System.Windows.UIElement)text);
            }

            format = ((閅)element).㞧();
            resolved = Host.uy(format);
            // The flag picks which 쉑.sw overload styles the text: either the whole format with a
            // null 셆.am, or values extracted from the format and the resolved fill.
            if (format.__nb1fc52e581a17bb45e0b942f()) {
                쉑.sw(workbook, format, (셆.am)null, resolved, forceCenter, text);
            }
            else
            {
                쉑.sw(workbook, format.__nc7445d8d9791d5c6b618d16d(), resolved.__nd4fe012e34da90638e4e5613(), format.__nbc987b8a2ef6c371173c3c4c().ⶒ(), forceCenter, text);
            }

            쉑.sw(text, alignment);
            쉑.sw(text, wrap);
            쉑.sx(text, ((閅)element).__nd7c2d6609dfc1f24263e80b6());
            // The container flag is consumed here: it is reset to false whether or not the redraw
            // below is scheduled.
            if (container.qi()) {
                container.qf(false);
                // For a TextBox when Host.uu() is true, InvalidateVisual is queued through the
                // container's Dispatcher, so it runs after the current work instead of
                // synchronously.
                if (Host.uu() && kind == 蚒.TextBox) {
                    ((System.Windows.Threading.DispatcherObject)container).Dispatcher.BeginInvoke(new System.Action<System.Windows.FrameworkElement>(target => target.InvalidateVisual()), new object[] {container});
                    return;
                }
            }
        }
        else
        {
            // Without text the TextBlock keeps no stale caption and is placed at zero size.
            text.Text = "";
            쉑.sw((System.Windows.FrameworkElement)text, 0, 0, 0, 0);
        }
    }

    /// <summary>
    /// Lays out a form control inside its view. It uses 芿.Outer bounds directly, not GetBounds, and
    /// always adds one pixel to width and height. The view is shifted left by a gap computed from
    /// the region's left, and the inner region is then placed at local x 0. A clip on the outer
    /// canvas trims a one-pixel border plus that gap. ListBox and GroupBox content fills the region
    /// minus margins; other controls are placed like text, with padding.
    /// </summary>
    private void ArrangeFormControl(딨 element, 翷 fill, Stroke stroke) {
        匑 control = element as 匑;
        bool showBackground = control.__n3dbd8a0ced0f8fcadc81d608();
        bool rotated = ((閅)element).㗪();
        bool forceCenter = ((閅)element).㒆();
        bool forceLeft = ((閅)element).㔸();
        bool stacked = ((閅)element).__nc4a40ea8fe35627476f7f8cb();
        bool centerOnAnchor = ((閅)element).__na51d692a2a39900fb89d01f7();
        int left;
        int top;
        int width;
        int height;
        ((閅)element).菊(芿.Outer, out left, out top, out width, out height);
        int anchor = ((閅)element).㭺();
        int rotation = ((閅)element).ⴹ();
        SpreadsheetGear.HAlign hAlign = ((閅)element).㚜();
        SpreadsheetGear.VAlign vAlign = ((閅)element).__n21c46a61a5a1bff62d72788a();
        System.Windows.HorizontalAlignment horizontal = 쉑.sw(hAlign);
        System.Windows.VerticalAlignment vertical = 쉑.sw(vAlign);
        System.Windows.TextAlignment alignment = GetTextAlignment(horizontal, vertical, hAlign, rotation, rotated, forceCenter, forceLeft, stacked);
        늬 view = ((dynamic)((阷)element)).__nd3d5aef8d9089b9a45e08a37() as 늬;
        System.Windows.Controls.Canvas outerCanvas = view.ig();
        System.Windows.Controls.Canvas innerCanvas = view.ii();
        System.Windows.Shapes.Rectangle background = view.ik();
        System.Windows.Controls.Control content = view.il();
        bool hasDropDown = view.im();
        width++;
        height++;
        鄀 region;
        int regionLeft;
        int regionTop;
        int regionWidth;
        int regionHeight;
        int gap;
        int adjustedWidth;
        int clipLeft;
        int clipTop;
        int clipWidth;
        int clipHeight;
        double horizontalPadding;
        double verticalPadding;
        踸 margin;
        float marginLeft;
        float marginTop;
        float marginRight;
        float marginBottom;
        䐞 controlType = control.__n9139585261fde91a8abefa0e();
        // Content of controls other than ListBox and GroupBox gets a minimum width equal to the
        // full outer width.
        if (controlType != 䐞.ListBox && controlType != 䐞.GroupBox) {
            ((System.Windows.FrameworkElement)content).MinWidth = width;
        }

        region = control.__nd3d5aef8d9089b9a45e08a37();
        regionLeft = region.__nc7445d8d9791d5c6b618d16d();
        regionTop = region.__nb1fc52e581a17bb45e0b942f();
        regionWidth = region.__nc2d5df78c1455fd4954029ed() + 1;
        regionHeight = region.__na51d692a2a39900fb89d01f7() + 1;
        // Example: left 100, width 51 (after the increment), height 21 and gap 3 give view left
        // 97, width 54, and a clip rectangle of (4, 1, 49, 19). The clip width uses the width
        // before the gap is added.
        gap = Ⱞ.__n3acd49dc108b274cd968b1cf(regionLeft);
        int adjustedLeft = left - gap;
        adjustedWidth = width + gap;
        clipLeft = gap + 1;
        clipTop = 1;
        clipWidth = width - 2;
        clipHeight = height - 2;
        left = adjustedLeft;
        width = adjustedWidth;
        // The region's left is reset to 0 because the whole view has already been shifted by the
        // gap.
        regionLeft = 0;
        쉑.sw((System.Windows.FrameworkElement)outerCanvas, 0, 0, adjustedWidth, height);
        쉑.sw((System.Windows.FrameworkElement)background, 0, 0, adjustedWidth, height);
        쉑.sw((System.Windows.FrameworkElement)innerCanvas, regionLeft, regionTop, regionWidth, regionHeight);
        horizontalPadding = 0;
        verticalPadding = 0;
        margin = ((閅)element).__n40a026786c1a62c84ba842b8();
        marginLeft = margin.__nbc987b8a2ef6c371173c3c4c();
        marginTop = margin.__nd3d5aef8d9089b9a45e08a37();
        marginRight = margin.__nd4fe012e34da90638e4e5613();
        marginBottom = margin.__n3acd49dc108b274cd968b1cf();
        // A control with a drop-down gets 12 pixels of horizontal padding and 5 taken off each
        // side margin; otherwise it gets 4 pixels and 2 taken off. Margins can become negative.
        if (hasDropDown) {
            horizontalPadding = 12;
            marginLeft -= 5;
            marginRight -= 5;
        }
        else
        {
            horizontalPadding = 4;
            marginLeft -= 2;
            marginRight -= 2;
        }

        margin = new 踸(marginLeft, marginTop, marginRight, marginBottom);
        쉑.sw((System.Windows.FrameworkElement)content, 踸.__n3acd49dc108b274cd968b1cf);
        쉑.sw(content, 踸.__n3acd49dc108b274cd968b1cf);
        controlType = control.__n9139585261fde91a8abefa0e();
        if (controlType == 䐞.ListBox || controlType == 䐞.GroupBox) {
            // Example: a 80×20 region with adjusted margins of 1 left, 1 right, 2 top and 2 bottom
            // gives content of 78×16 at (1,2).
            쉑.sw((System.Windows.FrameworkElement)content, marginLeft, marginTop, regionWidth - (margin.__nbc987b8a2ef6c371173c3c4c() + margin.__nd4fe012e34da90638e4e5613()), regionHeight - (margin.__nd3d5aef8d9089b9a45e08a37() + margin.__n3acd49dc108b274cd968b1cf()));
        }
        else
        {
            double contentWidth = ((閅)element).__n3dbd8a0ced0f8fcadc81d608();
            double contentHeight = ((閅)element).__n9139585261fde91a8abefa0e();
            double rotatedWidth = ((閅)element).㨖();
            double rotatedHeight = ((閅)element).㩯();
            contentWidth += horizontalPadding;
            // Padded widths are never narrower than the full adjusted width, which includes the
            // gap.
            if (contentWidth < width) {
                contentWidth = width;
            }

            rotatedWidth += horizontalPadding;
            if (rotatedWidth < width) {
                rotatedWidth = width;
            }

            // verticalPadding is always 0 here, so the heights are unchanged.
            contentHeight += verticalPadding;
            rotatedHeight += verticalPadding;
            double x;
            double y;
            // Placement is relative to the inner region's size, not the outer bounds.
            GetTextOrigin(ref margin, horizontal, vertical, 0, 0, regionWidth, regionHeight, rotatedWidth, rotatedHeight, anchor, centerOnAnchor, out x, out y);
            쉑.sw((System.Windows.FrameworkElement)content, x, y, contentWidth, contentHeight);
        }

        쉑.sw((System.Windows.UIElement)outerCanvas, 쉑.sw((double)clipLeft, (double)clipTop, (double)clipWidth, (double)clipHeight));
        // Fill and stroke are applied to the background only when the control flag asks for it;
        // otherwise the background keeps whatever it had.
        if (showBackground) {
            Host.uy(fill, (System.Windows.Shapes.Shape)background);
            Host.uy(stroke, (System.Windows.Shapes.Shape)background);
        }

        view.ij(Host, control, alignment);
        // The final position uses the gap-adjusted left and width computed above.
        쉑.sw((System.Windows.FrameworkElement)view, left, top, width, height);
    }

    /// <summary>
    /// Positions a header-like control at its outer bounds, growing one edge by a pixel depending
    /// on the kind. A column header gets left+1 and height+1, a row header gets top+1 and width+1,
    /// the select-all corner gets width+1 and height+1, and a tab gets height+1. The select-all
    /// corner leaves text null, so no caption is applied to it.
    /// </summary>
    private void ArrangeHeader(딨 element, 蚒 kind, 翷 fill, Stroke stroke) {
        int left;
        int top;
        int width;
        int height;
        ((閅)element).菊(芿.Outer, out left, out top, out width, out height);
        System.Windows.Controls.TextBlock text = null;
        System.Windows.Controls.Control header = null;
        윯 style = null;
        switch (kind) {
            case 蚒.ColumnHeader: {
                SpreadsheetGear.Windows.Controls.ColumnHeader columnHeader = ((dynamic)((阷)element)).__nd3d5aef8d9089b9a45e08a37() as SpreadsheetGear.Windows.Controls.ColumnHeader;
                __n5025587e3e1976e895d409cb columnElement = element as __n5025587e3e1976e895d409cb;
                style = Styles.ye(columnHeader);
                text = columnHeader.TextBlockContent;
                header = columnHeader;
                columnHeader.SetColumnIndex(columnElement.ㆾ());
                columnHeader.IsSelected = ((阷)element).__nbc987b8a2ef6c371173c3c4c();
                left++;
                height++;
                break;
            }

            case 蚒.RowHeader: {
                SpreadsheetGear.Windows.Controls.RowHeader rowHeader = ((dynamic)((阷)element)).__nd3d5aef8d9089b9a45e08a37() as SpreadsheetGear.Windows.Controls.RowHeader;
                __n5025587e3e1976e895d409cb rowElement = element as __n5025587e3e1976e895d409cb;
                style = Styles.ye(rowHeader);
                text = rowHeader.TextBlockContent;
                header = rowHeader;
                rowHeader.SetRowIndex(rowElement.__n9139585261fde91a8abefa0e());
                rowHeader.IsSelected = ((阷)element).__nbc987b8a2ef6c371173c3c4c();
                top++;
                width++;
                break;
            }

            case 蚒.SelectAllButton: {
                SpreadsheetGear.Windows.Controls.ColumnHeader cornerHeader = ((dynamic)((阷)element)).__nd3d5aef8d9089b9a45e08a37() as SpreadsheetGear.Windows.Controls.ColumnHeader;
                header = cornerHeader;
                // Column index -1 marks the corner header, which shares the ColumnHeader type with
                // real columns.
                cornerHeader.SetColumnIndex(-1);
                cornerHeader.IsSelected = ((阷)element).__nbc987b8a2ef6c371173c3c4c();
                width++;
                height++;
                break;
            }

            case 蚒.SheetTab: {
                SpreadsheetGear.Windows.Controls.SheetTab tab = ((dynamic)((阷)element)).__nd3d5aef8d9089b9a45e08a37() as SpreadsheetGear.Windows.Controls.SheetTab;
                윯.av tabStyle = Styles.ye(tab);
                bool hasLeft = tab.HasLeftSectionElement;
                bool hasRight = tab.HasRightSectionElement;
                bool selected = ((阷)element).__nbc987b8a2ef6c371173c3c4c();
                text = tab.TextBlockContent;
                header = tab;
                style = tabStyle;
                // Uses non-short-circuit & so all three operands are evaluated. The worksheet fill
                // is applied only when a fill is given and both tab sections exist.
                // HasWorksheetTabFill records this so a later call without a fill restores the
                // style brushes once and then clears the flag.
                if (fill != null & hasLeft & hasRight) {
                    褁 format = ((閅)element).㞧().__nc7445d8d9791d5c6b618d16d();
                    삔 textFill = Host.uy(format);
                    쉑.sw(header, (翷)textFill);
                    쉑.sw(tab.LeftSectionElement, fill);
                    Host.uy(fill, (System.Windows.Shapes.Shape)tab.RightSectionElement);
                    tab.HasWorksheetTabFill = true;
                }
                else if (tab.HasWorksheetTabFill) {
                    ((System.Windows.Controls.Control)tab).Foreground = tabStyle.xr();
                    if (hasLeft) {
                        tab.LeftSectionElement.Background = tabStyle.xq();
                    }

                    if (hasRight) {
                        ((System.Windows.Shapes.Shape)tab.RightSectionElement).Fill = tabStyle.xq();
                    }

                    tab.HasWorksheetTabFill = false;
                }

                tab.IsSelected = selected;
                height++;
                break;
            }
        }

        // Skipped for the select-all corner, whose style and text stay null.
        if (text != null) {
            ApplyHeaderText((閅)element, style, header, text);
        }

        쉑.sw((System.Windows.FrameworkElement)header, left, top, width, height);
    }

    private 쑧 Host {
        get {
            return host;
        }
    }

    private 죬 Styles {
        get {
            return Host.uv();
        }
    }

    private 뚌 TextCache {
        get {
            return textCache;
        }
    }

    private 엋 CreateTransformBuilder() {
        return new 엋();
    }

    /// <summary>
    /// Only Justify is affected. Example: width 100 with left margin 3 and right margin 2 gives 95
    /// available, so a textWidth of 60 becomes 95. A larger width is kept.
    /// </summary>
    private void ExpandForJustify(ref 踸 margin, System.Windows.TextAlignment alignment, double width, ref double textWidth, ref double rotatedWidth) {
        if (alignment == System.Windows.TextAlignment.Justify) {
            double available = width - margin.__nbc987b8a2ef6c371173c3c4c() - margin.__nd4fe012e34da90638e4e5613();
            textWidth = System.Math.Max(textWidth, available);
            rotatedWidth = System.Math.Max(rotatedWidth, available);
        }
    }

    private 蚒 GetElementKind(閅 element) {
        return Host.uy((阷)element);
    }

    /// <summary>
    /// Turns the margin into an offset for the chosen alignment. Left, Stretch, Top and any other
    /// unlisted value use the leading margin. Right and Bottom use the negated trailing margin.
    /// Center uses the absolute difference of the two sides; for example, left 2 and right 5 give
    /// +3.
    /// </summary>
    private void GetMarginOffset(ref 踸 margin, System.Windows.HorizontalAlignment horizontal, System.Windows.VerticalAlignment vertical, out double offsetX, out double offsetY) {
        float left = margin.__nbc987b8a2ef6c371173c3c4c();
        float top = margin.__nd3d5aef8d9089b9a45e08a37();
        float right = margin.__nd4fe012e34da90638e4e5613();
        float bottom = margin.__n3acd49dc108b274cd968b1cf();
        switch (horizontal) {
            case System.Windows.HorizontalAlignment.Center: {
                offsetX = System.Math.Abs(left - right);
                break;
            }

            case System.Windows.HorizontalAlignment.Right: {
                offsetX = -1 * right;
                break;
            }

            default: {
                offsetX = left;
                break;
            }
        }

        switch (vertical) {
            case System.Windows.VerticalAlignment.Center: {
                offsetY = System.Math.Abs(top - bottom);
                return;
            }

            case System.Windows.VerticalAlignment.Bottom: {
                offsetY = -1 * bottom;
                return;
            }

            default: {
                offsetY = top;
                return;
            }
        }
    }

    /// <summary>
    /// Adds one pixel to width and height unless the kind is Line or Connector, or the element flag
    /// is set; in those cases the element's own bounds are returned unchanged.
    /// </summary>
    private void GetBounds(閅 element, 芿 boundsKind, 蚒 kind, out int left, out int top, out int width, out int height) {
        element.菊(boundsKind, out left, out top, out width, out height);
        if (kind != 蚒.Line && kind != 蚒.Connector && !element.__nd8d2aadf63aa358978a23c34()) {
            width = width + 1;
            height = height + 1;
        }
    }

    /// <summary>
    /// Left and Top (and Stretch) keep the box's left and top. Example with left 0, width 100 and
    /// text width 40: Center gives 30, Right gives 60, and Center on an anchor of 50 gives 50 - 20
    /// + 1 = 31, ignoring the box. The margin offset from GetMarginOffset is then added; the margin
    /// is passed by ref but not changed.
    /// </summary>
    private void GetTextOrigin(ref 踸 margin, System.Windows.HorizontalAlignment horizontal, System.Windows.VerticalAlignment vertical, double left, double top, double width, double height, double textWidth, double textHeight, double anchor, bool centerOnAnchor, out double x, out double y) {
        x = left;
        y = top;
        switch (horizontal) {
            case System.Windows.HorizontalAlignment.Center: {
                if (centerOnAnchor) {
                    x = anchor - textWidth / 2 + 1;
                }
                else
                {
                    x = x + (width - textWidth) / 2;
                }

                break;
            }

            case System.Windows.HorizontalAlignment.Right: {
                x = x + (width - textWidth);
                break;
            }
        }

        switch (vertical) {
            case System.Windows.VerticalAlignment.Center: {
                y = y + (height - textHeight) / 2;
                break;
            }

            case System.Windows.VerticalAlignment.Bottom: {
                y = y + (height - textHeight);
                break;
            }
        }

        double offsetX;
        double offsetY;
        GetMarginOffset(ref margin, horizontal, vertical, out offsetX, out offsetY);
        x = x + offsetX;
        y = y + offsetY;
    }

    /// <summary>
    /// The checks are ordered by priority: forceLeft, then forceCenter, then Justify for unrotated
    /// text, then stacked rotated text, then the horizontal alignment. For stacked text at 90 or
    /// -90 degrees the vertical alignment decides, mirrored between the two angles. A Stretch
    /// vertical value falls through to the horizontal mapping. Any other stacked angle is centred.
    /// </summary>
    private System.Windows.TextAlignment GetTextAlignment(System.Windows.HorizontalAlignment horizontal, System.Windows.VerticalAlignment vertical, SpreadsheetGear.HAlign hAlign, double rotation, bool rotated, bool forceCenter, bool forceLeft, bool stacked) {
        if (forceLeft) {
            return System.Windows.TextAlignment.Left;
        }

        if (forceCenter) {
            return System.Windows.TextAlignment.Center;
        }

        if (hAlign == SpreadsheetGear.HAlign.Justify && !rotated) {
            return System.Windows.TextAlignment.Justify;
        }

        if (rotated && stacked) {
            if (rotation == 90) {
                switch (vertical) {
                    case System.Windows.VerticalAlignment.Top: {
                        return System.Windows.TextAlignment.Left;
                    }

                    case System.Windows.VerticalAlignment.Center: {
                        return System.Windows.TextAlignment.Center;
                    }

                    case System.Windows.VerticalAlignment.Bottom: {
                        return System.Windows.TextAlignment.Right;
                    }
                }
            }
            else if (rotation == -90) {
                switch (vertical) {
                    case System.Windows.VerticalAlignment.Top: {
                        return System.Windows.TextAlignment.Right;
                    }

                    case System.Windows.VerticalAlignment.Center: {
                        return System.Windows.TextAlignment.Center;
                    }

                    case System.Windows.VerticalAlignment.Bottom: {
                        return System.Windows.TextAlignment.Left;
                    }
                }
            }
            else
            {
                return System.Windows.TextAlignment.Center;
            }
        }

        // Center, Stretch and any other value end up as Center.
        switch (horizontal) {
            case System.Windows.HorizontalAlignment.Left: {
                return System.Windows.TextAlignment.Left;
            }

            case System.Windows.HorizontalAlignment.Right: {
                return System.Windows.TextAlignment.Right;
            }
        }

        return System.Windows.TextAlignment.Center;
    }

    /// <summary>
    /// Header captions are always centre-aligned within the TextBlock. Their placement comes from
    /// the header control's content alignment properties, and the caption string comes from the
    /// element's format. Wrapping follows the element flag.
    /// </summary>
    private void ApplyHeaderText(閅 element, 윯 style, System.Windows.Controls.Control header, System.Windows.Controls.TextBlock text) {
        bool wrap = element.__n796d19cfee394d00c0e2d24e();
        System.Windows.HorizontalAlignment horizontal = header.HorizontalContentAlignment;
        System.Windows.VerticalAlignment vertical = header.VerticalContentAlignment;
        System.Windows.TextAlignment alignment = System.Windows.TextAlignment.Center;
        褁 format = element.㞧().__nc7445d8d9791d5c6b618d16d();
        string caption = format.__n3acd49dc108b274cd968b1cf();
        쉑.sw(((議)Host).__n31bf2dd0fe11c38dfb1669b9(), format, header, style);
        text.Text = caption;
        쉑.sw(text, wrap);
        쉑.sx(text, false);
        쉑.sw(text, horizontal, vertical, alignment);
    }
}
