/*
 * Converts between positions in the control and row and column positions on the active sheet. Each
 * public method checks disposal and thread, runs its asynchronous counterpart synchronously under
 * a default-lock UI job, and unpacks the resulting tuple into out parameters. The asynchronous
 * versions await CheckLayoutAsync before asking the active sheet painter to hit-test or to compute
 * a position. Overloads without flags pass default(RangeLocationFlags).
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Controls;
using System.Windows.Automation.Peers;
using SpreadsheetGear.Controls;

namespace SpreadsheetGear.Windows.Controls
{
	public partial class WorkbookView
	{
		public void LocationToRange(double x, double y, out double row, out double column)
		{
			CheckDisposedAndUIThread();
			Tuple<double, double> rowCol = WithUIJobAndLock(UIJob.USAGE.DEFAULT_LOCK, (uiJob) => AsyncHelper.RunSync(LocationToRangeAsync((SpreadsheetGear.UIJob)uiJob, x, y)));
			row = rowCol.Item1;
			column = rowCol.Item2;
		}
		private Task<Tuple<double, double>> LocationToRangeAsync(UIJob uiJob, double x, double y)
		{
			// Passes default(RangeLocationFlags) in place of flags from the caller.
			return UIJobAwaiter.Await(uiJob, LocationToRangeAsync(uiJob, x, y, default(RangeLocationFlags)));
		}
		/// <summary>
		/// Returns the range that was hit instead of row and column numbers. This overload is
		/// reached from the integer-coordinate LocationToRange of Loki.ICore.
		/// </summary>
		internal async Task<IRange> LocationToRangeAsync(UIJob uiJob, int x, int y)
		{
			await UIJobAwaiter.Await(uiJob, CheckLayoutAsync(uiJob));
			return ActiveSheetPainterVerified.HitTestRange(x, y);
		}

		public void LocationToRange(double x, double y, out double row, out double column, RangeLocationFlags flags)
		{
			CheckDisposedAndUIThread();
			Tuple<double, double> rowCol = WithUIJobAndLock(UIJob.USAGE.DEFAULT_LOCK, (uiJob) => AsyncHelper.RunSync(LocationToRangeAsync((SpreadsheetGear.UIJob)uiJob, x, y, flags)));
			row = rowCol.Item1;
			column = rowCol.Item2;
		}
		private async Task<Tuple<double, double>> LocationToRangeAsync(UIJob uiJob, double x, double y, RangeLocationFlags flags)
		{
			await UIJobAwaiter.Await(uiJob, CheckLayoutAsync(uiJob));
			// Both results start at 0 and are filled in by reference. Whatever the painter leaves
			// in them is returned, with Item1 as the row and Item2 as the column.
			double row = 0, col = 0;
			ActiveSheetPainterVerified.HitTestRowColumn(x, y, ref row, ref col, flags);
			return new Tuple<double, double>(row, col);
		}

		public void RangeToLocation(double row, double column, out double x, out double y)
		{
			CheckDisposedAndUIThread();
			Tuple<double, double> xy = WithUIJobAndLock(UIJob.USAGE.DEFAULT_LOCK, (uiJob) => AsyncHelper.RunSync(RangeToLocationAsync((SpreadsheetGear.UIJob)uiJob, row, column)));
			x = xy.Item1;
			y = xy.Item2;
		}
		private Task<Tuple<double, double>> RangeToLocationAsync(UIJob uiJob, double row, double column)
		{
			return UIJobAwaiter.Await(uiJob, RangeToLocationAsync(uiJob, row, column, default(RangeLocationFlags)));
		}

		public void RangeToLocation(double row, double column, out double x, out double y, RangeLocationFlags flags)
		{
			CheckDisposedAndUIThread();
			Tuple<double, double> xy = WithUIJobAndLock(UIJob.USAGE.DEFAULT_LOCK, (uiJob) => AsyncHelper.RunSync(RangeToLocationAsync((SpreadsheetGear.UIJob)uiJob, row, column, flags)));
			x = xy.Item1;
			y = xy.Item2;
		}
		private async Task<Tuple<double, double>> RangeToLocationAsync(UIJob uiJob, double row, double column, RangeLocationFlags flags)
		{
			await UIJobAwaiter.Await(uiJob, CheckLayoutAsync(uiJob));
			// Item1 holds x and Item2 holds y, which is the order RangeToLocation unpacks them in.
			double x = 0, y = 0;
			ActiveSheetPainterVerified.RowColumnToPosition(row, column, ref x, ref y, flags);
			return new Tuple<double, double>(x, y);
		}
	}
}
