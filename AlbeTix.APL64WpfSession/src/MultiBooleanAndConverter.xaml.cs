/*
 * ANDs the bound values of a multi-binding; no conversion back is supported.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace AlbeTix.APL64WpfSession
{
    public class MultiBooleanAndConverter : System.Windows.Data.IMultiValueConverter
    {
        public Object Convert(Object[] values, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            foreach (Object v in values)
            {
                // Values that are not Boolean, such as an unset binding value, are ignored, so an
                // empty or all-non-Boolean array gives true. The first false ends the scan.
                if (v is Boolean)
                {
                    Boolean b = (Boolean) v;
                    if (!b)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        public Object[] ConvertBack(Object value, Type[] targetTypes, Object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
