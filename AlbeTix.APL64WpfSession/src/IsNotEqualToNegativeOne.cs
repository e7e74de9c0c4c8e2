/*
 * Returns true when the bound int differs from the ConverterParameter parsed as an int; despite
 * the class name, the compared number comes only from the parameter.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace AlbeTix.APL64WpfSession
{
    public class IsNotEqualToNegativeOne : DependencyObject, System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            int i = (int)value;
            // The parameter must be present and parse as an int, or this throws.
            int compareTo = int.Parse(parameter.ToString());
            return !(i == compareTo);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
