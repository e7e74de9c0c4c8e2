// Stand-in for the PDF merging library (not served), written from its caller, AlbeTix.APL64WpfSession's HelpDocHistElt.cs: an existing
// PDF's outlines (bookmarks), read by PDFsharp.
using PdfSharp.Pdf.IO;

namespace ceTe.DynamicPDF.Merger;

public class PdfDocument
{
  /// <summary>Reads the PDF held in data; Outlines is null when it has none.</summary>
  public PdfDocument( byte[] data )
  {
    using MemoryStream stream = new MemoryStream( data );
    using PdfSharp.Pdf.PdfDocument pdf = PdfReader.Open( stream, PdfDocumentOpenMode.Import );
    Outlines = PdfOutline.Read( pdf.Pages.Cast<PdfSharp.Pdf.PdfPage>().ToList(), pdf.Outlines );
  }

  public List<PdfOutline> Outlines { get; }
}

public class PdfOutline
{
  public string Text { get; private set; }

  /// <summary>The number, from 1, of the page the outline leads to; 0 when it names none.</summary>
  public int TargetPageNumber { get; private set; }

  /// <summary>The outlines below this one, or null when it has none.</summary>
  public List<PdfOutline> ChildOutlines { get; private set; }

  internal static List<PdfOutline> Read( List<PdfSharp.Pdf.PdfPage> pages, PdfSharp.Pdf.PdfOutlineCollection outlines )
  {
    if( outlines == null || outlines.Count == 0 )
      return null;

    return outlines.Select( o => new PdfOutline
    {
      Text = o.Title,
      TargetPageNumber = o.DestinationPage == null ? 0 : pages.IndexOf( o.DestinationPage ) + 1,
      ChildOutlines = o.HasChildren ? Read( pages, o.Outlines ) : null
    } ).ToList();
  }
}
