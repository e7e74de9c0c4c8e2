/*
 * Style dictionary whose markup loads when Initialize runs, which the theme base calls only after
 * merging the explicit styles into it.
 */
using System.Windows;
using System.Windows.Controls;

namespace Xceed.Wpf.ListBox.Themes.Metro
{
  /// <summary>
  /// Interaction logic for MetroDarkThemeImplicitStyles.xaml
  /// </summary>
  internal partial class MetroDarkThemeImplicitStyles : MetroStylesBase
  {
    internal override void Initialize()
    {
      InitializeComponent();
    }
  }
}
