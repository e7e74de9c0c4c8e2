using System;

namespace SpreadsheetGear.Commands
{
	/// <summary>
	/// Flags that indicate what may be modified by a command
	/// used when creating an undo command.
	/// </summary>
	[Flags]
	public enum CommandRangeUndoFlags
	{
		/// <summary>
		/// Nothing.
		/// </summary>
		None = 0,
		/// <summary>
		/// Cell formats.
		/// </summary>
		Formats = 1,
		/// <summary>
		/// Cell values.
		/// </summary>
		Values = 2,
		/// <summary>
		/// Hyperlinks.
		/// </summary>
		Hyperlinks = 4,
		/// <summary>
		/// Merge state.
		/// </summary>
		MergeState = 8,
		/// <summary>
		/// Row information including their size and the settings in
		/// <see cref="IRow.Hidden"/>, <see cref="IRow.Collapsed"/>, <see cref="IRow.OutlineLevel"/>
		/// and 
		/// <see cref="IRow.ShowAsOutlineSummary"/>.
		/// </summary>
		RowInfo = 16,
		/// <summary>
		/// Column information including their size and the settings in
		/// <see cref="IColumn.Hidden"/>, <see cref="IColumn.Collapsed"/>, <see cref="IColumn.OutlineLevel"/>
		/// and 
		/// <see cref="IRow.ShowAsOutlineSummary"/>.
		/// </summary>
		ColumnInfo = 32,
		/// <summary>
		/// Cell borders.
		/// </summary>
		FormatBorders = 64,
		/// <summary>
		/// Formula fixups.
		/// </summary>
		FormulaFixups = 128,
        /// <summary>
        /// Comments.
        /// </summary>
        Comments = 512,
		/// <summary>
		/// Validation.
		/// </summary>
		Validation = 256,
		/// <summary>
		/// Conditional format rules.
		/// </summary>
		FormatConditions = 1024,
		/// <summary>
		/// AutoFilter
		/// </summary>
		AutoFilters = 2048,
		// The session's (AlbeTix.APL64WpfSession) names for the size part of the row and column information.
		RowHeights = RowInfo,
		ColumnWidths = ColumnInfo
	}
}
