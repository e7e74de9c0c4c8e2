/*
 * Supplies the FluentDesign theme styles for the ListBox as a resource dictionary. The constructor
 * first borrows the Toolkit license key if the theme has none, then loads the styles. Setting
 * IsDark or AccentColor, or a base-class call to UpdateResources, reloads them through
 * AssignSource.
 */
using System;
using System.Windows;
using Xceed.Wpf.Themes.FluentDesign;

namespace Xceed.Wpf.ListBox.Themes.FluentDesign
{
  public class FluentDesignResourceDictionary : ThemeResourceDictionary
  {
    public bool IsDark
    {
      get { return _isDark; }
      set
      {
        _isDark = value;
        AssignSource(_isDark, AccentColor);
      }
    }

    public string AccentColor
    {
      get { return _accentColor; }
      set
      {
        _accentColor = value;
        AssignSource(IsDark, _accentColor);
      }
    }

    private bool _isDark = true;
  
    private string _accentColor = "Blue";

    public FluentDesignResourceDictionary()
    {
      // The key is copied only when the theme key is empty and the Toolkit key is set, so an
      // existing theme key is kept.
      if( string.IsNullOrEmpty(Xceed.Wpf.Themes.FluentDesign.Licenser.LicenseKey) && !string.IsNullOrEmpty(Xceed.Wpf.Toolkit.Licenser.LicenseKey))
      {
        Xceed.Wpf.Themes.FluentDesign.Licenser.LicenseKey = Xceed.Wpf.Toolkit.Licenser.LicenseKey;
      }

      AssignSource(IsDark, AccentColor);
    }

    protected override void UpdateResources()
    {
      AssignSource(IsDark, AccentColor);
    }

    private void AssignSource(bool isDark, string accent)
    {
      var assemblyName = "Xceed.Wpf.ListBox.Themes.FluentDesign";
      // Clearing first means repeated calls leave exactly one merged dictionary instead of
      // stacking copies.
      MergedDictionaries.Clear();
      MergedDictionaries.Add(new ResourceDictionary { Source = new Uri("/" + assemblyName + ";component\\FluentDesignTheme/FluentDesignThemeImplicitStyles.xaml", UriKind.RelativeOrAbsolute) });
    }
  }
}
