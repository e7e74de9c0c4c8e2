/*
 * Base class for undoable workbook commands. Init binds a command to a workbook set's UIManager.
 * ExecuteAsync runs BeforeExecuteAsync and then DoWorkAsync, which runs the overridable Execute
 * inside the workbook set's SynchronizeAsync. UndoAsync first restores the captured view and then
 * runs Undo the same way. On first execution the active workbook view and layout tab are captured
 * so that redo and undo can reactivate them. Exceptions from any step are stored, shown through
 * the UIManager when DisplayException is set, and turned into a false result.
 */
using System;
using System.Threading.Tasks;
using System.Linq;
using SpreadsheetGear.Windows;

namespace SpreadsheetGear.Commands
{
	public abstract partial class Command : IDisposable
	{
		#region Private Fields

		private UIManager _uiManager;
		private WorkbookImpl _workbook;
		private Exception _exception;
		private WorkbookView _activeWorkbookView;
		private LayoutTab _activeTab;
		private bool _displayException;

		#endregion

		#region Internal Fields

		internal bool UseIntegration;

		#endregion

		#region Public Methods

		public Command(IWorkbook workbook)
		{
			this.Init(workbook);
		}

		#endregion

		#region Internal Methods

		internal Command(IWorkbookSet workbookSet)
		{
			this.Init(workbookSet as WorkbookSetImpl);
		}

		/// <summary>
		/// Leaves every field unset; Init must run before any member that goes through UIManager.
		/// </summary>
		internal Command()
		{
		}

		/// <summary>
		/// The cast requires a WorkbookImpl. The set overload runs first because it resets
		/// _workbook to null, so assigning the workbook afterwards keeps it.
		/// </summary>
		internal void Init(IWorkbook workbook)
		{
			var wimpl = (WorkbookImpl)workbook;
			this.Init(wimpl._workbookSet);
			_workbook = wimpl;
		}
	
		internal void Init(WorkbookSetImpl workbookSet)
		{
			_uiManager = UIManager.GetUIManager(workbookSet, true);
			_workbook = null;
			_exception = null;
			// Exceptions are displayed by default; callers can turn this off through
			// DisplayException.
			_displayException = true;
		}

		internal bool DisplayException
		{
			get { return _displayException; }
			set { _displayException = value; }
		}

		/// <summary>
		/// The UIManager is captured before Dispose because Dispose clears _uiManager, and
		/// EndSynchronize must still run on the same manager.
		/// </summary>
		internal void DisposeInternal()
		{
			UIManager uiManager = this.UIManager;
			uiManager.BeginSynchronize();
			try
			{
				this.Dispose();
			}
			finally
			{
				uiManager.EndSynchronize();
			}
		}

		#endregion

		#region Public Properties

		public abstract string DisplayText { get; }

		#endregion

		#region Public Methods

		/// <summary>
		/// After this, the members that go through UIManager (CommandManager, WorkbookSet,
		/// ExecuteAsync and others) throw NullReferenceException, so a disposed command cannot run
		/// again.
		/// </summary>
		public virtual void Dispose()
		{
			_uiManager = null;
			_workbook = null;
			_activeTab = null;
			_activeWorkbookView = null;
		}

		#endregion

		#region Protected methods
		/// <summary>
		/// By default Execute reports that nothing was done and Undo reports success; subclasses
		/// override these. Their results reach ExecuteAsync and UndoAsync through SynchronizeAsync.
		/// </summary>
		protected virtual bool Execute() { return false; }
		protected virtual bool Undo() { return true; }
		#endregion

		#region Internal Properties

		internal CommandManager CommandManager { get { return this.UIManager.CommandManager; } }
		internal Delegates.CommandManagerDelegate CommandManagerDelegate { get { return this.UIManager.CommandManagerDelegate; } }

		internal Exception Exception { get { return _exception; } }
		internal bool HasException { get { return this.Exception != null; } }

		internal virtual bool HasValidUndoState { get { return true; } }

		internal UIManager UIManager { get { return _uiManager; } }

