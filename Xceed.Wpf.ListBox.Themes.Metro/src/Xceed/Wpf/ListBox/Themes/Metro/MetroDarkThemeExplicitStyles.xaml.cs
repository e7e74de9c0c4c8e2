/*
 * Loads this dictionary's compiled markup when Initialize is called, after the theme base has
 * already added its accent brush resource.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;

namespace Xceed.Wpf.ListBox.Themes.Metro
{
  /// <summary>
  /// Interaction logic for MetroDarkThemeExplicitStyles.xaml
  /// </summary>
  internal partial class MetroDarkThemeExplicitStyles : MetroStylesBase
  {
    internal override void Initialize() => InitializeComponent();
  }
}
