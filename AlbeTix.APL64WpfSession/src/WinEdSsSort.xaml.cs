/*
 * Lets the user build an ordered list of sort levels, each a column letter plus a sort order. The
 * rows of the worksheet selection captured at first activation are sorted by those levels. On OK,
 * duplicate column names stop the sort and leave the window open. Otherwise GetColNoFromColName
 * turns each name into a zero-based offset inside the selection, the range is sorted with the
 * levels in list order, and values are written back. Errors are shown in a message box, then the
 * temporary worksheet is deleted, the active worksheet restored and the window closed. Callers
 * must set srcWb, ssgWbv and ProductName before showing the window.
 */
using AlbeTix.MaintWinState;
using BrideTo.Data;
using SpreadsheetGear;
using System;
using System.ComponentModel;
using System.Linq;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Data;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using SpreadsheetGear.Windows.Controls;
using WorkbookView = SpreadsheetGear.Windows.Controls.WorkbookView;
using System.Text;

namespace AlbeTix.APL64WpfSession
{
	public partial class WinEdSsSort : Window, INotifyPropertyChanged
	{
		public string 				ProductName { get; set; }
		/// <summary>
		/// The temporary sort worksheet is added to this workbook, and its active worksheet is used
		/// to resolve column names.
		/// </summary>
		public IWorkbook			srcWb { get; set; }

		public WorkbookView			ssgWbv { get; set; }

		public bool SortIsCaseSensitive
		{
			get { return _SortIsCaseSensitive;  }
			set
			{
				_SortIsCaseSensitive = value;
				OnPropertyChanged();
			}
		}

		public ObservableCollection<EdSsSortLevel> SortLevels
		{
			get { return _SortLevels; }
			set
			{
				_SortLevels = value;
				OnPropertyChanged();
			}
		}

		public WinStates			winStates { get; set; } = new WinStates();

		private bool				_SortIsCaseSensitive = true;

		private ObservableCollection<EdSsSortLevel> _SortLevels = new ObservableCollection<EdSsSortLevel>();

		/// <summary>
		/// A snapshot of the view's active sheet and selection, taken at first activation. The sort
		/// works on this snapshot, and the active sheet is restored from it afterwards.
		/// </summary>
		private IWorksheet			? activeWorksheet;
		private IRange				rangeSelection;

        public WinEdSsSort()
		{
			InitializeComponent();
		}

		private void WinSort_OnActivated(object? sender, EventArgs e)
		{
			// The handler is unhooked so the setup and the selection snapshot happen once, not
			// each time the window regains focus.
			this.winSort.Activated -= this.WinSort_OnActivated;
			this.DataContext = this;
			this.winStates = WinStates.Init_WinStates(this.winStates, this, this.Name, false);

			this.Title     = this.ProductName + ": EDSS: Sort";

            activeWorksheet = ssgWbv.ActiveWorksheet;
			rangeSelection = ssgWbv.RangeSelection;
        }

		private void WinSort_OnClosing(object? sender, System.ComponentModel.CancelEventArgs e)
		{
			winStates.GetSet_WinState(this.Name, false, new MaintWinState.WinState(this, Name), true);
		}
		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		private void BnAddLevel_OnClick(object? sender, RoutedEventArgs e)
		{
			SortLevels.Add(new EdSsSortLevel());
		}

		private void BnDelLevel_OnClick(object? sender, RoutedEventArgs e)
		{
			int curSelIndex = dgSortLevels.SelectedIndex;

			// SelectedIndex is -1 when no row is selected, so nothing is removed.
			if (curSelIndex != -1)
			{
				SortLevels.RemoveAt(curSelIndex);
			}
		}
		private void BnMoveLevelUp_OnClick(object? sender, RoutedEventArgs e)
		{
			int curSelIndex = dgSortLevels.SelectedIndex;

			// Index 0 cannot move up. For example, the row at index 2 is removed and reinserted at
			// 1, and the grid selection follows it so repeated clicks keep moving the same level.
			if ((curSelIndex != -1) && (curSelIndex != 0))
			{
				EdSsSortLevel prevLevel = SortLevels[curSelIndex];
				SortLevels.RemoveAt(curSelIndex);
				SortLevels.Insert(curSelIndex-1, prevLevel);
				dgSortLevels.SelectedIndex = curSelIndex - 1;
			}
		}

		private void BnMoveLevelDn_OnClick(object? sender, RoutedEventArgs e)
		{
			int curSelIndex = dgSortLevels.SelectedIndex;

			// The last level cannot move down. Any other level is reinserted one place later and
			// stays selected.
			if ((curSelIndex != -1) && (curSelIndex != (SortLevels.Count - 1)))
			{
				EdSsSortLevel nxtLevel = SortLevels[curSelIndex];
				SortLevels.RemoveAt(curSelIndex);
				SortLevels.Insert(curSelIndex + 1, nxtLevel);
				dgSortLevels.SelectedIndex = curSelIndex + 1;
			}
		}

		private void BnOk_OnClick(object? sender, RoutedEventArgs e)
		{
			SortSelectedRange(srcWb);
		}

