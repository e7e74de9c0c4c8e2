// Stand-in for the third-party WPF list box library (no package registry serves it): only the members the
// theme parts call.
using System.Windows;

namespace Xceed.Wpf.ListBox
{
  public enum StyleUsageMode
  {
    Implicit,
    Explicit,
    SecondaryTemplatesOnly
  }

  /// <summary>
  /// A list box theme dictionary whose subclass loads its styles in UpdateResources; changing
  /// StyleUsageMode reloads them.
  /// </summary>
  public abstract class ThemeResourceDictionary : Xceed.Wpf.Themes.ThemeResourceDictionary<StyleUsageMode>
  {
  }
}
