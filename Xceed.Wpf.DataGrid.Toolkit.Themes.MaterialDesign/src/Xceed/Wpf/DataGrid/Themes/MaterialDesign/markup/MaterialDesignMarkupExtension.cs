/*
 * Two XAML markup extensions build pack URIs into the MaterialDesign themes assembly from their
 * properties, one returning a FontFamily and the other a resource dictionary, and both throw when
 * a required property is blank.
 */
using Xceed.Wpf.Themes.MaterialDesign;
using System;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;

namespace Xceed.Wpf.DataGrid.Themes.MaterialDesign.markup {
    public class CustomFontFamily : MarkupExtension {
        public string Source { get; set; }
        public string Name { get; set; }

        public override object ProvideValue( IServiceProvider serviceProvider ) {
            string library = "pack://application:,,,/Xceed.Wpf.Themes.MaterialDesign";

            if( !string.IsNullOrEmpty( this.Source ) && !string.IsNullOrEmpty( this.Name ) ) {
                // For Source "Fonts" and Name "X", the base is the assembly's component/Fonts/
                // folder and "./#X" picks family X there; the trailing slash makes "./" resolve
                // inside that folder.
                return new FontFamily( new Uri( library + ";component/" + this.Source + "/" ), "./#" + this.Name );
            }

            // Reached if either property is null or empty, failing at XAML load.
            throw new InvalidOperationException( "Inputs cannot be blank" );
        }
    }

    public class CustomResource : MarkupExtension {
        public string Source { get; set; }

        public override object ProvideValue( IServiceProvider serviceProvider ) {
            string library = "pack://application:,,,/Xceed.Wpf.Themes.MaterialDesign";

            if( !string.IsNullOrEmpty( this.Source ) ) {
                // Source is appended right after ";component/", so it is a path inside the themes
                // assembly.
                return new MaterialDesignResourceDictionary() { Source = new Uri( library + ";component/" + this.Source ) };
            }

            throw new InvalidOperationException( "Inputs cannot be blank" );
        }
    }

}
