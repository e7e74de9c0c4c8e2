/*
 * Keeps name-and-label match highlighting in step with the caret, links the compare view to the
 * main function editor, switches the layout between compare and normal styles, sets toolbar button
 * states, and routes workspace and debugger commands to the main window. When the caret moves, the
 * syntax node under it is looked up, either in FnSynLinesPrior (which ColorPriorText parses from
 * the original text) for the prior pane, or in the live synContext for the other editors. The node
 * is kept in PriorCaretSynNode, which is shared by both paths, and a text view is redrawn only
 * when that stored node changes. In compare style, caret and selection changes in the current-text
 * pane are copied into functionEditor. Each command's CanExecute and Executed handlers are bound
 * per instance in BindCommands and mostly check the main window's debugger editor before
 * delegating to the main window.
 */
#nullable enable

using System;
using System.Linq;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Text.Json;
using System.Timers;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents.DocumentStructures;
using BrideTo.Core;
using System.Windows.Media.TextFormatting;
using System.Runtime;
using System.Windows.Controls.Primitives;
using AlbeTix.Common;
using BrideTo.Base;
using BrideTo.Data;
using ICSharpCode.AvalonEdit;
using ICSharpCode.AvalonEdit.Editing;
using ICSharpCode.AvalonEdit.Highlighting;
using ICSharpCode.AvalonEdit.Rendering;
using SpreadsheetGear;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using System.Windows.Threading;
using AlbeTix.WpfVisualTreeTools;
using ICSharpCode.AvalonEdit.Document;

using DocumentLine = ICSharpCode.AvalonEdit.Document.DocumentLine;
using TextArea = ICSharpCode.AvalonEdit.Editing.TextArea;
using RectangleSelection = ICSharpCode.AvalonEdit.Editing.RectangleSelection;
using Selection = ICSharpCode.AvalonEdit.Editing.Selection;

namespace AlbeTix.APL64WpfSession
{
    /// <summary>
    /// Interaction logic for UcAplFnEditor.xaml
    /// </summary>
    public partial class UcAplFnEditor : UserControl, INotifyPropertyChanged
    {
        
