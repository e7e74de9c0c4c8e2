using System.Windows.Forms;

namespace SpreadsheetGear.Windows.Forms
{
	/// <summary>
	/// Event arguments for the 
	/// <see cref="WorkbookView.RangeSelectionChanging"/> event.
	/// </summary>
	public partial class RangeSelectionChangingEventArgs : WorkbookViewEventArgs
	{
		/// <summary>
		/// Stores the proposed range before the selection is applied, so handlers can inspect it
		/// and decide whether to cancel.
		/// </summary>
		internal RangeSelectionChangingEventArgs(UiJob uiJob, WorkbookView workbookView, IRange range) : base(uiJob, workbookView) {_range = range;}

		/// <summary>
		/// Set Cancel to true to cancel the new range selection.
		/// </summary>
		public bool Cancel
		{
			// Starts false, so the new selection goes ahead unless a handler sets this to true.
			get {return _cancel;}
			set {_cancel = value;}
		}

		/// <summary>
		/// The new range selection.
		/// </summary>
		public IRange RangeSelection {get {return _range;}}
	}
}
