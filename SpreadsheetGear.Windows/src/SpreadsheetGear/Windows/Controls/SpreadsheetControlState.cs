/*
 * Defines two mouse-input states for the spreadsheet control. The exclusive resize state hit-tests
 * a pointer against two helpers it fetches from the active view on every access: a resize-info
 * object and a layout-info object. On mouse down it selects the object under the pointer, and it
 * can open the explorer on a double-click. Its nested resizable state takes only left-button
 * presses and reports no hit of its own. The formula-edit state never allows clearing and takes
 * its clear-on-edit flag from its constructor.
 */
using System;
using System.Threading.Tasks;
using SpreadsheetGear.Windows.Controls;

namespace SpreadsheetGear.Windows.Controls
{
  internal abstract class ExclusiveResizeState : SpreadsheetControlState
  {
    internal ExclusiveResizeState(SpreadsheetControlEvents events) : base(events)
    {
    }

    /// <summary>
    /// Re-read from the active view on each access, so a view switch between calls is picked up.
    /// </summary>
    internal SpreadsheetControlLayer.ResizeInfo ScrollInfo => ((SpreadsheetControlLayer)View).GetResizeInfo();

    internal SpreadsheetControlView View => SpreadsheetControl.GetActiveView();

    internal SpreadsheetControlLayer.LayoutInfo LayoutInfo => ((SpreadsheetControlLayer)View).GetLayoutInfo();

    internal override HitInfo GetHitInfo(WindowsHitEventArgs args)
    {
      if (ScrollInfo.HitTest(args.Location, args.Modifiers))
        return HitInfo.ResizeRowHeader;
      if (LayoutInfo.HitTest(args.Location, args.Modifiers))
        return HitInfo.ResizeColumnHeader;
      return HitInfo.None;
    }

    internal override Task<bool> CanClearAsync(InputContext context, WindowsHitEventArgs args) => TaskHelper.FromResult(View.HasObjectSelection() && View.GetObjectSelection().Contains(args.Location, args.Modifiers));

    /// <summary>
    /// Every path returns the state produced by the base handler; the steps after it only add
    /// object selection as a side effect.
    /// </summary>
    internal override async Task<SpreadsheetControlState> ProcessMouseDownAsync(InputContext context, WindowsHitEventArgs args)
    {
      SpreadsheetControlState state = await TaskHelper.Track<SpreadsheetControlState>(context, base.ProcessMouseDownAsync(context, args));
      if (!CanEditObjects() && !CanSelectObjects())
        return state;
      // A true result means the resize helper took the point, so no object is picked.
      if (ScrollInfo.HandleMouseMovePoint(args.Location, args.Modifiers))
        return state;
      SpreadsheetObject target = LayoutInfo.GetObjectAt(args.Location, args.Modifiers);
      if (target is null)
        return state;
      // While a cell is being edited, only objects that allow selection during editing can be
      // picked; for the rest the user hears a beep.
      if (GetCellEditor().IsEditing() && !target.CanSelectWhileEditing())
      {
        UserFeedback.Beep();
        return state;
      }
      // If the edit cannot be ended, for example when it is rejected, the click does nothing more.
      if (!await TaskHelper.Track<bool>(context, GetCellEditor().TryEndEditAsync(context)))
        return state;
      // Read before SelectAsync changes it, so that a double-click opens the explorer only if the
      // object was already selected before this click.
      bool wasSelected = target.IsSelected();
      await TaskHelper.Track(context, target.SelectAsync(context, true));
      if (wasSelected && args.ClickCount == 2 && CanEditObjects() && SpreadsheetControl.AllowWorkbookExplorer)
        SpreadsheetControl.GetExplorerHost().ShowExplorer(SpreadsheetControl.GetOwnerWindow(), (object)target.GetModel(), (string)null, false, true);
      return state;
    }

    internal override Task ProcessMouseMoveAsync(InputContext context, WindowsHitEventArgs args, int count)
    {
      // Counts below 5 are ignored; the helper's return value is not used.
      if (count >= 5)
        ScrollInfo.HandleMouseMovePoint(args.Location, args.Modifiers);
      return TaskHelper.CompletedTask;
    }

    internal override void ProcessMouseCapture(EventArgs args)
    {
      base.ProcessMouseCapture(args);
      ScrollInfo.ClearSelection();
    }

    internal override Task CancelAsync(InputContext context, WindowsHitEventArgs args)
    {
      ScrollInfo.UpdateStartPointAndCapturePoint(args.Location, args.Modifiers);
      return TaskHelper.CompletedTask;
    }

    internal override Task<SpreadsheetControlState> EndAsync(InputContext context, WindowsHitEventArgs args)
    {
      // The base task is taken before the selection is cleared and is returned without being
      // awaited here.
      Task<SpreadsheetControlState> task = TaskHelper.Track<SpreadsheetControlState>(base.EndAsync(context, args));
      ScrollInfo.ClearSelection();
      ScrollInfo.UpdateStartPointAndCapturePoint(args.Location, args.Modifiers);
      // Marks the event handled so it is not processed further.
      args.Handled = true;
      return task;
    }

    internal override Task UpdateCursorAsync(InputContext context, bool mouseMoved)
    {
      ScrollInfo.ClearSelection();
      return TaskHelper.CompletedTask;
    }

    internal abstract class ResizableState : ExclusiveResizeState
    {
      internal ResizableState(SpreadsheetControlEvents events) : base(events)
      {
      }

      /// <summary>
      /// Overrides the parent's hit test, so this state never reports a resize hit.
      /// </summary>
      internal override HitInfo GetHitInfo(WindowsHitEventArgs args) => HitInfo.None;

      internal override Task<SpreadsheetControlState> ProcessMouseDownAsync(InputContext context, WindowsHitEventArgs args)
      {
        if (args.InputKind == InputContext.InputKind.LeftButton)
          return base.ProcessMouseDownAsync(context, args);
        return SpreadsheetControlState.UnhandledTask;
      }

      internal override Task<SpreadsheetControlState> EndAsync(InputContext context, WindowsHitEventArgs args)
      {
        Task<SpreadsheetControlState> task;
        if (args.InputKind == InputContext.InputKind.LeftButton)
          task = base.EndAsync(context, args);
        else
          task = SpreadsheetControlState.UnhandledTask;
        // Runs for every button, even when the event is left unhandled.
        ScrollInfo.ClearSelection();
        return task;
      }
    }
  }

  internal class EditFormulaState : SpreadsheetControlState
  {
    bool _clearSelectionOnEdit;

    public EditFormulaState(SpreadsheetControlEvents events, bool clearSelectionOnEdit) : base(events) => _clearSelectionOnEdit = clearSelectionOnEdit;

    internal override bool ClearSelectionOnEdit => _clearSelectionOnEdit;

    /// <summary>
    /// Always false, whatever the pointer position.
    /// </summary>
    internal override Task<bool> CanClearAsync(InputContext context, WindowsHitEventArgs args) => TaskHelper.FromResult(false);
  }
}
