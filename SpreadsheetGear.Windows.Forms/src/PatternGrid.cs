/*
 * Picker grid of PatternItems whose PatternLayout is created and stored in 泋. Colors and worksheet
 * live on that layout, and the color setters repaint only on a real change. The current pattern
 * comes from the selected item, while setting a pattern hands SetHoveredWhere a predicate that
 * matches items by pattern value.
 */
using System;
using SpreadsheetGear;
using Color = SpreadsheetGear.Color;

internal partial class PatternGrid : PickerGrid<PatternItem>
{
  private PatternLayout layout;

  public PatternGrid() { }

  internal override PickerGridLayout<PatternItem> 泋()
  {
    return this.layout = new PatternLayout(this);
  }

  [global::System.Runtime.CompilerServices.SpecialName]
  internal Color GetForeColor() { return this.layout.GetForeColor(); }

  [global::System.Runtime.CompilerServices.SpecialName]
  internal void SetForeColor(Color value)
  {
    if (this.layout.GetForeColor() != value) {
      this.layout.SetForeColor(value);
      this.Invalidate();
    }
  }
  
  [global::System.Runtime.CompilerServices.SpecialName]
  internal Color GetBackColor() { return this.layout.GetBackColor(); }

  [global::System.Runtime.CompilerServices.SpecialName]
  internal void SetBackColor(Color value)
  {
    if (this.layout.GetBackColor() != value) {
      this.layout.SetBackColor(value);
      this.Invalidate();
    }
  }

  [global::System.Runtime.CompilerServices.SpecialName]
  internal Pattern GetPattern()
  {
    PatternItem pt = GetCurrentItem();
    // With no selected item this yields default(Pattern), the enum's zero value, which no item
    // built by PatternLayout carries because their values start at 1.
    return (pt != null) ? pt.GetPattern() : default(Pattern);
  }

  [global::System.Runtime.CompilerServices.SpecialName]
  internal void SetPattern(Pattern value)
  {
    // The matcher holds the target value so the Predicate can compare each item's pattern against
    // it with ==.
    PatternMatcher matcher = new PatternMatcher();
    matcher.TargetPattern = value;
    SetHoveredWhere(new Predicate<PatternItem>(matcher.MatchesPattern));
  }
  private sealed class PatternMatcher
  {
    public Pattern TargetPattern;
    public PatternMatcher() { }
    internal bool MatchesPattern(PatternItem p) { return p.GetPattern() == this.TargetPattern; }
  }

  [global::System.Runtime.CompilerServices.SpecialName]
  internal IWorksheet GetWorksheet() { return this.layout.GetWorksheet(); }

  [global::System.Runtime.CompilerServices.SpecialName]
  internal void SetWorksheet(IWorksheet value) { this.layout.SetWorksheet(value); }

  [global::System.Runtime.CompilerServices.SpecialName]
  private PatternItem GetCurrentItem() { return this.GetSelectedItem(); }
}
