/*
 * Adds a settable Text string to the standard cancelable event arguments.
 */
using System.ComponentModel;

namespace SpreadsheetGear.Windows.Internal;

internal class TextCancelEventArgs : CancelEventArgs
{
	private string text;

	internal string Text
	{
		get
		{
			return text;
		}
		set
		{
			text = value;
		}
	}
}
