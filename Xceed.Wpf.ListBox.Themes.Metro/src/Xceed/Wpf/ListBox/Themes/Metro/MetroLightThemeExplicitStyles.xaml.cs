/*
 * Loads this dictionary's compiled markup only when Initialize is called, so the theme base can
 * first store the accent brush resource in it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;

namespace Xceed.Wpf.ListBox.Themes.Metro
{
  /// <summary>
  /// Interaction logic for MetroLightThemeExplicitStyles.xaml
  /// </summary>
  internal partial class MetroLightThemeExplicitStyles : MetroStylesBase
  {
    internal override void Initialize()
    {
      this.InitializeComponent();
    }
  }
}
