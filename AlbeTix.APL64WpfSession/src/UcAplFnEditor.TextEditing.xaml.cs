/*
 * Keeps the APL function editor's per-line data in step with its AvalonEdit document and handles
 * its keyboard input. Document_Changing runs before each edit: it unfolds folds the edit touches,
 * records or cancels the change, and notes line counts and edge positions. Document_Changed then
 * uses those notes to insert entries into MarginFlags and aplFnInfo.FnLinesInfo, marks the edit
 * for recoloring and rebuilds the line-comparison records (PriorCurChanges) shared by the two
 * compare editors. GetStmtsAndFlags turns fold state into Hidden flags, and
 * FunctionEditor_PreviewKeyDown routes keys to shortcuts, tab and backspace handling, new-line
 * indenting or APL keyboard mapping before the editor sees them.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Management;
using System.Net.Http.Headers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Shapes;
using Microsoft.Win32;
using ICSharpCode.AvalonEdit;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Editing;
using ICSharpCode.AvalonEdit.Rendering;
using ICSharpCode.AvalonEdit.Folding;
using AlbeTix.DiffMatchPatchText;
using AlbeTix.CodeCompareUtils;
using static ICSharpCode.AvalonEdit.AplCodeCompare;

namespace AlbeTix.APL64WpfSession
{
    /// <summary>
    /// Interaction logic for UcAplFnEditor.xaml
    /// </summary>
    public partial class UcAplFnEditor : UserControl, INotifyPropertyChanged
    {
        #region Properties...
        /// <summary>
        /// Wrapper over the aplEditorOptionsProperty dependency property, so the options can be
        /// bound or styled in XAML; the keyboard handlers read tab size, indenting and arrow-key
        /// settings from it on every key.
        /// </summary>
        public AlbeTix.SessionConfigOpts.AplEditorOptions aplEditorOptions 
        {
            get { return (AlbeTix.SessionConfigOpts.AplEditorOptions)GetValue(aplEditorOptionsProperty); }
            set { SetValue(aplEditorOptionsProperty, value); }
        }
        #endregion

        /// <summary>
        /// The folding manager is created only while FnSynRegions has content. When the regions are
        /// null or empty, the manager is uninstalled and both fields are set to null, so a later
        /// call installs a fresh one.
        /// </summary>
        public void UpdateFoldingManager()
        {
            if (FnSynRegions != null && FnSynRegions.Length > 0)
            {
                if (foldingManager == null)
                {
                    foldingManager = FoldingManager.Install(APLTextEditor.TextArea);
                    foldingStrategy = new AplFoldingStrategy();
                }
                // The folds are rebuilt from FnSynRegions on each call, so a fold exists only
                // where the current regions describe one.
                foldingStrategy.UpdateFoldings(foldingManager, FnSynRegions, APLTextEditor.Document, true);
            }
            else
            {
                if (foldingManager != null)
                {
                    FoldingManager.Uninstall(foldingManager);
                    foldingManager = null;
                    foldingStrategy = null;
                }
            }
        }

        /// <summary>
        /// Runs before AvalonEdit applies an edit, while the document still holds the old text. The
        /// line counts and begin/end flags it sets are read by Document_Changed for the same edit,
        /// so the two handlers must stay paired.
        /// </summary>
        private void Document_Changing(object? sender, DocumentChangeEventArgs e)
        {
            IDocument document = (IDocument)sender;
            // Skipped during a load, when suppressHandlerForLoad is set, so loading text keeps the
            // stored fold state.
            if (foldingManager != null && suppressHandlerForLoad == false)
            {
                int LastFoldRemovedEndOffset = 0;
                foreach (FoldingSection fs in foldingManager.AllFoldings)
                {
                    if (fs != null)
                    {
                        if (fs.IsFolded)
                        {
                            // A fold counts as hit when the edit offset lies between the start of
                            // the line holding the fold and the fold's end. That way, typing on a
                            // folded header line opens it.
                            if (document.GetLineByOffset(fs.StartOffset).Offset <= e.Offset && e.Offset <= fs.EndOffset)
                            {
                                fs.IsFolded = false;
                                LastFoldRemovedEndOffset = fs.EndOffset;
                            }
                            else
                            {
                                // A later fold that ends before the end of the fold just opened
                                // lies inside it, so it is opened too and no hidden part stays
                                // folded under visible text.
                                if (LastFoldRemovedEndOffset > fs.EndOffset)
                                {
                                    fs.IsFolded = false;
                                }
                            }
                        }
                    }
                }
            }
            if (aplSysState.FunctionEditingChangeRecordsConsidered)
            {
                if (APLTextEditorDocumentChanges.Count > 0)
                {
                    DocumentChangeEventArgs lastDocChange = APLTextEditorDocumentChanges[APLTextEditorDocumentChanges.Count-1];
                    // When an edit exactly reverses the last recorded one, the record is dropped
                    // instead of a new one being added. For example, typing "x" at offset 10 and
                    // then backspacing it at offset 10 leaves no record.
                    if ((e.Offset == lastDocChange.Offset) &&
                        e.RemovedText.Text.Equals(lastDocChange.InsertedText.Text) &&
                        e.InsertedText.Text.Equals(lastDocChange.RemovedText.Text))
                            APLTextEditorDocumentChanges.RemoveAt(APLTextEditorDocumentChanges.Count - 1);
                    else
                        APLTextEditorDocumentChanges.Add(e);
                }
                else
                    APLTextEditorDocumentChanges.Add(e);
            }

            // These values describe the edit against the old text and are read again in
            // Document_Changed, after the document has changed.
            numDocLinesBeforeChange = document.LineCount;
            numLinesRemoved = 0;
            numLinesInserted = 0;
            IDocumentLine oldLine = document.GetLineByOffset(e.Offset);
            changeBeginLine = e.Offset == oldLine.Offset;
            changeEndLine = e.Offset == oldLine.EndOffset;
            changeBeginDoc = e.Offset == 0;
            changeEndDoc = e.Offset == document.TextLength;
            if (e.RemovalLength > 0)
            {
                numLinesRemoved = Math.Abs(document.GetLineByOffset(e.Offset).LineNumber - document.GetLineByOffset(e.Offset + e.RemovalLength).LineNumber);
                if (numLinesRemoved > 0 && suppressHandlerForLoad==false)
                {
                    int LineNumber = document.GetLineByOffset(e.Offset).LineNumber;
                    MarginFlags.RemoveRange(Math.Max(0, LineNumber), numLinesRemoved);
                    List<BrideTo.Core.FnLineInfo> FnLinesInfo = aplFnInfo.FnLinesInfo.ToList();
                    FnLinesInfo.RemoveRange(Math.Max(0, LineNumber), numLinesRemoved);
                    aplFnInfo.FnLinesInfo = FnLinesInfo.ToArray();
                }
                // Support code comparison
                CodeCompare.DocumentChanging_UpdatePriorCurChanges(this.APLTextEditor.TextArea, e, PriorCurChanges, numLinesRemoved);
            }
            // Support code comparison
            avEditPrior.CodeComparisons = avEditCurr.CodeComparisons = PriorCurChanges;
        }

        /// <summary>
        /// Runs after the edit is applied. It uses the line counts saved by Document_Changing to
        /// insert per-line entries and then recomputes the comparison records for the lines around
        /// the edit.
        /// </summary>
        private void Document_Changed(object sender, DocumentChangeEventArgs e)
        {
            SetToolbarButtonsEnableStatus();
            UnsavedChangesExist = true;
            IDocument doc = (IDocument)sender;
            numDocLinesAfterChange = doc.LineCount;
            IDocumentLine NewLine = doc.GetLineByOffset(e.Offset);
            int changeBeginLineNumber = NewLine.LineNumber;

            // The line that holds the end of the inserted text marks the last line whose
            // comparison record needs refreshing.
            IDocumentLine ChangeInsertPositionEndLine = doc.GetLineByOffset(e.Offset + e.InsertionLength);
            int changeInsertPositionEndLineNumber = ChangeInsertPositionEndLine.LineNumber;

            if (e.InsertionLength > 0)
            {
                numLinesInserted = Math.Abs(doc.GetLineByOffset(e.Offset).LineNumber - doc.GetLineByOffset(e.Offset + e.InsertionLength).LineNumber);
                TextLocation currentTextLocation = doc.GetLocation(e.Offset);
                int currentTextLocationLine = currentTextLocation.Line;
                IDocumentLine LineAffectedByChange = doc.GetLineByOffset(e.Offset);
                int currentTextLocationColumn = currentTextLocation.Column;
                string contentsIncludingInserted = doc.GetText(LineAffectedByChange.Offset, LineAffectedByChange.Length);
                // The inserted text is checked for a leading line break, either as its first
                // character or as a two-character pair such as CR LF.
                bool TestInsertedTextNewLineAtStart = TextUtilities.IsNewLine(e.InsertedText.Text.Substring(0, 1));
                if (e.InsertionLength > 1)
                {
                    TestInsertedTextNewLineAtStart |= TextUtilities.IsNewLine(e.InsertedText.Text.Substring(0, 2));
                }
                // When a line break is inserted at the end of a line, that line is unchanged and
                // the new content starts on the next line, so the first changed line moves down by
                // one.
                if (e.Offset == LineAffectedByChange.EndOffset && e.InsertionLength >= 2 && TestInsertedTextNewLineAtStart)
                {
                    changeBeginLineNumber += 1;
                }
                if (numLinesInserted > 0 && suppressHandlerForLoad == false)
                {
                    List<BrideTo.Core.FnLineInfo> FnLinesInfo = aplFnInfo.FnLinesInfo.ToList();
                    for (int i = 0; i < numLinesInserted; i++)
                    {
                        // When the inserted lines end at the last line of the document, entries
                        // are appended. Otherwise each entry is inserted at the 1-based line
                        // number used as a 0-based index, which puts it just after the line where
                        // the insertion began.
                        if ((currentTextLocationLine + numLinesInserted) == doc.LineCount)
                        {
                            MarginFlags.Add(BrideTo.Core.DebugFlags.None);
                            FnLinesInfo.Add(new());
                        }
                        else
                        {
                            MarginFlags.Insert(currentTextLocationLine + i, BrideTo.Core.DebugFlags.None);
                            FnLinesInfo.Insert(currentTextLocationLine + i, new());
                        }
                    }
                    aplFnInfo.FnLinesInfo = FnLinesInfo.ToArray();
                }
            }
            // The syntax regions are cleared because they describe the old text; until they are
            // set again, UpdateFoldingManager treats them as empty and removes the folds.
            FnSynRegions = null;
            if (suppressHandlerForLoad == false)
            {
                // Recoloring is queued on the dispatcher instead of run here, so it starts after
                // the current change has finished and sees the complete new text.
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    synContext.BeginColoring(functionEditor.Document.Text);
                }));
            }
            // Support code comparison
            if (e.InsertionLength > 0)
            {
                // The line shift passed here is the net change in line count over the whole edit;
                // both the removed and the inserted lines are counted in it.
                CodeCompare.DocumentChanged_UpdatePriorCurChangesInserts(this.APLTextEditor.TextArea, e, PriorCurChanges, numLinesRemoved, changeBeginLineNumber - 1, numDocLinesAfterChange - numDocLinesBeforeChange, changeBeginLine, changeEndLine, changeBeginDoc, changeEndDoc);
            }
            //' need to mark the modified lines as line changes.
            int tempAplAEDocLineChangeIndex = -1;
            for (int i = changeBeginLineNumber - 2; i <= changeInsertPositionEndLineNumber - 1; i++)
            {
                tempAplAEDocLineChangeIndex = PriorCurChanges.FindIndex(x => x.ModifiedLineNumber == i);
                if (tempAplAEDocLineChangeIndex != -1)
                {
                    // For an inserted line only the edited length is set, to 1, before the maximum
                    // line length is recomputed.
                    if (PriorCurChanges[tempAplAEDocLineChangeIndex].AplAEDocLineChange == AplAEDocLineChangeType.Inserted) //' insert only
                    {
                        PriorCurChanges[tempAplAEDocLineChangeIndex].EditedLineTextLength = 1;
                        PriorCurChanges[tempAplAEDocLineChangeIndex].UpdateMaxTextLines();
                    }
                    else if (PriorCurChanges[tempAplAEDocLineChangeIndex].AplAEDocLineChange == AplAEDocLineChangeType.Deleted) //' delete only
                    {
                        //' the diff line positions are zero based. AvalonEdit lines are 1 based
                        IDocumentLine dl = doc.GetLineByNumber(i + 1);
                        // For a deleted line the edited length comes from the line now at that
                        // position, and the original length is set to 1.
                        PriorCurChanges[tempAplAEDocLineChangeIndex].EditedLineTextLength = dl.Length;
                        PriorCurChanges[tempAplAEDocLineChangeIndex].OriginalLineTextLength = 1;
                        PriorCurChanges[tempAplAEDocLineChangeIndex].UpdateMaxTextLines();
                    }
                    else if (PriorCurChanges[tempAplAEDocLineChangeIndex].AplAEDocLineChange == AplAEDocLineChangeType.Changed && PriorCurChanges[tempAplAEDocLineChangeIndex].OriginalLineNumber > -1)
                    {
                        //' the lineDiffs array is zero based, the AvalonEdit lines are 1 based
                        string originalLine = avEditPrior.Text.Split(this.lineDelimiter)[PriorCurChanges[tempAplAEDocLineChangeIndex].OriginalLineNumber];
                        // The lines in PriorCurChanges are numbered from 0, so the matching
                        // AvalonEdit line is i + 1.
                        IDocumentLine dl = doc.GetLineByNumber(i + 1);
                        PriorCurChanges[tempAplAEDocLineChangeIndex].OriginalLineTextLength = originalLine.Length;
                        PriorCurChanges[tempAplAEDocLineChangeIndex].EditedLineTextLength = dl.Length;
                        PriorCurChanges[tempAplAEDocLineChangeIndex].UpdateMaxTextLines();
                        string temp = doc.GetText(dl.Offset, dl.Length);
                        // When the edited line matches its original apart from leading and
                        // trailing whitespace, the record is reset to None with no character
                        // diffs.
                        if (originalLine.Trim().Equals(temp.Trim()))
                        {
                            PriorCurChanges[tempAplAEDocLineChangeIndex].AplAEDocLineChange = AplAEDocLineChangeType.None;
                            PriorCurChanges[tempAplAEDocLineChangeIndex].TxtDiffs = new List<TxtDiff>();
                        }
                        else
                        {
                            // A Diff_Timeout of 0 lets the character diff run with no time limit,
                            // so the result is exact however long the line.
                            DiffMatchPatch.diff_match_patch diffMatch = new() { Diff_Timeout = 0, Match_Threshold = 0, Match_Distance = 1000000 };
                            List<DiffMatchPatch.Diff> lineDiffs = diffMatch.diff_main(originalLine, temp, false);
                            PriorCurChanges[tempAplAEDocLineChangeIndex].TxtDiffs = Diff_CompareCode(lineDiffs);
                            lineDiffs = new List<DiffMatchPatch.Diff>();
                        }
                    }
                }
            }
            // Records that no longer refer to a line on either side are dropped before the list is
            // shared with both compare editors.
            PriorCurChanges.RemoveAll(rc => rc.OriginalLineNumber == -1 && rc.ModifiedLineNumber == -1);
            // Support code comparison
            avEditPrior.CodeComparisons = avEditCurr.CodeComparisons = PriorCurChanges;
        }
        
        /// <summary>
        /// Turns character diffs into records of offset and length. An insert's start is a position
        /// in the edited line and a delete's start is a position in the original line. For original
        /// "abc" and edited "axc", the diffs EQUAL a, DELETE b, INSERT x, EQUAL c give DELETE at 1
        /// with length 1 and INSERT at 1 with length 1. EQUAL records carry only their length.
        /// </summary>
        private List<TxtDiff> Diff_CompareCode(List<DiffMatchPatch.Diff> diffs)
        {
            List<TxtDiff> txtDiffs = new();
            int noChangeStringLength = 0;
            int delStringLength = 0;
            int insStringLength = 0;
            foreach (DiffMatchPatch.Diff diff in diffs)
            {
                TxtDiff tempTxtDiff = new();
                switch (diff.operation)
                {
                    case DiffMatchPatch.Operation.EQUAL:
                        noChangeStringLength += diff.text.Length;
                        tempTxtDiff.operation = DiffMatchPatch.Operation.EQUAL;
                        tempTxtDiff.oplength = diff.text.Length;
                        break;
                    case DiffMatchPatch.Operation.INSERT:
                        // The chars that are equal plus those already inserted give the offset in
                        // the edited text. Deleted chars are left out, since they are not in that
                        // text.
                        tempTxtDiff.opstartpos = noChangeStringLength + insStringLength;
                        tempTxtDiff.operation = DiffMatchPatch.Operation.INSERT;
                        tempTxtDiff.oplength = diff.text.Length;
                        insStringLength += diff.text.Length;
                        break;
                    case DiffMatchPatch.Operation.DELETE:
                        // Only chars that are equal or already deleted exist in the original text,
                        // so their sum is the offset there.
                        tempTxtDiff.opstartpos = noChangeStringLength + delStringLength;
                        tempTxtDiff.operation = DiffMatchPatch.Operation.DELETE;
                        tempTxtDiff.oplength = diff.text.Length;
                        delStringLength += diff.text.Length;
                        break;
                }
                txtDiffs.Add(tempTxtDiff);
                // The text of each diff entry in the caller's list is emptied once it has been
                // measured; after this call, only the returned lengths remain usable.
                diff.text = string.Empty;
            }
            return txtDiffs;
        }
        
        /// <summary>
        /// lineNumber is 1-based, as in AvalonEdit, and is converted to a 0-based index into
        /// MarginFlags. The Error bit is set or cleared, and the other debug flags are left as they
        /// are.
        /// </summary>
        public void ToggleErrorFlag(int lineNumber, bool error)
        {
            if (lineNumber<=MarginFlags.Count)
            {
                if (error)
                {
                    if (!MarginFlags[lineNumber - 1].HasFlag(BrideTo.Core.DebugFlags.Error))
                        MarginFlags[lineNumber - 1] |= BrideTo.Core.DebugFlags.Error;
                }
                else{
                    if (MarginFlags[lineNumber - 1].HasFlag(BrideTo.Core.DebugFlags.Error))
                        MarginFlags[lineNumber - 1] &= ~BrideTo.Core.DebugFlags.Error;
                }
            }
        }

        /// <summary>
        /// Returns the full function text and sets the Hidden flag on each line that starts a fold
        /// that is currently folded. All Hidden flags are cleared first, so the flags always
        /// reflect the current fold state.
        /// </summary>
        public void GetStmtsAndFlags(out string stmts)
        {
            stmts = this.functionEditor.TextArea.Document.Text; //'Full function text, we'll select specific lines out in the UCErrorlist
            for (int i = 0; i < this.aplFnInfo.FnLinesInfo.Length; i++)
            {
                if (this.aplFnInfo.FnLinesInfo[i].Flags.HasFlag(BrideTo.Core.FnStmtFlags.Hidden))
                    this.aplFnInfo.FnLinesInfo[i].Flags &= ~BrideTo.Core.FnStmtFlags.Hidden;
            }
            // Only hide the folded fns after executing the initialisiton of line flag array
            // It also will clear all the hidden flags.
            if (foldingManager != null)
            {
                // The folds are refreshed from FnSynRegions first. If the regions are empty this
                // uninstalls the manager and sets foldingManager to null, which is why the loop
                // below allows for null.
                UpdateFoldingManager();
                int lineNumber = 0;
                foreach (FoldingSection fs in foldingManager?.AllFoldings ?? Enumerable.Empty<FoldingSection>())
                {
                    lineNumber = this.functionEditor.Document.GetLineByOffset(fs.StartOffset).LineNumber;
                    // The fold's start line number is turned into an FnLinesInfo index by
                    // subtracting avalonEditLineNumberBias.
                    if (fs.IsFolded && !this.aplFnInfo.FnLinesInfo[lineNumber - avalonEditLineNumberBias].Flags.HasFlag(BrideTo.Core.FnStmtFlags.Hidden))
                    {
                        this.aplFnInfo.FnLinesInfo[lineNumber - avalonEditLineNumberBias].Flags |= BrideTo.Core.FnStmtFlags.Hidden;
                    }
                    else if (this.aplFnInfo.FnLinesInfo[lineNumber - avalonEditLineNumberBias].Flags.HasFlag(BrideTo.Core.FnStmtFlags.Hidden) && !fs.IsFolded)
                    {
                        this.aplFnInfo.FnLinesInfo[lineNumber - avalonEditLineNumberBias].Flags &= ~BrideTo.Core.FnStmtFlags.Hidden;
                    }
                }
            }
        }
        
        /// <summary>
        /// Acts only on keys in the editor named AvEditPrior, where it lets the main window update
        /// the insert/overtype status. Nothing else is done for that editor here.
        /// </summary>
        private void FunctionEditor_PreviewKeyDownPrior(object sender, KeyEventArgs e)
        {
            TextEditor tempTextEditor = e.Source as TextEditor;
            if (tempTextEditor == null)
            {
                return;
            }
            if (!tempTextEditor.Name.Equals("AvEditPrior"))
            {
                return;
            }
            if (mainWindow != null)
            {
                if (mainWindow.UpdateStatusBarFromFloatingUserControlInsertKeyToggle(e.Key, this))
                {
                    return;
                }
            }
        }
        
        private void FunctionEditor_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            TextEditor tempTextEditor = e.Source as TextEditor;
            if (tempTextEditor == null)
            {
                return;
            }
            if (mainWindow != null)
            {
                // User tool shortcuts are tried first and only in the editable editor, not in the
                // prior-version comparison editor; a key that runs a tool is consumed there.
                if (tempTextEditor.Name.Equals("AvEditPrior") == false)
                {
                    e.Handled = mainWindow.ExecuteAplUserToolUponShortCut(sender, e);
                    if (e.Handled)
                    {
                        return;
                    }
                }
                if (mainWindow.UpdateStatusBarFromFloatingUserControlInsertKeyToggle(e.Key, this))
                {
                    return;
                }
            }
            // The prior-version editor gets no further key handling from this method.
            if (tempTextEditor.Name.Equals("AvEditPrior"))
            {
                return;
            }
            DocumentLine documentLine = tempTextEditor.Document.GetLineByOffset(tempTextEditor.CaretOffset);
            string lineContents = tempTextEditor.Document.GetText(documentLine.Offset, documentLine.Length);
            
            // True when the key is one of the listed keys that do not enter a printable character,
            // such as arrows, function keys, modifiers and media keys.
            bool CurrentLineIsNewLine =
                (e.Key == Key.AbntC1) ||
                (e.Key == Key.AbntC2) ||
                (e.Key == Key.Apps) ||
                (e.Key == Key.Attn) ||
                (e.Key == Key.Back) ||
                (e.Key == Key.BrowserBack) ||
                (e.Key == Key.BrowserFavorites) ||
                (e.Key == Key.BrowserForward) ||
                (e.Key == Key.BrowserHome) ||
                (e.Key == Key.BrowserRefresh) ||
                (e.Key == Key.BrowserSearch) ||
                (e.Key == Key.BrowserStop) ||
                (e.Key == Key.Cancel) ||
                (e.Key == Key.Clear) ||
                (e.Key == Key.Capital) ||
                (e.Key == Key.CapsLock) ||
                (e.Key == Key.Delete) ||
                (e.Key == Key.Down) ||
                (e.Key == Key.End) ||
                (e.Key == Key.Enter) ||
                (e.Key == Key.Escape) ||
                (e.Key == Key.F1) ||
                (e.Key == Key.F2) ||
                (e.Key == Key.F3) ||
                (e.Key == Key.F4) ||
                (e.Key == Key.F5) ||
                (e.Key == Key.F6) ||
                (e.Key == Key.F7) ||
                (e.Key == Key.F8) ||
                (e.Key == Key.F9) ||
                (e.Key == Key.F10) ||
                (e.Key == Key.F11) ||
                (e.Key == Key.F12) ||
                (e.Key == Key.F13) ||
                (e.Key == Key.F14) ||
                (e.Key == Key.F15) ||
                (e.Key == Key.F16) ||
                (e.Key == Key.F17) ||
                (e.Key == Key.F18) ||
                (e.Key == Key.F19) ||
                (e.Key == Key.F20) ||
                (e.Key == Key.F21) ||
                (e.Key == Key.F22) ||
                (e.Key == Key.F23) ||
                (e.Key == Key.F24) ||
                (e.Key == Key.Help) ||
                (e.Key == Key.Home) ||
                (e.Key == Key.Insert) ||
                (e.Key == Key.Left) ||
                (e.Key == Key.LeftAlt) ||
                (e.Key == Key.LeftCtrl) ||
                (e.Key == Key.LeftShift) ||
                (e.Key == Key.LWin) ||
                (e.Key == Key.MediaNextTrack) ||
                (e.Key == Key.MediaPlayPause) ||
                (e.Key == Key.MediaPreviousTrack) ||
                (e.Key == Key.MediaStop) ||
                (e.Key == Key.Next) ||
                (e.Key == Key.NumLock) ||
                (e.Key == Key.OemAttn) ||
                (e.Key == Key.OemAuto) ||
                (e.Key == Key.OemClear) ||
                (e.Key == Key.OemCopy) ||
                (e.Key == Key.PageDown) ||
                (e.Key == Key.PageUp) ||
                (e.Key == Key.Pause) ||
                (e.Key == Key.Play) ||
                (e.Key == Key.Print) ||
                (e.Key == Key.PrintScreen) ||
                (e.Key == Key.Prior) ||
                (e.Key == Key.Return) ||
                (e.Key == Key.Right) ||
                (e.Key == Key.RightAlt) ||
                (e.Key == Key.RightCtrl) ||
                (e.Key == Key.RightShift) ||
                (e.Key == Key.RWin) ||
                (e.Key == Key.Scroll) ||
                (e.Key == Key.Select) ||
                (e.Key == Key.SelectMedia) ||
                (e.Key == Key.Sleep) ||
                (e.Key == Key.Snapshot) ||
                (e.Key == Key.System) ||
                (e.Key == Key.Up) ||
                (e.Key == Key.VolumeDown) ||
                (e.Key == Key.VolumeMute) ||
                (e.Key == Key.VolumeUp) ||
                (e.Key == Key.Zoom);

            aplStatusBarInfo.EditorInfo = string.Empty;
            // CurrLineIsNewLine is set true by the Down-arrow branch below and stays true only
            // while each key pressed since then is in the list above. Any other key clears it
            // until the next Down arrow that reaches that branch.
            CurrLineIsNewLine &= CurrentLineIsNewLine;

            // With the option on, a plain Backspace on a line holding only whitespace, while
            // CurrLineIsNewLine is true, moves the caret back to the previous tab stop. With a tab
            // size of 4, a caret 7 columns in has modulus 3 and moves to column 4, and a caret 8
            // columns in moves back 4.
            if (e.Key == Key.Back && e.KeyboardDevice.Modifiers == ModifierKeys.None && aplEditorOptions.BackspaceBasedOnSpacesInTabInFnEdForNewLine && CurrLineIsNewLine)
            {
                if (string.IsNullOrWhiteSpace(lineContents))
                {
                    int spacesOnLine = tempTextEditor.CaretOffset - documentLine.Offset;
                    if (spacesOnLine > 0)
                    {
                        int modulus = spacesOnLine % aplEditorOptions.NumberOfSpacesInTab;

                        if (modulus == 0)
                            tempTextEditor.CaretOffset = tempTextEditor.CaretOffset - aplEditorOptions.NumberOfSpacesInTab;
                        else
                            tempTextEditor.CaretOffset = tempTextEditor.CaretOffset - modulus;
                        e.Handled = true;
                        return;
                    }
                }
            }
            else if (PreviewKeyDownSharedCommands.IsBookmarkKey(sender, e, this))
            {
                e.Handled = true;
                return;
            }
            else if (PreviewKeyDownSharedCommands.IsStopKey(sender, e, this))
            {
                e.Handled = true;
                return;
            }
            else if (PreviewKeyDownSharedCommands.IsTraceKey(sender, e, this))
            {
                e.Handled = true;
                return;
            }
            else if ((e.Key == Key.Enter || e.Key == Key.Return) && e.KeyboardDevice.Modifiers == ModifierKeys.None)
            {
                // Plain Enter is handled by the shared new-line routine, which is given the option
                // to copy the prior line's indent.
                e.Handled = PreviewKeyDownSharedCommands.InsertNewLineInTextEditor(
                    tempTextEditor, aplEditorOptions.IndentNewLineBasedOnPriorLineIndentInFnEd);
                return;
            }
            else if (aplEditorOptions.DownArrowLastLineAddLineInFunctionEditor && e.Key == Key.Down && e.KeyboardDevice.Modifiers == ModifierKeys.None)
            {
                // Down arrow opens a new line only when the caret is on the last line and that
                // line has text other than spaces. The caret then goes to the line's end and
                // IndentNewLine adds the line. In every other case e.Handled stays false, so the
                // arrow moves the caret as usual.
                CurrLineIsNewLine = true;
                int currentOffset = tempTextEditor.CaretOffset;
                if (tempTextEditor.Document.LineCount==0)
                {
                    e.Handled = IndentNewLine(tempTextEditor);
                    return;
                }
                if (currentOffset >= tempTextEditor.Document.GetLineByNumber(tempTextEditor.Document.LineCount).Offset)
                {
                    DocumentLine documentLine2 = tempTextEditor.Document.GetLineByOffset(currentOffset);
                    string lineContents2 = tempTextEditor.Document.GetText(documentLine2.Offset, documentLine2.Length);
                    if (!string.IsNullOrEmpty(lineContents2.Replace(" ", "")))
                    {
                        tempTextEditor.CaretOffset = tempTextEditor.Document.GetLineByOffset(currentOffset).EndOffset;
                        e.Handled = IndentNewLine(tempTextEditor);
                    }
                }
                return;
            }
            else if (e.Key == Key.Tab && ((e.KeyboardDevice.Modifiers & ModifierKeys.Control) != ModifierKeys.Control)
                                      && ((e.KeyboardDevice.Modifiers & ModifierKeys.Alt) != ModifierKeys.Alt))
            {
                // Tab without Ctrl or Alt goes to the shared tab routine. Whether Shift is held is
                // passed with the option to expand tabs and the tab width.
                e.Handled = AvalonEditTools.ProcessTabIntoTextEditor(ref tempTextEditor, 
                                                                    ((e.KeyboardDevice.Modifiers & ModifierKeys.Shift) != ModifierKeys.None),
                                                                    aplEditorOptions.ExpandTabsInExecutableEditors,
                                                                    aplEditorOptions.NumberOfSpacesInTab, true);
                return;
            }
            else if (e.Key == Key.Space && ((e.KeyboardDevice.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
                                        && ((e.KeyboardDevice.Modifiers & ModifierKeys.Alt) != ModifierKeys.Alt))
            {
                // Ctrl+Space inserts a space and Ctrl+Shift+Space deletes one, both through the
                // shared editing tools. Alt must not be held.
                if ((e.KeyboardDevice.Modifiers & ModifierKeys.Shift) != ModifierKeys.None)
                {
                    e.Handled = AvalonEditTools.DeleteStringFromTextEditor(ref tempTextEditor, " ", true, true, true, true);
                    return;
                }
                else
                {
                    e.Handled = AvalonEditTools.InsertStringIntoTextEditor(ref tempTextEditor, " ", true, true, true, true, false);
                    return;
                }
            }
            //this If handles the methods not available through the KeyDown Event Handler
            else if ((Keyboard.Modifiers & ModifierKeys.Control) != ModifierKeys.Control
                && e.Key != Key.LeftAlt && e.Key != Key.LeftCtrl && e.Key != Key.LeftShift
                && e.Key != Key.RightAlt && e.Key != Key.RightCtrl && e.Key != Key.RightShift)
            {
                // Other keys without Ctrl, apart from plain modifier keys, are mapped through the
                // APL keyboard definition. A result of -1 means the key has no mapping, so the
                // event goes on to the editor unchanged.
                int tempUnicodeNum = AlbeTix.AplKeyboardTools.KbdDefn.KeyToDecimalUnicode(e.Key, ((e.KeyboardDevice.Modifiers & ModifierKeys.Alt) != ModifierKeys.None), ((e.KeyboardDevice.Modifiers & ModifierKeys.Shift) != ModifierKeys.None), ((Keyboard.Modifiers & ModifierKeys.Control) != ModifierKeys.None), false);
                if (tempUnicodeNum != -1)
                {
                    string outStr = Convert.ToChar(tempUnicodeNum).ToString();
                    // The mapped character is entered with PerformTextInput, as if it were typed,
                    // so the edit passes through the editor's normal input and change events.
                    tempTextEditor.TextArea.PerformTextInput(outStr);
                    e.Handled = true;
                }
            }

        }

        /// <summary>
        /// Inserts a line break at the caret and returns true. When the option is on and the caret
        /// is at the end of a line or of the document, the new line gets the same leading spaces as
        /// the current line and the caret is placed after them. Elsewhere the line is simply split.
        /// </summary>
        private bool IndentNewLine(TextEditor te)
        {
            bool rv = false;
            if (te.LineCount == 0 || aplEditorOptions.IndentNewLineBasedOnPriorLineIndentInFnEd == false)
            {
                te.Document.Insert(te.CaretOffset, this.lineDelimiter);
                rv = true;
            }
            else
            {
                int currentOffset = te.CaretOffset;
                DocumentLine documentLine1 = te.Document.GetLineByOffset(te.CaretOffset);
                int currentLineNumber = documentLine1.LineNumber;
                string lineContents = te.Document.GetText(documentLine1.Offset, documentLine1.Length);

                string leftTrimLineContents = new string(lineContents.ToList().ToArray());
                // Gives the count of leading spaces on the line. It is -1 when the line is all
                // spaces or empty, and that case falls through to a plain line break.
                int indentCharPosition = leftTrimLineContents.ToList().FindIndex(c => c != ' '); //retrives index of first char that is not a blank space

                if ((currentOffset == te.Document.TextLength) || (currentOffset == documentLine1.EndOffset)) //at end of document
                {
                    if (indentCharPosition > 0)
                    {
                        // A space plus the first indentCharPosition - 1 characters of the line
                        // rebuilds the full indent. For "   x←1", indentCharPosition is 3, so the
                        // new line gets three spaces.
                        string temp1 = lineDelimiter + ' ' + lineContents.Substring(0, -1 + indentCharPosition);
                        te.Document.Insert(te.CaretOffset, temp1);
                        // The caret goes to the end of the old line plus the inserted text, which
                        // is the end of the new indent.
                        te.CaretOffset = documentLine1.Offset + documentLine1.Length + temp1.Length;

                        te.ScrollTo(documentLine1.LineNumber + 1, temp1.Length);
                        rv= true;
                    }
                    else
                    {
                        string temp1 = lineDelimiter;
                        te.Document.Insert(te.CaretOffset, temp1);
                        te.CaretOffset = documentLine1.Offset + documentLine1.Length + temp1.Length;

                        te.ScrollTo(documentLine1.LineNumber + 1, temp1.Length);
                        rv= true;
                    }
                }
                else
                {
                    // When the caret is inside a line, the line is split without copying the
                    // indent, and the caret is placed just after the inserted break.
                    string temp1 = lineDelimiter;
                    te.Document.Insert(currentOffset, temp1);
                    te.CaretOffset = currentOffset + temp1.Length;
                    rv = true;
                }
            }
            return rv;
        }
    }
}
