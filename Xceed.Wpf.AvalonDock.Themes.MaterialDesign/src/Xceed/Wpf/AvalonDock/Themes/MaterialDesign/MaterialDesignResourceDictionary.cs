/*
 * Points a theme resource dictionary at AvalonDock's Material Design Generic.xaml and keeps the
 * theme and toolkit license keys in step. The constructor copies the license first, then sets the
 * source, and UpdateResources sets the same source again.
 */
using System;
using Xceed.Wpf.Themes;

namespace Xceed.Wpf.AvalonDock.Themes.MaterialDesign
{
  public class MaterialDesignResourceDictionary : ThemeResourceDictionary
  {
    public MaterialDesignResourceDictionary()
    {
      // Copies only when the theme key is null or empty and the toolkit key has a value, so an
      // existing theme key is never overwritten.
      if( string.IsNullOrEmpty( Xceed.Wpf.Themes.MaterialDesign.Licenser.LicenseKey ) && ( !string.IsNullOrEmpty( Xceed.Wpf.Toolkit.Licenser.LicenseKey ) ) )
      {
        Xceed.Wpf.Themes.MaterialDesign.Licenser.LicenseKey = Xceed.Wpf.Toolkit.Licenser.LicenseKey;
      }

      this.AssignSource();
    }

    #region LicenseKey Property

    public override string LicenseKey
    {
      get
      {
        return Xceed.Wpf.Themes.MaterialDesign.Licenser.LicenseKey;
      }

      set
      {
        Xceed.Wpf.Themes.MaterialDesign.Licenser.LicenseKey = value;
#pragma warning disable 618
        // Warning 618 flags use of an obsolete member, so it is silenced here while both keys
        // receive the same value.
        Xceed.Wpf.Toolkit.Licenser.LicenseKey = value;
#pragma warning restore 618
      }
    }

    #endregion //LicenseKey Property

    #region Protected Methods

    protected override void UpdateResources()
    {
      this.AssignSource();
    }

    #endregion

    #region Private Methods

    private void AssignSource()
    {
      string assemblyName = "Xceed.Wpf.AvalonDock.Themes.MaterialDesign";
      // The "/Assembly;component/Path" form names Generic.xaml inside that assembly.
      this.Source = new Uri( "/" + assemblyName + ";component/Themes/Generic.xaml", UriKind.RelativeOrAbsolute );
    }
    #endregion
  }
}
