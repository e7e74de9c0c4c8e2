/*
 * Drop-down picker for fill patterns. It builds a PatternGrid in 洤, keeps a reference to it and
 * forwards pattern, colors and worksheet to that grid; the color setters and SetSelected repaint
 * the drop-down only when the value actually changes.
 */
using SpreadsheetGear;
using Color = SpreadsheetGear.Color;

internal partial class PatternDropDown : PickerGridDropDown<PatternItem>
{
  private PatternGrid grid;
  private bool selected;

  internal override PickerGrid<PatternItem> 洤()
  {
    // The grid is assigned only here, so Grid() returns null and the forwarding members throw
    // until 洤 has run.
    return this.grid = new PatternGrid();
  }

  internal PatternGrid Grid() { return this.grid; }

  internal bool IsSelected() { return this.selected; }

  internal void SetSelected(bool value)
  {
    if (this.selected != value) {
      this.selected = value;
      this.Invalidate();
    }
  }

  internal Color GetForeColor() { return this.Grid().GetForeColor(); }

  internal void SetForeColor(Color value)
  {
    if (this.Grid().GetForeColor() != value) {
      this.Grid().SetForeColor(value);
      this.Invalidate();
    }
  }

  internal Color GetBackColor() { return this.Grid().GetBackColor(); }

  internal void SetBackColor(Color value)
  {
    if (this.Grid().GetBackColor() != value) {
      this.Grid().SetBackColor(value);
      this.Invalidate();
    }
  }

  internal Pattern GetPattern() { return this.Grid().GetPattern(); }

  internal void SetPattern(Pattern value) { this.Grid().SetPattern(value); }

  internal IWorksheet GetWorksheet() { return this.Grid().GetWorksheet(); }

  internal void SetWorksheet(IWorksheet value) { this.Grid().SetWorksheet(value); }
}
