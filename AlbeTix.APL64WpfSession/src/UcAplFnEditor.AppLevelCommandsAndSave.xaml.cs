/*
 * Sends application-wide routed commands to whichever function editor contains the element that
 * raised them. It also implements the session commands (commit, commit-and-close, save-and-end,
 * clear workspace, fetch, gather), the save routine and a few editing-command handlers.
 * RegisterAllAppLevelCommandHandlers binds each command once on the Application type. The static
 * handlers then walk up from the event's original source to the owning UcAplFnEditor and re-issue
 * the same RoutedCommand with that editor as target, so the editor's own instance handlers do the
 * work. SaveFn passes the editor statements to OnApl.PutFn in a retry loop, and the user can
 * accept outer syntax errors or SI damage, which are ORed into the next request. Several handlers
 * save the keyboard-focused element before delegating to mainWindow and give it back to
 * FocusOnIntendedFocusTarget afterwards.
 */
using ICSharpCode.AvalonEdit;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Editing;
using ICSharpCode.AvalonEdit.Folding;
using AlbeTix.WpfDataGridTools;
using AlbeTix.WpfDialogs;
using AlbeTix.WpfVisualTreeTools;
using BrideTo.Core;
using Microsoft.Win32;
using System.Runtime.CompilerServices;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using AlbeTix.Autosave;

namespace AlbeTix.APL64WpfSession
{
    public partial class UcAplFnEditor : UserControl, INotifyPropertyChanged
    {
        // ==============================================================================================
        // ==============================================================================================
        // App level (class) command handlers - registered once, route to correct editor instance
        // ==============================================================================================
        // ==============================================================================================

