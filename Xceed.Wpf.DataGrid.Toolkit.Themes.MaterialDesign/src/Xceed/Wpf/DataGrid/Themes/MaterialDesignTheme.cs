/*
 * Declares a theme with no members, marked for TableView and TableflowView.
 */
using Xceed.Wpf.Themes.MaterialDesign;
using Xceed.Wpf.DataGrid;
using Xceed.Wpf.DataGrid.Views;
using System.Windows;

namespace Xceed.Wpf.DataGrid.Themes
{
    [TargetView( typeof( TableView ) )]
    [TargetView( typeof( TableflowView ) )]
    public class MaterialDesignTheme : Theme
    {
    }
}
