namespace SpreadsheetGear.Windows.Forms
{
	/// <summary>
	/// Event arguments passed to the <see cref="WorkbookView.ActiveTabChanged"/> event handler.
	/// </summary>
	public class ActiveTabChangedEventArgs : WorkbookViewEventArgs
	{
		/// <summary>
		/// Both values are captured when the event is raised and never change afterwards.
		/// </summary>
		private ISheet _sheet;
		private int _activeTabIndex;

		internal ActiveTabChangedEventArgs(global::UiJob uiJob, WorkbookView workbookView, ISheet sheet, int activeTabIndex)
			: base(uiJob, workbookView)
		{
			_sheet = sheet;
			_activeTabIndex = activeTabIndex;
		}
		/// <summary>
		/// The active sheet.
		/// </summary>
		public ISheet Sheet
		{
			get
			{
				return _sheet;
			}
		}
		/// <summary>
		/// The active tab index.
		/// </summary>
		public int TabIndex
		{
			get
			{
				return _activeTabIndex;
			}
		}
	}
}
