/*
 * Public editing API. Each of the three edit methods checks disposal and thread, takes a UI job
 * with the default lock, and runs the EditManager work synchronously on the calling thread.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Controls;
using System.Windows.Automation.Peers;

namespace SpreadsheetGear.Windows.Controls
{
	public partial class WorkbookView
	{
		public bool IsEditing
		{
			get { return WithUIJobLockAndCheckLayoutActive(() => IsEditingInternal); }
		}

		public void BeginEdit()
		{
			CheckDisposedAndUIThread();
			WithUIJobAndLock(UIJob.USAGE.DEFAULT_LOCK, (uiJob) => { AsyncHelper.RunSync(uiJob, BeginEditAsync((SpreadsheetGear.UIJob)uiJob)); });
		}
		/// <summary>
		/// The control is activated before the edit starts, and EditManager.Activate runs only
		/// after BeginEditAsync has finished.
		/// </summary>
		private async Task BeginEditAsync(UIJob uiJob)
		{
			await ActivateAsync(uiJob, false);
			await EditManager.BeginEditAsync(uiJob, BeginEditMode.Default);
			EditManager.Activate();
		}

		public void CancelEdit()
		{
			CheckDisposedAndUIThread();
			WithUIJobAndLock(UIJob.USAGE.DEFAULT_LOCK, (uiJob) => { AsyncHelper.RunSync(uiJob, CancelEditAsync((SpreadsheetGear.UIJob)uiJob)); });
		}
		/// <summary>
		/// Returns the manager's task directly without awaiting it.
		/// </summary>
		private Task CancelEditAsync(UIJob uiJob)
		{
			return EditManager.CancelEditAsync(uiJob);
		}

		public void EndEdit()
		{
			CheckDisposedAndUIThread();
			WithUIJobAndLock(UIJob.USAGE.DEFAULT_LOCK, (uiJob) => { AsyncHelper.RunSync(EditManager.EndEditAsync(uiJob)); });
		}
	}
}
