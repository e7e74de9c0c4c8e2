/*
 * Defines an undo entry for edits made in text view, which hands undo and redo to the text editor,
 * and a value that records which plane of an array the grid shows.
 */
using System.Linq;
using System.Text;
using System.Windows.Controls;
using BrideTo.Core;
using ICSharpCode.AvalonEdit;
using BrideTo.Data;

namespace AlbeTix.APL64WpfSession
{
  internal class VEditTextAction : VEditAction
  {
    public override string ToString()
    {
      return "Text editing";
    }

    internal override MergeMode Merge(UCVEdit grid, VEditAction prevAction)
    {
      // Consecutive text edits keep only the first entry, and the text editor's own undo history
      // covers the individual steps.
      if(prevAction is VEditTextAction) return MergeMode.DiscardNew;
      return MergeMode.None;
    }

    internal override void Undo(UCVEdit grid)
    {
      // Acts only while the grid is in text view and the editor has a step to undo.
      if(grid.GridPlane.TextView && grid.aeTextEditor.CanUndo)
        grid.aeTextEditor.Undo();
    }

    internal override void Redo(UCVEdit grid)
    {
      if(grid.GridPlane.TextView && grid.aeTextEditor.CanRedo)
        grid.aeTextEditor.Redo();
    }
  }

  public class VEditViewPlane
  {
    public int[] Shape { get; }
    public int[] Plane { get; set; }
    public bool Transpose { get; set; }
    public VEditRowCol Anchor { get; set; }

    public VEditViewPlane(int[] shape, int[] plane = null, bool transpose = false, VEditRowCol anchor = null)
    {
      Shape = shape;
      // Plane is copied, so later changes to the caller's array do not alter this view; Shape is
      // stored as given.
      Plane = (int[])plane?.Clone();
      Transpose = transpose;
      Anchor = anchor;
    }

    public override string ToString()
    {
      var sb = new System.Text.StringBuilder();
      if(Transpose)
        sb.Append("⍉ ");

      sb.Append("⍵[");

      // Negative entries print as an ellipsis and the others print 1-based, so Plane [0,-1] with
      // Transpose gives "⍉ ⍵[1;…]". The last semicolon is then replaced by the closing bracket.
      foreach (var p in Plane)
      {
        if(p < 0)
          sb.Append("…;");
        else
          sb.Append($"{p + 1};");
      }

      sb.Length--;
      sb.Append(']');
      return sb.ToString();
    }
  }
}
