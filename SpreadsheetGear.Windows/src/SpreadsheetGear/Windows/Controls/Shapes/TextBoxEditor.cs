/*
 * Drives in-place editing of an auto shape's text. Validation checks the state's lock flag, stores
 * the state, switches to Editing and activates the editor. Commit builds a set-text command from
 * the state, runs it through the command manager and then leaves editing unless the user should
 * keep editing. Tab and Escape arriving through the cell-reference event path are claimed
 * exclusively; on the editor dispatcher they exit the state and are then replayed against the
 * sheet's first or selected standard window. Every edit-state change goes through
 * SetEditStateAsync.
 */
using CommandManager = SpreadsheetGear.Commands.CommandManager;
using System.Threading.Tasks;
using SpreadsheetGear.Shapes;

namespace SpreadsheetGear.Windows.Controls.Shapes;
internal abstract partial class TextBoxEditor : ShapeEditor
{
    internal TextBoxEditor(AutoShape autoShape)
        : base(autoShape)
    {
    }

    internal new TextBoxState State => (TextBoxState)base.State;

    /// <summary>
    /// Plain text boxes open straight into text editing; every other shape type starts in normal
    /// mode.
    /// </summary>
    internal override EditorCreationFlags CreationFlags
    {
        get
        {
            switch (State.Shape.Type)
            {
                case ShapeType.TextBox:
                    return EditorCreationFlags.StartTextEdit;
                default:
                    return EditorCreationFlags.Normal;
            }
        }
    }

    /// <summary>
    /// A locked shape under protection gets a message and a false result. SetState runs before the
    /// edit-state change so that SetEditStateAsync refreshes the new state rather than a previous
    /// one.
    /// </summary>
    internal override async Task<bool> ValidateForEditingAsync(Control owner, ShapeState state)
    {
        if (!state.CanEdit)
        {
            await OwnerTasks.Track(owner, Dialogs.ShowMessageAsync(owner, "Locked shapes cannot be modified when protection is enabled."));
            return false;
        }

        SetState(state);
        await OwnerTasks.Track(owner, SetEditStateAsync(owner, EditState.Editing));
        await ActivateAsync(owner);
        return true;
    }

    internal override async Task<bool> EndEditingAsync(Control owner, CommitOptions options)
    {
        await OwnerTasks.Track(owner, SetEditStateAsync(owner, EditState.None));
        return true;
    }

    internal override async Task<ValidationResult> CommitAsync(Control owner, EditMode mode, CommitOptions options)
    {
        // Quiet commits hide command errors and turn a failed command into Cancelled. A failed
        // non-quiet commit keeps KeepEditing, so the text stays open for correction.
        bool quiet = (options & CommitOptions.Quiet) != 0;
        ValidationResult validationResult = ValidationResult.KeepEditing;
        ShapeCommands.SetTextCommand command = State.CreateTextCommand(mode);
        if (command != null)
        {
            command.DisplayException = !quiet;
            if (await OwnerTasks.Track(owner, CommandManager.ExecuteAsync(owner, command)))
            {
                validationResult = ValidationResult.Accepted;
            }
            else if (quiet)
            {
                validationResult = ValidationResult.Cancelled;
            }
        }
        else
        {
            // A null command means the selection holds no shape, so the edit is cancelled.
            validationResult = ValidationResult.Cancelled;
        }

        // Editing is left on Accepted or Cancelled; KeepEditing leaves the edit state untouched.
        if (validationResult != ValidationResult.KeepEditing)
        {
            await OwnerTasks.Track(owner, SetEditStateAsync(owner, EditState.None));
        }

        return validationResult;
    }

    internal override Task HandleCellRefEventArgsAsync(Control owner, object sender, CellRefEventArgs e)
    {
        Keys key = e.Key;
        if (key == Keys.Tab || key == Keys.Escape)
        {
            // The copy is taken before e is marked Handled and Exclusive, and that copy is what
            // gets replayed after the state exits.
            CellRefEventArgs cellRefEventArgs = new CellRefEventArgs(e);
            e.Handled = (e.Exclusive = true);
            async Task DoWorkAsync()
            {
                await State.ExitAsync(stateOwner: owner, context: UndoableActionContext.UserInteraction);
                HandleCellRefEvent(owner, State.Shape.Sheet.Windows.ToFirstOrSelectedStandardWindow(), cellRefEventArgs);
            }

            return EditorDispatcher.From(owner).InvokeAsync(DoWorkAsync);
        }

        return OwnerTasks.Completed;
    }

    internal override void HandleCellRefEvent(object sender, CellRefEventArgs e)
    {
        Keys key = e.Key;
        if (key == Keys.Tab || key == Keys.Escape)
        {
            e.Exclusive = (e.Handled = true);
        }
    }

    /// <summary>
    /// A call with the current state returns at once. Deactivation happens only when moving to
    /// None. The shape state is refreshed only when IsEditing actually flips, as from Editing to
    /// None. OnEditingEnded runs whenever the resulting state is not editing.
    /// </summary>
    private async Task SetEditStateAsync(Control owner, EditState editState)
    {
        if (CurrentEditState == editState)
        {
            return;
        }

        bool wasEditing = IsEditing;
        CurrentEditState = editState;
        if (editState == EditState.None)
        {
            await OwnerTasks.Track(owner, DeactivateAsync(owner));
        }

        if (wasEditing != IsEditing)
        {
            await OwnerTasks.Track(owner, base.State.UpdateAsync(owner));
        }

        if (!IsEditing)
        {
            OnEditingEnded();
        }
    }
}
