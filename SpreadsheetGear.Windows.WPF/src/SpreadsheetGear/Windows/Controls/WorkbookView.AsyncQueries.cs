/*
 * Async helpers run inside a UI job: they raise ShowError and ActiveTabChanging and wait for
 * handlers that finish asynchronously before reading results, and they bring layout up to date
 * before asking the active sheet painter to hit-test, convert coordinates, repaint or recalculate.
 * CalculatePartial and ReleaseUIJobLater are async void, so callers start them and carry on
 * without awaiting their completion.
 */
using Control = System.Windows.Controls.Control;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using SpreadsheetGear;
using SpreadsheetGear.Data;
using SpreadsheetGear.Drawing;
using SpreadsheetGear.Shapes;
using SpreadsheetGear.Advanced.Cells;
using SpreadsheetGear.Commands;
using SpreadsheetGear.Windows;
using System.Windows.Controls.Primitives;
using System.Threading.Tasks;

namespace SpreadsheetGear.Windows.Controls
{
  #region WorkbookView

  [TemplatePart(Name="SheetPresenter", Type=typeof(SheetPresenter))]
  [TemplatePart(Name="VerticalScrollbarsPresenter", Type=typeof(VerticalScrollbarsPresenter))]
  [TemplatePart(Name="HorizontalScrollbarsPresenter", Type=typeof(HorizontalScrollbarsPresenter))]
  [TemplateVisualState(Name="Normal", GroupName="CommonStates")]
  [TemplateVisualState(Name="Disabled", GroupName="CommonStates")]
  [StyleTypedProperty(Property = "ColumnHeaderStyle", StyleTargetType = typeof(ColumnHeader))]
  [StyleTypedProperty(Property = "RowHeaderStyle", StyleTargetType = typeof(RowHeader))]
  [StyleTypedProperty(Property = "SheetTabStyle", StyleTargetType = typeof(SheetTab))]
  [StyleTypedProperty(Property = "SheetTabScrollButtonStyle", StyleTargetType = typeof(SheetTabScrollButton))]
  public partial class WorkbookView : Control, IContainerParent, IParentController, IWorkbookParent, IViewParent, IDisposable
  #endregion
  {
    #region ShowErrorAsync
    private async Task<ShowErrorEventArgs> ShowErrorAsync(UIJob uiJob, string caption, string message)
    {
      // Event args are built only when a subclass may override OnShowError or a handler is
      // attached; otherwise null is returned, so callers must expect null.
      if (IsSubClassed || ShowError != null)
      {
        using (ShowErrorEventArgs args = new ShowErrorEventArgs(uiJob, this))
        {
          args.Caption = caption;
          args.Message = message;
          try
          {
            try
            {
              OnShowError(args);
              return args;
            }
            finally
            {
              // The finally waits for handlers even if OnShowError throws; an exception from
              // either step is swallowed by the outer catch and the method then returns null.
              await args.WaitForCompletionAsync();
            }
          }
          catch (Exception)
          {
          }
        }
      }
      return null;
    }
    #endregion
    #region RangeFromPointAsync
    private async Task<IRange> RangeFromPointAsync(UIJob uiJob, double x, double y)
    {
      // Layout is checked first so the painter hit-tests against the current row and column
      // positions.
      await CheckLayoutAsync(uiJob);
      return ActiveSheetPainterVerified.RangeFromPoint(x, y);
    }
    #endregion
    #region PointToSheetPointAsync
    private async Task<Tuple<double, double>> PointToSheetPointAsync(UIJob uiJob, double x, double y, CoordinateFlags flags)
    {
      // The painter writes through ref parameters, and async methods cannot take ref parameters,
      // so the results come back as a tuple.
      double resultX = 0, resultY = 0;
      await CheckLayoutAsync(uiJob);
      ActiveSheetPainterVerified.PointToSheetPoint(x, y, ref resultX, ref resultY, flags);
      return new Tuple<double, double>(resultX, resultY);
    }
    #endregion
    #region RowColumnToPointAsync
    private async Task<Tuple<double, double>> RowColumnToPointAsync(UIJob uiJob, int row, int column, CoordinateFlags flags)
    {
      // Same pattern as PointToSheetPointAsync: locals receive the ref results and are returned as
      // a tuple.
      double x = 0, y = 0;
      await CheckLayoutAsync(uiJob);
      ActiveSheetPainterVerified.RowColumnToPoint(row, column, ref x, ref y, flags);
      return new Tuple<double, double>(x, y);
    }
    #endregion
    #region DoBeforeActiveTabChangedAsync
    private async Task<bool> DoBeforeActiveTabChangedAsync(UIJob uiJob, ISheet sheet, int activeTabIndex)
    {
      // The change is allowed by default; this stays true while editing, with no subclass or
      // handler, for a disposed sheet, or when a handler or the wait throws.
      bool result = true;
      if (!IsEditingInternal && (IsSubClassed || ActiveTabChanging != null) && !sheet.IsDisposed)
      {
        using (ActiveTabChangingEventArgs args = new ActiveTabChangingEventArgs(uiJob.Dependency, this, sheet, activeTabIndex))
        {
          try
          {
            try
            {
              OnActiveTabChanging(args);
            }
            finally
            {
              await args.WaitForCompletionAsync();
              // Cancel is read only after the wait, so a handler that completes asynchronously can
              // still veto the tab change.
              result = !args.Cancel;
            }
          }
          catch (Exception)
          {
          }
        }
      }
      return result;
    }
    #endregion

    #region CalculatePartial(UIJob uiJob) - async
    /// <summary>
    /// Async void: the caller does not wait for the recalculation to finish.
    /// </summary>
    async void CalculatePartial(UIJob uiJob)
    {
      // Graphics recalculation is flagged first; layout, tabs and visible cells are then updated
      // in that order.
      InvalidateUpdateFlags((SpreadsheetGear.Advanced.WVUpdateFlags)UpdateFlags.CalculateGraphics);
      await CheckLayoutActiveAsync(uiJob);
      TabsInternal.Update();
      await ActiveSheetPainterVerified.CalculateVisibleAsync(uiJob);
    }
    #endregion

    #region RenderSizeChangedAsync
    private async Task RenderSizeChangedAsync(UIJob uiJob)
    {
      // Nothing is laid out or painted while the view is being disposed.
      if (!IsDisposing)
      {
        await CheckLayoutActiveAsync(uiJob);
        ActiveSheetPainterVerified.PaintRenderSizeChanged();
      }
    }
    #endregion

    #region ReleaseUIJobLater(UIJob uiJob) - async
    async void ReleaseUIJobLater(UIJob uiJob)
    {
      // The job is released only after its hand-over has completed.
      await uiJob.ReleaseHandOverAsync();
      ReleaseUIJob(uiJob);
    }
    #endregion
  }
}
