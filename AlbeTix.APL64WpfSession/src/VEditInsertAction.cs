/*
 * Records an insert or delete along one axis of the grid plane's array. It keeps the axis,
 * position, count and fill value, and turns them into a caption for the undo list. Merge returns
 * None, so this action is never combined with the one before it.
 */
using System;
using System.Linq;
using System.Text;
using BrideTo.Data;

namespace AlbeTix.APL64WpfSession
{
  /// <summary>
  /// Represents an insert or delete action performed on a VEditPlane.
  /// </summary>
  internal class VEditInsertAction : VEditAction
  {
    //================================== Public Properties ==================================//
    private bool   DoInsert            {  get; }
    private int    Axis                {  get; }
    private int    Index               {  get; }
    private int    Count               {  get; }
    private Aval   Fill                {  get; }
    private string Caption             {  get; }
    private Aval   WasValue            { get; set; }
    private bool   WasDirty            { get; set; }

    //================================== Constructors ==================================//
    internal VEditInsertAction(bool          doInsert,
                               UCVEdit       grid, 
                               int           axis,
                               int           index,
                               int           count,
                               Aval          fill = null)
    {
      DoInsert = doInsert;

      var aval = grid.GridPlane.Aval;
      Axis = axis;
      Index = index;
      Count = count;
      // With no fill given, the prototype of the plane's current array is used.
      if (fill == null)
        fill = aval.GetProto();
      Fill = fill;

      var sb = new System.Text.StringBuilder();

      // Indices are shown one-based between semicolons. For a rank-2 array with axis 1, index 2
      // and count 1 the text is "[;3]"; with count 3 the middle part reads "3…6".
      sb.Append(new string(';', axis));
      if (count > 1) {
        sb.Append($"{index+1}…{index+count+1}");
      }
      else {
        sb.Append($"{index+1}");
      }
      // Max keeps the trailing semicolon count from going negative when axis is at or past the
      // last axis.
      sb.Append(new string(';', Math.Max(0, aval.Rank - axis - 1)));

      if (DoInsert)
        Caption = $"Insert [{sb}] ← {fill.GridString(30, true)}";
      else
        Caption ="Delete [" + sb + "]";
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
    }

    internal override void Redo(UCVEdit grid)
    {
    }
  }
}
