using System.Linq;
using BrideTo.Data;
using BrideTo;


namespace AlbeTix.APL64WpfSession
{
  /// <summary>
  /// Represents a navigation action within a drilled array
  /// </summary>
  internal abstract class VEditNavAction : VEditAction
  {
  }

  internal class VEditNavBackAction : VEditNavAction
  {
    private int ParentIndex { get; }
    private string Caption { get; set; }
    /// <summary>
    /// The first Redo is the real back-out, and later Redo calls only repeat the write-back.
    /// </summary>
    private bool FirstDo { get; set; } = true;

    internal VEditNavBackAction(UCVEdit grid)
    {
      var plane = grid.GridPlane;
      var parentPlane = plane.ParentPlane;
      ParentIndex = parentPlane.SelectionIndex();
      Caption = "Back out from " + plane.DrillCaptionPrefix;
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
      plane.FromIndex(ParentIndex, out int row, out int col);
      plane.Selection = new VEditSelection(row, col);
      grid.SetPlane(new VEditPlane(grid, plane.AvalValue(row, col), plane._axesIo) , true);
    }

    internal override void Redo(UCVEdit grid)
    {
      var plane = grid.GridPlane;
      var parentPlane = plane?.ParentPlane;
      if (parentPlane != null) { // This can be null if the user pressed esc to abort

        // Only the first time: a drill into followed straight away by a back out with no changes
        // between them is taken off the stack, so looking inside a value leaves no undo entries.
        if (FirstDo) { 
          // Transfer handled by drillinto redo!
          FirstDo = false;
          bool removed = false;
          var e = grid.EditActions.UndoActions.GetEnumerator();
          if (e.MoveNext()) {
            var a = e.Current;
            // We are supposed to be the top!
            if (e.MoveNext()) {
              Log.Assert(a is VEditNavBackAction, "NavBackAction expected top is NavBackAction");
              if (e.Current is VEditNavIntoAction nia) {
                // Previous is a nav into, so remove both as editing bees not live in stored actions
                Log.Assert(plane.IsDirty == false, "NavBackAction expected !plane.IsDirty");
                removed = true;
                grid.EditActions.UndoActions.Pop();
                grid.EditActions.UndoActions.Pop();
              }
            }
          }
          // In text view the edited text is parsed and written to the parent as a cell change,
          // which stands in place of the popped pair of navigation steps.
          if (plane.TextView) {
            // Parse the text back into the array...
            Log.Assert(removed, "NavBackAction expected removed==true when plane.TextView==true");
            var sel = parentPlane.Selection;
            Log.Assert(sel.IsScalar, "NavBackAction.Redo expected sel.IsScalar");
            var newTxt = grid.aeTextEditor.Text;
            var oldTxt = plane.TextWas;
            if (newTxt != oldTxt) {
              var a = UCVEdit.TextToAval(newTxt, plane.Aval);

              grid.SetPlane(parentPlane, false);

              // Set the value in the parent plane as a CellAction and also add as an action on the stack!
              var act = new VEditCellAction(sel, a);
              // The action is pushed before it runs, so that running it marks the cell as changed.
              grid.EditActions.UndoActions.Push(act);
              act.Redo(grid);  // To set the Changed flaf et al...

              // Show parent and clear changed tags
              grid.UpdateView();
              return; // ====>
            }
          }
          if (removed) {
            grid.SetPlane(parentPlane, true);
            return; // ====>
          }
        }

        // The write-back happens only if the child was edited or differs from the parent's item,
        // so the parent is not cloned when nothing changed.
        if (plane.IsDirty || !VEditFns.IsSame(plane.Aval, parentPlane.Aval.Pick(ParentIndex))) {
          VEditFns.IndexInto(parentPlane, ParentIndex, plane.Aval);
        }
        grid.SetPlane(parentPlane, true);
        // The result is added to the caption only once, so running Redo again does not add it a
        // second time.
        if (!Caption.Contains('⯈'))
          Caption = Caption + " ⯈ " + grid.GridPlane.Aval.GridString(30, true);
      }
    }

  }
}
