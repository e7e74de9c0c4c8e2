/*
 * Points this theme dictionary's Source at one of two packaged XAML style files, choosing implicit
 * or explicit styles from StyleUsageMode, both at construction and again in UpdateResources.
 */
using System;
using System.Windows;

namespace Xceed.Wpf.ListBox.Themes.Windows10
{
  public class Windows10ThemeResourceDictionary : ThemeResourceDictionary
  {
    public Windows10ThemeResourceDictionary()
    {
      this.AssignSource();
    }

    protected override void UpdateResources()
    {
      this.AssignSource();
    }

    private void AssignSource()
    {
      string assemblyName = "Xceed.Wpf.ListBox.Themes.Windows10";

      // Any mode other than Implicit falls through to the explicit styles file.
      if( this.StyleUsageMode == StyleUsageMode.Implicit )
      {
        this.Source = new Uri( "/" + assemblyName + ";component/Windows10Theme/Windows10ThemeImplicitStyles.xaml", UriKind.Relative );
      }
      else
      {
        this.Source = new Uri( "/" + assemblyName + ";component/Windows10Theme/Windows10ThemeExplicitStyles.xaml", UriKind.Relative );
      }
    }
  }
}
