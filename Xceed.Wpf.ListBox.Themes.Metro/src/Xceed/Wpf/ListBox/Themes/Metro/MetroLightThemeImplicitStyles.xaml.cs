/*
 * Style dictionary whose markup loads when Initialize runs, which happens only after the theme
 * base merges the explicit styles into it.
 */
using System.Windows;
using System.Windows.Controls;

namespace Xceed.Wpf.ListBox.Themes.Metro
{
  /// <summary>
  /// Interaction logic for MetroLightThemeImplicitStyles.xaml
  /// </summary>
  internal partial class MetroLightThemeImplicitStyles : MetroStylesBase
  {
    internal override void Initialize()
    {
      this.InitializeComponent();
    }
  }
}
