/*
 * Turns mouse input over the cell grid into selection, hover and hyperlink behaviour. On hover it
 * tracks the comment and hyperlink under the pointer. A press picks single, extend or toggle
 * selection and builds the starting block, and a double-click starts editing instead. Drags and
 * timer ticks extend the selection through ExtendSelectionAsync, with auto-scroll. A release or a
 * cancel ends tracking, clears the shared state and may follow the hovered hyperlink. The nested
 * header handler reuses this flow for row and column headers: it selects whole rows or columns,
 * or, when the header reports a drag mode, waits for a 5-unit drag before moving the anchor.
 */
using SpreadsheetGear.Shapes.Advanced;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using SpreadsheetGear;
using SpreadsheetGear.Shapes.Internal;

internal abstract partial class CellSelectionHandler : CellHandler
{
  /// <summary>
  /// Cell where the press happened; during a drag it is moved to each new cell reached, so repeated
  /// moves within one cell do nothing.
  /// </summary>
  protected CellPosition anchorCell;
  /// <summary>
  /// Block built at mouse down; later checks on whether it covers whole rows, whole columns or the
  /// whole sheet decide scrolling and drag shape.
  /// </summary>
  protected CellBlock block;
  /// <summary>
  /// Block sent to the selection while dragging; it starts at the current cell and is stretched to
  /// the rows or columns of block when block spans them entirely.
  /// </summary>
  protected CellBlock dragBlock;
  protected IHyperlink hyperlink;
  protected IComment comment;
  /// <summary>
  /// True from a press that starts tracking until release or cancel; it gates drag, tick and
  /// release handling.
  /// </summary>
  protected bool selecting;
  /// <summary>
  /// Set at each press and cleared once the pointer has moved past DragThreshold in either
  /// direction.
  /// </summary>
  protected bool awaitingDrag;

  internal CellSelectionHandler(Core A_0, HandlerOwner A_1) : base(A_0, A_1) { }

  /// <summary>
  /// Only drops the references; no popup is hidden and the cursor is not reset.
  /// </summary>
  internal void ClearHover() { this.hyperlink = null; this.comment = null; }

  /// <summary>
  /// Checks run in priority order: a hovered hyperlink wins, then sticky tips, plain tips, threaded
  /// comments, cells inside the sheet, and finally the edit-cell fallback.
  /// </summary>
  internal override HitKind HitTest(CellMouseEvent A_0)
  {
    if (this.hyperlink != null)
      return HitKind.IsOnHyperlink;
    int row = A_0.GetRow();
    int col = A_0.GetColumn();
    if (CellTips.HitsStickyTip(this.TipHost(), this, row, col, false))
      return HitKind.IsOnStickyToolTip;
    if (CellTips.HitsTip(this.TipHost(), this, row, col, false))
      return HitKind.IsOnToolTip;
    if (CellTips.HitsTip(this.TipHost(), row, col))
      return HitKind.IsOnThreadedComment;
    if (this.Grid().IsInSheet(row, col))
      return HitKind.IsOnCell;
    return HitKind.IsOnEditCell;
  }

  internal override async Task<bool> MouseMoveAsync(UiContext A_0, CellMouseEvent A_1)
  {
    int row = A_1.GetRow();
    int col = A_1.GetColumn();
    if (this.Grid().IsInSheet(row, col))
    {
      WorksheetImpl worksheet = (WorksheetImpl) this.Worksheet();
      CellPosition cell = this.Grid().GetCell(row, col);
      int cellRow = cell.Row();
      int cellColumn = cell.Column();
      // Merged cells are mapped to their top-left cell, which is the one that owns the comment or
      // hyperlink.
      this.Layout().Merges().ToTopLeft(ref cellRow, ref cellColumn);
      // The exclusive lock is taken only when hover state may change: something is already
      // tracked, or the cell has a comment or hyperlink.
      if (this.hyperlink != null || this.comment != null || worksheet.HasCommentOrHyperlink(cellRow, cellColumn))
      {
        await UiTask.Track(A_0, A_0.EnterAsync(UiContext.LockKind.Exclusive));
        try
        {
          if (!this.Editor().IsEditing())
          {
            IComment cellComment = worksheet.Cells[cellRow, cellColumn].Comment;
            // The old popup is hidden before the field is reassigned, because SetCommentPopupAsync
            // acts on this.comment.
            if (this.comment != cellComment)
            {
              await UiTask.Track(A_0, this.SetCommentPopupAsync(A_0, false));
              this.comment = cellComment;
            }
            // While the editor suppresses hyperlinks the lookup is skipped, so the previously
            // tracked hyperlink stays.
            if (!this.Editor().SuppressesHyperlinks())
              this.SetHyperlink(HyperlinkFinder.Find(worksheet, cellRow, cellColumn));
          }
        }
        finally
        {
          await UiTask.Track(A_0, A_0.ExitAsync());
        }
      }
    }
    else if (this.hyperlink != null || this.comment != null)
    {
      await UiTask.Track(A_0, A_0.EnterAsync(UiContext.LockKind.Exclusive));
      try
      {
        await UiTask.Track(A_0, this.SetCommentPopupAsync(A_0, false));
        this.comment = null;
        this.SetHyperlink((IHyperlink) null);
      }
      finally
      {
        await UiTask.Track(A_0, A_0.ExitAsync());
      }
    }
    return true;
  }

