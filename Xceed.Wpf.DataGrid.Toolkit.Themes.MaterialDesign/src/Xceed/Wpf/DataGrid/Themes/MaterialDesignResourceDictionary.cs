/*
 * Points a theme dictionary at this assembly's implicit or explicit styles XAML, chosen by
 * StyleUsageMode, and keeps the Toolkit and MaterialDesign license keys in step. The source is set
 * in the constructor and set again whenever the base class calls UpdateResources.
 */
using System;
using Xceed.Wpf.Themes;

namespace Xceed.Wpf.DataGrid.Themes {
    using Licenser = Xceed.Wpf.Toolkit.Licenser;
    using MaterialDesignLicenser = Xceed.Wpf.Themes.MaterialDesign.Licenser;

    public class MaterialDesignResourceDictionary : ThemeResourceDictionary {
        public MaterialDesignResourceDictionary() {
            // Copies the Toolkit key only when the MaterialDesign key is still empty, so a key
            // already set there is never overwritten.
            if( string.IsNullOrEmpty( MaterialDesignLicenser.LicenseKey ) && !string.IsNullOrEmpty( Licenser.LicenseKey ) ) {
                MaterialDesignLicenser.LicenseKey = Licenser.LicenseKey;
            }

            this.AssignSource();
        }

        public override string LicenseKey {
            get {
                // Reads only the Toolkit key, while the setter writes both keys.
                return Licenser.LicenseKey;
            }
            set {
                Licenser.LicenseKey = value;
                MaterialDesignLicenser.LicenseKey = value;
            }
        }

        protected override void UpdateResources() {
            this.AssignSource();
        }

        private void AssignSource() {
            string library = "Xceed.Wpf.DataGrid.Toolkit.Themes.MaterialDesign";

            // Any mode other than Implicit falls through to the explicit styles.
            if( this.StyleUsageMode == StyleUsageMode.Implicit ) {
                this.Source = new Uri( "/" + library + ";component\\themes/MaterialDesign/ImplicitStyles.xaml", UriKind.RelativeOrAbsolute );
            } else {
                this.Source = new Uri( "/" + library + ";component\\themes/MaterialDesign/ExplicitStyles.xaml", UriKind.RelativeOrAbsolute );
            }
        }
    }
}
