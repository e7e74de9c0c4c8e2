/*
 * Data grid theme for TableflowView whose default style keys join the view type, the runtime theme
 * type and the element type.
 */
using System.Windows;
using Xceed.Wpf.DataGrid.Markup;
using Xceed.Wpf.DataGrid.Views;
using Xceed.Wpf.Themes;

namespace Xceed.Wpf.DataGrid.Themes
{
  [TargetView( typeof( TableflowView ) )]
  public class FluentDesignTheme : DictionaryTheme
	{
		public FluentDesignTheme()
		{
		}

		public FluentDesignTheme( ThemeResourceDictionary themeResourceDictionary )
			: base( themeResourceDictionary )
		{
		}
		/// <summary>
		/// GetType() gives a subclass its own keys rather than FluentDesignTheme's.
		/// </summary>
		protected override ThemeKey CreateDefaultStyleKey( System.Type viewType, System.Type elementType )
		{
				return new ThemeKey( viewType, this.GetType(), elementType );
		}
	}
}