  internal override async Task<MouseHandler> MouseDownAsync(UiContext A_0, CellMouseEvent A_1)
  {
    // The base handler runs first, and its result is what every path returns.
    MouseHandler result = await UiTask.Track<MouseHandler>(A_0, base.MouseDownAsync(A_0, A_1));
    if (!this.AllowsEditing() && !this.AllowsSelection())
      return result;
    // Captured before the commit; it is compared again below so that a press whose commit changed
    // the grid control does not go on to track a drag.
    int changeCount = this.GridControl().ChangeCount();
    bool wasActive = this.Editor().IsActive();
    // A failed commit ends the press here with no selection change.
    if (!await UiTask.Track<bool>(A_0, this.Editor().CommitAsync(A_0)))
      return result;
    // True when the editor became active during this press; it blocks shift and ctrl modes below.
    bool startedEditing = !wasActive && this.Editor().IsActive();
    if (this.AllowsSelection() && this.Selection().IsDirty())
      return result;
    bool selectable = this.View().IsSelectable(A_1.GetRow(), A_1.GetColumn(), true, true);
    // A double-click never selects; it starts editing only without modifiers and when no hyperlink
    // is hovered.
    if (A_1.GetClickCount() == 2)
    {
      if (this.AllowsEditing() && !A_1.IsShiftDown() && !A_1.IsControlDown() && this.hyperlink == null)
        await UiTask.Track<bool>(A_0, this.Editor().BeginEditAsync(A_0, EditStart.DoubleClick, EditCaret.End, EditOptions.None, null));
      return result;
    }
    this.selecting = selectable;
    if (!this.selecting)
      return result;
    this.BeginBlock(A_1);
    if (!this.Access().CanSelect(this.block))
    {
      this.selecting = false;
      return result;
    }
    // awaitingDrag is set even when selecting then turns false, but drag and tick handling still
    // require selecting.
    this.awaitingDrag = true;
    this.selecting = this.AllowsEditing() && changeCount == this.GridControl().ChangeCount();
    // A false result here (a header in drag mode) skips the click selection and leaves the drag to
    // do the work.
    if (!this.StartsSelection())
      return result;
    SelectMode mode;
    SelectFlags flags;
    if (this.AllowsExtend() && A_1.IsShiftDown() && this.AllowsEditing() && !startedEditing)
    {
      this.ClearHyperlink();
      mode = SelectMode.Extend;
      flags = SelectFlags.None;
    }
    else if (A_1.IsControlDown() && this.AllowsEditing() && !startedEditing)
    {
      this.ClearHyperlink();
      mode = SelectMode.Block;
      flags = SelectFlags.Toggle;
    }
    else
    {
      mode = SelectMode.Single;
      flags = SelectFlags.None;
    }
    SelectionState state = this.Selection().State();
    bool locked = this.Selection().IsLocked();
    int sheetIndex = this.View().ActiveSheetIndex();
    // A locked selection keeps its sheet index even when the view shows another sheet.
    bool sheetChanged = !locked && state.SheetIndex() != sheetIndex;
    if (sheetChanged)
      state.SetSheetIndex(sheetIndex);
    bool outside = !state.Blocks().Contains(this.block);
    // Non-short-circuit ORs; selection runs when editing is allowed, the pressed block lies
    // outside the current blocks, or the sheet changed.
    if (this.AllowsEditing() | outside | sheetChanged)
    {
      SelectSource source = SelectSource.Mouse;
      // The anchor is a one-cell block at anchorCell; both it and block are clamped to the sheet
      // bounds.
      CellBlock anchor = new CellBlock(this.anchorCell.Row(), this.anchorCell.Column());
      this.ClampBlock(ref this.block, ref anchor);
      // When SelectAsync reports false but the sheet changed or the selection is dirty, ApplyAsync
      // still pushes the pending state.
      if (!await UiTask.Track<bool>(A_0, this.Selection().SelectAsync(A_0, this.block, anchor, mode, flags, source)) && (sheetChanged || this.Selection().IsDirty()))
        await UiTask.Track(A_0, this.Selection().ApplyAsync(A_0, source));
    }
    // With no drag being tracked, MouseUpAsync will not end the selection, so it is ended here.
    if (!this.selecting)
      await UiTask.Track(A_0, this.Selection().EndSelectAsync(A_0, A_1.IsControlDown()));
    return result;
  }

