/*
 * Base event data that temporarily points a UI job at a given WorkbookView. The constructor saves
 * the job's current view and swaps in the new one. Dispose restores the saved view, or null if
 * that view has since been disposed. WorkbookView reads through the job, so it reflects whichever
 * view the job holds at that moment.
 */
using System;
using System.Windows;
using Media = System.Windows.Media;
using Controls = System.Windows.Controls;
using System.Diagnostics.CodeAnalysis;

namespace SpreadsheetGear.Windows.Controls
{
	public class WorkbookViewEventArgs : EventArgs, IDisposable
	{
		private Threading.SgUIJob _uiJob;
		private WorkbookView _savedWorkbookView;
		internal WorkbookViewEventArgs(Threading.UIJob uiJob, WorkbookView workbookView)
		{
			this._uiJob = (Threading.SgUIJob)uiJob;
			this._savedWorkbookView = uiJob._workbookView;
			uiJob._workbookView = workbookView;
		}
		#region Internal Members
		internal WorkbookView WorkbookView { get { return this._uiJob.GetWorkbookView(); } }
		internal Threading.SgUIJob UIJob { get { return this._uiJob; } }
		#endregion

		void IDisposable.Dispose()
		{
			if (this._uiJob != null)
			{
				if (this._savedWorkbookView != null && this._savedWorkbookView.HasBeenDisposed())
					_savedWorkbookView = null;
				this._uiJob._workbookView = this._savedWorkbookView;
				this._uiJob = null;
				this._savedWorkbookView = null;
			}
		}

		internal System.Threading.Tasks.Task WaitForCompletionAsync()
		{
			return this._uiJob.WaitForCompletionAsync();
		}
	}
}
