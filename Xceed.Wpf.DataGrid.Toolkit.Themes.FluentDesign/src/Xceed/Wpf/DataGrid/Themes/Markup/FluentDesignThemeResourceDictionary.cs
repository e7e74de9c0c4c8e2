/*
 * Hidden shared theme dictionary whose base URI is built once from its own assembly and cached in
 * a static field.
 */
using System;
using System.ComponentModel;
using System.Threading;
using Xceed.Wpf.DataGrid.Markup;
using Assembly = System.Reflection.Assembly;

namespace Xceed.Wpf.DataGrid.Themes.Markup
{
	[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
	public sealed class FluentDesignThemeResourceDictionary : SharedThemeResourceDictionary
	{
		static Uri s_baseUri;

		protected override Uri GetBaseUri()
		{
			if (s_baseUri == null)
			{
				var assembly = GetType().Assembly;
				// The URI is stored only if no other thread stored one first, so concurrent
				// callers return the same instance.
				Interlocked.CompareExchange(ref s_baseUri, CreateBaseUri(assembly), null);
			}

			return s_baseUri;
		}
	}
}
