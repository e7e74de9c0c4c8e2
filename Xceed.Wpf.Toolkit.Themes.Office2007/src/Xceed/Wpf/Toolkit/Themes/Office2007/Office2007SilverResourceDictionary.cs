/*
 * Office 2007 silver theme dictionary that loads the silver implicit or explicit style file from
 * this assembly, chosen by StyleUsageMode.
 */
using System;
using System.Windows;
using Xceed.Wpf.Themes;

namespace Xceed.Wpf.Toolkit.Themes.Office2007
{
  public class Office2007SilverResourceDictionary : Office2007BaseResourceDictionary
  {
    public Office2007SilverResourceDictionary()
    {
    }

    protected override void AssignSource()
    {
      string assemblyName = "Xceed.Wpf.Toolkit.Themes.Office2007";

      if( this.StyleUsageMode == StyleUsageMode.Implicit )
      {
        this.Source = new Uri( "/" + assemblyName + ";component" + @"\Silver/ImplicitStyles.xaml", UriKind.RelativeOrAbsolute );
        // The lookup runs after Source is set, so the base style comes from the file just loaded.
        this.AddInternalNumericUpDownStyles( this[ "Office2007SilverPropertyGridNumericUpDown" ] as Style );
      }
      else// Default to explicit
      {
        this.Source = new Uri( "/" + assemblyName + ";component" + @"\Silver/ExplicitStyles.xaml", UriKind.RelativeOrAbsolute );
      }
    }
  }
}
