/*
 * Markup extension that supplies the Office 2007 toolkit implicit styles for the color named by
 * ColorMode, which defaults to blue.
 */
using System;
using System.Windows;
using Xceed.Wpf.Themes;

namespace Xceed.Wpf.Toolkit.Themes.Office2007
{
  public class ThemeOffice2007ToolkitResources : ThemeResourceDictionaryMarkupExtension
  {
    public const string ColorModeBlue = "Blue";
    public const string ColorModeBlack = "Black";
    public const string ColorModeSilver = "Silver";

    public string ColorMode { get; set; } = "Blue";

    public static ResourceDictionary CreateResources( string colorMode )
    {
      var assemblyName = "Xceed.Wpf.Toolkit.Themes.Office2007";

      // Matching is exact and case-sensitive, so "blue" or null falls through to an empty
      // dictionary rather than an error.
      if( colorMode == ThemeOffice2007ToolkitResources.ColorModeBlue
       || colorMode == ThemeOffice2007ToolkitResources.ColorModeBlack
       || colorMode == ThemeOffice2007ToolkitResources.ColorModeSilver )
      {
        var resourceDictionary = new ResourceDictionary();
        // The color name becomes the folder, e.g. "Silver" loads the Silver/ImplicitStyles.xaml
        // file; unlike the color dictionary classes, no numeric up/down styles are added.
        resourceDictionary.Source = new Uri( "/" + assemblyName + ";component" + @"\" + colorMode + "/ImplicitStyles.xaml", UriKind.RelativeOrAbsolute );
        return resourceDictionary;
      }

      return new ResourceDictionary();
    }

    protected override ResourceDictionary CreateResourceDictionary()
    {
      return ThemeOffice2007ToolkitResources.CreateResources( ColorMode );
    }
  }
}
