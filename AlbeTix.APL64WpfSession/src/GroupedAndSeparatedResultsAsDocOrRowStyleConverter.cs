using System;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows;
using AlbeTix.SessionConfigOpts;
using AlbeTix.EnumLib;

namespace AlbeTix.APL64WpfSession
{
    /// <summary>
    /// True only in grouped or separated history formats, and only when statement numbers are shown
    /// with document style enabled for that format. The Sequential and Classic formats always give false.
    /// </summary>
    public class GroupedAndSeparatedResultsAsDocOrRowStyleConverter : DependencyObject, System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The bound value must be the options object itself, not one of its properties.
            AplSessionOptions apsopts = (AplSessionOptions)value;
            Boolean fMRV = false;
            switch (apsopts.SessHistFmt)
            {
                case AplSessionOptions.SessHistFmts.Grouped:
                fMRV = (apsopts.DisplayStmtNumsInSession && apsopts.GroupedHistoryResultsInDocumentStyle);
                break;
                case AplSessionOptions.SessHistFmts.Separated:
                fMRV = (apsopts.DisplayStmtNumsInSession && apsopts.SeparatedHistoryResultsInDocumentStyle);
                break;
                case AplSessionOptions.SessHistFmts.Sequential:
                break;
                case AplSessionOptions.SessHistFmts.Classic:
                break;
            }
            return fMRV;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
