namespace SpreadsheetGear.Windows.Forms 
{
	using System;

	/// <summary>
	/// Event arguments passed when the scroll position of a <see cref="WorkbookView"/> changes.
	/// </summary>
	public class ScrollPositionChangedEventArgs : System.EventArgs 
	{
		/// <summary>
		/// No data is carried; the view's scroll position has to be read from the view itself.
		/// </summary>
		internal ScrollPositionChangedEventArgs() 
		{
		}
	}
}
