// Stand-in for the third-party WPF data grid library (no package registry serves it): only the members the
// theme parts call.
using System;
using System.Reflection;
using System.Windows;
using Xceed.Wpf.DataGrid.Markup;
using Xceed.Wpf.Themes;

namespace Xceed.Wpf.DataGrid.Views
{
  public class TableView { }

  public class TableflowView { }

  /// <summary>
  /// Names a view a theme applies to; a theme carries one per view.
  /// </summary>
  [AttributeUsage( AttributeTargets.Class, AllowMultiple = true )]
  public sealed class TargetViewAttribute : Attribute
  {
    public TargetViewAttribute( Type viewType )
    {
      this.ViewType = viewType;
    }

    public Type ViewType { get; }
  }

  public abstract class Theme { }

  /// <summary>
  /// A theme whose styles come from a theme dictionary, keyed per view and element type.
  /// </summary>
  public abstract class DictionaryTheme : Theme
  {
    protected DictionaryTheme() { }

    protected DictionaryTheme( ThemeResourceDictionary themeResourceDictionary )
    {
      this.ThemeResourceDictionary = themeResourceDictionary;
    }

    public ThemeResourceDictionary ThemeResourceDictionary { get; }

    protected abstract ThemeKey CreateDefaultStyleKey( Type viewType, Type elementType );
  }
}

namespace Xceed.Wpf.DataGrid.Markup
{
  /// <summary>
  /// Resource key of a default style: equal keys name the same view, theme and element types.
  /// </summary>
  public class ThemeKey : ComponentResourceKey
  {
    public ThemeKey( Type targetViewType, Type themeType, Type targetElementType )
      : base( themeType, ( targetViewType, targetElementType ) )
    {
    }
  }

  /// <summary>
  /// A theme dictionary shared by the grids of one theme assembly, whose base URI the subclass supplies.
  /// </summary>
  public abstract class SharedThemeResourceDictionary : ResourceDictionary
  {
    protected abstract Uri GetBaseUri();

    protected Uri CreateBaseUri( Assembly assembly )
    {
      return new Uri( "pack://application:,,,/" + assembly.GetName().Name + ";component/" );
    }
  }
}