		internal IWorkbook Workbook { get { return _workbook; } }
		internal WorkbookImpl WorkbookImpl { get { return _workbook; } }
		internal WorkbookSetImpl WorkbookSet { get { return this.UIManager.WorkbookSetImpl; } }

		public abstract CommandUndoSupport UndoSupport { get; }

		internal WorkbookView WorkbookView { get { return _activeWorkbookView; } }

		#endregion

		#region Internal Methods

		/// <summary>
		/// Redo does not recapture the view; it reactivates the view stored on the first execution.
		/// </summary>
		internal virtual Task BeforeExecuteAsync(T.UIJob uiJob, bool redo)
		{
			if (redo)
				return this.ActivateAsync(uiJob);

			// Remember the workbook view and active tab so that undo can restore them.
			_activeWorkbookView = this.UIManager.ActiveWorkbookView;
			// The tab is recorded only when a view is active; otherwise _activeTab keeps its
			// earlier value.
			if (_activeWorkbookView != null)
				_activeTab = _activeWorkbookView.ActiveLayoutView;
			return Task.CompletedTask;
		}

		internal virtual Task BeforeUndoAsync(T.UIJob uiJob)
		{
			return this.ActivateAsync(uiJob);
		}

		internal virtual Task<bool> DoWorkAsync(T.UIJob uiJob, bool redo)
		{
			return this.WorkbookSet.SynchronizeAsync(uiJob, () => this.Execute());
		}

		/// <summary>
		/// Returns true only when the work reports true. Any exception from the preparation step or
		/// the work is recorded and reported, and the result becomes false instead of propagating.
		/// </summary>
		internal async Task<bool> ExecuteAsync(T.UIJob uiJob, bool redo)
		{
			try
			{
				await uiJob.AwaitAsync(BeforeExecuteAsync(uiJob, redo));
				return await uiJob.AwaitAsync(DoWorkAsync(uiJob, redo));
			}
			catch (Exception exc)
			{
				await uiJob.AwaitAsync(HandleExceptionAsync(uiJob, exc));
				return false;
			}
		}

		internal Task<ConfirmationResult> ShowConfirmationWithEventAsync(T.UIJob uiJob, string message, ConfirmationButtons button)
		{
			return uiJob.AwaitAsync(this.UIManager.ShowConfirmationWithEventAsync(uiJob, message, button));
		}

		/// <summary>
		/// Undo runs Undo directly inside SynchronizeAsync rather than through DoWorkAsync, so
		/// overrides of DoWorkAsync do not affect undo.
		/// </summary>
		internal async Task<bool> UndoAsync(T.UIJob uiJob)
		{
			try
			{
				await uiJob.AwaitAsync(this.BeforeUndoAsync(uiJob));
				return await uiJob.AwaitAsync(this.WorkbookSet.SynchronizeAsync(uiJob, () => { return this.Undo(); }));
			}
			catch (Exception exc)
			{
				await uiJob.AwaitAsync(HandleExceptionAsync(uiJob, exc));
				return false;
			}
		}

		// Restores the workbook view and layout tab that were active when the command was first executed,
		// so that undo and redo are applied to the same state the user saw.
		private async Task ActivateAsync(T.UIJob uiJob)
		{
			// Nothing is reactivated when no view was captured, for example before the first
			// execution.
			if (_activeWorkbookView != null)
			{
				await uiJob.AwaitAsync(_activeWorkbookView.ActivateAsync(uiJob, true));

				// The layout tab may have been removed from its workbook in the meantime.
				if(_activeTab != null && _activeTab.Workbook.LayoutTabs.Contains(_activeTab))
					await uiJob.AwaitAsync(_activeTab.ActivateAsync(uiJob, false));
			}
		}

		/// <summary>
		/// The exception is kept even when it is not displayed, so HasException and Exception still
		/// report it.
		/// </summary>
		private async Task HandleExceptionAsync(T.UIJob uiJob, Exception exc)
		{
			_exception = exc;
			if (this.DisplayException)
				await uiJob.AwaitAsync(this.UIManager.HandleExceptionAsync(uiJob, exc));
		}

		#endregion
	}
}
