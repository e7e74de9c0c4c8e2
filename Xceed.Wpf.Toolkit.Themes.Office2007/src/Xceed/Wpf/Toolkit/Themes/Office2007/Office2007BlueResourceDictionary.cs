/*
 * Office 2007 blue theme dictionary that loads the blue implicit or explicit style file from this
 * assembly, chosen by StyleUsageMode.
 */
using System;
using System.Windows;
using Xceed.Wpf.Themes;

namespace Xceed.Wpf.Toolkit.Themes.Office2007
{
  public class Office2007BlueResourceDictionary : Office2007BaseResourceDictionary
  {
    public Office2007BlueResourceDictionary()
    {
    }

    protected override void AssignSource()
    {
      string assemblyName = "Xceed.Wpf.Toolkit.Themes.Office2007";

      if( this.StyleUsageMode == StyleUsageMode.Implicit )
      {
        this.Source = new Uri( "/" + assemblyName + ";component" + @"\Blue/ImplicitStyles.xaml", UriKind.RelativeOrAbsolute );
        // The lookup runs after Source is set, so the base style comes from the file just loaded.
        this.AddInternalNumericUpDownStyles( this[ "Office2007BluePropertyGridNumericUpDown" ] as Style );
      }
      else// Default to explicit
      {
        this.Source = new Uri( "/" + assemblyName + ";component" + @"\Blue/ExplicitStyles.xaml", UriKind.RelativeOrAbsolute );
      }
    }
  }
}
