/*
 * Holds the context menu's item fields, declares the abstract factories that derived classes
 * implement, and turns a click on an item into an action. A derived class passes the clicked
 * object to CustomMenuItemClick, which runs CustomMenuItemClickAsync through Host.ExecAsync with
 * the ContextMenu origin. The handler switches on the item's Name. Commands that change the
 * workbook are built by CommandManager or constructed directly and then run through
 * Application.ExecuteCommandAsync. Other cases call CommandActions or the Application's clipboard
 * methods, or open a named dialog. Any exception raised while dispatching, including one for an
 * unknown name, is passed to Host.HandleExceptionAsync instead of reaching the caller.
 */
using System;
using System.Threading.Tasks;
using SpreadsheetGear;
using SpreadsheetGear.Commands;
#nullable disable warnings
#pragma warning disable 108 // new keyword hiding

namespace SpreadsheetGear.Ribbon
{
    /// <summary>
    /// A base class used to implement classes that show a popup menu with a list of insert, delete, cut, copy, and paste commands in response to user input.  
    /// The popup menu contains standards commands like Cut, Copy, Paste, Insert Cells, Delete Cells and Clear.
    /// </summary>
    internal abstract partial class ContextMenuImpl
    {
        /// <summary>
        /// These fields are null until LoadMenuItems assigns them, and CustomOpeningAsync rewrites
        /// their state on every opening.
        /// </summary>
        private MenuItem cutMenuItem;
        private MenuItem copyMenuItem;
        private MenuItem pasteMenuItem;
        private MenuItem insertCellsMenuItem;
        private MenuItem deleteCellsMenuItem;
        private MenuItem clearMenuItem;
        private MenuItem pasteSpecialMenuItem;

        private MenuItem findReplaceMenuItem;
        private MenuItem rangeExplorerMenuItem;
        private MenuItem shapeExplorerMenuItem;
        private MenuItem chartExplorerMenuItem;

        /// <summary>
        /// Popup parents whose sub-items are attached in LoadMenuItems. CustomOpeningAsync enables
        /// them only for a shape or chart selection.
        /// </summary>
        private MenuItem shapeOrderMenuItem;
        private MenuItem shapeGroupMenuItem;
        private MenuItem insertCommentMenuItem;
        private MenuItem editCommentMenuItem;
        private MenuItem deleteCommentsMenuItem;
        private MenuItem showCommentsMenuItem;
        private MenuItem hideCommentsMenuItem;
        /// <summary>
        /// Kept in a field, unlike the other separators, so that it can be enabled or disabled with
        /// the comment commands.
        /// </summary>
        private MenuItem commentsSeparator;
        private MenuItem gotoMenuItem;
        private MenuItem hyperlinkMenuItem;
        private MenuItem buyNowMenuItem;
        private MenuItem aboutMenuItem;
        private MenuItem workbookDesignerMenuItem;
        private MenuItem workbookExplorerMenuItem;

        /// <summary>
        /// Sub-items of the Group popup, kept in fields so that their visibility can follow
        /// CanGroup and CanUngroup.
        /// </summary>
        private MenuItem shapeGroupGroupMenuItem;
        private MenuItem shapeGroupUngroupMenuItem;

        /// <summary>
        /// An internal method used to split up menu items into logical groups.  Not useful for outside consumption.
        /// </summary>
        /// <param name="items">An array of MenuItems.</param>
        protected abstract void Add(MenuItem[] items);

        /// <summary>
        /// An internal method used by derived classes to create a MenuItem.
        /// </summary>
        /// <param name="itemType">The <see cref="MenuItemType"/> of the menu item.</param>
        /// <param name="insertPowerTools">The tool level of the menu item.</param>
        /// <param name="name">The internal name of the menu item.</param>
        /// <param name="defaultText">The default text of the menu item.</param>
        /// <returns>The new menu item.</returns>
        protected abstract MenuItem Create(MenuItemType itemType, ToolLevel insertPowerTools, string name, string defaultText);

        /// <summary>
        /// An internal method used by derived classes to create a Separator MenuItem.
        /// </summary>
        /// <returns>The new separator menu item.</returns>
        protected abstract MenuItem CreateSeparator();

