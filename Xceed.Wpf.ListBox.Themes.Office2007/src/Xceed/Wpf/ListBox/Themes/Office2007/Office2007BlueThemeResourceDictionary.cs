/*
 * Loads the Office 2007 blue theme styles into this dictionary, choosing the implicit or explicit
 * XAML file from StyleUsageMode when constructed and each time UpdateResources is called.
 */
using System;
using System.Windows;

namespace Xceed.Wpf.ListBox.Themes.Office2007
{
  public class Office2007BlueThemeResourceDictionary : ThemeResourceDictionary
  {
    public Office2007BlueThemeResourceDictionary()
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

      // Every non-Implicit mode selects the explicit file; setting Source swaps this dictionary's
      // contents for that assembly resource.
      if( this.StyleUsageMode == StyleUsageMode.Implicit )
        this.Source = new Uri( "/" + asmName + ";component/Office2007BlueTheme/Office2007BlueThemeImplicitStyles.xaml", UriKind.Relative );
      else
        this.Source = new Uri( "/" + asmName + ";component/Office2007BlueTheme/Office2007BlueThemeExplicitStyles.xaml", UriKind.Relative );
    }
  }
}
