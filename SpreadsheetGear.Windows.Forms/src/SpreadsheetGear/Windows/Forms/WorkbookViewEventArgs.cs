/*
 * While it is alive, it sets the UI job's observed workbook view to the event's view. The previous
 * view is saved in the constructor and put back in Dispose, so creating and disposing an instance
 * bracket one event. A saved view that has been disposed in the meantime is put back as null.
 */
namespace SpreadsheetGear.Windows.Forms
{
	using System.Threading.Tasks;

	/// <summary>
	/// Event arguments passed to the <see cref="EventHandler"/> for 
	/// <see cref="WorkbookView"/> events.
	/// </summary>
	public class WorkbookViewEventArgs : System.EventArgs, System.IDisposable
	{
		private global::ViewUiJob _uiJob;
		private global::WorkbookViewHost _savedWorkbookView;

		internal WorkbookViewEventArgs(global::UiJob uiJob, WorkbookView workbookView)
		{
			_uiJob = (global::ViewUiJob)(object)uiJob;
			_savedWorkbookView = uiJob.ObservedWorkbookView;
			uiJob.ObservedWorkbookView = workbookView;
		}

		internal global::IWorkbookViewCore WorkbookView 
		{
			get
			{
				return _uiJob.GetWorkbookView();
			}
		}

		internal global::ViewUiJob UIJob
		{
			get
			{
				return _uiJob;
			}
		}

		void System.IDisposable.Dispose()
		{
			if (_uiJob != null)
			{
				// A view disposed while the event ran is not put back; the job's observed view
				// becomes null instead.
				if (_savedWorkbookView != null && _savedWorkbookView.IsViewDisposed())
					_savedWorkbookView = null;
				((global::UiJob)(object)_uiJob).ObservedWorkbookView = _savedWorkbookView;
				// The fields are cleared so a second Dispose does nothing.
				_uiJob = null;
				_savedWorkbookView = null;
			}
		}

		internal Task WaitForCompletionAsync()
		{
			return global::CompletedTask.Instance;
		}
	}
}
