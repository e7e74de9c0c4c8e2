/*
 * Defines commands that act on a whole sheet: copy, move, delete, rename, tab color, visibility
 * and chart-sheet protection. The abstract base keeps the target sheet and hands its workbook to
 * the Command base. It exposes that sheet as ISheet, as IChartSheet (null for other sheet kinds)
 * and through the inherited UI manager. Copy, move, rename and tab color change the sheet directly
 * in Execute. Delete, visibility and protection override DoWorkAsync instead, so they can show a
 * confirmation or password prompt first and return false when the user does not confirm. Delete
 * and visibility run their sheet change through WorkbookSet.InvokeAsync once the prompt has
 * passed.
 */
using System;
using System.Threading.Tasks;
using SpreadsheetGear;
using SpreadsheetGear.Commands;
using SpreadsheetGear.Windows;
using SpreadsheetGear.Windows.Controls;

internal abstract partial class SheetCommand : Command
{
    private ISheet sheet;

    /// <summary>
    /// sheet is dereferenced before the field is set, so a null sheet throws NullReferenceException
    /// at construction.
    /// </summary>
    internal SheetCommand(ISheet sheet)
        : base(sheet.Workbook)
    {
        this.sheet = sheet;
    }

    protected ISheet Sheet
    {
        get
        {
            return sheet;
        }
    }

    /// <summary>
    /// Uses as, so this is null whenever the sheet is not a chart sheet; only code that knows it
    /// holds a chart sheet may dereference it.
    /// </summary>
    protected IChartSheet ChartSheet
    {
        get
        {
            return sheet as IChartSheet;
        }
    }

    /// <summary>
    /// Gives nested commands the inherited UIManager; the protection command uses it for its
    /// password dialog.
    /// </summary>
    protected WorkbookUIManager Manager
    {
        get
        {
            return UIManager;
        }
    }

    internal class CopySheetCommand : SheetCommand
    {
        private ISheet copiedSheet;
        private ISheet targetSheet;
        private bool before;

        public override string DisplayText
        {
            get
            {
                return "Copy Sheet";
            }
        }

        internal CopySheetCommand(ISheet sheet, ISheet targetSheet, bool before)
            : base(sheet)
        {
            this.targetSheet = targetSheet;
            this.before = before;
        }

        /// <summary>
        /// before picks the side of targetSheet: true copies in front of it through CopyBefore,
        /// false copies behind it through CopyAfter.
        /// </summary>
        protected override bool Execute()
        {
            copiedSheet = (before ? Sheet.CopyBefore(targetSheet) : Sheet.CopyAfter(targetSheet));
            return true;
        }

        public override CommandUndoSupport UndoSupport
        {
            get
            {
                return CommandUndoSupport.Ignore;
            }
        }
    }

    internal class DeleteSheetCommand : SheetCommand
    {
        public override string DisplayText
        {
            get
            {
                return "Delete Sheet";
            }
        }

        internal DeleteSheetCommand(ISheet sheet)
            : base(sheet)
        {
        }

        /// <summary>
        /// Returns false and leaves the sheet in place unless the confirmation comes back as OK.
        /// Only then is the deletion run through the workbook set, and the method waits for it to
        /// finish before returning true.
        /// </summary>
        internal override async Task<bool> DoWorkAsync(UIJob uiJob, bool redo)
        {
            if (await UIJobTasks.RunAsync(uiJob, ShowConfirmationWithEventAsync(uiJob, "This sheet will be permanently deleted from the workbook.", ConfirmationButtons.OKCancel)) == UIResult.OK)
            {
                await UIJobTasks.RunAsync(uiJob, WorkbookSet.InvokeAsync(uiJob, DeleteSheet));
                return true;
            }
            return false;
        }

        private void DeleteSheet()
        {
            Sheet.Delete();
        }

        public override CommandUndoSupport UndoSupport
        {
            get
            {
                return CommandUndoSupport.None;
            }
        }
    }

    internal class TabColorCommand : SheetCommand
    {
        private ColorValue color;

        public override string DisplayText
        {
            get
            {
                return "Format Tab Color";
            }
        }

        internal TabColorCommand(ISheet sheet, ColorValue color)
            : base(sheet)
        {
            this.color = color;
        }

        /// <summary>
        /// Sheet.Tab is cast to the concrete SheetTab to reach SetColor; a tab of any other type
        /// would throw InvalidCastException here.
        /// </summary>
        protected override bool Execute()
        {
            ((SheetTab)Sheet.Tab).SetColor(color);
            return true;
        }

        public override CommandUndoSupport UndoSupport
        {
            get
            {
                return CommandUndoSupport.Ignore;
            }
        }
    }

    internal class MoveSheetCommand : SheetCommand
    {
        private ISheet movedSheet;
        private ISheet targetSheet;
        private bool before;

        public override string DisplayText
        {
            get
            {
                return "Move Sheet";
            }
        }

        internal MoveSheetCommand(ISheet sheet, ISheet targetSheet, bool before)
            : base(sheet)
        {
            this.targetSheet = targetSheet;
            this.before = before;
        }

        protected override bool Execute()
        {
            // Mirrors the copy command: before chooses MoveBefore or MoveAfter relative to
            // targetSheet.
            movedSheet = (before ? Sheet.MoveBefore(targetSheet) : Sheet.MoveAfter(targetSheet));
            return true;
        }

        public override CommandUndoSupport UndoSupport
        {
            get
            {
                return CommandUndoSupport.None;
            }
        }
    }

