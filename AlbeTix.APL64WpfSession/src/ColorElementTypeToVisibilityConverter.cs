/*
 * Decides whether an element of the color settings is shown, based on two bound values: the kind
 * of element and the color spec it belongs to. Text blocks are always shown. The syntax-coloring
 * radio button is shown only for syntax colors, and the background radio button only for colors
 * that are not syntax colors.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

using AlbeTix.SessionConfigOpts;

namespace AlbeTix.APL64WpfSession {
    public class ColorElementTypeToVisibilityConverter : System.Windows.Data.IMultiValueConverter
    {
        public object Convert( object[] values, Type targetType, object parameter, CultureInfo culture ) {
            AplColorSpec.ColorElementTypes elementTypeRadioButton = (AplColorSpec.ColorElementTypes)values[ 0 ];
            AplColorSpec aplColorSpec = (AplColorSpec)values[ 1 ];

            // Collapsed is the default, so any element kind not matched below stays hidden.
            Visibility visibility = Visibility.Collapsed;

            if ( elementTypeRadioButton == AplColorSpec.ColorElementTypes.IsTextBlock ) {
                visibility = Visibility.Visible;
            } else if ( elementTypeRadioButton == AplColorSpec.ColorElementTypes.IsSyntaxColoringRadioButton && aplColorSpec.ColorIsSyntaxType ) {
                visibility = Visibility.Visible;
            } else if ( elementTypeRadioButton == AplColorSpec.ColorElementTypes.IsBackgroundColoringRadioButton && ! aplColorSpec.ColorIsSyntaxType ) {
                visibility = Visibility.Visible;
            }

            return( visibility );
        }

        public object[] ConvertBack( object value, Type[] targetTypes, object parameter, CultureInfo culture ) {
            throw new NotSupportedException();
        }
    }
}
