/*
 * One-way converter that turns a CornerRadius into a horizontal-only Thickness, insetting each
 * side by half the sum of the two bottom radii. Any input that is not a CornerRadius gives a zero
 * Thickness.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Xceed.Wpf.Toolkit.Themes.MaterialDesign.Converters
{
    public class CornerRadiusToUnderlineMarginConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
        {
            if( value is CornerRadius )
            {
                var cornerRadius = ( CornerRadius )value;
                var horizontalMargin = cornerRadius.BottomLeft + cornerRadius.BottomRight;

                // Bottom radii 4 and 8 sum to 12, so the left and right margins are 6 each and the
                // top and bottom margins are 0.
                return new Thickness( horizontalMargin / 2, 0, horizontalMargin/ 2, 0 );

            }

            return new Thickness( 0 );
        }

        public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
        {
            return DependencyProperty.UnsetValue;
        }

        #endregion
    }
}
