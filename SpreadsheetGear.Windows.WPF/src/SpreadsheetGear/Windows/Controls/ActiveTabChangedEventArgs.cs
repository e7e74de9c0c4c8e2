/*
 * Event data for a change of active tab. It carries the newly active sheet and its tab index, both
 * fixed at construction, along with the base class's UI job and view.
 */
using SpreadsheetGear.Windows.Controls.ControlSupport;

namespace SpreadsheetGear.Windows.Controls
{
	public class ActiveTabChangedEventArgs : Controls.WorkbookViewEventArgs
	{
		private ISheet		_sheet;
		private int			_activeTabIndex;

		internal ActiveTabChangedEventArgs(Threading.UIJob uiJob, WorkbookView workbookView, ISheet sheet, int activeTabIndex)
			: base(uiJob, workbookView)
		{
			_sheet = sheet;
			_activeTabIndex = activeTabIndex;
		}

		public ISheet	Sheet { get { return _sheet; } }
		public int		TabIndex { get { return _activeTabIndex; } }
	}
}