        /// <summary>
        /// Only stores the application; no items are created here. LoadMenuItems must be called
        /// separately before the menu opens.
        /// </summary>
        internal ContextMenuImpl(Application application)
        {
            this._application = application;
        }

        /// <summary>
        /// Returns the task from Host.ExecAsync. The lambda captures invokedCommand so the async
        /// handler receives the same object that was clicked.
        /// </summary>
        protected Task CustomMenuItemClick(object invokedCommand)
        {
            return Host.ExecAsync(Application, AppHostContext.Origin.ContextMenu, context => CustomMenuItemClickAsync(context, invokedCommand));
        }

        private async Task CustomMenuItemClickAsync(AppHostContext context, object invokedCommand)
        {
            try
            {
                // Any object that is not a MenuItem, including null, leads to the exception below.
                // That exception is caught at the end of this method and passed to
                // HandleExceptionAsync.
                MenuItem parent = invokedCommand as MenuItem;
                if (parent == null)
                {
                    throw new Exception("ContextMenu: Command Not Implemented!");
                }
                // C# compares string cases exactly and case-sensitively. Several cases name items
                // that LoadMenuItems never creates, such as undo, redo, the shift variants and the
                // worksheet items. Items that a derived class builds with those names are
                // dispatched here too.
                switch (parent.Name)
                {
                    case "redoMenuItem":
                        // The bool result of the redo is discarded, as are the results of the
                        // other bool-returning operations below.
                        await TaskHelper.WithContext<bool>(context, CommandManager.RedoAsync(context));
                        break;
                    case "undoMenuItem":
                        await TaskHelper.WithContext<bool>(context, CommandManager.UndoAsync(context));
                        break;
                    // Find and Clipboard operations
                    case "cutMenuItem":
                        await TaskHelper.WithContext(context, Application.CutAsync(context));
                        break;
                    case "copyMenuItem":
                        await TaskHelper.WithContext(context, Application.CopyAsync(context));
                        break;
                    case "pasteMenuItem":
                        await TaskHelper.WithContext(context, Application.PasteAsync(context));
                        break;
                    case "pasteSubMenuItem":
                        // Unboxes parent.Tag to PasteType. A null Tag throws
                        // NullReferenceException and a Tag of another type throws
                        // InvalidCastException; the catch below reports either one.
                        await TaskHelper.WithContext(context,
                                    Application.ExecutePasteSpecialAsync(context, (PasteType)parent.Tag
                                    , PasteOperation.None, false, false));
                        break;
                    case "pasteSpecialMenuItem":
                        // Only opens the dialog and does not wait for it; the pasting itself is
                        // left to the dialog.
                        ShowDialog("PasteSpecialDialog");
                        break;

                    // Insert Ops
                    case "insertCellsMenuItem":
                        // The plain Insert item opens a dialog, while the shift variants below run
                        // a command directly on the active range without asking.
                        await TaskHelper.WithContext(context, Actions.ShowInsertDialogAsync(context, Owner));
                        break;
                    case "insertCellsShiftRightMenuItem":
                        // The target range is awaited first, then the insert command is built from
                        // it and executed, so the command acts on the selection as it is at click
                        // time.
                        await TaskHelper.WithContext<bool>(context, CustomExecuteCommandAsync(context, CommandManager.CreateCommandInsert(await GetCommandHostRangeAsync(context), InsertShiftDirection.Right)));
                        break;
                    case "insertCellsShiftDownMenuItem":
                        await TaskHelper.WithContext<bool>(context, CustomExecuteCommandAsync(context, CommandManager.CreateCommandInsert(await GetCommandHostRangeAsync(context), InsertShiftDirection.Down)));
                        break;
                    case "insertCellsEntireRowsMenuItem":
                        // Entire-row and entire-column inserts go through CommandActions rather
                        // than a command built here.
                        await TaskHelper.WithContext(context, Actions.InsertEntireRowsAsync(context, await GetCommandHostRangeAsync(context)));
                        break;
                    case "insertCellsEntireColsMenuItem":
                        await TaskHelper.WithContext(context, Actions.InsertEntireColumnsAsync(context, await GetCommandHostRangeAsync(context)));
                        break;

                    case "deleteCellsMenuItem":
                        await TaskHelper.WithContext(context, Actions.ShowDeleteDialogAsync(context, Owner));
                        break;

                    case "deleteCellsShiftLeftMenuItem":
                        await TaskHelper.WithContext<bool>(context, CustomExecuteCommandAsync(context, CommandManager.CreateCommandDelete(await GetCommandHostRangeAsync(context), DeleteShiftDirection.Left)));
                        break;
                    case "deleteCellsShiftUpMenuItem":
                        await TaskHelper.WithContext<bool>(context, CustomExecuteCommandAsync(context, CommandManager.CreateCommandDelete(await GetCommandHostRangeAsync(context), DeleteShiftDirection.Up)));
                        break;
                    case "deleteCellsEntireRowsMenuItem":
                        await TaskHelper.WithContext(context, Actions.DeleteEntireRowsAsync(context, await GetCommandHostRangeAsync(context)));
                        break;
                    case "deleteCellsEntireColsMenuItem":
                        await TaskHelper.WithContext(context, Actions.DeleteEntireColumnsAsync(context, await GetCommandHostRangeAsync(context)));
                        break;

                    // Clear Ops
                    case "clearMenuItem":
                        {
                            // clearMenuItem and clearContentsMenuItem both build
                            // CreateCommandClearContents. Only clearAllMenuItem uses
                            // CreateCommandClear and clearFormatsMenuItem uses
                            // CreateCommandClearFormats.
                            IRange targetRange = await GetCommandHostRangeAsync(context);
                            await TaskHelper.WithContext<bool>(context, CustomExecuteCommandAsync(context, CommandManager.CreateCommandClearContents(targetRange)));
                            break;
                        }
                    case "clearAllMenuItem":
                        {
                            IRange targetRange = await GetCommandHostRangeAsync(context);
                            await TaskHelper.WithContext<bool>(context, CustomExecuteCommandAsync(context, CommandManager.CreateCommandClear(targetRange)));
                            break;
                        }
                    case "clearContentsMenuItem":
                        {
                            IRange targetRange = await GetCommandHostRangeAsync(context);
                            await TaskHelper.WithContext<bool>(context, CustomExecuteCommandAsync(context, CommandManager.CreateCommandClearContents(targetRange)));
                            break;
                        }
                    case "clearFormatsMenuItem":
                        {
                            IRange targetRange = await GetCommandHostRangeAsync(context);
                            await TaskHelper.WithContext<bool>(context, CustomExecuteCommandAsync(context, CommandManager.CreateCommandClearFormats(targetRange)));
                            break;
                        }

                    // sheet Ops
                    case "insertWorksheetMenuItem":
                        {
                            // Sheet commands are constructed directly from the validator's
                            // workbook and active worksheet, not through CommandManager factories.
                            Validator validator = await GetActiveValidatorAsync(context);
                            await TaskHelper.WithContext<bool>(context, CustomExecuteCommandAsync(context, new SheetInsertCommand(validator.Workbook, validator.Worksheet)));
                        }
                        break;
                    case "deleteWorksheetMenuItem":
                        {
                            Validator validator = await GetActiveValidatorAsync(context);
                            await TaskHelper.WithContext<bool>(context, CustomExecuteCommandAsync(context, new SheetDeleteCommand(validator.Worksheet)));
                        }
                        break;

                    // Shape Order Ops
                    case "shapeOrderBringToFrontMenuItem":
                        // The shape order and group actions take no range and work from the
                        // current selection.
                        await TaskHelper.WithContext<bool>(context, Actions.BringToFrontAsync(context));
                        break;
                    case "shapeOrderSendToBackMenuItem":
                        await TaskHelper.WithContext<bool>(context, Actions.SendToBackAsync(context));
                        break;
                    case "shapeOrderBringForwardMenuItem":
                        await TaskHelper.WithContext<bool>(context, Actions.BringForwardAsync(context));
                        break;
                    case "shapeOrderSendBackwardMenuItem":
                        await TaskHelper.WithContext<bool>(context, Actions.SendBackwardAsync(context));
                        break;

                    // ShapeGroup operations
                    case "shapeGroupGroupMenuItem":
                        await TaskHelper.WithContext<bool>(context, Actions.GroupAsync(context));
                        break;
                    case "shapeGroupUngroupMenuItem":
                        await TaskHelper.WithContext<bool>(context, Actions.UngroupAsync(context));
                        break;

                    // Comment Ops
                    case "insertCommentMenuItem":
                        await TaskHelper.WithContext(context, Actions.InsertCommentAsync(context));
                        break;
                    case "editCommentMenuItem":
                        await TaskHelper.WithContext(context, Actions.EditCommentAsync(context));
                        break;
                    case "deleteCommentsMenuItem":
                        await TaskHelper.WithContext(context, Actions.DeleteCommentsAsync(context));
                        break;
                    case "showCommentsMenuItem":
                        // Show and hide share ShowCommentsAsync, which is called with true to show
                        // and false to hide.
                        await TaskHelper.WithContext(context, Actions.ShowCommentsAsync(context, true));
                        break;
                    case "hideCommentsMenuItem":
                        await TaskHelper.WithContext(context, Actions.ShowCommentsAsync(context, false));
                        break;

                    // Find and Go Tos
                    case "gotoMenuItem":
                        ShowDialog("GotoDialog");
                        break;
                    case "findReplaceMenuItem":
                        ShowDialog("FindReplaceDialog");
                        break;

                    // Designers and Explorers
                    case "workbookDesignerMenuItem":
                        // Ends any cell edit before showing the designer for the edit host's
                        // DesignerTarget. Unlike the other awaits, this one is not wrapped in
                        // TaskHelper.WithContext.
                        await ((IEditHost)Application).EndCellEditAsync(context);
                        ToolWindows.ShowDesigner(context, ((IEditHost)Application).DesignerTarget);
                        break;
                    case "workbookExplorerMenuItem":
                        ShowDialog("WorkbookExplorer");
                        break;
                    case "rangeExplorerMenuItem":
                        ShowDialog("RangeExplorer");
                        break;
                    case "chartExplorerMenuItem":
                        ShowDialog("ChartExplorer");
                        break;
                    case "shapeExplorerMenuItem":
                        ShowDialog("ShapeExplorer");
                        break;
                    case "hyperlinkMenuItem":
                        // Called directly without awaiting, passing Owner as the dialog's owner.
                        Actions.ShowHyperlinkDialog(Owner);
                        break;

                    // Purchase and About
                    case "buyNowMenuItem":
                        PurchaseLink.Open();
                        break;
                    case "aboutMenuItem":
                        ToolWindows.ShowAbout(Owner);
                        break;

                    default:
                        // An unmatched name yields, for example, "Not Implemented Menu:
                        // fooMenuItem", which the catch below reports.
                        throw new Exception("Not Implemented Menu: " + parent.Name);
                }
            }
            catch (Exception ex)
            {
                // Every exception from the dispatch is awaited through the host's handler, so the
                // task returned by CustomMenuItemClick does not fault unless HandleExceptionAsync
                // itself throws.
                await TaskHelper.WithContext(context, Host.HandleExceptionAsync(context, ex));
            }
        }

        private Task<bool> CustomExecuteCommandAsync(AppHostContext context, Command cmd)
        {
            // Runs the command through the Application and returns its bool. The callers in the
            // click handler discard that result.
            return TaskHelper.WithContext<bool>(context, Application.ExecuteCommandAsync(context, cmd));
        }

        /// <summary>
        /// Gets the validator for the active selection.
        /// </summary>
        internal async Task<Validator> GetActiveValidatorAsync(AppHostContext context)
        {
            // Thin wrapper over CommandManager.GetActiveValidatorAsync. CustomOpeningAsync calls
            // the same CommandManager method directly.
            return await CommandManager.GetActiveValidatorAsync(context);
        }
    }
}
