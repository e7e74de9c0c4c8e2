// Stand-in for the PDF generation library (not served), written from its callers in AlbeTix.APL64WpfSession's WinAbout.xaml.cs: labels
// and a table that flows over pages, drawn by PDFsharp.
using PdfSharp.Drawing;
using PdfSharp.UniversalAccessibility;

namespace ceTe.DynamicPDF.PageElements;

public class Label : PageElement
{
  private readonly string _text;
  private readonly XRect _rect;
  private readonly Font _font;
  private readonly float _fontSize;
  private readonly XColor _color;

  public Label( string text, float x, float y, float width, float height, Font font, float fontSize, RgbColor color )
  {
    _text = text;
    _rect = new XRect( x, y, width, height );
    _font = font;
    _fontSize = fontSize;
    _color = color.XColor;
  }

  internal override void Draw( XGraphics gfx, StructureBuilder builder, int pageNumber, int pageCount )
  {
    builder?.BeginElement( PdfBlockLevelElementTag.Paragraph );
    DrawText( gfx, _text, _font.ToXFont( _fontSize ), _color, _rect, TextAlign.Left );
    builder?.End();
  }
}

/// <summary>A label whose %%SP%% shows the page number and %%ST%% the number of pages.</summary>
public class PageNumberingLabel : PageElement
{
  private readonly string _text;
  private readonly XRect _rect;
  private readonly Font _font;
  private readonly float _fontSize;
  private readonly TextAlign _align;

  public PageNumberingLabel( string text, float x, float y, float width, float height, Font font, float fontSize, TextAlign align )
  {
    _text = text;
    _rect = new XRect( x, y, width, height );
    _font = font;
    _fontSize = fontSize;
    _align = align;
  }

  internal override void Draw( XGraphics gfx, StructureBuilder builder, int pageNumber, int pageCount )
  {
    string text = _text.Replace( "%%SP%%", pageNumber.ToString() ).Replace( "%%ST%%", pageCount.ToString() );
    builder?.BeginElement( PdfBlockLevelElementTag.Paragraph );
    DrawText( gfx, text, _font.ToXFont( _fontSize ), XColors.Black, _rect, _align );
    builder?.End();
  }
}

public class Row2
{
  internal Row2( float height, Font font, float fontSize )
  {
    Height = height;
    Font = font;
    FontSize = fontSize;
  }

  internal float Height { get; }

  internal Font Font { get; }

  internal float FontSize { get; }

  public List<string> Cells { get; } = new List<string>();
}

public class Row2List
{
  internal List<Row2> Rows { get; } = new List<Row2>();

  public Row2 Add( float height, Font font, float fontSize )
  {
    Row2 row = new Row2( height, font, fontSize );
    Rows.Add( row );
    return row;
  }
}

/// <summary>
/// A table of bordered cells whose text wraps within its column; a row grows to fit its text. Rows past the table's
/// height are left for the table GetOverflowRows returns.
/// </summary>
public class Table2 : PageElement
{
  private const double Padding = 2;
  private readonly XRect _rect;

  public Table2( float x, float y, float width, float height )
  {
    _rect = new XRect( x, y, width, height );
  }

  public List<float> Columns { get; } = new List<float>();

  public Row2List Rows { get; } = new Row2List();

  /// <summary>A table like this one holding the rows that do not fit it, or null when all fit.</summary>
  public Table2 GetOverflowRows()
  {
    XGraphics gfx = XGraphics.CreateMeasureContext( new XSize( _rect.Width, _rect.Height ), XGraphicsUnit.Point, XPageDirection.Downwards );
    int fitting = Fitting( gfx );
    if( fitting == Rows.Rows.Count )
      return null;

    Table2 overflow = new Table2( ( float )_rect.X, ( float )_rect.Y, ( float )_rect.Width, ( float )_rect.Height );
    overflow.Columns.AddRange( Columns );
    overflow.Rows.Rows.AddRange( Rows.Rows.Skip( fitting ) );
    return overflow;
  }

  internal override void Draw( XGraphics gfx, StructureBuilder builder, int pageNumber, int pageCount )
  {
    XPen pen = new XPen( XColors.Black, 0.5 );
    double y = _rect.Y;
    int fitting = Fitting( gfx );
    builder?.BeginElement( PdfBlockLevelElementTag.Table );
    foreach( Row2 row in Rows.Rows.Take( fitting ) )
    {
      XFont font = row.Font.ToXFont( row.FontSize );
      double height = RowHeight( gfx, row );
      double x = _rect.X;
      builder?.BeginElement( PdfBlockLevelElementTag.TableRow );
      for( int i = 0; i < row.Cells.Count && i < Columns.Count; i++ )
      {
        builder?.BeginElement( PdfBlockLevelElementTag.TableDataCell );
        gfx.DrawRectangle( pen, x + Margin, y + Margin, Columns[ i ], height );
        double lineY = y + Padding;
        foreach( string line in Wrap( gfx, row.Cells[ i ], font, Columns[ i ] - 2 * Padding ) )
        {
          DrawText( gfx, line, font, XColors.Black, new XRect( x + Padding, lineY, Columns[ i ] - 2 * Padding, font.GetHeight() ), TextAlign.Left );
          lineY += font.GetHeight();
        }
        builder?.End();
        x += Columns[ i ];
      }
      builder?.End();
      y += height;
    }
    builder?.End();
  }

  // The number of rows that fit the table's height; the first row always counts, so every page takes at least one.
  private int Fitting( XGraphics gfx )
  {
    double used = 0;
    int count = 0;
    foreach( Row2 row in Rows.Rows )
    {
      used += RowHeight( gfx, row );
      if( count > 0 && used > _rect.Height )
        break;
      count++;
    }
    return count;
  }

  private double RowHeight( XGraphics gfx, Row2 row )
  {
    XFont font = row.Font.ToXFont( row.FontSize );
    int lines = 1;
    for( int i = 0; i < row.Cells.Count && i < Columns.Count; i++ )
      lines = Math.Max( lines, Wrap( gfx, row.Cells[ i ], font, Columns[ i ] - 2 * Padding ).Count );
    return Math.Max( row.Height, lines * font.GetHeight() + 2 * Padding );
  }

  // Breaks text into lines no wider than width: at spaces where it can, inside a word too long for a line.
  private static List<string> Wrap( XGraphics gfx, string text, XFont font, double width )
  {
    List<string> lines = new List<string>();
    string line = string.Empty;
    foreach( string word in ( text ?? string.Empty ).Split( ' ' ) )
    {
      string candidate = line.Length == 0 ? word : line + " " + word;
      if( gfx.MeasureString( candidate, font ).Width <= width )
      {
        line = candidate;
        continue;
      }
      if( line.Length > 0 )
        lines.Add( line );
      line = string.Empty;
      foreach( char c in word )
      {
        if( line.Length > 0 && gfx.MeasureString( line + c, font ).Width > width )
        {
          lines.Add( line );
          line = string.Empty;
        }
        line += c;
      }
    }
    lines.Add( line );
    return lines;
  }
}
