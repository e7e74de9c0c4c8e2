/*
 * Shows a worksheet as a set of panes and turns pointer input and calls from code into cell or
 * shape selections. UpdatePanes rebuilds pane geometry only when the dirty tracker reports a
 * layout change, and most queries call it first so they see current bounds. Selection is held in
 * two SelectionState objects: the default one, loaded from the window info, and an adjuster one
 * used while a SelectionAdjuster is attached; CurrentSelection chooses between them. SelectAsync
 * edits that state during a gesture, and FinishSelectionAsync writes it back to the window info
 * through ApplySelectionAsync. Other members convert between pixels and rows or columns, scroll
 * cells and shapes into view, invalidate text overflow, and serve the pane-host interface used by
 * shape layers. Each measuring step acquires a measure context and releases it in a finally block.
 */
using SpreadsheetGear.Shapes.Advanced;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SpreadsheetGear.Controls;
using SpreadsheetGear.Shapes;

namespace SpreadsheetGear.Windows.Controls
{
    internal abstract partial class RangeSelectorControl : SheetView, SelectionAdjuster.ITarget, ISheetPaneHost
    {
        /// <summary>
        /// Builds each hit target once so hit testing can reuse the same objects on every pointer
        /// event. Selection mode and flags start at None, so IsSelecting stays false until
        /// SelectAsync sets a mode.
        /// </summary>
        internal RangeSelectorControl(WorkbookView owner) : base(owner)
        {
            this.objectSelection = CreateObjectSelection();
            this.defaultCursor = CreateDefaultCursor();
            this.selectionTarget = CreateHitTarget(HitTargetKind.Selection);
            this.touchSelectionTarget = CreateHitTarget(HitTargetKind.TouchSelection);
            this.rowHeaderTarget = CreateHitTarget(HitTargetKind.RowHeader);
            this.touchRowHeaderTarget = CreateHitTarget(HitTargetKind.TouchRowHeader);
            this.outlineTarget = CreateHitTarget(HitTargetKind.Outline);
            this.touchOutlineTarget = CreateHitTarget(HitTargetKind.TouchOutline);
            this.columnHeaderTarget = CreateHitTarget(HitTargetKind.ColumnHeader);
            this.touchColumnHeaderTarget = CreateHitTarget(HitTargetKind.TouchColumnHeader);
            this.cornerTarget = CreateHitTarget(HitTargetKind.Corner);
            // The cell target is built directly rather than through CreateHitTarget; HitTestAsync
            // returns it as the last resort for touch input.
            this.cellTarget = new CellHitTarget(base.HostControl(), true);
            this.panes = new ViewPane.Collection(this);
            this.splitBars = new SplitBarLayout(this);
            // Two independent selection states: the default one follows the window info, the
            // adjuster one is used only while a selection adjuster is attached.
            this.selectionState = new SelectionState();
            this.adjusterSelectionState = new SelectionState();
            this.selectMode = SelectMode.None;
            this.selectFlags = SelectFlags.None;
        }

        /// <summary>
        /// Reads the committed active cell from the window info, not the in-progress one;
        /// SelectedActiveCell gives the in-progress value during a gesture.
        /// </summary>
        internal IRange ActiveCell
        {
            get { return this.WindowInfo.ActiveCell; }
        }

        internal int ActiveCellAreaIndex
        {
            get { return this.WindowInfo.ActiveCellAreaIndex; }
        }

        internal int ActivePaneIndex
        {
            get { return this.WindowInfo.ActivePane.Index; }
        }

        /// <summary>
        /// Goes through UpdatePanes, so reading the active pane rebuilds the layout first if it is
        /// dirty.
        /// </summary>
        internal ViewPane ActivePane
        {
            get { return this.UpdatePanes().Get(PaneLookup.Active); }
        }

        /// <summary>
        /// With an adjuster attached this returns the adjuster state, seeded from the active cell
        /// when it is invalid; otherwise the default state, reloaded from the window when dirty and
        /// no gesture is running. Callers such as SelectAsync change the returned object in place,
        /// so this choice decides which state a selection step edits.
        /// </summary>
        internal SelectionState CurrentSelection
        {
            get
            {
                if (this.HasSelectionAdjuster)
                {
                    return this.RefreshAdjusterSelection();
                }
                else
                {
                    return this.RefreshSelection();
                }
            }
        }

        internal ScrollAnchor SelectionAnchor
        {
            get { return this.ObjectSelection.Anchor(); }
        }

        internal CellRect SelectedActiveCell
        {
            get { return this.CurrentSelection.ActiveCell(); }
        }

        /// <summary>
        /// Both accessors go through CurrentSelection, so the setter writes into the adjuster state
        /// when an adjuster is attached.
        /// </summary>
        internal int SelectedAreaIndex
        {
            get { return this.CurrentSelection.ActiveAreaIndex(); }
            set { this.CurrentSelection.SetActiveAreaIndex(value); }
        }

        internal int SelectedPaneIndex
        {
            get { return this.CurrentSelection.PaneIndex(); }
            set { this.CurrentSelection.SetPaneIndex(value); }
        }

        internal AreaList SelectedAreas
        {
            get { return this.CurrentSelection.Areas(); }
        }

        internal SplitBarLayout SplitBars
        {
            get { return this.splitBars; }
        }

        internal override IWorksheetWindowInfo WindowInfoCore
        {
            get { return this.WindowInfo; }
        }

        /// <summary>
        /// Columns count as frozen only when the window splits columns and freeze panes is on; a
        /// split without freezing is a movable split bar, and this returns false for it.
        /// </summary>
        internal bool HasFrozenColumns
        {
            get { return this.SplitsColumns && this.FreezePanes; }
        }

        internal bool FreezePanes
        {
            get { return this.freezePanes; }
        }

        internal bool HasFrozenRows
        {
            get { return this.SplitsRows && this.FreezePanes; }
        }

