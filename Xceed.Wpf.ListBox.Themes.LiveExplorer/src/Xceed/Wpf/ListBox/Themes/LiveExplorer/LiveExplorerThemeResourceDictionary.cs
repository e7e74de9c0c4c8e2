/*
 * Sets this theme dictionary's Source to one of two XAML style files in its own assembly, chosen
 * by StyleUsageMode. It chooses once in the constructor and again each time the base class calls
 * UpdateResources.
 */
using System;
using System.Windows;

namespace Xceed.Wpf.ListBox.Themes.LiveExplorer
{
  public class LiveExplorerThemeResourceDictionary : ThemeResourceDictionary
  {
    public LiveExplorerThemeResourceDictionary()
    {
      // Fills the dictionary at construction instead of waiting for an update.
      this.AssignSource();
    }

    protected override void UpdateResources()
    {
      this.AssignSource();
    }

    private void AssignSource()
    {
      // Must name the assembly that holds the XAML files, since "/name;component/path" resolves
      // inside that assembly.
      string assemblyName = "Xceed.Wpf.ListBox.Themes.LiveExplorer";

      // Any mode other than Implicit gets the explicit styles file.
      if( this.StyleUsageMode == StyleUsageMode.Implicit )
      {
        this.Source = new Uri( "/" + assemblyName + ";component/LiveExplorerTheme/LiveExplorerThemeImplicitStyles.xaml", UriKind.Relative );
      }
      else
      {
        this.Source = new Uri( "/" + assemblyName + ";component/LiveExplorerTheme/LiveExplorerThemeExplicitStyles.xaml", UriKind.Relative );
      }
    }
  }
}
