using System;
using System.Globalization;
using System.Windows.Data;

namespace AlbeTix.APL64WpfSession
{
    /// <summary>
    /// Multiplies the bound number by the converter parameter (a view scale in percent times .01 gives
    /// the scale factor); back, divides by it.
    /// </summary>
    public class MultiplicativeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return System.Convert.ToDouble(value, culture) * System.Convert.ToDouble(parameter, CultureInfo.InvariantCulture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return System.Convert.ChangeType(System.Convert.ToDouble(value, culture) / System.Convert.ToDouble(parameter, CultureInfo.InvariantCulture), targetType, culture);
        }
    }
}
