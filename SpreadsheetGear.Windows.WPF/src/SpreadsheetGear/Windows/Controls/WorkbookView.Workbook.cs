using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Controls;
using System.Windows.Automation.Peers;
using System.ComponentModel;
using System.Printing;
using SpreadsheetGear.Shapes;
using SpreadsheetGear.Windows.Printing;

namespace SpreadsheetGear.Windows.Controls
{
	public partial class WorkbookView
	{
		/// <summary>
		/// The set is locked before the loop and stays locked for the returned job; only when
		/// another caller already installed a set is the lock released and the non-null path taken
		/// instead.
		/// </summary>
		private async Task<ControlUIJob> SetActiveWorkbookSetFromNullAsync(WorkbookSet workbookSet, bool checkLayoutActive)
		{
			_createDefaultWorkbook = false;
			workbookSet.Lock();
			// Runs at most once: the body always returns, so the loop acts as a guarded if that
			// falls through when _workbookSet is already set.
			while (_workbookSet == null)
			{
				UIManager uiManager = UIManager.Create(workbookSet, true);
				ControlUIJob newUIJob = GetUIJob(UIJob.USAGE.ACTIVE_WORKBOOKSET_SET | UIJob.USAGE.WORKBOOKVIEW_TO_UIMANAGER_CONTROLS | UIJob.USAGE.UIMANAGER_TO_CONTROLS, UIJob.LOCK.WORKBOOK_LOCK);
				// At this point it is safe to assign these because we have allocated our
				// new UIJob exclusively for our use via UIManager.Create and GetUIJob.
				_workbookSet = workbookSet;
				_uiManager = uiManager;
				// One usage lock is added so the attach and state-change calls below run with the
				// job counted as in use.
				newUIJob.UsageLocksToAdd(1);
				await uiManager.AttachToControlAsync(newUIJob, this);
				await FireUIStateChangeAsync(newUIJob, UI_STATE.ACTIVE_WORKBOOK_CHANGED);
				if (checkLayoutActive)
					await CheckLayoutActiveAsync(newUIJob);
				return newUIJob;
			}
			workbookSet.Unlock();
			return await SetActiveWorkbookSetInternalAsync(workbookSet, checkLayoutActive, false);
		}

		/// <summary>
		/// Switching to a different set detaches from the old UI manager, releases the old job and
		/// builds a new job and UI manager; assigning the same set is a no-op that returns the job
		/// unchanged.
		/// </summary>
		private async Task<ControlUIJob> SetActiveWorkbookSetFromNonNullAsync(ControlUIJob uiJob, WorkbookSet workbookSet, bool checkLayoutActive)
		{
			WorkbookSet oldWorkbookSet = _workbookSet;
			if (oldWorkbookSet != workbookSet)
			{
				// Try to finish any current editing work.  Don't let any exceptions
				// bubble up since that could prevent someone from assigning to ActiveWorkbookSet.
				try
				{
					// Exceptions are swallowed on purpose so an editing failure can never block
					// the switch.
					await ((Loki.IEditor)EditManager).EndEditAsync(uiJob, this);
				}
				catch (Exception)
				{
				}

				// Lock the workbookSet for the modification below.
				workbookSet.Lock();

				// Detach from the current UIManager before we let it go.
				await _uiManager.DetachFromControlAsync(uiJob, this);

				// Release our UIJob since we are done with it.
				int uiJobLocks = uiJob.GetUsageLocks();
				// The usage lock count is captured first so it can be restored on the new job
				// below.
				ReleaseUIJob(uiJob);

				// Finish our initialization.
				UIManager uiManager = UIManager.Create(workbookSet, true);
				_workbookSet = workbookSet;
				_uiManager = uiManager;
				// Cleared so the active workbook is resolved again from the new set.
				_workbook = null;

				// Now get our new UIJob and attach to the UIManager.
				uiJob = await GetUIJobAsync(UIJob.USAGE.ACTIVE_WORKBOOKSET_SET | UIJob.USAGE.WORKBOOKVIEW_TO_UIMANAGER_CONTROLS | UIJob.USAGE.UIMANAGER_TO_CONTROLS, false, false, UIJob.LOCK.WORKBOOK_LOCK);
				uiJob.UsageLocksToAdd(1);
				await uiManager.AttachToControlAsync(uiJob, this);
				await FireUIStateChangeAsync(uiJob, UI_STATE.ACTIVE_WORKBOOK_CHANGED);

				if (checkLayoutActive)
					await CheckLayoutActiveAsync(uiJob);

				// Release old locks.
				workbookSet.Unlock(oldWorkbookSet.UnwindLock() - 1);
				uiJob.UsageLocksToAdd(uiJobLocks - 1);
			}
			return uiJob;
		}

