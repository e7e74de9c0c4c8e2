/*
 * Loads this assembly's Windows10 style XAML into the dictionary, choosing implicit or explicit
 * styles from StyleUsageMode at construction and again on each resource update. The license key is
 * read from and written to the static Licenser.
 */
using System;
using System.Windows;
using Xceed.Wpf.DataGrid.Views;
using Xceed.Wpf.Themes;
using Xceed.Wpf.Toolkit;

namespace Xceed.Wpf.DataGrid.Themes
{
  public class Windows10ResourceDictionary : ThemeResourceDictionary
  {
    public override string LicenseKey
    {
      get
      {
        return Licenser.LicenseKey;
      }
      // The key lives on the static Licenser, so setting it here affects every instance.
      set
      {
        Licenser.LicenseKey = value;
      }
    }

    public Windows10ResourceDictionary()
    {
      this.AssignSource();
    }

    protected override void UpdateResources()
    {
      this.AssignSource();
    }

    private void AssignSource()
    {
      string currentAssembly = "Xceed.Wpf.DataGrid.Toolkit.Themes.Windows10";

      if( this.StyleUsageMode == StyleUsageMode.Implicit )
      {
        this.Source = new Uri( "/" + currentAssembly + ";component" + @"\themes/Windows10/ImplicitStyles.xaml", UriKind.RelativeOrAbsolute );
      }
      else
      {
        this.Source = new Uri( "/" + currentAssembly + ";component" + @"\themes/Windows10/ExplicitStyles.xaml", UriKind.RelativeOrAbsolute );
      }
    }
  }
}