        /// <summary>
        /// Caret handler for the editors. It finds the syntax node at the caret, stores it in
        /// PriorCaretSynNode when its text differs from the stored one, and redraws the affected
        /// view only then, so moving inside the same token causes no repaint. The main window also
        /// gets the event unless the prior pane of the compare view has focus.
        /// </summary>
        public void CheckMatchHiliteAndCaret_PositionChanged(object sender, EventArgs e)
        {
            // Only a Caret sender is handled; any other sender skips both the highlighting and the
            // forward to the main window.
            Caret? caret =  sender as Caret;
            // True only in Compare style while the prior (original text) pane was the most
            // recently keyboard-focused text area. In that case nodes come from the parsed
            // original text instead of the live syntax context.
            bool compare = fnStyle == FnStyle.Compare && avEditPrior.TextArea == mainWindow.MostRecentKbdFocusedTextArea;
            
            if (caret != null)
            {
                // With match highlighting turned off in the color set, the whole lookup is
                // skipped, but the forward to the main window below still runs.
                if (APLColorSet.MatchHiliteInFunctions)
                {
                    SynNode? caretSynNode = null;
                    
                    bool node_changed = false;

                    if (compare)
                    {
                        // FnSynLinesPrior is null until ColorPriorText has parsed the original
                        // text. Returning here also skips the main-window forward, which compare
                        // mode skips anyway.
                        if (FnSynLinesPrior == null)
                        {
                            return;
                        }

                        // Columns are 1-based, so Offset - (Column - 1) is the offset of the caret
                        // line's first character. For example, offset 57 at column 5 gives 53, and
                        // the line is looked up by that start offset.
                        Span<SynNode> synNodes = FnSynLinesPrior.GetLine(caret.Offset - (caret.Column - 1)).Nodes;
                        // The node at the caret is chosen from this line's nodes only.
                        caretSynNode = GetCurrentSynNode(caret, synNodes, true);
                        
                        // check for difference
                        if (PriorCaretSynNode == null && caretSynNode == null)
                        {
                            node_changed = false;
                        }
                        else if (PriorCaretSynNode == null && caretSynNode != null)
                        {
                            // when switching from Normal to Compare PriorCaretSynNode = null and not stored to Compare Fn Style and not highlighted
                            PriorCaretSynNode = caretSynNode;
                            node_changed = true;
                        }
                        else if (caretSynNode != null)
                        {
                            // Nodes are compared by Text, not by reference. Moving between two
                            // occurrences of the same name keeps the earlier node and causes no
                            // redraw. Moving onto a spot with no node (caretSynNode null) also
                            // leaves the stored node, so the last highlight stays.
                            if (PriorCaretSynNode?.Text != caretSynNode?.Text)
                            {
                                PriorCaretSynNode = caretSynNode;
                                node_changed = true;
                            }
                        }

                        if (node_changed)
                        {
                            // Only the prior pane is redrawn, since only that pane's nodes came
                            // from FnSynLinesPrior.
                            avEditPrior.TextArea.TextView.Redraw();
                        }
                    }
                    else
                    {
                        // Without FnSynRegions nothing is looked up or highlighted in the live
                        // editors.
                        if (FnSynRegions != null)
                        {
                            SynNodes? synNodes = synContext.GetSynNodes(caret.Line - 1, caret.Line - 1);
                            if (synNodes != null)
                            {
                                // CollectionsMarshal.AsSpan exposes the list's backing array
                                // without copying. The span is valid only while the list is not
                                // changed, which holds because it is used at once.
                                Span<SynNode> tempSynNodes = CollectionsMarshal.AsSpan(synNodes);
                                caretSynNode = GetCurrentSynNode(caret, tempSynNodes);

                                if (PriorCaretSynNode == null && caretSynNode == null)
                                {
                                    node_changed = false;
                                }
                                else if (PriorCaretSynNode == null && caretSynNode != null)
                                {
                                    // when switching from Normal to Compare PriorCaretSynNode = null and not stored to Compare Fn Style and not highlighted
                                    PriorCaretSynNode = caretSynNode;
                                    node_changed = true;
                                }
                                else if (caretSynNode != null)
                                {
                                    // Same rule as the compare path: a change of text replaces the
                                    // stored node, and an equal text or no node leaves it as it
                                    // is.
                                    if (PriorCaretSynNode?.Text != caretSynNode?.Text)
                                    {
                                        PriorCaretSynNode = caretSynNode;
                                        node_changed = true;
                                    }
                                }

                                if (node_changed)
                                {
                                    // In Compare style this path is reached from the current-text
                                    // pane, so that pane is redrawn; otherwise the single function
                                    // editor is redrawn.
                                    if (fnStyle == FnStyle.Compare)
                                    {
                                        avEditCurr.TextArea.TextView.Redraw();
                                    }
                                    else
                                    {
                                        functionEditor.TextArea.TextView.Redraw();
                                    }
                                }
                            }
                        }
                    }
                }
                
                // Every caret except the compare view's prior pane is passed on to the main
                // window's own caret handler.
                if (!compare)
                {
                    mainWindow.Caret_PositionChanged(sender, e);
                }
            }
        }
        
        private void InitializePriorCurChanges()
        {
            if (PriorCurChanges == null || PriorCurChanges.Count == 0)
            {
                // ??= creates the list only when it is null, so an existing empty list is reused
                // and filled.
                PriorCurChanges ??= new();
                for (int i = 0; i < APLTextEditor.LineCount; i++)
                {
                    PriorCurChanges.Add(
                        new AplCodeCompare()
                        {
                            OriginalLineNumber = i,
                            AplAEDocLineChange = AplCodeCompare.AplAEDocLineChangeType.Unchanged,
                            ModifiedLineNumber = i,
                            TxtDiffs = new(),
                            OriginalLineTextLength =
                                APLTextEditor.Document.GetLineByNumber(i + 1).Length,
                            EditedLineTextLength = 1
                        });
                }
            }
        }
        
