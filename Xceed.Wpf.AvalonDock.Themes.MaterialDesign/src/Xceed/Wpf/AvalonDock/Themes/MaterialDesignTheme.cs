/*
 * Gives AvalonDock a Material Design theme by returning a relative URI to Generic.xaml in the
 * theme assembly.
 */
using System;

namespace Xceed.Wpf.AvalonDock.Themes
{
  public class MaterialDesignTheme : Theme
  {
    public override Uri GetResourceUri()
    {
      string assemblyName = "Xceed.Wpf.AvalonDock.Themes.MaterialDesign";
      return new Uri( "/" + assemblyName + ";component/Themes/Generic.xaml", UriKind.Relative );
    }
  }
}
