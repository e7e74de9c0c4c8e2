/*
 * XAML markup extension that turns a relative resource path into a FluentDesignResourceDictionary
 * whose Source is a pack URI into the Xceed.Wpf.Themes.FluentDesign assembly.
 */
using System;
using System.Windows;
using Xceed.Wpf.DataGrid.Themes;

namespace Xceed.Wpf.DataGrid.Themes.FluentDesign.markup
{
  public class CustomResource : System.Windows.Markup.MarkupExtension
  {
    #region Properties

    public string Source
    {
      get;
      set;
    }

    #endregion Properties

    #region Methods

    public override object ProvideValue( IServiceProvider serviceProvider )
    {
      string packPathPrefix = @"pack://application:,,,/Xceed.Wpf.Themes.FluentDesign";
      // A null or empty Source throws. Otherwise Source "a.xaml" gives the prefix followed by
      // ";component/a.xaml".
      if( !string.IsNullOrEmpty( this.Source ) )
      {
        return new FluentDesignResourceDictionary { Source = new Uri( packPathPrefix + ";component/" + this.Source ) };
      }
      else
        throw new InvalidOperationException("Inputs cannot be blank");
    }

    #endregion Methods
  }
}