        /// <summary>
        /// Decides which nodes take part in match highlighting. Null returns false, each of the
        /// nine listed SynType values returns true, and every other type returns false.
        /// </summary>
        private bool IsSynNodeMatchHilite(SynNode? synNode)
        {
            if (synNode == null)
            {
                return false;
            }
            if (synNode.Type == SynType.Var ||
                synNode.Type == SynType.QVar ||
                synNode.Type == SynType.DynaVar ||
                synNode.Type == SynType.StrandedFn ||
                synNode.Type == SynType.DA ||
                synNode.Type == SynType.Axis ||
                synNode.Type == SynType.Guards ||
                synNode.Type == SynType.Conditions ||
                synNode.Type == SynType.Label )
            {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// In Compare style, copies the selection made in the current-text pane into
        /// functionEditor. functionEditor is cleared first, so an empty selection in the pane also
        /// clears the copy.
        /// </summary>
        private void avEditCurr_SelectionChanged(object? sender, EventArgs e)
        {
            if (fnStyle == FnStyle.Compare)
            {
                TextArea? textAreaCurrent = sender as TextArea;
                functionEditor.TextArea.ClearSelection();
                if (!textAreaCurrent.Selection.IsEmpty)
                {
                    // Rectangular selections are rebuilt from line and column positions, because a
                    // box selection is not one offset range. Any other selection falls through to
                    // copying start and length.
                    if (textAreaCurrent.Selection.GetType() == typeof(RectangleSelection))
                    {
                        functionEditor.TextArea.Selection = new RectangleSelection(functionEditor.TextArea,
                            new TextViewPosition(textAreaCurrent.Selection.StartPosition.Line,
                                textAreaCurrent.Selection.StartPosition.Column),
                            new TextViewPosition(textAreaCurrent.Selection.EndPosition.Line,
                                textAreaCurrent.Selection.EndPosition.Column));
                    }
                    else
                    {
                        // SelectionStart and SelectionLength are TextEditor properties, so the
                        // owning editor is found by walking up the visual tree from the TextArea.
                        // The offsets are copied as-is and land on the same text only where both
                        // documents match up to that point.
                        TextEditor currentTextEditor = (sender as TextArea).FindUpVisualTree<TextEditor>();
                        functionEditor.SelectionStart = currentTextEditor.SelectionStart;
                        functionEditor.SelectionLength = currentTextEditor.SelectionLength;
                    }
                }
            }
        }
        
        /// <summary>
        /// Parses the original function text into FnSynLinesPrior. This must run before
        /// compare-mode caret highlighting can work, because that path returns early while
        /// FnSynLinesPrior is null.
        /// </summary>
        private void ColorPriorText()
        {
            FnSynLinesPrior = synContext.ParseLines(OrigFnText, true);
        }

        /// <summary>
        /// In Compare style, keeps functionEditor's caret at the same offset as the current-text
        /// pane. As with selections, this is a plain offset copy.
        /// </summary>
        private void avEditCurr_Caret_PositionChanged(object? sender, EventArgs e)
        {
            if (fnStyle == FnStyle.Compare)
            {
                functionEditor.CaretOffset = avEditCurr.CaretOffset;
            }
        }

        /// <summary>
        /// Deferred at ContextIdle, so it runs after pending work of higher dispatcher priority,
        /// such as layout and input. fnStyle is read when the action runs, not when it is queued.
        /// Row 1 holds the compare grid and row 2 the function editor: the hidden one gets zero
        /// height and the visible one takes all space with a star height.
        /// </summary>
        private void SetGridFnStyleRowHeight()
        {
            this.Dispatcher.BeginInvoke(
                DispatcherPriority.ContextIdle,
                new Action(() =>
                {
                    if (fnStyle == FnStyle.Compare)
                    {
                        gridFunctionEditor.Visibility = Visibility.Collapsed;
                        gridFnStyle.RowDefinitions[2].Height = new GridLength(0);
                        gridCompare.Visibility = Visibility.Visible;
                        gridFnStyle.RowDefinitions[1].Height = new GridLength(1, GridUnitType.Star);
                        avEditCurr.Focus();
                        // Reads CodeComparisons[0] without a count check, so at least one
                        // comparison entry must exist. A ModifiedLineNumber of -1 on the first
                        // entry puts the caret at the top.
                        if (avEditCurr.CodeComparisons[0].ModifiedLineNumber == -1)
                        {
                            avEditCurr.CaretOffset = 0;
                        }
                        else
                        {
                            // Finds the first entry marked Changed or Added; entries of any other
                            // change type are skipped. FindIndex returns -1 when none match.
                            int firstDiffCode = avEditCurr.CodeComparisons.FindIndex(x =>
                                x.AplAEDocLineChange == AplCodeCompare.AplAEDocLineChangeType.Changed
                                || x.AplAEDocLineChange == AplCodeCompare.AplAEDocLineChangeType.Added);
                            if (firstDiffCode != -1)
                            {
                                // offset at start of first diff line - this caret offset will be jumped to 
                                int myLineNo = Math.Min(avEditCurr.LineCount,
                                    (int)avEditCurr.CodeComparisons[firstDiffCode]
                                        .ModifiedLineNumber + 1);
                                avEditCurr.CaretOffset = avEditCurr.Document
                                    .GetLineByNumber(myLineNo).Offset;
                            }
                            else
                            {
                                // first diff code not found - put caret at top and set scroll to top
                                avEditCurr.CaretOffset = 0;
                            }
                        }

                        // Scrolls to the caret's line at column 1, then makes sure the caret
                        // itself is visible.
                        avEditCurr.ScrollTo(avEditCurr.Document.GetLineByOffset(avEditCurr.CaretOffset).LineNumber, 1);
                        avEditCurr.TextArea.Caret.BringCaretToView();
                    }
                    else
                    {
                        // Normal style does the reverse: the compare grid collapses, row 1 gets
                        // zero height, and the function editor gets the star row and focus.
                        gridCompare.Visibility = Visibility.Collapsed;
                        gridFnStyle.RowDefinitions[1].Height = new GridLength(0);
                        gridFunctionEditor.Visibility = Visibility.Visible;
                        gridFnStyle.RowDefinitions[2].Height = new GridLength(1, GridUnitType.Star);
                        APLTextEditor.Focus();
                        APLTextEditor.TextArea.Caret.BringCaretToView();
                    }
                }));
        }

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, not on the dispatcher
        /// thread, and that is the thread AutosaveFunction is called on. Nothing happens while
        /// mainWindow is null.
        /// </summary>
        private void EditorAutosaveTimer_Elapsed(object? sender, ElapsedEventArgs e)
        {
            if (mainWindow != null)
                mainWindow.AutosaveFunction(this);
        }

        /// <summary>
        /// Sets toolbar button states from the editor owning the most recently keyboard-focused
        /// text area. Copy and find need non-empty text, the editing buttons need a writable
        /// editor, and undo and redo follow that editor's stacks. When no text area is known, all
        /// of these are disabled.
        /// </summary>
        private void SetToolbarButtonsEnableStatus()
        {
            TextArea? textArea = mainWindow?.MostRecentKbdFocusedTextArea;
            if (textArea != null)
            {
                TextEditor textEditor = textArea.FindUpVisualTree<TextEditor>();
                bnCopy.IsEnabled = bnFind.IsEnabled = 
                                       bnFindNext.IsEnabled = bnFindPrev.IsEnabled = 
                                       textEditor.Text != "";
                bnCut.IsEnabled = bnDelete.IsEnabled = 
                                      bnToggleLocalName.IsEnabled = bnSortLocalsName.IsEnabled =
                                      bnPaste.IsEnabled = 
                                          !textEditor.IsReadOnly;
                bnRedo.IsEnabled = textEditor.CanRedo;
                bnUndo.IsEnabled = textEditor.CanUndo;
            }
            else
            {
                bnCopy.IsEnabled = bnFind.IsEnabled = 
                    bnFindNext.IsEnabled = bnFindPrev.IsEnabled = false;
                bnCut.IsEnabled = bnDelete.IsEnabled = 
                    bnToggleLocalName.IsEnabled = bnSortLocalsName.IsEnabled =
                        bnPaste.IsEnabled = false;
                bnRedo.IsEnabled = false;
                bnUndo.IsEnabled = false;
            }

            // Handled apart from the focused editor: enabled only when functionEditor's text,
            // after leading whitespace, starts with ":PUBLIC" in any letter case. For example, "
            // :public Foo" enables it and an empty document does not.
            bnInsertCpcIntellisenseScaffold.IsEnabled = functionEditor != null && functionEditor.Document.Text.TrimStart().StartsWith(":PUBLIC", StringComparison.InvariantCultureIgnoreCase);
        }

        #region My Commands region (Nov 23)
        /// <summary>
        /// Command bindings are added to this instance, so each UcAplFnEditor runs its own
        /// handlers.
        /// </summary>
        private void BindCommands()
        {
            // Each binding pairs a static RoutedCommand with this instance's CanExecute and
            // Executed handlers. A routed command raised from inside this control's element tree
            // bubbles up to these bindings.
            this.CommandBindings.Add(new CommandBinding(UcAplFnEditor.InsertIdiomCommand, InsertIdiomCommand_Executed, InsertIdiomCommand_CanExecute));
            this.CommandBindings.Add(new CommandBinding(UcAplFnEditor.IdiomsManagerCommand, IdiomsManagerCommand_Executed, IdiomsManagerCommand_CanExecute));

            this.CommandBindings.Add(new CommandBinding(UcAplFnEditor.OpenObjectNamedAtCaretCommand, OpenObjectNamedAtCaretCommand_Executed, OpenObjectNamedAtCaretCommand_CanExecute));

            this.CommandBindings.Add(new CommandBinding(UcAplFnEditor.JumpToCommand, JumpToCommand_Executed, JumpToCommand_CanExecute));
            this.CommandBindings.Add(new CommandBinding(UcAplFnEditor.StepToNextLineCommand, StepToNextLineCommand_Executed, StepToNextLineCommand_CanExecute));
            this.CommandBindings.Add(new CommandBinding(UcAplFnEditor.StepToNextStatementCommand, StepToNextStatementCommand_Executed, StepToNextStatementCommand_CanExecute));
            this.CommandBindings.Add(new CommandBinding(UcAplFnEditor.StepOverByPrimitiveCommand, StepOverByPrimitiveCommand_Executed, StepOverByPrimitiveCommand_CanExecute));
            this.CommandBindings.Add(new CommandBinding(UcAplFnEditor.RunResumeCommand, RunResumeCommand_Executed, RunResumeCommand_CanExecute));
            this.CommandBindings.Add(new CommandBinding(UcAplFnEditor.RunWithEventStopsSuppressedCommand, RunWithEventStopsSuppressedCommand_Executed, RunWithEventStopsSuppressedCommand_CanExecute));
            this.CommandBindings.Add(new CommandBinding(UcAplFnEditor.RunWithEventStopsSuppressedCommand, RunWithEventStopsSuppressedCommand_Executed, RunWithEventStopsSuppressedCommand_CanExecute));
            this.CommandBindings.Add(new CommandBinding(UcAplFnEditor.SetNextLineCommand, SetNextLineCommand_Executed, SetNextLineCommand_CanExecute));
            this.CommandBindings.Add(new CommandBinding(UcAplFnEditor.StepIntoFunctionCommand, StepIntoFunctionCommand_Executed, StepIntoFunctionCommand_CanExecute));
            this.CommandBindings.Add(new CommandBinding(UcAplFnEditor.StepOutOfFunctionCommand, StepOutOfFunctionCommand_Executed, StepOutOfFunctionCommand_CanExecute));
            this.CommandBindings.Add(new CommandBinding(UcAplFnEditor.StepIntoByPrimitiveCommand, StepIntoByPrimitiveCommand_Executed, StepIntoByPrimitiveCommand_CanExecute));
            this.CommandBindings.Add(new CommandBinding(UcAplFnEditor.CopyPendingCodeToAPLCommand, CopyPendingCodeToAPLCommand_Executed, CopyPendingCodeToAPLCommand_CanExecute));
            this.CommandBindings.Add(new CommandBinding(UcAplFnEditor.EditPendingFunctionCommand, EditPendingFunctionCommand_Executed, EditPendingFunctionCommand_CanExecute));
            this.CommandBindings.Add(new CommandBinding(UcAplFnEditor.DownOneSILevelCommand, DownOneSILevelCommand_Executed, DownOneSILevelCommand_CanExecute));
            this.CommandBindings.Add(new CommandBinding(UcAplFnEditor.UpOneSILevelCommand, UpOneSILevelCommand_Executed, UpOneSILevelCommand_CanExecute));
            this.CommandBindings.Add(new CommandBinding(UcAplFnEditor.TopSILevelCommand, TopSILevelCommand_Executed, TopSILevelCommand_CanExecute));
            this.CommandBindings.Add(new CommandBinding(UcAplFnEditor.BottomSILevelCommand, BottomSILevelCommand_Executed, BottomSILevelCommand_CanExecute));
        }
        
        /// <summary>
        /// The command object is static and shared by every editor instance, while the handlers
        /// below run per instance.
        /// </summary>
        public static RoutedCommand LoadWSCommand { get => _loadWSCommand; }
        
        
        private void LoadWSCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        
        /// <summary>
        /// Keyboard focus is captured before the main window runs the load and handed back
        /// afterwards. If the focused element is not a UIElement, the cast gives null. The first
        /// string is a prefix for the failure message and the second names the action.
        /// </summary>
        private void LoadWSCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            string catchMsgPartial = "Function Editor > Load WS failed: ";
            string loadCopySaveAction = "Load";

            var previousFocusTarget = Keyboard.FocusedElement; 
            mainWindow?.LoadWSCommandExec(catchMsgPartial, loadCopySaveAction);
            mainWindow?.FocusOnIntendedFocusTarget(previousFocusTarget as UIElement);
            
        }

        
        public static RoutedCommand CopyWSCommand { get => _copyWSCommand; }
        
        
        private void CopyWSCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        
        /// <summary>
        /// Same pattern as the load command: focus is captured, the main window copies the
        /// workspace, and focus is handed back.
        /// </summary>
        private void CopyWSCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            string catchMsgPartial = "Function Editor > Copy WS failed: ";
            string loadCopySaveAction = "Copy";
            
            var previousFocusTarget = Keyboard.FocusedElement; 
            mainWindow?.CopyWSCommandExec(catchMsgPartial, loadCopySaveAction);
            mainWindow?.FocusOnIntendedFocusTarget(previousFocusTarget as UIElement);
            
        }
        
        
        public static RoutedCommand SaveWSCommand { get => _saveWSCommand; }
        
        
        private void SaveWSCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        
        /// <summary>
        /// Same pattern for saving: the main window receives the message prefix and the "Save"
        /// action name, and focus is handed back.
        /// </summary>
        private void SaveWSCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            string catchMsgPartial = "Function Editor > Save WS failed: ";
            string loadCopySaveAction = "Save";
            
