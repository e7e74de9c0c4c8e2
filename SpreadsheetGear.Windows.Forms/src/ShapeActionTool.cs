/*
 * Overrides 黛 and 鼴, each passing the mouse factory and the shape, along with values from ⶒ and ㅥ,
 * to 觿.anr or 觿.ans respectively.
 */
using 額 = SpreadsheetGear.Windows.Controls.額;
using SpreadsheetGear.Shapes;

internal partial class ShapeActionTool : 毀
{
  internal ShapeActionTool(牛 workbookView) : base(workbookView) { }
  internal override 額 黛(骼.ShapeGeometryFactory mouse, IShape shape)
  {
    return 觿.anr( this.ⶒ().__n796d19cfee394d00c0e2d24e(), mouse, shape, this.ㅥ() );
  }
  internal override 額 鼴(骼.ShapeGeometryFactory mouse, IShape shape)
  {
    return 觿.ans( this.ⶒ().__n796d19cfee394d00c0e2d24e(), mouse, shape, this.ㅥ() );
  }
}