  [SpecialName]
  protected virtual bool AllowsExtend() => true;

  [SpecialName]
  protected virtual bool StartsSelection() => true;

  [SpecialName]
  protected virtual SelectMode DragMode() => SelectMode.Block;

  /// <summary>
  /// Zero means the first drag always passes the threshold, since distances are never below it.
  /// </summary>
  [SpecialName]
  protected virtual int DragThreshold() => 0;

  protected virtual void BeginBlock(CellMouseEvent A_0)
  {
    // Default start: a one-cell block at the pressed cell, which the view may widen.
    this.anchorCell = this.Grid().GetCell(A_0.GetRow(), A_0.GetColumn());
    this.block.Start = this.anchorCell;
    this.block.End = this.anchorCell;
    this.View().ExpandBlock(this, ref this.block, A_0.GetRow(), A_0.GetColumn());
  }

  /// <summary>
  /// Clamps the block and its anchor to the sheet bounds.
  /// </summary>
  private void ClampBlock(ref CellBlock A_0, ref CellBlock A_1)
  {
    this.SheetBounds().Clamp(ref A_0, ref A_1);
  }

  internal override async Task TickAsync(UiContext A_0, CellMouseEvent A_1, int A_2)
  {
    // A_2 is the tick count; nothing happens before tick 5, and from tick 12 the hyperlink is
    // dropped so release will not follow it.
    if (!this.selecting || A_2 < 5)
      return;
    if (A_2 >= 12)
      this.ClearHyperlink();
    // Whole-row blocks need no column scrolling and whole-column blocks no row scrolling; a
    // whole-sheet block scrolls neither way.
    bool scrollColumns = !this.SheetBounds().IsWholeRows(this.block);
    bool scrollRows = !this.SheetBounds().IsWholeColumns(this.block);
    if (!(scrollColumns | scrollRows))
      return;
    await UiTask.Track(A_0, this.Selection().AutoScrollAsync(A_0, A_1, scrollColumns, scrollRows));
    await UiTask.Track(A_0, this.ExtendSelectionAsync(A_0, this.Translate(A_1)));
  }

  internal override Task DragAsync(UiContext A_0, CellMouseEvent A_1)
  {
    // The work is posted to the UI queue; the selection tracks the mouse and extends the block
    // unless it already covers the sheet.
    if (this.selecting)
      return UiQueue.For(A_0).Post(() =>
      {
        this.Selection().TrackMouse(A_1);
        return !this.SheetBounds().IsWholeSheet(this.block) ? UiTask.Track(A_0, this.ExtendSelectionAsync(A_0, this.Translate(A_1))) : Task.CompletedTask;
      });
    return Task.CompletedTask;
  }

  internal override async Task HoverAsync(UiContext A_0, CellMouseEvent A_1)
  {
    await UiTask.Track(A_0, base.HoverAsync(A_0, A_1));
    if (this.Editor().IsEditing())
      return;
    await UiTask.Track(A_0, this.SetCommentPopupAsync(A_0, true));
    this.UpdateScreenTip(A_1);
  }

  /// <summary>
  /// Release is allowed when nothing is being tracked or input is captured.
  /// </summary>
  internal override bool CanRelease(CellMouseEvent A_0) => !this.selecting || this.Input().IsCaptured();

