/*
 * Loads the Office 2007 silver theme styles into this dictionary, selecting the implicit or
 * explicit XAML file by StyleUsageMode in the constructor and again whenever UpdateResources runs.
 */
using System;
using System.Windows;

namespace Xceed.Wpf.ListBox.Themes.Office2007
{
  public class Office2007SilverThemeResourceDictionary : ThemeResourceDictionary
  {
    public Office2007SilverThemeResourceDictionary()
      : base()
    {
      this.AssignSource();
    }

    protected override void UpdateResources()
    {
      this.AssignSource();
    }

    private void AssignSource()
    {
      string asmName = "Xceed.Wpf.ListBox.Themes.Office2007";

      // Only Implicit picks the implicit file, so any other mode gets the explicit one; assigning
      // Source replaces this dictionary's contents with that resource.
      if( this.StyleUsageMode == StyleUsageMode.Implicit )
        this.Source = new Uri( "/" + asmName + ";component/Office2007SilverTheme/Office2007SilverThemeImplicitStyles.xaml", UriKind.Relative );
      else
        this.Source = new Uri( "/" + asmName + ";component/Office2007SilverTheme/Office2007SilverThemeExplicitStyles.xaml", UriKind.Relative );
    }
  }
}
