using System.Windows.Forms;

namespace SpreadsheetGear.Windows.Forms
{
	/// <summary>
	/// Event arguments for the 
	/// <see cref="WorkbookView.RangeSelectionChanged"/> event.
	/// </summary>
	public partial class RangeSelectionChangedEventArgs : WorkbookViewEventArgs
	{
		/// <summary>
		/// The range is held as passed, so a handler sees the same object the view reported and no
		/// copy or null check happens here.
		/// </summary>
		internal RangeSelectionChangedEventArgs(UiJob uiJob, WorkbookView workbookView, IRange range) : base(uiJob, workbookView) {_range = range;}

		/// <summary>
		/// The new range selection.
		/// </summary>
		public IRange RangeSelection {get {return _range;}}
	}
}
