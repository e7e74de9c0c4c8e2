/*
 * Provides the WorkbookView's async cut, copy and command execution, its raising of view events,
 * and its teardown, each running under a UI job. Cut and copy first await a layout check, then
 * pick a target: the cell editor while editing, the shape clipboard when shapes are selected, or
 * otherwise a command built for the range selection and run by the active command manager. Each
 * Raise method calls its On handler only when the view is subclassed or a handler is attached. It
 * then awaits the event args' completion and discards any exception. Disposal takes a read-write
 * UI job, unbinds from the UI manager, disposes helper objects and drops references, then marks
 * the view disposed and releases the job in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SpreadsheetGear.Advanced.Cells;
using SpreadsheetGear.Advanced.Formatting;
using SpreadsheetGear.Advanced.Windows;
using SpreadsheetGear.Calculation;
using SpreadsheetGear.Commands;
using SpreadsheetGear.Drawing;
using static SpreadsheetGear.Drawing.Renderer;
using SpreadsheetGear.Drawing.Text;
using SpreadsheetGear.Formatting;
using SpreadsheetGear.Shapes;
using System.Runtime.CompilerServices;
namespace SpreadsheetGear.Windows.Controls
{
    public partial class WorkbookView
    {
        /// <summary>
        /// The three targets are checked in order of priority: editing first, then a shape
        /// selection, then the range selection, so only one of them is cut.
        /// </summary>
        async private Task CutAsync(IUIJob uiJob)
        {
            // The cast requires uiJob to derive from UIJobBase; any other job type makes this line
            // throw InvalidCastException before any work is done.
            CheckUIJob((SpreadsheetGear.UIJobBase)uiJob);
            // The layout check completes before any selection is read, so the cut acts on the view
            // as laid out at that point.
            await UIJobTasks.Wrap(uiJob, CheckLayoutActiveAsync(uiJob));
            // While a cell is being edited, the cut acts on the editor's content, not on cells or
            // shapes.
            if (IsEditingInternal)
                EditManager.Cut();
            else if(ShapeSelectionVerified is IShapeRange shapeSelection)
                ShapeClipboard.Cut(shapeSelection);
            else
            {
                // Casting uiJob to dynamic defers the choice of ExecuteAsync overload to run time,
                // based on the job's actual type.
                CommandManager commandManager = ActiveCommandManagerVerified;
                Command command = commandManager.CreateCommandCut(RangeSelectionVerified);
                await UIJobTasks.Wrap(uiJob, commandManager.ExecuteAsync((dynamic)uiJob, command));
            }
        }

        /// <summary>
        /// Runs its body at most once. _disposing is set before the first await, so a second call
        /// made during teardown sees it and returns without doing anything.
        /// </summary>
        async private Task DisposeOnUIJobAsync()
        {
            if (!IsDisposedView && !_disposing)
            {
                _disposing = true;
                // Stays null when there is no workbook set, and the finally block then skips
                // releasing a job.
                IUIJob uiJob = null;
                if (_workbookSet != null)
                {
                    uiJob = await GetUIJobAsync(UIJobAccess.ReadWrite, true, false, UIJobException.ThrowOnInvalidThread);
                }
                // The manager is kept in a local because _uiManager is cleared inside the try, yet
                // the finally block still needs it for RequestExclusiveUIAccess.
                IDocumentUIManager uiManager = _uiManager;
                try
                {
                    if (uiManager != null)
                    {
                        // Unbinding happens before any helper is disposed, while the tabs, panel
                        // and handlers are still attached.
                        await uiManager.UnbindFromWorkbookViewAsync(uiJob, this);
                        _uiManager = null;
                    }
                    if (_tabs != null)
                    {
                        _tabs.ClearSelection();
                        _tabs = null;
                    }
                    if (_sheetPanel != null)
                    {
                        _sheetPanel.Clear();
                        _sheetPanel = null;
                    }
                    if (_toolTipManager != null)
                    {
                        _toolTipManager.DisposeInternal();
                        _toolTipManager = null;
                    }
                    if (_keyHandler != null)
                    {
                        _keyHandler.Dispose();
                        _keyHandler = null;
                    }
                    if (_mouseHandler != null)
                    {
                        _mouseHandler.Dispose();
                        _mouseHandler = null;
                    }
                    if (_scrollHandler != null)
                    {
                        _scrollHandler.Dispose();
                        _scrollHandler = null;
                    }
                    if (_contextMenuManager != null)
                    {
                        _contextMenuManager.DisposeInternal();
                        _contextMenuManager = null;
                    }
                    // These fields are only dropped, not disposed, leaving the view holding no
                    // workbook or workbook set.
                    _tabBar = null;
                    _workbook = null;
                    _workbookSet = null;
                    _workbookViewDesign = null;
                    OwnerElementHost = null;
                }
                finally
                {
                    // The finally block runs even when unbinding or a helper's dispose throws, so
                    // the view still ends up marked disposed with _disposing reset.
                    _uiJob = null;
                    _disposing = false;
                    _disposed = true;
                    if (uiJob != null)
                    {
                        // The job is given exclusive access for the captured manager before it is
                        // disposed, and this happens only when a job was obtained.
                        uiJob.RequestExclusiveUIAccess(uiManager);
                        uiJob.Dispose(true);
                    }
                }
            }
        }

        /// <summary>
        /// Waits for layout, then returns the command manager's bool result for the command
        /// unchanged.
        /// </summary>
        async private Task<bool> ExecuteCommandAsync(IUIJob uiJob, Command command)
        {
            await UIJobTasks.Wrap(uiJob, CheckLayoutActiveAsync(uiJob));
            return await UIJobTasks.Wrap(uiJob, ActiveCommandManagerVerified.ExecuteAsync(uiJob, command));
        }

        /// <summary>
        /// Not raised while editing, when neither a subclass nor a handler could receive it, or
        /// when the sheet is already disposed.
        /// </summary>
        async internal Task RaiseActiveTabChangedAsync(IUIJob uiJob, ISheet sheet, int activeTabIndex)
        {
            if (!IsEditingInternal && (IsSubClassed || ActiveTabChanged != null) && !sheet.IsDisposed)
            {
                using(ActiveTabChangedEventArgs args = new ActiveTabChangedEventArgs((SpreadsheetGear.Windows.Controls.Threading.UIJob)uiJob, this, sheet, activeTabIndex))
                {
#pragma warning disable CS0168 // Variable is declared but never used
                    try
                    {
                        // A handler's exception is held back until WaitForCompletionAsync
                        // finishes, so work the handler started through args completes first. The
                        // rethrow is then caught by the outer catch, so callers never see handler
                        // errors.
                        Exception event_exception = null;
                        try { OnActiveTabChanged(args); }
                        catch(Exception e) { event_exception = e; }
                        await args.WaitForCompletionAsync();
                        if(event_exception != null)
                            throw event_exception;
                    }
                    catch (Exception e) {}
#pragma warning restore CS0168 // Variable is declared but never used
                }
            }
        }

        /// <summary>
        /// Unlike the tab and selection events, this one has no editing check, so it is raised
        /// during cell editing as well.
        /// </summary>
        async internal Task RaiseCalculateAsync(IUIJob uiJob)
        {
            if (IsSubClassed || Calculate != null)
            {
                using(CalculateEventArgs args = new CalculateEventArgs((SpreadsheetGear.UIJob)uiJob, this))
                {
#pragma warning disable CS0168 // Variable is declared but never used
                    try
                    {
                        Exception event_exception = null;
                        try { OnCalculate(args); }
                        catch(Exception e) { event_exception = e; }
                        await args.WaitForCompletionAsync();
                        if(event_exception != null)
                            throw event_exception;
                    }
                    catch(Exception e) {}
#pragma warning restore CS0168 // Variable is declared but never used
                }
            }
        }

        /// <summary>
        /// Here the using block sits inside the try, so an exception from creating or disposing the
        /// args is also discarded. In the other Raise methods such an exception would reach the
        /// caller.
        /// </summary>
        async internal Task RaiseRangeChangedAsync(IUIJob uiJob, IRange range)
        {
            if ((IsSubClassed || RangeChanged != null) && !range.IsDisposed)
            {
#pragma warning disable CS0168 // Variable is declared but never used
                try
                {
                    using(RangeChangedEventArgs args = new RangeChangedEventArgs((SpreadsheetGear.UIJob)uiJob, this, range))
                    {
                        Exception event_exception = null;
                        try { OnRangeChanged(args); }
                        catch (Exception e) { event_exception = e; }
                        await args.WaitForCompletionAsync();
                        if (event_exception != null)
                            throw event_exception;
                    }
                }
                catch (Exception e){}
#pragma warning restore CS0168 // Variable is declared but never used
            }
        }

        async internal Task RaiseRangeSelectionChangedAsync(IUIJob uiJob, IRange range)
        {
            // A null range passes the disposal check, so a selection change to no range is still
            // reported to handlers.
            if (!IsEditingInternal && (IsSubClassed || RangeSelectionChanged != null) && (range == null || !range.IsDisposed))
            {
                using(RangeSelectionChangedEventArgs args = new RangeSelectionChangedEventArgs((SpreadsheetGear.UIJob)uiJob, this, range))
                {
#pragma warning disable CS0168 // Variable is declared but never used
                    try
                    {
                        Exception event_exception = null;
                        try { OnRangeSelectionChanged(args); }
                        catch (Exception e) { event_exception = e; }
                        await args.WaitForCompletionAsync();
                        if (event_exception != null)
                            throw event_exception;
                    }
                    catch (Exception e){}
#pragma warning restore CS0168 // Variable is declared but never used
                }
            }
        }

        async internal Task RaiseShapeSelectionChangedAsync(IUIJob uiJob, IShapeRange shapeRange)
        {
            // As with range selection, a null shapeRange is still raised, for example when the
            // shape selection is cleared.
            if (!IsEditingInternal && (IsSubClassed || ShapeSelectionChanged != null) && (shapeRange == null || !shapeRange.IsDisposed))
            {
                using(ShapeSelectionChangedEventArgs args = new ShapeSelectionChangedEventArgs((SpreadsheetGear.UIJob)uiJob, this, shapeRange))
                {
#pragma warning disable CS0168 // Variable is declared but never used
                    try
                    {
                        Exception event_exception = null;
                        try { OnShapeSelectionChanged(args); }
                        catch (Exception e) { event_exception = e; }
                        await args.WaitForCompletionAsync();
                        if (event_exception != null)
                            throw event_exception;
                    }
                    catch (Exception e){}
#pragma warning restore CS0168 // Variable is declared but never used
                }
            }
        }

        /// <summary>
        /// Routes the copy the same way as CutAsync, editor first, then shapes, then cells, but
        /// without calling CheckUIJob first.
        /// </summary>
        async private Task CopyAsync(IUIJob uiJob)
        {
            await UIJobTasks.Wrap(uiJob, CheckLayoutActiveAsync(uiJob));
            if (IsEditingInternal)
                EditManager.Copy();
            else if(ShapeSelectionVerified is IShapeRange shapeSelection)
                ShapeClipboard.Copy(shapeSelection);
            else
            {
                // Copy goes through the command manager like cut, so it runs under the same job
                // and layout rules.
                CommandManager commandManager = ActiveCommandManagerVerified;
                Command command = commandManager.CreateCommandCopy(RangeSelectionVerified);
                await UIJobTasks.Wrap(uiJob, commandManager.ExecuteAsync((dynamic)uiJob, command));
            }
        }
    }

    [System.Windows.StyleTypedProperty(Property = "RowHeaderStyle", StyleTargetType = typeof(RowHeader))]
    [System.Windows.TemplatePart(Name = "VerticalScrollbarsPresenter", Type = typeof(VerticalScrollbarsPresenter))]
    [System.Windows.StyleTypedProperty(Property = "SheetTabStyle", StyleTargetType = typeof(SheetTab))]
    [System.Windows.StyleTypedProperty(Property = "SheetTabScrollButtonStyle", StyleTargetType = typeof(SheetTabScrollButton))]
    [System.Windows.TemplateVisualState(Name = "Disabled", GroupName = "CommonStates")]
    [System.Windows.TemplateVisualState(Name = "Normal", GroupName = "CommonStates")]
    [System.Windows.StyleTypedProperty(Property = "ColumnHeaderStyle", StyleTargetType = typeof(ColumnHeader))]
    [System.Windows.TemplatePart(Name = "SheetPresenter", Type = typeof(SheetPresenter))]
    [System.Windows.TemplatePart(Name = "HorizontalScrollbarsPresenter", Type = typeof(HorizontalScrollbarsPresenter))]
    public partial class WorkbookView : System.Windows.Controls.Control, WorkbookViewImpl.IParent, WorkbookViewImpl.IParent2, IWorkbookViewInternal, IWorkbookViewCommands, System.IDisposable
    {
    }
}