        /// <summary>
        /// Returns true as soon as any pane's shape layer, or that layer's adorners, reports
        /// pending work; with no panes the loop does not run and the result is false.
        /// </summary>
        internal override bool HasPendingShapeWork
        {
            get
            {
                for (int i = 0; i < this.Panes.Count; ++i)
                {
                    ShapeLayer shapes = this.Panes[i].Shapes();
                    if (shapes.HasPendingChanges() || shapes.Adorners().HasPending())
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// During a gesture the cell selection always shows; otherwise it is hidden while an object
        /// selection is active or shapes are selected.
        /// </summary>
        internal bool ShowsCellSelection
        {
            get { return this.IsSelecting || !this.IsObjectSelectionActive && !this.HasShapeSelection; }
        }

        /// <summary>
        /// When nothing is being edited the result is true. If this view's editor owns the edit,
        /// selection may change only when the edited sheet is this view's sheet; otherwise it is
        /// blocked only while this editor is active and the edit is in range-selecting mode.
        /// </summary>
        internal bool CanEditSelection
        {
            get
            {
                bool result = true;
                if (this.Editing().IsEditing())
                {
                    if (object.ReferenceEquals(this.Editing().EditorOwner(), this.Editor()))
                        result = object.ReferenceEquals(this.Editing().EditedSheet(), this.Sheet());
                    else
                        result = !((CellEditingHost)this.Editor()).IsActive() || !this.Editing().IsRangeSelecting();
                }

                return result;
            }
        }

        /// <summary>
        /// The reveal and size flags below test bits of selectFlags, which SelectAsync sets with
        /// the Secondary bit removed and ResetSelectMode clears.
        /// </summary>
        internal bool RevealOnChange
        {
            get { return (this.selectFlags & SelectFlags.RevealOnChange) != 0; }
        }

        internal bool RevealAlways
        {
            get { return (this.selectFlags & SelectFlags.RevealAlways) != 0; }
        }

        internal bool RevealFromStart
        {
            get { return (this.selectFlags & SelectFlags.RevealFromStart) != 0; }
        }

        internal bool ShowsSelectionSize
        {
            get { return (this.selectFlags & SelectFlags.ShowSize) != 0; }
        }

        internal bool IsSelecting
        {
            get { return this.selectMode != SelectMode.None; }
        }

        internal bool HasSelectionAdjuster
        {
            get { return this.selectionAdjuster != null; }
        }

        internal bool HasShapeSelection
        {
            get { return this.ShapeSelection != null; }
        }

        internal bool IsObjectSelectionActive
        {
            get { return this.ObjectSelection.IsActive(); }
        }

        /// <summary>
        /// First frozen column index plus the frozen count, minus one: a scroll column of 2 with 3
        /// frozen columns gives 4.
        /// </summary>
        internal int LastFrozenColumn
        {
            get
            {
                WorksheetModel.Window window = this.WindowModel;
                return window.Pane(0).ScrollColumn() + window.FrozenColumnCount() - 1;
            }
        }

        /// <summary>
        /// Same as LastFrozenColumn for rows: a scroll row of 0 with 2 frozen rows gives 1.
        /// </summary>
        internal int LastFrozenRow
        {
            get
            {
                WorksheetModel.Window window = this.WindowModel;
                return window.Pane(0).ScrollRow() + window.FrozenRowCount() - 1;
            }
        }

        /// <summary>
        /// Index of the used range's right-most column: a used range starting at column 1 that is 5
        /// columns wide gives 5.
        /// </summary>
        internal int LastUsedColumn
        {
            get
            {
                IRange used = this.UsedRange;
                return used.Column + used.ColumnCount - 1;
            }
        }

        /// <summary>
        /// Index of the used range's bottom row, computed the same way as LastUsedColumn.
        /// </summary>
        internal int LastUsedRow
        {
            get
            {
                IRange used = this.UsedRange;
                return used.Row + used.RowCount - 1;
            }
        }

        internal ViewPane PointerPane
        {
            get { return this.HoverPane; }
        }

        internal SelectionHitTarget SelectionTarget
        {
            get { return (SelectionHitTarget)this.selectionTarget; }
        }

        internal SelectionHitTarget.Touch TouchSelectionTarget
        {
            get { return (SelectionHitTarget.Touch)this.touchSelectionTarget; }
        }

        /// <summary>
        /// While CapturePaneAt holds a pane, that pane keeps receiving tracking even when the
        /// pointer moves over another pane; after ReleasePane it falls back to the hover pane.
        /// </summary>
        internal ViewPane TrackingPane
        {
            get
            {
                if (this.capturedPane != null)
                    return this.capturedPane;
                else
                    return this.HoverPane;
            }
        }

        internal ViewPane HoverPane
        {
            get { return this.hoverPane; }
        }

        /// <summary>
        /// Prefers the tracking pane, then the hover pane, and returns null when neither can scroll
        /// horizontally; AutoScrollAsync checks for null before using it.
        /// </summary>
        internal ViewPane HorizontalScrollPane
        {
            get
            {
                if (this.TrackingPane.CanScrollHorizontally())
                    return this.TrackingPane;
                else if (this.HoverPane.CanScrollHorizontally())
                    return this.HoverPane;
                else
                    return null;
            }
        }

        /// <summary>
        /// Same choice as HorizontalScrollPane for vertical scrolling, also returning null when
        /// neither pane can scroll.
        /// </summary>
        internal ViewPane VerticalScrollPane
        {
            get
            {
                if (this.TrackingPane.CanScrollVertically())
                    return this.TrackingPane;
                else if (this.HoverPane.CanScrollVertically())
                    return this.HoverPane;
                else
                    return null;
            }
        }

        internal ViewPane.Collection Panes
        {
            get { return this.panes; }
        }

        internal IRange RangeSelection
        {
            get { return this.WindowInfo.RangeSelection; }
        }

        internal SelectionAdjuster Adjuster
        {
            get { return this.selectionAdjuster; }
        }

        /// <summary>
        /// Object selections take precedence. During a gesture the window info has not been updated
        /// yet, so the address comes from the start of the in-progress active cell instead of
        /// ActiveCell.
        /// </summary>
        internal override string AddressText
        {
            get
            {
                if (this.IsObjectSelectionActive || this.HasShapeSelection)
                {
                    return this.ObjectSelection.AddressText();
                }
                else if (this.IsSelecting)
                {
                    CellAddress start = this.SelectedActiveCell.Start;
                    return RangeHelper.AddressText(this.Worksheet, start.Row(), start.Column(), true);
                }
                else
                {
                    return RangeHelper.AddressText(this.ActiveCell, true);
                }
            }
        }

        /// <summary>
        /// Rejects null and hidden names; a sheet-scoped name counts only when it is scoped to the
        /// worksheet of the current range selection, while workbook-scoped names always pass that
        /// test.
        /// </summary>
        internal bool IsNameVisible(IName name)
        {
            return name != null && name.Visible && (!RangeHelper.IsSheetScopedName(name) || RangeHelper.IsNameOfSheet(name, this.RangeSelection.Worksheet));
        }

        /// <summary>
        /// Checks in order: active object selection, cell gesture, selected shapes, then defined
        /// names. Unlike AddressText, a running gesture is checked before selected shapes.
        /// </summary>
        internal override string NameBoxText
        {
            get
            {
                if (this.IsObjectSelectionActive)
                {
                    return this.ObjectSelection.NameText();
                }
                else if (this.IsSelecting)
                {
                    // While dragging with ShowSize, shows the size of the last area. Three entire
                    // rows give "3R", two entire columns give "2C", and a 4-by-2 block gives "4R x
                    // 2C"; an area that is both entire rows and entire columns also uses the "R x
                    // C" form.
                    if (this.ShowsSelectionSize)
                    {
                        CellRect area = this.SelectedAreas.Last();
                        int rows = area.RowCount();
                        int columns = area.ColumnCount();
                        bool entireColumns = area.IsEntireColumns();
                        bool entireRows = area.IsEntireRows();
                        if (entireRows && !entireColumns)
                            return rows.ToString() + "R";
                        else if (entireColumns && !entireRows)
                            return columns.ToString() + "C";
                        else
                            return rows.ToString() + "R x " + columns.ToString() + "C";
                    }
                    else
                    {
                        return RangeHelper.ReferenceText(RangeHelper.GetCell(this.Worksheet, this.SelectedActiveCell.Start));
                    }
                }
                else if (this.HasShapeSelection)
                {
                    return this.ObjectSelection.NameText();
                }
                else
                {
                    // Tries a name for the whole selection first; for a merged selection it then
                    // tries the name of the top-left cell; otherwise it falls back to the active
                    // cell's reference.
                    IName name = this.RangeSelection.Name;
                    if (this.IsNameVisible(name))
                        return RangeHelper.NameText(name);
                    else if (this.RangeSelection.MergeCells)
                    {
                        name = this.RangeSelection[0, 0].Name;
                        if (this.IsNameVisible(name))
                            return RangeHelper.NameText(name);
                    }

                    return RangeHelper.ReferenceText(this.ActiveCell);
                }
            }
        }

        internal SelectionState AdjusterSelection
        {
            get { return this.adjusterSelectionState; }
        }

        internal SelectionState DefaultSelection
        {
            get { return this.selectionState; }
        }

        internal ObjectSelection ObjectSelection
        {
            get { return this.objectSelection; }
        }

        internal IShapeRange ShapeSelection
        {
            get { return this.WindowInfo.ShapeSelection; }
        }

        internal bool SplitsColumns
        {
            get { return this.splitsColumns; }
        }

        internal bool SplitsRows
        {
            get { return this.splitsRows; }
        }

        internal IWorksheet Worksheet
        {
            get { return this.Sheet().Worksheet(); }
        }

        internal WorksheetModel WorksheetImpl
        {
            get { return (WorksheetModel)this.Worksheet; }
        }

        internal WorksheetModel ViewWorksheet
        {
            get { return this.Sheet().Model(); }
        }

        internal WorksheetModel.Window WindowModel
        {
            get { return (WorksheetModel.Window)this.Sheet().WindowInfo(); }
        }

        internal IWorksheetWindowInfo WindowInfo
        {
            get { return this.Sheet().WindowInfo(); }
        }

        /// <summary>
        /// Only frozen panes capture the pointer. When panes are not frozen any capture is cleared;
        /// when they are frozen but no pane lies under the point, the current capture is left as it
        /// is.
        /// </summary>
        internal void CapturePaneAt(PointerInfo point)
        {
            if (this.FreezePanes)
            {
                ViewPane pane = this.UpdatePanes().FindAt(point.X(), point.Y(), true, false, false);
                if (pane != null)
                {
                    this.capturedPane = pane;
                    return;
                }
            }
            else
            {
                this.capturedPane = null;
            }
        }

        /// <summary>
        /// Runs CapturePaneAt on the UI dispatcher for the given context, so the field is written
        /// on that context's thread.
        /// </summary>
        internal Task CapturePaneAtAsync(UiContext context, PointerInfo point)
        {
            return UiDispatcher.For(context).InvokeAsync(new Action(() => this.CapturePaneAt(point)));
        }

        /// <summary>
        /// Scrolls one step toward whichever edge the pointer has crossed, horizontally and
        /// vertically on their own. For example, a point left of the viewport's left edge scrolls
        /// columns back by one. Scroll suppression is cleared for the duration so the steps take
        /// effect, and the previous value is restored in the finally block even if a scroll throws.
        /// </summary>
        internal async Task AutoScrollAsync(UiContext context, PointerInfo point, bool horizontal, bool vertical)
        {
            bool scrolled = false;
            bool suppressed = this.ScrollState().IsSuppressed();
            this.ScrollState().SetSuppressed(false);
            try
            {
                if (horizontal && this.HorizontalScrollPane != null)
                {
                    PaneViewport viewport = this.HorizontalScrollPane.Viewport();
                    if (point.X() < viewport.Left())
                    {
                        scrolled |= await AsyncHelper.Run<bool>(context, this.ScrollState().ScrollAsync(context, false, ScrollStep.Back, false, 1, true));
                    }
                    else if (point.X() > viewport.Right())
                    {
                        scrolled |= await AsyncHelper.Run<bool>(context, this.ScrollState().ScrollAsync(context, false, ScrollStep.Forward, false, 1, true));
                    }
                }

                if (vertical && this.VerticalScrollPane != null)
                {
                    PaneViewport viewport = this.VerticalScrollPane.Viewport();
                    if (point.Y() < viewport.Top())
                    {
                        scrolled |= await AsyncHelper.Run<bool>(context, this.ScrollState().ScrollAsync(context, true, ScrollStep.Back, false, 1, true));
                    }
                    else if (point.Y() > viewport.Bottom())
                    {
                        scrolled |= await AsyncHelper.Run<bool>(context, this.ScrollState().ScrollAsync(context, true, ScrollStep.Forward, false, 1, true));
                    }
                }
            }
            finally
            {
                this.ScrollState().SetSuppressed(suppressed);
            }

            // A refresh is requested only when at least one of the scroll calls reported movement.
            if (scrolled)
            {
                this.RequestUpdate(RevealMode.Refresh);
            }
        }

        /// <summary>
        /// Ends a capture started by CapturePaneAt, so TrackingPane follows the hover pane again.
        /// </summary>
        internal void ReleasePane()
        {
            this.capturedPane = null;
        }

        /// <summary>
        /// Panes are updated first so that the selection reload and the object selection refresh
        /// both work against current pane geometry.
        /// </summary>
        internal override void Refresh(ViewChange change)
        {
            this.UpdatePanes();
            this.RefreshSelection();
            this.ObjectSelection.Refresh();
        }

        /// <summary>
        /// Rebuilds pane bounds, headers and outlines only when the layout is dirty. Otherwise it
        /// runs UpdateLayoutAsync synchronously to bring shape layouts and the row header length up
        /// to date. Either way it returns the pane collection.
        /// </summary>
        internal ViewPane.Collection UpdatePanes()
        {
            if (this.Dirty().IsLayoutDirty())
            {
                MeasureContext context = this.AcquireMeasureContext();
                try
                {
                    WorksheetModel worksheet = this.WorksheetImpl;
                    IWorksheetWindowInfo info = this.WindowInfo;
                    // The pane collection is resized to match the window's pane count before any
                    // pane is indexed below.
                    int paneCount = info.Panes.Count;
                    this.Panes.SetCount(paneCount);
                    this.freezePanes = info.FreezePanes;
                    bool showRowHeadings = info.DisplayHeadings;
                    // Row and column headings share one window setting, and so do row and column
                    // outlines.
                    bool showColumnHeadings = showRowHeadings;
                    bool showRowOutline = info.DisplayOutline;
                    bool showColumnOutline = showRowOutline;
                    // The split bar size is scaled through the measure context so it follows the
                    // current display scale.
                    int splitBarSize = context.Scale(75);
                    int left = this.ViewLeft();
                    int top = this.ViewTop();
                    int width = this.ViewWidth();
                    int height = this.ViewHeight();
                    int right = this.ViewRight();
                    int bottom = this.ViewBottom();
                    int splitX = 0;
                    int splitY = 0;
                    int rightPaneLeft = 0;
                    int bottomPaneTop = 0;
                    int frozenWidth = 0;
                    int frozenHeight = 0;
                    // Frozen panes measure the frozen width and height from real column widths and
                    // row heights; unfrozen splits take their size from the split position in
                    // points instead.
                    if (this.freezePanes)
                    {
                        IPane pane = info.Panes[0];
                        int splitColumns = info.SplitColumns;
                        int splitRows = info.SplitRows;
                        // The assignment inside the condition also records whether columns are
                        // split, which later steps and other members read.
                        if (this.splitsColumns = splitColumns > 0)
                        {
                            int minColumn = this.Sheet().MinScrollColumn();
                            int scrollColumn = pane.ScrollColumn;
                            // Measurement starts no earlier than the sheet's minimum scroll
                            // column. With minimum column 0, scroll column 2 and 3 split columns,
                            // columns 2 to 4 are measured.
                            int firstColumn = Math.Max(minColumn, scrollColumn);
                            int lastColumn = scrollColumn + splitColumns - 1;
                            frozenWidth = worksheet.ColumnsWidth(context, firstColumn, lastColumn);
                        }

                        // Same as the column case for rows, and it also records whether rows are
                        // split.
                        if (this.splitsRows = splitRows > 0)
                        {
                            int minRow = this.Sheet().MinScrollRow();
                            int scrollRow = pane.ScrollRow;
                            int firstRow = Math.Max(minRow, scrollRow);
                            int lastRow = scrollRow + splitRows - 1;
                            frozenHeight = worksheet.RowsHeight(context, firstRow, lastRow);
                        }
                    }
                    else
                    {
                        double splitHorizontal = info.SplitHorizontal;
                        double splitVertical = info.SplitVertical;
                        // An unfrozen split stores its position in points; any positive value
                        // splits, and it is converted to pixels for layout.
                        if (this.splitsColumns = splitHorizontal > 0.0d)
                        {
                            frozenWidth = context.HorizontalPointsToPixels(splitHorizontal);
                        }

                        if (this.splitsRows = splitVertical > 0.0d)
                        {
                            frozenHeight = context.VerticalPointsToPixels(splitVertical);
                        }
                    }

                    // The row header width depends on the longest row number measured in the
                    // previous pass (rowHeaderLength); SetRowHeaderLength triggers another pass
                    // when that length changes the width.
                    this.rowHeaderWidth = showRowHeadings ? context.RowHeaderWidth(this.rowHeaderLength) : 0;
                    int columnHeaderHeight = showColumnHeadings ? context.ColumnHeaderHeight() : 0;
                    int outlineLevelSize = PaneMetrics.OutlineLevelSize(context);
                    int outlinePadding = PaneMetrics.OutlinePadding(context);
                    int rowOutlineWidth = 0;
                    // An outline area appears only when there is more than one level. Three levels
                    // give three times the level size plus padding on both sides; zero or one
                    // level gives no area.
                    if (showRowOutline)
                    {
                        int levels = worksheet.RowOutlineLevels();
                        if (levels > 1)
                        {
                            rowOutlineWidth = outlineLevelSize * levels + outlinePadding * 2;
                        }
                    }

                    int columnOutlineHeight = 0;
                    if (showColumnOutline)
                    {
                        int levels = worksheet.ColumnOutlineLevels();
                        if (levels > 1)
                        {
                            columnOutlineHeight = outlineLevelSize * levels + outlinePadding * 2;
                        }
                    }

                    // Content starts after the outline strips; the header strips are added
                    // separately when split positions are computed.
                    int contentLeft = left + rowOutlineWidth;
                    int contentTop = top + columnOutlineHeight;
                    // The split line sits after outline, row header and frozen width. For an
                    // unfrozen split, the right pane also starts after the split bar, while splitX
                    // stays at the bar's start.
                    if (this.splitsColumns)
                    {
                        splitX = rightPaneLeft = contentLeft + this.rowHeaderWidth + frozenWidth;
                        if (!this.freezePanes)
                            rightPaneLeft += splitBarSize;
                    }

                    if (this.splitsRows)
                    {
                        splitY = bottomPaneTop = contentTop + columnHeaderHeight + frozenHeight;
                        if (!this.freezePanes)
                            bottomPaneTop += splitBarSize;
                    }

                    // The split bars are updated before the panes are arranged, with the same
                    // split coordinates the panes use.
                    this.SplitBars.Update(this.splitsColumns, this.splitsRows, splitX, splitY, splitBarSize);
                    int maxRowHeaderLength = 0;
                    // Pane 0 is top-left. Index 1 is the right pane when columns are split and
                    // otherwise the bottom pane; index 2 is bottom-left and index 3 is
                    // bottom-right. Panes away from the top or left edge drop the column or row
                    // headings and outlines on that side.
                    for (int index = 0; index < paneCount; ++index)
                    {
                        bool rowHeadings = showRowHeadings;
                        bool columnHeadings = showColumnHeadings;
                        bool rowOutline = showRowOutline;
                        bool columnOutline = showColumnOutline;
                        int paneLeft;
                        int paneTop;
                        int paneWidth;
                        int paneHeight;
                        switch (index)
                        {
                            case 1:
                                if (this.splitsColumns)
                                {
                                    paneLeft = rightPaneLeft;
                                    paneTop = top;
                                    paneWidth = right - paneLeft;
                                    paneHeight = this.splitsRows ? splitY - paneTop : height;
                                    rowHeadings = false;
                                    rowOutline = false;
                                }
                                else
                                {
                                    paneLeft = left;
                                    paneTop = bottomPaneTop;
                                    paneWidth = width;
                                    paneHeight = bottom - paneTop;
                                    columnHeadings = false;
                                    columnOutline = false;
                                }
                                break;
                            case 2:
                                paneLeft = left;
                                paneTop = bottomPaneTop;
                                paneWidth = splitX - paneLeft;
                                paneHeight = bottom - paneTop;
                                columnHeadings = false;
                                columnOutline = false;
                                break;
                            case 3:
                                paneLeft = rightPaneLeft;
                                paneTop = bottomPaneTop;
                                paneWidth = right - paneLeft;
                                paneHeight = bottom - paneTop;
                                rowHeadings = columnHeadings = false;
                                rowOutline = columnOutline = false;
                                break;
                            default:
                                paneLeft = left;
                                paneTop = top;
                                paneWidth = this.splitsColumns ? splitX - paneLeft : width;
                                paneHeight = this.splitsRows ? splitY - paneTop : height;
                                break;
                        }

                        // Positions are turned into view coordinates; sizes are passed to
                        // Geometry.Clamp with zero and the full view width or height as bounds
                        // before Arrange.
                        paneLeft = this.ToViewX(paneLeft);
                        paneTop = this.ToViewY(paneTop);
                        paneWidth = Geometry.Clamp(0, paneWidth, width);
                        paneHeight = Geometry.Clamp(0, paneHeight, height);
                        ViewPane viewPane = this.Panes[index];
                        PixelRect bounds = new PixelRect(paneLeft, paneTop, paneWidth, paneHeight);
                        viewPane.Arrange(index, bounds, rowHeadings ? this.rowHeaderWidth : 0, columnHeadings ? columnHeaderHeight : 0, rowOutline ? rowOutlineWidth : 0, columnOutline ? columnOutlineHeight : 0);
                        // Only panes that show row headings lay themselves out here and report
                        // their row header length; the longest one becomes the candidate for the
                        // next pass.
                        if (rowHeadings)
                        {
                            viewPane.UpdateLayout();
                            int length = viewPane.Cells().RowHeaderLength();
                            if (length > maxRowHeaderLength)
                                maxRowHeaderLength = length;
                        }
                    }

                    // The layout flag is cleared before SetRowHeaderLength, because that method
                    // can set it again and call UpdatePanes; this way a second pass happens only
                    // when the header width really changes.
                    this.Dirty().Clear(DirtyFlags.Layout);
                    if (maxRowHeaderLength != this.rowHeaderLength)
                    {
                        this.SetRowHeaderLength(maxRowHeaderLength);
                    }
                }
                finally
                {
                    this.ReleaseMeasureContext();
                }
            }
            else
                AsyncHelper.Wait(this.UpdateLayoutAsync((UiContext)null));

            return this.Panes;
        }

        /// <summary>
        /// Adds the last pane's extent to the first pane's extent only when the last pane sits in
        /// another grid column or row. A single pane gives its own extent; with four panes, pane 3
        /// differs in both, so width and height each add two extents.
        /// </summary>
        internal ContentSize GetContentExtent()
        {
            ViewPane.Collection panes = this.UpdatePanes();
            ViewPane first = panes[0];
            PaneCellLayout firstLayout = first.Layout();
            ViewPane last = panes[panes.Count - 1];
            PaneCellLayout lastLayout = last.Layout();
            int width = firstLayout.ExtentX();
            if (last.GridColumn() != first.GridColumn())
                width += lastLayout.ExtentX();
            int height = firstLayout.ExtentY();
            if (last.GridRow() != first.GridRow())
                height += lastLayout.ExtentY();
            return new ContentSize(width, height);
        }

        /// <summary>
        /// Renders panes one at a time in index order, awaiting each. It reads Panes without
        /// UpdatePanes, so layout must already be current.
        /// </summary>
        internal async Task RenderAsync(UiContext context, VisualLayer target, ItemList<ViewPane.Region> regions, RenderOptions options)
        {
            ViewPane.Collection panes = this.Panes;
            for (int index = 0; index < panes.Count; ++index)
            {
                await AsyncHelper.Run(context, panes[index].RenderAsync(context, target, regions, options));
            }
        }

        /// <summary>
        /// A dirty layout is rebuilt under the context's write lock, which is released in finally;
        /// a clean layout goes through UpdateLayoutAsync, which takes the lock only if it has to
        /// change something.
        /// </summary>
        internal async Task<ViewPane.Collection> GetPanesAsync(UiContext context)
        {
            if (this.Dirty().IsLayoutDirty())
            {
                await AsyncHelper.Run(context, context.EnterAsync(UiContext.LockMode.Write));
                try
                {
                    this.UpdatePanes();
                }
                finally
                {
                    await AsyncHelper.Run(context, context.ExitAsync());
                }
            }
            else
            {
                await AsyncHelper.Run(context, this.UpdateLayoutAsync(context));
            }

            return this.panes;
        }

        /// <summary>
        /// An invalid adjuster state is seeded as a single area made of the committed active cell,
        /// in the active pane; a valid state is returned unchanged.
        /// </summary>
        internal SelectionState RefreshAdjusterSelection()
        {
            if (!this.adjusterSelectionState.IsValid())
            {
                CellRect cell = RangeHelper.ToCellRect(this.ActiveCell);
                this.adjusterSelectionState.SetActiveCell(cell);
                this.adjusterSelectionState.SetSingleArea(cell);
                this.adjusterSelectionState.SetPaneIndex(this.ActivePaneIndex);
            }

            return this.adjusterSelectionState;
        }

        /// <summary>
        /// While a gesture is running, the state is not reloaded from the window, which would
        /// discard the in-progress selection, but the dirty flag is still cleared. The input
        /// message is updated only after an actual reload.
        /// </summary>
        internal SelectionState RefreshSelection()
        {
            bool reloaded = false;
            if (this.Dirty().IsSelectionDirty())
            {
                if (!this.IsSelecting)
                {
                    reloaded = true;
                    this.selectionState.SetSource(this.Sheet().SelectionSource());
                    this.selectionState.LoadFrom(this.WindowInfo);
                }

                this.Dirty().Clear(DirtyFlags.Selection);
            }

            if (reloaded)
                this.UpdateInputMessage(true);
            return this.selectionState;
        }

        /// <summary>
        /// Does nothing while a cell is being edited, so the current tooltip stays. Otherwise it
        /// shows the active cell's validation input message below the middle of the cell, and hides
        /// it whenever show is false, the cell is not fully visible, there is no validation, or the
        /// message is empty.
        /// </summary>
        internal void UpdateInputMessage(bool show)
        {
            if (this.Editing().IsEditing())
            {
                return;
            }

            bool shown = false;
            if (show && this.ShowsCellSelection && ((CellEditingHost)this.Editor()).IsActive() && ((IInputMessageHost)this.Editor()).ShowsInputMessages())
            {
                CellRect cell = this.SelectedActiveCell;
                IRange range = this.Worksheet.Cells[cell.Row(), cell.Column()];
                if (range.HasValidation)
                {
                    IValidation validation = range.Validation;
                    if (validation.ShowInputMessage)
                    {
                        string message = validation.InputMessage;
                        if (message.Length > 0)
                        {
                            PixelRect bounds = this.UpdatePanes().FindForCell(range.Row, range.Column, PaneLookup.Active, true).Cells().GetCellBounds(cell, false, PaneCellLayout.Visibility.Full);
                            if (!bounds.IsEmpty())
                            {
                                string title = validation.InputTitle;
                                // Centered horizontally and placed 5 pixels below the cell: bounds
                                // from 100 to 180 with bottom 40 give the point (140, 45).
                                int x = (bounds.Left() + bounds.Right()) / 2;
                                int y = bounds.Bottom() + 5;
                                this.Editor().Tooltip().Show(TooltipKind.InputMessage, TooltipIcon.None, title, message, x, y, 1000000, false);
                                shown = true;
                            }
                        }
                    }
                }
            }

            if (!shown)
                this.Editor().Tooltip().Hide(TooltipKind.InputMessage);
        }

        /// <summary>
        /// Ends the gesture: IsSelecting becomes false and RefreshSelection may reload from the
        /// window again.
        /// </summary>
        internal void ResetSelectMode()
        {
            this.selectFlags = SelectFlags.None;
            this.selectMode = SelectMode.None;
        }

        internal override void ClearPaneCaches()
        {
            this.panes.ClearCaches();
        }

        /// <summary>
        /// Starts the forward search at the column itself. FirstVisibleColumnFrom(5) searches from
        /// 5; if no visible column exists up to the maximum scroll column, the result is 4, the
        /// value passed to NextVisibleColumn.
        /// </summary>
        internal int FirstVisibleColumnFrom(int column)
        {
            return this.NextVisibleColumn(column - 1);
        }

        /// <summary>
        /// Same as FirstVisibleColumnFrom for rows: with no visible row found it returns row minus
        /// one.
        /// </summary>
        internal int FirstVisibleRowFrom(int row)
        {
            return this.NextVisibleRow(row - 1);
        }

        /// <summary>
        /// Starts the backward search at the column itself; with nothing found it returns column
        /// plus one.
        /// </summary>
        internal int LastVisibleColumnFrom(int column)
        {
            return this.PreviousVisibleColumn(column + 1);
        }

        internal int LastVisibleRowFrom(int row)
        {
            return this.PreviousVisibleRow(row + 1);
        }

        /// <summary>
        /// Searches from the next column up to the sheet's maximum scroll column and returns the
        /// input unchanged when no visible column is found.
        /// </summary>
        internal int NextVisibleColumn(int column)
        {
            MeasureContext context = this.AcquireMeasureContext();
            try
            {
                WorksheetModel worksheet = this.WorksheetImpl;
                int start = column + 1;
                int limit = this.Sheet().MaxScrollColumn();
                int found;
                int count;
                if (PaneMetrics.FindVisibleColumnForward(context, worksheet, start, limit, out found, out count))
                    column = found;
                return column;
            }
            finally
            {
                this.ReleaseMeasureContext();
            }
        }

        /// <summary>
        /// Row version of NextVisibleColumn: searches forward up to the maximum scroll row,
        /// returning the input when nothing is found.
        /// </summary>
        internal int NextVisibleRow(int row)
        {
            MeasureContext context = this.AcquireMeasureContext();
            try
            {
                WorksheetModel worksheet = this.WorksheetImpl;
                int start = row + 1;
                int limit = this.Sheet().MaxScrollRow();
                int found;
                int count;
                if (PaneMetrics.FindVisibleRowForward(context, worksheet, start, limit, out found, out count))
                    row = found;
                return row;
            }
            finally
            {
                this.ReleaseMeasureContext();
            }
        }

        /// <summary>
        /// Searches backward from the previous column down to the minimum scroll column, returning
        /// the input unchanged when nothing is found.
        /// </summary>
        internal int PreviousVisibleColumn(int column)
        {
            MeasureContext context = this.AcquireMeasureContext();
            try
            {
                WorksheetModel worksheet = this.WorksheetImpl;
                int start = column - 1;
                int limit = this.Sheet().MinScrollColumn();
                int found;
                int count;
                if (PaneMetrics.FindVisibleColumnBackward(context, worksheet, start, limit, out found, out count))
                    column = found;
                return column;
            }
            finally
            {
                this.ReleaseMeasureContext();
            }
        }

        /// <summary>
        /// Row version of PreviousVisibleColumn, bounded by the minimum scroll row.
        /// </summary>
        internal int PreviousVisibleRow(int row)
        {
            MeasureContext context = this.AcquireMeasureContext();
            try
            {
                WorksheetModel worksheet = this.WorksheetImpl;
                int start = row - 1;
                int limit = this.Sheet().MinScrollRow();
                int found;
                int count;
                if (PaneMetrics.FindVisibleRowBackward(context, worksheet, start, limit, out found, out count))
                    row = found;
                return row;
            }
            finally
            {
                this.ReleaseMeasureContext();
            }
        }

        /// <summary>
        /// Depends only on whether the view is interactive; the point is not examined.
        /// </summary>
        internal bool CanHandlePointer(PointerInfo point)
        {
            return this.IsInteractive();
        }

        /// <summary>
        /// Outside a gesture this is always true; during one it compares the in-progress selection
        /// with the window info.
        /// </summary>
        internal bool IsSelectionCurrent()
        {
            return !this.IsSelecting || this.CurrentSelection.Matches(this.WindowInfo);
        }

        /// <summary>
        /// Ends the gesture under the write lock without writing the in-progress state to the
        /// window. Marking the selection dirty after the mode reset makes the next CurrentSelection
        /// read reload from the window info. The lock is released in finally.
        /// </summary>
        internal async Task CommitSelectionAsync(UiContext context)
        {
            if (this.IsInteractive() && this.IsSelecting)
            {
                await AsyncHelper.Run(context, context.EnterAsync(UiContext.LockMode.Write));
                try
                {
                    this.ResetSelectMode();
                    this.Dirty().Set(DirtyFlags.Selection);
                    await AsyncHelper.Run(context, this.CompleteSelectionAsync(context, RevealMode.EnsureVisible));
                }
                finally
                {
                    await AsyncHelper.Run(context, context.ExitAsync());
                }
            }
        }

        /// <summary>
        /// Writes the state back with notification only when no adjuster is attached, since the
        /// adjuster state is never copied to the window. The mode is reset after the write, and
        /// SelectionChanged is raised only without an adjuster and when not silent.
        /// </summary>
        internal async Task FinishSelectionAsync(UiContext context, bool silent)
        {
            if (this.IsSelecting)
            {
                bool hasAdjuster = this.HasSelectionAdjuster;
                if (!hasAdjuster)
                {
                    await AsyncHelper.Run(context, this.ApplySelectionAsync(context, this.CurrentSelection, true));
                }

                this.ResetSelectMode();
                if (!hasAdjuster && !silent)
                {
                    await AsyncHelper.Run(context, this.Input().RaiseSelectionChangedAsync(context));
                }
            }
        }

        /// <summary>
        /// Compares the window's current selection, active cell, area index and pane with the
        /// target state. Window changes are wrapped in Transient history mode and then set back to
        /// Off. With notify, a selection change must first be confirmed by the editor; without
        /// notify it is applied directly.
        /// </summary>
        private async Task ApplySelectionAsync(UiContext context, SelectionState selection, bool notify)
        {
            IRange previousSelection = this.RangeSelection;
            IRange newSelection = RangeHelper.GetRangeFromAreas(this.Worksheet, selection.Areas());
            IRange previousActiveCell = this.ActiveCell;
            IRange newActiveCell = RangeHelper.GetCell(this.Worksheet, selection.ActiveCell().Start);
            int previousAreaIndex = this.ActiveCellAreaIndex;
            int newAreaIndex = selection.ActiveAreaIndex();
            int previousPaneIndex = this.ActivePaneIndex;
            int newPaneIndex = selection.PaneIndex();
            // Pane activation applies only to split panes; with frozen panes the pane index is not
            // pushed to the window.
            bool paneChanged = previousPaneIndex != newPaneIndex && !this.FreezePanes;
            if (paneChanged)
            {
                ((CellEditingHost)this.Editor()).SetHistoryMode(HistoryMode.Transient);
                this.WindowInfo.Panes[newPaneIndex].Activate();
                ((CellEditingHost)this.Editor()).SetHistoryMode(HistoryMode.Off);

                if (notify)
                {
                    await AsyncHelper.Run(context, ((CellEditingHost)this.Editor()).NotifyAsync(context, EditNotification.PaneActivated));
                }
                else
                {
                    // Without notification, activating a pane can change the window's selection,
                    // so the default state is reloaded to match.
                    this.DefaultSelection.LoadFrom(this.WindowInfo);
                }
            }

            bool selectionChanged = !previousSelection.Equals(newSelection) || !previousActiveCell.Equals(newActiveCell) || previousAreaIndex != newAreaIndex;
            // A pane change alone still rewrites the selection, but without confirmation or a
            // SelectionChanged notice, because notifyChange needs an actual selection change.
            if (selectionChanged | paneChanged)
            {
                bool notifyChange = notify & selectionChanged;
                bool accepted = !notifyChange;
                if (!accepted)
                {
                    accepted = await AsyncHelper.Run<bool>(context, this.Editor().ConfirmSelectionChangeAsync(context, newSelection));
                }

                if (accepted)
                {
                    ((CellEditingHost)this.Editor()).SetHistoryMode(HistoryMode.Transient);
                    ((WorksheetModel.Window)this.WindowInfo).SetSelection(newSelection, newActiveCell, newAreaIndex, false);
                    ((CellEditingHost)this.Editor()).SetHistoryMode(HistoryMode.Off);

                    if (notifyChange)
                    {
                        await AsyncHelper.Run(context, ((CellEditingHost)this.Editor()).NotifyAsync(context, EditNotification.SelectionChanged));
                    }
                }
                else
                {
                    // A rejected change leaves the window selection as it was and only tells the
                    // editor.
                    await AsyncHelper.Run(context, ((CellEditingHost)this.Editor()).NotifyAsync(context, EditNotification.SelectionRejected));
                }
            }
            else if (notify && this.HasShapeSelection)
            {
                ((CellEditingHost)this.Editor()).SetHistoryMode(HistoryMode.Transient);
                // Clicking back onto the unchanged cell selection while shapes are selected clears
                // the shape selection, but only when notifying.
                this.WindowInfo.SetSelection((IShapeRange)null, true);
                ((CellEditingHost)this.Editor()).SetHistoryMode(HistoryMode.Off);

                await AsyncHelper.Run(context, ((CellEditingHost)this.Editor()).NotifyAsync(context, EditNotification.ShapesDeselected));
            }
        }

        /// <summary>
        /// The object selection's cursor wins when it supplies one; otherwise the default cursor
        /// created in the constructor is used.
        /// </summary>
        internal override async Task<CursorInfo> GetCursorAsync(UiContext context)
        {
            CursorInfo cursor = await AsyncHelper.Run<CursorInfo>(context, this.ObjectSelection.GetCursorAsync(context, this.ActivePane.LayerState()));
            if (cursor != null)
                return cursor;
            return this.defaultCursor;
        }

        /// <summary>
        /// Records the pane under the pointer in hoverPane as a side effect and returns null when
        /// the point is outside every pane. The point is clamped into that pane's viewport before
        /// the targets are tried in priority order.
        /// </summary>
        internal override async Task<HitTarget> HitTestAsync(UiContext context, PointerInfo point)
        {
            ViewPane.Collection panes = await AsyncHelper.Run<ViewPane.Collection>(context, this.GetPanesAsync(context));
            this.hoverPane = panes.FindAt(point.X(), point.Y(), false, true, false);
            if (this.hoverPane == null)
                return null;

            point = Geometry.Clamp(this.hoverPane.Viewport(), point);
            HitTarget target;
            if (point.IsTouch())
            {
                // A touch selection drag in progress keeps its target first, so the drag is not
                // taken over by shapes or headers.
                if (await AsyncHelper.Run<bool>(context, this.touchSelectionTarget.HitTestAsync(context, point)) && this.TouchSelectionTarget.IsDragging())
                    return this.touchSelectionTarget;
                target = await AsyncHelper.Run<HitTarget>(context, this.ObjectSelection.HitTestAsync(context, this.hoverPane.LayerState(), point));
                if (target != null)
                    return target;
                if (await AsyncHelper.Run<bool>(context, this.touchColumnHeaderTarget.HitTestAsync(context, point)))
                    return this.touchColumnHeaderTarget;
                if (await AsyncHelper.Run<bool>(context, this.touchRowHeaderTarget.HitTestAsync(context, point)))
                    return this.touchRowHeaderTarget;
                if (await AsyncHelper.Run<bool>(context, this.touchOutlineTarget.HitTestAsync(context, point)))
                    return this.touchOutlineTarget;
                if (await AsyncHelper.Run<bool>(context, this.touchSelectionTarget.HitTestAsync(context, point)))
                    return this.touchSelectionTarget;
                // Touch input never gets null once a pane is found; it falls back to the cell
                // target. Touch has no corner target.
                return this.cellTarget;
            }

            // Pointer priority: objects, column header, row header, outline, corner, cell
            // selection; null when none of them hit.
            target = await AsyncHelper.Run<HitTarget>(context, this.ObjectSelection.HitTestAsync(context, this.hoverPane.LayerState(), point));
            if (target != null)
                return target;
            if (await AsyncHelper.Run<bool>(context, this.columnHeaderTarget.HitTestAsync(context, point)))
                return this.columnHeaderTarget;
            if (await AsyncHelper.Run<bool>(context, this.rowHeaderTarget.HitTestAsync(context, point)))
                return this.rowHeaderTarget;
            if (await AsyncHelper.Run<bool>(context, this.outlineTarget.HitTestAsync(context, point)))
                return this.outlineTarget;
            if (await AsyncHelper.Run<bool>(context, this.cornerTarget.HitTestAsync(context, point)))
                return this.cornerTarget;
            if (await AsyncHelper.Run<bool>(context, this.selectionTarget.HitTestAsync(context, point)))
                return this.selectionTarget;

            return null;
        }

        /// <summary>
        /// Entire rows or columns are returned unchanged; other rectangles are widened by
        /// RangeHelper to cover merged cells they touch.
        /// </summary>
        internal CellRect ExpandToMergedCells(CellRect cells)
        {
            bool entireRows = this.Sheet().IsEntireRows(cells);
            bool entireColumns = this.Sheet().IsEntireColumns(cells);
            if (!entireRows && !entireColumns)
            {
                cells = RangeHelper.ExpandToMergedCells(this.Worksheet, cells);
            }

            return cells;
        }

        /// <summary>
        /// If the active cell is fully visible in the active pane, it is returned with the
        /// entire-row and entire-column flags of the range selection. Otherwise the cell at the
        /// middle of the pane is used, held to at least the window's scroll row and column, and
        /// both flags are false. For example, origin 20 and width 400 give x = 220.
        /// </summary>
        internal override IRange GetAnchorRange(out bool entireRows, out bool entireColumns)
        {
            PaneCellLayout layout = this.ActivePane.Layout();
            IRange range = this.ActiveCell;
            if (layout.IsVisible(range, PaneCellLayout.Visibility.Full))
            {
                IRange selection = this.RangeSelection;
                entireRows = selection.IsEntireRows;
                entireColumns = selection.IsEntireColumns;
            }
            else
            {
                int x = layout.OriginX() + layout.Width() / 2;
                int y = layout.OriginY() + layout.Height() / 2;
                CellAddress address = layout.CellAtPixel(x, y);
                address.SetRow(Math.Max(this.WindowInfo.ScrollRow, address.Row()));
                address.SetColumn(Math.Max(this.WindowInfo.ScrollColumn, address.Column()));
                range = RangeHelper.GetCell(this.Worksheet, address);
                entireRows = entireColumns = false;
            }

            return range;
        }

        /// <summary>
        /// Returns the range of cells visible in the active pane at the requested visibility level.
        /// </summary>
        internal override IRange GetEdgeRange(PaneCellLayout.Visibility visibility)
        {
            PaneCellLayout layout = this.ActivePane.Layout();
            CellRect cells = default(CellRect);
            layout.GetVisibleCells(ref cells, visibility);
            return RangeHelper.GetRange(this.Worksheet, cells);
        }

        /// <summary>
        /// True for every column up to LastFrozenColumn when columns are frozen: with a last frozen
        /// column of 4, columns 0 to 4 pass. Always false without frozen columns.
        /// </summary>
        internal bool IsInFrozenColumns(int column)
        {
            return this.HasFrozenColumns && column <= this.LastFrozenColumn;
        }

        /// <summary>
        /// Row version of IsInFrozenColumns, based on LastFrozenRow.
        /// </summary>
        internal bool IsInFrozenRows(int row)
        {
            return this.HasFrozenRows && row <= this.LastFrozenRow;
        }

        /// <summary>
        /// A new size invalidates everything: layout, selection, panes and all shapes. It also
        /// cancels range selecting, refreshes the adjuster as extending, drops any gesture and
        /// object selection, and resets pane layouts and the selection target. The adjuster update
        /// runs before ResetSelectMode.
        /// </summary>
        internal override void Arrange(ArrangeContext context, PixelRect bounds)
        {
            base.Arrange(context, bounds);
            this.Dirty().Set(DirtyScope.Bounds);
            this.Invalidate(DirtyFlags.Layout | DirtyFlags.Selection | DirtyFlags.Panes);
            this.InvalidateShapes(LayoutParts.All, ShapeParts.All, ShapeChanges.All);
            this.Editing().SetRangeSelecting(false);
            this.UpdateSelectionAdjuster(true);
            this.ResetSelectMode();
            this.ObjectSelection.Reset();
            this.Panes.ResetLayout();
            this.SelectionTarget.Reset();
        }

        /// <summary>
        /// Adds the given flags and then cascades from the accumulated state: layout implies every
        /// drawing layer, selection implies highlight and overlay, shape layout implies outline. A
        /// layout flag still pending from an earlier call cascades again on each call.
        /// </summary>
        internal override void Invalidate(DirtyFlags flags)
        {
            DirtyTracker dirty = this.Dirty();
            dirty.Set(flags);
            if (dirty.IsLayoutDirty())
                dirty.Set(DirtyFlags.Cells | DirtyFlags.Highlight | DirtyFlags.Shapes | DirtyFlags.Outline | DirtyFlags.Headers | DirtyFlags.Overlay);
            if (dirty.IsSelectionDirty())
                dirty.Set(DirtyFlags.Highlight | DirtyFlags.Overlay);
            if (dirty.IsShapeLayoutDirty())
                dirty.Set(DirtyFlags.Outline);
        }

        /// <summary>
        /// Invalidates each pane's shape layer, then raises view-level flags depending on what that
        /// layer reports is affected.
        /// </summary>
        internal override void InvalidateShapes(LayoutParts layout, ShapeParts parts, ShapeChanges changes)
        {
            for (int i = 0; i < this.panes.Count; ++i)
            {
                ViewPane pane = this.panes[i];
                ShapeLayer shapes = pane.Shapes();
                shapes.Invalidate(layout, parts, changes);
                if (shapes.NeedsAdornerUpdate())
                    shapes.Adorners().Invalidate();
                if (shapes.AffectsCells())
                    this.Invalidate(DirtyFlags.Cells);
                if (shapes.AffectsShapes())
                    this.Invalidate(DirtyFlags.Shapes | DirtyFlags.Outline);
                if (shapes.AffectsOutline() && pane.LayerState().ColumnsChanged())
                    this.Invalidate(DirtyFlags.Shapes);
            }
        }

        /// <summary>
        /// Shape changes mark layout and scroll dirty and invalidate all shape layout with text
        /// parts.
        /// </summary>
        internal override void OnShapesChanged()
        {
            this.Invalidate(DirtyFlags.Layout | DirtyFlags.Scroll);
            this.InvalidateShapes(LayoutParts.All, ShapeParts.Text, ShapeChanges.None);
        }

        /// <summary>
        /// Row changes move shapes, so their position is invalidated; column changes are passed to
        /// the shape layer as outline changes. Either kind marks shapes dirty.
        /// </summary>
        internal override void OnOutlineChanged()
        {
            for (int i = 0; i < this.panes.Count; ++i)
            {
                ViewPane pane = this.panes[i];
                PaneLayer.State state = pane.LayerState();
                if (state.RowsChanged())
                {
                    pane.Shapes().Invalidate(ShapeParts.Position);
                    this.Invalidate(DirtyFlags.Shapes);
                }

                if (state.ColumnsChanged())
                {
                    pane.Shapes().Invalidate(ShapeChanges.Outline);
                    this.Invalidate(DirtyFlags.Shapes);
                }
            }
        }

        /// <summary>
        /// Drops the worksheet's scroll and outline caches so they are rebuilt on next use.
        /// </summary>
        internal override void ResetModelCaches()
        {
            WorksheetModel worksheet = this.ViewWorksheet;
            worksheet.ResetScrollCache(false);
            worksheet.ResetOutlineCache(false);
        }

        /// <summary>
        /// Skipped when formulas are displayed or there are no panes. One render target is created
        /// lazily, only for the first visible pane with invalid overflow, shared by later panes and
        /// disposed at the end. Panes whose overflow is still valid are only touched.
        /// </summary>
        internal override void UpdateTextOverflow()
        {
            int count = this.panes.Count;
            if (count > 0 && !this.WindowInfo.DisplayFormulas)
            {
                VisualLayer target = null;
                for (int i = 0; i < count; ++i)
                {
                    ViewPane pane = this.panes[i];
                    if (pane.VisibleRowCount() > 0 && pane.VisibleColumnCount() > 0)
                    {
                        PaneViewport viewport = pane.Viewport();
                        TextOverflow overflow = viewport.TextOverflow();
                        if (!overflow.IsValid())
                        {
                            if (target == null)
                                target = this.RenderSurface().CreateTarget();

                            if (viewport.UpdateTextOverflow(target))
                            {
                                viewport.Invalidator().Invalidate(LayoutParts.Cells);
                                this.Invalidate(DirtyFlags.Cells);
                            }
                        }
                        else
                            overflow.Touch();
                    }
                }

                if (target != null)
                    target.Dispose();
            }
        }

        /// <summary>
        /// Panes whose overflow is invalid, that have overflow entries and that show grid text get
        /// their cell layer invalidated.
        /// </summary>
        internal override void InvalidateTextOverflow()
        {
            for (int i = 0; i < this.panes.Count; ++i)
            {
                PaneViewport viewport = this.panes[i].Viewport();
                TextOverflow overflow = viewport.TextOverflow();
                if (!overflow.IsValid() && overflow.HasEntries() && viewport.ShowsGridText())
                {
                    viewport.Invalidator().Invalidate(LayoutParts.Cells);
                    this.Invalidate(DirtyFlags.Cells);
                }
            }
        }

        /// <summary>
        /// The changed rectangle is clipped to each viewport. If the clipped region affects
        /// overflow, the pane's cells are invalidated; otherwise, when rowsOnly is set, only the
        /// overflow rows in that span are invalidated. Panes with valid overflow are skipped.
        /// </summary>
        internal override void InvalidateCells(int firstRow, int firstColumn, int lastRow, int lastColumn, bool force, bool rowsOnly)
        {
            for (int i = 0; i < this.panes.Count; ++i)
            {
                PaneViewport viewport = this.panes[i].Viewport();
                TextOverflow overflow = viewport.TextOverflow();
                if (!overflow.IsValid())
                {
                    PaneCellLayout layout = viewport.OverflowLayout();
                    CellRect cells = new CellRect(firstRow, firstColumn, lastRow, lastColumn);
                    viewport.Clip().ClipRect(ref cells);
                    if (layout.InvalidateOverflow(overflow, cells.Row(), cells.Column(), cells.LastRow(), cells.LastColumn(), force))
                    {
                        viewport.Invalidator().Invalidate(LayoutParts.Cells);
                        this.Invalidate(DirtyFlags.Cells);
                    }
                    else if (rowsOnly)
                        layout.InvalidateOverflowRows(overflow, cells.Row(), cells.LastRow());
                }
            }
        }

        /// <summary>
        /// Stops at the first non-suspended pane whose overflow layout contains the point and
        /// reports an overflow hit; frozenRows then reports HasFrozenRows, and it stays false when
        /// nothing is hit.
        /// </summary>
        internal override bool ResetOverflowAt(int x, int y, out bool frozenRows)
        {
            bool found = false;
            frozenRows = false;
            for (int i = 0; i < this.panes.Count; ++i)
            {
                PaneViewport viewport = this.panes[i].Viewport();
                if (!viewport.Invalidator().IsSuspended())
                {
                    PaneCellLayout layout = viewport.OverflowLayout();
                    if (layout.HitTest(x, y, PaneCellLayout.Visibility.Partial))
                    {
                        MeasureContext context = this.AcquireMeasureContext();
                        try
                        {
                            if (layout.HitOverflow(context))
                            {
                                found = true;
                                frozenRows = this.HasFrozenRows;
                                break;
                            }
                        }
                        finally
                        {
                            this.ReleaseMeasureContext();
                        }
                    }
                }
            }

            // After a hit, every pane resets its overflow and is fully invalidated, not only the
            // pane that was hit.
            if (found)
            {
                for (int i = 0; i < this.panes.Count; ++i)
                {
                    PaneViewport viewport = this.panes[i].Viewport();
                    LayoutParts layout = LayoutParts.All;
                    ShapeParts parts = ShapeParts.Text;
                    ShapeChanges changes = ShapeChanges.None;
                    viewport.Invalidator().Invalidate(layout, parts, changes);
                    viewport.TextOverflow().Reset();
                }

                this.Invalidate(DirtyFlags.Cells | DirtyFlags.Highlight | DirtyFlags.Shapes | DirtyFlags.Outline | DirtyFlags.Headers | DirtyFlags.Overlay);
            }

            return found;
        }

        /// <summary>
        /// The input message is refreshed only when the editing state reports it showed the
        /// requested range.
        /// </summary>
        internal override async Task ShowRequestedRangeAsync(UiContext context)
        {
            if (await AsyncHelper.Run<bool>(context, this.Editing().ShowRequestedRangeAsync(context)))
            {
                this.UpdateInputMessage(true);
            }
        }

        internal override void HideInputMessage()
        {
            this.UpdateInputMessage(false);
        }

        /// <summary>
        /// Auto-scroll is suppressed while the change is applied and then set back to its previous
        /// value. A range-selector change first attaches its visual layer to the panes and the
        /// split bars.
        /// </summary>
        internal override async Task ApplyViewChangeAsync(UiContext context, ViewChange change, bool animate)
        {
            bool suppressAutoScroll = this.Input().SuppressAutoScroll;
            this.Input().SuppressAutoScroll = true;
            if (change.Kind() == ChangeKind.RangeSelector)
            {
                VisualLayer selector = change.Selector();
                this.Panes.AddUIElement(selector);
                this.SplitBars.Attach(selector);
            }

            await AsyncHelper.Run(context, this.Panes.ApplyChangeAsync(context, change, animate));
            this.SplitBars.Apply(change);
            this.Input().SuppressAutoScroll = suppressAutoScroll;
        }

        /// <summary>
        /// Finds the pane at the point and widens the hit cell through ExpandHitCell before
        /// building the range; returns null when no pane is found.
        /// </summary>
        internal override IRange GetRangeAt(int x, int y)
        {
            ViewPane pane = this.UpdatePanes().FindAt(x, y, true, false, true);
            if (pane != null)
            {
                PaneCellLayout layout = pane.Cells();
                PaneViewport viewport = pane.Viewport();
                int localX = viewport.ToLocalX(x);
                int localY = viewport.ToLocalY(y);
                CellAddress address = layout.CellAtPixel(x, y);
                CellRect cell = new CellRect(address.Row(), address.Column());
                pane.ExpandHitCell(this.SelectionTarget, ref cell, localX, localY);
                return RangeHelper.GetRange(this.Worksheet, cell);
            }

            return null;
        }

        /// <summary>
        /// Returns fractional row and column positions for the point in the pane selected by the
        /// flags. With the matching flags, headers map to -1 and outline areas to -2: the corner or
        /// a row header sets column to -1, and the corner or a column header sets row to -1.
        /// </summary>
        internal override void PointToCell(double x, double y, out double row, out double column, RangeLocationFlags flags)
        {
            ViewPane pane;
            bool hasHeaders;
            bool hasOutlines;
            this.ResolvePane(flags, out pane, out hasHeaders, out hasOutlines);
            MeasureContext context = this.AcquireMeasureContext();
            try
            {
                WorksheetModel worksheet = this.WorksheetImpl;
                PaneCellLayout layout = pane.Cells();
                PaneViewport viewport = pane.Viewport();
                int localX = viewport.ToLocalX((int)x);
                int localY = viewport.ToLocalY((int)y);
                int firstRow = layout.FirstRow();
                int firstColumn = layout.FirstColumn();
                row = context.PixelToRow(worksheet, firstRow, y - layout.OriginY() + layout.ScrollOffsetY());
                column = context.PixelToColumn(worksheet, firstColumn, x - layout.OriginX() + layout.ScrollOffsetX());
                if (hasHeaders)
                {
                    bool inRowHeader;
                    bool inColumnHeader;
                    bool inCorner;
                    pane.HitTestHeaders(this.SelectionTarget, localX, localY, out inRowHeader, out inColumnHeader, out inCorner);
                    if (inCorner | inRowHeader)
                        column = -1.0d;
                    if (inCorner | inColumnHeader)
                        row = -1.0d;
                }

                // Outline checks run after header checks and override them. For example, a left
                // outline button gives column -2 and row -1, and the outline corner gives -2 for
                // both.
                if (hasOutlines)
                {
                    bool inLeftOutline;
                    bool inLeftOutlineButton;
                    bool inTopOutline;
                    bool inTopOutlineButton;
                    bool inOutlineCorner;
                    pane.HitTestOutlines(localX, localY, out inLeftOutline, out inLeftOutlineButton, out inTopOutline, out inTopOutlineButton, out inOutlineCorner);
                    if (inOutlineCorner | inLeftOutline | inLeftOutlineButton)
                    {
                        column = -2.0d;
                    }
                    else if (inTopOutlineButton)
                    {
                        column = -1.0d;
                    }

                    if (inOutlineCorner | inTopOutline | inTopOutlineButton)
                    {
                        row = -2.0d;
                    }
                    else if (inLeftOutlineButton)
                    {
                        row = -1.0d;
                    }
                }
            }
            finally
            {
                this.ReleaseMeasureContext();
            }
        }

        /// <summary>
        /// Inverse of PointToCell. -1 and -2 are accepted as header and outline markers only when
        /// the matching flag is set; other values must be valid rows and columns. Asking for a
        /// header or outline the pane does not show throws InvalidOperationException.
        /// </summary>
        internal override void CellToPoint(double row, double column, out double x, out double y, RangeLocationFlags flags)
        {
            ViewPane pane;
            bool hasHeaders;
            bool hasOutlines;
            this.ResolvePane(flags, out pane, out hasHeaders, out hasOutlines);
            bool isColumnHeader = hasHeaders && row == -1d;
            bool isRowHeader = hasHeaders && column == -1d;
            bool isColumnOutline = hasOutlines && row == -2d;
            bool isRowOutline = hasOutlines && column == -2d;
            if (!isColumnHeader && !isColumnOutline)
                Validate.Row((int)row);
            if (!isRowHeader && !isRowOutline)
                Validate.Column((int)column);
            MeasureContext context = this.AcquireMeasureContext();
            try
            {
                WorksheetModel worksheet = this.WorksheetImpl;
                PaneCellLayout layout = pane.Cells();
                HeaderLayout headers = pane.Headers();
                OutlineLayout outlines = pane.Outlines();
                if (isColumnHeader)
                {
                    if (!headers.ShowsColumnHeader())
                    {
                        throw new InvalidOperationException("Column header must be visible.");
                    }

                    y = headers.ColumnHeaderY();
                }
                else if (isColumnOutline)
                {
                    if (!outlines.ShowsColumnOutline())
                    {
                        throw new InvalidOperationException("Column outline must be visible.");
                    }

                    y = outlines.ColumnOutlineY();
                }
                else
                {
                    int firstRow = layout.FirstRow();
                    y = context.RowToPixel(worksheet, firstRow, row) + layout.OriginY() + layout.ScrollOffsetY();
                }

                if (isRowHeader)
                {
                    if (!headers.ShowsRowHeader())
                    {
                        throw new InvalidOperationException("Row header must be visible.");
                    }

                    x = headers.RowHeaderX();
                }
                else if (isRowOutline)
                {
                    if (!outlines.ShowsRowOutline())
                    {
                        throw new InvalidOperationException("Row outline must be visible.");
                    }

                    x = outlines.RowOutlineX();
                }
                else
                {
                    int firstColumn = layout.FirstColumn();
                    x = context.ColumnToPixel(worksheet, firstColumn, column) + layout.OriginX() + layout.ScrollOffsetX();
                }
            }
            finally
            {
                this.ReleaseMeasureContext();
            }
        }

        /// <summary>
        /// Edits CurrentSelection for one selection step. Both rectangles are normalized and
        /// clipped to the sheet, and each mode widens them to merged cells. A Secondary step
        /// returns false without changing the state when the target range is locked, though the
        /// mode and flags are already set by then. Returns whether anything changed.
        /// </summary>
        internal async Task<bool> SelectAsync(UiContext context, CellRect from, CellRect to, SelectMode mode, SelectFlags flags, RevealMode reveal)
        {
            this.selectMode = mode;
            this.selectFlags = flags & ~SelectFlags.Secondary;
            bool secondary = (flags & SelectFlags.Secondary) != 0;

            from.Normalize();
            to.Normalize();
            from = this.Sheet().ClipToSheet(from);
            to = this.Sheet().ClipToSheet(to);
            bool changed;

            switch (mode)
            {
                // Add always counts as a change: it appends the area and makes its last index
                // active.
                case SelectMode.Add:
                    from = this.ExpandToMergedCells(from);
                    if (secondary && this.WorksheetImpl.IsLockedRange(from.Row(), from.Column(), from.LastRow(), from.LastColumn()))
                    {
                        return false;
                    }
                    to = this.ExpandToMergedCells(to);
                    this.CurrentSelection.AddArea(from);
                    this.CurrentSelection.SetActiveCell(to);
                    this.CurrentSelection.SetActiveAreaIndex(this.CurrentSelection.AreaCount() - 1);
                    changed = true;
                    break;
                // Replace, and any unknown mode, report a change only if the single area or the
                // active cell actually differs.
                case SelectMode.Replace:
                default:
                    from = this.ExpandToMergedCells(from);
                    if (secondary && this.WorksheetImpl.IsLockedRange(from.Row(), from.Column(), from.LastRow(), from.LastColumn()))
                    {
                        return false;
                    }
                    to = this.ExpandToMergedCells(to);
                    changed = this.CurrentSelection.SetSingleArea(from);
                    changed |= this.CurrentSelection.SetActiveCell(to);
                    this.CurrentSelection.SetActiveAreaIndex(0);
                    break;
                // Extend grows the rectangle to include the in-progress active cell: a target of
                // (5,5) with the active cell at (2,2) becomes (2,2) to (5,5).
                case SelectMode.Extend:
                    from.Union(this.SelectedActiveCell);
                    from = this.ExpandToMergedCells(from);
                    if (secondary && this.WorksheetImpl.IsLockedRange(from.Row(), from.Column(), from.LastRow(), from.LastColumn()))
                    {
                        return false;
                    }
                    changed = this.CurrentSelection.ExtendActiveArea(from);
                    break;
                // ExtendLast joins the target to the last area, not to the active one, and
                // replaces the active area with the result.
                case SelectMode.ExtendLast:
                    from.Union(this.SelectedAreas.Last());
                    from = this.ExpandToMergedCells(from);
                    if (secondary && this.WorksheetImpl.IsLockedRange(from.Row(), from.Column(), from.LastRow(), from.LastColumn()))
                    {
                        return false;
                    }
                    changed = this.CurrentSelection.SetActiveArea(from);
                    break;
                case SelectMode.MoveActiveCell:
                    to = this.ExpandToMergedCells(to);
                    if (secondary && this.WorksheetImpl.IsLockedRange(to.Row(), to.Column(), to.LastRow(), to.LastColumn()))
                    {
                        return false;
                    }
                    changed = this.CurrentSelection.SetActiveCell(to);
                    break;
            }

            // Moving the selection anchor also counts as a change.
            changed |= this.SelectionAnchor.Update(true);
            bool revealChange = changed && this.RevealOnChange;
            bool revealAlways = this.RevealAlways;
            bool revealFromStart = this.RevealFromStart;
            if (revealChange | revealAlways | revealFromStart)
            {
                int row = to.Row();
                int column = to.Column();
                // For extends over entire rows or columns with no row or column limit, the
                // revealed row or column stays at the active cell, so growing a whole-column
                // selection does not scroll down to the target row.
                if (mode == SelectMode.Extend || mode == SelectMode.ExtendLast)
                {
                    bool entireRows = !this.Sheet().HasRowLimit() && this.Sheet().IsEntireRows(from);
                    bool entireColumns = !this.Sheet().HasColumnLimit() && this.Sheet().IsEntireColumns(from);
                    if (entireRows)
                    {
                        row = this.CurrentSelection.ActiveCell().Row();
                    }
                    if (entireColumns)
                    {
                        column = this.CurrentSelection.ActiveCell().Column();
                    }
                }

                // RevealFromStart first shows the bottom-right of the selected rectangle, then the
                // target cell.
                if (revealFromStart)
                {
                    await AsyncHelper.Run(context, this.RevealAsync(context, from.LastRow(), from.LastColumn(), RevealMode.None));
                }

                await AsyncHelper.Run(context, this.RevealAsync(context, row, column, RevealMode.None));
            }

            // Follow-up work such as events, repaint and input message happens only when something
            // changed.
            if (changed)
            {
                await AsyncHelper.Run(context, this.CompleteSelectionAsync(context, reveal));
            }

            return changed;
        }

        /// <summary>
        /// Refreshes first so the selection state is current, then splits the range into its areas.
        /// </summary>
        internal Task SelectRangeAsync(UiContext context, IRange range, SelectMode mode, bool silent)
        {
            this.Refresh(null);
            AreaList areas = new AreaList(1);
            RangeHelper.AddAreas(range, areas);
            return AsyncHelper.Run(context, this.SelectAreasAsync(context, areas, mode, silent));
        }

        /// <summary>
        /// An empty list returns at once without finishing the selection. For Replace, the first
        /// area replaces and the rest are added. Only the last area reveals: three Replace areas
        /// give Replace, then Add, then Add with RevealFromStart and EnsureVisible. The result is
        /// written back once, by FinishSelectionAsync.
        /// </summary>
        private async Task SelectAreasAsync(UiContext context, AreaList areas, SelectMode mode, bool silent)
        {
            bool replacing = mode == SelectMode.Replace;
            int count = areas.Count();
            if (count <= 0)
                return;

            for (int index = 0; index < count; ++index)
            {
                CellRect area = areas.Get(index);
                bool first = index == 0;
                bool last = index == count - 1;
                if (replacing && !first)
                    mode = SelectMode.Add;
                SelectFlags flags;
                RevealMode reveal;
                if (last)
                {
                    if (mode == SelectMode.Replace || mode == SelectMode.Add)
                        flags = SelectFlags.RevealFromStart;
                    else
                        flags = SelectFlags.RevealAlways;
                    reveal = RevealMode.EnsureVisible;
                }
                else
                {
                    flags = SelectFlags.None;
                    reveal = RevealMode.None;
                }

                await AsyncHelper.Run<bool>(context, this.SelectAsync(context, area, mode, flags, reveal));
            }

            await AsyncHelper.Run(context, this.FinishSelectionAsync(context, silent));
        }

        /// <summary>
        /// The active cell becomes the top-left cell of the given rectangle.
        /// </summary>
        internal Task<bool> SelectAsync(UiContext context, CellRect cells, SelectMode mode, SelectFlags flags, RevealMode reveal)
        {
            return AsyncHelper.Run<bool>(context, this.SelectAsync(context, cells, new CellRect(cells.Row(), cells.Column()), mode, flags, reveal));
        }

        internal Task RevealActiveCellAsync(UiContext context, RevealMode mode)
        {
            return AsyncHelper.Run(context, this.RevealAsync(context, this.ActiveCell, mode));
        }

        internal Task RevealAsync(UiContext context, IRange range, RevealMode mode)
        {
            return AsyncHelper.Run(context, this.RevealAsync(context, range.Row, range.Column, mode));
        }

        /// <summary>
        /// Does nothing while a cell is being edited. Scrolls the pane that holds the cell: a row
        /// above the first visible one scrolls back by the difference (first row 10, target 7
        /// scrolls back 3); a row below the last visible one scrolls forward by the scroll row
        /// needed minus the current first row, and only when that is positive. Columns follow the
        /// same steps.
        /// </summary>
        internal async Task RevealAsync(UiContext context, int row, int column, RevealMode mode)
        {
            if (((CellEditingHost)this.Editor()).IsEditingCell())
                return;

            bool scrolled = false;
            bool suppressed = this.ScrollState().IsSuppressed();
            this.ScrollState().SetSuppressed(false);
            try
            {
                ViewPane pane = this.UpdatePanes().FindForCell(row, column, PaneLookup.Active, true);
                PaneCellLayout layout = pane.Cells();
                int firstRow = layout.FirstVisibleRow();
                // A first visible row of -1 means the pane shows no rows; scrolling is made
                // possible first and the layout is read again.
                if (firstRow == -1)
                {
                    scrolled |= await AsyncHelper.Run<bool>(context, this.Navigator().EnsureScrollableAsync(context, true, ScrollStep.Back, true, 1));
                    layout = pane.Cells();
                    firstRow = layout.FirstVisibleRow();
                }

                if (row < firstRow)
                {
                    int delta = firstRow - row;
                    scrolled |= await AsyncHelper.Run<bool>(context, this.ScrollState().ScrollAsync(context, true, ScrollStep.Back, false, delta, true));
                }
                else if (row > layout.LastVisibleRow())
                {
                    MeasureContext measure = this.AcquireMeasureContext();
                    try
                    {
                        int delta = layout.ScrollRowFor(measure, row) - firstRow;
                        if (delta > 0)
                            scrolled |= await AsyncHelper.Run<bool>(context, this.ScrollState().ScrollAsync(context, true, ScrollStep.Forward, false, delta, true));
                    }
                    finally
                    {
                        this.ReleaseMeasureContext();
                    }
                }

                int firstColumn = layout.FirstVisibleColumn();
                if (firstColumn == -1)
                {
                    scrolled |= await AsyncHelper.Run<bool>(context, this.Navigator().EnsureScrollableAsync(context, false, ScrollStep.Back, true, 1));
                    layout = pane.Cells();
                    firstColumn = layout.FirstVisibleColumn();
                }

                if (column < firstColumn)
                {
                    int delta = firstColumn - column;
                    scrolled |= await AsyncHelper.Run<bool>(context, this.ScrollState().ScrollAsync(context, false, ScrollStep.Back, false, delta, true));
                }
                else if (column > layout.LastVisibleColumn())
                {
                    MeasureContext measure = this.AcquireMeasureContext();
                    try
                    {
                        int delta = layout.ScrollColumnFor(measure, column) - firstColumn;
                        if (delta > 0)
                            scrolled |= await AsyncHelper.Run<bool>(context, this.ScrollState().ScrollAsync(context, false, ScrollStep.Forward, false, delta, true));
                    }
                    finally
                    {
                        this.ReleaseMeasureContext();
                    }
                }
            }
            finally
            {
                // Suppression is restored in finally, and an update is requested only when some
                // scroll took place.
                this.ScrollState().SetSuppressed(suppressed);
            }

            if (scrolled)
                this.RequestUpdate(mode);
        }

        /// <summary>
        /// Reveals the shape's top-left and then its bottom-right cell. When the shape straddles
        /// the frozen boundary, the far edge is pulled to the first unfrozen row or column: with
        /// the last frozen row 4 and a shape over rows 2 to 20, row 5 is revealed.
        /// </summary>
        internal async Task RevealAsync(UiContext context, IShape shape, RevealMode mode)
        {
            IRange topLeft = shape.TopLeftCell;
            IRange bottomRight = shape.BottomRightCell;
            int top = topLeft.Row;
            int left = topLeft.Column;
            int bottom = bottomRight.Row;
            int right = bottomRight.Column;
            if (this.HasFrozenRows)
            {
                int lastFrozenRow = this.LastFrozenRow;
                if (top <= lastFrozenRow && bottom > lastFrozenRow)
                    bottom = lastFrozenRow + 1;
            }

            if (this.HasFrozenColumns)
            {
                int lastFrozenColumn = this.LastFrozenColumn;
                if (left <= lastFrozenColumn && right > lastFrozenColumn)
                    right = lastFrozenColumn + 1;
            }

            await AsyncHelper.Run(context, this.RevealAsync(context, top, left, mode));
            await AsyncHelper.Run(context, this.RevealAsync(context, bottom, right, mode));
        }

        /// <summary>
        /// The adjuster is updated as extending only in Replace mode. Then the change event is
        /// raised, highlight, outline and overlay are repainted, and the input message is
        /// refreshed.
        /// </summary>
        internal async Task CompleteSelectionAsync(UiContext context, RevealMode mode)
        {
            this.UpdateSelectionAdjuster(this.selectMode == SelectMode.Replace);
            await AsyncHelper.Run(context, this.Input().RaiseSelectionChangedAsync(context));
            this.RequestUpdate(mode, DirtyFlags.Highlight | DirtyFlags.Outline | DirtyFlags.Overlay);
            this.UpdateInputMessage(true);
        }

        private IRange UsedRange
        {
            get { return this.Worksheet.UsedRange; }
        }

        /// <summary>
        /// The Conditional attribute keeps calls to this method only in DEBUG builds; it finds the
        /// longest row header length over panes that show row headers.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG")]
        private void CheckRowHeaderLength()
        {
            int maxLength = 0;
            for (int i = 0; i < this.panes.Count; ++i)
            {
                ViewPane pane = this.panes[i];
                if (pane.Headers().ShowsRowHeader())
                {
                    int length = pane.Cells().RowHeaderLength();
                    if (length > maxLength)
                        maxLength = length;
                }
            }
        }

        /// <summary>
        /// The write lock is taken lazily, at most once, and only when a shape layout or the row
        /// header length needs changing. With a null context (the synchronous call from
        /// UpdatePanes) it runs without locking. The lock is released in finally only if it was
        /// taken.
        /// </summary>
        private async Task UpdateLayoutAsync(UiContext context)
        {
            bool locked = false;
            try
            {
                int maxLength = 0;
                for (int i = 0; i < this.panes.Count; ++i)
                {
                    ViewPane pane = this.panes[i];
                    if (!pane.Headers().ShowsRowHeader())
                        continue;

                    if (pane.Shapes().NeedsLayout())
                    {
                        if (!locked && context != null)
                        {
                            await AsyncHelper.Run(context, context.EnterAsync(UiContext.LockMode.Write));
                            locked = true;
                        }

                        pane.UpdateLayout();
                    }

                    int length = pane.Cells().RowHeaderLength();
                    if (length > maxLength)
                        maxLength = length;
                }

                if (maxLength != this.rowHeaderLength)
                {
                    if (!locked && context != null)
                    {
                        await AsyncHelper.Run(context, context.EnterAsync(UiContext.LockMode.Write));
                        locked = true;
                    }

                    this.SetRowHeaderLength(maxLength);
                }
            }
            finally
            {
                if (locked)
                {
                    await AsyncHelper.Run(context, context.ExitAsync());
                }
            }
        }

        /// <summary>
        /// Stores the length in the view and the window. Only when the resulting header width
        /// differs from the current one does it mark layout dirty, invalidate all pane shapes and
        /// adorners, reset row header caches and rebuild the panes. A length change that keeps the
        /// same width therefore skips the relayout.
        /// </summary>
        private void SetRowHeaderLength(int length)
        {
            this.rowHeaderLength = length;
            ((WorksheetModel.Window)this.WindowInfo).SetRowHeaderLength(length);
            MeasureContext context = this.AcquireMeasureContext();
            try
            {
                if (this.rowHeaderWidth != context.RowHeaderWidth(length))
                {
                    this.Dirty().Set(DirtyFlags.Layout);
                    for (int i = 0; i < this.panes.Count; ++i)
                    {
                        ViewPane pane = this.panes[i];
                        ShapeLayer shapes = pane.Shapes();
                        LayoutParts layout = LayoutParts.All;
                        ShapeParts parts = ShapeParts.Text;
                        ShapeChanges changes = ShapeChanges.None;
                        shapes.Invalidate(layout, parts, changes);
                        shapes.Adorners().Invalidate();
                        pane.Cells().RowHeaderCache().Reset();
                    }

                    this.UpdatePanes();
                }
            }
            finally
            {
                this.ReleaseMeasureContext();
            }
        }

        /// <summary>
        /// The low two bits of the flags pick pane index 0 to 3. An index past the current pane
        /// count throws ArgumentOutOfRangeException, for example index 2 with a single pane.
        /// </summary>
        private void ResolvePane(RangeLocationFlags flags, out ViewPane pane, out bool hasHeaders, out bool hasOutlines)
        {
            int index = (int)flags & 3;
            ViewPane.Collection panes = this.UpdatePanes();
            if (index < 0 || index >= panes.Count)
                throw new ArgumentOutOfRangeException("Invalid pane index.");
            pane = panes[index];
            pane.Layout();
            hasHeaders = (flags & RangeLocationFlags.Headers) != 0;
            hasOutlines = (flags & RangeLocationFlags.Outlines) != 0;
        }

        /// <summary>
        /// Does nothing without an adjuster. The adjuster is remote when this view's owner is not
        /// the focused view, and it is highlighted when local but not the active editing view.
        /// Multi-cell areas for which the range reports MergeCells and MergeCellsDefined shrink to
        /// their top-left cell before being handed over, so a merged B2:C3 becomes B2.
        /// </summary>
        private void UpdateSelectionAdjuster(bool extending)
        {
            if (this.HasSelectionAdjuster)
            {
                bool sameView = object.ReferenceEquals(base.ParentView(), this.Editing().ActiveView());
                bool remote = !object.ReferenceEquals(this.OwnerView(), this.Editing().FocusedView());
                this.Adjuster.SetRemote(remote);
                if (!remote && !sameView)
                    this.Adjuster.SetHighlight(true);
                if (extending)
                {
                    this.Adjuster.SetAnchorFixed(remote);
                    this.Adjuster.SetExtending(remote);
                }

                AreaList areas = this.AdjusterSelection.Areas();
                AreaList adjusted = new AreaList(areas.Count());
                for (int i = 0; i < areas.Count(); ++i)
                {
                    CellRect area = areas.Get(i);
                    if (!area.IsSingleCell())
                    {
                        IRange range = RangeHelper.GetRange(this.Worksheet, area);
                        if (range.MergeCells && range.MergeCellsDefined)
                        {
                            area.Set(area.Row(), area.Column(), area.Row(), area.Column());
                        }
                    }

                    adjusted.Add(area);
                }

                this.Adjuster.SetAreas(adjusted);
            }
        }

        IWorksheet SelectionAdjuster.ITarget.Worksheet
        {
            get { return this.Worksheet; }
        }

        /// <summary>
        /// No effect without an adjuster. Otherwise the adjuster state is reset so it will be
        /// seeded again, and highlight and overlay are repainted.
        /// </summary>
        void SelectionAdjuster.ITarget.ClearAdjuster()
        {
            if (this.HasSelectionAdjuster)
            {
                this.selectionAdjuster = null;
                this.AdjusterSelection.Reset();
                this.RequestUpdate(RevealMode.Refresh, DirtyFlags.Highlight | DirtyFlags.Overlay);
            }
        }

        /// <summary>
        /// Passing the adjuster that is already attached changes nothing. Switching resets the
        /// adjuster state, so RefreshAdjusterSelection seeds it again from the active cell.
        /// </summary>
        void SelectionAdjuster.ITarget.SetAdjuster(SelectionAdjuster adjuster)
        {
            if (!object.ReferenceEquals(this.selectionAdjuster, adjuster))
            {
                this.selectionAdjuster = adjuster;
                this.AdjusterSelection.Reset();
                this.RequestUpdate(RevealMode.Refresh, DirtyFlags.Highlight | DirtyFlags.Overlay);
            }
        }

        /// <summary>
        /// Moves the current selection to the hovered pane and applies it without notification, so
        /// no confirmation is asked and the default state is reloaded when the pane changes.
        /// </summary>
        Task IPaneHost.ApplyActivePaneSelectionAsync(UiContext context)
        {
            SelectionState state = this.CurrentSelection;
            state.SetPaneIndex(this.HoverPane.Index());
            return this.ApplySelectionAsync(context, state, false);
        }

        Task IPaneHost.CapturePaneAtAsync(UiContext context, PointerInfo point)
        {
            return this.CapturePaneAtAsync(context, point);
        }

        /// <summary>
        /// Host auto-scroll always considers both directions.
        /// </summary>
        Task IPaneHost.AutoScrollAsync(UiContext context, PointerInfo point)
        {
            return AsyncHelper.Run(context, this.AutoScrollAsync(context, point, true, true));
        }

        Task<Tuple<PaneLayer, ViewPane>> IPaneHost.FindShapeLayerAsync(UiContext context, VisualLayer target, IShape shape, bool create)
        {
            return AsyncHelper.Run<Tuple<PaneLayer, ViewPane>>(context, this.UpdatePanes().FindShapeLayerAsync(context, target, shape, create));
        }

        void IPaneHost.ReleasePane()
        {
            this.ReleasePane();
        }

        MeasureContext IPaneHost.AcquireMeasureContext()
        {
            return this.AcquireMeasureContext();
        }

        void IPaneHost.ReleaseMeasureContext()
        {
            this.ReleaseMeasureContext();
        }

        /// <summary>
        /// Pane index -1 means the active pane. Comments anchor to the active cell's merge area
        /// with a comment-specific offset; other shapes anchor to their top-left cell. The
        /// rectangle spans the anchor's columns but only the height of its first row.
        /// </summary>
        PixelRect IPaneHost.GetShapeAnchorRect(IShape shape, int paneIndex, bool unscrolled, out int anchorOffset)
        {
            MeasureContext context = this.AcquireMeasureContext();
            try
            {
                WorksheetModel worksheet = this.WorksheetImpl;
                ViewPane pane;
                if (paneIndex != -1)
                    pane = this.UpdatePanes()[paneIndex];
                else
                    pane = this.ActivePane;
                ShapeKind kind = ShapeHelper.GetKind(shape);
                PaneCellLayout layout = pane.Cells();
                IRange anchor;
                if (kind == ShapeKind.Comment)
                {
                    IRange activeCell = this.ActiveCell;
                    anchor = activeCell.MergeArea;
                    anchorOffset = worksheet.GetAnchorOffset(context, activeCell.Row, activeCell.Column, true);
                }
                else
                {
                    anchor = shape.TopLeftCell;
                    anchorOffset = worksheet.GetAnchorOffset(context, anchor.Row, anchor.Column, false);
                }

                int row = anchor.Row;
                int column = anchor.Column;
                int lastColumn = column + anchor.ColumnCount - 1;
                int firstRow = unscrolled ? layout.UnscrolledFirstRow() : layout.FirstRow();
                int firstColumn = unscrolled ? layout.UnscrolledFirstColumn() : layout.FirstColumn();
                double left = context.ColumnToPixel(worksheet, firstColumn, (double)column) + (unscrolled ? layout.OriginX() : layout.UnscrolledOriginX());
                double right = left + worksheet.ColumnsWidth(context, column, lastColumn);
                // A comment anchor is trimmed so its right edge plus offset stays inside the pane:
                // extent 500, right 480 and offset 40 give an overflow of 20, so right becomes
                // 460.
                if (kind == ShapeKind.Comment)
                {
                    double overflow = right + anchorOffset - (unscrolled ? layout.UnscrolledExtentX() : layout.ExtentX());
                    if (overflow > 0d)
                        right -= overflow;
                }

                double top = context.RowToPixel(worksheet, firstRow, (double)row) + (unscrolled ? layout.OriginY() : layout.UnscrolledOriginY());
                double bottom = top + worksheet.RowHeight(context, row);
                return new PixelRect((int)left, (int)top, (int)(right - left), (int)(bottom - top));
            }
            finally
            {
                this.ReleaseMeasureContext();
            }
        }

        /// <summary>
        /// Pane index -1 means the active pane; coordinates are converted from that pane's viewport
        /// to view coordinates.
        /// </summary>
        void IPaneHost.ToViewCoordinates(PaneLayer layer, int paneIndex, ref int x, ref int y)
        {
            ViewPane pane;
            if (paneIndex != -1)
                pane = this.UpdatePanes()[paneIndex];
            else
                pane = this.ActivePane;
            PaneViewport viewport = pane.Viewport();
            x = viewport.ToViewX(x);
            y = viewport.ToViewY(y);
        }

        /// <summary>
        /// Converts each shape's position and size in points to fractional rows and columns, then
        /// to pixels relative to the active pane's first row and column, and finally shifts them by
        /// the pane layer origin. The edge variables are rewritten through ref on every pass.
        /// </summary>
        List<ShapeBounds> IPaneHost.GetShapeBounds(IShapeRange shapes)
        {
            List<ShapeBounds> result = new List<ShapeBounds>(shapes.Count);
            MeasureContext context = this.AcquireMeasureContext();
            int top = 0;
            int bottom = 0;
            int left = 0;
            int right = 0;
            try
            {
                WorksheetModel worksheet = this.WorksheetImpl;
                WorksheetModel.Window window = (WorksheetModel.Window)this.WindowInfo;
                ViewPane pane = this.ActivePane;
                PaneCellLayout layout = pane.Cells();
                PaneLayer.State origin = pane.LayerState();
                int firstRow = layout.FirstRow();
                int firstColumn = layout.FirstColumn();
                for (int index = 0; index < shapes.Count; ++index)
                {
                    ShapeImpl shape = shapes[index] as ShapeImpl;
                    double topPoints = shape.GetTop();
                    double heightPoints = shape.GetHeight();
                    double leftPoints = shape.GetLeft();
                    double widthPoints = shape.GetWidth();
                    double topRow = window.PointsToRow(topPoints);
                    double bottomRow = window.PointsToRow(topPoints + heightPoints);
                    double leftColumn = window.PointsToColumn(leftPoints);
                    double rightColumn = window.PointsToColumn(leftPoints + widthPoints);
                    context.RowSpanToPixels(worksheet, firstRow, topRow, bottomRow, ref top, ref bottom);
                    context.ColumnSpanToPixels(worksheet, firstColumn, leftColumn, rightColumn, ref left, ref right);
                    top += origin.OriginY();
                    bottom += origin.OriginY();
                    left += origin.OriginX();
                    right += origin.OriginX();
                    result.Add(new ShapeBounds(shape, left, top, right, bottom));
                }

                return result;
            }
            finally
            {
                this.ReleaseMeasureContext();
            }
        }

        IShapeRange IPaneHost.ShapeSelection
        {
            get { return this.ShapeSelection; }
        }

        IShapes IPaneHost.Shapes
        {
            get { return this.Worksheet.Shapes; }
        }

        PaneLayer IPaneHost.GetPaneLayer(UiContext context, int index)
        {
            return this.Panes.GetLayer(index);
        }

        /// <summary>
        /// Returns false at the first shape that cannot move; an empty list gives true.
        /// </summary>
        private bool CanMoveAll(List<IShape> shapes)
        {
            for (int index = 0; index < shapes.Count; ++index)
            {
                if (!ShapeHelper.CanMove(shapes[index]))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Refuses a single chart with protected formatting and shapes in a locked group. The
        /// bounds list is read in step with the shapes by index. Moved edges are computed from
        /// pixel deltas; edges with a zero delta keep their stored point position. The result is
        /// the value returned by the last shape's SetBounds.
        /// </summary>
        bool IPaneHost.MoveShapes(IShapeRange shapes, List<ShapeBounds> boundsList, int deltaLeft, int deltaTop, int deltaRight, int deltaBottom, ShapeDragOptions options)
        {
            bool result = false;
            if (shapes.Count == 1 && shapes[0].HasChart && shapes[0].Chart.ProtectFormatting)
            {
                return false;
            }

            ShapeGroupInfo group = (shapes as ShapeRangeImpl).GetGroupInfo();
            if (group != null && group.IsLocked())
            {
                return false;
            }

            MeasureContext context = this.AcquireMeasureContext();
            try
            {
                WorksheetModel worksheet = this.WorksheetImpl;
                WorksheetModel.Window window = (WorksheetModel.Window)this.WindowInfo;
                ViewPane pane = this.ActivePane;
                PaneCellLayout layout = pane.Cells();
                PaneLayer.State origin = pane.LayerState();
                bool isMove = options.IsMove();
                int firstRow = layout.FirstRow();
                int firstColumn = layout.FirstColumn();
                // For moves, the deltas are limited so that no shape goes above or left of the
                // first scrollable row or column, measured back from the pane origin across rows
                // and columns scrolled out of view.
                if (isMove)
                {
                    int minTop = origin.OriginY();
                    if (firstRow > 0)
                    {
                        int minRow = this.Sheet().MinScrollRow();
                        int hiddenHeight = worksheet.RowsHeight(context, minRow, firstRow - 1);
                        minTop -= hiddenHeight;
                    }

                    int minLeft = origin.OriginX();
                    if (firstColumn > 0)
                    {
                        int minColumn = this.Sheet().MinScrollColumn();
                        int hiddenWidth = worksheet.ColumnsWidth(context, minColumn, firstColumn - 1);
                        minLeft -= hiddenWidth;
                    }

                    for (int index = 0; index < shapes.Count; ++index)
                    {
                        ShapeBounds bounds = boundsList[index];
                        int top = bounds.Top() + deltaTop;
                        if (top < minTop)
                        {
                            int shift = minTop - top;
                            // Opposite edges share the correction so the shape keeps its size.
                            // With minTop 0, a top of 10 and deltaTop -30, the shift is 20, so
                            // both deltas become -10. Later shapes are checked against the updated
                            // deltas.
                            deltaTop = deltaBottom = Math.Max(deltaTop, deltaTop + shift);
                        }

                        int left = bounds.Left() + deltaLeft;
                        if (left < minLeft)
                        {
                            int shift = minLeft - left;
                            deltaLeft = deltaRight = Math.Max(deltaLeft, deltaLeft + shift);
                        }
                    }
                }

                for (int index = 0; index < shapes.Count; ++index)
                {
                    ShapeImpl shape = shapes[index] as ShapeImpl;
                    ShapeBounds bounds = boundsList[index];
                    bool flippable = ShapeHelper.IsFlippable((IShape)shape);
                    double top = deltaTop == 0 ? window.PointsToRow(bounds.TopPoints()) : context.PixelToRow(worksheet, firstRow, (double)(bounds.Top() + deltaTop - origin.OriginY()));
                    double bottom = deltaBottom == 0 ? window.PointsToRow(bounds.BottomPoints()) : context.PixelToRow(worksheet, firstRow, (double)(bounds.Bottom() + deltaBottom - origin.OriginY()));
                    bool flipVertical = bounds.FlipVertical();
                    // If a resize drags an edge past its opposite edge, the edges are swapped, and
                    // flippable shapes toggle their flip.
                    if (bottom < top)
                    {
                        if (flippable)
                            flipVertical = !flipVertical;
                        double swap = top;
                        top = bottom;
                        bottom = swap;
                    }

                    double topPoints = window.RowToPoints(top);
                    double heightPoints = window.RowToPoints(bottom) - topPoints;
                    double left = deltaLeft == 0 ? window.PointsToColumn(bounds.LeftPoints()) : context.PixelToColumn(worksheet, firstColumn, (double)(bounds.Left() + deltaLeft - origin.OriginX()));
                    double right = deltaRight == 0 ? window.PointsToColumn(bounds.RightPoints()) : context.PixelToColumn(worksheet, firstColumn, (double)(bounds.Right() + deltaRight - origin.OriginX()));
                    bool flipHorizontal = bounds.FlipHorizontal();
                    if (right < left)
                    {
                        if (flippable)
                            flipHorizontal = !flipHorizontal;
                        double swap = left;
                        left = right;
                        right = swap;
                    }

                    double leftPoints = window.ColumnToPoints(left);
                    double widthPoints = window.ColumnToPoints(right) - leftPoints;
                    // The last argument is true for resizes and false for moves.
                    result = shape.SetBounds(leftPoints, topPoints, widthPoints, heightPoints, false, flipHorizontal, flipVertical, !options.IsMove());
                }
            }
            finally
            {
                this.ReleaseMeasureContext();
            }

            return result;
        }

        void IPaneHost.SelectShapes(IShapeRange shapes)
        {
            // Shape selection is written straight to the window model, without confirmation or
            // notification.
            this.WindowModel.SelectShapes((ShapeRangeImpl)shapes);
        }

        Task IPaneHost.RevealShapeAsync(UiContext context, IShape shape)
        {
            // Shapes are revealed without a refresh mode, through the same logic as RevealAsync.
            return AsyncHelper.Run(context, this.RevealAsync(context, shape, RevealMode.None));
        }

        /// <summary>
        /// Clamps the point into the hovered pane's viewport, as HitTestAsync does.
        /// </summary>
        PointerInfo IPaneHost.ClampToPane(PointerInfo point)
        {
            return Geometry.Clamp(this.HoverPane.Viewport(), point);
        }

        Task IPaneHost.CompleteSelectionAsync(UiContext context, RevealMode mode)
        {
            return this.CompleteSelectionAsync(context, mode);
        }

        bool IPaneHost.CanHandlePointer(PointerInfo point)
        {
            return this.CanHandlePointer(point);
        }
    }
}
