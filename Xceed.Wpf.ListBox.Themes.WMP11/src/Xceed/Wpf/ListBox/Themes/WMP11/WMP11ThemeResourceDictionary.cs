/*
 * Loads this theme's styles by pointing the dictionary's Source at a XAML resource packed in this
 * assembly, and points it again whenever the base class calls UpdateResources.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Xceed.Wpf.ListBox.Themes.WMP11
{
	public class WMP11ThemeResourceDictionary : ThemeResourceDictionary
	{
		public WMP11ThemeResourceDictionary()
		{
			AssignSource();
		}

		protected override void UpdateResources()
		{
			AssignSource();
		}

		private void AssignSource()
		{
			var AssemblyName = "Xceed.Wpf.ListBox.Themes.WMP11";

			// SecondaryTemplatesOnly selects the implicit-style file, and every other mode falls
			// through to the explicit-style file.
			if (StyleUsageMode == StyleUsageMode.SecondaryTemplatesOnly)
			{
				// A relative pack URI reads as a leading slash, the assembly's short name, then
				// ";component/" and the path inside that assembly.
				Source = new Uri("/" + AssemblyName + ";component/WMP11Theme/WMP11ThemeImplicitStyles.xaml", UriKind.Relative);

			}

			else
			{
				Source = new Uri("/" + AssemblyName + ";component/WMP11Theme/WMP11ThemeExplicitStyles.xaml", UriKind.Relative);
			}
		}
	}
}
