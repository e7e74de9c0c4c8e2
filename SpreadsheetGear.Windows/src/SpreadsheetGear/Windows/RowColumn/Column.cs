/*
 * Resizes worksheet columns by dragging a vertical track line, then applies a ColumnWidth command
 * when the button is released, or an autofit command on a double click. UpdateTrackPosition turns
 * the horizontal drag offset into a clamped x for the line. ApplyAsync reads trackStart.X back to
 * work out the new pixel width. TargetRange decides whether the change covers the whole column
 * selection or only the column that was hit. The nested Header variant hit-tests header boundaries
 * and passes on only left-button gestures.
 */
using SpreadsheetGear;
using System;
using System.Threading.Tasks;

namespace SpreadsheetGear.Windows.RowColumn;

/// <summary>
/// Resizes columns by dragging the boundary between them.
/// </summary>
abstract class Column : Track
{
  #region Constructor

  internal Column(WindowController windowController, ViewPane pane)
    : base(windowController, pane, true)
  {
  }

  #endregion

  #region Virtual Methods

  internal override void UpdateTrackPosition()
  {
    int x = StartPosition + DeltaX;
    // The lower bound stops the line at the column's left edge: with StartPosition 200 and
    // hit.Size 64, a drag to 120 becomes 136 before view clamping, so the computed size is 0
    // rather than negative.
    x = Math.Max(x, StartPosition - hit.Size);
    x = View.ClampTrackX(x);
    trackStart = new PixelPoint(x, ((WorksheetView)View).TrackTop);
    trackEnd = new PixelPoint(x, View.TrackBottom);
  }

  internal override Task<bool> ApplyAsync(InputContext context, bool autoFit)
  {
    if (autoFit)
    {
      // The autofit path targets the entire columns of TargetRange and passes width 0 with the
      // final flag true, instead of a converted pixel width.
      var command = new SizeCommands.ColumnWidth(TargetRange.EntireColumn, 0d, true);
      // Reselection on undo or redo applies only when the target is a whole-column selection.
      command.ReselectOnUndoRedo = TargetRange.IsEntireColumns;
      return ExecuteCommandAsync(context, command, true);
    }
    // A drag that ends where it started gives delta 0, skips the command and returns false.
    int delta = trackStart.X - StartPosition;
    if (delta != 0)
    {
      // The converter is released in the finally block, which runs as soon as the command task is
      // returned.
      var converter = AcquireUnitConverter();
      try
      {
        // For example, a 64-pixel column dragged 20 pixels right gives 84 pixels, which is then
        // converted to column-width units.
        int size = hit.Size + delta;
        double width = converter.PixelsToColumnWidth(size);
        var command = new SizeCommands.ColumnWidth(TargetRange, width, false);
        command.ReselectOnUndoRedo = TargetRange.IsEntireColumns;
        return ExecuteCommandAsync(context, command, true);
      }
      finally
      {
        ReleaseUnitConverter();
      }
    }
    return Task.FromResult(false);
  }

  internal override CursorType GetCursor(InputEventArgs e)
  {
    if (!IsHiddenBoundary)
      return CursorType.ColumnResize;
    return CursorType.ColumnUnhide;
  }

  internal override Task<TrackHit> HitTestAsync(InputContext context, InputEventArgs e)
  {
    return HitTester.HitTestColumnBoundaryAsync(ViewContext, context, Worksheet, e.X, e.Y, this);
  }

  #endregion

  #region Private Helpers

  IRange TargetRange
  {
    get
    {
      // The whole selection is resized only when it consists of entire columns and includes the
      // hit column; otherwise only the hit column is resized, addressed by its first cell.
      if (SelectedRange.IsEntireColumns && Selection.IsColumnSelected(hit.Index))
        return SelectedRange;
      return ActiveWorksheet.Cells[0, hit.Index];
    }
  }

  #endregion

  /// <summary>
  /// Resizes columns by dragging the boundary between column headers.
  /// </summary>
  internal abstract class Header : Column
  {
    internal Header(WindowController windowController, ViewPane pane)
      : base(windowController, pane)
    {
    }

    internal override CursorType GetCursor(InputEventArgs e)
    {
      return base.GetCursor(e);
    }

    internal override Task<TrackHit> HitTestAsync(InputContext context, InputEventArgs e)
    {
      // The false argument selects column boundaries, where Row.Header passes true.
      return Headers.HitTestBoundaryAsync(context, e.X, e.Y, false, this);
    }

    internal override Task<MouseResult> OnMouseDownAsync(InputContext context, InputEventArgs e)
    {
      var gesture = e.Gesture;
      // Only a left press or a left double press reaches the base handler; every other gesture is
      // reported as unhandled.
      if (gesture == InputContext.Gesture.LeftPress || gesture == InputContext.Gesture.LeftDoublePress)
        return base.OnMouseDownAsync(context, e);
      return Task.FromResult(MouseResult.Unhandled);
    }

    internal override Task<MouseResult> OnMouseUpAsync(InputContext context, InputEventArgs e)
    {
      var gesture = e.Gesture;
      // On release, a left press or a left release gesture continues to the base handler.
      if (gesture == InputContext.Gesture.LeftPress || gesture == InputContext.Gesture.LeftRelease)
        return base.OnMouseUpAsync(context, e);
      return Task.FromResult(MouseResult.Unhandled);
    }
  }
}