  internal override async Task<MouseHandler> MouseUpAsync(UiContext A_0, CellMouseEvent A_1)
  {
    // Ending the selection precedes following the hyperlink; any press that cleared the hyperlink
    // (shift, ctrl, drag, long tick) prevents following.
    MouseHandler result = await UiTask.Track<MouseHandler>(A_0, base.MouseUpAsync(A_0, A_1));
    if (this.selecting)
    {
      this.selecting = false;
      A_1.SetHandled(true);
      await UiTask.Track(A_0, this.Selection().EndSelectAsync(A_0, A_1.IsControlDown()));
      await UiTask.Track(A_0, this.FollowHyperlinkAsync(A_0, A_1));
    }
    // These resets happen on every release, whether or not a selection was tracked.
    this.awaitingDrag = false;
    this.SetHyperlink((IHyperlink) null);
    this.Selection().Reset();
    return result;
  }

  internal override bool IsBusy(CellMouseEvent A_0) => this.Selection().IsTracking();

  /// <summary>
  /// The popup is hidden before comment is nulled, since SetCommentPopupAsync reads that field.
  /// </summary>
  internal override async Task CancelAsync(UiContext A_0, bool A_1)
  {
    await UiTask.Track(A_0, this.Selection().CancelTrackingAsync(A_0));
    await UiTask.Track(A_0, this.SetCommentPopupAsync(A_0, false));
    this.Selection().Reset();
    this.SetHyperlink((IHyperlink) null);
    this.selecting = false;
    this.awaitingDrag = false;
    this.comment = null;
  }

  /// <summary>
  /// A_1 chooses shown or hidden. It does nothing without a comment, for an already visible
  /// comment, or when the popup cannot show, and it changes nothing while book protection is
  /// locked.
  /// </summary>
  private async Task SetCommentPopupAsync(UiContext A_0, bool A_1)
  {
    if (this.comment == null || this.comment.Visible || !CommentPopup.CanShow(this.comment))
      return;
    await UiTask.Track(A_0, A_0.EnterAsync(UiContext.LockKind.Exclusive));
    try
    {
      if (!this.Book().Protection().IsLocked())
        CommentPopup.SetState(this.comment, A_1 ? ShapeImpl.PopupState.Shown : ShapeImpl.PopupState.Hidden);
    }
    finally
    {
      await UiTask.Track(A_0, A_0.ExitAsync());
    }
  }

  /// <summary>
  /// Shows the hyperlink's screen tip only for a real event with a hovered hyperlink and no
  /// comment; a null event or no hyperlink hides the tip.
  /// </summary>
  private void UpdateScreenTip(CellMouseEvent A_0)
  {
    if (A_0 != null && this.hyperlink != null && this.comment == null)
    {
      string screenTip = this.hyperlink.ScreenTip;
      if (screenTip != null && screenTip.Length > 0)
      {
        CellRect rect = default(CellRect);
        this.Grid().GetCellRect(A_0.GetHitRow(), A_0.GetHitColumn(), ref rect);
        // Centred under the cell: with left 100, right 180 and bottom 40, the tip goes to (140,
        // 45) before subclass adjustment.
        int a_0 = (rect.Left() + rect.Right()) / 2;
        int a_1 = rect.Bottom() + 5;
        this.AdjustTipPosition(ref a_0, ref a_1);
        this.GridControl().CellTip().Show(TipKind.Hyperlink, TipAnchor.Below, null, screenTip, a_0, a_1, 1000000, false);
        return;
      }
    }
    else
      this.GridControl().CellTip().Hide(TipKind.Hyperlink);
  }

  /// <summary>
  /// Hook for subclasses to shift the tip position; by default the position is unchanged.
  /// </summary>
  internal virtual void AdjustTipPosition(ref int A_0, ref int A_1)
  {
  }

  /// <summary>
  /// Resets the cursor but, unlike SetHyperlink, leaves any shown tip alone.
  /// </summary>
  private void ClearHyperlink()
  {
    if (this.hyperlink == null)
      return;
    this.hyperlink = (IHyperlink) null;
    this.SetCursor(HitKind.IsOnCell);
  }

  /// <summary>
  /// Null or empty hyperlinks are not followed; the reference is cleared afterwards.
  /// </summary>
  private async Task FollowHyperlinkAsync(UiContext A_0, CellMouseEvent A_1)
  {
    if (this.hyperlink == null || ((HyperlinkImpl) this.hyperlink).IsEmpty())
      return;
    await UiTask.Track(A_0, this.Services().Hyperlinks().FollowAsync(A_0, this.hyperlink, this.GridControl()));
    this.hyperlink = null;
  }

