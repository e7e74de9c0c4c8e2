/*
 * Theme dictionary that points its Source at the implicit or explicit FluentDesign styles XAML,
 * chosen by StyleUsageMode. It also keeps the toolkit and FluentDesign license keys in step.
 */
using System;
using Xceed.Wpf.Themes;
using Xceed.Wpf.Themes.FluentDesign;
using Xceed.Wpf.Toolkit;

namespace Xceed.Wpf.DataGrid.Themes
{
  public class FluentDesignResourceDictionary : ThemeResourceDictionary
	{
		public FluentDesignResourceDictionary()
		{
			// The toolkit key is copied only while the FluentDesign key is still empty, so a
			// FluentDesign key that is already set is kept.
			if ( string.IsNullOrEmpty( Xceed.Wpf.Themes.FluentDesign.Licenser.LicenseKey ) && !string.IsNullOrEmpty( Toolkit.Licenser.LicenseKey ) )
			{
        Xceed.Wpf.Themes.FluentDesign.Licenser.LicenseKey = Toolkit.Licenser.LicenseKey;
			}

			AssignSource();
		}

		/// <summary>
		/// The getter reads only the toolkit key, while the setter writes the same value to both
		/// licensers.
		/// </summary>
		public override string LicenseKey
		{
			get
			{
				return Toolkit.Licenser.LicenseKey;
			}
			set
			{
				Toolkit.Licenser.LicenseKey = value;
        Xceed.Wpf.Themes.FluentDesign.Licenser.LicenseKey = value;
			}
		}

    /// <summary>
    /// Runs AssignSource again, so Source matches the StyleUsageMode at the time of the call.
    /// </summary>
    protected override void UpdateResources()
    {
      AssignSource();
    }

		private void AssignSource()
		{
			string assemblyName = @"Xceed.Wpf.DataGrid.Toolkit.Themes.FluentDesign";

			if ( this.StyleUsageMode == StyleUsageMode.Implicit )
			{
				this.Source = new Uri( @"/" + assemblyName + ";component\\themes/FluentDesign/ImplicitStyles.xaml", UriKind.RelativeOrAbsolute );
			}
			else
			{
				this.Source = new Uri( @"/" + assemblyName + ";component\\themes/FluentDesign/ExplicitStyles.xaml", UriKind.RelativeOrAbsolute );
			}
		}
	}
}
