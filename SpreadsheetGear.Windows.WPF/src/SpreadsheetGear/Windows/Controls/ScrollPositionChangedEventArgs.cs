/*
 * Carries no data; it only signals a scroll position change.
 */
using System;

namespace SpreadsheetGear.Windows.Controls
{
	public class ScrollPositionChangedEventArgs : EventArgs
	{
		internal ScrollPositionChangedEventArgs()
		{
		}
	}
}