  /// <summary>
  /// Does nothing when the hyperlink is unchanged; otherwise the hyperlink tip is hidden.
  /// </summary>
  private void SetHyperlink(IHyperlink A_0)
  {
    if (this.hyperlink == A_0)
      return;
    this.hyperlink = A_0;
    this.UpdateScreenTip((CellMouseEvent) null);
  }

  private Task ExtendSelectionAsync(UiContext A_0, CellMouseEvent A_1)
  {
    // Until the threshold is passed once, moves are ignored; after that awaitingDrag stays false
    // for the rest of this press.
    if (!this.awaitingDrag || this.DragDistanceX() >= this.DragThreshold() || this.DragDistanceY() >= this.DragThreshold())
    {
      this.awaitingDrag = false;
      if (this.DragMode() != SelectMode.None)
      {
        CellPosition cell = this.Pane().Grid().GetCell(A_1.GetRow(), A_1.GetColumn());
        // Only a move to a different, selectable cell extends the selection.
        if (!this.anchorCell.Equals((object) cell) && this.Access().CanSelect(new CellBlock(cell.Row(), cell.Column())))
        {
          this.ClearHyperlink();
          this.anchorCell = cell;
          this.dragBlock.Start = this.anchorCell;
          this.dragBlock.End = this.anchorCell;
          if (this.SheetBounds().IsWholeColumns(this.block))
          {
            this.dragBlock.SetTopRow(this.block.TopRow());
            this.dragBlock.SetBottomRow(this.block.BottomRow());
          }
          if (this.SheetBounds().IsWholeRows(this.block))
          {
            this.dragBlock.SetLeftColumn(this.block.LeftColumn());
            this.dragBlock.SetRightColumn(this.block.RightColumn());
          }
          // Outside extend mode, the anchor drag modes first send an Anchor selection at the
          // bottom-right (AnchorAtEnd) or top-left (AnchorAtStart) corner of the current block;
          // that task is tracked but not awaited.
          if (!this.Selection().IsExtendMode())
          {
            switch (this.DragMode())
            {
              case SelectMode.AnchorAtEnd:
                CellBlock endBlock = this.ActiveSelection().CurrentBlock();
                UiTask.Track<bool>(A_0, this.Selection().SelectAsync(A_0, this.dragBlock, new CellBlock(endBlock.BottomRow(), endBlock.RightColumn()), SelectMode.Anchor, SelectFlags.None, SelectSource.Anchor));
                break;
              case SelectMode.AnchorAtStart:
                CellBlock startBlock = this.ActiveSelection().CurrentBlock();
                UiTask.Track<bool>(A_0, this.Selection().SelectAsync(A_0, this.dragBlock, new CellBlock(startBlock.TopRow(), startBlock.LeftColumn()), SelectMode.Anchor, SelectFlags.None, SelectSource.Anchor));
                break;
            }
          }
          return this.Selection().SelectAsync(A_0, this.dragBlock, SelectMode.Block, SelectFlags.Toggle, SelectSource.Mouse);
        }
      }
    }
    return Task.CompletedTask;
  }

  internal abstract partial class HeaderSelectionHandler : CellSelectionHandler
  {
    /// <summary>
    /// Select mode reported by the header at the pointer; None means ordinary header selection.
    /// </summary>
    private SelectMode dragMode;

    internal HeaderSelectionHandler(Core A_0, HandlerOwner A_1) : base(A_0, A_1) { }

    [SpecialName]
    internal bool HasDragMode() => this.dragMode != SelectMode.None;

    /// <summary>
    /// Hover handling is off while the pointer is over a spot with a drag mode.
    /// </summary>
    [SpecialName]
    internal override bool AllowsHover() => !this.HasDragMode();

    internal override HitKind HitTest(CellMouseEvent A_0) => HitKind.IsOnEditCell;

    internal override async Task<bool> MouseMoveAsync(UiContext A_0, CellMouseEvent A_1)
    {
      this.dragMode = this.Header().GetSelectMode(A_1.GetRow(), A_1.GetColumn());
      return await base.MouseMoveAsync(A_0, A_1);
    }

