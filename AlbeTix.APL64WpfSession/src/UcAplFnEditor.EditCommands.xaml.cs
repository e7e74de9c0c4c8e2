/*
 * Connects the function editor's routed commands (print, new and open objects, idioms, undo and
 * redo, clipboard, find and replace, close, save) to handlers in this partial class. Each command
 * has a static property that returns its backing RoutedCommand field, a CanExecute handler, and an
 * Executed handler. Many handlers branch on fnStyle: RegularFn uses the single editor, while the
 * compare layout uses avEditCurr, or avEditPrior and its find panel when keyboard focus is inside
 * gridComparePrior. Several handlers read Keyboard.FocusedElement before acting and pass it to
 * mainWindow.FocusOnIntendedFocusTarget afterwards. Failures are rethrown wrapped in an exception
 * whose message is prefixed with the command name.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ICSharpCode.AvalonEdit;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Editing;
using ICSharpCode.AvalonEdit.Rendering;
using AlbeTix.CseOptions;
using AlbeTix.WpfDialogs;
using AlbeTix.WpfVisualTreeTools;
using AlbeTix.SyntaxHighlighting;
using BrideTo.Core;
using BrideTo.Data;
using AlbeTix.AplKeyboardTools;
using AlbeTix.Common;
using AlbeTix.XMLTools;
using AlbeTix.WpfDataGridTools;

using Xceed.Wpf.DataGrid;
using Xceed.Wpf.DataGrid.Views;
using System.ComponentModel;
using System.Windows.Threading;
using System.Windows.Media.TextFormatting;
using AlbeTix.Core.Interfaces;
using Microsoft.Win32;

namespace AlbeTix.APL64WpfSession
{
    /// <summary>
    /// Interaction logic for UcAplFnEditor.xaml
    /// </summary>
    public partial class UcAplFnEditor : UserControl, INotifyPropertyChanged
    {
        #region BOTTOM-SI-LEVEL COMMAND
        /// <summary>
        /// Enabled only when the debugger function's text editor holds text. When mainWindow is
        /// null, the lifted comparison becomes null &gt; 0, which is false, so the command is
        /// disabled.
        /// </summary>
        private void BottomSILevelCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = mainWindow?.DebuggerFn.APLTextEditor.Document.TextLength > 0;
        }
        /// <summary>
        /// Hands the work to the main window. A null mainWindow makes this a no-op, as it does for
        /// every mainWindow?. call in this class.
        /// </summary>
        private void BottomSILevelCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            mainWindow?.ExecuteBottomSILevelCommand();
        }
        #endregion

        #region UCPRINT COMMAND

        /// <summary>
        /// Returns the static backing field, so every editor instance binds to the same command
        /// object. Each command property below follows this pattern.
        /// </summary>
        public static RoutedCommand UCPrintCommand
        {
            get
            {
                return _ucPrintCommand;
            }
        }
        /// <summary>
        /// Print is always available. The handler does not check whether an editor holds any text.
        /// </summary>
        private void UCPrintCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        private void UCPrintCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Focus is captured before printing so it can be handed back afterwards. The as-cast
            // yields null when the focused element is not a UIElement or when nothing has focus.
            var lastFocusedElement = Keyboard.FocusedElement;
            mainWindow?.PrintCmd();
            mainWindow?.FocusOnIntendedFocusTarget(lastFocusedElement as UIElement);
        }
        #endregion

        #region UCNEWFUNCTION COMMAND

        public static RoutedCommand UCNewFunctionCommand
        {
            get
            {
                return _ucNewFunctionCommand;
            }
        }
        private void UCNewFunctionCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        private void UCNewFunctionCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // On failure the thrown message becomes this prefix followed by the original message,
            // for example "Open New Function failed: " plus the inner text. The original exception
            // is kept as InnerException.
            string msg1 = "Open New Function failed: ";
            try
            {
                // Opens an unnamed object: an empty name with the NewFunction edit type.
                mainWindow?.OpenObject("", SessionEditTypes.NewFunction);
            }
            catch (Exception excp)
            {
                throw new Exception(msg1 + excp.Message, excp);
            }
        }
        #endregion

        #region UCNEWVARIABLE COMMAND

        public static RoutedCommand UCNewVariableCommand
        {
            get
            {
                return _ucNewVariableCommand;
            }
        }
        private void UCNewVariableCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        private void UCNewVariableCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Works like the new-function handler, but uses the NewVariable edit type and its own
            // message prefix.
            string msg1 = "Open New Variable failed: ";
            try
            {
                // An empty name is passed here, as in the new-function case, and only the edit
                // type differs.
                mainWindow?.OpenObject("", SessionEditTypes.NewVariable);
            }
            catch (Exception excp)
            {
                throw new Exception(msg1 + excp.Message, excp);
            }
        }
        #endregion

        #region UCOPENOBJECT COMMAND

        public static RoutedCommand UCOpenObjectCommand
        {
            get
            {
                return _ucOpenObjectCommand;
            }
        }
        private void UCOpenObjectCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        private void UCOpenObjectCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // The wrapping here only adds context. The exception still propagates to the caller of
            // the command.
            string msg1 = "Open Object failed: ";
            try
            {
                // The open logic lives entirely in the main window. This handler only adds the
                // error prefix.
                mainWindow?.OpenCommandExecd();
            }
            catch (Exception excp)
            {
                throw new Exception(msg1 + excp.Message, excp);
            }
        }
        #endregion

        #region OPENOBJECTNAMEDATCARET COMMAND

        public static RoutedCommand OpenObjectNamedAtCaretCommand
        {
            get
            {
                return _OpenObjectNamedAtCaretCommand;
            }
        }
        /// <summary>
        /// This handler and its Executed partner are public, unlike most handlers in this class.
        /// </summary>
        public void OpenObjectNamedAtCaretCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        /// <summary>
        /// Acts on the editor passed as sender, not on this instance.
        /// </summary>
        public void OpenObjectNamedAtCaretCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // When sender is not a UcAplFnEditor, the cast gives null and the command does
            // nothing.
            UcAplFnEditor fnEditor = sender as UcAplFnEditor;
            if (fnEditor != null)
            {
                // Selects the text area whose caret supplies the name. In the compare layout this
                // handler always uses the current side (avEditCurr) and never the prior side,
                // unlike the find commands.
                if(fnEditor.fnStyle ==   FnStyle.RegularFn)
                {
                    TextArea theTextArea = fnEditor.functionEditor.TextArea;
                    mainWindow?.OpenObjectNamedAtCaretProcess(theTextArea);
                }
                else
                {
                    TextArea theTextArea = fnEditor.avEditCurr.TextArea;
                    mainWindow?.OpenObjectNamedAtCaretProcess(theTextArea);
                }
      
            }

        }
        #endregion

        #region IdiomsManagerCommand COMMAND
        public static RoutedCommand IdiomsManagerCommand
        {
            get
            {
                return _IdiomsManagerCommand;
            }
        }
        private void IdiomsManagerCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        private void IdiomsManagerCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Opens the idioms manager through the main window. Nothing editor-specific is passed.
            mainWindow?.IdiomsManagerProcess();
        }
        #endregion

        #region InsertIdiomCommand COMMAND
        public static RoutedCommand InsertIdiomCommand
        {
            get
            {
                return _InsertIdiomCommand;
            }
        }
        private void InsertIdiomCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        private void InsertIdiomCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // The idiom goes into functionEditor in the regular layout and into avEditCurr
            // otherwise. The prior side never receives it.
            if (fnStyle == FnStyle.RegularFn)
            {
				mainWindow?.InsertIdiomProcess(functionEditor.TextArea);
			}
			else
			{
                mainWindow?.InsertIdiomProcess(avEditCurr.TextArea);
			}
        }
        #endregion
        #region UCUNDO COMMAND

        public static RoutedCommand UCUndoCommand
        {
            get
            {
                return _ucUndoCommand;
            }
        }
        private void UCUndoCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Asks AvalonEdit's standard Undo command whether it can run against APLTextEditor's
            // TextArea, so availability follows that editor's own undo stack. A null editor
            // disables the command. This does not depend on fnStyle.
            e.CanExecute = APLTextEditor != null ? ApplicationCommands.Undo.CanExecute(null, APLTextEditor.TextArea) : false;
        }
        private void UCUndoCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            string msg1 = "Undo failed: ";
            try
            {
                // Focus is captured before the undo and restored afterwards through the main
                // window. The same sequence is used by redo, copy, cut, paste, delete and
                // select-all.
                var lastFocusedElement = Keyboard.FocusedElement;
                APLTextEditor.Undo();
                mainWindow?.FocusOnIntendedFocusTarget(lastFocusedElement as UIElement);
            }
            catch (Exception excp)
            {
                throw new Exception(msg1 + excp.Message, excp);
            }
        }
        #endregion

        #region UCREDO COMMAND

        public static RoutedCommand UCRedoCommand
        {
            get
            {
                return _ucRedoCommand;
            }
        }
        private void UCRedoCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Mirrors undo: availability comes from the standard Redo command evaluated on
            // APLTextEditor's TextArea.
            e.CanExecute = APLTextEditor != null ? ApplicationCommands.Redo.CanExecute(null, APLTextEditor.TextArea) : false;
        }
        private void UCRedoCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            string msg1 = "Redo failed: ";
            try
            {
                var lastFocusedElement = Keyboard.FocusedElement;
                // Redo acts on APLTextEditor regardless of fnStyle.
                APLTextEditor.Redo();
                mainWindow?.FocusOnIntendedFocusTarget(lastFocusedElement as UIElement);
            }
            catch (Exception excp)
            {
                throw new Exception(msg1 + excp.Message, excp);
            }
        }
        #endregion

        #region UCCOPY COMMAND

        public static RoutedCommand UCCopyCommand
        {
            get
            {
                return _ucCopyCommand;
            }
        }
        private void UCCopyCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Copy depends on the layout. The regular layout checks APLTextEditor, and the compare
            // layout checks avEditCurr. In each case the matching editor must exist and its text
            // area must allow Copy, which normally needs a selection.
            if (fnStyle == FnStyle.RegularFn)
            {
                e.CanExecute = APLTextEditor != null ? ApplicationCommands.Copy.CanExecute(null, APLTextEditor.TextArea) : false;
            }
            else
            {
                e.CanExecute = avEditCurr != null ? ApplicationCommands.Copy.CanExecute(null, avEditCurr.TextArea) : false;
            }

        }
        private void UCCopyCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            string msg1 = "Copy failed: ";
            try
            {
                var lastFocusedElement = Keyboard.FocusedElement;
                // Copies from the same editor that the CanExecute check used, so enablement and
                // action agree.
                if (fnStyle == FnStyle.RegularFn)
                {
                    APLTextEditor.Copy();
				}
				else
				{
					avEditCurr.Copy();
				}
                mainWindow?.FocusOnIntendedFocusTarget(lastFocusedElement as UIElement);
            }
            catch (Exception excp)
            {
                throw new Exception(msg1 + excp.Message, excp);
            }
        }
        #endregion

        #region UCCUT COMMAND

        public static RoutedCommand UCCutCommand
        {
            get
            {
                return _ucCutCommand;
            }
        }
        private void UCCutCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Cut checks APLTextEditor only, with no fnStyle branch. In the compare layout,
            // availability therefore depends on APLTextEditor rather than on avEditCurr.
            e.CanExecute = APLTextEditor != null ? ApplicationCommands.Cut.CanExecute(null, APLTextEditor.TextArea) : false;
        }
        private void UCCutCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            string msg1 = "Cut failed: ";
            try
            {
                var lastFocusedElement = Keyboard.FocusedElement;
                // Cuts from APLTextEditor whatever the layout.
                APLTextEditor.Cut();
                mainWindow?.FocusOnIntendedFocusTarget(lastFocusedElement as UIElement);
            }
            catch (Exception excp)
            {
                throw new Exception(msg1 + excp.Message, excp);
            }
        }
        #endregion

        #region UCPASTE COMMAND

        public static RoutedCommand UCPasteCommand
        {
            get
            {
                return _ucPasteCommand;
            }
        }
        private void UCPasteCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Paste availability comes from the standard Paste command on APLTextEditor's
            // TextArea. For that command this usually depends on whether the text area is
            // read-only.
            e.CanExecute = APLTextEditor != null ? ApplicationCommands.Paste.CanExecute(null, APLTextEditor.TextArea) : false;
        }
        private void UCPasteCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            string msg1 = "Paste failed: ";
            try
            {
                var lastFocusedElement = Keyboard.FocusedElement;
                // Pastes into APLTextEditor whatever the layout.
                APLTextEditor.Paste();
                mainWindow?.FocusOnIntendedFocusTarget(lastFocusedElement as UIElement);
            }
            catch (Exception excp)
            {
                throw new Exception(msg1 + excp.Message, excp);
            }
        }
        #endregion

        #region UCDELETE COMMAND

        public static RoutedCommand UCDeleteCommand
        {
            get
            {
                return _ucDeleteCommand;
            }
        }
        private void UCDeleteCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Delete availability is evaluated on APLTextEditor only.
            e.CanExecute = APLTextEditor != null ? ApplicationCommands.Delete.CanExecute(null, APLTextEditor.TextArea) : false;
        }
        private void UCDeleteCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            string msg1 = "Delete failed: ";
            try
            {
                var lastFocusedElement = Keyboard.FocusedElement;
                // Deletes in APLTextEditor whatever the layout.
                APLTextEditor.Delete();
                mainWindow?.FocusOnIntendedFocusTarget(lastFocusedElement as UIElement);
            }
            catch (Exception excp)
            {
                throw new Exception(msg1 + excp.Message, excp);
            }
        }
        #endregion

        #region UCSELECTALL COMMAND

        public static RoutedCommand UCSelectAllCommand
        {
            get
            {
                return _ucSelectAllCommand;
            }
        }
        private void UCSelectAllCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Uses the same split as copy: APLTextEditor in the regular layout, avEditCurr in the
            // compare layout.
            if (fnStyle == FnStyle.RegularFn)
            {
                e.CanExecute = APLTextEditor != null ? ApplicationCommands.SelectAll.CanExecute(null, APLTextEditor.TextArea) : false;
            }
            else
            {
                e.CanExecute = avEditCurr != null ? ApplicationCommands.SelectAll.CanExecute(null, avEditCurr.TextArea) : false;
            }
        }
        private void UCSelectAllCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            string msg1 = "SelectAll failed: ";
            try
            {
                var lastFocusedElement = Keyboard.FocusedElement;
                // Selects everything in the editor that the CanExecute check consulted.
                if (fnStyle == FnStyle.RegularFn)
                {
                    APLTextEditor.SelectAll();
                }
                else
				{
					avEditCurr.SelectAll();
				}
                mainWindow?.FocusOnIntendedFocusTarget(lastFocusedElement as UIElement);
            }
            catch (Exception excp)
            {
                throw new Exception(msg1 + excp.Message, excp);
            }
        }
        #endregion

        #region UCFIND COMMAND

        public static RoutedCommand UCFindCommand
        {
            get
            {
                return _ucFindCommand;
            }
        }
        private void UCFindCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Find is always enabled. The handler itself chooses which panel and text area to use.
            e.CanExecute = true;
        }
        private void UCFindCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            UcMiniFindRepl ucMinFindRepl = new UcMiniFindRepl();
            TextArea editorTextArea;
            // Chooses a find panel and text area as a pair. The regular layout uses
            // ucMiniFindRepl_FnEd with functionEditor. The compare layout uses the prior-side
            // panel with avEditPrior when keyboard focus is within gridComparePrior, and otherwise
            // the current-side panel with avEditCurr.
            if (fnStyle == FnStyle.RegularFn)
            {
                ucMinFindRepl = ucMiniFindRepl_FnEd;
				editorTextArea = functionEditor.TextArea;
			}
			else
            {
                if (gridComparePrior.IsKeyboardFocusWithin)
                {
                    ucMinFindRepl = ucMiniFindRepl_FnEdComparePrior;
                    editorTextArea = avEditPrior.TextArea;
                }
                else
                {
                    ucMinFindRepl = ucMiniFindRepl_FnEdCompareCurr;
                    editorTextArea = avEditCurr.TextArea;
                }
            }
            // Runs only when a panel was chosen. UpdateUcMiniFindRepl is called before FindCmd, so
            // the panel is refreshed before it searches the chosen text area.
            if (ucMinFindRepl != null)
            {
                this.UpdateUcMiniFindRepl();
                ucMinFindRepl.FindCmd(editorTextArea, false);
            }
        }
        #endregion

        #region UCREPLACE COMMAND

        public static RoutedCommand UCReplaceCommand
        {
            get
            {
                return _ucReplaceCommand;
            }
        }
        private void UCReplaceCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        private void UCReplaceCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (fnStyle == FnStyle.RegularFn)
            {
                // Unlike find, replace does not use the named panel fields. It locates a
                // UcMiniFindRepl under gridFunctionEditor through VTreeTools.FindDownVisualTree.
                // If none is found, nothing happens.
                UcMiniFindRepl ucMinFindRepl = AlbeTix.WpfVisualTreeTools.VTreeTools.FindDownVisualTree<UcMiniFindRepl>(gridFunctionEditor);
                if (ucMinFindRepl != null)
                {
                    ucMinFindRepl.ReplaceCmd(null);
                }
			}
			else
			{
                // In the compare layout the search covers all of gridCompare. Keyboard focus does
                // not decide which side's panel receives the replace.
                UcMiniFindRepl ucMinFindRepl = AlbeTix.WpfVisualTreeTools.VTreeTools.FindDownVisualTree<UcMiniFindRepl>(gridCompare);
                if (ucMinFindRepl != null)
                {
                    ucMinFindRepl.ReplaceCmd(null);
                }
			}
        }
        #endregion
		#region UCFINDTOKENUNDERCURSOR COMMAND

        public static RoutedCommand UCFindTokenUnderCursorCommand
        {
            get
            {
                return _ucFindTokenUnderCursorCommand;
            }
            
        }
        private void UCFindTokenUnderCursorCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        private void UCFindTokenUnderCursorCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // The three branches mirror find: the regular panel, the prior-side panel when focus
            // is within gridComparePrior, and otherwise the current-side panel.
            if (fnStyle == FnStyle.RegularFn)
            {
                // The apl reference is copied into the panel before every token search, so the
                // panel works with this editor's current apl. The argument true is the only
                // difference from the prior-token handler below, which passes false.
                ucMiniFindRepl_FnEd.apl = apl;
                ucMiniFindRepl_FnEd.FindNextTokenCmd(true);
                return;
            }
            if (gridComparePrior.IsKeyboardFocusWithin)
            {
                ucMiniFindRepl_FnEdComparePrior.apl = apl;
                ucMiniFindRepl_FnEdComparePrior.FindNextTokenCmd(true);
                return;
            }
            else
            {
                ucMiniFindRepl_FnEdCompareCurr.apl = apl;
                ucMiniFindRepl_FnEdCompareCurr.FindNextTokenCmd(true);
                return;
            }
        }
        #endregion
        #region UCFINDPRIORTOKENUNDERCURSOR COMMAND

        public static RoutedCommand UCFindPriorTokenUnderCursorCommand
        {
            get
            {
                return _ucFindPriorTokenUnderCursorCommand;
            }

        }
        private void UCFindPriorTokenUnderCursorCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        private void UCFindPriorTokenUnderCursorCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Same routing as the next-token handler, including the fresh apl assignment, but
            // FindNextTokenCmd receives false.
            if (fnStyle == FnStyle.RegularFn)
            {
                ucMiniFindRepl_FnEd.apl = apl;
                ucMiniFindRepl_FnEd.FindNextTokenCmd(false);
                return;
            }
            if (gridComparePrior.IsKeyboardFocusWithin)
            {
                ucMiniFindRepl_FnEdComparePrior.apl = apl;
                ucMiniFindRepl_FnEdComparePrior.FindNextTokenCmd(false);
                return;
            }
            else
            {
                ucMiniFindRepl_FnEdCompareCurr.apl = apl;
                ucMiniFindRepl_FnEdCompareCurr.FindNextTokenCmd(false);
                return;
            }
        }
        #endregion
        #region UCFINDNEXT COMMAND

        public static RoutedCommand UCFindNextCommand
        {
            get
            {
                return _ucFindNextCommand;
            }

        }
        private void UCFindNextCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        private void UCFindNextCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Find-next repeats the panel's last search. It uses the same panel selection as find
            // but passes no text area and does not refresh apl.
            if (fnStyle == FnStyle.RegularFn)
            {
                ucMiniFindRepl_FnEd.FindNextCmd(null);
            }
			else
			{
                if (gridComparePrior.IsKeyboardFocusWithin)
                {
                    ucMiniFindRepl_FnEdComparePrior.FindNextCmd(null);
                }
                else
                {
                    ucMiniFindRepl_FnEdCompareCurr.FindNextCmd(null);
                }
			}
        }
        #endregion

        #region UCFINDPREVIOUS COMMAND

        public static RoutedCommand UCFindPreviousCommand
        {
            get
            {
                return _ucFindPreviousCommand;
            }
            
        }
        private void UCFindPreviousCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        private void UCFindPreviousCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Find-previous uses the same panel routing as find-next, with FindPrevCmd in place of
            // FindNextCmd.
            if (fnStyle == FnStyle.RegularFn)
            {
                ucMiniFindRepl_FnEd.FindPrevCmd();
            }
            else
            {
                if (gridComparePrior.IsKeyboardFocusWithin)
                {
                    ucMiniFindRepl_FnEdComparePrior.FindPrevCmd();
                }
                else
                {
                    ucMiniFindRepl_FnEdCompareCurr.FindPrevCmd();
                }
            }
        }
        #endregion

        #region UCCLOSE COMMAND

        public static RoutedCommand UCCloseCommand
        {
            get
            {
                return _ucCloseCommand;
            }
            
        }
        private void UCCloseCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        private void UCCloseCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // A modal editor closes its WinEditFnModal host window, which is found by searching up
            // the visual tree from this control.
            if (IsModalEditor)
            {
                WinEditFnModal mfge = AlbeTix.WpfVisualTreeTools.VTreeTools.FindUpVisualTree<WinEditFnModal>(this);
                mfge.Close();
            }
            else
            {
                // A docked editor needs its parent to be a DockingManagerEx. With any other
                // parent, close does nothing.
                DockingManagerEx dockingManagerEx = this.Parent as DockingManagerEx;
                if (dockingManagerEx != null)
                {
                    // A lazy query for the layout anchorables whose Content is this control. It is
                    // only evaluated when FirstOrDefault runs below.
                    var anchList = from elt in dockingManagerEx.Layout.Descendents().OfType<Xceed.Wpf.AvalonDock.Layout.LayoutAnchorable>()
                                   where elt.Content == this
                                   select elt;
                    // When the docking manager has no active content, the first anchorable holding
                    // this editor is made active. The Close call below then has a target in that
                    // case.
                    if (dockingManagerEx.ActiveContent == null)
                    {
                        var anch0 = anchList.FirstOrDefault();
                        if (anch0 != null)
                        {
                            dockingManagerEx.ActiveContent = anch0;
                        }
                    }

                    // Closes the layout's active content. The query above only affects which
                    // content is active when nothing was active before.
                    dockingManagerEx.Layout.ActiveContent.Close();
                }
            }
        }

        #endregion

        #region UCSAVE COMMAND

        public static RoutedCommand UCSaveCommand
        {
            get
            {
                return _ucSaveCommand;
            }
        }
        private void UCSaveCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Save availability comes entirely from IsSaveEnabled.
            e.CanExecute = IsSaveEnabled;
        }
        private void UCSaveCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            PerformSave();
        }

        /// <summary>
        /// Public, so save can run without the routed command. SaveFn returns whether the save
        /// succeeded, and UnsavedChangesExist is set to the opposite: true from SaveFn clears the
        /// unsaved flag, false keeps it set.
        /// </summary>
        public void PerformSave()
        {
            // Focus is recorded before SaveFn, so the main window can hand it back once the save
            // finishes.
            IInputElement lastFocusedElement = Keyboard.FocusedElement;
            UnsavedChangesExist = !SaveFn();
            this.IsEnabled = true; // Allow the user to save and edit further.

            // Restore focus back to the intended focus target
            mainWindow?.FocusOnIntendedFocusTarget(lastFocusedElement as UIElement);

            // Restore focus back to the last focused text area
            RestoreFocusToLastTextArea();
        }

        /// <summary>
        /// Restores keyboard focus back to the last focused text area
        /// </summary>
        private void RestoreFocusToLastTextArea()
        {
            // _lastFocusedTextArea holds a weak reference, so a text area that has been discarded
            // is not kept alive. When the reference was never set or its target has been
            // collected, focus falls back to functionEditor in the regular layout and to
            // avEditCurr otherwise.
            if (_lastFocusedTextArea != null && _lastFocusedTextArea.TryGetTarget(out var textArea))
            {
                textArea.Focus();
            }
            else
            {
                if (fnStyle == FnStyle.RegularFn)
                    functionEditor.TextArea.Focus();
                else
                    avEditCurr.TextArea.Focus();
            }
        }

        #endregion

    }
}
