/*
 * Gives the shared theme dictionary a base URI built once from this class's assembly and cached in
 * a static field for every instance.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using Xceed.Wpf.DataGrid.Markup;

namespace Xceed.Wpf.DataGrid.Themes.Markup
{
	[Browsable(false)]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public sealed class MaterialDesignThemeResourceDictionary : SharedThemeResourceDictionary
	{
		protected override Uri GetBaseUri()
		{
			if (s_baseUri == null)
			{
				Uri value = CreateBaseUri(GetType().Assembly);
				// If threads race, only the first non-null URI is kept, so every caller gets the
				// same instance.
				System.Threading.Interlocked.CompareExchange(ref s_baseUri, value, null);
			}

			return s_baseUri;
		}

		private static Uri s_baseUri;
	}
}
