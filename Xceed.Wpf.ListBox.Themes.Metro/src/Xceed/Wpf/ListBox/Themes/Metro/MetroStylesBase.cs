using System.Windows;

namespace Xceed.Wpf.ListBox.Themes.Metro
{
  /// <summary>
  /// Base of the four Metro style dictionaries: resources put in with EnsureResource are there before
  /// Initialize loads the dictionary's XAML.
  /// </summary>
  internal abstract class MetroStylesBase : ResourceDictionary
  {
    internal abstract void Initialize();

    internal void EnsureResource( object key, object value )
    {
      this[ key ] = value;
    }
  }
}
