/*
 * Converts a DataGrid row to its index as text. With no converter parameter the index is returned
 * as it is. With any parameter, the index is right-justified to the width of the grid's largest
 * index.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

using AlbeTix.WpfDataGridTools;

namespace AlbeTix.APL64WpfSession {
    public class DataGridRowGetIndexConverter : DependencyObject, IValueConverter
    {
        public object Convert( object value, Type targetType, object parameter, CultureInfo culture ) {
            if ( parameter == null ) {
                int firstIndex = (value as DataGridRow).GetIndex();
                return( firstIndex.ToString() );
            } else {
                DataGridRow dataGridRow = value as DataGridRow;

                DataGrid dataGrid = DgTools.GetDataGridFromChild( dataGridRow );

                // how many rows are there in the data grid?? That determines the column width:
                int dataGidRowCount = dataGrid.Items.Count;
                // The largest index is Count minus one. For example, 120 items give 119, a width
                // of 3, so index 7 becomes "  7".
                dataGidRowCount--;
                int maxWidth = dataGidRowCount.ToString().Length;

                // right justify the row index in the column width:
                string result = String.Format( $"{{0,{maxWidth}}}", dataGridRow.GetIndex() );

                return( result );
            }
        }

        public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture ) {
            throw new NotSupportedException();
        }
    }
}
