using System.Windows.Forms;

namespace SpreadsheetGear.Windows.Forms
{
	/// <summary>
	/// Event arguments for the <see cref="WorkbookView.ShowError"/> event.
	/// </summary>
	public partial class ShowErrorEventArgs : WorkbookViewEventArgs
	{
		internal ShowErrorEventArgs(UiJob uiJob, WorkbookView workbookView) : base(uiJob, workbookView) {}
	
		/// <summary>
		/// The caption for the error to be displayed.
		/// </summary>
		public string Caption
		{
			// A null caption reads back as an empty string, so handlers never need a null check
			// before displaying it.
			get {return _caption == null ? "" : _caption;}
			set {_caption = value;}
		}
		
		/// <summary>
		/// Set to true to indicate that you would like to handle the display of the error.
		/// When Handled is false, the standard UI error will be shown.
		/// </summary>
		public bool Handled
		{
			// Leaving this false lets the view show its own error display after the handlers run.
			get {return _handled;}
			set {_handled = value;}
		}

		/// <summary>
		/// The message to be displayed.
		/// </summary>
		public string Message
		{
			// Like Caption, a null message reads back as an empty string.
			get {return _message == null ? "" : _message;}
			set {_message = value;}
		}
	}
}