            var previousFocusTarget = Keyboard.FocusedElement; 
            mainWindow?.SaveWSCommandExec(catchMsgPartial, loadCopySaveAction);
            mainWindow?.FocusOnIntendedFocusTarget(previousFocusTarget as UIElement);
            
        }

        
        public static RoutedCommand RunResumeCommand { get => _runResumeCommand; }
        
        
        /// <summary>
        /// The debugger commands are enabled only while the main window's debugger editor holds
        /// text. If mainWindow is null, the lifted comparison of null with 0 is false, so the
        /// command is disabled.
        /// </summary>
        private void RunResumeCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = mainWindow?.DebuggerFn.APLTextEditor.Document.TextLength > 0;
        }
        
        private void RunResumeCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            mainWindow?.ExecuteRunResumeCommand();
        }

        
        public static RoutedCommand RunWithEventStopsSuppressedCommand { get => _runWithEventStopsSuppressedCommand; }
        
        
        private void RunWithEventStopsSuppressedCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = mainWindow?.DebuggerFn.APLTextEditor.Document.TextLength > 0;
        }
        
        /// <summary>
        /// A failure is rethrown as a new Exception carrying the shortcut label and the caught
        /// exception's message. The caught exception is not attached as an inner exception.
        /// </summary>
        private void RunWithEventStopsSuppressedCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                mainWindow?.ExecuteEventStopsCommand();
            }
            catch (Exception ex)
            {
                throw new Exception($"Run Resume Event Stops Suppressed - Shift+F5 failed: \r\n{ex.Message} ");
            }
        }
        
        
        public static RoutedCommand SetNextLineCommand { get => _setNextLineCommand; }
        
        
        private void SetNextLineCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = mainWindow?.DebuggerFn.APLTextEditor.Document.TextLength > 0;
        }
        
        /// <summary>
        /// Executing this command only calls the main window's OnApl_OnBell.
        /// </summary>
        private void SetNextLineCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            mainWindow?.OnApl_OnBell();
        }
        
        
        public static RoutedCommand StepToNextStatementCommand { get => _stepToNextStatementCommand; }
        
        
        private void StepToNextStatementCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = mainWindow?.DebuggerFn.APLTextEditor.Document.TextLength > 0;
        }
        
        /// <summary>
        /// Delegates the step to the main window and rethrows any failure with the F10 label and
        /// the original message.
        /// </summary>
        private void StepToNextStatementCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                mainWindow?.ExecuteStepToNextStatementCommand();
            }
            catch (Exception ex)
            {
                throw new Exception($"Step to Next Statement - F10 failed: \r\n{ex.Message} ");
            }
        }
        
        
        public static RoutedCommand StepToNextLineCommand { get => _stepToNextLineCommand; }
        
        
        private void StepToNextLineCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = mainWindow?.DebuggerFn.APLTextEditor.Document.TextLength > 0;
        }
        
        /// <summary>
        /// The same text-length test as CanExecute is repeated here, so nothing runs when the
        /// debugger editor is empty.
        /// </summary>
        private void StepToNextLineCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                if (mainWindow?.DebuggerFn.APLTextEditor.Document.TextLength > 0)
                {
                    mainWindow?.ExecuteStepToNextLineCommand();
                }
            }
            catch (Exception ex)
            {
                throw new Exception($"Step to Next Line - Shift + F10 failed: \r\n{ex.Message} ");
            }
        }
        
            
            
        public static RoutedCommand StepOverByPrimitiveCommand { get => _stepOverByPrimitiveCommand; }
        
        
        /// <summary>
        /// Unlike the other debugger commands, enablement here is decided by the main window's own
        /// check.
        /// </summary>
        private void StepOverByPrimitiveCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = (mainWindow?.CanExecuteStepOverByPrimitiveCommand()).Value;
        }
        
        private void StepOverByPrimitiveCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                mainWindow?.ExecuteStepOverByPrimitiveCommand();
            }
            catch (Exception ex)
            {
                throw new Exception($"Step over by primitive - Ctrl+F10 failed: \r\n{ex.Message} ");
            }
        }
            
            
            
            
        public static RoutedCommand StepIntoFunctionCommand { get => _stepIntoFunctionCommand; }
        
        
        private void StepIntoFunctionCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = mainWindow?.DebuggerFn.APLTextEditor.Document.TextLength > 0;
        }
        
        /// <summary>
        /// Repeats the empty-editor test before stepping into the function, then wraps any failure
        /// with the F11 label.
        /// </summary>
        private void StepIntoFunctionCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                if (mainWindow?.DebuggerFn.APLTextEditor.Document.TextLength > 0)
                {
                    mainWindow?.ExecuteStepIntoFunctionCommand();
                }
            }
            catch (Exception ex)
            {
                throw new Exception($"Step INTO function - F11 failed: \r\n{ex.Message} ");
            }
        }
        
            
            
            
        public static RoutedCommand StepOutOfFunctionCommand { get => _stepOutOfFunctionCommand; }
        
        
        /// <summary>
        /// The main window's handler sets e.CanExecute itself. If mainWindow is null, CanExecute
        /// keeps its default of false.
        /// </summary>
        private void StepOutOfFunctionCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            mainWindow?.StepOutOfFunctionCommand_CanExecute(sender, e);
        }
        
        /// <summary>
        /// The routed sender and args are passed through unchanged to the main window, and any
        /// failure is rethrown with its message.
        /// </summary>
        private void StepOutOfFunctionCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                mainWindow?.ExecuteStepOutOfFunctionCommand(sender, e);
            }
            catch (Exception ex)
            {
                throw new Exception($"Step OUT of function - F11 failed: \r\n{ex.Message} ");
            }
        }
            
            
            
        public static RoutedCommand StepIntoByPrimitiveCommand { get => _stepIntoByPrimitiveCommand; }
        
        
        private void StepIntoByPrimitiveCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = mainWindow?.DebuggerFn.APLTextEditor.Document.TextLength > 0;
        }
        
        private void StepIntoByPrimitiveCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
        }
            
            
            
        public static RoutedCommand CopyPendingCodeToAPLCommand { get => _copyPendingCodeToAPLCommand; }
        
        
        private void CopyPendingCodeToAPLCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = mainWindow?.DebuggerFn.APLTextEditor.Document.TextLength > 0;
        }
        
        /// <summary>
        /// When the debugger has a state-indicator entry (SIL), the text of this editor's caret
        /// line is sent to the APL session, and an empty line sends nothing. Without an SIL the
        /// bell sounds instead.
        /// </summary>
        private void CopyPendingCodeToAPLCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (mainWindow?.DebuggerFn.SIL != null)
            {
                // DocumentLine.Offset and Length exclude the line delimiter, so the text read
                // below is the line's content without its newline.
                var line = APLTextEditor.Document.GetLineByOffset(APLTextEditor.CaretOffset);
                int offset = line.Offset;
                string lineContent = APLTextEditor.TextArea.Document.GetText(offset, line.Length);

                if (!string.IsNullOrEmpty(lineContent))
                {
                    mainWindow?.CopyPendingCodeToAPL(lineContent);
                }
            }
            else
            {
                mainWindow?.OnApl_OnBell();
            }
        }
        
            
            
        public static RoutedCommand EditPendingFunctionCommand { get => _editPendingFunctionCommand; }
        
        
        private void EditPendingFunctionCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = mainWindow?.DebuggerFn.APLTextEditor.Document.TextLength > 0;
        }
        
        /// <summary>
        /// Opens the function named by the debugger's SIL code entry as a function edit, after
        /// trimming the name. An empty name does nothing, and no SIL sounds the bell.
        /// </summary>
        private void EditPendingFunctionCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (mainWindow?.DebuggerFn.SIL != null)
            {
                string? pendingFunctionName = mainWindow?.DebuggerFn.SIL.Code.Name.Trim();
                if (!string.IsNullOrEmpty(pendingFunctionName))
                {
                    {
                        mainWindow?.OpenObject(pendingFunctionName, SessionEditTypes.Function);
                    }
                    
                }
            }
            else
            {
                mainWindow?.OnApl_OnBell();
            }
        }
        
            
            
        public static RoutedCommand TopSILevelCommand { get => _topSILevelCommand; }
        
        
        private void TopSILevelCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = mainWindow?.DebuggerFn.APLTextEditor.Document.TextLength > 0;
        }
        
        /// <summary>
        /// State-indicator navigation, like the up, down and bottom commands, is carried out
        /// entirely by the main window. It is enabled under the same debugger-text test.
        /// </summary>
        private void TopSILevelCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            mainWindow?.ExecuteTopSILevelCommand();
        }
        
        
        public static RoutedCommand UpOneSILevelCommand { get => _upOneSILevelCommand; }
        
        
        private void UpOneSILevelCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = mainWindow?.DebuggerFn.APLTextEditor.Document.TextLength > 0;
        }
        
        /// <summary>
        /// Moves up one state-indicator level through the main window, enabled under the same
        /// debugger-text test.
        /// </summary>
        private void UpOneSILevelCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            mainWindow?.ExecuteUpOneSILevelCommand();
        }
        
        
        public static RoutedCommand DownOneSILevelCommand { get => _downOneSILevelCommand; }
        
        
        private void DownOneSILevelCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = mainWindow?.DebuggerFn.APLTextEditor.Document.TextLength > 0;
        }
        
        /// <summary>
        /// Moves down one state-indicator level through the main window, enabled under the same
        /// debugger-text test.
        /// </summary>
        private void DownOneSILevelCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            mainWindow?.ExecuteDownOneSILevelCommand();
        }

        
        /// <summary>
        /// Static accessor like the others. It is bound in BindCommands to this instance's
        /// BottomSILevel handlers.
        /// </summary>
        public static RoutedCommand BottomSILevelCommand { get => _bottomSILevelCommand; }
        
        #endregion
    }
}
