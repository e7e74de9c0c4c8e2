/*
 * One picker cell holding a Pattern. Painting fills the cell with that pattern in the parent
 * layout's current fore and back colors, then draws a border that reflects selection and hover.
 */
using 罅 = RENNOTIA.Windows.Xaml.罅;
using System.Drawing;

internal class PatternItem : PickerGridCell
{
  private PatternLayout parent;
  private SpreadsheetGear.Pattern pattern;

  internal PatternItem(PatternLayout parent, int index, SpreadsheetGear.Pattern pattern)
    : base(index)
  {
    this.parent = parent;
    this.pattern = pattern;
  }

  [global::System.Runtime.CompilerServices.SpecialName] internal SpreadsheetGear.Pattern GetPattern() { return this.pattern; }
  [global::System.Runtime.CompilerServices.SpecialName]
  internal override string 满() { return this.GetPattern().ToString(); }

  internal override void 漺(議 context, Graphics graphics, 舀 style, Rectangle rect, bool selected, bool hovered)
  {
    // With a null context no fill is drawn and only the border appears.
    if (context != null)
    {
      罅 renderer = new 罅();
      鄀 bounds = GeometryHelper.__nd3d5aef8d9089b9a45e08a37(rect);
      // Colors are read from the parent on every paint, so a color change shows on the next
      // repaint without rebuilding the items.
      PatternFillInfo param = new PatternFillInfo( this.pattern, this.parent.GetForeColor(), this.parent.GetBackColor(), null );
      renderer.__nd3d5aef8d9089b9a45e08a37(param, ref bounds);
      ((阷)renderer).__na51d692a2a39900fb89d01f7(context);
    }
    DrawBorder(graphics, rect, selected, hovered);
  }
}
