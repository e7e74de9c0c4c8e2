/*
 * Markup extension that returns a FontFamily for the font family called Name inside the Source
 * folder of the MaterialDesign themes assembly. It throws when either value is null or empty.
 */
using System;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;

namespace Xceed.Wpf.Toolkit.Themes.MaterialDesign.Controls
{
    public class CustomFontFamily : MarkupExtension
    {
        public string Source { get; set; }

        public string Name { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            var themesAssembly = "pack://application:,,,/Xceed.Wpf.Themes.MaterialDesign";

            if (!string.IsNullOrEmpty(Source) && !string.IsNullOrEmpty(Name))
                return new FontFamily(new Uri(themesAssembly + ";component/" + Source + "/"), "./#" + Name);

            throw new InvalidOperationException("Inputs cannot be blank");
        }
    }
}
