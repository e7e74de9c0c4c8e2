/*
 * Refreshes the visibility, enabled state and text of the items built by LoadMenuItems each time
 * the menu opens. CustomOpening starts CustomOpeningAsync through Application.ExecAsync with the
 * ContextMenu origin and does not wait for it. The async method first ends any cell edit in
 * progress, then gets a Validator for the active selection. It then splits into two paths: one for
 * a shape or chart selection and one for everything else. The two paths do not write the same
 * properties, so several items keep a Visible value or text from an earlier opening.
 */
using System;
using System.Threading.Tasks;
using SpreadsheetGear;
using SpreadsheetGear.Commands;
#nullable disable warnings
#pragma warning disable 108 // new keyword hiding

namespace SpreadsheetGear.Ribbon
{
    internal abstract partial class ContextMenuImpl
    {
        /// <summary>
        /// Returns the range of the active selection's validator. The click handler uses this range
        /// as the target of insert, delete and clear commands, fetching it fresh for each click.
        /// </summary>
        internal async Task<IRange> GetCommandHostRangeAsync(AppHostContext context)
        {
            Validator validator = await GetActiveValidatorAsync(context);
            return validator.Range;
        }

        /// <summary>
        /// Runs the refresh detached and returns without awaiting it.
        /// </summary>
        protected void CustomOpening()
        {
            TaskHelper.RunDetached(false, Application.ExecAsync(AppHostContext.Origin.ContextMenu, new Func<AppHostContext, Task>(CustomOpeningAsync)));
        }

