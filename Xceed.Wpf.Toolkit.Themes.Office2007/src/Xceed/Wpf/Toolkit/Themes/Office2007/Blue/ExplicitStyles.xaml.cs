using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Xceed.Wpf.Toolkit.Themes.Office2007.Blue
{
  public partial class ExplicitStyles : ResourceDictionary
  {
  }
}