        private static void RegisterAllAppLevelCommandHandlers()
        {
            // The static flag makes every call after the first return at once, so each command
            // gets exactly one class binding no matter how many editors are created.
            if (_appLevelCommandsRegistered)
                return;

            // All bindings are attached to the Application type, so one set of static handlers
            // serves every editor. The handlers work out the target editor from e.OriginalSource
            // rather than from the sender.
            var appType = typeof(System.Windows.Application);

            // Workspace commands (LoadWSCommand, CopyWSCommand, SaveWSCommand)
            CommandManager.RegisterClassCommandBinding(appType, new CommandBinding(
                LoadWSCommand, AppLevel_Generic_Executed, AppLevel_Generic_CanExecute));
            CommandManager.RegisterClassCommandBinding(appType, new CommandBinding(
                CopyWSCommand, AppLevel_Generic_Executed, AppLevel_Generic_CanExecute));
            CommandManager.RegisterClassCommandBinding(appType, new CommandBinding(
                SaveWSCommand, AppLevel_Generic_Executed, AppLevel_Generic_CanExecute));

            // File commands (UCPrintCommand, UCSaveCommand, UCSaveAndEndCommand, UCCloseCommand, UCCommitCommand, UCCommitAndCloseCommand)
            CommandManager.RegisterClassCommandBinding(appType, new CommandBinding(
                UCPrintCommand, AppLevel_Generic_Executed, AppLevel_Generic_CanExecute));
            // UCSaveCommand is the only command with its own pair of handlers. It calls
            // PerformSave directly and is gated on IsSaveEnabled, instead of re-dispatching the
            // routed command like the generic pair does.
            CommandManager.RegisterClassCommandBinding(appType, new CommandBinding(
                UCSaveCommand, AppLevel_SaveCommand_Executed, AppLevel_SaveCommand_CanExecute));
            CommandManager.RegisterClassCommandBinding(appType, new CommandBinding(
                UCSaveAndEndCommand, AppLevel_Generic_Executed, AppLevel_Generic_CanExecute));
            CommandManager.RegisterClassCommandBinding(appType, new CommandBinding(
                UCCloseCommand, AppLevel_Generic_Executed, AppLevel_Generic_CanExecute));
            CommandManager.RegisterClassCommandBinding(appType, new CommandBinding(
                UCCommitCommand, AppLevel_Generic_Executed, AppLevel_Generic_CanExecute));
            CommandManager.RegisterClassCommandBinding(appType, new CommandBinding(
                UCCommitAndCloseCommand, AppLevel_Generic_Executed, AppLevel_Generic_CanExecute));
            CommandManager.RegisterClassCommandBinding(appType, new CommandBinding(
                SaveWSCommitAllFunctionEditChangesCommand, AppLevel_Generic_Executed, AppLevel_Generic_CanExecute));
            CommandManager.RegisterClassCommandBinding(appType, new CommandBinding(
                UCClearWSCommand, AppLevel_Generic_Executed, AppLevel_Generic_CanExecute));

            // Object commands (UCNewFunctionCommand, UCNewVariableCommand, UCOpenObjectCommand, OpenObjectNamedAtCaretCommand)
            CommandManager.RegisterClassCommandBinding(appType, new CommandBinding(
                UCNewFunctionCommand, AppLevel_Generic_Executed, AppLevel_Generic_CanExecute));
            CommandManager.RegisterClassCommandBinding(appType, new CommandBinding(
                UCNewVariableCommand, AppLevel_Generic_Executed, AppLevel_Generic_CanExecute));
            CommandManager.RegisterClassCommandBinding(appType, new CommandBinding(
                UCOpenObjectCommand, AppLevel_Generic_Executed, AppLevel_Generic_CanExecute));
            CommandManager.RegisterClassCommandBinding(appType, new CommandBinding(
                OpenObjectNamedAtCaretCommand, AppLevel_Generic_Executed, AppLevel_Generic_CanExecute));

            // Edit commands (UCUndoCommand, UCRedoCommand, UCCutCommand, UCCopyCommand, UCPasteCommand, UCDeleteCommand)
            CommandManager.RegisterClassCommandBinding(appType, new CommandBinding(
                UCUndoCommand, AppLevel_Generic_Executed, AppLevel_Generic_CanExecute));
            CommandManager.RegisterClassCommandBinding(appType, new CommandBinding(
                UCRedoCommand, AppLevel_Generic_Executed, AppLevel_Generic_CanExecute));
            CommandManager.RegisterClassCommandBinding(appType, new CommandBinding(
                UCCutCommand, AppLevel_Generic_Executed, AppLevel_Generic_CanExecute));
            CommandManager.RegisterClassCommandBinding(appType, new CommandBinding(
                UCCopyCommand, AppLevel_Generic_Executed, AppLevel_Generic_CanExecute));
            CommandManager.RegisterClassCommandBinding(appType, new CommandBinding(
                UCPasteCommand, AppLevel_Generic_Executed, AppLevel_Generic_CanExecute));
            CommandManager.RegisterClassCommandBinding(appType, new CommandBinding(
                UCDeleteCommand, AppLevel_Generic_Executed, AppLevel_Generic_CanExecute));
            CommandManager.RegisterClassCommandBinding(appType, new CommandBinding(
                UCSelectAllCommand, AppLevel_Generic_Executed, AppLevel_Generic_CanExecute));

            // Search commands (UCFindCommand, UCFindNextCommand, UCFindPreviousCommand, UCFindTokenUnderCursorCommand, UCFindPriorTokenUnderCursorCommand, UCReplaceCommand)
            CommandManager.RegisterClassCommandBinding(appType, new CommandBinding(
                UCFindCommand, AppLevel_Generic_Executed, AppLevel_Generic_CanExecute));
            CommandManager.RegisterClassCommandBinding(appType, new CommandBinding(
                UCFindNextCommand, AppLevel_Generic_Executed, AppLevel_Generic_CanExecute));
            CommandManager.RegisterClassCommandBinding(appType, new CommandBinding(
                UCFindPreviousCommand, AppLevel_Generic_Executed, AppLevel_Generic_CanExecute));
            CommandManager.RegisterClassCommandBinding(appType, new CommandBinding(
                UCFindTokenUnderCursorCommand, AppLevel_Generic_Executed, AppLevel_Generic_CanExecute));
            CommandManager.RegisterClassCommandBinding(appType, new CommandBinding(
                UCFindPriorTokenUnderCursorCommand, AppLevel_Generic_Executed, AppLevel_Generic_CanExecute));
            CommandManager.RegisterClassCommandBinding(appType, new CommandBinding(
                UCReplaceCommand, AppLevel_Generic_Executed, AppLevel_Generic_CanExecute));

            // Comments commands (AddCommentLampGlyphCommand, DelCommentLampGlyphCommand, AddStartInlineCommentGlyphCommand, 
            //                    AddEndInlineCommentGlyphCommand, DeleteStartInlineCommentGlyphCommand, DeleteEndInlineCommentGlyphCommand)
            // Also InsertIdiomCommand, IdiomsManagerCommand
            CommandManager.RegisterClassCommandBinding(appType, new CommandBinding(
                AddCommentLampGlyphCommand, AppLevel_Generic_Executed, AppLevel_Generic_CanExecute));
            CommandManager.RegisterClassCommandBinding(appType, new CommandBinding(
                DelCommentLampGlyphCommand, AppLevel_Generic_Executed, AppLevel_Generic_CanExecute));
            CommandManager.RegisterClassCommandBinding(appType, new CommandBinding(
                AddStartInlineCommentGlyphCommand, AppLevel_Generic_Executed, AppLevel_Generic_CanExecute));
            CommandManager.RegisterClassCommandBinding(appType, new CommandBinding(
                AddEndInlineCommentGlyphCommand, AppLevel_Generic_Executed, AppLevel_Generic_CanExecute));
            CommandManager.RegisterClassCommandBinding(appType, new CommandBinding(
                DeleteStartInlineCommentGlyphCommand, AppLevel_Generic_Executed, AppLevel_Generic_CanExecute));
            CommandManager.RegisterClassCommandBinding(appType, new CommandBinding(
                DeleteEndInlineCommentGlyphCommand, AppLevel_Generic_Executed, AppLevel_Generic_CanExecute));
            CommandManager.RegisterClassCommandBinding(appType, new CommandBinding(
                InsertIdiomCommand, AppLevel_Generic_Executed, AppLevel_Generic_CanExecute));
            CommandManager.RegisterClassCommandBinding(appType, new CommandBinding(
                IdiomsManagerCommand, AppLevel_Generic_Executed, AppLevel_Generic_CanExecute));

            // Marks commands (SortLocalsCommand, ToggleLocalCommand)
            CommandManager.RegisterClassCommandBinding(appType, new CommandBinding(
                SortLocalsCommand, AppLevel_Generic_Executed, AppLevel_Generic_CanExecute));
            CommandManager.RegisterClassCommandBinding(appType, new CommandBinding(
                ToggleLocalCommand, AppLevel_Generic_Executed, AppLevel_Generic_CanExecute));

            // Help commands (GoToSessionCommandLineCommand, FetchCommand, GatherCommand)
            CommandManager.RegisterClassCommandBinding(appType, new CommandBinding(
                GoToSessionCommandLineCommand, AppLevel_Generic_Executed, AppLevel_Generic_CanExecute));
            CommandManager.RegisterClassCommandBinding(appType, new CommandBinding(
                FetchCommand, AppLevel_Generic_Executed, AppLevel_Generic_CanExecute));
            CommandManager.RegisterClassCommandBinding(appType, new CommandBinding(
                GatherCommand, AppLevel_Generic_Executed, AppLevel_Generic_CanExecute));

            // Insert: Script CPC intellisense helpers
            CommandManager.RegisterClassCommandBinding(appType, new CommandBinding(
                InsertCpcIntellisenseScaffoldCommand, AppLevel_Generic_Executed, AppLevel_Generic_CanExecute));


            // Set only after every binding above has been added.
            _appLevelCommandsRegistered = true;
        }


