// Stand-in, written by hand from the WinForms part's calls: that part creates a line pen under a short name; it is
// this part's own CreatePen.
partial class GeometryHelper
{
	internal static System.Drawing.Pen __nd3d5aef8d9089b9a45e08a37(System.Drawing.Color color, double width, System.Drawing.Drawing2D.LineCap lineCap, System.Drawing.Drawing2D.LineJoin lineJoin, SpreadsheetGear.Shapes.LineDashStyle lineDashStyle) => CreatePen(color, width, lineCap, lineJoin, lineDashStyle);
}
