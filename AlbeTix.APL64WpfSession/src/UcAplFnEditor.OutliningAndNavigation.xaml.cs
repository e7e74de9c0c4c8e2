/*
 * Handles the function editor's routed commands for folding, control-structure keyword navigation,
 * sorting and toggling locals, and adding an Intellisense scaffold, plus caret, focus and
 * breakpoint-margin events. Commands act on functionEditor when fnStyle is OriginalMultiEditor and
 * on avEditCurr otherwise, but folding and the scaffold always work on functionEditor. Most
 * Executed handlers save the keyboard-focused element first and pass it to
 * mainWindow.FocusOnIntendedFocusTarget last, so running a command does not leave focus somewhere
 * else. Fold changes are copied into the Folded flag in aplFnInfo.FnLinesInfo.
 * SetMultiKeyAvalonEditCommands replaces the editors' own AvalonEdit command bindings with this
 * control's handlers.
 */
#pragma warning disable CS8618, CS8602, CS8603, CS0419
using AplEditorStyle = AlbeTix.APL64WpfSession.UcAplFnEditor.FnStyle;

namespace AlbeTix.APL64WpfSession
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.IO.Compression;
    using System.IO.IsolatedStorage;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Runtime.Serialization.Json;
    using System.Runtime.Versioning;
    using System.Security.Cryptography;
    using System.Text;
    using System.Text.Json;
    using System.Timers;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Documents;
    using System.Windows.Forms;
    using System.Windows.Input;
    using ICSharpCode.AvalonEdit;
    using ICSharpCode.AvalonEdit.Document;
    using ICSharpCode.AvalonEdit.Editing;
    using ICSharpCode.AvalonEdit.Folding;
    using ICSharpCode.AvalonEdit.Highlighting;
    using static ICSharpCode.AvalonEdit.AvalonEditCommands;
    using WpfMessageBox = System.Windows.MessageBox;
    using Core = BrideTo.Core;
    using Data = BrideTo.Data;

    /// <summary>
    /// Interaction logic for UcAplFnEditor.xaml
    /// </summary>
    public partial class UcAplFnEditor : System.Windows.Controls.UserControl, INotifyPropertyChanged
    {
        #region outlining
        /// <summary>
        /// Collapses the innermost folding that contains the caret. UpdateCurrentFoldingSection
        /// also records the new state in that line's flags and moves the caret to the start of the
        /// fold.
        /// </summary>
        private void OutliningCollapseCurrentRegionCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // The element captured here may be a different control from the editor, so focus is
            // handed back to it after the fold changes.
            var PrevFocused = System.Windows.Input.Keyboard.FocusedElement;

            UpdateCurrentFoldingSection(FoldingSectionTargetStates.folded);

            mainWindow?.FocusOnIntendedFocusTarget(PrevFocused as UIElement);
        }

        /// <summary>
        /// Exposes the shared routed command so that SetMultiKeyAvalonEditCommands can bind it in
        /// place of AvalonEdit's expand-all command.
        /// </summary>
        public static RoutedCommand OutliningExpandAllRegionCommand { get { return _OutliningExpandAllRegionCommand; } }

        /// <summary>
        /// Enabled only when HasRegion reports a region. The same test enables every outlining and
        /// control-structure navigation command in this class.
        /// </summary>
        private void OutliningExpandAllRegionCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = HasRegion();
        }


        private void OutliningExpandAllRegionCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            var PrevFocused = System.Windows.Input.Keyboard.FocusedElement;

            // Unfolds every folding and clears the Folded flag on the function line where each
            // folding starts, so the stored per-line state matches the editor again.
            foreach (var fs in foldingManager.AllFoldings)
            {
                fs.IsFolded = false;
                // Subtracting avalonEditLineNumberBias from AvalonEdit's line number turns the
                // fold's start line into an index into FnLinesInfo.
                var ln = functionEditor.Document.GetLineByOffset(fs.StartOffset).LineNumber - avalonEditLineNumberBias;

                // Only the Folded bit is cleared, and only when it is set. The line's other flags
                // are left as they are.
                if (aplFnInfo.FnLinesInfo[ln].Flags.HasFlag(Core.FnStmtFlags.Folded))
                {
                    aplFnInfo.FnLinesInfo[ln].Flags &= ~(Core.FnStmtFlags.Folded);
                }
            }

            // The foldings are rebuilt from FnSynRegions after all of them are unfolded. The view
            // then scrolls to the caret's line, because expanding regions above the caret can push
            // that line out of view.
            UpdateOutlining();
            var flcur = functionEditor.Document.GetLineByOffset(functionEditor.CaretOffset);
            functionEditor.ScrollToLine(flcur.LineNumber);

            mainWindow?.FocusOnIntendedFocusTarget(PrevFocused as UIElement);
        }

        public static RoutedCommand OutliningExpandCurrentRegionCommand { get { return _OutliningExpandCurrentRegionCommand; } }

        private void OutliningExpandCurrentRegionCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = HasRegion();
        }


        private void OutliningExpandCurrentRegionCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            var PrevFocused = System.Windows.Input.Keyboard.FocusedElement;

            // Unfolds only the innermost folding around the caret, leaving the others as they are.
            UpdateCurrentFoldingSection(FoldingSectionTargetStates.expanded);

            mainWindow?.FocusOnIntendedFocusTarget(PrevFocused as UIElement);
        }
        #endregion outlining

        #region control structures
        /// <summary>
        /// Asks synContext.NavKeyword for the offset of the target keyword, searching te's text
        /// from te's caret. The caret is then moved there and the line is scrolled into view. The
        /// offset is applied to functionEditor or avEditCurr according to fnStyle, and each caller
        /// here passes the editor that fnStyle selects, so both are the same editor.
        /// </summary>
        public void SetCaretOffetControlStructureKeyword(TextEditor te, Core.NavKeywordOp nko)
        {
            var offset = synContext.NavKeyword(keyword: nko, text: te.Text, startOffset: te.CaretOffset);

            if (offset < 0)        // at beginning or end of a control structure - this should never fail
            {
                // A negative offset leaves the caret where it is and only plays the system beep.
                System.Media.SystemSounds.Beep.Play();
                return;
            }

            // The line number is read back after the caret is set, so the scroll uses the line the
            // caret actually landed on.
            if (fnStyle == AplEditorStyle.OriginalMultiEditor)
            {
                functionEditor.CaretOffset = offset;
                var nextLine0 = functionEditor.Document.GetLineByOffset(functionEditor.CaretOffset).LineNumber;
                functionEditor.ScrollToLine(nextLine0);
            }
            else
            {
                avEditCurr.CaretOffset = offset;
                var nextLine1 = avEditCurr.Document.GetLineByOffset(avEditCurr.CaretOffset).LineNumber;
                avEditCurr.ScrollToLine(nextLine1);
            }
        }

        /// <summary>
        /// Each navigation command below differs only in the NavKeywordOp passed to
        /// SetCaretOffetControlStructureKeyword.
        /// </summary>
        public static RoutedCommand ControlStructureTopKeywordCurrentCommand { get { return _ControlStructureTopKeywordCurrentCommand; } }

        private void ControlStructureTopKeywordCurrentCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = HasRegion();
        }


        /// <summary>
        /// Moves to the opening keyword of the control structure around the caret, using
        /// NavKeywordOp.TopCurr.
        /// </summary>
        private void ControlStructureTopKeywordCurrentCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            var PrevFocused = System.Windows.Input.Keyboard.FocusedElement;

            if (fnStyle == AplEditorStyle.OriginalMultiEditor)
            {
                SetCaretOffetControlStructureKeyword(functionEditor, Core.NavKeywordOp.TopCurr);
            }
            else
            {
                SetCaretOffetControlStructureKeyword(avEditCurr, Core.NavKeywordOp.TopCurr);
            }

            mainWindow?.FocusOnIntendedFocusTarget(PrevFocused as UIElement);
        }
        #endregion control structures

        public static RoutedCommand GoToSessionCommandLineCommand { get { return _GoToSessionCommandLineCommand; } }

        private void GoToSessionCommandLineCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Always enabled, so that switching to the session line works even when the function
            // has no regions.
            e.CanExecute = true;
        }

        private void GoToSessionCommandLineCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                // Any exception from FnEditor_CtrlT is thrown again as a plain Exception. It
                // carries only the original message with the command name in front, and focus is
                // not restored here.
                mainWindow?.FnEditor_CtrlT();
            }
            catch (Exception ee)
            {
                throw new Exception($"GoToSessionCommandLineCommand failed: {ee.Message}");
            }
        }

        public static RoutedCommand ControlStructureBottomKeywordCurrentCommand { get { return _ControlStructureBottomKeywordCurrentCommand; } }

        private void ControlStructureBottomKeywordCurrentCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = HasRegion();
        }

        /// <summary>
        /// Moves to the closing keyword of the current control structure, using
        /// NavKeywordOp.BottomCurr.
        /// </summary>
        private void ControlStructureBottomKeywordCurrentCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            var PrevFocused = System.Windows.Input.Keyboard.FocusedElement;

            if (fnStyle == AplEditorStyle.OriginalMultiEditor)
            {
                SetCaretOffetControlStructureKeyword(functionEditor, Core.NavKeywordOp.BottomCurr);
            }
            else
            {
                SetCaretOffetControlStructureKeyword(avEditCurr, Core.NavKeywordOp.BottomCurr);
            }

            mainWindow?.FocusOnIntendedFocusTarget(PrevFocused as UIElement);
        }

        public static RoutedCommand ControlStructureNextKeywordCurrentCommand { get { return _ControlStructureNextKeywordCurrentCommand; } }

        private void ControlStructureNextKeywordCurrentCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = HasRegion();
        }

        /// <summary>
        /// Steps forward to the next keyword of the same control structure, using
        /// NavKeywordOp.NextCurr.
        /// </summary>
        private void ControlStructureNextKeywordCurrentCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            var PrevFocused = System.Windows.Input.Keyboard.FocusedElement;

            SetCaretOffetControlStructureKeyword(fnStyle == AplEditorStyle.OriginalMultiEditor ? functionEditor : avEditCurr, Core.NavKeywordOp.NextCurr);

            mainWindow?.FocusOnIntendedFocusTarget(PrevFocused as UIElement);
        }

        public static RoutedCommand ControlStructurePreviousKeywordCurrentCommand { get { return _ControlStructurePreviousKeywordCurrentCommand; } }

        private void ControlStructurePreviousKeywordCurrentCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = HasRegion();
        }

        /// <summary>
        /// Steps back to the previous keyword of the same control structure, using
        /// NavKeywordOp.PrevCurr.
        /// </summary>
        private void ControlStructurePreviousKeywordCurrentCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            var PrevFocused = System.Windows.Input.Keyboard.FocusedElement;

            SetCaretOffetControlStructureKeyword(fnStyle == AplEditorStyle.OriginalMultiEditor ? functionEditor : avEditCurr, Core.NavKeywordOp.PrevCurr);

            mainWindow?.FocusOnIntendedFocusTarget(PrevFocused as UIElement);
        }

        public static RoutedCommand ControlStructureUpToPreviousCommand { get { return _ControlStructureUpToPreviousCommand; } }

        private void ControlStructureUpToPreviousCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = HasRegion();
        }

        /// <summary>
        /// Uses NavKeywordOp.UpNext. What counts as the target is decided entirely by
        /// synContext.NavKeyword.
        /// </summary>
        private void ControlStructureUpToPreviousCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            var PrevFocused = System.Windows.Input.Keyboard.FocusedElement;

            SetCaretOffetControlStructureKeyword(fnStyle == AplEditorStyle.OriginalMultiEditor ? functionEditor : avEditCurr, Core.NavKeywordOp.UpNext);

            mainWindow?.FocusOnIntendedFocusTarget(PrevFocused as UIElement);
        }

        public static RoutedCommand ControlStructureDownToNextCommand { get { return _ControlStructureDownToNextCommand; } }

        private void ControlStructureDownToNextCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = HasRegion();
        }

        /// <summary>
        /// Uses NavKeywordOp.DownNext, the counterpart of the up command above.
        /// </summary>
        private void ControlStructureDownToNextCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            var PrevFocused = System.Windows.Input.Keyboard.FocusedElement;

            SetCaretOffetControlStructureKeyword(fnStyle == AplEditorStyle.OriginalMultiEditor ? functionEditor : avEditCurr, Core.NavKeywordOp.DownNext);

            mainWindow?.FocusOnIntendedFocusTarget(PrevFocused as UIElement);
        }

        public static RoutedCommand SortLocalsCommand { get { return _SortLocalsCommand; } }

        private void SortLocalsCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // If mainWindow is null, the left side is null, the comparison with
            // typeof(UcAplFnEditor) is false, and the command is disabled.
            e.CanExecute = mainWindow?.mostRecentUserControlContainingTextEditorWithKbdFocus.GetType() == typeof(UcAplFnEditor);
        }

        private void SortLocalsCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // SortLocals receives the editor that fnStyle selects. A null result skips both the
            // status-bar update and the focus restore.
            string msg = mainWindow?.SortLocals(fnStyle == AplEditorStyle.OriginalMultiEditor ? functionEditor : avEditCurr);

            if (!(msg is null))
            {
                var PrevFocused = Keyboard.FocusedElement;

                // The message is shown after the function name and a colon. For a function named
                // Foo the status bar reads "Foo: " followed by the message.
                if (mainWindow is not null) aplStatusBarInfo.EditorInfo = aplFnInfo.FnName + ": " + msg;

                mainWindow?.FocusOnIntendedFocusTarget(PrevFocused as UIElement);
            }
        }

        public static RoutedCommand ToggleLocalCommand { get { return _ToggleLocalCommand; } }

        private void ToggleLocalCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void ToggleLocalCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            var PrevFocused = Keyboard.FocusedElement;

            // The same editor choice as the navigation commands. Toggling always works from the
            // caret position of that editor.
            var te = fnStyle == AplEditorStyle.OriginalMultiEditor ? functionEditor : avEditCurr;
            var offset = te.CaretOffset;
            var loc = te.Document.GetLocation(offset);

            if (!loc.IsEmpty)
            {
                (int i, string txt, int caretOffset, string msg) = OnApl.ToggleLocal(te.Text, loc.Line - 1, loc.Column - 1);
                // A non-negative i is the 0-based index of the line to replace with txt, so i + 1
                // gives AvalonEdit's line number. A negative i rings the bell and leaves the text
                // unchanged.
                if (i >= 0)
                {
                    DocumentLine line = te.Document.GetLineByNumber(i + 1);
                    te.Document.Replace(line.Offset, line.Length, txt);

                    // caretOffset is relative to the start of the replaced line. A negative value
                    // leaves the caret as it is, and Math.Max keeps the absolute offset from going
                    // below zero.
                    if (caretOffset >= 0) te.CaretOffset = Math.Max(0, line.Offset + caretOffset);
                }
                else
                {
                    mainWindow?.OnApl_OnBell(1);
                }
                // The message is shown whether or not a line was replaced, so a bell can come with
                // an explanation in the status bar.
                if (msg is not null)
                {
                    aplStatusBarInfo.EditorInfo = aplFnInfo.FnName + ": " + msg;
                }

            }

            mainWindow?.FocusOnIntendedFocusTarget(PrevFocused as UIElement);
        }

        public static RoutedCommand InsertCpcIntellisenseScaffoldCommand { get { return _InsertCpcIntellisenseScaffoldCommand; } }

        private void InsertCpcIntellisenseScaffoldCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void InsertCpcIntellisenseScaffoldCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            var PrevFocused = System.Windows.Input.Keyboard.FocusedElement;

            // Intellisense scaffolds are currently supported only in the original multi-line editor, so we'll use it here
            try
            {
                // The first line's text is what the New request later builds the scaffold from. It
                // is also where the scaffold is inserted after.
                var l0 = functionEditor.Document.GetLineByOffset(0);
                string fnline0Text = functionEditor.Document.GetText(l0.Offset, l0.Length);

                if (String.IsNullOrWhiteSpace(fnline0Text))
                {
                    WpfMessageBox.Show("Intellisense Scaffold cannot be added to this function text", $"{ProductName}: Add Intellisense Scaffold", MessageBoxButton.OK, MessageBoxImage.Warning);
                }

                // The text is split on CRLF only and turned into a character matrix for
                // Quad.CPCIS. A Get request that returns one or more rows means the text already
                // holds a scaffold.
                var fnStrings = functionEditor.Document.Text.Split("\r\n");

                Data.Aval fnAval = Data.Aval.MakeCharMat(fnStrings, true);
                Data.Aval getArg = Core.Quad.CPCIS(apl, Data.Aval.MakeChars("Get", true), fnAval);

                // Yes is the starting value, so text without a scaffold goes straight to
                // insertion. When a scaffold exists, the user's answer decides, and the dialog's
                // default button is No.
                MessageBoxResult mbResult = MessageBoxResult.Yes;

                if (getArg.Shape[0] > 0)
                {
                    var msg = new StringBuilder();
                    msg.AppendLine("This function text already contains an Intellisense scaffold");
                    msg.AppendLine();
                    msg.AppendLine("Replace the existing scaffold with a new scaffold?");

                    mbResult = WpfMessageBox.Show(msg.ToString(), $"{ProductName}: Add Intellisense Scaffold", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);

                    if (mbResult == MessageBoxResult.Yes)
                    {
                        // Remove returns the function text without its scaffold. After the
                        // document text is replaced, the first line is fetched again, because the
                        // earlier DocumentLine belonged to the text that was just replaced.
                        var fnStringsNoCpc = Core.Prim.EnString(apl, Core.Quad.CPCIS(apl, Data.Aval.MakeChars("Remove", true), fnAval)).StringValues;
                        functionEditor.Document.Text = String.Join("\r\n", fnStringsNoCpc);

                        l0 = functionEditor.Document.GetLineByOffset(0);
                        fnline0Text = functionEditor.Document.GetText(l0.Offset, l0.Length);
                    }
                }

                if (mbResult == MessageBoxResult.Yes)
                {
                    // New builds the scaffold from the first line's text. The result is joined
                    // with CRLF, its final two characters are dropped, and it is inserted right
                    // after the first line with a CRLF in front. A blank result inserts nothing.
                    Data.Aval namedArg = new Data.Aval(fnline0Text);
                    var ss = String.Join("\r\n", Core.Prim.EnString(apl, Core.Quad.CPCIS(apl, Data.Aval.MakeChars("New", true), namedArg)).StringValues);

                    if (!String.IsNullOrWhiteSpace(ss))
                    {
                        functionEditor.Document.Insert(l0.EndOffset, "\r\n" + ss.Substring(0, ss.Length - 2));
                    }
                }

            }
            catch
            {
                // Any exception from the CPCIS calls or the edits ends in this same warning box.
                // Focus is still handed back afterwards.
                WpfMessageBox.Show("Intellisense Scaffold cannot be added to this function text", $"{ProductName}: Add Intellisense Scaffold", MessageBoxButton.OK, MessageBoxImage.Warning);
            }

            mainWindow?.FocusOnIntendedFocusTarget(PrevFocused as UIElement);
        }

        private void UpdateOutlining()
        {
            // Always rebuilds the foldings of functionEditor's document from FnSynRegions,
            // whatever fnStyle is.
            foldingStrategy.UpdateFoldings(foldingManager, FnSynRegions, functionEditor.Document, true);
        }

        private FoldingSection GetCurrentFoldingSection()
        {
            // Finds the innermost folding that contains the caret. For example, with the caret at
            // 50 and foldings spanning 10–200 and 40–80, the 40–80 folding, length 40, is
            // returned.
            FoldingSection retFs = null;
            var currOffset = APLTextEditor.CaretOffset;
            // Both ends are inclusive, so a caret sitting exactly on a fold's start or end offset
            // counts as inside that fold.
            List<FoldingSection> fss = foldingManager.AllFoldings.Where(fs => fs.StartOffset <= currOffset && !(currOffset > fs.EndOffset)).ToList();

            if (fss.Count > 0)
            {
                retFs = fss[0];
                foreach (var fs in fss)
                {
                    // The comparison is strict, so when two foldings have the same length, the one
                    // met first in AllFoldings is kept.
                    if (fs.Length < retFs.Length)
                        retFs = fs;
                }
            }

            // Returns null when no folding contains the caret.
            return retFs;
        }

        private void UpdateCurrentFnLinesInfoFlags(FoldingSection cfs, int linenumber)
        {
            // linenumber must already be an index into FnLinesInfo, that is, AvalonEdit's line
            // number minus avalonEditLineNumberBias. The Folded bit is set or cleared to match
            // cfs.IsFolded.
            if (cfs.IsFolded)
            {
                if (!aplFnInfo.FnLinesInfo[linenumber].Flags.HasFlag(Core.FnStmtFlags.Folded))
                {
                    aplFnInfo.FnLinesInfo[linenumber].Flags |= Core.FnStmtFlags.Folded;
                }
            }
            else
            {
                if (aplFnInfo.FnLinesInfo[linenumber].Flags.HasFlag(Core.FnStmtFlags.Folded))
                {
                    aplFnInfo.FnLinesInfo[linenumber].Flags &= ~(Core.FnStmtFlags.Folded);
                }
            }
        }

        private void UpdateCurrentFoldingSection(FoldingSectionTargetStates newState)
        {
            FoldingSection fs = GetCurrentFoldingSection();           // because CanExecute is set based on HasRegion(), fs shouldn't be null

            var fsLineNumber = 0;

            if (fs is not null)
            {
                // The fold's line index is taken before the outlining is rebuilt, from the offset
                // of the section found above.
                fsLineNumber = functionEditor.Document.GetLineByOffset(fs.StartOffset).LineNumber - avalonEditLineNumberBias;

                // toggled flips the fold, while expanded and folded force one state and change
                // nothing if the fold is already in it. Every case then rebuilds the outlining and
                // stores the state.
                switch (newState)
                {
                    case FoldingSectionTargetStates.toggled:
                        fs.IsFolded = !fs.IsFolded;
                        break;
                    case FoldingSectionTargetStates.expanded:
                        if (fs.IsFolded) fs.IsFolded = false;
                        break;
                    case FoldingSectionTargetStates.folded:
                        if (!fs.IsFolded) fs.IsFolded = true;
                        break;
                }

                UpdateOutlining();
                UpdateCurrentFnLinesInfoFlags(fs, fsLineNumber);

                // The caret moves to the fold's start offset, which stays on the visible first
                // line when the section is collapsed. The view then scrolls to that line.
                functionEditor.CaretOffset = fs.StartOffset;
                functionEditor.ScrollToLine(functionEditor.TextArea.Caret.Line);
            }
        }

        private void FunctionEditor_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Mouse-wheel handling is left entirely to the main window's preview handler.
            mainWindow?.MainWindow_PreviewMouseWheel(sender, e);
        }

        private void SetMultiKeyAvalonEditCommands()
        {
            // Each call swaps one AvalonEdit built-in binding, matched by command name, for this
            // control's command and its Executed and CanExecute handlers, on both editors.
            SetTextAreaCommandBinding(AvalonEditCommands.ControlStructureBottomKeywordCurrentCommand, ControlStructureBottomKeywordCurrentCommand, this.ControlStructureBottomKeywordCurrentCommand_Executed, this.ControlStructureBottomKeywordCurrentCommand_CanExecute);
            SetTextAreaCommandBinding(AvalonEditCommands.OutliningCollapseAllRegionCmd, OutliningCollapseAllRegionCommand, this.OutliningCollapseAllRegionCommand_Executed, this.OutliningCollapseAllRegionCommand_CanExecute);
            SetTextAreaCommandBinding(AvalonEditCommands.OutliningExpandAllRegionCmd, OutliningExpandAllRegionCommand, this.OutliningExpandAllRegionCommand_Executed, this.OutliningExpandAllRegionCommand_CanExecute);
            SetTextAreaCommandBinding(AvalonEditCommands.ControlStructureUpToPreviousCmd, ControlStructureUpToPreviousCommand, this.ControlStructureUpToPreviousCommand_Executed, this.ControlStructureUpToPreviousCommand_CanExecute);
            SetTextAreaCommandBinding(AvalonEditCommands.ControlStructurePreviousKeywordCurrentCmd, ControlStructurePreviousKeywordCurrentCommand, this.ControlStructurePreviousKeywordCurrentCommand_Executed, this.ControlStructurePreviousKeywordCurrentCommand_CanExecute);
            SetTextAreaCommandBinding(AvalonEditCommands.ControlStructureNextKeywordCurrentCmd, ControlStructureNextKeywordCurrentCommand, this.ControlStructureNextKeywordCurrentCommand_Executed, this.ControlStructureNextKeywordCurrentCommand_CanExecute);
            SetTextAreaCommandBinding(AvalonEditCommands.ControlStructureDownToNextCmd, ControlStructureDownToNextCommand, this.ControlStructureDownToNextCommand_Executed, this.ControlStructureDownToNextCommand_CanExecute);
            SetTextAreaCommandBinding(AvalonEditCommands.ControlStructureTopKeywordCurrentCmd, ControlStructureTopKeywordCurrentCommand, this.ControlStructureTopKeywordCurrentCommand_Executed, this.ControlStructureTopKeywordCurrentCommand_CanExecute);
            SetTextAreaCommandBinding(AvalonEditCommands.OutliningToggleAllRegionCmd, OutliningToggleAllRegionCommand, this.OutliningToggleAllRegionCommand_Executed, this.OutliningToggleAllRegionCommand_CanExecute);
            SetTextAreaCommandBinding(AvalonEditCommands.OutliningToggleCurrentRegionCmd, OutliningToggleCurrentRegionCommand, this.OutliningToggleCurrentRegionCommand_Executed, this.OutliningToggleCurrentRegionCommand_CanExecute);
            SetTextAreaCommandBinding(AvalonEditCommands.OutliningCollapseCurrentRegionCmd, OutliningCollapseCurrentRegionCommand, this.OutliningCollapseCurrentRegionCommand_Executed, this.OutliningCollapseCurrentRegionCommand_CanExecute);
            SetTextAreaCommandBinding(AvalonEditCommands.OutliningExpandCurrentRegionCmd, OutliningExpandCurrentRegionCommand, this.OutliningExpandCurrentRegionCommand_Executed, this.OutliningExpandCurrentRegionCommand_CanExecute);
            SetTextAreaCommandBinding(AvalonEditCommands.MatchGlyphsCmd, MatchGlyphsCommand, this.MatchGlyphsCommand_Executed, this.MatchGlyphsCommand_CanExecute);
            SetTextAreaCommandBinding(AvalonEditCommands.MatchAndTagGlyphsCmd, MatchAndTagGlyphsCommand, this.MatchAndTagGlyphsCommand_Executed, this.MatchAndTagGlyphsCommand_CanExecute);
        }

        private void SetTextAreaCommandBinding(RoutedCommand aecommand, RoutedCommand fecommand, ExecutedRoutedEventHandler ereh, CanExecuteRoutedEventHandler cereh)
        {
            // Pass 0 rebinds functionEditor and pass 1 rebinds avEditCurr. avEditPrior is not
            // rebound.
            for (int te = 0; te < 2; te++)
            {
                TextEditor teCurr;

                if (te == 0)
                {
                    teCurr = functionEditor;
                }
                else
                {
                    teCurr = avEditCurr;
                }

                var bindingIndex = -1;

                // Only the first binding whose command Name matches is replaced, in the same slot.
                // If none matches, nothing is added.
                for (var i = 0; i < teCurr.TextArea.CommandBindings.Count; i++)
                {
                    if (((RoutedCommand)teCurr.TextArea.CommandBindings[i].Command).Name == aecommand.Name)
                    {
                        bindingIndex = i;
                        break;
                    }
                }
                if (bindingIndex > -1)
                {
                    teCurr.TextArea.CommandBindings[bindingIndex] = new CommandBinding(fecommand, ereh, cereh);
                }
            }
        }

        private void OnSelectAll(object target, ExecutedRoutedEventArgs args)
        {
            // Always selects within functionEditor, whichever editor raised the command.
            var textArea = functionEditor.TextArea;

            if (textArea is not null
                && textArea.Document is not null)
            {
                // Marking the event handled stops further handlers from acting on it. The caret is
                // put at the end of the document, then the whole text from 0 to TextLength is
                // selected.
                args.Handled = true;
                textArea.Caret.Offset = textArea.Document.TextLength;
                textArea.Selection = Selection.Create(textArea, 0, textArea.Document.TextLength);
            }
        }

        private void TextArea_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            TextArea ta;

            // Only a TextArea that sits inside a TextEditor in the visual tree updates the main
            // window's record and the row-number colouring. Any other sender goes straight to the
            // toolbar refresh.
            if (sender is TextArea)
            {
                if ((ta = sender as TextArea) is not null
                    && AlbeTix.WpfVisualTreeTools.VTreeTools.FindUpVisualTree<TextEditor>(ta) is not null)
                {

                    mainWindow?.UpdateMostRecentKbdFocusedTextArea(ta);

                    // The reverse-colour row-number option is copied into a TextView only when row
                    // numbers are shown and the value differs. Only the caret's line is redrawn,
                    // not the whole view.
                    if (fnStyle == AplEditorStyle.OriginalMultiEditor)
                    {
                        mainWindow?.UpdateStatusBarLineAndRowNumberInfo();

                        if (aplEditorOptions.DisplayRowNumsInFunctionEditor
                            && aplEditorOptions.DisplayReverseColorCurRowNumsInFunctionEditor != APLTextEditor.TextArea.TextView.APL64ReverseColorLineNumber)
                        {
                            APLTextEditor.TextArea.TextView.APL64ReverseColorLineNumber = aplEditorOptions.DisplayReverseColorCurRowNumsInFunctionEditor;

                            var line = APLTextEditor.Document.GetLineByOffset(APLTextEditor.TextArea.Caret.Offset);
                            APLTextEditor.TextArea.TextView.Redraw(line.Offset, line.Length, System.Windows.Threading.DispatcherPriority.Normal);
                        }
                    }
                    else
                    {
                        // In the other style, avEditCurr and avEditPrior are each checked and
                        // updated separately, and each redraws only the line its own caret is on.
                        if (aplEditorOptions.DisplayRowNumsInFunctionEditor
                            && aplEditorOptions.DisplayReverseColorCurRowNumsInFunctionEditor != avEditCurr.TextArea.TextView.APL64ReverseColorLineNumber)
                        {
                            avEditCurr.TextArea.TextView.APL64ReverseColorLineNumber = aplEditorOptions.DisplayReverseColorCurRowNumsInFunctionEditor;

                            var line = avEditCurr.Document.GetLineByOffset(avEditCurr.TextArea.Caret.Offset);
                            avEditCurr.TextArea.TextView.Redraw(line.Offset, line.Length, System.Windows.Threading.DispatcherPriority.Normal);
                        }
                        if (aplEditorOptions.DisplayRowNumsInFunctionEditor
                            && aplEditorOptions.DisplayReverseColorCurRowNumsInFunctionEditor != avEditPrior.TextArea.TextView.APL64ReverseColorLineNumber)
                        {
                            avEditPrior.TextArea.TextView.APL64ReverseColorLineNumber = aplEditorOptions.DisplayReverseColorCurRowNumsInFunctionEditor;

                            var line = avEditPrior.Document.GetLineByOffset(avEditPrior.TextArea.Caret.Offset);
                            avEditPrior.TextArea.TextView.Redraw(line.Offset, line.Length, System.Windows.Threading.DispatcherPriority.Normal);
                        }
                    }

                    // need to update Find & Replace as TextArea focus changes
                    UpdateUcMiniFindRepl();
                }
            }

            // Toolbar buttons are re-evaluated on every focus change, including from senders that
            // are not TextAreas.
            SetToolbarButtonsEnableStatus();
        }


        private void FunctionEditor_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // After a mouse click, the main window's status bar and this control's row and column
            // boxes are both refreshed from the new caret.
            mainWindow?.UpdateStatusBarLineAndRowNumberInfo();
            UpdateFnEdRowAndColInfo();
        }

        private void FunctionEditor_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // The key-up path does the same refresh as the click path, so arrow keys and typing
            // update the position display.
            mainWindow?.UpdateStatusBarLineAndRowNumberInfo();
            UpdateFnEdRowAndColInfo();
        }

        private void UpdateFnEdRowAndColInfo()
        {
            textBlockStatusBarFnEd.Text = $"[{functionEditor.TextArea.Caret.Line - 1};{functionEditor.TextArea.Caret.VisualColumn}]";
            textBlockStatusBarAvEditCurr.Text = $"[{avEditCurr.TextArea.Caret.Line - 1};{avEditCurr.TextArea.Caret.VisualColumn}]";
            textBlockStatusBarAvEditPrior.Text = $"[{avEditPrior.TextArea.Caret.Line - 1};{avEditPrior.TextArea.Caret.VisualColumn}]";
        }

        private void AplFlagMargin_MarginClickedEH(object sender, EventArgs e)
        {
            // ln is zero based; MarginFlags is a "sparse" array
            var ln = (sender as AplFlagMargin).LineNumberClicked;

            // XOR flips only the Breakpoint bit, so clicking the same line twice restores its
            // original flags. The IsBreak flag in FnLinesInfo for that line is flipped alongside
            // it, and the two agree only if they agreed before the click.
            MarginFlags[ln] ^= Core.DebugFlags.Breakpoint;

            // a little redundancy, but this is simple ...
            aplFnInfo.FnLinesInfo[ln].IsBreak = !aplFnInfo.FnLinesInfo[ln].IsBreak;
        }
    }
}
