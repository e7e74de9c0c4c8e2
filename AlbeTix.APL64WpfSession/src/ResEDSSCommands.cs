/*
 * Two SpreadsheetGear range commands that auto-fit a range, one for column widths and one for row
 * heights. Each names the dimension the command framework must record as undo state, so the fit
 * can be reversed. Execute reports success by returning true.
 */
using SpreadsheetGear;
using SpreadsheetGear.Commands;
using System;


namespace AlbeTix.APL64WpfSession
{
	public class UndoableAutoFitCommand : CommandRange
	{
		public UndoableAutoFitCommand(IRange range) : base(range) { }

		public override String DisplayText
		{
			get { return "AutoFit"; }
		}

		/// <summary>
		/// Only column widths are recorded for undo, which is the only thing Execute changes.
		/// </summary>
		protected override CommandRangeUndoFlags UndoFlags
		{
			get { return SpreadsheetGear.Commands.CommandRangeUndoFlags.ColumnWidths; }
		}

		protected override Boolean Execute()
		{
			Range.Columns.AutoFit();
			return true;
		}
	}

	public class UndoableAutoFitRowsCommand : CommandRange
	{
		public UndoableAutoFitRowsCommand(IRange range) : base(range) { }

		public override String DisplayText
		{
			get { return "AutoFit Rows"; }
		}

		/// <summary>
		/// Row heights are recorded for undo, because Execute below changes only row heights.
		/// </summary>
		protected override CommandRangeUndoFlags UndoFlags
		{
			get { return SpreadsheetGear.Commands.CommandRangeUndoFlags.RowHeights; }
		}

		protected override Boolean Execute()
		{
			Range.Rows.AutoFit();
			return true;
		}
	}


}
