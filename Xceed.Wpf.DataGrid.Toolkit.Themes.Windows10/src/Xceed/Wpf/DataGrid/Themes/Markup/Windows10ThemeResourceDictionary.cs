/*
 * Builds the base URI once from the assembly of the instance's runtime type and caches it in a
 * static field shared by every instance.
 */
using System;
using System.ComponentModel;
using System.Threading;
using Xceed.Wpf.DataGrid.Markup;
using Xceed.Wpf.Toolkit;

namespace Xceed.Wpf.DataGrid.Themes.Markup
{
  [Browsable( false )]
  [EditorBrowsable( EditorBrowsableState.Never )]
  public sealed class Windows10ThemeResourceDictionary : SharedThemeResourceDictionary
  {
    private static Uri s_baseUri;

    protected override Uri GetBaseUri()
    {
      if( s_baseUri == null )
      {
        Uri newBaseUri = this.CreateBaseUri( this.GetType().Assembly );
        // Stores only while the field is still null, so threads racing here all return the first
        // URI stored.
        Interlocked.CompareExchange<Uri>( ref s_baseUri, newBaseUri, null );
      }

      return s_baseUri;
    }
  }
}
