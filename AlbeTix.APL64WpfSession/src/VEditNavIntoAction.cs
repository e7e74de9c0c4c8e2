/*
 * Drilling into one element of the grid plane's array as an undoable step. Redo opens a new plane
 * on the picked element. Undo writes any change back into the parent and then shows the parent
 * again.
 */
namespace AlbeTix.APL64WpfSession
{
  /// <summary>
  /// Represents a navigation action within a drilled array
  /// </summary>
  internal class VEditNavIntoAction : VEditNavAction
  {
    private int ParentIndex { get; }
    private string Caption { get; set; }

    internal VEditNavIntoAction(UCVEdit grid, int row, int col)
    {
      var plane = grid.GridPlane;
      plane.Selection = new VEditSelection(row, col);
      // Position of the selected cell as Pick takes it, reused by Redo and Undo.
      ParentIndex = plane.SelectionIndex();
    }

    public override string ToString()
    {
      return Caption;
    }

    internal override MergeMode Merge(UCVEdit grid, VEditAction prevAction)
    {
      return MergeMode.None;
    }

    internal override void Undo(UCVEdit grid)
    {
      var plane = grid.GridPlane;
      var parentPlane = plane.ParentPlane;

        if (plane.IsDirty || !VEditFns.IsSame(plane.Aval, parentPlane.Aval.Pick(ParentIndex))) {
          VEditFns.IndexInto(parentPlane, ParentIndex, plane.Aval);
        }

      grid.SetPlane(parentPlane, true);
    }

    internal override void Redo(UCVEdit grid)
    {
      var plane = new VEditPlane(grid, grid.GridPlane.Aval.Pick(ParentIndex), grid.GridPlane._axesIo);
      // Caption is set on the first Redo only, so ToString returns null until then.
      if (Caption == null) {
        Caption = "Drill into " + plane.DrillCaption;
      }
      grid.SetPlane(plane, true);
    }
  }
}
