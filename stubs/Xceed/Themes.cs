// Stand-in for the third-party WPF theme libraries (no package registry serves them): only the members the
// theme parts call. The licensers hold a key; no key is made here.
using System;
using System.Windows;
using System.Windows.Markup;

namespace Xceed.Wpf.Themes
{
  public enum StyleUsageMode
  {
    Implicit,
    Explicit
  }

  /// <summary>
  /// A theme dictionary whose subclass loads its styles in UpdateResources; changing StyleUsageMode
  /// reloads them. The list box's theme dictionary is one with the list box's StyleUsageMode.
  /// </summary>
  public abstract class ThemeResourceDictionary<TStyleUsageMode> : ResourceDictionary where TStyleUsageMode : struct, Enum
  {
    private TStyleUsageMode _styleUsageMode;

    public TStyleUsageMode StyleUsageMode
    {
      get { return _styleUsageMode; }
      set
      {
        if( _styleUsageMode.Equals( value ) )
          return;

        _styleUsageMode = value;
        this.UpdateResources();
      }
    }

    protected abstract void UpdateResources();
  }

  public abstract class ThemeResourceDictionary : ThemeResourceDictionary<StyleUsageMode>
  {
    public abstract string LicenseKey { get; set; }
  }

  public abstract class ThemeResourceDictionaryMarkupExtension : MarkupExtension
  {
    public override object ProvideValue( IServiceProvider serviceProvider )
    {
      return this.CreateResourceDictionary();
    }

    protected abstract ResourceDictionary CreateResourceDictionary();
  }
}

namespace Xceed.Wpf.Themes.MaterialDesign
{
  public static class Licenser
  {
    public static string LicenseKey { get; set; }
  }
}

namespace Xceed.Wpf.Themes.Office2007
{
  public static class Licenser
  {
    public static string LicenseKey { get; set; }
  }
}

namespace Xceed.Wpf.Themes.FluentDesign
{
  public static class Licenser
  {
    public static string LicenseKey { get; set; }
  }
}
