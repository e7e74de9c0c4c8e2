/*
 * Markup extension whose dictionary is a new ResourceDictionary loaded from this assembly's
 * ImplicitStyles.xaml on each call. CreateResources is static, so code can build the same
 * dictionary outside XAML.
 */
using System;
using System.Windows;
using System.Windows.Resources;

namespace Xceed.Wpf.Toolkit.Themes.MaterialDesign {
  public class ThemeMaterialToolkitResources : Xceed.Wpf.Themes.ThemeResourceDictionaryMarkupExtension {
    public static ResourceDictionary CreateResources() {
      var assemblyName = "Xceed.Wpf.Toolkit.Themes.MaterialDesign";
      var toolkitResources = new ResourceDictionary() {
        Source = new Uri( "/" + assemblyName + ";component\\Controls/ImplicitStyles.xaml", UriKind.RelativeOrAbsolute )
      };

      return toolkitResources;
    }

    protected override ResourceDictionary CreateResourceDictionary() {
      return CreateResources();
    }
  }
}
