/*
 * Converts a zero-based int index into a one-based header label: 0 becomes "1", and any negative
 * index becomes an empty string.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace AlbeTix.APL64WpfSession
{
    public class EdssColumnHeaderTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value must be a boxed int; any other type throws on the cast.
            int i = (int)value;
            if (i < 0)
            {
                return "";
            }
            return (i + 1).ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