		/// <summary>
		/// Returns the current set, creating a default one on first use; with getLock true the
		/// caller receives it locked and must unlock it.
		/// </summary>
		internal WorkbookSet CheckActiveWorkbookSet(bool getLock)
		{
			for (;;)
			{
				UIManager uiManager = null;
				ControlUIJob uiJob = null;
				WorkbookSet workbookSet = _workbookSet;
				if (workbookSet != null)
				{
					if (getLock)
					{
						workbookSet.Lock();
						// The set can be replaced between the read and the lock, so the lock is
						// dropped and the loop retries with the new value.
						if (workbookSet != _workbookSet)
						{
							workbookSet.ReleaseLock();
							continue;
						}
					}
					return workbookSet;
				}

				// Double-checked creation: another thread may have created the set while this one
				// waited for the monitor.
				lock (this)
				{
					if (_workbookSet != null)
						continue;
					workbookSet = CreateWorkbookSet();
					workbookSet.Lock();
					// The background calculation setting is copied onto the newly created set
					// before any UI manager uses it.
					workbookSet.BackgroundCalculation = _backgroundCalculation;
					uiManager = UIManager.Create(workbookSet, true);
					_workbookSet = workbookSet;
					_uiManager = uiManager;
				}
				uiJob = GetUIJob(UIJob.USAGE.DEFAULT_LOCK, UIJob.LOCK.NO_WORKBOOK_LOCK);
				uiJob.UsageLocksToAdd(1);
				AsyncHelper.RunSync(uiJob, uiManager.AttachToControlAsync(uiJob, this));
				// When the caller asked for the lock, only the job is released so the set stays
				// locked; otherwise the job and its lock are both released.
				if (getLock)
				{
					uiJob.UsageLocksToAdd(-1);
					ReleaseUIJob(uiJob);
				}
				else
					AsyncHelper.RunSync(uiJob, ReleaseUIJobAndLockAsync(uiJob));
				return workbookSet;
			}
		}

