/*
 * Turns an enum value bound in XAML into the name of its member for display; the conversion runs
 * one way only.
 */
using System;
using System.Windows.Data;
using System.Windows.Controls;
using System.Windows;
using ICSharpCode.AvalonEdit.Document;
using BrideTo.Core;
using System.Runtime.CompilerServices;
using BrideTo.Data;
using ICSharpCode.AvalonEdit.Rendering;
using ICSharpCode.AvalonEdit;
using System.Windows.Media.Effects;

namespace AlbeTix.APL64WpfSession
{
    public class AplStatusConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // Enum.GetName needs the value's own enum type. A null or non-enum value makes
                // this throw, and the catch returns an empty string. An undefined numeric value
                // gives null instead.
                return System.Enum.GetName(value.GetType(), value);
            }
            catch
            {
                return string.Empty;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
