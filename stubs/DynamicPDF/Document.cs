// Stand-in for the PDF generation library (not served), written from its callers in AlbeTix.APL64WpfSession's WinAbout.xaml.cs. Pages are
// laid out and written by PDFsharp. Coordinates are points from the top left of a page's content area, which lies
// 50 points inside each edge (WinAbout's page-numbering label, right-aligned at x 0 to 512, spans a Letter page's
// 612-point width less 2 × 50).
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.UniversalAccessibility;

namespace ceTe.DynamicPDF;

public enum PageSize
{
  Letter
}

public enum TextAlign
{
  Left,
  Right
}

/// <summary>Asks for a tagged (accessible) PDF: its text is marked as paragraphs and table cells.</summary>
public class TagOptions { }

public sealed class RgbColor
{
  private RgbColor( byte red, byte green, byte blue )
  {
    XColor = XColor.FromArgb( red, green, blue );
  }

  public static RgbColor Blue { get; } = new RgbColor( 0, 0, 255 );

  internal XColor XColor { get; }
}

/// <summary>A standard font; Helvetica is drawn with Arial, its metric twin among the Windows fonts.</summary>
public sealed class Font
{
  private readonly bool _bold;

  static Font()
  {
    if( GlobalFontSettings.FontResolver == null )
      GlobalFontSettings.UseWindowsFontsUnderWindows = true;
  }

  private Font( bool bold )
  {
    _bold = bold;
  }

  public static Font Helvetica { get; } = new Font( false );

  public static Font HelveticaBold { get; } = new Font( true );

  internal XFont ToXFont( float size ) => new XFont( "Arial", size, _bold ? XFontStyleEx.Bold : XFontStyleEx.Regular );
}

/// <summary>Something drawn on a page. The builder is null where the document is not tagged, or the element is an artifact.</summary>
public abstract class PageElement
{
  internal const double Margin = 50;

  internal abstract void Draw( XGraphics gfx, StructureBuilder builder, int pageNumber, int pageCount );

  internal static void DrawText( XGraphics gfx, string text, XFont font, XColor color, XRect rect, TextAlign align )
  {
    rect.Offset( Margin, Margin );
    gfx.DrawString( text, font, new XSolidBrush( color ), rect, align == TextAlign.Right ? XStringFormats.TopRight : XStringFormats.TopLeft );
  }
}

/// <summary>Elements drawn on every page of the document, as artifacts when it is tagged.</summary>
public class Template
{
  public List<PageElement> Elements { get; } = new List<PageElement>();
}

public class Page
{
  public Page( PageSize size ) { }

  public List<PageElement> Elements { get; } = new List<PageElement>();
}

public class Document
{
  public List<Page> Pages { get; } = new List<Page>();

  public Template Template { get; set; }

  public TagOptions Tag { get; set; }

  /// <summary>The writer needs no licence: the key is neither checked nor kept.</summary>
  public static void AddLicense( string licenseKey ) { }

  /// <summary>Writes the pages to a PDF file at path.</summary>
  public void Draw( string path )
  {
    var pdf = new PdfSharp.Pdf.PdfDocument();
    StructureBuilder builder = Tag == null ? null : UAManager.ForDocument( pdf ).StructureBuilder;
    builder?.BeginElement( PdfGroupingElementTag.Document );
    for( int i = 0; i < Pages.Count; i++ )
    {
      PdfSharp.Pdf.PdfPage pdfPage = pdf.AddPage();
      pdfPage.Width = XUnit.FromPoint( 612 );
      pdfPage.Height = XUnit.FromPoint( 792 );
      using XGraphics gfx = XGraphics.FromPdfPage( pdfPage );
      foreach( PageElement element in Template?.Elements ?? new List<PageElement>() )
      {
        builder?.BeginArtifact();
        element.Draw( gfx, null, i + 1, Pages.Count );
        builder?.End();
      }
      foreach( PageElement element in Pages[ i ].Elements )
        element.Draw( gfx, builder, i + 1, Pages.Count );
    }
    builder?.End();
    pdf.Save( path );
  }
}
