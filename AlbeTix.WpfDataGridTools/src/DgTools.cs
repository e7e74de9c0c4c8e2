/*
 * Extension and helper methods for a WPF DataGrid that find rows, cells, column headers and cell
 * TextBoxes, and that select, focus and begin editing rows and cells by index. Most lookups ask
 * the ItemContainerGenerator for a container. When that container is null because the row or cell
 * is virtualized, the code calls UpdateLayout and ScrollIntoView and asks again, so many of these
 * calls can scroll the grid as a side effect. Walks up or down the visual tree are delegated to
 * VTreeTools. The methods that select cells by index throw unless SelectionUnit is Cell, while the
 * row-selecting ones silently return unless it is FullRow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using AlbeTix.WpfVisualTreeTools;

namespace AlbeTix.WpfDataGridTools
{
    /// <summary>
    /// Many public members wrap their body in a catch that rethrows a plain Exception whose message
    /// is prefixed with the method name; the original exception is not attached, so callers see
    /// only the message text.
    /// </summary>
    public static class DgTools
    {
        /// <summary>
        /// Each flag acts on its own and all default to true; the edit is cancelled before the
        /// selections are cleared.
        /// </summary>
        public static void CancelEditAndClearSelections(this DataGrid dg,
                                            bool cancelEdit = true,
                                            bool clearSelectedCells = true,
                                            bool clearSelectedItems = true)
        {
            if (cancelEdit) dg.CancelEdit();
            if (clearSelectedCells) dg.SelectedCells.Clear();
            if (clearSelectedItems) dg.SelectedItems.Clear();
        }
        #region Get Methods for DataGrid
        /// <summary>
        /// Walks up the visual tree from any element, for example a TextBlock inside a header
        /// template, to the enclosing column header.
        /// </summary>
        public static DataGridColumnHeader GetColumnHeader(DependencyObject dObj)
        {
            return VTreeTools.FindUpVisualTree<DataGridColumnHeader>(dObj);
        }

        /// <summary>
        /// Walks up from an element inside a cell to the DataGridCell that hosts it; this overload
        /// is not an extension and works from any visual descendant.
        /// </summary>
        public static DataGridCell GetCell(DependencyObject dObj)
        {
            return VTreeTools.FindUpVisualTree<DataGridCell>(dObj);
        }
        /// <summary>
        /// Finds the cell in three stages: GetRow brings the row into existence, the
        /// DataGridCellsPresenter is located under it, and the cell container is read from that
        /// presenter by column index. Each stage retries once after forcing layout, because
        /// virtualized rows and columns have no containers until they are realized.
        /// </summary>
        public static DataGridCell GetCell(this DataGrid dg, int row, int column)
        {
            try
            {
                DataGridRow rowContainer = dg.GetRow(row);

                if (rowContainer != null)
                {
                    DataGridCellsPresenter presenter = VTreeTools.FindDownVisualTree<DataGridCellsPresenter>(rowContainer);
                    if (presenter == null)
                    {
                        /* if the row has been virtualized away, call its ApplyTemplate() method
                         * to build its visual tree in order for the DataGridCellsPresenter
                         * and the DataGridCells to be created */
                        rowContainer.ApplyTemplate();
                        presenter = VTreeTools.FindDownVisualTree<DataGridCellsPresenter>(rowContainer);
                    }

                    if(presenter != null)
                    {
                        // The presenter has its own generator, so column indexes here are
                        // positions among the row's cell containers, e.g. column 2 is the third
                        // cell.
                        DataGridCell cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(column);
                        if (cell == null)
                        {
                            // now try bringing the requested column into view
                            dg.UpdateLayout();
                            // The row container itself is passed as the item together with the
                            // column, then the lookup is retried once; the result can still be
                            // null.
                            dg.ScrollIntoView(rowContainer, dg.Columns[column]);
                            cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(column);
                        }
                   
                        return cell;
                    }
                }

                return null;

            }
            catch (Exception ex)
            {
                // An out-of-range column index in dg.Columns[column] also ends up here and is
                // rethrown as a plain Exception.
                throw new Exception("GetCell failed: " + ex.Message);
            }

        }
        /// <summary>
        /// Returns without doing anything unless the grid selects full rows and rowIndex lies in
        /// 0..Items.Count-1; with 5 items, 4 is accepted and 5 is ignored.
        /// </summary>
        public static void SelectRowByIndex(this DataGrid dataGrid, int rowIndex, bool clearPreviousSelections = true)
        {
            if (!dataGrid.SelectionUnit.Equals(DataGridSelectionUnit.FullRow))
                return;

            if (rowIndex < 0 || rowIndex > dataGrid.Items.Count - 1)
                return;

            object item = dataGrid.Items[rowIndex]; //=Product X

            // When clearing, SelectedItem is set after the clear so the row becomes the single
            // selection; otherwise it is appended to the existing multi-selection.
            if (clearPreviousSelections)
            {
                dataGrid.SelectedItems.Clear();
                dataGrid.SelectedItem = item;
            }
            else
                dataGrid.SelectedItems.Add(item);

            DataGridRow? row = dataGrid.ItemContainerGenerator.ContainerFromIndex(rowIndex) as DataGridRow;
            if (row == null)
            {
                // May be virtualized, bring into view and try again.
                dataGrid.ScrollIntoView(item);
                row = dataGrid.ItemContainerGenerator.ContainerFromIndex(rowIndex) as DataGridRow;
            }

            if (row != null)
            {
                // This uses the DataGridRow overload of GetCell; focusing the row's first cell
                // moves keyboard focus and the current cell to the selected row.
                DataGridCell? cell = GetCell(dataGrid, row, 0);

                if (cell != null)
                    cell.Focus(); //=Cell for Product X, 0
            }
        }

        /// <summary>
        /// Adds every item in order, scrolling to each row that is not realized and focusing its
        /// first cell, so after the loop focus rests on the last row whose cell could be found.
        /// With no items, only the clear runs.
        /// </summary>
        public static void SelectAllRows(DataGrid dataGrid)
        {
            if (!dataGrid.SelectionUnit.Equals(DataGridSelectionUnit.FullRow))
                return;

            dataGrid.SelectedItems.Clear();

            for (int i = 0; i < dataGrid.Items.Count; i++)
            {
                object item = dataGrid.Items[i]; //=Product X

                dataGrid.SelectedItems.Add(item);

                DataGridRow row = dataGrid.ItemContainerGenerator.ContainerFromIndex(i) as DataGridRow;
                if (row == null)
                {
                    // May be virtualized, bring into view and try again.
                    dataGrid.ScrollIntoView(item);
                    row = dataGrid.ItemContainerGenerator.ContainerFromIndex(i) as DataGridRow;
                }

                if (row != null)
                {
                    DataGridCell cell = GetCell(dataGrid, row, 0);
                    if (cell != null)
                        cell.Focus(); //=Cell for Product X, 0
                }
            }
        }

        /// <summary>
        /// Toggles one item: it is removed if already selected and added otherwise. An index
        /// outside Items throws from the indexer.
        /// </summary>
        public static void SelectDataGridItemByIndex(this DataGrid dg, int dgItemIndex)
        {
            if (dg.SelectedItems.Contains(dg.Items[dgItemIndex]))
                dg.SelectedItems.Remove(dg.Items[dgItemIndex]);
            else
                dg.SelectedItems.Add(dg.Items[dgItemIndex]);
        }

        /// <summary>
        /// If the current item is already selected, the prior item is toggled instead; otherwise
        /// the current item is added. Example: prior 2, current 3, with item 3 selected, item 2 is
        /// removed if it was selected and added if it was not.
        /// </summary>
        public static void UpdateSelectedItemsByIndex(this DataGrid dg, int priorItemIndex, int currItemIndex)
        {
            if (dg.SelectedItems.Contains(dg.Items[currItemIndex]))
                SelectDataGridItemByIndex(dg, priorItemIndex);
            else
                dg.SelectedItems.Add(dg.Items[currItemIndex]);
        }

        /// <summary>
        /// The index checks throw ArgumentException inside the try, so callers receive a plain
        /// Exception whose message carries the method prefix twice.
        /// </summary>
        public static void SelectCellByIndex(this DataGrid dg, int rowIndex, int columnIndex)
        {
            /* this method requires that the cells are actually displayed */
            try
            {
                if (!dg.SelectionUnit.Equals(DataGridSelectionUnit.Cell))
                    throw new ArgumentException("SelectCellByIndex failed: The SelectionUnit of the DataGrid must be set to Cell for this method.");

                if (rowIndex < 0 || rowIndex > dg.Items.Count - 1)
                    throw new ArgumentException($"SelectCellByIndex failed: {rowIndex} is an invalid row index.");

                if (columnIndex < 0 || columnIndex > dg.Columns.Count - 1)
                    throw new ArgumentException($"SelectCellByIndex failed: {columnIndex} is an invalid column index.");

                dg.SelectedCells.Clear();

                _ = dg.Items[rowIndex];

                // GetRow is called here only to realize and scroll to the row; GetCell below calls
                // it again and uses its result.
                _ = dg.GetRow(rowIndex);

                DataGridCell? cell = GetCell(dg, rowIndex, columnIndex);

                if (cell != null)
                {
                    // Only the cell is added to SelectedCells; keyboard focus and edit mode are
                    // left unchanged.
                    DataGridCellInfo c = new(cell);
                    dg.SelectedCells.Add(c);

                    /* Selecting a cell does not put it into an editing mode(i.e., Cell<Editing>).  If you call Focus on a selected cell, it will be set to Cell<Focused|Selecting>. 
                       Calling DataGrid.BeginEdit places the selected cell into an Cell<Editing> mode.  If you are interested in moving the current selected cell to another cell, that is done 
                       by calling DataGrid.BeginEdit on the new cell.  */
                }
            }
            catch (Exception ex)
            {
                throw new Exception("SelectCellByIndex failed: " + ex.Message);
            }
        }

        /// <summary>
        /// Same checks as SelectCellByIndex, but the ArgumentExceptions reach the caller unwrapped,
        /// the row lookup is done inline with the DataGridRow overload of GetCell, and the cell can
        /// also be given focus.
        /// </summary>
        public static void SelectCellByIndex2(this DataGrid dataGrid, int rowIndex, int columnIndex, bool focusCell = true)
        {
            if (!dataGrid.SelectionUnit.Equals(DataGridSelectionUnit.Cell))
                throw new ArgumentException("The SelectionUnit of the DataGrid must be set to Cell.");

            if (rowIndex < 0 || rowIndex > dataGrid.Items.Count - 1)
                throw new ArgumentException(string.Format("{0} is an invalid row index.", rowIndex));

            if (columnIndex < 0 || columnIndex > dataGrid.Columns.Count - 1)
                throw new ArgumentException(string.Format("{0} is an invalid column index.", columnIndex));

            dataGrid.SelectedCells.Clear();

            object item = dataGrid.Items[rowIndex];

            DataGridRow row = dataGrid.ItemContainerGenerator.ContainerFromIndex(rowIndex) as DataGridRow;
            if (row == null)
            {
                // May be virtualized, bring into view and try again.
                dataGrid.UpdateLayout();
                dataGrid.ScrollIntoView(item);
                row = dataGrid.ItemContainerGenerator.ContainerFromIndex(rowIndex) as DataGridRow;
            }

            if (row != null)
            {
                DataGridCell? cell = GetCell(dataGrid, row, columnIndex);

                if (cell != null)
                {
                    DataGridCellInfo c = new(cell);
                    dataGrid.SelectedCells.Add(c);

                    /* Selecting a cell does not put it into an editing mode(i.e., Cell<Editing>).  If you call Focus on a selected cell, it will be set to Cell<Focused|Selecting>. 
                       Calling DataGrid.BeginEdit places the selected cell into an Cell<Editing> mode.  If you are interested in moving the current selected cell to another cell, that is done 
                       by calling DataGrid.BeginEdit on the new cell.  */

                    if(focusCell)
                       cell.Focus(); //=Cell for Product X, column
                }
            }
        }
        /// <summary>
        /// Starts editing with the caret at the beginning of the text and selectCell left at true.
        /// </summary>
        public static void FocusCellByIndex(this DataGrid dg, int rowN, int colN)
        {
            FocusCellByIndex(dg, rowN, colN, CellCursorPositions.Begin);
        }
        /// <summary>
        /// Order matters: the target is scrolled into view and made the CurrentCell, the grid gets
        /// keyboard focus, UpdateLayout realizes the containers, and BeginEdit then opens the
        /// current cell's editor so its TextBox exists for the caret placement below.
        /// </summary>
        public static void FocusCellByIndex(this DataGrid dg, int rowN, int colN, CellCursorPositions cellCursorPosition, bool selectCell = true)
        {
            try
            {
                if(!dg.IsFocused)
                    dg.Focus();

                // Negative indexes are clamped to 0, e.g. rowN = -3 becomes 0; indexes past the
                // end are not clamped and throw from Items or Columns, which the catch rewraps.
                rowN = Math.Max(0, rowN);
                colN = Math.Max(0, colN);

                dg.ScrollIntoView(dg.Items[rowN], dg.Columns[colN]);
                dg.CurrentCell = new DataGridCellInfo(dg.Items[rowN], dg.Columns[colN]);

                Keyboard.Focus(dg);

                dg.UpdateLayout();
                dg.BeginEdit();

                // this is needed to get proper cell cursor for intial cell
                if (dg.ItemContainerGenerator.ContainerFromIndex(rowN) != null)
                {
                    TextBox? tb = dg.GetTextBoxFromRownAndColn(rowN, colN);
                    if (tb != null)
                    {
                        tb.Focus();
                        Keyboard.Focus(tb);

                        // With selectCell false the TextBox is focused but its selection and caret
                        // are left as they are.
                        if (selectCell)
                        {
                            if (cellCursorPosition == CellCursorPositions.End)
                            {
                                /* place the cell's cursor position at the last character */
                                int numChars = Math.Max(0, tb.Text.Length - 1);
                                tb.Select(numChars, 1);   
                                tb.ScrollToEnd();
                            }
                            else
                            {
                                /* place the cell's cursor position at the first character when the cell's cursor position is set for the first time */
                                tb.Select(0, 0); 
                            } 
                        }
                    }
                }
                
            }
            catch(Exception ex)
            {
                throw new Exception("FocusCellByIndex failed: " + ex.Message);
            }       
        }
        /// <summary>
        /// a textbox is produced for all cells in a row
        /// so, this can be used anytime, regardless of the IsFocused or IsSelected properties on the
        /// textbox's container cell
        /// </summary>
        /// <param name="dg"></param>
        /// <param name="rowN"></param>
        /// <returns></returns>
        public static TextBox? GetTextBoxFromRow(this DataGrid dg, int rowN)
        {
            // GetRow may scroll the grid to realize the row.
            DataGridRow? row = GetRow(dg, rowN);

            // each cell in the row, by the dg design, produces a textbox
            return VTreeTools.GetVisualChild<TextBox>(row)!;
        }

        /// <summary>
        /// Uses the integer GetCell overload, so the row and column may be scrolled into view
        /// before the cell's TextBox is searched for.
        /// </summary>
        public static TextBox? GetTextBoxFromRownAndColn(this DataGrid dg, int rowN, int colN)
        {
            return VTreeTools.GetVisualChild<TextBox>(dg.GetCell(rowN, colN));
        }

        /// <summary>
        /// Null when the cell's content is not a ContentPresenter holding a TextBox.
        /// </summary>
        public static TextBox? GetTextBoxFromColnAndRowViaCell(this DataGrid dg, DataGridRow row, int colN)
        {
            // This GetCellContent overload takes the row container, not the data item.
            ContentPresenter? cp = dg.Columns[colN].GetCellContent(row) as ContentPresenter;
            // The TextBox must itself be the presenter's Content; a TextBox nested deeper inside a
            // template yields null.
            return cp?.Content as TextBox;

        }
        /// <summary>
        /// Selects the cell first, which throws unless SelectionUnit is Cell, then sets it as the
        /// focused element of the grid's focus scope, gives it keyboard focus and starts editing
        /// it; if the cell cannot be found nothing beyond the selection happens.
        /// </summary>
        public static void FocusCellByIndex2(this DataGrid dg, int rowIndex, int columnIndex)
        {
            try
            {
                SelectCellByIndex(dg, rowIndex, columnIndex);

                if (!dg.IsFocused)
                    dg.Focus();

                DataGridCell? cell = GetCell(dg, rowIndex, columnIndex);

                if (cell != null)
                {

                    FocusManager.SetFocusedElement(dg, cell);
                    cell.Focus();

                    dg.BeginEdit();
                }
            }
            catch (Exception ex)
            {
                throw new Exception("FocusCellByIndex2 failed: " + ex.Message);
            }

        }

        /// <summary>
        /// Get the DataGrid's row index given a DataGridRow instance
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        public static int FindDataGridRowIndexFromRow(DataGridRow row)
        {
            // find the dataGrid

            DataGrid dg = ItemsControl.ItemsControlFromItemContainer(row) as DataGrid;
            // we try to get the index
            int index = dg.ItemContainerGenerator.IndexFromContainer(row);
            return index;
        }
        /// <summary>
        /// Returns null for an invalid cell info; the cell is the parent of the column's content
        /// element for that item, and content that is null, for example for an item whose row is
        /// not realized, also gives null.
        /// </summary>
        public static DataGridCell? GetCellFromCellInfo(this DataGridCellInfo dataGridCellInfo)
        {
            try
            {
                if (!dataGridCellInfo.IsValid)
                    return null;

                FrameworkElement? cellContent = dataGridCellInfo.Column.GetCellContent(dataGridCellInfo.Item);
                return (DataGridCell?)cellContent?.Parent;
            }
            catch (Exception ex)
            {
                throw new Exception("GetCellFromCellInfo failed: " + ex.Message);
            }
        }
        /// <summary>
        /// Reads the cell's non-public RowDataItem property through reflection and looks up that
        /// item in the grid's Items; IndexOf returns the first matching position, or -1 when the
        /// item is not present.
        /// </summary>
        public static int GetRowIndexFromCell(this DataGridCell dataGridCell)
        {
            try
            {
                DataGrid dg = GetDataGridFromChild(dataGridCell);
                PropertyInfo pi = dataGridCell.GetType().GetProperty("RowDataItem", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                return dg.Items.IndexOf(pi.GetValue(dataGridCell, null));
            }
            catch (Exception ex)
            {
                throw new Exception("GetRowIndexFromCell failed: " + ex.Message);
            }
        }
        /// <summary>
        /// Walks up the visual tree from any element inside the grid, such as a cell or row, to the
        /// DataGrid.
        /// </summary>
        public static DataGrid GetDataGridFromChild(DependencyObject dataGridPart)
        {
            return VTreeTools.FindUpVisualTree<DataGrid>(dataGridPart);
        }

        /// <summary>
        /// Maps the SelectedItem back to its row container; the result is null when nothing is
        /// selected or the selected row is not realized.
        /// </summary>
        public static DataGridRow? GetSelectedRow(this DataGrid grid)
        {
            try
            {
                return (DataGridRow?)grid.ItemContainerGenerator.ContainerFromItem(grid.SelectedItem);
            }
            catch (Exception ex)
            {
                throw new Exception("GetSelectedRow failed: " + ex.Message);
            }
        }

        /// <summary>
        /// Unlike the integer overload, a missing presenter is handled by forcing layout and
        /// scrolling rather than by applying the row template. A null row returns null.
        /// </summary>
        public static DataGridCell? GetCell(this DataGrid grid, DataGridRow? row, int column)
        {
            try
            {
                if (row != null)
                {
                    DataGridCellsPresenter? presenter = VTreeTools.FindDownVisualTree<DataGridCellsPresenter>(row);
                    if (presenter == null)
                    {
                        grid.UpdateLayout();
                        grid.ScrollIntoView(row, grid.Columns[column]);
                        presenter = VTreeTools.FindDownVisualTree<DataGridCellsPresenter>(row);
                    }

                    // The column index counts cell containers inside the row's presenter.
                    return (DataGridCell?)presenter.ItemContainerGenerator.ContainerFromIndex(column);
                }

                return null;

            }
            catch (Exception ex)
            {
                throw new Exception("GetCell failed: " + ex.Message);
            }
        }

        /// <summary>
        /// Resolves the row with GetRow, which may scroll, and then defers to the DataGridRow
        /// overload of GetCell.
        /// </summary>
        public static DataGridCell? GetCell2(this DataGrid grid, int row, int column)
        {
            try
            {
                DataGridRow? rowContainer = grid.GetRow(row);
                return GetCell(grid, rowContainer, column);
            }
            catch (Exception ex)
            {
                throw new Exception("GetCell2 failed: " + ex.Message);
            }
        }
        /// <summary>
        /// Same lookup as GetCellFromCellInfo, but without the IsValid check or the exception
        /// wrapping.
        /// </summary>
        public static DataGridCell? GetCell(DataGridCellInfo cellInfo)
        {
            FrameworkElement? cellContent = cellInfo.Column.GetCellContent(cellInfo.Item);
            return (DataGridCell?)cellContent?.Parent;
        }

        /// <summary>
        /// Returns the container at index, retrying once after UpdateLayout and scrolling to the
        /// item; the result can still be null after the retry. An index outside Items throws from
        /// the indexer and is rewrapped.
        /// </summary>
        public static DataGridRow GetRow(this DataGrid grid, int index)
        {
            try
            {
                DataGridRow row = (DataGridRow?)grid.ItemContainerGenerator.ContainerFromIndex(index);

                if (row == null)
                {
                    grid.UpdateLayout();
                    grid.ScrollIntoView(grid.Items[index]);
                    row = (DataGridRow?)grid.ItemContainerGenerator.ContainerFromIndex(index);
                }

                return row;

            }
            catch (Exception ex)
            {
                throw new Exception("GetRow failed: " + ex.Message);
            }
        }

        /// <summary>
        /// Walks up from a cell to the row that hosts it.
        /// </summary>
        public static DataGridRow? GetRowFromCell(DataGridCell cell)
        {
            return VTreeTools.FindUpVisualTree<DataGridRow>(cell);
        }
        /// <summary>
        /// Meant to be attached as a cell's PreviewMouseLeftButtonDown handler; it also puts the
        /// grid into edit mode after the click is processed.
        /// </summary>
        public static void DataGridCell_PreviewMouseLeftButtonDownWithBeginEdit(object sender, MouseButtonEventArgs e)
        {
            PreviewMouseLeftButtonDown(sender, e, true);
        }
        /// <summary>
        /// Same handling as the variant above, but the clicked cell is only selected and focused,
        /// not opened for editing.
        /// </summary>
        public static void DataGridCell_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            PreviewMouseLeftButtonDown(sender, e, false);
        }

        /// <summary>
        /// Returns -1 when the row is not a container of this grid.
        /// </summary>
        public static int GetRowIndexFromRow(this DataGrid dg, DataGridRow row)
        {
            try
            {
                return dg.ItemContainerGenerator.IndexFromContainer(row);
            }
            catch (Exception ex)
            {
                throw new Exception("GetRowIndexFromRow failed: " + ex.Message);
            }
        }
        #endregion
        #region private methods
        /// <summary>
        /// Does nothing unless the sender is a DataGridCell that is neither editing nor read-only.
        /// With a cell-based SelectionUnit the cell is selected, then SelectedCells is cleared and
        /// the cell focused if it was not already focused; with FullRow its enclosing row is
        /// selected instead.
        /// </summary>
        private static void PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e,
                                                        bool beginEdit)
        {
            try
            {
                DataGridCell? beenClickedOn = sender as DataGridCell;

                if (beenClickedOn != null && !beenClickedOn.IsEditing && !beenClickedOn.IsReadOnly)
                {
                    DataGrid? dgFoundInUpTreeLast = VTreeTools.FindUpVisualTree<DataGrid>(beenClickedOn);

                    if (dgFoundInUpTreeLast != null)
                    {
                        // This may fail if original DataGrid lost focus.
                        if (!dgFoundInUpTreeLast.IsFocused)
                            dgFoundInUpTreeLast.Focus();

                        if (dgFoundInUpTreeLast.SelectionUnit != DataGridSelectionUnit.FullRow)
                        {
                            if (!beenClickedOn.IsSelected)
                                beenClickedOn.IsSelected = true;
                            if (!beenClickedOn.IsFocused)
                            {
                                dgFoundInUpTreeLast.SelectedCells.Clear();
                                beenClickedOn.Focus();
                            }
                        }
                        else
                        {
                            
                            DataGridRow? row = VTreeTools.FindUpVisualTree<DataGridRow>(beenClickedOn);
                            if (row != null && !row.IsSelected)
                                row.IsSelected = true;
                        }

                    }

                    // BeginEdit acts on the grid's current cell, which the focus change above is
                    // meant to point at the clicked cell.
                    if (beginEdit)
                        dgFoundInUpTreeLast!.BeginEdit();
                }
            }
            catch (Exception ex)
            {
                throw new Exception("PreviewMouseLeftButtonDown failed: " + ex.Message);
            }
        }
        #endregion

        #region Multiple Cell Selection
        /// <summary>
        /// Each pair is read as Key = row index, Value = column index. The grid must use Cell units
        /// and Extended mode. Indexes are checked one pair at a time, so pairs before an invalid
        /// one stay selected when it throws.
        /// </summary>
        public static void SelectCellsByIndexes(this DataGrid dataGrid, IList<KeyValuePair<int, int>> cellIndexes)
        {
            try
            {
                if (!dataGrid.SelectionUnit.Equals(DataGridSelectionUnit.Cell))
                    throw new ArgumentException("SelectCellsByIndexes failed: SelectionUnit of the DataGrid must be Cell");

                if (!dataGrid.SelectionMode.Equals(DataGridSelectionMode.Extended))
                    throw new ArgumentException("SelectCellsByIndexes failed: SelectionMode of the DataGrid must be Extended");

                dataGrid.SelectedCells.Clear();

                foreach (KeyValuePair<int, int> kvp in cellIndexes)
                {
                    int rowIndex = kvp.Key;
                    int columnIndex = kvp.Value;
                    if (rowIndex < 0 || rowIndex > dataGrid.Items.Count - 1)
                        throw new ArgumentException($"SelectCellsByIndexes failed: {rowIndex} is an invalid row index.");

                    if (columnIndex < 0 || columnIndex > dataGrid.Columns.Count - 1)
                        throw new ArgumentException($"SelectCellsByIndexes failed: {columnIndex} is an invalid column index.");


                    object item = dataGrid.Items[rowIndex];

                    DataGridRow? row = dataGrid.ItemContainerGenerator.ContainerFromIndex(rowIndex) as DataGridRow;
                    if (row == null)
                    {
                        // May be virtualized, bring into view and try again.
                        dataGrid.UpdateLayout();
                        dataGrid.ScrollIntoView(item);
                        row = dataGrid.ItemContainerGenerator.ContainerFromIndex(rowIndex) as DataGridRow;
                    }

                    if (row != null)
                    {
                        DataGridCell? cell = GetCell(dataGrid, row, columnIndex);

                        if (cell != null)
                        {
                            DataGridCellInfo c = new(cell);
                            dataGrid.SelectedCells.Add(c);
                            // Every selected cell is focused in turn, so focus ends on the last
                            // cell in the list that could be found.
                            cell.Focus();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("SelectCellsByIndices failed: " + ex.Message);
            }
        }

        /// <summary>
        /// Each array supplies row then column, e.g. {3, 1} means row 3, column 1; extra elements
        /// are ignored and an array shorter than two throws, which is rewrapped along with any
        /// error from the other overload.
        /// </summary>
        public static void SelectCellsByIndexes(this DataGrid dataGrid, List<int[]> cellIndexes)
        {
            try
            {
                List<KeyValuePair<int, int>> clist = new();
                foreach (int[] ary in cellIndexes)
                {
                    KeyValuePair<int, int> kvp = new(ary[0], ary[1]);
                    clist.Add(kvp);
                }

                SelectCellsByIndexes(dataGrid, clist);
            }
            catch (Exception ex)
            {
                throw new Exception("SelectCellsByIndexes failed: " + ex.Message);
            }
        }

        /// <summary>
        /// Adds every item from startIndex to endIndex inclusive without clearing the current
        /// selection. For 2 and 4, items 2, 3, 4 are added, or 4, 3, 2 in reverse; if startIndex is
        /// greater than endIndex nothing is added.
        /// </summary>
        public static void SelectItemsWithinIndices(this DataGrid dg, int startIndex, int endIndex, bool addInReverseOrder = false)
        {
            if (addInReverseOrder)
            {
                for (int i = endIndex; i >= startIndex; i--)
                    dg.SelectedItems.Add(dg.Items[i]);
            }
            else
            {
                for (int i = startIndex; i <= endIndex; i++)
                    dg.SelectedItems.Add(dg.Items[i]);
            }
        }
       
       
        #endregion
        /// <summary>
        /// Used by FocusCellByIndex: Begin puts the caret before the first character and End
        /// highlights the last character and scrolls the TextBox to its end.
        /// </summary>
        public enum CellCursorPositions
        {
            Begin,
            End
        }

    }
    

}