        /// <summary>
        /// Looks at the current workbook and worksheet state and enables/disables
        /// cut, copy, paste, and clear accordingly.
        /// </summary>
        private async Task CustomOpeningAsync(AppHostContext context)
        {
            // Ends any cell edit before the validator is computed, so the selection state read
            // next is taken after editing has finished.
            await TaskHelper.WithContext(context, ((IEditHost)Application).EndCellEditAsync(context));
            AppHost host = Host;
            Validator validator = await CommandManager.GetActiveValidatorAsync(context);
            CommandActions actions = Actions;
            // The Allow* flags are read once into locals and used for the whole refresh.
            bool allowEditCommands = Application.AllowEditCommands;
            var chartsAllowed = Application.AllowChartExplorer;
            var shapesAllowed = Application.AllowShapeExplorer;
            var rangesAllowed = Application.AllowRangeExplorer;
            var workbookExplorerAllowed = Application.AllowWorkbookExplorer;
            var workbookDesignerAllowed = Application.AllowWorkbookDesigner;
            // Cut, copy and paste each need both AllowEditCommands and the validator's permission.
            // For example, when AllowEditCommands is false all three are hidden. Because &&
            // short-circuits, CanPasteAsync is then never awaited.
            cutMenuItem.Visible = allowEditCommands && validator.CanCut;
            copyMenuItem.Visible = allowEditCommands && validator.CanCopy;
            pasteMenuItem.Visible = allowEditCommands && await TaskHelper.WithContext<bool>(context, validator.CanPasteAsync());

            // A chart selection takes precedence: if both flags are true, the inner test takes the
            // chart arm.
            if (validator.IsShapeSelection || validator.IsChartSelection)
            {
                // Cell commands are disabled here but not hidden. Their Visible values remain
                // whatever the last cell-selection opening set.
                insertCellsMenuItem.Enabled = false;
                deleteCellsMenuItem.Enabled = false;
                pasteSpecialMenuItem.Enabled = false;
                findReplaceMenuItem.Enabled = false;
                rangeExplorerMenuItem.Enabled = false;
                hyperlinkMenuItem.Enabled = false;
                if (validator.IsChartSelection)
                {
                    // chartExplorerMenuItem.Visible is written only in this arm, and
                    // shapeExplorerMenuItem.Visible only in the shape arm below. On other
                    // selections each explorer keeps its last visibility and is simply disabled.
                    chartExplorerMenuItem.Visible = chartsAllowed;
                    chartExplorerMenuItem.Enabled = true;
                    shapeExplorerMenuItem.Enabled = false;
                }
                else
                {
                    shapeExplorerMenuItem.Visible = shapesAllowed;
                    shapeExplorerMenuItem.Enabled = true;
                    chartExplorerMenuItem.Enabled = false;
                }
                clearMenuItem.Enabled = false;
                insertCommentMenuItem.Enabled = false;
                editCommentMenuItem.Enabled = false;
                deleteCommentsMenuItem.Enabled = false;
                showCommentsMenuItem.Enabled = false;
                hideCommentsMenuItem.Enabled = false;
                // The comment separator is disabled together with every comment item, because no
                // comment command applies to a shape or chart.
                commentsSeparator.Enabled = false;
                shapeOrderMenuItem.Enabled = true;
                // Group and Ungroup are shown or hidden individually. The Group popup stays
                // enabled even when both are hidden.
                shapeGroupGroupMenuItem.Visible = actions.CanGroup(validator);
                shapeGroupUngroupMenuItem.Visible = actions.CanUngroup(validator);
                shapeGroupMenuItem.Enabled = true;
            }
            else
            {
                // Both flags need AllowEditCommands as well as the action's own check.
                bool canInsert = allowEditCommands && actions.CanInsert(validator);
                bool canDelete = allowEditCommands && actions.CanDelete(validator);
                insertCellsMenuItem.Visible = canInsert;
                // Replaces the "&Insert..." text from LoadMenuItems on every cell-selection
                // opening. The shape path never resets it, so the last text stays on the item.
                insertCellsMenuItem.Text = actions.GetInsertText(validator);
                deleteCellsMenuItem.Visible = canDelete;
                deleteCellsMenuItem.Text = actions.GetDeleteText(validator);
                // CanPasteSpecialAsync is awaited only when AllowEditCommands is true, because &&
                // short-circuits.
                pasteSpecialMenuItem.Visible = allowEditCommands
                             && await TaskHelper.WithContext<bool>(context, validator.CanPasteSpecialAsync());
                pasteSpecialMenuItem.Enabled = true;
                insertCellsMenuItem.Enabled = true;
                deleteCellsMenuItem.Enabled = true;
                findReplaceMenuItem.Visible = allowEditCommands && validator.CanFindReplace;
                findReplaceMenuItem.Enabled = true;
                rangeExplorerMenuItem.Visible = rangesAllowed;
                rangeExplorerMenuItem.Enabled = true;
                chartExplorerMenuItem.Enabled = false;
                shapeExplorerMenuItem.Enabled = false;
                // The hyperlink item is gated by AllowRangeExplorer rather than AllowEditCommands,
                // in addition to CanAddHyperlink.
                hyperlinkMenuItem.Visible = rangesAllowed && actions.CanAddHyperlink(validator);
                hyperlinkMenuItem.Enabled = true;
                clearMenuItem.Visible = allowEditCommands && validator.CanClear;
                clearMenuItem.Enabled = true;
                insertCommentMenuItem.Enabled = actions.CanInsertComment(validator);
                editCommentMenuItem.Enabled = actions.CanEditComment(validator);
                deleteCommentsMenuItem.Enabled = actions.CanDeleteComments(validator);
                showCommentsMenuItem.Enabled = actions.CanShowComments(validator);
                hideCommentsMenuItem.Enabled = actions.CanHideComments(validator);
                // The separator is enabled if any of the five comment checks passes. Each Can*
                // method is called a second time here rather than reusing the values set above.
                commentsSeparator.Enabled = actions.CanInsertComment(validator) || actions.CanEditComment(validator)
                    || actions.CanDeleteComments(validator) || actions.CanShowComments(validator) || actions.CanHideComments(validator);
                // The shape Order and Group popups are disabled for cell selections.
                shapeOrderMenuItem.Enabled = false;
                shapeGroupMenuItem.Enabled = false;
            }

            // These lines run after both paths.
            gotoMenuItem.Visible = true;
            // AllowWorkbookDesigner controls whether the designer item is enabled, while
            // AllowWorkbookExplorer controls whether the explorer item is visible.
            workbookDesignerMenuItem.Enabled = workbookDesignerAllowed;
            workbookExplorerMenuItem.Visible = workbookExplorerAllowed;

            // Casts the host to ILicenseState. Buy Now is always visible but enabled only when
            // IsEvaluation is true.
            buyNowMenuItem.Enabled = ((ILicenseState)host).IsEvaluation;
            buyNowMenuItem.Visible = true;
            aboutMenuItem.Visible = true;
        }
    }
}