    internal class ProtectChartSheetCommand : SheetCommand
    {
        /// <summary>
        /// Handed unchanged to the password dialog; only SetOptions assigns it.
        /// </summary>
        private object state;
        private ChartSheetProtectionFlags flags;
        private string password;

        public override string DisplayText
        {
            get
            {
                return "Protect Chart Sheet";
            }
        }

        internal ProtectChartSheetCommand(IChartSheet chartSheet)
            : base(chartSheet)
        {
        }

        /// <summary>
        /// Must be called before DoWorkAsync. Without it, flags stay zero and password null, so the
        /// command takes the unprotect path.
        /// </summary>
        internal void SetOptions(string password, ChartSheetProtectionFlags flags, object state)
        {
            this.password = password;
            this.flags = flags;
            this.state = state;
        }

        internal override async Task<bool> DoWorkAsync(UIJob uiJob, bool redo)
        {
            Tuple<UIResult, string> result;
            // Protection is applied only when Contents or DrawingObjects is set. UserInterfaceOnly
            // acts as a modifier, so flags holding only UserInterfaceOnly fall through to the
            // unprotect branch.
            if (ProtectContents || ProtectDrawingObjects)
            {
                ChartSheet.Protect(Password, ProtectDrawingObjects, ProtectContents, UserInterfaceOnly);
            }
            else
            {
                // Unprotecting with a null password is tried first. Any exception it throws is
                // taken to mean a password is needed, and only then is the dialog shown.
                bool passwordRequired = false;
                try
                {
                    ChartSheet.Unprotect(null);
                }
                catch (Exception)
                {
                    passwordRequired = true;
                }
                if (passwordRequired)
                {
                    result = await Manager.ShowPasswordDialogAsync(uiJob, state, UnprotectWithPassword, "&Password to unprotect chart sheet:", false);
                    // Any dialog result other than OK makes the command report false.
                    if (result.Item1 != UIResult.OK)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Dialog callback: it tries the typed password and, when Unprotect throws, marks the event
        /// args as cancelled instead of letting the exception escape. The work is synchronous, so
        /// an already completed task is returned.
        /// </summary>
        private Task UnprotectWithPassword(UIJob uiJob, object state, PasswordEventArgs e)
        {
            try
            {
                ChartSheet.Unprotect(e.GetPassword());
            }
            catch (Exception)
            {
                e.Cancel = true;
            }
            return UIJobTasks.CompletedTask;
        }

        private string Password
        {
            get
            {
                return password;
            }
        }

        /// <summary>
        /// Each flag property is a bit test; for example, Contents | UserInterfaceOnly makes
        /// ProtectContents and UserInterfaceOnly true and ProtectDrawingObjects false.
        /// </summary>
        private bool ProtectContents
        {
            get
            {
                return (flags & ChartSheetProtectionFlags.Contents) != 0;
            }
        }

        private bool ProtectDrawingObjects
        {
            get
            {
                return (flags & ChartSheetProtectionFlags.DrawingObjects) != 0;
            }
        }

        private bool UserInterfaceOnly
        {
            get
            {
                return (flags & ChartSheetProtectionFlags.UserInterfaceOnly) != 0;
            }
        }

        public override CommandUndoSupport UndoSupport
        {
            get
            {
                return CommandUndoSupport.None;
            }
        }
    }

    internal class RenameSheetCommand : SheetCommand
    {
        private string newName;

        public override string DisplayText
        {
            get
            {
                return "Rename Sheet";
            }
        }

        internal RenameSheetCommand(ISheet sheet, string newName)
            : base(sheet)
        {
            this.newName = newName;
        }

        /// <summary>
        /// The new name is assigned as given; this command performs no checks of its own on it.
        /// </summary>
        protected override bool Execute()
        {
            Sheet.Name = newName;
            return true;
        }

        public override CommandUndoSupport UndoSupport
        {
            get
            {
                return CommandUndoSupport.Ignore;
            }
        }
    }

    internal class SheetVisibilityCommand : SheetCommand
    {
        private SheetVisibility visibility;

        public override string DisplayText
        {
            get
            {
                // Any value other than Hidden or VeryHidden, Visible included, reads as "Sheet
                // Visible".
                switch (visibility)
                {
                    default:
                        return "Sheet Visible";
                    case SheetVisibility.Hidden:
                        return "Sheet Hidden";
                    case SheetVisibility.VeryHidden:
                        return "Sheet Very Hidden";
                }
            }
        }

        internal SheetVisibilityCommand(ISheet sheet, SheetVisibility visibility)
            : base(sheet)
        {
            this.visibility = visibility;
        }

        internal override async Task<bool> DoWorkAsync(UIJob uiJob, bool redo)
        {
            // Only VeryHidden asks for confirmation. Because && short-circuits, other values skip
            // the dialog and go straight to applying the change, while a non-OK answer leaves
            // visibility untouched and returns false.
            if (visibility == SheetVisibility.VeryHidden && await UIJobTasks.RunAsync(uiJob, ShowConfirmationWithEventAsync(uiJob, "Making the sheet very hidden will make it inaccessible from the user interface.", ConfirmationButtons.OKCancel)) != UIResult.OK)
            {
                return false;
            }
            await UIJobTasks.RunAsync(uiJob, WorkbookSet.InvokeAsync(uiJob, ApplyVisibility));
            return true;
        }

        /// <summary>
        /// Returns the value of the assignment expression, which is visibility itself.
        /// </summary>
        private SheetVisibility ApplyVisibility()
        {
            return Sheet.Visible = visibility;
        }

        public override CommandUndoSupport UndoSupport
        {
            get
            {
                return CommandUndoSupport.None;
            }
        }
    }
}
