/*
 * Resizes worksheet rows by dragging a horizontal track line, then applies a RowHeight command
 * when the button is released, or an autofit command on a double click. UpdateTrackPosition turns
 * the vertical drag offset into a clamped y. ApplyAsync derives the new pixel height from
 * trackStart.Y. TargetRange decides whether the whole row selection or only the hit row changes.
 * The nested Header variant hit-tests row header boundaries and passes on only left-button
 * gestures.
 */
using System;
using System.Threading.Tasks;

namespace SpreadsheetGear.Windows.RowColumn;

/// <summary>
/// Resizes rows by dragging the boundary between them.
/// </summary>
internal abstract class Row : Track
{
  #region Constructor

  internal Row(WindowController windowController, ViewPane pane)
    : base(windowController, pane, false)
  {
  }

  #endregion

  #region Virtual Methods

  internal override void UpdateTrackPosition()
  {
    int y = StartPosition + DeltaY;
    // The line cannot rise above the row's top edge: with StartPosition 300 and hit.Size 20, a
    // drag to 250 becomes 280 before view clamping, giving a height of 0 pixels.
    y = Math.Max(y, StartPosition - hit.Size);
    y = View.ClampTrackY(y);
    trackStart = new PixelPoint(((WorksheetView)View).TrackLeft, y);
    trackEnd = new PixelPoint(View.TrackRight, y);
  }

  internal override Task<bool> ApplyAsync(InputContext context, bool autoFit)
  {
    if (autoFit)
    {
      // The autofit path targets the entire rows of TargetRange with height 0 and the final flag
      // true.
      var command = new SizeCommands.RowHeight(TargetRange.EntireRow, 0d, true);
      // Reselection on undo or redo applies only when the target is a whole-row selection.
      command.ReselectOnUndoRedo = TargetRange.IsEntireRows;
      return ExecuteCommandAsync(context, command, true);
    }
    // A zero offset means no change, so no command is created and the result is false.
    int delta = trackStart.Y - StartPosition;
    if (delta != 0)
    {
      // The finally block releases the converter once the command task is returned, even if
      // conversion throws.
      var converter = AcquireUnitConverter();
      try
      {
        // For example, a 20-pixel row dragged 10 pixels down gives 30 pixels, which is then
        // converted to row-height units.
        int size = hit.Size + delta;
        double height = converter.PixelsToRowHeight(size);
        var command = new SizeCommands.RowHeight(TargetRange, height, false);
        command.ReselectOnUndoRedo = TargetRange.IsEntireRows;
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
      return CursorType.RowResize;
    return CursorType.RowUnhide;
  }

  internal override Task<TrackHit> HitTestAsync(InputContext context, InputEventArgs e)
  {
    return HitTester.HitTestRowBoundaryAsync(ViewContext, context, Worksheet, e.X, e.Y, this);
  }

  #endregion

  #region Private Helpers

  IRange TargetRange
  {
    get
    {
      // All selected rows are resized only when the selection is entire rows and contains the hit
      // row; otherwise only the hit row is resized, addressed by its first cell.
      if (SelectedRange.IsEntireRows && Selection.IsRowSelected(hit.Index))
        return SelectedRange;
      return ActiveWorksheet.Cells[hit.Index, 0];
    }
  }

  #endregion

  /// <summary>
  /// Resizes rows by dragging the boundary between row headers.
  /// </summary>
  internal abstract class Header : Row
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
      // The true argument selects row boundaries, matching the false used by Column.Header.
      return Headers.HitTestBoundaryAsync(context, e.X, e.Y, true, this);
    }

    internal override Task<MouseResult> OnMouseDownAsync(InputContext context, InputEventArgs e)
    {
      var gesture = e.Gesture;
      // Gestures other than a left press or a left double press are reported as unhandled.
      if (gesture == InputContext.Gesture.LeftPress || gesture == InputContext.Gesture.LeftDoublePress)
        return base.OnMouseDownAsync(context, e);
      return Task.FromResult(MouseResult.Unhandled);
    }

    internal override Task<MouseResult> OnMouseUpAsync(InputContext context, InputEventArgs e)
    {
      var gesture = e.Gesture;
      // On release, only a left press or a left release gesture continues to the base handler.
      if (gesture == InputContext.Gesture.LeftPress || gesture == InputContext.Gesture.LeftRelease)
        return base.OnMouseUpAsync(context, e);
      return Task.FromResult(MouseResult.Unhandled);
    }
  }
}
