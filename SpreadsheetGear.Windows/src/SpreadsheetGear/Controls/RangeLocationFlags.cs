using System;

namespace SpreadsheetGear.Controls
{
	/// <summary>
	/// Flags describing the location of a range or location within the
	/// control.
	/// </summary>
	[Flags]
	public enum RangeLocationFlags
    {
		/// <summary>
		/// No flags or no location.
		/// </summary>
        None = 0,
		/// <summary>
		/// Pane 1, top left.
		/// </summary>
        Pane1 = None,
		/// <summary>
		/// Pane 2, top right.
		/// </summary>
        Pane2 = 1,
		/// <summary>
		/// Pane 3, bottom left.
		/// </summary>
        Pane3 = 2,
		/// <summary>
		/// Pane 4, bottom right.
		/// </summary>
        Pane4 = 3,
		/// <summary>
		/// Column header and row header.
		/// </summary>
        Headers = 4,
		/// <summary>
		/// Outline row and column controls.
		/// </summary>
        Outlines = 8
    };
}
