/*
 * Records a change of the grid's view plane or transpose flag as an undoable navigation step. The
 * view shown on the grid when the action is built becomes the undo target. Undo and Redo reassign
 * the grid's plane and refresh it. Merge folds consecutive view changes into one step, so the
 * history keeps only the net change.
 */
using BrideTo.Data;

namespace AlbeTix.APL64WpfSession;

internal class VEditNavViewAction(UCVEdit grid, VEditViewPlane newVEditView) : VEditNavAction
{
    private readonly VEditViewPlane _oldVEditView = grid.GridPlane.ViewPlane;
    private VEditViewPlane _newVEditView = newVEditView;

    public override string ToString()
    {
        var sb = new System.Text.StringBuilder();
        _ = sb.Append("View");
        // The caption says Plane only when the axis layout differs; a change of transpose adds its
        // own word.
        if (!SamePlane(_oldVEditView.Plane, _newVEditView.Plane))
        {
            _ = sb.Append(" Plane");
        }

        var oldTrans = _oldVEditView.Transpose;
        var newTrans = _newVEditView.Transpose;
        if (oldTrans != newTrans)
        {
            if (newTrans)
            {
                _ = sb.Append(" Transpose");
            }
            else
            {
                _ = sb.Append(" UnTranspose");
            }
        }
        _ = sb.Append($": {_oldVEditView} ⯈ {_newVEditView}");
        return sb.ToString();
    }

    internal override MergeMode Merge(UCVEdit grid, VEditAction? prevAction)
    {
        if (prevAction is VEditNavViewAction pva)
        {
            // This change goes back to the view the previous action started from, so the two
            // cancel and both are dropped.
            if (SamePlane(_newVEditView.Plane, pva._oldVEditView.Plane)
            &&  _newVEditView.Transpose == pva._oldVEditView.Transpose)
            {
                return MergeMode.DiscardPrev | MergeMode.DiscardNew;
            }

            // For the same target plane, a matching transpose just repeats the previous step;
            // otherwise the previous step takes on the new flag.
            if (SamePlane(_newVEditView.Plane, pva._newVEditView.Plane))
            {
                if (_newVEditView.Transpose == pva._newVEditView.Transpose)
                {
                    return MergeMode.IgnoreNew;
                }
                pva._newVEditView.Transpose = _newVEditView.Transpose;
                return MergeMode.DiscardNew;
            }

            // For a different plane, the previous action now leads straight to this view while
            // keeping its own start view.
            pva._newVEditView = _newVEditView;
            return MergeMode.DiscardNew;
        }
        return MergeMode.None;
    }

    internal override void Undo(UCVEdit grid)
    {
        grid.GridPlane.ViewPlane = _oldVEditView;
        grid.UpdateView();
    }

    internal override void Redo(UCVEdit grid)
    {
        grid.GridPlane.ViewPlane = _newVEditView;
        grid.UpdateView();
    }

    /// <summary>
    /// A null array on either side counts as different, so two null planes never match.
    /// </summary>
    private static bool SamePlane(int[]? a, int[]? b)
    {
        if (a == null || b == null)
        {
            return false;
        }

        if (a.Length != b.Length)
        {
            return false;
        }

        for (var i = 0; i < a.Length; ++i)
        {
            if (a[i] != b[i])
            {
                return false;
            }
        }
        return true;
    }
}