		private void SortSelectedRange(IWorkbook srcWb)
		{
			IWorksheet tmpWSforSort;

			// The raw colName strings are grouped, so duplicates are found by exact text. Each
			// name that appears more than once is listed once in the message.
			var DupColNames = from t in SortLevels
					  .ToList<EdSsSortLevel>()
					  .Select(x => x.colName)
					  .GroupBy(x => x)
					  .Where(x => x.Count() > 1)
				select t.Key;

			if (DupColNames.Any())
			{
				StringBuilder msg = new StringBuilder();

				msg.AppendLine("Sort failed: Column names duplicated:");

				foreach (String curDup in DupColNames)
				{
					msg.AppendLine(curDup);
				}

				MessageBox.Show(msg.ToString(), ProductName + ":EDSS: Sort", MessageBoxButton.OK, MessageBoxImage.Error);
				// This returns before the try block, so the window stays open for the user to
				// correct the levels.
				return;
            }

			tmpWSforSort = null;
			try
			{

				if ((rangeSelection.RowCount == 0) || rangeSelection.ColumnCount == 0)
				{
					MessageBox.Show("Sort failed: \nNo selected cells!", ProductName + ": EDSS Sort", MessageBoxButton.OK, MessageBoxImage.Error);
				}
				else
				{
					// 1. Make sure that the ActiveCell is somewhere in the selected range
					ssgWbv.ActiveCell.Activate();
                    var selRange = rangeSelection.Range;

                    // 2. Create tmp worksheet
                    tmpWSforSort = srcWb.Worksheets.Add();
                    tmpWSforSort.Name = "tempSortWorksheet";

					IRange tmpSortRng = selRange;

                    tmpSortRng.Value = selRange.Value;

					List <SortKey> multiSortKeys = new List<SortKey>();

					// With no levels nothing is sorted, but the temporary worksheet is still added
					// and removed and the window closes.
					if (SortLevels.Count > 0)
					{
						foreach (EdSsSortLevel curLvl in SortLevels)
						{
							// 1. Get column number from the level's column name

							string colNStr = curLvl.colName;
							int colN;

							// A failed lookup throws. The catch below turns it into the error
							// message, and the finally block still cleans up.
							if (!GetColNoFromColName(ref colNStr, out colN))
							{
								//
								// Likely user error so throw an AplCore exception
								//
								throw new DomainError("Column Name " + colNStr + " not recognized");
							}

							// Worked example: the selection C2:E10 has Column 2 and ColumnCount 3.
							// Level "D" resolves to 4, becomes 3 here, passes the 2 to 4 range
							// check and ends as key offset 1.
							colN--;		// 0-based
							//
							// 3. Check whether key column is in selected range

							if ((colN < selRange.Column)
								|| ((colN > (selRange.Column + selRange.ColumnCount - 1))))
							{
								throw new DomainError("Column Name " + colNStr + " is not in the current selection");
							}
							// 2. Make it 0-based and reset where the first column
							//	  of the selectedRange is 0

							colN -= selRange.Column;

							// TextAsNumbers makes numeric text sort as numbers.
							SortKey curKey = new SortKey(colN, curLvl.sortOrder, SortDataOption.TextAsNumbers);

							multiSortKeys.Add(curKey);
						}

						SortKey[] MultiSortKeys = multiSortKeys.ToArray();

						// Keys are passed in SortLevels order, which is why the move up and down
						// buttons matter. Case sensitivity comes from the bound
						// SortIsCaseSensitive property.
						tmpSortRng.Sort(SortOrientation.Rows, SortIsCaseSensitive, MultiSortKeys);;

						// 17. Now paste the sorted contents back into the selected range
						//		we do not want to include the formulas, just the values.
						selRange.Value = tmpSortRng.Value;


					}
				}
			}
			catch (Exception e)
			{
				// Any exception ends here and its message is shown, including the DomainError
				// thrown for a bad or out-of-range column name.
				MessageBox.Show("Sort failed: \n" + e.Message, this.ProductName + ": EDSS: Sort", MessageBoxButton.OK, MessageBoxImage.Error);
			}
			finally
			{
				//
				// Delete the (empty) worksheet when done sorting
				//
				if (tmpWSforSort != null)
				{
					tmpWSforSort.Delete();
				}

				// This puts back the worksheet captured at activation, whatever adding or deleting
				// the temporary sheet did to the view.
				ssgWbv.ActiveWorksheet = activeWorksheet;
			}

			// This is reached after a successful sort and after a caught error alike.
			this.Close();
		}

		public bool GetColNoFromColName(ref string colName, out int colN)
		{
			try
			{
				// 1. Use srcWb.ActiveWorksheet to produce the column number from its name
				string refName = colName.ToUpperInvariant() + "1";

				// For "d" the cell reference becomes "D1", and its absolute R1C1 address is
				// "R1C4".
				var addrString = srcWb.ActiveWorksheet.Cells[refName].GetAddress(true, true, ReferenceStyle.R1C1, false, null);
				// Everything up to and including the first C is dropped, leaving "4" to parse. The
				// result is 1-based.
				addrString = addrString.Remove(0, 1 + addrString.IndexOf("C", StringComparison.InvariantCultureIgnoreCase));
				int curColN = Int32.Parse(addrString);

				colN = curColN;
				return (true);
			}
			catch
			{
				// Any failure, such as an unrecognized name or a null colName, reports false with
				// colN set to 0.
				colN = 0;
				return (false);
			}
		}


		private void BnCancel_OnClick(object? sender, RoutedEventArgs e)
		{
			this.Close();
		}
	}
}