		/// <summary>
		/// Gets or sets the WorkbookSet associated with this WorkbookView control.
		/// </summary>
		/// <value>
		/// The active WorkbookSet in this WorkbookView control.
		/// </value>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IWorkbookSet ActiveWorkbookSet
		{
			get
			{
				CheckDisposedAndUIThread();
				return CheckActiveWorkbookSet(false);
			}
			// Goes through the dependency property so its change handler performs the actual
			// switch.
			set { SetValue(ActiveWorkbookSetProperty, value); }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IWorkbookWindowInfo ActiveWorkbookWindowInfo
		{
			get { return WithUIJobLockAndCheckLayoutActive(() => ActiveWorkbookWindowInfoVerified); }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IWorksheet ActiveWorksheet
		{
			get { return WithUIJobLockAndCheckLayoutActive(() => ActiveWorksheetVerified); }
			set
			{
				CheckDisposedAndUIThread();
				Sheet worksheet = ArgumentHelper.SetArgument(value, "ActiveWorksheet");
				AsyncHelper.RunSync(SetActiveWorkbookSetPlusInternalAsync(worksheet.GetWorkbookSet(), null, worksheet, null, null));
			}
		}
		private Task SetActiveWorksheetAsync(UIJob uiJob, IWorksheet worksheet)
		{
			return SetActiveSheetInternalAsync(uiJob, (SpreadsheetGear.ISheet)worksheet);
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IWorksheetWindowInfo ActiveWorksheetWindowInfo
		{
			get { return WithUIJobLockAndCheckLayoutActive(() => ActiveWorksheetWindowInfoVerified); }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IRange RangeSelection
		{
			get { return WithUIJobLockAndCheckLayoutActive(() => RangeSelectionVerified); }
			set
			{
				CheckDisposedAndUIThread();
				Sheet.Range range = ArgumentHelper.SetArgument(value, "RangeSelection");
				AsyncHelper.RunSync(SetActiveWorkbookSetPlusInternalAsync(range.GetWorkbookSet(), null, null, range, null));
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IShapeRange ShapeSelection
		{
			get { return WithUIJobLockAndCheckLayoutActive(() => ShapeSelectionVerified); }
			set
			{
				CheckDisposedAndUIThread();
				// The argument name passed here differs from the property name and appears in any
				// argument exception.
				ShapeRange shape = ArgumentHelper.SetArgument(value, "ShapeSelectFlags");
				AsyncHelper.RunSync(SetActiveWorkbookSetPlusInternalAsync(shape.Sheet.WorkbookSet, null, null, null, shape));
			}
		}

		/// <summary>
		/// Locks worksheet updates while executing statements in code.
		/// </summary>
		/// <returns><para>No return value.</para></returns>
		/// <remarks>
		/// <para>When your code calls BeginUpdate the WorkbookSet associated with this WorkbookView enters
		/// a state that postpones recalculation, repaint and events from all operations that
		/// make changes to any worksheet in this WorkbookSet. This can significantly improve performance.
		/// </para>
		/// <para>To end the update, call <see cref="EndUpdate"/>.
		/// Be sure to call <see cref="EndUpdate"/> the same number of times
		/// you call <see cref="BeginUpdate"/>.
		/// </para>
		/// <para><see cref="BeginUpdate"/> calls increment a counter while <see cref="EndUpdate"/>
		/// calls decrement the counter. <see cref="BeginUpdate"/> and <see cref="EndUpdate"/>
		/// calls may be nested. Recalculation, repaint and events are still postponed until the
		/// counter reaches zero.
		/// </para>
		/// </remarks>
		public void BeginUpdate()
		{
			CheckDisposedAndUIThread();
			// Taken locked so the set cannot change before BeginUpdate; Unlock(-1) then drops that
			// single lock.
			WorkbookSet workbookSet = CheckActiveWorkbookSet(true);
			workbookSet.BeginUpdate();
			workbookSet.Unlock(-1);
		}

		/// <summary>
		/// Call EndUpdate to terminate a lock that was established with <see cref="BeginUpdate"/>.
		/// </summary>
		/// <returns><para>No return value.</para></returns>
		/// <remarks>
		/// <para>When your code calls BeginUpdate the WorkbookSet associated with this WorkbookView enters
		/// a state that postpones recalculation, repaint and events from all operations that
		/// make changes to any worksheet in this WorkbookSet. This can significantly improve performance.
		/// </para>
		/// <para>To end the update, call EndUpdate.
		/// Be sure to call EndUpdate the same number of times you call BeginUpdate.
		/// </para>
		/// <para><see cref="BeginUpdate"/> calls increment a counter while EndUpdate
		/// calls decrement the counter. BeginUpdate and EndUpdate calls may be nested.
		/// Recalculation, repaint and events are still postponed until the counter reaches zero.
		/// </para>
		/// </remarks>
		public void EndUpdate()
		{
			CheckDisposedAndUIThread();
			// No lock is needed here; a set is created on demand if none exists yet.
			CheckActiveWorkbookSet(false).EndUpdate();
		}
	}
}