        /// <summary>
        /// Re-dispatches e.Command against the editor that contains the source, which runs that
        /// editor's instance handler for the command. If no editor is found, the command is not a
        /// RoutedCommand, or the editor reports it cannot execute, nothing runs and e.Handled stays
        /// false.
        /// </summary>
        private static void AppLevel_Generic_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Route command execution to the correct editor instance
            var editor = FindEditorFromEventSource(e.OriginalSource);
            if (editor != null)
            {
                // Execute the command on the correct editor instance using its command handlers
                var command = e.Command as RoutedCommand;
                // CanExecute is asked again with the editor as target, so execution obeys the same
                // rule as that editor's own CanExecute handler.
                if (command != null && command.CanExecute(e.Parameter, editor))
                {
                    command.Execute(e.Parameter, editor);
                    e.Handled = true;
                    // After a successful run, focus goes back to the editor through
                    // RestoreFocusToLastTextArea.
                    editor.RestoreFocusToLastTextArea();
                }
            }
        }

        /// <summary>
        /// The enabled state comes from asking the command about the editor found from the source.
        /// With no editor the command is explicitly disabled. If an editor is found but e.Command
        /// is not a RoutedCommand, e.CanExecute is left at its incoming value.
        /// </summary>
        private static void AppLevel_Generic_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Route CanExecute check to the correct editor instance
            var editor = FindEditorFromEventSource(e.OriginalSource);
            if (editor != null)
            {
                var command = e.Command as RoutedCommand;
                if (command != null)
                {
                    e.CanExecute = command.CanExecute(e.Parameter, editor);
                }
            }
            else
            {
                e.CanExecute = false;
            }
        }

        /// <summary>
        /// Returns the source itself when it already is an editor. Otherwise it searches the visual
        /// tree upward from any DependencyObject source via VTreeTools.FindUpVisualTree. It returns
        /// null for sources that are not DependencyObjects, and callers treat null as "no editor".
        /// </summary>
        private static UcAplFnEditor FindEditorFromEventSource(object source)
        {
            // Walk up from the original source to find the UcAplFnEditor instance
            var element = source as UcAplFnEditor;
            if (element != null)
                return element;

            var dependencyObj = source as DependencyObject;
            if (dependencyObj != null)
                return AlbeTix.WpfVisualTreeTools.VTreeTools.FindUpVisualTree<UcAplFnEditor>(dependencyObj);

            return null;
        }

        private static void AppLevel_SaveCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Save does not re-dispatch. It calls PerformSave on the located editor and marks the
            // event handled.
            var editor = FindEditorFromEventSource(e.OriginalSource);
            if (editor != null)
            {
                editor.PerformSave();
                e.Handled = true;
            }
        }

        private static void AppLevel_SaveCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            var editor = FindEditorFromEventSource(e.OriginalSource);
            if (editor != null)
            {
                // Save availability follows the editor's IsSaveEnabled property directly.
                e.CanExecute = editor.IsSaveEnabled;
            }
            else
            {
                e.CanExecute = false;
            }
        }


        // ==============================================================================================
        // ==============================================================================================
        // "Session" Commands
        // ==============================================================================================
        // ==============================================================================================
        public static RoutedCommand UCCommitCommand { get { return _ucCommitCommand; } }
        private void UCCommitCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Commit availability is tied to whether the undo button is currently enabled.
            e.CanExecute = bnUndo.IsEnabled;
        }
        private void UCCommitCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // The commit action is shared with UCCommitAndCloseCommand_Executed.
            UCCommitCommandAction(sender, e);

            // IsEnabled is set to true after the commit, whatever SaveFn returned inside the
            // action.
            this.IsEnabled = true;
        }

        /// <summary>
        /// Makes the current editor text the new baseline, then saves. Document_Changing and
        /// Document_Changed are detached for the whole reset, so none of the steps in between can
        /// fire them. They are reattached before SaveFn runs, so later edits are tracked against
        /// the new baseline.
        /// </summary>
        private void UCCommitCommandAction(object sender, RoutedEventArgs e)
        {
            // Detach handlers before clearing undo stack
            functionEditor.TextArea.Document.Changing -= Document_Changing;
            functionEditor.TextArea.Document.Changed -= Document_Changed;

            // Reset logical state to match what's in the editor
            OrigFnText = APLTextEditor.Text;
            ColorPriorText();
            SetAplCodeCompareFromCommitChangesOrUndoAllChanges();

            // Clear change tracking
            APLTextEditorDocumentChanges = new List<DocumentChangeEventArgs>();

            // Clear undo stack to establish new baseline
            functionEditor.TextArea.Document.UndoStack.ClearAll();

            // Re-attach handlers
            functionEditor.TextArea.Document.Changing += Document_Changing;
            functionEditor.TextArea.Document.Changed += Document_Changed;

            // Runs only after the handlers are reattached. Its bool result is not used by this
            // method.
            SaveFn();
        }

        public static RoutedCommand UCCommitAndCloseCommand { get { return _ucCommitAndCloseCommand; } }
        void UCCommitAndCloseCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Unlike plain commit, which follows the undo button, commit-and-close is enabled by
            // IsSaveEnabled.
            e.CanExecute = this.IsSaveEnabled;
        }
        void UCCommitAndCloseCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            UCCommitCommandAction(sender, e);
            // After the commit, close is called directly with null sender and null event args.
            UCCloseCommand_Executed(null, null);

            this.IsEnabled = true;
        }

        public static RoutedCommand SaveWSCommitAllFunctionEditChangesCommand { get { return _saveWSCommitAllFunctionEditChangesCommand; } }
        private void SaveWSCommitAllFunctionEditChangesCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Always enabled for every editor.
            e.CanExecute = true;  // always enabled
        }

        private void SaveWSCommitAllFunctionEditChangesCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // The prefix and the operation label are passed to the main window, which does all of
            // the work for this command.
            var strPrefix = "File | Commit and Save failed: ";
            var strWhat = "Commit and Save";


            mainWindow.SaveWSCommitAllFunctionEditChangesCommandExec(strPrefix, strWhat);

        }

        public static RoutedCommand UCClearWSCommand { get { return _ucClearWSCommand; } }
        private void UCClearWSCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void UCClearWSCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // We might lose the Focused element ... right?
            IInputElement FocusedElPrior = Keyboard.FocusedElement;

            // Perform the ClearWSCommand_Executed
            mainWindow?.ClearWSCommand_Executed(sender, e);

            // Restore any FocusedElement
            mainWindow?.FocusOnIntendedFocusTarget(FocusedElPrior as UIElement);
        }

        public static RoutedCommand UCSaveAndEndCommand { get { return _ucSaveAndEndCommand; } }
        private void UCSaveAndEndCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Save-and-end is offered only when the editor reports IsSaveEnabled.
            e.CanExecute = this.IsSaveEnabled;
        }

        private void UCSaveAndEndCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // We might lose the Focused element ... right?
            IInputElement FocusedElPrior = Keyboard.FocusedElement;

            // If SaveFn fails, the user chooses whether to quit anyway, and the default button is
            // No. On No, focus is restored and the editor stays open. On Yes, the editor closes
            // and the rejected changes are not defined.
            if (!SaveFn())
            {
                MessageBoxResult messageBoxResult = System.Windows.MessageBox.Show("Could not save changes\n\nQuit Editing Now?",
                                                                 aplFnInfo.FnName, MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No);
                if (MessageBoxResult.No == messageBoxResult)
                {
                    mainWindow?.FocusOnIntendedFocusTarget(FocusedElPrior as UIElement);
                    return;
                }
            }
            // Reached after a successful save or after the user answers Yes to quitting.
            UCCloseCommand_Executed(sender, e);
        }

        public static RoutedCommand FetchCommand { get { return _fetchCommand; } }
        private void FetchCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void FetchCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // We might lose the Focused element ... right?
            IInputElement FocusedElPrior = Keyboard.FocusedElement;

            // Perform the Execute_FetchCommand
            mainWindow?.Execute_FetchCommand();

            // Restore any FocusedElement
            mainWindow?.FocusOnIntendedFocusTarget(FocusedElPrior as UIElement);
        }

        public static RoutedCommand GatherCommand { get { return _GatherCommand; } }
        private void GatherCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void GatherCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // We might lose the Focused element ... right?
            IInputElement FocusedElPrior = Keyboard.FocusedElement;

            // Perform the Execute_GatherCommand
            mainWindow?.Execute_GatherCommand();

            // Restore any FocusedElement
            mainWindow?.FocusOnIntendedFocusTarget(FocusedElPrior as UIElement);
        }



        // Returns true if successful.  The user may respond "OK" or "Cancel" in cases where the answer affects the underlying
        // nature of the function.
        public bool SaveFn()
        {
            // These output values are filled in by PutFn as out arguments and are reused across retry
            // passes. Each message shows the values from the latest call.
            int errorLine = 0;
            int errorPos = 0;
            string errorMessage = null;
            string errorToken = null;

            // query user if we should proceed on errors that don't destroy our SI Stack.
            bool QueryProceed(string message)
            {
                return MessageBoxResult.OK == System.Windows.MessageBox.Show(message + "\n\nContinue function definition?", "Save Function: " + aplFnInfo.FnName,
                                                                                             MessageBoxButton.OKCancel, MessageBoxImage.Warning,
                                                                                             MessageBoxResult.OK);
            }

            try
            {
                string strCaption = "Save Function: " + aplFnInfo.FnName;

                // The name-class check runs only when the name differs from PriorFnName, and only
                // an existing function or variable counts as a conflict. The default answer is Yes
                // when a function would be overwritten and No when a variable would. Example:
                // renaming foo to bar while bar is a variable shows the prompt with No
                // preselected.
                if (!aplFnInfo.PriorFnName.Equals(aplFnInfo.FnName))
                {
                    // The name of the function may have changed also, in which case we need to check for a name class conflict.
                    SessionNameClass snc = OnApl.GetNameClass(aplFnInfo.FnName);
                    if ((snc == SessionNameClass.AS_FUNCTION) || (snc == SessionNameClass.AS_VARIABLE))
                    {
                        // Ask the caller what they want to do.
                        var sb = new StringBuilder();
                        sb.AppendLine($"This function's name was changed\nfrom {aplFnInfo.PriorFnName}\nto {aplFnInfo.FnName}.");
                        string strWhatExisted = snc == SessionNameClass.AS_FUNCTION ? "function" : "variable";
                        sb.AppendLine($"{aplFnInfo.FnName} already exists as a {strWhatExisted}.");
                        sb.AppendLine();
                        sb.AppendLine($"Overwrite {aplFnInfo.FnName} with this function definition now?");
                        if (MessageBoxResult.No == System.Windows.MessageBox.Show(sb.ToString(), strCaption, MessageBoxButton.YesNo, MessageBoxImage.Warning,
                                   snc == SessionNameClass.AS_FUNCTION ? MessageBoxResult.Yes : MessageBoxResult.No))
                        {
                            // Declining returns before PutFn is called, so nothing is defined.
                            return false;
                        }

                        // We overwrite
                        aplFnInfo.PriorFnName = aplFnInfo.FnName;
                    }
                }

                // Are there statements in the editor which may be saved?
                GetStmtsAndFlags(out string stmts);

                // Starts with no accepted defects. Each defect the user accepts is ORed in before
                // the next PutFn call.
                var defectInfo = FnDefError.OK;
                // Example pass sequence: PutFn with OK returns OUTER_SYNTAX and the user clicks
                // OK. The next call carries OUTER_SYNTAX and returns SIDAM; the user clicks OK
                // again. The third call carries OUTER_SYNTAX|SIDAM, returns OK, and SaveFn returns
                // true.
                while (true)
                {
                    // Rebuilt on each pass from the current change records. It is null when change
                    // records are not considered or none exist.
                    var dceasInfo = CreateDceasInfo();

                    switch (OnApl.PutFn(stmts, aplFnInfo.FnLinesInfo, defectInfo, out errorLine, out errorPos, out errorMessage, out errorToken, dceasInfo))
                    {
                        case FnDefError.OK:
                            // On success the unsaved flag is cleared, listeners of
                            // UpdateRecentObjectsList are told, and PriorFnName is synced so the
                            // next save does not see a rename.
                            UnsavedChangesExist = false;
                            UpdateRecentObjectsList?.Invoke(this, EventArgs.Empty);
                            aplFnInfo.PriorFnName = aplFnInfo.FnName;

                            // edit-saved handlers
                            Task.Run(() =>
                            {
                                apl.editEventsObject.RunEditSavedEventHandlers(aplFnInfo.FnName);
                            });
                            return true;

                        // flag OuterSyntaxError rejection and continue
                        case FnDefError.OUTER_SYNTAX:
                            {
                                // The location shows the line alone when errorPos is 0, otherwise
                                // line.position. For example, errorLine 3 with errorPos 0 gives
                                // "3", and errorLine 3 with errorPos 7 gives "3.7".
                                string strLine = errorPos == 0 ? $"{errorLine}" : $"{errorLine}.{errorPos}";
                                if (!QueryProceed($"OUTER SYNTAX ERROR at line [{strLine}]\n\n{errorMessage}"))
                                    return false;
                            }
                            // The flag accumulates with OR, so after both prompts a later call
                            // carries OUTER_SYNTAX and SIDAM together. PutFn is
                            // asked again about every defect that has not yet been accepted.
                            defectInfo |= FnDefError.OUTER_SYNTAX;
                            continue;

                        // flag SIDAM and continue
                        case FnDefError.SIDAM:
                            {
                                // Cancelling at this prompt leaves the function undefined and
                                // returns false.
                                if (!QueryProceed($"SI DAMAGE PENDING"))
                                    return false;
                            }
                            defectInfo |= FnDefError.SIDAM;
                            continue;
                    }

                    // Reached for any PutFn result other than OK, OUTER_SYNTAX or
                    // SIDAM. No flag is added, so the save fails without a retry.
                    System.Windows.MessageBox.Show($"Definition failed at line [{errorLine}].\n\n{errorMessage}", strCaption, MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK);

                    return false;
                }
            }
            catch (Exception ex)
            {
                // Any exception thrown anywhere in the save (name lookup, statement gathering,
                // PutFn) rings the bell once, shows the message and returns false.
                mainWindow?.OnApl_OnBell(1);
                System.Windows.MessageBox.Show($"Cannot save function definition {aplFnInfo.FnName}\n\n" + ex.Message, "Save Function Definition", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK);
                return false;
            }
        }

        /// <summary>
        /// Returns null unless FunctionEditingChangeRecordsConsidered is set and at least one
        /// change has been recorded. Otherwise it copies each recorded DocumentChangeEventArgs, in
        /// recorded order, into one Dceas. Example: a change that replaced "ab" with "c" at offset
        /// 10 becomes a Dceas with InsertedText "c", RemovedText "ab" and Offset 10.
        /// </summary>
        public DceasInfo CreateDceasInfo()
        {
            DceasInfo dceasInfo = null;
            if (aplSysState.FunctionEditingChangeRecordsConsidered && APLTextEditorDocumentChanges.Count > 0)
            {
                dceasInfo = new DceasInfo();
                dceasInfo.FnName = aplFnInfo.FnName;
                dceasInfo.listDceas = new List<Dceas>();
                foreach (var item in APLTextEditorDocumentChanges)
                {
                    Dceas dceas = new Dceas()
                    {
                        InsertedText = item.InsertedText.Text,
                        RemovedText = item.RemovedText.Text,
                        Offset = item.Offset
                    };

                    dceasInfo.listDceas.Add(dceas);
                }
            }
            return dceasInfo;
        }

        private bool HasRegion()
        {
            // True exactly when a folding manager has been created for this editor.
            return foldingManager != null;
        }

        public static RoutedCommand MatchGlyphsCommand { get { return _MatchGlyphsCommand; } }
        private void MatchGlyphsCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Always enabled.
            e.CanExecute = true;
        }

        private void MatchGlyphsCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // We might lose the Focused element ... right?
            IInputElement FocusedElPrior = Keyboard.FocusedElement;

            // Perform SetCaretOffsetMatchGlyphs

            bool IsMatchGlyphsCommand = true;
            bool IsLengthGlyphsCommand = false;
            bool IsGoToLengthGlyphCommand = false;
            // In PrimaryEntry style the caret is moved in APLTextEditor; in every other style it
            // is moved in avEditCurr. The main window here comes from
            // PreviewKeyDownSharedCommands.GetMainWindow(this), while focus restore uses the
            // mainWindow field.
            if (fnStyle == FnStyle.PrimaryEntry)
                PreviewKeyDownSharedCommands.GetMainWindow(this)?.SetCaretOffsetMatchGlyphs(APLTextEditor.TextArea, IsGoToLengthGlyphCommand, IsMatchGlyphsCommand, IsLengthGlyphsCommand);
            else
                PreviewKeyDownSharedCommands.GetMainWindow(this)?.SetCaretOffsetMatchGlyphs(avEditCurr.TextArea, IsGoToLengthGlyphCommand, IsMatchGlyphsCommand, IsLengthGlyphsCommand);

            // Restore any FocusedElement
            mainWindow?.FocusOnIntendedFocusTarget(FocusedElPrior as UIElement);
        }

        public static RoutedCommand AddCommentLampGlyphCommand { get { return _AddCommentLampGlyphCommand; } }
        private void AddCommentLampGlyphCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Starts disabled, and is enabled only when the main window's most recently
            // keyboard-focused text area sits inside a TextEditor that is not read-only. With no
            // main window or no recorded text area, it stays disabled.
            e.CanExecute = false;

            // grey as well when isreadonly
            TextArea textArea = mainWindow?.MostRecentKbdFocusedTextArea;
            if (textArea != null)
            {
                TextEditor textEditor;
                if ((textEditor = AlbeTix.WpfVisualTreeTools.VTreeTools.FindUpVisualTree<TextEditor>(textArea)) != null)
                    e.CanExecute = textEditor != null && !textEditor.IsReadOnly;
            }
            
            // Each CanExecute query also copies the result onto bnAddComment, so that button's
            // enabled state follows the last query.
            bnAddComment.IsEnabled = e.CanExecute;
        }

    }
}
