/*
 * Keeps one lazily created font measure state for each header kind: column header, row header,
 * sheet tab and header corner. Each GetMeasureState overload creates its state on first use, asks
 * it to measure the given element if it has not yet measured, and returns that same instance from
 * then on. Later calls with a different element therefore get the results of the first
 * measurement. Clear drops the column header, row header and sheet tab states, so the next request
 * for one of them builds and measures it again.
 */
using System.Windows;
using System.Windows.Controls;
using SpreadsheetGear.Windows.Controls;

namespace SpreadsheetGear.Windows.Wpf.Drawing
{
	class Caches
	{
		FontStates.ColumnHeaderMeasureState _columnHeaderMeasureState;
		FontStates.RowHeaderMeasureState _rowHeaderMeasureState;
		FontStates.SheetTabMeasureState _sheetTabMeasureState;
		FontStates.HeaderCornerMeasureState _headerCornerMeasureState;

		/// <summary>
		/// Once the state has measured, the columnHeader passed on later calls is not read. The
		/// result reflects whichever header was passed first after creation or after Clear.
		/// </summary>
		internal FontStates.ColumnHeaderMeasureState GetMeasureState(SpreadsheetGear.Windows.Controls.ColumnHeader columnHeader)
		{
			if (_columnHeaderMeasureState == null)
				this._columnHeaderMeasureState = new FontStates.ColumnHeaderMeasureState();
			this._columnHeaderMeasureState.MeasureIfNotYetMeasured(columnHeader);
			return this._columnHeaderMeasureState;
		}

		internal FontStates.RowHeaderMeasureState GetMeasureState(SpreadsheetGear.Windows.Controls.RowHeader rowHeader)
		{
			if (_rowHeaderMeasureState == null)
				this._rowHeaderMeasureState = new FontStates.RowHeaderMeasureState();
			this._rowHeaderMeasureState.MeasureIfNotYetMeasured(rowHeader);
			return this._rowHeaderMeasureState;
		}

		internal FontStates.SheetTabMeasureState GetMeasureState(SheetTab tab)
		{
			if (_sheetTabMeasureState == null)
				this._sheetTabMeasureState = new FontStates.SheetTabMeasureState();
			this._sheetTabMeasureState.MeasureIfNotYetMeasured(tab);
			return this._sheetTabMeasureState;
		}

		internal FontStates.HeaderCornerMeasureState GetMeasureState(HeaderCorner corner)
		{
			if (_headerCornerMeasureState == null)
				this._headerCornerMeasureState = new FontStates.HeaderCornerMeasureState();
			this._headerCornerMeasureState.MeasureIfNotYetMeasured(corner);
			return this._headerCornerMeasureState;
		}

		internal void Clear()
		{
			this._columnHeaderMeasureState = null;
			this._rowHeaderMeasureState = null;
			this._sheetTabMeasureState = null;
		}
	}
}
