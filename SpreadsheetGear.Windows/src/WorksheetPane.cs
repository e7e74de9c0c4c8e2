/*
 * Models one pane of a worksheet view that can be split or frozen into panes indexed 0 to 3. Each
 * pane combines a cell grid, an overlay and a drawing layer, and prepares and renders them in
 * layers under its own transform. Arrange sets the pane's index and bounds; the index decides
 * whether the pane is on the right or bottom side. Scroll offsets are stored per side in the
 * window info, so panes in the same column or row share one offset. ScrollByAsync turns pixel
 * deltas and zoom factors into whole-column or whole-row scrolls plus a leftover offset, and
 * UpdateAsync turns that offset into blit regions and dirty rectangles. The nested PaneList
 * searches, hit-tests and renders across the panes, usually trying the current pane first.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SpreadsheetGear;
using SpreadsheetGear.Shapes;

internal abstract partial class WorksheetPane : UIElement.Container, IWorksheetPane
{
    /// <summary>
    /// Owning view; it supplies split and freeze state, sheet limits, the workbook lock and the
    /// window info that holds scroll offsets.
    /// </summary>
    private readonly SheetView view;
    private readonly PaneGrid grid;
    private readonly PaneOverlay overlay;
    private readonly FillRect.Collection workspaceFills;
    /// <summary>
    /// Pane rectangle in view coordinates, set only by Arrange; Left, Top, Width, Height, Right and
    /// Bottom all read from it.
    /// </summary>
    private IntRect bounds;
    /// <summary>
    /// Position in the pane list, set by Arrange. With both splits, 0 is top-left, 1 top-right, 2
    /// bottom-left and 3 bottom-right, as IsRightPane and IsBottomPane decode it.
    /// </summary>
    private int paneIndex;
    /// <summary>
    /// False until Arrange runs; RenderAsync skips drawing every layer and UpdateAsync returns
    /// early while it is false.
    /// </summary>
    private bool isArranged;
    /// <summary>
    /// Multiplier written by PrepareHorizontalSnap and read by SnapAsync; it is -0.5 while content
    /// is pulled past its start and 0 otherwise.
    /// </summary>
    private double horizontalSnapFactor;
    private double verticalSnapFactor;
    /// <summary>
    /// Zoom captured at the first zoom step of a gesture; 0 means no gesture is in progress, and
    /// ResetZoom puts it back to 0.
    /// </summary>
    private int baseZoom;
    /// <summary>
    /// Running product of the zoom factors applied since baseZoom was captured.
    /// </summary>
    private double zoomScale;

    internal WorksheetWindowInfo WindowInfoImpl
    {
        get { return (WorksheetWindowInfo)WindowInfo; }
    }

    /// <summary>
    /// Raw horizontal offset, kept per side (left or right) in the window info, so both panes in a
    /// column read and write the same value. A positive value means content is pulled past its
    /// first column.
    /// </summary>
    private double HorizontalOffset
    {
        get { return WindowInfoImpl.GetHorizontalOffset(IsRightPane); }
        set { WindowInfoImpl.SetHorizontalOffset(IsRightPane, value); }
    }

    private double VerticalOffset
    {
        get { return WindowInfoImpl.GetVerticalOffset(IsBottomPane); }
        set { WindowInfoImpl.SetVerticalOffset(IsBottomPane, value); }
    }

    /// <summary>
    /// Compresses a positive raw offset so that pulling further moves the content less and less.
    /// Because 512 is 2 to the 9th, an offset equal to the extent gives log512(2) × extent, one
    /// ninth of it. For extent 900 and offset 900 that is 100 pixels. Offsets above the extent are
    /// capped, so the result never exceeds about extent / 9; a zero or negative extent yields 0.
    /// </summary>
    private static int ScaleOffset(double offset, int extent)
    {
        int pixels = 0;
        if (extent > 0)
        {
            if (offset > extent)
                offset = extent;
            pixels = (int)Math.Round(Math.Log(offset / extent + 1d, 512d) * extent);
        }
        return pixels;
    }

    /// <summary>
    /// Pixel offset used for drawing. Zero and negative raw offsets pass through rounded, while
    /// positive ones go through ScaleOffset against the pane width.
    /// </summary>
    internal int HorizontalOffsetPixels
    {
        get
        {
            if (HorizontalOffset <= 0d)
                return (int)Math.Round(HorizontalOffset);
            return ScaleOffset(HorizontalOffset, Width);
        }
    }

    internal int VerticalOffsetPixels
    {
        get
        {
            if (VerticalOffset <= 0d)
                return (int)Math.Round(VerticalOffset);
            return ScaleOffset(VerticalOffset, Height);
        }
    }

    internal WorksheetPane(SheetView view)
    {
        this.view = view;
        grid = new PaneGrid(this);
        overlay = new PaneOverlay(this);
        workspaceFills = new FillRect.Collection();
    }

    internal IntRect Bounds
    {
        get { return bounds; }
    }

    internal int Left
    {
        get { return bounds.X; }
    }

    internal int Top
    {
        get { return bounds.Y; }
    }

    internal int Width
    {
        get { return bounds.Width; }
    }

    internal int Height
    {
        get { return bounds.Height; }
    }

    internal int Right
    {
        get { return bounds.Right; }
    }

    internal int Bottom
    {
        get { return bounds.Bottom; }
    }

    internal SelectionOverlay Selection
    {
        get { return Overlay.Selection; }
    }

    /// <summary>
    /// A frozen left pane stays fixed horizontally; with no frozen columns, every pane scrolls.
    /// </summary>
    internal bool CanScrollColumns
    {
        get { return !HasFrozenColumns || IsRightPane; }
    }

    internal bool CanScrollRows
    {
        get { return !HasFrozenRows || IsBottomPane; }
    }

    internal bool IsFrozen
    {
        get { return View.IsFrozen; }
    }

    internal bool HasFrozenColumns
    {
        get { return View.HasFrozenColumns; }
    }

    internal bool HasFrozenRows
    {
        get { return View.HasFrozenRows; }
    }

    internal PaneMetrics Metrics
    {
        get { return Grid.Metrics; }
    }

    internal virtual bool ShowsWorkspace
    {
        get { return Mode == PaneMode.Normal; }
    }

    internal int SplitColumn
    {
        get { return View.SplitColumn; }
    }

    internal int SplitRow
    {
        get { return View.SplitRow; }
    }

    internal LayoutState LayoutFlags
    {
        get { return Grid.State; }
    }

    internal bool IsLeftPane
    {
        get { return !IsRightPane; }
    }

    internal bool IsTopPane
    {
        get { return !IsBottomPane; }
    }

    /// <summary>
    /// The sheet's last column, capped at the split column for the left pane when columns are
    /// frozen, so that pane never shows columns belonging to the right pane.
    /// </summary>
    internal int MaxColumn
    {
        get
        {
            int column = SheetBounds.LastColumn;
            if (HasFrozenColumns && IsLeftPane)
                column = Math.Min(column, SplitColumn);
            return column;
        }
    }

    internal int ClampedMaxColumn
    {
        get { return View.ClampMaxColumn(MaxColumn); }
    }

    internal int MaxRow
    {
        get
        {
            int row = SheetBounds.LastRow;
            if (HasFrozenRows && IsTopPane)
                row = Math.Min(row, SplitRow);
            return row;
        }
    }

    internal int ClampedMaxRow
    {
        get { return View.ClampMaxRow(MaxRow); }
    }

    /// <summary>
    /// With frozen columns the right pane starts after the split column, and the left pane starts
    /// at its stored scroll column. Otherwise the limit is the sheet's first column.
    /// </summary>
    internal int MinColumn
    {
        get
        {
            int column = SheetBounds.FirstColumn;
            if (HasFrozenColumns)
            {
                if (IsRightPane)
                    column = Math.Max(column, SplitColumn + 1);
                else
                    column = Math.Max(column, WindowPane.ScrollColumn);
            }
            return column;
        }
    }

    internal int ClampedMinColumn
    {
        get { return View.ClampMinColumn(MinColumn); }
    }

    /// <summary>
    /// Row counterpart of MinColumn: the bottom pane starts below the split row, and the top pane
    /// starts at its stored scroll row.
    /// </summary>
    internal int MinRow
    {
        get
        {
            int row = SheetBounds.FirstRow;
            if (HasFrozenRows)
            {
                if (IsBottomPane)
                    row = Math.Max(row, SplitRow + 1);
                else
                    row = Math.Max(row, WindowPane.ScrollRow);
            }
            return row;
        }
    }

    internal int ClampedMinRow
    {
        get { return View.ClampMinRow(MinRow); }
    }

    internal HeaderHitTester HeaderHitTester
    {
        get { return Grid.HeaderHitTester; }
    }

    internal bool IsArranged
    {
        get { return isArranged; }
        set { isArranged = value; }
    }

    internal WorksheetWindowInfo.Pane WindowPane
    {
        get { return WindowInfoImpl.GetPane(paneIndex); }
    }

    internal int PaneIndex
    {
        get { return paneIndex; }
    }

    internal PaneGrid Grid
    {
        get { return grid; }
    }

    internal CellLayout Layout
    {
        get { return Grid.Layout; }
    }

    internal PaneOverlay Overlay
    {
        get { return overlay; }
    }

    internal ShapeElement.Layer Drawings
    {
        get { return Grid.Drawings; }
    }

    internal bool HasColumnSplit
    {
        get { return View.HasColumnSplit; }
    }

    /// <summary>
    /// Needs a column split; then panes 1 and 3 are the right-hand ones.
    /// </summary>
    internal bool IsRightPane
    {
        get { return HasColumnSplit && (PaneIndex == 1 || PaneIndex == 3); }
    }

    internal bool HasRowSplit
    {
        get { return View.HasRowSplit; }
    }

    /// <summary>
    /// With only a row split there are two panes and pane 1 is the lower one. With both splits,
    /// panes 2 and 3 are lower. With no row split, no pane is a bottom pane.
    /// </summary>
    internal bool IsBottomPane
    {
        get
        {
            if (HasRowSplit)
            {
                if (!HasColumnSplit)
                    return PaneIndex == 1;
                return PaneIndex > 1;
            }
            return false;
        }
    }

    internal override UIElementKind Kind
    {
        get { return UIElementKind.WorksheetPane; }
    }

    internal ViewNotifier Notifier
    {
        get { return View.Notifier; }
    }

    internal SheetLimits SheetBounds
    {
        get { return View.Limits; }
    }

    internal SheetView View
    {
        get { return view; }
    }

    internal IWorksheetWindowInfo WindowInfo
    {
        get { return View.WindowInfo; }
    }

    /// <summary>
    /// Widens a selection range in place. A click that counts as an entire column gets the full row
    /// span of the sheet, and an entire row gets the full column span. An entire-sheet click gets
    /// both.
    /// </summary>
    internal void ExpandToEntireRowsOrColumns(SelectionMode mode, ref CellRange range, int row, int column)
    {
        bool entireRows, entireColumns, entireSheet;
        GetEntireFlags(mode, row, column, out entireRows, out entireColumns, out entireSheet);
        if (entireSheet | entireColumns)
        {
            range.FirstRow = SheetBounds.FirstRow;
            range.LastRow = SheetBounds.LastRow;
        }
        if (entireSheet | entireRows)
        {
            range.FirstColumn = SheetBounds.FirstColumn;
            range.LastColumn = SheetBounds.LastColumn;
        }
    }

    /// <summary>
    /// Rebuilds column layout only when the grid marks columns dirty, holding the workbook lock for
    /// the update. The finally block releases the lock even if the update throws.
    /// </summary>
    internal CellLayout EnsureColumnLayout()
    {
        if (LayoutFlags.ColumnsDirty)
        {
            WorkbookLock workbookLock = AcquireLock();
            try
            {
                Layout.UpdateColumns(workbookLock);
            }
            finally
            {
                ReleaseLock();
            }
        }
        return Layout;
    }

    internal CellLayout EnsureRowLayout()
    {
        if (LayoutFlags.RowsDirty)
        {
            WorkbookLock workbookLock = AcquireLock();
            try
            {
                Layout.UpdateRows(workbookLock);
            }
            finally
            {
                ReleaseLock();
            }
        }
        return Layout;
    }

    /// <summary>
    /// Maps leading or trailing, horizontal or vertical, to a pane side. For example, leading with
    /// vertical true asks whether this is a top pane.
    /// </summary>
    internal bool IsOnSide(bool leading, bool vertical)
    {
        if (leading)
        {
            if (!vertical)
                return IsLeftPane;
            return IsTopPane;
        }
        if (!vertical)
            return IsRightPane;
        return IsBottomPane;
    }

    internal virtual void OnActivate(object state)
    {
    }

    internal virtual void OnDeactivate(object state)
    {
    }

    /// <summary>
    /// Prepares this pane first, then its grid, overlay, drawings and annotations inside the pane
    /// transform. The push and pop must stay paired so that later callers see the caller's
    /// transform again.
    /// </summary>
    internal void PrepareAll(RenderContext renderContext)
    {
        Prepare(renderContext);
        base.PushTransform(renderContext, false);
        Grid.Prepare(renderContext);
        Overlay.Prepare(renderContext);
        Drawings.Prepare(renderContext);
        Drawings.Annotations.Prepare(renderContext);
        base.PopTransform(renderContext, false);
    }

    internal void ResetGrid()
    {
        Grid.Reset();
    }

    internal virtual void ReleaseGrid(RenderContext renderContext)
    {
        Grid.Release(renderContext);
    }

    internal WorkbookLock AcquireLock()
    {
        return View.AcquireLock();
    }

    internal void ReleaseLock()
    {
        View.ReleaseLock();
    }

    /// <summary>
    /// x and y are pane-local. The bounds check converts them to view coordinates because bounds is
    /// in view space. withinContent further requires the point to lie inside the laid-out cells. A
    /// miss can still count as a hit when includeShapes is set and a shape is under the point.
    /// </summary>
    internal bool HitTest(int x, int y, bool withinContent, bool includeShapes)
    {
        bool hit = bounds.Contains(Grid.ToGlobalX(x), Grid.ToGlobalY(y));
        if (hit & withinContent)
            hit = x < Layout.ContentWidth && y < Layout.ContentHeight;
        if (!hit & includeShapes)
            hit = Overlay.Shapes.HitTest(x, y, View.SelectionMode);
        return hit;
    }

    internal void GetEntireFlags(SelectionMode mode, int row, int column, out bool entireRows, out bool entireColumns, out bool entireSheet)
    {
        entireRows = SelectionHelper.IsEntireRow(Metrics, mode, row, column, false);
        entireColumns = SelectionHelper.IsEntireColumn(Metrics, mode, row, column, false);
        entireSheet = SelectionHelper.IsEntireSheet(Metrics, row, column);
    }

    internal void HitTestHeaders(int x, int y, out bool onColumnHeader, out bool onRowHeader, out bool onColumnEdge, out bool onRowEdge, out bool onCorner)
    {
        onColumnHeader = HeaderHitTester.IsColumnHeader(x, y);
        onRowHeader = HeaderHitTester.IsRowHeader(x, y);
        onColumnEdge = HeaderHitTester.IsColumnEdge(x, y);
        onRowEdge = HeaderHitTester.IsRowEdge(x, y);
        onCorner = HeaderHitTester.IsCorner(x, y);
    }

    /// <summary>
    /// Must run before the pane renders or updates, since it sets the index that side checks depend
    /// on, lays out the grid and marks the pane arranged.
    /// </summary>
    internal void Arrange(int index, IntRect paneBounds, int originX, int originY, int extentX, int extentY)
    {
        paneIndex = index;
        bounds = paneBounds;
        Grid.Arrange(paneBounds, originX, originY, extentX, extentY);
        isArranged = true;
    }

    /// <summary>
    /// A lone pane holds every role. Otherwise Hot and Current compare indices with the view's pane
    /// references, and any other role compares the window info's active pane object by reference.
    /// </summary>
    internal bool HasRole(PaneRole role)
    {
        if (View.AllPanes.Count == 1)
            return true;
        switch (role)
        {
            case PaneRole.Hot:
                return View.HotPane.Index == PaneIndex;
            case PaneRole.Current:
                return View.CurrentPane.Index == PaneIndex;
            default:
                return (object)WindowInfo.ActivePane == (object)WindowPane;
        }
    }

    internal bool IsCurrentOrFrozen()
    {
        return HasRole(PaneRole.Current) || IsFrozen;
    }

    /// <summary>
    /// Frozen splits divide the sheet. Top and left panes hold rows and columns up to and including
    /// the split, and bottom and right panes hold only those after it. Without freezing, every pane
    /// can show any cell.
    /// </summary>
    internal bool ContainsCell(int row, int column)
    {
        if (HasFrozenRows)
        {
            if (IsBottomPane)
            {
                if (row <= SplitRow)
                    return false;
            }
            else if (row > SplitRow)
            {
                return false;
            }
        }
        if (HasFrozenColumns)
        {
            if (IsRightPane)
            {
                if (column <= SplitColumn)
                    return false;
            }
            else if (column > SplitColumn)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Releases the grid under this pane's transform before the base release removes the element
    /// itself.
    /// </summary>
    internal override void Release(RenderContext renderContext, RemoveMode mode)
    {
        base.PushTransform(renderContext, false);
        ReleaseGrid(renderContext);
        base.PopTransform(renderContext, false);
        base.Release(renderContext, mode);
    }

    /// <summary>
    /// Without the offset, a left pane starts at the view's left edge. A right pane starts after
    /// the first pane's width, plus the splitter width unless the view is frozen. With the offset,
    /// left panes add pane 0's offset, which equals their own because offsets are shared per side.
    /// Right panes use the grid's origin plus their own offset.
    /// </summary>
    internal int GetOriginX(bool includeOffset)
    {
        WorksheetPane first = View.Panes[0];
        if (!IsRightPane)
        {
            if (!includeOffset)
                return ((ISheetViewLayout)View).Left;
            return ((ISheetViewLayout)View).Left + first.HorizontalOffsetPixels;
        }
        if (!includeOffset)
        {
            if (Mode != PaneMode.PageLayout)
            {
                int x = ((ISheetViewLayout)View).Left + first.Width;
                if (!IsFrozen)
                    x += View.Splitter.Width;
                return x;
            }
            return first.Layout.TotalWidth;
        }
        return Grid.OffsetX + HorizontalOffsetPixels;
    }

    /// <summary>
    /// Vertical counterpart of GetOriginX: top panes start at the view's top, and bottom panes
    /// start below the first pane and, when not frozen, the splitter.
    /// </summary>
    internal int GetOriginY(bool includeOffset)
    {
        WorksheetPane first = View.Panes[0];
        if (!IsBottomPane)
        {
            if (!includeOffset)
                return ((ISheetViewLayout)View).Top;
            return ((ISheetViewLayout)View).Top + first.VerticalOffsetPixels;
        }
        if (!includeOffset)
        {
            if (Mode != PaneMode.PageLayout)
            {
                int y = ((ISheetViewLayout)View).Top + first.Height;
                if (!IsFrozen)
                    y += View.Splitter.Height;
                return y;
            }
            return first.Layout.TotalHeight;
        }
        return Grid.OffsetY + VerticalOffsetPixels;
    }

    /// <summary>
    /// Translates to the pane origin, prepares every part, then draws only the requested layer. The
    /// pop and the negative translate undo the setup in reverse order, so the next pane starts from
    /// the same context state. The Cells layer also refreshes the workspace fill, even before the
    /// pane is arranged.
    /// </summary>
    internal virtual async Task RenderAsync(AsyncContext context, RenderRequest request, bool includeOffset)
    {
        RenderContext renderContext = request.Context;
        int originX = GetOriginX(includeOffset);
        int originY = GetOriginY(includeOffset);
        renderContext.Translate(originX, originY);
        PrepareAll(renderContext);
        base.PushTransform(renderContext, true);
        switch (request.Layer)
        {
            case RenderLayer.Cells:
                if (IsArranged)
                    await AsyncHelper.Await(context, Grid.RenderAsync(context, renderContext));
                UpdateWorkspaceFill(renderContext);
                break;
            case RenderLayer.Overlay:
                if (IsArranged)
                    await AsyncHelper.Await(context, Overlay.RenderAsync(context, renderContext));
                break;
            case RenderLayer.Shapes:
                if (IsArranged)
                    await AsyncHelper.Await(context, Drawings.RenderAsync(context, renderContext));
                break;
            case RenderLayer.Annotations:
                if (IsArranged)
                    await AsyncHelper.Await(context, Drawings.Annotations.RenderAsync(context, renderContext));
                break;
            case RenderLayer.Selection:
                if (IsArranged)
                    Overlay.DrawSelection(renderContext);
                break;
        }
        base.PopTransform(renderContext, true);
        renderContext.Translate(-originX, -originY);
    }

    /// <summary>
    /// Normally the pane's own size; in page layout it grows to the full laid-out size when that is
    /// larger.
    /// </summary>
    internal IntRect ScrollExtent
    {
        get
        {
            int width = Width;
            int height = Height;
            if (Mode == PaneMode.PageLayout)
            {
                CellLayout layout = Layout;
                if (layout.TotalWidth > width)
                    width = layout.TotalWidth;
                if (layout.TotalHeight > height)
                    height = layout.TotalHeight;
            }
            return new IntRect(0, 0, width, height);
        }
    }

    /// <summary>
    /// Drops regions with zero or negative size. UpdateAsync relies on this when headers are absent
    /// or an exposed strip uses up the whole pane.
    /// </summary>
    internal static void AddBlitRegion(ValueList<BlitRegion> regions, int sourceX, int sourceY, int targetX, int targetY, int width, int height)
    {
        if (width > 0 && height > 0)
        {
            BlitRegion region = default(BlitRegion);
            region.Source = new IntPoint(sourceX, sourceY);
            region.Target = new IntPoint(targetX, targetY);
            region.Size = new IntSize(width, height);
            regions.Add(region);
        }
    }

    /// <summary>
    /// Builds the blit list and dirty rectangles that move already-rendered content to the pane's
    /// screen position. Headers get a width or height one pixel past their layout size when
    /// present. A positive offset leaves a strip after the header that must be redrawn. For
    /// example, with row header 30 and offsetX 10, headerWidth is 31 and columns Left+31 to Left+40
    /// become dirty. The content blit then lands at Left+41. A negative offset is flipped to a
    /// positive skip into the source.
    /// </summary>
    internal async Task UpdateAsync(AsyncContext context, RenderContext renderContext, ValueList<BlitRegion> blits, DirtyRegion dirty)
    {
        if (!IsArranged)
            return;
        await AsyncHelper.Await(context, Grid.UpdateAsync(context, renderContext));
        int originX = GetOriginX(false);
        int originY = GetOriginY(false);
        if (Mode != PaneMode.PageLayout)
            AddBlitRegion(blits, originX, originY, Left, Top, Width, Height);
        CellLayout layout = Layout;
        IntRect source = new IntRect(originX, originY, layout.TotalWidth, layout.TotalHeight);
        int headerWidth = layout.RowHeaderWidth;
        if (headerWidth != 0)
            headerWidth++;
        int headerHeight = layout.ColumnHeaderHeight;
        if (headerHeight != 0)
            headerHeight++;
        int offsetX = HorizontalOffsetPixels;
        int offsetY = VerticalOffsetPixels;
        int exposedX = 0;
        int exposedY = 0;
        int width = Width;
        int height = Height;
        // Content pulled past its start: the gap is marked dirty, then offsetX is zeroed so only
        // exposedX shifts the target.
        if (offsetX > 0)
        {
            dirty.AddRect(Left + headerWidth, Top, Left + headerWidth + offsetX - 1, Top + height - 1);
            exposedX = offsetX;
            offsetX = 0;
        }
        if (offsetY > 0)
        {
            dirty.AddRect(Left, Top + headerHeight, Left + width - 1, Top + headerHeight + offsetY - 1);
            exposedY = offsetY;
            offsetY = 0;
        }
        // Remaining negative offsets become the number of source pixels to skip. For example, -15
        // turns into 15, and the visible content shrinks by 15.
        offsetX = -offsetX;
        offsetY = -offsetY;
        // Space the shifted content actually fills. Area beyond it to the right or below is marked
        // dirty and trimmed from the blit size, so stale pixels outside the sheet are repainted.
        int contentWidth = source.Width + exposedX - offsetX;
        int contentHeight = source.Height + exposedY - offsetY;
        int extraWidth = width - contentWidth;
        int extraHeight = height - contentHeight;
        if (extraHeight > 0)
        {
            dirty.AddRect(Left, Top + contentHeight, Left + width - 1, Top + contentHeight + extraHeight - 1);
            height -= extraHeight;
        }
        if (extraWidth > 0 && height > 0)
        {
            dirty.AddRect(Left + contentWidth, Top, Left + contentWidth + extraWidth - 1, Top + height - 1);
            width -= extraWidth;
        }
        // Splits the copy by which axes moved. If both moved, the corner header, row headers,
        // column headers and cells are copied as four regions with different shifts. If one axis
        // moved, two regions are copied, and with no offset the pane is copied whole.
        if ((offsetX | exposedX) != 0)
        {
            if ((offsetY | exposedY) != 0)
            {
                AddBlitRegion(blits, source.X, source.Y, Left, Top, headerWidth, headerHeight);
                AddBlitRegion(blits, source.X, source.Y + layout.ColumnHeaderHeight + offsetY, Left, Top + headerHeight + exposedY, headerWidth, height - headerHeight - exposedY);
                AddBlitRegion(blits, source.X + layout.RowHeaderWidth + offsetX, source.Y, Left + headerWidth + exposedX, Top, width - headerWidth - exposedX, headerHeight);
                AddBlitRegion(blits, source.X + layout.RowHeaderWidth + offsetX, source.Y + layout.ColumnHeaderHeight + offsetY, Left + headerWidth + exposedX, Top + headerHeight + exposedY, width - headerWidth - exposedX, height - headerHeight - exposedY);
            }
            else
            {
                AddBlitRegion(blits, source.X, source.Y, Left, Top, headerWidth, height);
                AddBlitRegion(blits, source.X + layout.RowHeaderWidth + offsetX, source.Y, Left + headerWidth + exposedX, Top, width - headerWidth - exposedX, height);
            }
        }
        else if ((offsetY | exposedY) != 0)
        {
            AddBlitRegion(blits, source.X, source.Y, Left, Top, width, headerHeight);
            AddBlitRegion(blits, source.X, source.Y + layout.ColumnHeaderHeight + offsetY, Left, Top + headerHeight + exposedY, width, height - headerHeight - exposedY);
        }
        else
        {
            AddBlitRegion(blits, source.X, source.Y, Left, Top, width, height);
        }
    }

    /// <summary>
    /// Must run before SnapAsync so that the horizontal factor matches the current offset.
    /// </summary>
    internal bool PrepareHorizontalSnap()
    {
        return GetSnapFactor(HorizontalOffsetPixels, Layout.Columns, out horizontalSnapFactor);
    }

    internal bool PrepareVerticalSnap()
    {
        return GetSnapFactor(VerticalOffsetPixels, Layout.Rows, out verticalSnapFactor);
    }

    /// <summary>
    /// Only a positive offset, which means content pulled past its start, gets a nonzero factor, so
    /// SnapAsync moves only that axis back.
    /// </summary>
    private static bool GetSnapFactor(int pixels, HeaderItem.Collection items, out double factor)
    {
        if (pixels > 0)
        {
            factor = -0.5;
            return true;
        }
        factor = 0d;
        return false;
    }

    /// <summary>
    /// Each call scrolls back by half the raw offset, so repeated calls ease the content home. For
    /// example, 80 becomes 40, then 20. Once the compressed pixel offset rounds to 0, the raw
    /// offset is cleared so a tiny remainder cannot linger.
    /// </summary>
    internal async Task SnapAsync(AsyncContext context, IPaneScrollHandler handler)
    {
        double deltaX = HorizontalOffset * horizontalSnapFactor;
        double deltaY = VerticalOffset * verticalSnapFactor;
        await AsyncHelper.Await<bool>(context, ScrollByAsync(context, deltaX, deltaY, 0d, handler));
        if (HorizontalOffsetPixels == 0)
            HorizontalOffset = 0d;
        if (VerticalOffsetPixels == 0)
            VerticalOffset = 0d;
    }

    internal void ResetZoom()
    {
        baseZoom = 0;
    }

    /// <summary>
    /// Applies a gesture step. deltaX and deltaY are added to the raw offsets and then converted
    /// into column or row scrolls, and zoomFactor compounds onto the zoom captured at the gesture's
    /// start. It returns true only when a positive delta tried to pass the first allowed column or
    /// row.
    /// </summary>
    internal async Task<bool> ScrollByAsync(AsyncContext context, double deltaX, double deltaY, double zoomFactor, IPaneScrollHandler handler)
    {
        int previousOffsetX = HorizontalOffsetPixels;
        int previousOffsetY = VerticalOffsetPixels;
        bool offsetChanged = false;
        bool reachedLimit = false;
        CellLayout layout = Layout;
        int zoom = 0;
        // Zoom compounds from baseZoom. With Zoom 100 and two factors of 1.1, this gives 110 and
        // then 121. The result is limited to 50 through 400, and a value equal to the current zoom
        // is turned back into 0, meaning no zoom change.
        if (zoomFactor != 0d)
        {
            if (baseZoom == 0)
            {
                baseZoom = WindowInfo.Zoom;
                zoomScale = 1d;
            }
            zoomScale = zoomScale * zoomFactor;
            zoom = (int)Math.Round(baseZoom * zoomScale);
            zoom = MathUtil.Clamp(50, zoom, 400);
            if (WindowInfo.Zoom == zoom)
                zoom = 0;
        }
        try
        {
            // The lock is taken inside the try, so the finally releases it even if a layout call
            // or a scroll throws.
            WorkbookLock workbookLock = AcquireLock();
            if (layout.Columns.Count != 0)
            {
                ScrollAction action = ScrollAction.None;
                int targetColumn = 0;
                int column = layout.FirstColumn;
                // The offset is applied before measuring, so the loops below work off the combined
                // old and new offset.
                HorizontalOffset = HorizontalOffset + deltaX;
                int overflow = layout.ColumnsWidth - Grid.ViewportWidth;
                // A positive delta pulls content to the right. Each step back to the previous
                // column subtracts that column's width from the offset and targets a scroll to it,
                // until the offset is no longer positive. Running out of columns, or going below
                // MinColumn, leaves the remaining offset and reports the limit.
                if (deltaX > 0d)
                {
                    bool atStart = false;
                    while (HorizontalOffsetPixels > 0)
                    {
                        HeaderItem previous = layout.GetPreviousColumn(workbookLock, column);
                        if (previous == null || previous.Index < MinColumn)
                        {
                            atStart = true;
                            break;
                        }
                        targetColumn = column = previous.Index;
                        action = ScrollAction.ScrollTo;
                        HorizontalOffset = HorizontalOffset - previous.Size;
                    }
                    if (atStart)
                        reachedLimit = true;
                    else if (action == ScrollAction.None && layout.Sizes.GetColumnWidth(workbookLock, layout.LastColumn) <= overflow)
                        action = ScrollAction.LineBack;
                }
                else if (deltaX < 0d)
                {
                    // A negative delta pushes content left. If the laid-out columns do not fill
                    // the viewport and more columns exist, a step forward is requested.
                    if (overflow < 0 && layout.LastColumn < MaxColumn)
                        action = ScrollAction.LineForward;
                    int columnWidth = layout.Sizes.GetColumnWidth(workbookLock, column);
                    // Each fully hidden first column is skipped: its width is added back to the
                    // offset and the target moves on. For example, with offset -75 and width 64,
                    // the offset becomes -11 and the next column is targeted.
                    while (columnWidth <= -HorizontalOffsetPixels)
                    {
                        HeaderItem next = layout.GetNextColumn(workbookLock, column);
                        if (next == null || next.Index > MaxColumn)
                            break;
                        HorizontalOffset = HorizontalOffset + columnWidth;
                        action = ScrollAction.ScrollTo;
                        targetColumn = column = next.Index;
                        columnWidth = next.Size;
                    }
                    // At the last allowed column no partial shift is kept.
                    if (column == MaxColumn)
                        HorizontalOffset = 0d;
                }
                // The last argument passes whether no zoom change is pending. If nothing scrolled
                // but the pixel offset moved, the handler is notified after the lock is released.
                if (action != ScrollAction.None)
                    await AsyncHelper.Await<bool>(context, ((ISheetViewLayout)View).Scroller.ScrollAsync(context, IsLeftPane, false, action, false, targetColumn, false, zoom == 0));
                else if (previousOffsetX != HorizontalOffsetPixels)
                    offsetChanged = true;
            }
            // Same process as for columns, applied to rows with deltaY, VerticalOffset and the row
            // limits.
            if (layout.Rows.Count != 0)
            {
                ScrollAction action = ScrollAction.None;
                int targetRow = 0;
                int row = layout.FirstRow;
                VerticalOffset = VerticalOffset + deltaY;
                int overflow = layout.RowsHeight - Grid.ViewportHeight;
                if (deltaY > 0d)
                {
                    bool atStart = false;
                    while (VerticalOffsetPixels > 0)
                    {
                        HeaderItem previous = layout.GetPreviousRow(workbookLock, row);
                        if (previous == null || previous.Index < MinRow)
                        {
                            atStart = true;
                            break;
                        }
                        targetRow = row = previous.Index;
                        action = ScrollAction.ScrollTo;
                        VerticalOffset = VerticalOffset - previous.Size;
                    }
                    if (atStart)
                        reachedLimit = true;
                    else if (action == ScrollAction.None && layout.Sizes.GetRowHeight(workbookLock, layout.LastRow) <= overflow)
                        action = ScrollAction.LineBack;
                }
                else if (deltaY < 0d)
                {
                    if (overflow < 0 && layout.LastRow < MaxRow)
                        action = ScrollAction.LineForward;
                    int rowHeight = layout.Sizes.GetRowHeight(workbookLock, row);
                    while (rowHeight <= -VerticalOffsetPixels)
                    {
                        HeaderItem next = layout.GetNextRow(workbookLock, row);
                        if (next == null || next.Index > MaxRow)
                            break;
                        VerticalOffset = VerticalOffset + rowHeight;
                        action = ScrollAction.ScrollTo;
                        targetRow = row = next.Index;
                        rowHeight = next.Size;
                    }
                    if (row == MaxRow)
                        VerticalOffset = 0d;
                }
                if (action != ScrollAction.None)
                    await AsyncHelper.Await<bool>(context, ((ISheetViewLayout)View).Scroller.ScrollAsync(context, IsTopPane, true, action, false, targetRow, false, zoom == 0));
                else if (previousOffsetY != VerticalOffsetPixels)
                    offsetChanged = true;
            }
        }
        finally
        {
            ReleaseLock();
        }
        // Zoom is applied after the lock is released. A zoom change takes the place of the
        // scrolled notification for this step.
        if (zoom != 0)
            WindowInfo.Zoom = zoom;
        else if (offsetChanged)
            await AsyncHelper.Await(context, handler.PaneScrolledAsync(context, this));
        return reachedLimit;
    }

    /// <summary>
    /// Paints the application workspace colour to the right of and below the laid-out content when
    /// the pane shows it. For example, a width of 800 with content 600 gives a strip at x 600, 200
    /// wide, spanning the full height. The bottom strip spans the full width. The Reset before and
    /// the Unmarked removal after bracket one rebuild of the fill set.
    /// </summary>
    private void UpdateWorkspaceFill(RenderContext renderContext)
    {
        workspaceFills.Reset(0);
        if (ShowsWorkspace)
        {
            int contentWidth = Layout.ContentWidth;
            int contentHeight = Layout.ContentHeight;
            int extraWidth = Width - contentWidth;
            int extraHeight = Height - contentHeight;
            if (extraWidth > 0 || extraHeight > 0)
            {
                Brush brush = renderContext.GetBrush(SystemBrush.AppWorkspace);
                if (extraWidth > 0)
                    workspaceFills.Add(renderContext, brush, contentWidth, 0, extraWidth, Height);
                if (extraHeight > 0)
                    workspaceFills.Add(renderContext, brush, 0, contentHeight, Width, extraHeight);
            }
        }
        workspaceFills.RemoveUIElements(renderContext, RemoveMode.Unmarked);
    }

    /// <summary>
    /// Looks up the element for a shape after refreshing drawings. In strict mode an element that
    /// the layer reports as not selectable is treated as missing.
    /// </summary>
    private async Task<ShapeElement> FindShapeAsync(AsyncContext context, RenderContext renderContext, IShape shape, bool strict)
    {
        ShapeElement.Layer drawings = await AsyncHelper.Await<ShapeElement.Layer>(context, GetDrawingsAsync(context, renderContext));
        ShapeElement element = drawings.Find(shape);
        if (element != null & strict && !drawings.IsSelectable(element))
            element = null;
        return element;
    }

    /// <summary>
    /// Drawings depend on row positions, so row layout is made current before the layer updates,
    /// inside the pane transform.
    /// </summary>
    private async Task<ShapeElement.Layer> GetDrawingsAsync(AsyncContext context, RenderContext renderContext)
    {
        PrepareAll(renderContext);
        base.PushTransform(renderContext, false);
        EnsureRowLayout();
        await AsyncHelper.Await(context, Drawings.UpdateAsync(context, renderContext));
        base.PopTransform(renderContext, false);
        return Drawings;
    }

    private bool DisplayFormulas
    {
        get { return WindowInfo.DisplayFormulas; }
    }

    private bool DisplayZeros
    {
        get { return WindowInfo.DisplayZeros; }
    }

    /// <summary>
    /// Falls back to MinColumn when the stored scroll column lies outside the sheet limits.
    /// </summary>
    private int ScrollColumn
    {
        get
        {
            int column = WindowPane.ScrollColumn;
            if (column < SheetBounds.FirstColumn || column > SheetBounds.LastColumn)
                column = MinColumn;
            return column;
        }
        // Does nothing while scrolling is locked. A scrollable pane changes its own scroll column
        // when the value is at least MinColumn and differs from the current one. A frozen left
        // pane writes the window-level scroll column only when there is no column split. Each
        // change raises Changing, Changed and Completed in that order.
        set
        {
            if (!((IScrollNotifier)Notifier).IsScrollLocked)
            {
                if (!IsFrozen || IsRightPane)
                {
                    if (value >= MinColumn && WindowPane.ScrollColumn != value)
                    {
                        ((IScrollNotifier)Notifier).Raise(ScrollNotification.Changing);
                        WindowPane.ScrollColumn = value;
                        ((IScrollNotifier)Notifier).Raise(ScrollNotification.Changed);
                        ((IScrollNotifier)Notifier).Raise(ScrollNotification.Completed);
                    }
                }
                else if (!HasColumnSplit && WindowInfo.ScrollColumn != value)
                {
                    ((IScrollNotifier)Notifier).Raise(ScrollNotification.Changing);
                    WindowInfo.ScrollColumn = value;
                    ((IScrollNotifier)Notifier).Raise(ScrollNotification.Changed);
                    ((IScrollNotifier)Notifier).Raise(ScrollNotification.Completed);
                }
            }
        }
    }

    /// <summary>
    /// Row counterpart of ScrollColumn; the getter falls back to MinRow when the stored scroll row
    /// is outside the sheet limits.
    /// </summary>
    private int ScrollRow
    {
        get
        {
            int row = WindowPane.ScrollRow;
            if (row < SheetBounds.FirstRow || row > SheetBounds.LastRow)
                row = MinRow;
            return row;
        }
        // Same rules as the ScrollColumn setter, using bottom panes, MinRow and the row split.
        set
        {
            if (!((IScrollNotifier)Notifier).IsScrollLocked)
            {
                if (!IsFrozen || IsBottomPane)
                {
                    if (value >= MinRow && WindowPane.ScrollRow != value)
                    {
                        ((IScrollNotifier)Notifier).Raise(ScrollNotification.Changing);
                        WindowPane.ScrollRow = value;
                        ((IScrollNotifier)Notifier).Raise(ScrollNotification.Changed);
                        ((IScrollNotifier)Notifier).Raise(ScrollNotification.Completed);
                    }
                }
                else if (!HasRowSplit && WindowInfo.ScrollRow != value)
                {
                    ((IScrollNotifier)Notifier).Raise(ScrollNotification.Changing);
                    WindowInfo.ScrollRow = value;
                    ((IScrollNotifier)Notifier).Raise(ScrollNotification.Changed);
                    ((IScrollNotifier)Notifier).Raise(ScrollNotification.Completed);
                }
            }
        }
    }

    private bool IsUpperPane
    {
        get { return IsTopPane; }
    }

    private int LastColumn
    {
        get { return MaxColumn; }
    }

    private int LastRow
    {
        get { return MaxRow; }
    }

    private int FirstColumn
    {
        get { return MinColumn; }
    }

    private int FirstRow
    {
        get { return MinRow; }
    }

    private PaneMode Mode
    {
        get { return PaneMode.Normal; }
    }

    private PaneMode CurrentMode
    {
        get { return Mode; }
    }

    private ViewHost Host
    {
        get { return View.Host; }
    }

    PaneReference IWorksheetPane.CurrentPane
    {
        get { return View.CurrentPane; }
    }

    private int GetPaneLeft(bool includeOffset)
    {
        return GetOriginX(includeOffset);
    }

    private int GetPaneTop(bool includeOffset)
    {
        return GetOriginY(includeOffset);
    }

    int IWorksheetPane.OffsetX
    {
        get { return HorizontalOffsetPixels; }
    }

    int IWorksheetPane.OffsetY
    {
        get { return VerticalOffsetPixels; }
    }

    void IWorksheetPane.ResetOffsetX()
    {
        HorizontalOffset = 0d;
    }

    void IWorksheetPane.ResetOffsetY()
    {
        VerticalOffset = 0d;
    }

    IWorksheet IWorksheetPane.Worksheet
    {
        get { return View.Worksheet; }
    }

    IWorksheetWindowInfo IWorksheetPane.WindowInfo
    {
        get { return View.WindowInfo; }
    }

    int IWorksheetPane.Zoom
    {
        get { return WindowInfo.Zoom; }
    }

    private void Activate(object state)
    {
        OnActivate(state);
    }

    private void Deactivate(object state)
    {
        OnDeactivate(state);
    }

    private ShapeAdorner GetAdorner(ShapeElement.Layer layer, IShape shape)
    {
        return CreateAdorner(layer, shape);
    }

    private ShapeAdorner GetTracker(ShapeElement.Layer layer, IShape shape)
    {
        return CreateTracker(layer, shape);
    }

    /// <summary>
    /// For AllPanes, the rectangle becomes the union of every pane's drawing bounds, converted to
    /// this pane's local coordinates. The result is then shifted by one pixel minus the pixel
    /// offset and shrunk by one. For example, x 10 with offset 4 becomes 7.
    /// </summary>
    private IntRect ToPaneBounds(IntRect rect, BoundsScope scope)
    {
        if (scope == BoundsScope.AllPanes)
        {
            rect = View.Panes.GetDrawingBounds();
            rect.X = Grid.ToLocalX(rect.X);
            rect.Y = Grid.ToLocalY(rect.Y);
        }
        rect.X = rect.X + (1 - HorizontalOffsetPixels);
        rect.Y = rect.Y + (1 - VerticalOffsetPixels);
        rect.Width = rect.Width - 1;
        rect.Height = rect.Height - 1;
        return rect;
    }

    /// <summary>
    /// Buttons are always interactive. Combo boxes are interactive only in the current pane or a
    /// frozen view, and other shapes never are.
    /// </summary>
    private bool IsInteractiveControl(IShape shape)
    {
        if (ShapeHelper.IsFormControl(shape))
        {
            switch (ShapeHelper.GetFormControlKind(shape))
            {
                case FormControlKind.Button:
                    return true;
                case FormControlKind.ComboBox:
                    return IsCurrentOrFrozen();
            }
        }
        return false;
    }

    private void GetVisibleRange(ref CellRange range, CellLayout.RangeKind kind)
    {
        View.Panes.GetVisibleRange(ref range, kind);
    }

    /// <summary>
    /// Gridlines show only when the window enables them and zoom is at least 40 percent.
    /// </summary>
    private void GetGridlines(out Color color, out int colorIndex, out bool visible)
    {
        IWorksheetWindowInfo windowInfo = WindowInfo;
        color = windowInfo.GridlineColor;
        colorIndex = windowInfo.GridlineColorIndex;
        visible = windowInfo.DisplayGridlines && windowInfo.Zoom >= 40;
    }

    WorkbookLock IWorksheetPane.AcquireLock()
    {
        return AcquireLock();
    }

    void IWorksheetPane.ReleaseLock()
    {
        ReleaseLock();
    }

    /// <summary>
    /// One copy of rendered pixels: Source is where the pixels are read from, Target is where they
    /// go in the pane, and Size is the width and height.
    /// </summary>
    internal struct BlitRegion
    {
        internal IntPoint Source;
        internal IntPoint Target;
        internal IntSize Size;
    }

    internal partial class PaneList : UIElement.UIList<WorksheetPane>.SurfaceList
    {
        private readonly SheetView view;

        internal PaneList(SheetView view)
        {
            this.view = view;
        }

        /// <summary>
        /// Returns the element and the pane it was found in. A non-strict search tries the current
        /// pane first and then the others, skipping it. A strict search goes through every pane in
        /// list order. The surface push and pop wrap the whole search so each pane draws onto this
        /// list's surface.
        /// </summary>
        internal async Task<Tuple<ShapeElement, WorksheetPane>> FindShapeAsync(AsyncContext context, RenderContext renderContext, IShape shape, bool strict)
        {
            renderContext.PushSurface(Surface);
            renderContext.SetTransform(Surface.GetTransform());
            ShapeElement element;
            WorksheetPane current;
            WorksheetPane found;
            if (strict)
            {
                current = null;
                element = null;
                found = null;
            }
            else
            {
                current = Find(PaneRole.Current);
                element = await AsyncHelper.Await<ShapeElement>(context, current.FindShapeAsync(context, renderContext, shape, strict));
                found = current;
            }
            if (element == null)
            {
                for (int i = 0; i < Count; i++)
                {
                    WorksheetPane pane = this[i];
                    if (pane == current)
                        continue;
                    element = await AsyncHelper.Await<ShapeElement>(context, pane.FindShapeAsync(context, renderContext, shape, strict));
                    if (element != null)
                    {
                        found = pane;
                        break;
                    }
                }
            }
            renderContext.PopSurface(Surface);
            return new Tuple<ShapeElement, WorksheetPane>(element, found);
        }

        internal override UIElement CreateUIElement()
        {
            return view.CreatePane();
        }

        /// <summary>
        /// Resets every pane's grid without releasing its rendered resources.
        /// </summary>
        internal void ResetAll()
        {
            for (int i = 0; i < Count; i++)
            {
                this[i].ResetGrid();
            }
        }

        /// <summary>
        /// Passes a null render context to each pane's grid release.
        /// </summary>
        internal void ReleaseAll()
        {
            for (int i = 0; i < Count; i++)
            {
                this[i].ReleaseGrid(null);
            }
        }

        /// <summary>
        /// Returns the first pane in list order that holds the role, or null. A single pane always
        /// matches.
        /// </summary>
        internal WorksheetPane Find(PaneRole role)
        {
            for (int i = 0; i < Count; i++)
            {
                WorksheetPane pane = this[i];
                if (pane.HasRole(role))
                    return pane;
            }
            return null;
        }

        /// <summary>
        /// x and y are in view coordinates and are converted per pane. The first pane in list order
        /// that reports a hit wins. ensureLayout makes row layout current first so that content
        /// checks use up-to-date row heights.
        /// </summary>
        internal WorksheetPane HitTest(int x, int y, bool withinContent, bool includeShapes, bool ensureLayout)
        {
            for (int i = 0; i < Count; i++)
            {
                WorksheetPane pane = this[i];
                if (ensureLayout)
                    pane.EnsureRowLayout();
                PaneGrid grid = pane.Grid;
                if (pane.HitTest(grid.ToLocalX(x), grid.ToLocalY(y), withinContent, includeShapes))
                    return pane;
            }
            return null;
        }

        /// <summary>
        /// Prefers the pane holding the role. If it cannot show the cell, the first other pane that
        /// can is used.
        /// </summary>
        internal WorksheetPane FindByCell(int row, int column, PaneRole role, bool ensureLayout)
        {
            WorksheetPane preferred = Find(role);
            WorksheetPane pane = preferred;
            if (!pane.ContainsCell(row, column))
            {
                for (int i = 0; i < Count; i++)
                {
                    pane = this[i];
                    if (pane != preferred && pane.ContainsCell(row, column))
                        break;
                }
            }
            if (ensureLayout)
                pane.EnsureRowLayout();
            return pane;
        }

        /// <summary>
        /// Only frozen views merge ranges. The visible range of each pane is unioned into the
        /// caller's range when its layout reports one.
        /// </summary>
        internal void GetVisibleRange(ref CellRange range, CellLayout.RangeKind kind)
        {
            if (!view.IsFrozen)
                return;
            for (int i = 0; i < Count; i++)
            {
                CellLayout layout = this[i].Layout;
                CellRange paneRange = default(CellRange);
                if (layout.GetVisibleRange(ref paneRange, kind))
                    range.Union(paneRange);
            }
        }

        /// <summary>
        /// Largest bottom edge of used content across panes, each limited to its pane's bottom; 0
        /// when the list is empty.
        /// </summary>
        internal int GetMaxBottom()
        {
            int max = 0;
            for (int i = 0; i < Count; i++)
            {
                WorksheetPane pane = this[i];
                int bottom = Math.Min(pane.Layout.UsedBottom, pane.Bottom);
                max = Math.Max(max, bottom);
            }
            return max;
        }

        /// <summary>
        /// Largest right edge of used content across panes, each limited to its pane's right; 0
        /// when the list is empty.
        /// </summary>
        internal int GetMaxRight()
        {
            int max = 0;
            for (int i = 0; i < Count; i++)
            {
                WorksheetPane pane = this[i];
                int right = Math.Min(pane.Layout.UsedRight, pane.Right);
                max = Math.Max(max, right);
            }
            return max;
        }

        /// <summary>
        /// Searches the current pane's drawings first, then the remaining panes in order, and
        /// returns null when no pane has the id.
        /// </summary>
        internal ShapeElement FindShape(int id)
        {
            WorksheetPane current = Find(PaneRole.Current);
            ShapeElement element = current.Drawings.FindById(id);
            if (element == null)
            {
                for (int i = 0; i < Count; i++)
                {
                    WorksheetPane pane = this[i];
                    if (pane != current)
                    {
                        element = pane.Drawings.FindById(id);
                        if (element != null)
                            break;
                    }
                }
            }
            return element;
        }

        /// <summary>
        /// Unions each pane's drawing bounds after converting them to view coordinates. The first
        /// pane seeds the result, so an empty list yields IntRect.Empty.
        /// </summary>
        internal IntRect GetDrawingBounds()
        {
            IntRect bounds = IntRect.Empty;
            for (int i = 0; i < Count; i++)
            {
                WorksheetPane pane = this[i];
                IntRect rect = pane.Drawings.GetBounds(BoundsScope.Pane);
                PaneGrid grid = pane.Grid;
                rect.X = grid.ToGlobalX(rect.X);
                rect.Y = grid.ToGlobalY(rect.Y);
                if (i == 0)
                    bounds = rect;
                else
                    bounds = IntRect.Union(bounds, rect);
            }
            return bounds;
        }

        /// <summary>
        /// Refills the list with the panes on one side. A single pane is always included whatever
        /// side is asked for.
        /// </summary>
        internal void Collect(List<WorksheetPane> panes, bool leading, bool vertical)
        {
            panes.Clear();
            if (Count == 1)
            {
                panes.Add(First);
                return;
            }
            for (int i = 0; i < Count; i++)
            {
                WorksheetPane pane = this[i];
                if (pane.IsOnSide(leading, vertical))
                    panes.Add(pane);
            }
        }

        /// <summary>
        /// Picks the side from a reference pane: the active pane when frozen, otherwise the current
        /// pane. It then collects every pane on that side, top or bottom for vertical, left or
        /// right otherwise.
        /// </summary>
        internal void CollectAligned(List<WorksheetPane> panes, bool vertical)
        {
            bool leading = true;
            if (Count > 1)
            {
                bool frozen = view.IsFrozen;
                WorksheetPane reference = Find(frozen ? PaneRole.Active : PaneRole.Current);
                leading = vertical ? reference.IsTopPane : reference.IsLeftPane;
            }
            Collect(panes, leading, vertical);
        }

        /// <summary>
        /// First pane on the requested side, or the first pane when none matches.
        /// </summary>
        internal WorksheetPane Find(bool leading, bool vertical)
        {
            for (int i = 0; i < Count; i++)
            {
                WorksheetPane pane = this[i];
                if (pane.IsOnSide(leading, vertical))
                    return pane;
            }
            return First;
        }

        /// <summary>
        /// Renders the panes one after another for the requested layer. Only the Cells pass removes
        /// elements that were not rendered, so passes for the other layers leave them in place.
        /// </summary>
        internal async Task RenderAsync(AsyncContext context, RenderRequest request, bool includeOffset)
        {
            RenderContext renderContext = request.Context;
            SetUIElementSurface(renderContext, true);
            for (int i = 0; i < Count; i++)
            {
                await AsyncHelper.Await(context, this[i].RenderAsync(context, request, includeOffset));
            }
            if (request.Layer == RenderLayer.Cells)
                RemoveUIElements(renderContext, RemoveMode.Unrendered);
            ResetUIElementSurface(renderContext, true);
        }

        /// <summary>
        /// Sets the arranged flag on every pane, which switches rendering and updates on or off for
        /// all of them.
        /// </summary>
        internal void SetArranged(bool arranged)
        {
            for (int i = 0; i < Count; i++)
            {
                this[i].IsArranged = arranged;
            }
        }

        private ViewTheme Theme
        {
            get { return ((ISheetViewLayout)view).Theme; }
        }
    }
}
