/*
 * Drives the press, drag and release sequence shared by row and column boundary resizing.
 * CanStartAsync hit-tests only when resizing is permitted and keeps the hit. OnMouseDownAsync
 * either applies an autofit on a double click or starts tracking and draws the line.
 * OnMouseMoveAsync redraws the line whenever its endpoints change. OnMouseUpAsync stops tracking,
 * removes the line and applies the new size. Subclasses supply the hit test, the line position and
 * the resize command, using hit, StartPosition and trackStart.
 */
using System;
using System.Threading.Tasks;

namespace SpreadsheetGear.Windows.RowColumn;

/// <summary>
/// Base class for mouse operations which resize rows or columns by dragging a track line.
/// </summary>
internal abstract partial class Track : MouseOperation
{
  #region Instance Fields

  /// <summary>
  /// The boundary found by the last CanStartAsync; it is null when resizing is not allowed or
  /// nothing was hit.
  /// </summary>
  internal TrackHit hit;
  /// <summary>
  /// Pixel endpoints of the track line, recomputed by UpdateTrackPosition in the subclasses.
  /// </summary>
  internal PixelPoint trackStart;
  internal PixelPoint trackEnd;
  /// <summary>
  /// Selects which sheet-protection permission CanResize consults.
  /// </summary>
  bool isColumn;
  bool isHiddenBoundary;
  int startPosition;
  bool isTracking;

  #endregion

  #region Constructor

  internal Track(WindowController windowController, ViewPane pane, bool isColumn) 
    : base(windowController, pane)
  {
    this.isColumn = isColumn;
  }

  #endregion

  #region Properties

  internal bool IsTracking
  {
    get { return isTracking; }
    set { isTracking = value; }
  }

  internal bool IsHiddenBoundary
  {
    get { return isHiddenBoundary; }
    set { isHiddenBoundary = value; }
  }

  internal int StartPosition
  {
    get { return startPosition; }
    set { startPosition = value; }
  }

  /// <summary>
  /// A read-only view always blocks resizing; a protected sheet allows it only if formatting of
  /// that axis is permitted; otherwise resizing is allowed.
  /// </summary>
  bool CanResize
  {
    get
    {
      if (WorkbookView.IsReadOnly)
        return false;
      if (Worksheet.ProtectContents)
        return isColumn ? Worksheet.Protection.AllowFormattingColumns : Worksheet.Protection.AllowFormattingRows;
      return true;
    }
  }

  #endregion

  #region Overrides

  internal override async Task<bool> CanStartAsync(InputContext context, InputEventArgs e)
  {
    // When resizing is not allowed, the hit test is skipped and hit becomes null, so the operation
    // does not start.
    hit = CanResize ? await AsyncGuard.Run(context, HitTestAsync(context, e)) : null;
    return hit != null;
  }

  internal override async Task<MouseResult> OnMouseDownAsync(InputContext context, InputEventArgs e)
  {
    var result = await AsyncGuard.Run(context, base.OnMouseDownAsync(context, e));
    // Tracking is reset first so that state left over from an earlier drag cannot carry into this
    // press.
    IsTracking = false;
    if (IsEnabled && CanResize)
    {
      // A double click fits the size to the content instead of tracking.
      if (e.ClickCount == 2)
      {
        await AsyncGuard.Run(context, ApplyAsync(context, true));
        return result;
      }
      IsTracking = true;
      UpdateTrackPosition();
      ShowTrackLine();
    }
    // When tracking did not begin, the base result is replaced with the view's own result.
    if (!IsTracking)
      result = View.CreateResult();
    return result;
  }

  internal override Task OnMouseMoveAsync(InputContext context, InputEventArgs e)
  {
    if (IsTracking)
    {
      var oldStart = trackStart;
      var oldEnd = trackEnd;
      UpdateTrackPosition();
      // The overlay is updated only when the line actually moved, which avoids redundant
      // invalidation.
      if (oldStart != trackStart || oldEnd != trackEnd)
      {
        ShowTrackLine(oldStart, oldEnd);
        ShowTrackLine();
      }
    }
    return Task.CompletedTask;
  }

  internal override bool KeepsCapture(InputEventArgs e)
  {
    // Capture is kept while not tracking, or while the button is still held during a drag.
    return !IsTracking || Input.IsButtonDown;
  }

  internal override async Task<MouseResult> OnMouseUpAsync(InputContext context, InputEventArgs e)
  {
    var result = await AsyncGuard.Run(context, base.OnMouseUpAsync(context, e));
    if (IsTracking)
    {
      IsTracking = false;
      // With IsTracking already false, this call removes the line instead of drawing it.
      ShowTrackLine();
      e.Handled = true;
      // Permission is checked again at release, before the size is applied.
      if (CanResize)
        await AsyncGuard.Run(context, ApplyAsync(context, false));
    }
    return result;
  }

  internal override Task EndAsync(InputContext context, bool keepTracking)
  {
    // With keepTracking true the tracking flag survives, but the line is removed in both cases.
    if (!keepTracking)
      IsTracking = false;
    HideTrackLine();
    return Task.CompletedTask;
  }

  #endregion

  #region Private Helpers

  void ShowTrackLine(PixelPoint start, PixelPoint end)
  {
    if (IsTracking)
    {
      UpdateTrackLine(start, end);
      return;
    }
    HideTrackLine();
  }

  void ShowTrackLine()
  {
    ShowTrackLine(trackStart, trackEnd);
  }

  void HideTrackLine()
  {
    UpdateTrackLine(PixelPoint.Empty, PixelPoint.Empty);
  }

  void UpdateTrackLine(PixelPoint start, PixelPoint end)
  {
    // The view is invalidated only when the overlay reports that the track line changed.
    if (View.Overlay.SetTrackLine(start, end, trackStyle, trackOptions))
      Invalidate(RefreshScope.View, RefreshFlags.TrackLine);
  }

  #endregion
}
