// Stand-in for the third-party WPF docking library (no package registry serves it): only the members the
// theme parts call.
using System;

namespace Xceed.Wpf.AvalonDock.Themes
{
  /// <summary>
  /// A docking theme names the resource dictionary that holds its styles.
  /// </summary>
  public abstract class Theme
  {
    public abstract Uri GetResourceUri();
  }
}
