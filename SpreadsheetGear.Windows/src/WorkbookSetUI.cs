/*
 * Bridges a workbook set's change notifications to its Windows UI: views, designer, auxiliary
 * window, explorers and tool window. Each engine callback such as OnCellChanged or OnSheetChanged
 * becomes a UIEvent stamped with the active view. The event is handled at once when the UI thread
 * is free and nothing is being processed; otherwise it is queued and a pump callback is posted to
 * a control with BeginInvoke. Cell and row changes are merged into one pending rectangle or row
 * span per sheet and flushed as single events. ProcessEventsAsync drains the queue, then
 * dispatches a shared idle event that applies deferred work such as clearing recent ranges. All UI
 * work runs inside one SyncUIContext entered in locked mode by the Invoke helpers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;
using SpreadsheetGear;
using SpreadsheetGear.Charts;
using SpreadsheetGear.Commands;
using SpreadsheetGear.Shapes;

internal sealed partial class WorkbookSetUI : WorkbookSetUIBase
{
	private ShapeHandler shapeHandler;
	private AuxiliaryWindow auxiliaryWindow;
	private ExplorerManager explorerManager;
	private EditHelper editHelper;
	private SelectionHelper selectionHelper;
	private ClipboardHelper clipboardHelper;
	private PumpCallback pumpCallback;
	private DesignerForm designer;
	private ToolWindow toolWindow;
	private UIEventDispatcher eventDispatcher;
	/// <summary>
	/// Control the pump callback was last posted to; stays set until PumpEvents finds no work, so
	/// SchedulePump does not post a second callback to the same control.
	/// </summary>
	private UIControl pumpControl;
	/// <summary>
	/// True while queued events, merged changes or an idle pass are waiting to be drained; cleared
	/// in ProcessEventsAsync only when the queue is empty and no merged cell or row change remains.
	/// </summary>
	private bool pumpScheduled;
	/// <summary>
	/// One shared idle event, created in the static constructor and dispatched by
	/// ProcessEventsAsync rather than queued.
	/// </summary>
	private static UIEvent idleEvent;
	/// <summary>
	/// Set by OnUpdate and cleared when the idle event is dispatched; makes HasPendingEvents report
	/// work even when the queue is empty.
	/// </summary>
	private bool idlePending;
	/// <summary>
	/// Greater than zero while ProcessEventsAsync is running, so MustQueue sends events raised by
	/// handlers to the queue instead of re-entering dispatch.
	/// </summary>
	private int processingDepth;
	private EventQueue<UIEvent> eventQueue;
	private LinkedList<IRange> recentRanges;
	private bool keepWorkbooksInSet;
	private bool promptOnClose;
	private bool savedFreezeUpdates;
	private bool savedFreezeSelection;
	/// <summary>
	/// Sheet whose cell changes are being merged into changedCells; null means nothing is pending.
	/// </summary>
	private IWorksheet changedCellsSheet;
	private CellBounds changedCells;
	private bool changedCellsAsValues;
	/// <summary>
	/// Sheet whose row changes are being merged into changedRowsFirst..changedRowsLast; null means
	/// nothing is pending.
	/// </summary>
	private IWorksheet changedRowsSheet;
	private int changedRowsFirst;
	private int changedRowsLast;
	private const int MaxRecentRanges = 10;
	private bool warned;
	internal CommandManager commandManager;
	private static object[] NoArgs;
	internal bool suppressUpdates;
	/// <summary>
	/// Work deferred until the next idle event, so several sheet or workbook changes in one burst
	/// clear the recent ranges only once.
	/// </summary>
	private PendingFlags pendingFlags;
	/// <summary>
	/// Starts true, so the first ShowToolWindowOnceAsync attaches the active view's tool window;
	/// DetachViewAsync sets it again when the current tool window's view goes away.
	/// </summary>
	private bool toolWindowPending;
	private SyncUIContext context;
	/// <summary>
	/// Path of the workbook waiting for a password, kept here because TryOpenWithPassword only
	/// receives the password arguments.
	/// </summary>
	private string passwordWorkbookPath;

	/// <summary>
	/// Creates the helper objects that hold this instance. The command manager is not created here;
	/// Attach adds it afterwards when asked to.
	/// </summary>
	private WorkbookSetUI(WorkbookSetImpl workbookSet) : base(workbookSet, false)
	{
		this.toolWindowPending = true;
		this.explorerManager = new ExplorerManager(this);
		this.eventDispatcher = new UIEventDispatcher(this);
		this.editHelper = new EditHelper(this);
		this.selectionHelper = new SelectionHelper(this);
		this.clipboardHelper = new ClipboardHelper(this);
		this.recentRanges = new LinkedList<IRange>();
		this.eventQueue.Initialize();
		this.promptOnClose = true;
		this.context = new SyncUIContext(this);
	}

	internal CommandManager GetCommandManager()
	{
		return this.commandManager;
	}

	/// <summary>
	/// Replaces the command manager only when it is a different instance, first clearing the old
	/// one's commands so its undo history is not left referring to this UI.
	/// </summary>
	internal void SetCommandManager(CommandManager manager)
	{
		if (this.commandManager != manager)
		{
			if (this.commandManager != null)
			{
				this.commandManager.ClearCommands();
			}
			this.commandManager = manager;
			this.commandManager.UpdateUndo();
		}
	}

	private static readonly object userNameLock = new object();

	private static volatile string cachedUserName = null;

	/// <summary>
	/// Reads the environment user name once under a lock, with a second null check inside it so
	/// concurrent callers do not read it twice. A failing or empty lookup falls back to a fixed
	/// default name, so the cached value is never null once this returns.
	/// </summary>
	private static void LoadUserName()
	{
		lock (WorkbookSetUI.userNameLock)
        {
            if (cachedUserName == null)
            {
                string userName = null;
                try {
                    userName = Environment.UserName;
                }
                catch
                {
                }
                if (string.IsNullOrEmpty(userName))
                    userName = "SpreadsheetGear User";
                cachedUserName = userName;
            }
        }
	}

	/// <summary>
	/// With inBackground true this only starts loading and may return null. Otherwise it loads
	/// synchronously when needed and returns the cached value.
	/// </summary>
	private static string GetCachedUserName(bool inBackground)
	{
		string text = WorkbookSetUI.cachedUserName;
		if (text == null)
		{
			if (inBackground)
			{
				TaskHelper.RunInBackground(new Action(WorkbookSetUI.LoadUserName));
			}
			else
			{
				WorkbookSetUI.LoadUserName();
				text = WorkbookSetUI.cachedUserName;
			}
		}
		return text;
	}

	/// <summary>
	/// Starts the user name lookup on a background task, so later GetUserName calls usually find
	/// the value already cached.
	/// </summary>
	static WorkbookSetUI()
	{
		idleEvent = CreateEvent(UIEventKind.Idle);
		NoArgs = new object[0];
		GetCachedUserName(true);
	}

	internal static void InitializeStatic()
	{
		WorkbookSetImpl.Initialize();
	}

	internal static WorkbookSetUI Attach(IWorkbookSet workbookSet)
	{
		return Attach(workbookSet as WorkbookSetImpl, true);
	}

	/// <summary>
	/// Returns the UI already attached when it is of this type and throws when a different UI type
	/// is attached. A new UI is created and registered with the set while the set's lock is held.
	/// </summary>
	internal static WorkbookSetUI Attach(WorkbookSetImpl workbookSet, bool createCommandManager = true)
	{
		if (workbookSet == null)
		{
			throw new ArgumentException("Invalid workbookSet.");
		}
		WorkbookSetUIBase existing = workbookSet.GetUI();
		if (existing != null)
		{
			WorkbookSetUI ui = existing as WorkbookSetUI;
			if (ui != null)
			{
				return ui;
			}
			throw new InvalidOperationException("Attempt to attach two incompatible UIs to a workbook set.");
		}
		workbookSet.AcquireLock();
		try
		{
			WorkbookSetUI created = new WorkbookSetUI(workbookSet);
			workbookSet.SetUI(created);
			if (createCommandManager)
			{
				created.commandManager = CommandManager.CreateCommandManager(created);
			}
			return created;
		}
		finally
		{
			workbookSet.ReleaseLock();
		}
	}

	/// <summary>
	/// Each Invoke overload enters the shared context in locked mode, runs the action and exits in
	/// a finally block, so the lock is released even when the action throws.
	/// </summary>
	internal void Invoke(UIContext.Operation operation, Action<UIContext> action)
	{
		context.Enter(UIContext.Mode.Locked);
		try
        {
			action(context);
        }
		finally
        {
			context.Exit(true);
        }
	}

	/// <summary>
	/// Blocks in SyncRunner.Wait on the action's task before leaving the context, so the work
	/// finishes while the lock is still held; the same task is then returned to the caller.
	/// </summary>
	internal Task<T0> InvokeAsync<T0>(UIContext.Operation operation, Func<UIContext, Task<T0>> action)
    {
		context.Enter(UIContext.Mode.Locked);
		try
        {
			Task<T0> resultTask = action(context);
			SyncRunner.Wait(context, (Task)resultTask);
			return resultTask;
        }
		finally
        {
			context.Exit(true);
        }
    }

	/// <summary>
	/// Same as the generic overload, but returns a completed task after waiting instead of the
	/// action's own task.
	/// </summary>
	internal Task InvokeAsync(UIContext.Operation operation, Func<UIContext, Task> action)
	{
		context.Enter(UIContext.Mode.Locked);
		try
		{
			SyncRunner.Wait(context, action(context));
		}
		finally
		{
			context.Exit(true);
		}

		return TaskHelper.CompletedTask;
	}

	internal override T0 Invoke<T0>(UIContext.Operation operation, Func<UIContext, T0> action)
	{
		context.Enter(UIContext.Mode.Locked);
		try
		{
			return action(context);
		}
		finally
		{
			context.Exit(true);
		}
	}

	internal override string GetUserName()
	{
		return WorkbookSetUI.GetCachedUserName(false);
	}

	/// <summary>
	/// Shows "Calculating" while calculation runs and the set's status text afterwards. The text is
	/// sent with BeginInvoke to the designer, only when it can invoke, and to the auxiliary window.
	/// Any exception is swallowed so a status update cannot disturb calculation.
	/// </summary>
	internal override void OnCalculationStatusChanged(bool calculating)
	{
		try
		{
			DesignerForm designerForm = this.GetDesigner();
			AuxiliaryWindow auxWindow = this.GetAuxiliaryWindow();
			WorkbookSetImpl workbookSet = this.WorkbookSet;
			if (designerForm != null || auxWindow != null)
			{
				if (workbookSet != null)
				{
					string text;
					if (calculating)
					{
						text = "Calculating";
					}
					else
					{
						text = workbookSet.GetStatusText();
					}
					WorkbookSetUI.StatusCallback callback = new WorkbookSetUI.StatusCallback(this.SetStatusText);
					object[] array = new object[]
					{
						text
					};
					if (designerForm != null && ((UIControl)designerForm).CanInvoke())
					{
						((UIControl)designerForm).BeginInvoke(callback, array);
					}
					if (auxWindow != null)
					{
						auxWindow.BeginInvoke(callback, array);
					}
				}
			}
		}
		catch
		{
		}
	}

	internal override void OnCalculation(CalculationInfo info)
	{
		UIEvent evt = this.NewEvent(UIEventKind.Calculation);
		evt.Set(info);
		this.Post(evt);
	}

	internal void RequestRedraw()
	{
		UIEvent evt = this.NewEvent(UIEventKind.Redraw);
		this.Post(evt);
	}

	internal override void OnRefresh()
	{
		UIEvent evt = this.NewEvent(UIEventKind.Refresh);
		this.Post(evt);
	}

	/// <summary>
	/// Drops a range change when the last queued event already reports the same change kind for the
	/// same range object, so repeated notifications for one range collapse into one event.
	/// </summary>
	internal override void OnRangeChanged(IRange range, RangeChange change)
	{
		UIEvent evt;
		lock (this)
		{
			evt = this.eventQueue.PeekLast();
			if (evt != null && evt.GetKind() == UIEventKind.RangeChanged && evt.GetRangeChange() == change && evt.GetRange() == range)
			{
				return;
			}
		}
		evt = this.NewEvent(UIEventKind.RangeChanged);
		evt.Set(range);
		evt.Set(change);
		this.Post(evt);
	}

	/// <summary>
	/// For Added and Restored the id of the first shape in the collection is put on the event. For
	/// Duplicated the event's change is set to Added.
	/// </summary>
	internal override void OnShapeChanged(ShapesImpl shapes, ShapeChange change)
	{
		UIEvent evt = this.NewEvent(UIEventKind.ShapeChanged);
		evt.Set(shapes);
		evt.Set(change);
		switch (change)
		{
		case ShapeChange.Added:
		case ShapeChange.Restored:
		{
			DrawingImpl.ShapeImpl shapeImpl = shapes.GetShape(0);
			evt.Set(shapeImpl.GetId());
			break;
		}
		case ShapeChange.Duplicated:
			evt.Set(ShapeChange.Added);
			break;
		}
		this.Post(evt);
	}

	internal override void OnChartChanged(IChart chart, ChartChange change)
	{
		UIEvent evt = this.NewEvent(UIEventKind.ChartChanged);
		evt.Set(chart);
		evt.Set(change);
		this.Post(evt);
	}

	/// <summary>
	/// Unless reset, marks an idle pass as pending. It is run at once, with flush and force, when
	/// the target control needs no marshaling and no processing is underway; otherwise a pump is
	/// scheduled. With reset the views are reset instead.
	/// </summary>
	internal override void OnUpdate(bool reset)
	{
		if (!reset)
		{
			UIControl control = this.GetTargetControl();
			if (control != null)
			{
				bool processNow = false;
				lock (this)
				{
					this.idlePending = true;
					if (this.MustQueue(control, WorkbookSetUI.idleEvent))
					{
						this.SchedulePump(control);
					}
					else
					{
						this.pumpScheduled = processNow = true;
					}
				}
				if (processNow)
				{
					this.ProcessNow(null, true, true);
				}
			}
		}
		else
		{
			this.GetViews().Reset();
		}
	}

	/// <summary>
	/// Merges row changes on the same sheet into one span, for example rows 10..12 and then 5..8
	/// become 5..12. A change on another sheet first flushes the pending span and then starts a new
	/// one. When the target control cannot invoke, the new span is flushed at once because no pump
	/// would run.
	/// </summary>
	internal override void OnRowsChanged(IWorksheet worksheet, int firstRow, int lastRow)
	{
		if (this.changedRowsSheet == worksheet)
		{
			if (firstRow < this.changedRowsFirst)
			{
				this.changedRowsFirst = firstRow;
			}
			if (lastRow > this.changedRowsLast)
			{
				this.changedRowsLast = lastRow;
				return;
			}
		}
		else
		{
			UIControl control = this.GetTargetControl();
			if (control != null)
			{
				if (this.changedRowsSheet != null)
				{
					this.FlushRowChanges();
				}
				bool canInvoke = control.CanInvoke();
				lock (this)
				{
					if (canInvoke)
					{
						this.SchedulePump(control);
					}
					this.changedRowsSheet = worksheet;
					this.changedRowsFirst = firstRow;
					this.changedRowsLast = lastRow;
				}
				if (!canInvoke)
				{
					this.FlushRowChanges();
					return;
				}
			}
		}
	}

	internal override void OnSheetChanged(ISheet sheet, SheetChange change)
	{
		UIEvent evt = this.NewEvent(UIEventKind.SheetChanged);
		evt.Set(sheet);
		evt.Set(change);
		this.Post(evt);
	}

	internal override void OnCellChanged(IWorksheet worksheet, int row, int column, bool asValues)
	{
		this.AddCellChange(worksheet, row, column, row, column, asValues);
	}

	internal override void OnCellsChanged(IWorksheet worksheet, int firstRow, int firstColumn, int lastRow, int lastColumn, bool asValues)
	{
		this.AddCellChange(worksheet, firstRow, firstColumn, lastRow, lastColumn, asValues);
	}

	/// <summary>
	/// Works like OnRowsChanged for cells: changes on the current sheet widen changedCells, and
	/// asValues stays true once any merged change asked for it. Both same-sheet paths return
	/// without taking the lock or looking up the target control.
	/// </summary>
	private void AddCellChange(IWorksheet worksheet, int firstRow, int firstColumn, int lastRow, int lastColumn, bool asValues)
	{
		if (this.changedCellsSheet == worksheet)
		{
            this.changedCells.Extend(firstRow, firstColumn, lastRow, lastColumn);
			this.changedCellsAsValues |= asValues;
			return;
		}
		UIControl control = this.GetTargetControl();
		if (control != null)
		{
			if (this.changedCellsSheet != null)
			{
				this.FlushCellChanges();
			}
			bool canInvoke = control.CanInvoke();
			lock (this)
			{
				if (canInvoke)
				{
					this.SchedulePump(control);
				}
				this.changedCellsSheet = worksheet;
				this.changedCells.Set(firstRow, firstColumn, lastRow, lastColumn);
				this.changedCellsAsValues = asValues;
			}
			if (!canInvoke)
			{
				this.FlushCellChanges();
				return;
			}
		}
	}

	internal override void OnWorkbookOpened(IWorkbook workbook)
	{
		UIEvent evt = this.NewEvent(UIEventKind.WorkbookOpened);
		evt.Set(workbook);
		this.Post(evt);
	}

	internal override void OnWorkbookChanged(IWorkbook workbook, WorkbookChange change)
	{
		UIEvent evt = this.NewEvent(UIEventKind.WorkbookChanged);
		evt.Set(workbook);
		evt.Set(change);
		this.Post(evt);
	}

	internal override void OnBeforeSave(IWorkbook workbook, SaveInfo info)
	{
	}

	internal override void OnBeforeClose(IWorkbook workbook, ref bool cancel)
	{
	}

	internal override void OnWorkbookClosed(IWorkbook workbook)
	{
		UIEvent evt = this.NewEvent(UIEventKind.WorkbookClosed);
		evt.Set(workbook);
		this.Post(evt);
	}

	internal override void OnWorkbookSaved(IWorkbook workbook)
	{
		UIEvent evt = this.NewEvent(UIEventKind.WorkbookSaved);
		evt.Set(workbook);
		this.Post(evt);
	}

	internal override void OnWorkbookSetChanged(WorkbookSetChange change)
	{
		UIEvent evt = this.NewEvent(UIEventKind.WorkbookSetChanged);
		evt.Set((IWorkbookSet)this.WorkbookSet);
		evt.Set(change);
		this.Post(evt);
	}

	internal override void OnWindowInfoChanged(IWorkbookWindowInfo windowInfo, WindowInfoChange change)
	{
		UIEvent evt = this.NewEvent(UIEventKind.WindowInfoChanged);
		evt.Set(windowInfo);
		evt.Set(change);
		this.Post(evt);
	}

	internal override void OnWorksheetWindowInfoChanged(IWorksheetWindowInfo windowInfo, WorksheetWindowInfoChange change)
	{
		UIEvent evt = this.NewEvent(UIEventKind.WorksheetWindowInfoChanged);
		evt.Set(windowInfo);
		evt.Set(change);
		this.Post(evt);
	}

	internal bool HasPendingCellChanges()
	{
		return this.changedCellsSheet != null || this.changedRowsSheet != null;
	}

	/// <summary>
	/// Returns true when at least one merged cell or row change was turned into an event.
	/// ProcessEventsAsync uses this result to read the queue again.
	/// </summary>
	internal override bool FlushPendingChanges()
	{
		bool result = false;
		if (this.changedCellsSheet != null)
		{
			this.FlushCellChanges();
			result = true;
		}
		if (this.changedRowsSheet != null)
		{
			this.FlushRowChanges();
			result = true;
		}
		return result;
	}

	/// <summary>
	/// The pending sheet is cleared before posting, so a row change reported while the event is
	/// handled starts a new span instead of widening this one.
	/// </summary>
	private void FlushRowChanges()
	{
		UIEvent evt = this.NewEvent(UIEventKind.RowsChanged);
		evt.Set((ISheet)this.changedRowsSheet);
		this.changedRowsSheet = null;
		evt.Set(this.changedRowsFirst, this.changedRowsLast);
		this.Post(evt);
	}

	/// <summary>
	/// Merged changes made as values become a RangeChanged event of kind Values over the whole
	/// rectangle; all others are posted as CellsChanged with the raw bounds.
	/// </summary>
	private void FlushCellChanges()
	{
		IWorksheet worksheet = this.changedCellsSheet;
		this.changedCellsSheet = null;
		if (this.changedCellsAsValues)
		{
			IRange range = worksheet.Cells[this.changedCells.GetFirstRow(), this.changedCells.GetFirstColumn(), this.changedCells.GetLastRow(), this.changedCells.GetLastColumn()];
			this.OnRangeChanged(range, RangeChange.Values);
			return;
		}
		UIEvent evt = this.NewEvent(UIEventKind.CellsChanged);
		evt.Set((ISheet)worksheet);
		evt.Set(this.changedCells);
		this.Post(evt);
	}

	/// <summary>
	/// Raised on the view's own control: queued with a pump when called off its thread, otherwise
	/// processed directly.
	/// </summary>
	internal void RaiseEvent(IViewControl view, UIEventKind kind)
	{
		UIEvent evt = this.NewEvent(kind);
		evt.SetTarget(view);
		if (((UIControl)view).InvokeRequired)
		{
			this.Enqueue(evt, (UIControl)view);
			return;
		}
		this.Process(evt, false);
	}

	/// <summary>
	/// Queues when dispatch is already underway, to avoid re-entrant handling, or when the control
	/// is owned by another thread.
	/// </summary>
	private bool MustQueue(UIControl control, UIEvent evt)
	{
		return this.processingDepth != 0 || control.InvokeRequired;
	}

	/// <summary>
	/// Events are discarded when there is no target control, because nothing could display them.
	/// </summary>
	private void Post(UIEvent evt)
	{
		UIControl control = this.GetTargetControl();
		if (control != null)
		{
			if (this.MustQueue(control, evt))
			{
				this.Enqueue(evt, control);
				return;
			}
			this.Process(evt, false);
		}
	}

	/// <summary>
	/// When other events are still pending, the new event is appended behind them and the whole
	/// queue is drained, which keeps events in order. The work runs directly when already inside
	/// the context and through Invoke otherwise.
	/// </summary>
	private void Process(UIEvent evt, bool flush)
	{
		if (this.HasPendingEvents(flush))
		{
			this.Enqueue(evt, null);
			evt = null;
		}
		if (this.IsInContext())
		{
			this.ProcessNow(evt, flush, false);
			return;
		}
		this.Invoke(UIContext.Operation.General, ctx => { this.ProcessNow(evt, flush, false); });
	}

	/// <summary>
	/// A single event is dispatched on its own; a null event means drain the queue. Either way the
	/// call blocks until the async work completes.
	/// </summary>
	private void ProcessNow(UIEvent evt, bool flush, bool force)
	{
		if (evt != null)
		{
			SyncRunner.Wait(context, this.DispatchEventAsync(context, evt));
			return;
		}
		SyncRunner.Wait(context, this.ProcessEventsAsync(context, flush, force));
	}

	/// <summary>
	/// Urgent events go to the front of the queue. Without a control only pumpScheduled is set, and
	/// a later drain in the current call path is left to process the event.
	/// </summary>
	private void Enqueue(UIEvent evt, UIControl control)
	{
		lock (this)
		{
			if (evt.IsUrgent())
			{
				this.eventQueue.AddFirst(evt);
			}
			else
			{
				this.eventQueue.AddLast(evt);
			}
			if (control != null)
			{
				this.SchedulePump(control);
			}
			else
			{
				this.pumpScheduled = true;
			}
		}
	}

	internal void ClearPumpControl()
	{
		lock (this)
		{
			this.pumpControl = null;
		}
	}

	/// <summary>
	/// Posts PumpEvents to the control only when no pump is scheduled or the pump belongs to
	/// another control. The post happens only when we are outside the context or on another thread,
	/// and only if the control can invoke; pumpControl is recorded only when the callback was
	/// actually posted.
	/// </summary>
	private void SchedulePump(UIControl control)
	{
		if (!this.pumpScheduled || this.pumpControl != control)
		{
			this.pumpScheduled = true;
			if (this.pumpCallback == null)
			{
				this.pumpCallback = new WorkbookSetUI.PumpCallback(this.PumpEvents);
			}
			if (this.pumpControl != control)
			{
				if (!this.IsInContext() || control.InvokeRequired)
				{
					if (control.CanInvoke())
					{
						control.BeginInvoke(this.pumpCallback, WorkbookSetUI.NoArgs);
						this.pumpControl = control;
						return;
					}
				}
			}
		}
	}

	/// <summary>
	/// Runs on the UI thread from BeginInvoke. Each pass enters and exits the locked context with
	/// an action that does nothing, and the loop stops once HasPendingWork reports nothing left.
	/// Clearing pumpControl then lets the next SchedulePump post a fresh callback.
	/// </summary>
	private async void PumpEvents()
    {
		while (true)
		{
			lock (this)
			{
				if (!this.HasPendingWork())
				{
					this.pumpControl = null;
					return;
				}
			}
			await this.InvokeAsync(UIContext.Operation.ProcessEvents, ctx => TaskHelper.CompletedTask);
		}
    }

	internal Task InvokeOnActiveViewAsync(UIContext.Operation operation, Func<UIContext, Task> action)
	{
		WorkbookViewBase view = this.GetActiveView();
		if (view != null)
		{
			Task task = this.InvokeOnViewAsync(view, operation, action);
			return task;
		}
		return TaskHelper.CompletedTask;
	}

	/// <summary>
	/// Only exceptions thrown synchronously by the action are caught and shown through
	/// ReportErrorAsync; a fault inside the returned task passes through unchanged.
	/// </summary>
	internal Task InvokeOnViewAsync(WorkbookViewBase view, UIContext.Operation operation, Func<UIContext, Task> action)
	{
		return view.InvokeAsync(operation, ctx =>
		{
			try
			{
				return action(ctx);
			}
			catch (Exception ex)
			{
				return this.ReportErrorAsync(ctx, ex);
			}
		});
	}

	internal override bool IsInvokeRequired()
	{
		UIControl control = this.GetTargetControl();
		return control != null && control.InvokeRequired;
	}

	internal bool IsTracing()
	{
		return false;
	}

	[Conditional("DEBUG")]
	internal void Trace(bool value, bool detailed = false)
	{
	}

	/// <summary>
	/// With flush, any scheduled pump counts as pending, which includes merged cell and row
	/// changes; without flush, only an idle request or a non-empty queue counts.
	/// </summary>
	internal bool HasPendingEvents(bool flush)
	{
		return flush ? this.pumpScheduled : this.idlePending || !this.eventQueue.IsEmpty();
	}

	internal Task ProcessPendingAsync(UIContext ctx)
	{
		if (!this.HasPendingWork())
		{
			return TaskHelper.CompletedTask;
		}
		return this.DrainEventsAsync(ctx);
	}

	/// <summary>
	/// Does nothing when called off the control's thread, leaving the work to the pump posted to
	/// that control.
	/// </summary>
	internal Task ProcessPendingAsync(UIContext ctx, UIControl control)
	{
		if (!this.HasPendingWork() || control.InvokeRequired)
		{
			return TaskHelper.CompletedTask;
		}
		return this.DrainEventsAsync(ctx);
	}

	private async Task DrainEventsAsync(UIContext ctx)
    {
		await TaskHelper.WithContext(ctx, ctx.EnterAsync(UIContext.Mode.Locked));
		try
		{
			await this.ProcessEventsAsync(ctx, true, false);
		}
		finally
		{
			await TaskHelper.WithContext(ctx, ctx.ExitAsync());
		}
    }

	/// <summary>
	/// Raises processingDepth so events posted by handlers are queued, and restores the saved value
	/// in finally. Once the queue is empty, merged changes are flushed when flush is set, and the
	/// new event is taken from the queue. The idle event is then dispatched with the depth lowered
	/// by one so idle handlers can post directly. Afterwards force is recomputed, so the loop runs
	/// again only if the idle pass produced more work.
	/// </summary>
	internal override async Task ProcessEventsAsync(UIContext ctx, bool flush, bool force)
    {
		int savedDepth = this.processingDepth;
		this.processingDepth = savedDepth + 1;
		try
		{
			while (true)
			{
				UIEvent evt;
				lock (this)
				{
					evt = this.eventQueue.RemoveFirst();
					if (evt == null)
					{
						if (flush && this.FlushPendingChanges())
						{
							evt = this.eventQueue.RemoveFirst();
						}
						// pumpScheduled stays true while merged cell or row changes remain, so a
						// later flush still picks them up.
						if (evt == null && !this.HasPendingCellChanges())
						{
							this.pumpScheduled = false;
						}
					}
				}
				if (evt != null)
				{
					await TaskHelper.WithContext(ctx, this.DispatchEventAsync(ctx, evt));
					continue;
				}
				if (!(this.idlePending | force))
				{
					break;
				}
				this.processingDepth = this.processingDepth - 1;
				await TaskHelper.WithContext(ctx, this.DispatchEventAsync(ctx, WorkbookSetUI.idleEvent));
				this.processingDepth = this.processingDepth + 1;
				force = this.HasPendingEvents(flush);
			}
		}
		finally
		{
			this.processingDepth = savedDepth;
		}
    }
		
	private void SetStatusText(string text)
	{
		DesignerForm designerForm = this.GetDesigner();
		if (designerForm != null)
		{
			designerForm.SetStatus(text);
		}
		AuxiliaryWindow auxWindow = this.GetAuxiliaryWindow();
		if (auxWindow != null)
		{
			auxWindow.SetStatus(text);
		}
	}

	private static UIEvent CreateEvent(UIEventKind kind)
	{
		UIEvent res = new UIEvent();
		res.Set(kind);
		return res;
	}

	/// <summary>
	/// Every event carries the view that was active when it was created, so handlers can tell which
	/// view the change came from.
	/// </summary>
	private UIEvent NewEvent(UIEventKind kind)
	{
		UIEvent evt = WorkbookSetUI.CreateEvent(kind);
		IViewControl activeView = this.GetViews().GetActive();
		if (activeView != null)
		{
			evt.Set(activeView);
		}
		return evt;
	}

	/// <summary>
	/// The command manager sees each event first, then this class updates its own state for a few
	/// kinds, and then the event fans out in a fixed order: views, event dispatcher, explorers,
	/// designer, auxiliary window and open tool window. Recent ranges are only marked for clearing
	/// here and are cleared on the next idle event.
	/// </summary>
	private async Task DispatchEventAsync(UIContext ctx, UIEvent evt)
    {
		this.GetCommandManager().OnStateChange(this, evt);
		switch (evt.GetKind())
		{
		case UIEventKind.Idle:
			this.idlePending = false;
			this.ApplyPendingFlags();
			break;
		case UIEventKind.SheetChanged:
			if (evt.GetSheetChange() == SheetChange.Deleted)
			{
				this.MarkClearRecentRanges();
			}
			break;
		case UIEventKind.WorkbookChanged:
			WorkbookChange change = evt.GetWorkbookChange();
			if (change == WorkbookChange.Activated || change == WorkbookChange.NamesChanged || change == WorkbookChange.SheetsChanged)
			{
				this.MarkClearRecentRanges();
			}
			break;
		case UIEventKind.WorkbookClosed:
			this.MarkClearRecentRanges();
			break;
		case UIEventKind.ControlDisposed:
			this.ClearPumpControl();
			// A disposed control is never used again as the pump target, and the tool window is
			// closed unless the whole UI is being disposed.
			if (!this.IsDisposing())
			{
				await TaskHelper.WithContext(ctx, this.CloseToolWindowAsync(ctx));
			}
			break;
		}
		await TaskHelper.WithContext(ctx, this.GetViews().OnStateChangeAsync(ctx, this, evt));
		await TaskHelper.WithContext(ctx, this.GetEventDispatcher().OnStateChangeAsync(ctx, this, evt));
		await TaskHelper.WithContext(ctx, this.GetExplorerManager().OnStateChangeAsync(ctx, this, evt));
		if (this.HasDesigner())
		{
			this.GetDesigner().OnStateChange(this, evt);
		}
		if (this.HasAuxiliaryWindow())
		{
			await TaskHelper.WithContext(ctx, this.GetAuxiliaryWindow().OnStateChangeAsync(ctx, this, evt));
		}
		if (this.IsToolWindowOpen())
		{
			this.GetToolWindow().OnStateChange(this, evt);
		}
    }

	private void MarkClearRecentRanges()
	{
		this.pendingFlags |= PendingFlags.ClearRecentRanges;
	}

	private void ApplyPendingFlags()
	{
		if ((this.pendingFlags & PendingFlags.ClearRecentRanges) != 0)
		{
			this.ClearRecentRanges();
		}
		this.pendingFlags = PendingFlags.None;
	}

	/// <summary>
	/// Deactivate and Activate change the active view directly. Any other request is passed to the
	/// view itself, and only when it is not already active.
	/// </summary>
	internal void ActivateView(WorkbookViewBase view, ActivationRequest request)
	{
		switch (request)
		{
		case ActivationRequest.Deactivate:
			this.GetViews().SetActive(null);
			return;
		case ActivationRequest.Activate:
			this.GetViews().SetActive((IViewControl)view);
			return;
		}
		if (view != this.GetViews().GetActive())
		{
			view.ApplyActivation(request);
		}
	}

	internal override async Task RaiseEventAsync(UIContext ctx, IViewControl view, UIEventKind kind)
    {
		UIEvent evt = this.NewEvent(kind);
		evt.SetTarget(view);
		await TaskHelper.WithContext(ctx, this.DispatchEventAsync(ctx, evt));
    }

	internal bool IsDesignerAllowed()
	{
		return this.HasDesigner() || (this.HasViews() && this.GetActiveView().AllowWorkbookDesigner);
	}

	internal bool GetKeepWorkbooksInSet()
	{
		return this.keepWorkbooksInSet;
    }

	internal void SetKeepWorkbooksInSet(bool value)
	{
		this.keepWorkbooksInSet = value;
	}

	internal WorkbookViewBase GetActiveView()
	{
		return (WorkbookViewBase)this.GetPrimaryControl();
	}

	internal ViewState GetActiveViewState()
	{
		WorkbookViewBase view = this.GetActiveView();
		if (view == null)
		{
			return null;
		}
		return view.GetState();
	}

	/// <summary>
	/// Prefers the focused view control, then the designer form if it can invoke, then the primary
	/// control; returns null when none exists.
	/// </summary>
	internal UIControl GetTargetControl()
	{
		UIControl control = this.GetViews().GetFocusedControl();
		if (control == null)
		{
			control = (UIControl)this.GetDesignerForm();
			if (control != null && !control.CanInvoke())
			{
				control = null;
			}
		}
		if (control == null)
		{
			control = this.GetPrimaryControl();
		}
		return control;
	}

	/// <summary>
	/// The active view's dialog service is used before the designer's. Null means no dialogs can be
	/// shown, and the Show methods below then return defaults.
	/// </summary>
	internal DialogService GetDialogService()
	{
		if (this.HasViews())
		{
			return this.GetActiveView().GetDialogService();
		}
		if (this.HasDesigner())
		{
			return this.GetDesigner().GetDialogService();
		}
		return null;
	}

	internal override IUIEventDispatcher GetDispatcher()
	{
		return this.eventDispatcher;
	}

	internal UIEventDispatcher GetEventDispatcher()
	{
		return this.eventDispatcher;
	}

	internal ViewOptions GetViewOptions()
	{
		if (!this.HasViews())
		{
			return null;
		}
		return this.GetActiveView().GetOptions();
	}

	internal ExplorerManager GetExplorerManager()
	{
		return this.explorerManager;
	}

	internal ToolWindow GetToolWindow()
	{
		return this.toolWindow;
	}

	internal void SetToolWindow(ToolWindow window)
	{
		this.toolWindow = window;
	}

	internal bool HasViews()
	{
		return this.GetViews().HasViews();
	}

	internal bool HasDialogService()
	{
		return this.GetDialogService() != null;
	}

	internal bool HasViewOptions()
	{
		return this.GetViewOptions() != null;
	}

	internal bool HasShapeHandler()
	{
		return this.GetShapeHandler() != null;
	}

	internal bool IsToolWindowOpen()
	{
		return this.GetToolWindow() != null && this.GetToolWindow().IsVisible();
	}

	internal bool HasAuxiliaryWindow()
	{
		return this.GetAuxiliaryWindow() != null;
	}

	internal bool HasUI()
	{
		return this.HasDesigner() || this.HasViews();
	}

	internal bool HasDesigner()
	{
		return this.GetDesignerForm() != null;
	}

	internal SelectionHelper GetSelectionHelper()
	{
		return this.selectionHelper;
	}

	internal UILock GetLock()
	{
		return this.CreateLock();
	}

	internal bool GetPromptOnClose()
	{
		return this.promptOnClose;
	}

	internal void SetPromptOnClose(bool value)
	{
		this.promptOnClose = value;
	}

	internal EditHelper GetEditHelper()
	{
		return this.editHelper;
	}

	internal ClipboardHelper GetClipboardHelper()
	{
		return this.clipboardHelper;
	}

	internal AuxiliaryWindow GetAuxiliaryWindow()
	{
		return this.auxiliaryWindow;
	}

	internal void SetAuxiliaryWindow(AuxiliaryWindow window)
	{
		this.auxiliaryWindow = window;
	}

	internal ShapeHandler GetShapeHandler()
	{
		return this.shapeHandler;
	}

	internal void SetShapeHandler(ShapeHandler handler)
	{
		this.shapeHandler = handler;
	}

	internal override IDesignerForm GetDesignerForm()
	{
		return this.designer;
	}

	internal DesignerForm GetDesigner()
	{
		return this.designer;
	}

	/// <summary>
	/// Clearing the designer may detach this UI from the workbook set when no views remain either.
	/// </summary>
	internal void SetDesigner(DesignerForm form)
	{
		this.designer = form;
		if (form == null)
		{
			this.ReleaseIfUnused();
		}
	}

	internal IWorkbooks GetWorkbooks()
	{
		return this.WorkbookSet.GetWorkbooks();
	}

	/// <summary>
	/// Prepares the designer before the view is created. A view is activated, and shown in the
	/// designer when requested, only if creation returned one.
	/// </summary>
	internal async Task<WorkbookViewBase> OpenViewAsync(UIContext ctx, IWorkbook workbook, bool show)
    {
		if (this.HasDesigner())
		{
			this.GetDesigner().PrepareForView();
		}
		IViewControl created = await TaskHelper.WithContext(ctx, this.GetViews().CreateViewAsync(ctx, workbook));
		WorkbookViewBase view = (WorkbookViewBase)created;
		if (view != null)
		{
			await TaskHelper.WithContext(ctx, this.ActivateViewAsync(ctx, view, show));
		}
		return view;
    }

	internal async Task ActivateViewAsync(UIContext ctx, WorkbookViewBase view, bool show)
    {
		await TaskHelper.WithContext(ctx, this.GetViews().ActivateAsync(ctx, (IViewControl)view));
		await TaskHelper.WithContext(ctx, this.AttachToolWindowForViewAsync(ctx, view));
		if (show && this.HasDesigner())
		{
			this.GetDesigner().ShowView(view);
		}
    }

	/// <summary>
	/// A different window replaces the current one, which is closed without disposing; attaching
	/// the same window again does nothing.
	/// </summary>
	internal Task AttachToolWindowAsync(UIContext ctx, ToolWindow window)
	{
		if (this.toolWindow != window)
		{
			this.CloseToolWindow(false);
			return TaskHelper.WithContext(ctx, window.AttachAsync(ctx, this, true, true));
		}
		return TaskHelper.CompletedTask;
    }

	internal async Task AttachViewAsync(UIContext ctx, IViewControl view)
    {
		await TaskHelper.WithContext(ctx, this.GetViews().AttachAsync(ctx, view));
		ToolWindow window = view.GetAttachedWindow() as ToolWindow;
		if (window != null)
		{
			await TaskHelper.WithContext(ctx, window.AttachAsync(ctx, this, false, false));
		}
    }

	/// <summary>
	/// Looks at each view's active sheet view first, then its other sheet views, and keeps the
	/// first match; later views are skipped once one is found.
	/// </summary>
	internal SheetView FindSheetView(ISheet sheet)
	{
		SheetView found = null;
		this.GetViews().ForEach(view =>
		{
			if (found == null)
			{
				SheetView candidate = ((WorkbookViewBase)view).GetActiveSheetView();
				if (candidate != null && candidate.GetSheet() == sheet)
				{
					found = candidate;
					return;
				}
				candidate = view.GetSheetViews().Find(sheet);
				if (candidate != null)
				{
					found = candidate;
				}
			}
		});
		return found;
	}

	/// <summary>
	/// A detached view's tool window is unbound. When that window was the current one,
	/// toolWindowPending is set so the next ShowToolWindowOnceAsync attaches a window again. The
	/// view's undo commands are dropped last.
	/// </summary>
	internal async Task DetachViewAsync(UIContext ctx, IViewControl view)
    {
		await TaskHelper.WithContext(ctx, this.GetViews().DetachAsync(ctx, view));
		ToolWindow window = view.GetAttachedWindow() as ToolWindow;
		if (window != null)
		{
			if (this.toolWindow == window)
			{
				this.toolWindowPending = true;
			}
			await TaskHelper.WithContext(ctx, window.AttachAsync(ctx, null, false, false));
		}
		this.ReleaseIfUnused();
		this.GetCommandManager().ClearCommands((_WorkbookView)view);
    }

	/// <summary>
	/// When no views and no designer are left, this UI is removed from the set under the set's lock
	/// and the tool window is closed with disposing.
	/// </summary>
	internal override void ReleaseIfUnused()
	{
		if (this.GetViews().GetAll().Count == 0 && !this.HasDesigner())
		{
			this.BeginLock();
			try
			{
				this.WorkbookSet.SetUI(null);
			}
			finally
			{
				this.EndLock();
			}
			this.CloseToolWindow(true);
		}
	}

	internal object GetShapeObject(IShape shape)
	{
		if (!this.HasShapeHandler())
		{
			return null;
		}
		return this.GetShapeHandler().GetShapeObject(shape);
	}

	/// <summary>
	/// One-shot: the flag is cleared even when a tool window is already open, so later calls do
	/// nothing until DetachViewAsync sets it again.
	/// </summary>
	internal Task ShowToolWindowOnceAsync(UIContext ctx)
	{
		if (this.toolWindowPending)
		{
			this.toolWindowPending = false;
			if (!this.IsToolWindowOpen())
			{
				return TaskHelper.WithContext(ctx, this.AttachToolWindowForViewAsync(ctx, this.GetActiveView()));
			}
		}
		return TaskHelper.CompletedTask;
	}

	private Task AttachToolWindowForViewAsync(UIContext ctx, WorkbookViewBase view)
	{
		if (view != null)
		{
			ToolWindow window = view.GetToolWindow();
			if (window != null)
			{
				return TaskHelper.WithContext(ctx, this.AttachToolWindowAsync(ctx, window));
			}
		}
		return TaskHelper.CompletedTask;
	}

	/// <summary>
	/// Only an open window that is not yet disposed is closed. The field is cleared only in that
	/// case.
	/// </summary>
	private void CloseToolWindow(bool disposing)
	{
		if (this.IsToolWindowOpen() && !this.GetToolWindow().IsDisposed())
		{
			this.GetToolWindow().Close(disposing);
			this.toolWindow = null;
		}
	}

	internal Task CloseToolWindowAsync(UIContext ctx)
	{
		if (!this.IsToolWindowOpen())
		{
			return TaskHelper.CompletedTask;
		}
		return TaskHelper.WithContext(ctx, this.GetToolWindow().CloseAsync(ctx));
	}

	internal UIContext GetContext(UIContext.Operation operation)
	{
		return this.context;
	}

	internal void ReleaseContext(UIContext ctx)
	{
	}

	internal override void ClearUndo()
	{
		this.GetCommandManager().ClearCommands();
	}

	internal override void RefreshActiveView()
	{
		WorkbookViewBase view = this.GetActiveView();
		if (view != null)
		{
			view.Refresh();
		}
	}

	internal override void AcquireLock()
	{
		this.CreateLock();
	}

	internal override void BeginLock()
	{
		this.WorkbookSet.AcquireLock();
	}

	internal override void EndLock()
	{
		this.WorkbookSet.ReleaseLockInternal();
	}

	internal void InvalidateControl()
	{
		UIControl control = this.GetTargetControl();
		if (control != null)
		{
			((IInvalidatable)control).InvalidateAll();
		}
	}

	internal UILock CreateLock()
	{
		return UILock.Acquire(this);
	}

	/// <summary>
	/// Saves the active view's freeze flags in a single slot and freezes both. ResumeViewUpdates
	/// restores them, so calls must be paired; a second suspend before a resume replaces the saved
	/// values.
	/// </summary>
	internal void SuspendViewUpdates()
	{
		WorkbookViewBase view = this.GetActiveView();
		if (view != null)
		{
			this.savedFreezeUpdates = view.GetFreezeUpdates();
			this.savedFreezeSelection = view.GetFreezeSelection();
			view.SetFreezeUpdates(true);
			view.SetFreezeSelection(true);
		}
	}

	internal void ResumeViewUpdates()
	{
		WorkbookViewBase view = this.GetActiveView();
		if (view != null)
		{
			view.SetFreezeUpdates(this.savedFreezeUpdates);
			view.SetFreezeSelection(this.savedFreezeSelection);
		}
	}

	/// <summary>
	/// Moves an equal range to the end, so the list holds no duplicates and the newest entry is
	/// last. It keeps at most MaxRecentRanges entries: adding an eleventh new range to ten drops
	/// the oldest.
	/// </summary>
	internal void AddRecentRange(IRange range)
	{
		for (LinkedListNode<IRange> node = this.recentRanges.First; node != null; node = node.Next)
		{
			if (node.Value.Equals(range))
			{
				this.recentRanges.Remove(node);
				break;
			}
		}
		this.recentRanges.AddLast(range);
		this.TrimRecentRanges();
	}

	private void ClearRecentRanges()
	{
		while (this.recentRanges.Count != 0)
		{
			this.recentRanges.RemoveFirst();
		}
	}

	private void TrimRecentRanges()
	{
		while (this.recentRanges.Count > MaxRecentRanges)
		{
			this.recentRanges.RemoveFirst();
		}
	}

	/// <summary>
	/// Synchronous wrapper that runs the async lookup inside the locked context and blocks until
	/// the list is filled.
	/// </summary>
	internal List<string> GetGotoReferences(bool includeRecent)
	{
		List<string> references = null;
		this.Invoke(UIContext.Operation.General, ctx => { references = SyncRunner.Wait(ctx, this.GetGotoReferencesAsync(ctx, includeRecent)); });
		return references;
	}

	/// <summary>
	/// Returns an empty list when the validator has no worksheet. Otherwise it lists recent ranges
	/// newest first, then visible workbook-scope names, then names local to this sheet under their
	/// short form, skipping a local name already in the list. Only names that refer to a range are
	/// included.
	/// </summary>
	internal async Task<List<string>> GetGotoReferencesAsync(UIContext ctx, bool includeRecent)
	{
		List<string> references = new List<string>();
		ActiveValidator validator = await this.GetCommandManager().GetActiveValidatorAsync(ctx);
		IWorksheet worksheet = validator.GetWorksheet();
		if (worksheet != null)
		{
			if (includeRecent)
			{
				LinkedListNode<IRange> node = this.recentRanges.Last;
				while (node != null)
				{
					IRange range = node.Value;
					// Ranges on another sheet get an external address that includes the sheet, so
					// the address still resolves when evaluated from this worksheet.
					bool external = range.Worksheet != worksheet;
					string address = range.GetAddress(true, true, ReferenceStyle.A1, external, null);
					IRange resolved = worksheet.EvaluateRange(address);
					if (resolved != null)
					{
						references.Add(address);
					}
					// The cursor moves to the previous node before the entry is removed, so
					// removing a range that no longer resolves does not break the walk.
					node = node.Previous;
					if (resolved == null)
					{
						this.recentRanges.Remove(range);
					}
				}
			}
			INames names = worksheet.Workbook.Names;
			for (int i = 0; i < names.Count; i++)
			{
				IName name = names[i];
				if (name.Visible && name.RefersToRange != null)
				{
					if (!WorkbookUtil.IsSheetLocal(name))
					{
						references.Add(name.Name);
					}
					else if (WorkbookUtil.IsLocalTo(name, worksheet))
					{
						string localName = WorkbookUtil.GetLocalName(name);
						if (!references.Contains(localName))
						{
							references.Add(localName);
						}
					}
				}
			}
		}
		return references;
	}

	internal Task GotoAsync(UIContext ctx, string reference)
	{
		return this.GotoAsync(ctx, reference, NavigationMode.Select);
	}

	/// <summary>
	/// Does nothing when the active validator reports it is not valid.
	/// </summary>
	internal async Task GotoAsync(UIContext ctx, string reference, NavigationMode mode)
	{
		ActiveValidator validator = await TaskHelper.WithContext(ctx, this.GetCommandManager().GetActiveValidatorAsync(ctx));
		if (validator.IsValid())
		{
			await TaskHelper.WithContext(ctx, this.GotoAsync(ctx, validator.GetWorksheet(), reference, mode));
		}
	}

	internal override Task<MessageResult> ShowMessageAsync(UIContext ctx, string text, MessageButtons buttons)
	{
		if (this.HasDialogService())
		{
			return TaskHelper.WithContext(ctx, this.GetDialogService().ShowMessageAsync(ctx, text, buttons));
		}
		return TaskHelper.FromResult(MessageResult.OK);
	}

	internal Task<MessageResult> ShowSaveAsDialogAsync(UIContext ctx, SaveAsRequest request)
	{
		if (this.HasDialogService())
		{
			return TaskHelper.WithContext(ctx, this.GetDialogService().ShowSaveAsDialogAsync(ctx, request));
		}
		return TaskHelper.FromResult(MessageResult.Cancel);
	}

	/// <summary>
	/// With a file name and no save-as request the workbook is saved in place through a command.
	/// Otherwise the save-as dialog decides, and only OK counts as saved.
	/// </summary>
	internal async Task<bool> SaveWorkbookAsync(UIContext ctx, IWorkbook workbook, bool saveAs, bool closing)
	{
		if (!saveAs && WorkbookUtil.HasFileName(workbook))
		{
			return await this.GetCommandManager().ExecuteAsync(ctx, new WorkbookCommands.Save(workbook, default(FileFormat), null, false));
		}
		SaveAsRequest request = new SaveAsRequest();
		request.SetWorkbook(workbook);
		request.SetClosing(closing);
		MessageResult result = await TaskHelper.WithContext(ctx, this.ShowSaveAsDialogAsync(ctx, request));
		return result == MessageResult.OK;
	}

	internal Task<bool> SaveWorkbookAsync(IWorkbook workbook, bool saveAs, bool closing)
	{
		return this.InvokeAsync<bool>(UIContext.Operation.SaveWorkbook, ctx => this.SaveWorkbookAsync(ctx, workbook, saveAs, closing));
	}

	internal MessageResult ShowMessage(string text, MessageButtons buttons)
	{
		if (this.HasDialogService())
		{
			return this.GetDialogService().ShowMessage(text, buttons);
		}
		return MessageResult.OK;
	}

	internal void ReportError(Exception exception)
	{
		string message = TaskHelper.GetMessage(exception);
		this.ShowError(message);
	}

	internal override Task ReportErrorAsync(UIContext ctx, Exception exception)
	{
		string message = TaskHelper.GetMessage(exception);
		return this.ShowErrorAsync(ctx, message);
	}

	internal override void ShowError(string message)
	{
		if (this.HasDialogService())
		{
			this.GetDialogService().ShowError(message);
		}
	}

	internal Task ShowErrorAsync(UIContext ctx, string message)
	{
		if (this.HasDialogService())
		{
			return this.GetDialogService().ShowErrorAsync(ctx, message);
		}
		return TaskHelper.CompletedTask;
	}

	internal Task ShowDialogAsync(DialogRequest request)
	{
		if (this.HasDialogService())
		{
			return this.GetDialogService().ShowDialogAsync(request);
		}
		return TaskHelper.CompletedTask;
	}

	internal ExplorerForm ShowExplorer(object owner, string name)
	{
		return this.GetExplorerManager().Show(owner, name, true);
	}

	internal ExplorerForm ShowExplorer(object owner, Type type)
	{
		return this.GetExplorerManager().Show(owner, type);
	}

	internal ExplorerForm ShowExplorer(object owner, string name, ExplorerOptions options)
	{
		return this.GetExplorerManager().Show(owner, name, options, true);
	}

	internal ExplorerForm ShowExplorer(object owner, Type type, ExplorerOptions options)
	{
		return this.GetExplorerManager().Show(owner, type, options);
	}

	internal ExplorerForm ShowChartExplorer(object owner, object source, string title, bool modal, bool topMost)
	{
		ExplorerOptions options = ExplorerOptions.Create(source, title, modal, topMost, true, false);
		return this.ShowExplorer(owner, "ChartExplorer", options);
	}

	internal ExplorerForm ShowRangeExplorer(object owner, object source, string title, bool modal, bool topMost)
	{
		ExplorerOptions options = ExplorerOptions.Create(source, title, modal, topMost, true, false);
		return this.ShowExplorer(owner, "RangeExplorer", options);
	}

	internal ExplorerForm ShowShapeExplorer(object owner, object source, string title, bool modal, bool topMost)
	{
		ExplorerOptions options = ExplorerOptions.Create(source, title, modal, topMost, true, false);
		return this.ShowExplorer(owner, "ShapeExplorer", options);
	}

	internal ExplorerForm ShowWorkbookExplorer(object owner, object source, string title, bool modal, bool topMost)
	{
		ExplorerOptions options = ExplorerOptions.Create(source, title, modal, topMost, true, false);
		return this.ShowExplorer(owner, "WorkbookExplorer", options);
	}

	internal DesignerForm CreateDesigner(UIContext ctx, object owner)
	{
		if (this.HasDialogService())
		{
			return this.GetDialogService().CreateDesigner(ctx, owner);
		}
		return null;
	}

	internal DesignerForm CreateDesigner(UIContext ctx, object owner, object source)
	{
		if (this.HasDialogService())
		{
			return this.GetDialogService().CreateDesigner(ctx, owner, source);
		}
		return null;
	}

	internal Task<bool> CloseWorkbookAsync(IWorkbook workbook)
	{
		return TaskHelper.Observe(this.TaskObserver, this.InvokeAsync<bool>(UIContext.Operation.General, ctx => this.ConfirmAndCloseWorkbookAsync(ctx, workbook)));
	}

	/// <summary>
	/// A workbook no longer in the set counts as closed without any prompt. With prompting on, a
	/// modified workbook asks Yes/No/Cancel: Cancel stops, Yes saves and stops if the save fails,
	/// No closes without saving. When workbooks are not kept in the set, an unmodified workbook
	/// still needs OK because it will be removed. The Close command result is returned.
	/// </summary>
	private async Task<bool> ConfirmAndCloseWorkbookAsync(UIContext ctx, IWorkbook workbook)
	{
		bool proceed = true;
		if (!this.GetWorkbooks().Contains(workbook))
		{
			return proceed;
		}
		if (this.GetPromptOnClose())
		{
			if (this.GetKeepWorkbooksInSet())
			{
				if (workbook.IsModified)
				{
					string text = string.Concat("Do you want to save the changes to ", workbook.FullName, "?");
					MessageResult result = await TaskHelper.WithContext(ctx, this.ShowMessageAsync(ctx, text, MessageButtons.YesNoCancel));
					if (result == MessageResult.Cancel)
					{
						proceed = false;
					}
					else if (result == MessageResult.Yes)
					{
						proceed = await TaskHelper.WithContext(ctx, this.SaveWorkbookAsync(ctx, workbook, false, false));
					}
				}
			}
			else if (workbook.IsModified)
			{
				string text = string.Concat("This workbook will be permanently removed from the workbook set.\r\nDo you want to save the changes to ", workbook.FullName, "?");
				MessageResult result = await TaskHelper.WithContext(ctx, this.ShowMessageAsync(ctx, text, MessageButtons.YesNoCancel));
				if (result == MessageResult.Cancel)
				{
					proceed = false;
				}
				else if (result == MessageResult.Yes)
				{
					proceed = await TaskHelper.WithContext(ctx, this.SaveWorkbookAsync(ctx, workbook, false, false));
				}
			}
			else
			{
				MessageResult result = await TaskHelper.WithContext(ctx, this.ShowMessageAsync(ctx, "This workbook will be permanently removed from the workbook set.", MessageButtons.OKCancel));
				proceed = result == MessageResult.OK;
			}
		}
		if (proceed)
		{
			proceed = await this.GetCommandManager().ExecuteAsync(ctx, new WorkbookCommands.Close(workbook));
		}
		return proceed;
	}

	/// <summary>
	/// After a successful open, the designer's blank workbook is closed when the command reports
	/// one. A failure caused by a missing file is shown by the designer.
	/// </summary>
	internal FileCommands.Open OpenFile(string path, out bool executed)
	{
		FileCommands.Open command = new FileCommands.Open(this.WorkbookSet, path);
		executed = this.GetCommandManager().Execute(command);
		if (executed)
		{
			if (command.IsOpened() && command.HasBlankWorkbook() && this.HasDesigner())
			{
				this.GetDesigner().CloseBlankWorkbook();
			}
		}
		else if (command.IsFileMissing() && this.HasDesigner())
		{
			this.GetDesigner().ShowOpenFailed(path);
		}
		return command;
	}

	internal override void MarkWarned()
	{
		if (!this.warned)
		{
			this.warned = true;
		}
	}

	internal Task<Tuple<MessageResult, string>> PromptPasswordAsync(UIContext ctx, object owner, PasswordValidator validator, string prompt, bool confirm)
	{
		if (this.HasDialogService())
		{
			return this.GetDialogService().PromptPasswordAsync(ctx, owner, validator, prompt, confirm);
		}
		return TaskHelper.FromResult(new Tuple<MessageResult, string>(MessageResult.Cancel, null));
	}

	/// <summary>
	/// Any open error other than the password-required message is rethrown with its original stack.
	/// For a protected file the user is prompted, and each password is tried by
	/// TryOpenWithPassword. For example, a path ending in book.xlsx gives the prompt text
	/// "&amp;Password to open 'book.xlsx':". Cancelling returns null; otherwise the last workbook
	/// in the collection is returned.
	/// </summary>
	internal async Task<IWorkbook> OpenWorkbookAsync(UIContext ctx, string path)
	{
		Exception openError = null;
		try
		{
			this.GetWorkbooks().Open(path);
		}
		catch (Exception ex)
		{
			openError = ex;
		}
		if (openError != null)
		{
			if (!string.Equals(TaskHelper.GetMessage(openError), this.GetMessages().PasswordRequired))
			{
				ExceptionDispatchInfo.Capture(openError).Throw();
			}
			this.passwordWorkbookPath = path;
			string fileName;
			try
			{
				fileName = Path.GetFileName(path);
			}
			catch
			{
				fileName = null;
			}
			if (string.IsNullOrEmpty(fileName))
			{
				fileName = "protected workbook";
			}
			else
			{
				fileName = string.Concat("'", fileName, "'");
			}
			Tuple<MessageResult, string> result = await this.PromptPasswordAsync(ctx, null, new PasswordValidator(this.TryOpenWithPassword), string.Concat("&Password to open ", fileName, ":"), false);
			if (result.Item1 != MessageResult.OK)
			{
				return null;
			}
		}
		return this.GetWorkbooks()[this.GetWorkbooks().Count - 1];
	}

	/// <summary>
	/// Runs under the set's lock. A failed open sets Cancel on the arguments rather than throwing,
	/// and the password prompt uses that flag.
	/// </summary>
	private Task TryOpenWithPassword(UIContext ctx, object owner, PasswordEventArgs args)
	{
		return this.WorkbookSet.RunLockedAsync(ctx, () =>
		{
			try
			{
				this.GetWorkbooks().Open(this.passwordWorkbookPath, args.GetPassword());
			}
			catch (Exception)
			{
				args.Cancel = true;
			}
		});
	}

	private delegate void PumpCallback();

	private delegate void StatusCallback(string text);
}