    /// <summary>
    /// A primary press proceeds only without a drag mode and a secondary press only with one; other
    /// inputs always proceed.
    /// </summary>
    internal override Task<MouseHandler> MouseDownAsync(UiContext A_0, CellMouseEvent A_1)
    {
      this.dragMode = this.Header().GetSelectMode(A_1.GetRow(), A_1.GetColumn());
      bool proceed;
      switch (A_1.GetActionType())
      {
        case UiContext.InputKind.PrimaryDown:
          proceed = !this.HasDragMode();
          break;
        case UiContext.InputKind.SecondaryDown:
          proceed = this.HasDragMode();
          break;
        default:
          proceed = true;
          break;
      }
      if (proceed)
        return base.MouseDownAsync(A_0, A_1);
      return MouseHandler.Unhandled;
    }

    /// <summary>
    /// In extend mode with an anchor drag mode, the release sends a final Anchor selection from the
    /// current block's top-left for both modes, and then hides the popup before the base release.
    /// </summary>
    internal override async Task<MouseHandler> MouseUpAsync(UiContext A_0, CellMouseEvent A_1)
    {
      if (this.selecting && this.Selection().IsExtendMode())
      {
        SelectMode mode = this.DragMode();
        if (mode == SelectMode.AnchorAtEnd || mode == SelectMode.AnchorAtStart)
        {
          CellBlock active = this.ActiveSelection().CurrentBlock();
          await UiTask.Track<bool>(A_0, this.Selection().SelectAsync(A_0, this.dragBlock, new CellBlock(active.TopRow(), active.LeftColumn()), SelectMode.Anchor, SelectFlags.None, SelectSource.Release));
        }
      }
      await UiTask.Track(A_0, this.SetCommentPopupAsync(A_0, false));
      return await UiTask.Track<MouseHandler>(A_0, base.MouseUpAsync(A_0, A_1));
    }

    /// <summary>
    /// Without a drag mode, the comment popup is shown from tick 8 onward.
    /// </summary>
    internal override async Task TickAsync(UiContext A_0, CellMouseEvent A_1, int A_2)
    {
      await UiTask.Track(A_0, base.TickAsync(A_0, A_1, A_2));
      if (!this.HasDragMode() && A_2 >= 8)
        await UiTask.Track(A_0, this.SetCommentPopupAsync(A_0, true));
    }

    internal override async Task CancelAsync(UiContext A_0, bool A_1)
    {
      await UiTask.Track(A_0, base.CancelAsync(A_0, A_1));
      this.dragMode = SelectMode.None;
    }

    /// <summary>
    /// Shift never extends from a header.
    /// </summary>
    [SpecialName]
    protected override bool AllowsExtend() => false;

    /// <summary>
    /// In drag mode the press builds the block but selects nothing, so only dragging moves the
    /// anchor.
    /// </summary>
    [SpecialName]
    protected override bool StartsSelection() => !this.HasDragMode();

    [SpecialName]
    protected override SelectMode DragMode() => this.dragMode;

    /// <summary>
    /// Header drags must move 5 units in X or Y before extending.
    /// </summary>
    [SpecialName]
    protected override int DragThreshold() => 5;

    /// <summary>
    /// In drag mode the anchor is clamped to the header limits and stretched across the sheet: a
    /// column-header press at column 3 gives rows FirstRow to LastRow in column 3, so ticks scroll
    /// columns only.
    /// </summary>
    protected override void BeginBlock(CellMouseEvent A_0)
    {
      if (this.HasDragMode())
      {
        this.anchorCell = this.Grid().GetCell(A_0.GetRow(), A_0.GetColumn());
        int row = this.anchorCell.Row();
        int column = this.anchorCell.Column();
        this.Header().Limits().Clamp(ref row, ref column);
        this.anchorCell.SetRow(row);
        this.anchorCell.SetColumn(column);
        this.block.Start = this.anchorCell;
        this.block.End = this.anchorCell;
        if (this.Header().IsColumnHeader())
        {
          this.block.SetTopRow(this.SheetBounds().FirstRow());
          this.block.SetBottomRow(this.SheetBounds().LastRow());
        }
        if (this.Header().IsRowHeader())
        {
          this.block.SetLeftColumn(this.SheetBounds().FirstColumn());
          this.block.SetRightColumn(this.SheetBounds().LastColumn());
        }
      }
      else
        base.BeginBlock(A_0);
    }
  }
}
