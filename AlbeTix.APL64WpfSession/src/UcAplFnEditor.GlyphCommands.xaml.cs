/*
 * Routed commands for the function editor's comment glyphs, glyph matching, jump-to-line and code
 * folding are exposed here as static properties, each served by paired CanExecute and Executed
 * handlers. Most handlers find their editor by walking up the visual tree from
 * mainWindow.MostRecentKbdFocusedTextArea to a TextEditor. The comment-glyph CanExecute handlers
 * copy their result onto the matching toolbar button's IsEnabled. Most Executed handlers capture
 * Keyboard.FocusedElement first and pass it to mainWindow.FocusOnIntendedFocusTarget afterwards.
 * Deleting a ⟃ or ⟄ marker checks synContext's syntax nodes for the marker's line and removes one
 * character only when a node's position and length account for the marker.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Windows.Controls;
using BrideTo.Core;
using AlbeTix.SpecialFolderTools;
using AlbeTix.CodeCompareUtils;
using ICSharpCode.AvalonEdit;
using ICSharpCode.AvalonEdit.Document;
using BrideTo.Data;
using System.Windows.Threading;
using System.ComponentModel;
using AlbeTix.XMLTools;
using AlbeTix.WpfVisualTreeTools;
using System.Text.Json;
using ICSharpCode.AvalonEdit.Editing;
using AlbeTix.APL64WpfSession;
using System.Linq;
using System.Runtime.CompilerServices;
using ICSharpCode.AvalonEdit.Rendering;
using System.Windows.Documents;
using System.Windows.Controls.Primitives;
using System.Windows.Media.TextFormatting;
using System.Drawing.Printing;
using Xceed.Wpf.AvalonDock.Layout;
using ICSharpCode.AvalonEdit.Folding;
using static AlbeTix.APL64WpfSession.PreviewKeyDownSharedCommands;

namespace AlbeTix.APL64WpfSession
{
    /// <summary>
    /// Interaction logic for UcAplFnEditor.xaml
    /// </summary>
    public partial class UcAplFnEditor : UserControl, INotifyPropertyChanged
    {

        /// Define new commands as Read Only static members
        #region UcAplFnEditor_DelCommentLampGlyphCommand

        /// Public interface to pass command
        public static RoutedCommand DelCommentLampGlyphCommand
        {
            get
            {
                // Each command property returns its static backing field and has no setter, so
                // callers share the one RoutedCommand instance held in that field.
                return UcAplFnEditor._DelCommentLampGlyphCommand;
            }
        }
        #endregion UcAplFnEditor_DelCommentLampGlyphCommand

        #region UcAplFnEditor_AddStartInlineCommentGlyphCommand

        /// Public interface to pass command
        public static RoutedCommand AddStartInlineCommentGlyphCommand
        {
            get
            {
                return UcAplFnEditor._AddStartInlineCommentGlyphCommand;
            }
        }
        #endregion UcAplFnEditor_AddStartInlineCommentGlyphCommand

        #region UcAplFnEditor_DeleteStartInlineCommentGlyphCommand

        /// Public interface to pass command
        public static RoutedCommand DeleteStartInlineCommentGlyphCommand
        {
            get
            {
                return UcAplFnEditor._DeleteStartInlineCommentGlyphCommand;
            }
        }
        #endregion UcAplFnEditor_DeleteStartInlineCommentGlyphCommand

        #region UcAplFnEditor_AddEndInlineCommentGlyphCommand

        /// Public interface to pass command
        public static RoutedCommand AddEndInlineCommentGlyphCommand
        {
            get
            {
                return UcAplFnEditor._AddEndInlineCommentGlyphCommand;
            }
        }
        #endregion UcAplFnEditor_AddEndInlineCommentGlyphCommand

        #region UcAplFnEditor_DeleteEndInlineCommentGlyphCommand

        /// Public interface to pass command
        public static RoutedCommand DeleteEndInlineCommentGlyphCommand
        {
            get
            {
                return UcAplFnEditor._DeleteEndInlineCommentGlyphCommand;
            }
        }
        #endregion UcAplFnEditor_DeleteEndInlineCommentGlyphCommand

        #region UcAplFnEditor_MatchAndTagGlyphsCommand

        /// Public interface to pass command
        public static RoutedCommand MatchAndTagGlyphsCommand
        {
            get
            {
                return UcAplFnEditor._MatchAndTagGlyphsCommand;
            }
        }

        #endregion UcAplFnEditor_MatchAndTagGlyphsCommand

        #region UcAplFnEditor_JumpToLineCommand

        /// Public interface to pass command
        public static RoutedCommand JumpToCommand
        {
            get
            {
                return UcAplFnEditor._jumpToCommand;
            }
        }
        #endregion UcAplFnEditor_JumpToLineCommand

        #region UcAplFnEditor_OutliningToggleAllRegionCommand

        /// Public interface to pass command
        public static RoutedCommand OutliningToggleAllRegionCommand
        {
            get
            {
                return UcAplFnEditor._OutliningToggleAllRegionCommand;
            }
        }
        #endregion UcAplFnEditor_OutliningToggleAllRegionCommand

        #region UcAplFnEditor_OutliningToggleCurrentRegionCommand

        /// Public interface to pass command
        public static RoutedCommand OutliningToggleCurrentRegionCommand
        {
            get
            {
                return UcAplFnEditor._OutliningToggleCurrentRegionCommand;
            }
        }
        #endregion UcAplFnEditor_OutliningToggleCurrentRegionCommand

        #region UcAplFnEditor_OutliningCollapseAllRegionCommand

        /// Public interface to pass command
        public static RoutedCommand OutliningCollapseAllRegionCommand
        {
            get
            {
                return UcAplFnEditor._OutliningCollapseAllRegionCommand;
            }
        }
        #endregion UcAplFnEditor_OutliningCollapseAllRegionCommand

        #region UcAplFnEditor_OutliningCollapseCurrentRegionCommand

        /// Public interface to pass command
        public static RoutedCommand OutliningCollapseCurrentRegionCommand
        {
            get
            {
                return UcAplFnEditor._OutliningCollapseCurrentRegionCommand;
            }
        }
        #endregion UcAplFnEditor_OutliningCollapseCurrentRegionCommand

        #region UcAplFnEditor_DelCommentLampGlyphCommand

        /// Internal logic for command handler, first check if event can be executed
        private void AddCommentLampGlyphCommand_Executed(Object sender, ExecutedRoutedEventArgs e)
        {
            // The shared AddComment_OnClick runs only when the most recently keyboard-focused text
            // area sits inside a TextEditor that is not read-only. Focus is restored only when
            // such a text area exists.
            try
            {
                var tx = mainWindow?.MostRecentKbdFocusedTextArea;
                if (tx != null)
                {
                    // Focus is captured before the shared command edits the text so that
                    // FocusOnIntendedFocusTarget can hand it back afterwards.
                    var prevfocuselem = Keyboard.FocusedElement;
                    var ncur = tx.FindUpVisualTree<ICSharpCode.AvalonEdit.TextEditor>();
                    if (ncur != null && ncur.IsReadOnly == false)
                    {
                        // Use the shared command
                        PreviewKeyDownSharedCommands.AddComment_OnClick(sender, e, this);
                    }
                    mainWindow?.FocusOnIntendedFocusTarget(prevfocuselem as UIElement);
                }
            }
            catch (Exception ex)
            {
                // Any exception from the editor lookup or the shared command is caught and shown
                // in a message box, so it does not propagate out of the command handler.
                MessageBox.Show("Add comment to beginning of line: Failed" + "\n" + ex.Message);
            }
        }

        /// Handles CanExecute event
        private void DelCommentLampGlyphCommand_CanExecute(Object sender, CanExecuteRoutedEventArgs e)
        {
            // The result starts as false, so a missing window, text area or editor, or a read-only
            // editor, leaves both the command and bnDelComment disabled.
            e.CanExecute = false;
            var tx = mainWindow?.MostRecentKbdFocusedTextArea;
            if (tx != null)
            {
                var ncur = tx.FindUpVisualTree<ICSharpCode.AvalonEdit.TextEditor>();
                if (ncur != null && ncur.IsReadOnly == false)
                {
                    bool res = false;

                    // With no selection, only the caret's line is tested.
                    int startLine = ncur.TextArea.Caret.Line;
                    int endLine = startLine;
                    if(ncur.SelectionLength > 0)
                    {
                        startLine = Math.Min(ncur.TextArea.Selection.StartPosition.Line, ncur.TextArea.Selection.EndPosition.Line);
                        endLine = Math.Max(ncur.TextArea.Selection.StartPosition.Line, ncur.TextArea.Selection.EndPosition.Line);
                    }

                    // The range includes endLine, and the loop stops at the first line that
                    // qualifies.
                    for (int i= startLine; i < endLine + 1; i++)
                    {
                        DocumentLine line; 
                        line = ncur.Document.GetLineByNumber(i);
                        // Get the text on the current line
                        string lineText = ncur.Document.GetText(line.Offset, line.Length).TrimStart();
                        // Leading whitespace is trimmed so an indented ⍝ still counts. The length
                        // test keeps blank or whitespace-only lines away from Substring.
                        if(lineText.Length > 0 && lineText.Substring(0, 1) == "⍝")
                        {
                            res = true;
                            break; // all we need is one occurrence
                        }

                    }
                    e.CanExecute = res;
                }
            }
            // The toolbar button mirrors the command state on every query, including the false
            // case when no editor is found.
            bnDelComment.IsEnabled = e.CanExecute;
        }

        /// Internal logic for command handler
        private void DelCommentLampGlyphCommand_Executed(Object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                // No read-only or comment-presence test is made here; those gates live in
                // DelCommentLampGlyphCommand_CanExecute, and the edit itself is done by the shared
                // DelComment_OnClick.
                var prevfocuselem = Keyboard.FocusedElement;

                // Use the shared command
                PreviewKeyDownSharedCommands.DelComment_OnClick(sender, e, this);

                mainWindow?.FocusOnIntendedFocusTarget(prevfocuselem as UIElement);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Delete comment from beginning of line: Failed" + "\n" + ex.Message);
            }
        }
        #endregion UcAplFnEditor_DelCommentLampGlyphCommand

        #region UcAplFnEditor_AddStartInlineCommentGlyphCommand

        /// Handles CanExecute event
        private void AddStartInlineCommentGlyphCommand_CanExecute(Object sender, CanExecuteRoutedEventArgs e)
        {
            // Adding a start marker needs no existing text, so the command is enabled whenever the
            // focused editor is writable.
            e.CanExecute = false;
            var tx = mainWindow?.MostRecentKbdFocusedTextArea;
            if (tx != null)
            {
                var ncur = tx.FindUpVisualTree<ICSharpCode.AvalonEdit.TextEditor>();
                if (ncur != null)
                    e.CanExecute = ncur.IsReadOnly == false ? true : false;
            }
            bnAddStartInlineComment.IsEnabled = e.CanExecute;
        }

        /// Internal logic for command handler
        private void AddStartInlineCommentGlyphCommand_Executed(Object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                var prevfocuselem = Keyboard.FocusedElement;

                // Use the shared command
                PreviewKeyDownSharedCommands.AddStartInlineComment_OnClick(sender, e, this);

                mainWindow?.FocusOnIntendedFocusTarget(prevfocuselem as UIElement);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Add Start Inline Comment: Failed" + "\n" + ex.Message);
            }
        }
        #endregion UcAplFnEditor_AddStartInlineCommentGlyphCommand

        #region UcAplFnEditor_DeleteStartInlineCommentGlyphCommand

        /// Determines whether the Delete Start Inline Comment can execute
        private bool CanExecuteDeleteStartInlineCommentGlyphCommand()
        {
            // Uses the same editor lookup as the other CanExecute handlers but returns a bool, so
            // one result can drive both e.CanExecute and the button.
            var tx = mainWindow?.MostRecentKbdFocusedTextArea;
            if (tx != null)
            {
                var ncur = tx.FindUpVisualTree<ICSharpCode.AvalonEdit.TextEditor>();
                if (ncur != null && ncur.IsReadOnly == false)
                {
                    // Without a selection, any ⟃ anywhere in the document enables the command, not
                    // just one near the caret. With a selection, the tested window starts one
                    // character early so a marker just before the selection counts. SelectionStart
                    // 10 with SelectionLength 5 tests Substring(9, 6), offsets 9 through 14.
                    if (ncur.SelectionLength == 0)
                        return ncur.Text.Contains('⟃');
                    else
                        return ncur.Text.Substring(ncur.SelectionStart > 0 ?  ncur.SelectionStart - 1 : ncur.SelectionStart,
                            ncur.SelectionStart > 0 ? ncur.SelectionLength + 1 : ncur.SelectionLength).Contains('⟃');
                }
                // Reached when the editor is missing or read-only.
                return false;
            }
            else
                return false;
        }

        /// Handles CanExecute event
        private void DeleteStartInlineCommentGlyphCommand_CanExecute(Object sender, CanExecuteRoutedEventArgs e)
        {
            // One result feeds both the routed command and bnDelStartInlineComment.
            bnDelStartInlineComment.IsEnabled = e.CanExecute = CanExecuteDeleteStartInlineCommentGlyphCommand();
        }

        /// Internal logic for command handler
        private void DeleteStartInlineCommentGlyphCommand_Executed(Object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                var prevfocuselem = Keyboard.FocusedElement;

                // Returning here also skips the focus restore at the end of the try block.
                if (mainWindow == null)
                    return;

                if (mainWindow.MostRecentKbdFocusedTextArea == null) 
                    return;

                var nTextEditor = mainWindow.MostRecentKbdFocusedTextArea.FindUpVisualTree<ICSharpCode.AvalonEdit.TextEditor>();
                // synNodes is reused for each line examined. Each GetSynNodes call passes
                // AvalonEdit's one-based line number minus one, for a single line.
                SynNodes? synNodes = null;
                if (nTextEditor != null)
                {
                    bool found = false;
                    if (nTextEditor.SelectionLength == 0)
                    {
                        //  find the first instance of the comment start character before the caret and erase it
                        var co = nTextEditor.CaretOffset;
                        // Backward search: posclosetoco is the document offset of the last ⟃
                        // strictly before the caret, or -1 when there is none.
                        int posclosetoco = nTextEditor.Text.Substring(0, co).LastIndexOf('⟃') ;
                        int lineoffset = 0;
                        while (posclosetoco != -1)
                        {
                            TextLocation loc = nTextEditor.Document.GetLocation(posclosetoco);
                            // Syntax node positions are relative to their line, so lineoffset, the
                            // line's start offset, converts them to document offsets in the tests
                            // below.
                            lineoffset = nTextEditor.Document.GetLineByOffset(posclosetoco).Offset;
                            synNodes = synContext.GetSynNodes(loc.Line - 1, loc.Line - 1);
                            if (synNodes == null)
                                break;
                            // Picks the last node on the line that starts at or before the marker,
                            // reaches at least to it, has a ⟃ in its text and is neither PendingOK
                            // nor Error. Example: with the line at offset 100 and the marker at
                            // 112, a node at Position 10 with Length 6 spans 110 to 116 and
                            // qualifies if its text holds ⟃.
                            var comNode = synNodes.LastOrDefault(x => x.Position + lineoffset <= posclosetoco &&
                                x.Type != SynType.PendingOK &&
                                x.Type != SynType.Error && 
                                nTextEditor.Text.Substring(x.Position + lineoffset, x.Length)
                                .Contains('⟃') && x.Length + lineoffset + x.Position >= posclosetoco);
                            if (comNode != null)
                            {
                                // Only the node's first character is removed, and only when that
                                // character is ⟃. A node that merely contains the marker further
                                // in is passed over, and the search moves to the previous marker.
                                if(nTextEditor.Text.Substring(comNode.Position + lineoffset, 1) == "⟃")
                                {
                                    found = true;
                                    nTextEditor.Document.Remove(comNode.Position + lineoffset, 1);
                                    break;
                                }
                            }
                            // co takes the candidate's offset and posclosetoco drops by one, so
                            // the next LastIndexOf covers only offsets below the candidate. A
                            // candidate at offset 12 makes the next search span 0 through 11, and
                            // a candidate at 0 ends the search.
                            co = posclosetoco--;
                            if (posclosetoco < 0)
                                break;
                            posclosetoco = nTextEditor.Text.Substring(0, co).LastIndexOf('⟃');
                        }
                        // if haven't found it before the caret then check ahead in the line
                        if(found == false)
                        {
                            // Forward search from the caret to the end of the document.
                            // posclosetoco is relative to co, so posclosetoco + co is the document
                            // offset: with the caret at 20 and a marker at 25, posclosetoco is 5.
                            posclosetoco = nTextEditor.Text.Substring(nTextEditor.CaretOffset,
                                nTextEditor.Text.Length - nTextEditor.CaretOffset).IndexOf('⟃');
                            lineoffset = 0;
                            co = nTextEditor.CaretOffset;
                            while (posclosetoco != -1)
                            {
                                TextLocation loc = nTextEditor.Document.GetLocation(posclosetoco + co);
                                lineoffset = nTextEditor.Document.GetLineByOffset(posclosetoco + co).Offset;
                                synNodes = synContext.GetSynNodes(loc.Line - 1, loc.Line - 1);
                                // Uses the same span, type and ⟃ tests as the backward pass, but
                                // FirstOrDefault takes the earliest qualifying node on the line.
                                var comNode = synNodes.FirstOrDefault(x => x.Position + lineoffset <= posclosetoco + co &&
                                    x.Type != SynType.PendingOK &&
                                    x.Type != SynType.Error && 
                                    nTextEditor.Text.Substring(x.Position + lineoffset, x.Length)
                                    .Contains('⟃') && posclosetoco + co <= x.Length + x.Position + lineoffset);
                                if (comNode != null)
                                {
                                    if (nTextEditor.Text.Substring(comNode.Position + lineoffset, 1) == "⟃")
                                    {
                                        found = true;
                                        nTextEditor.Document.Remove(comNode.Position + lineoffset, 1);
                                        break;
                                    }
                                }
                                // Moves co just past the candidate. Continuing the example, co
                                // becomes 26 and the next IndexOf is relative to 26. The search
                                // stops once co reaches the end of the text.
                                co += posclosetoco + 1;
                                if (co >= nTextEditor.Text.Length)
                                    break;
                                posclosetoco = nTextEditor.Text.Substring(co,
                                    nTextEditor.Text.Length - co).IndexOf('⟃');
                            }
                        }

                    }
                    else
                    {
                        // Segments are handled from last to first, so removing a character in a
                        // later segment does not shift the offsets of segments still to be
                        // examined.
                        var segs = nTextEditor.TextArea.Selection.Segments.ToArray();
                        for (int i = segs.Length - 1; i >= 0; i--)
                        {
                            // Each segment's window starts one character before the segment,
                            // unless the segment begins at offset 0, so a marker just left of the
                            // selection is included. A segment at 10 with Length 4 gives
                            // Substring(9, 5).
                            int start = segs[i].StartOffset == 0 ? segs[i].StartOffset :
                                segs[i].StartOffset - 1;

                            int len = segs[i].StartOffset == 0 ? segs[i].Length :
                                segs[i].Length + 1;

                            string selstr = nTextEditor.Text.Substring(start, len);

                            // Do we have the commend character
                            if (selstr.Contains('⟃'))
                            {
                                int idx = 0;
                                int startAt = 0;
                                idx = selstr.IndexOf('⟃', startAt);
                                while (idx != -1)
                                {
                                    var nLineNum = 0;
                                    // idx is relative to the window, so adding start gives the
                                    // document offset. The line is looked up from that offset
                                    // because the marker may lie on any line the segment covers.
                                    int docpos = idx + start;
                                    DocumentLine line = nTextEditor.Document.GetLineByOffset(docpos);
                                    nLineNum = line.LineNumber;
                                    // Get the synNodes
                                    synNodes = synContext.GetSynNodes(nLineNum - 1, nLineNum - 1);
                                    // Removal here needs an InlineCommentStart node that begins
                                    // exactly at the marker, and the break limits each segment to
                                    // one removed marker.
                                    if (synNodes.FindLast(x => x.Type == SynType.InlineCommentStart && x.Position + line.Offset == docpos) != null)
                                    {
                                        nTextEditor.Document.Remove(docpos, 1);
                                        break;
                                    }
                                    if (startAt == len - 1)
                                        break;
                                    idx = selstr.IndexOf('⟃', startAt++);
                                }
                            }
                        }
                    }
                }

                mainWindow?.FocusOnIntendedFocusTarget(prevfocuselem as UIElement);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Delete Start Inline Comment: Failed" + "\n" + ex.Message);
            }
        }
        #endregion UcAplFnEditor_DeleteStartInlineCommentGlyphCommand

        #region UcAplFnEditor_AddEndInlineCommentGlyphCommand

        /// Handles CanExecute event
        private void AddEndInlineCommentGlyphCommand_CanExecute(Object sender, CanExecuteRoutedEventArgs e)
        {
            // As with start markers, only whether the editor is writable matters.
            e.CanExecute = false;
            var tx = mainWindow?.MostRecentKbdFocusedTextArea;
            if (tx != null)
            {
                var ncur = tx.FindUpVisualTree<ICSharpCode.AvalonEdit.TextEditor>();
                if (ncur != null)
                    e.CanExecute = ncur.IsReadOnly == false ? true : false;
            }
            bnAddEndInlineComment.IsEnabled = e.CanExecute;
        }

        /// Internal logic for command handler
        private void AddEndInlineCommentGlyphCommand_Executed(Object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                var prevfocuselem = Keyboard.FocusedElement;

                // Use the shared command
                PreviewKeyDownSharedCommands.AddEndInlineComment_OnClick(sender, e, this);

                mainWindow?.FocusOnIntendedFocusTarget(prevfocuselem as UIElement);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Add end inline Comment: Failed" + "\n" + ex.Message);
            }
        }
        #endregion UcAplFnEditor_AddEndInlineCommentGlyphCommand

        #region UcAplFnEditor_DeleteEndInlineCommentGlyphCommand

        /// Determines whether the Delete End Inline Comment can execute
        private bool CanExecuteDeleteEndInlineCommentGlyphCommand()
        {
            var tx = mainWindow?.MostRecentKbdFocusedTextArea;
            if (tx != null)
            {
                var ncur = tx.FindUpVisualTree<ICSharpCode.AvalonEdit.TextEditor>();
                if (ncur != null && ncur.IsReadOnly == false)
                {
                    // Without a selection, any ⟄ in the document enables the command. With a
                    // selection, the window reaches one character past the selection when that
                    // stays within the text. For a 50-character text, SelectionStart 45 and
                    // SelectionLength 5 give 51 > 50, so the window stays at offsets 45 through
                    // 49.
                    if (ncur.SelectionLength == 0)
                        return ncur.Text.Contains('⟄');
                    else
                        return ncur.Text.Substring(ncur.SelectionStart,
                            ncur.SelectionStart + ncur.SelectionLength + 1 <= ncur.Text.Length ? ncur.SelectionLength + 1 : ncur.SelectionLength).Contains('⟄');
                }
            }
            return false;
        }

        /// Handles CanExecute event
        private void DeleteEndInlineCommentGlyphCommand_CanExecute(Object sender, CanExecuteRoutedEventArgs e)
        {
            // One result feeds both the routed command and bnDelEndInlineComment.
            bnDelEndInlineComment.IsEnabled = e.CanExecute = CanExecuteDeleteEndInlineCommentGlyphCommand();
        }

        /// Internal logic for command handler
        private void DeleteEndInlineCommentGlyphCommand_Executed(Object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                var prevfocuselem = Keyboard.FocusedElement;

                if (mainWindow == null)
                    return;

                if(mainWindow.MostRecentKbdFocusedTextArea == null)
                    return;

                var nTextEditor = mainWindow.MostRecentKbdFocusedTextArea.FindUpVisualTree<ICSharpCode.AvalonEdit.TextEditor>();
                SynNodes? synNodes = null;
                if (nTextEditor != null)
                {
                    bool found = false;

                    if (nTextEditor.SelectionLength == 0)
                    {
                        var co = nTextEditor.CaretOffset;
                        // Backward search for the last ⟄ strictly before the caret, laid out as in
                        // the start-marker handler.
                        int posclosetoco = nTextEditor.Text.Substring(0, co).LastIndexOf('⟄');
                        int lineoffset = 0;
                        while (posclosetoco != -1)
                        {
                            TextLocation loc = nTextEditor.Document.GetLocation(posclosetoco);
                            lineoffset = nTextEditor.Document.GetLineByOffset(posclosetoco).Offset;
                            synNodes = synContext.GetSynNodes(loc.Line - 1, loc.Line - 1);
                            if (synNodes == null)
                                break;
                            // A line whose nodes are all PendingOK or Error ends the whole
                            // backward search rather than moving on to an earlier marker.
                            if (synNodes.Count(x => x.Type != SynType.PendingOK && x.Type != SynType.Error) == 0)
                                break;
                            // An end marker matches only when it is a node's last character, that
                            // is when Position + lineoffset + Length - 1 equals the marker offset.
                            // With the line at 100 and a node at Position 4 with Length 9, the
                            // node ends at 112, so only a ⟄ at 112 matches.
                            var comNode = synNodes.FirstOrDefault(x => posclosetoco == x.Position + lineoffset + x.Length - 1);
                            if (comNode != null)
                            {
                                found = true;
                                nTextEditor.Document.Remove(comNode.Position + lineoffset + comNode.Length - 1, 1);
                                break;
                            }
                            // The next LastIndexOf covers offsets below posclosetoco - 1. A
                            // rejected marker at 40 makes the search resume over offsets 0 through
                            // 38.
                            co = posclosetoco - 1;
                            posclosetoco = nTextEditor.Text.Substring(0, co).LastIndexOf('⟄');
                            
                        }
                        // if haven't found it before the caret then check ahead in the line
                        if (found == false)
                        {
                            // Forward search from the caret to the end of the text, with
                            // posclosetoco relative to co as in the start-marker handler.
                            posclosetoco = nTextEditor.Text.Substring(nTextEditor.CaretOffset,
                                nTextEditor.Text.Length - nTextEditor.CaretOffset).IndexOf('⟄');
                            lineoffset = 0;
                            co = nTextEditor.CaretOffset;
                            while (posclosetoco != -1)
                            {
                                TextLocation loc = nTextEditor.Document.GetLocation(posclosetoco + co);
                                lineoffset = nTextEditor.Document.GetLineByOffset(posclosetoco + co).Offset;
                                synNodes = synContext.GetSynNodes(loc.Line - 1, loc.Line - 1);

                                // Any node that is neither PendingOK nor Error and whose inclusive
                                // span covers the marker qualifies. The marker itself is removed
                                // at posclosetoco + co rather than at a node boundary.
                                var comNode = synNodes.FirstOrDefault(x => x.Position + lineoffset <= posclosetoco + co &&
                                    x.Type != SynType.PendingOK &&
                                    x.Type != SynType.Error &&
                                 posclosetoco + co <= x.Length + x.Position + lineoffset);
                                if (comNode != null)
                                {
                                    found = true;
                                    nTextEditor.Document.Remove(posclosetoco + co, 1);
                                    break;
                                }
                                co += posclosetoco + 1;
                                // When co equals the text length, IndexOf still runs once more on
                                // an empty string, returns -1 and ends the loop.
                                if (co > nTextEditor.Text.Length)
                                    break;
                                posclosetoco = nTextEditor.Text.Substring(co, nTextEditor.Text.Length - co).IndexOf('⟄');
                            }
                        }

                    }
                    else
                    {
                        var segs = nTextEditor.TextArea.Selection.Segments.ToArray();
                        // A single multi-line segment is scanned line by line. Any other
                        // selection, such as several segments or one segment on a single line,
                        // goes to the per-segment loop below.
                        if (segs.Length == 1 && nTextEditor.TextArea.Selection.IsMultiline)
                        {
                            int lineDelta = 1 + Math.Abs(nTextEditor.TextArea.Selection.EndPosition.Line - nTextEditor.TextArea.Selection.StartPosition.Line);
                            int start = segs[0].StartOffset;
                            int len = nTextEditor.Document.GetLineByOffset(segs[0].StartOffset).EndOffset < segs[0].StartOffset + segs[0].Length ?
                                segs[0].Length : segs[0].Length + 1;

                            string selstr = nTextEditor.Text.Substring(start, len);
                            bool found2 = false;

                            // selLine starts at the selection's first line, and each later pass
                            // advances it by one line.
                            var selLine = nTextEditor.Document.GetLineByOffset(segs[0].StartOffset);
                            
                            for (var d = 0; d < lineDelta; d++)
                            {
                                // Only one end marker is removed per command. Once found2 is set,
                                // the remaining lines are skipped.
                                if (found2 == true)
                                    break;

                                if (d == 0)
                                {
                                    // First line: the text runs from the selection start to the
                                    // end of that line. start stays at the segment start, so index
                                    // + start is a document offset.
                                    var ch = nTextEditor.Document.GetText(segs[0].StartOffset, selLine.EndOffset - segs[0].StartOffset);
                                    var index = ch.IndexOf('⟄', 0);
                                    if (index != -1)
                                    {
                                        synNodes = synContext.GetSynNodes(selLine.LineNumber - 1, selLine.LineNumber - 1);
                                        while (index != -1)
                                        {
                                            // The node test uses inclusive ends on both sides and
                                            // skips PendingOK and Error nodes.
                                            if (synNodes.Find(x => x.Type != SynType.PendingOK && x.Type != SynType.Error &&
                                                x.Position + selLine.Offset <= index + start && x.Position + selLine.Offset + x.Length >= index + start) != null)
                                            {
                                                found2 = true;
                                                nTextEditor.Document.Remove(index + start, 1);
                                                break;
                                            }
                                            // The next IndexOf begins past the marker just
                                            // rejected.
                                            if (index + 1 < ch.Length)
                                                index = ch.IndexOf('⟄', index + 1);
                                            else
                                                break;
                                        }
                                    }
                                }
                                else if (d == lineDelta - 1 && !found2)
                                {
                                    // Last line: the text runs from the line start up to the
                                    // segment end, plus one character when the segment stops
                                    // before the line's end, so a marker right after the selection
                                    // is included. start moves to the line start.
                                    selLine = nTextEditor.Document.GetLineByNumber(selLine.LineNumber + 1);
                                    var ch = nTextEditor.Document.GetText(selLine.Offset, (segs[0].EndOffset == selLine.EndOffset ? 0 : 1) + segs[0].EndOffset - selLine.Offset);
                                    start = selLine.Offset;
                                    var index = ch.IndexOf('⟄', 0);
                                    if (index != -1)
                                    {
                                        synNodes = synContext.GetSynNodes(selLine.LineNumber - 1, selLine.LineNumber - 1);
                                        while (index != -1)
                                        {
                                            if (synNodes.Find(x => x.Type != SynType.PendingOK && x.Type != SynType.Error &&
                                                x.Position + selLine.Offset <= index + start && x.Position + selLine.Offset + x.Length >= index + start) != null)
                                            {
                                                found2 = true;
                                                nTextEditor.Document.Remove(index + start, 1);
                                                break;
                                            }
                                            if (index + 1 < ch.Length)
                                                index = ch.IndexOf('⟄', index + 1);
                                            else
                                                break;
                                        }
                                    }
                                }
                                else if(!found2)
                                {
                                    // Middle lines are scanned in full, from line start to line
                                    // end.
                                    selLine = nTextEditor.Document.GetLineByNumber(selLine.LineNumber + 1);
                                    var ch = nTextEditor.Document.GetText(selLine.Offset, selLine.Length);
                                    start = selLine.Offset;
                                    var index = ch.IndexOf('⟄', 0);
                                    if (index != -1)
                                    {
                                        synNodes = synContext.GetSynNodes(selLine.LineNumber - 1, selLine.LineNumber - 1);
                                        while (index != -1)
                                        {
                                            if (synNodes.Find(x => x.Type != SynType.PendingOK && x.Type != SynType.Error &&
                                                x.Position + selLine.Offset <= index + start && x.Position + selLine.Offset + x.Length >= index + start) != null)
                                            {
                                                found2 = true;
                                                nTextEditor.Document.Remove(index + start, 1);
                                                break;
                                            }
                                            // ch holds the whole line here, so its length equals
                                            // selLine.Length.
                                            if (index + 1 < selLine.Length)
                                                index = ch.IndexOf('⟄', index + 1);
                                            else
                                                break;
                                        }
                                    }
                                }
                            }


                        }
                        else
                        {
                            // Segments are processed last to first so that a removal does not
                            // shift segments still to be checked.
                            for (int i = segs.Length - 1; i >= 0; i--)
                            {
                                int start = segs[i].StartOffset;

                                // The window grows by one character past the segment unless the
                                // segment already runs beyond the end of its starting line. On a
                                // line ending at offset 30, a segment at 10 with Length 5 gives 30
                                // < 15 false, so len is 6.
                                int len = nTextEditor.Document.GetLineByOffset(segs[i].StartOffset).EndOffset < segs[i].StartOffset + segs[i].Length
                                    ? segs[i].Length
                                    : segs[i].Length + 1;

                                string selstr = nTextEditor.Text.Substring(start, len);

                                // Do we have the commend character
                                if (selstr.Contains('⟄'))
                                {
                                    int idx = 0;
                                    int startAt = 0;
                                    idx = selstr.IndexOf('⟄', startAt);
                                    while (idx != -1)
                                    {
                                        var nLineNum = 0;
                                        int docpos = idx + start;
                                        // The line is taken from the segment's start, so every
                                        // marker in this segment is tested against that line's
                                        // nodes.
                                        DocumentLine line = nTextEditor.Document.GetLineByOffset(segs[i].StartOffset);
                                        nLineNum = line.LineNumber;
                                        // Get the synNodes
                                        synNodes = synContext.GetSynNodes(nLineNum - 1, nLineNum - 1);
                                        // A null node list ends the scan of this segment only; the
                                        // outer loop carries on with the previous segment.
                                        if (synNodes == null)
                                            break;
                                        // The break limits each segment to one removed marker.
                                        // After a rejected marker, the next IndexOf resumes just
                                        // past it, and idx reaching the window's last character
                                        // ends the scan.
                                        if (synNodes.FindLast(x => x.Type != SynType.PendingOK && x.Type != SynType.Error &&
                                            x.Position + line.Offset <= docpos && x.Position + line.Offset + x.Length >= docpos) != null)
                                        {
                                            nTextEditor.Document.Remove(docpos, 1);
                                            break;
                                        }
                                        if (idx == len - 1)
                                            break;
                                        idx = selstr.IndexOf('⟄', idx + 1);
                                    }
                                }
                            }
                        }
                    }
                }

                mainWindow?.FocusOnIntendedFocusTarget(prevfocuselem as UIElement);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Delete End Inline Comment: Failed" + "\n" + ex.Message);
            }
        }
        #endregion UcAplFnEditor_DeleteEndInlineCommentGlyphCommand

        /// Handles CanExecute event
        private void MatchAndTagGlyphsCommand_CanExecute(Object sender, CanExecuteRoutedEventArgs e)
        {
            // Glyph matching is always enabled.
            e.CanExecute = true;
        }

        /// Internal logic for command handler
        private void MatchAndTagGlyphsCommand_Executed(Object sender, ExecutedRoutedEventArgs e)
        {
            var prevfocuselem = Keyboard.FocusedElement;

            // The text area to match is chosen by fnStyle: the line-by-line style uses
            // APLTextEditor, and any other style uses avEditCurr.
            if (fnStyle == FnStyle.lineByLine)
                mainWindow?.SetCaretOffsetMatchGlyphs(APLTextEditor.TextArea, true, true, false);
            else
                mainWindow?.SetCaretOffsetMatchGlyphs(avEditCurr.TextArea, true, true, false);           

            mainWindow?.FocusOnIntendedFocusTarget(prevfocuselem as UIElement);
        }

        /// Handles CanExecute event
        private void JumpToCommand_CanExecute(Object sender, CanExecuteRoutedEventArgs e)
        {
            // Always enabled; no editor state is consulted.
            e.CanExecute = true;
        }

        /// <summary>
        /// Only opens the main window's jump-to-line dialogue. It neither captures nor restores
        /// keyboard focus, and it does nothing when mainWindow is null.
        /// </summary>
        public void JumpToCommand_Executed(Object sender, ExecutedRoutedEventArgs e)
        {
            // Activate a dialogue which has a box to enter a line number
            mainWindow?.ShowJumpToLineDialogue();
        }      

        /// Handles CanExecute event
        private void OutliningToggleAllRegionCommand_CanExecute(Object sender, CanExecuteRoutedEventArgs e)
        {
            // The outlining commands are enabled only when HasRegion reports a folding region.
            e.CanExecute = HasRegion();
        }

        /// Internal logic for command handler
        private void OutliningToggleAllRegionCommand_Executed(Object sender, ExecutedRoutedEventArgs e)
        {
            var prevfocuselem = Keyboard.FocusedElement;

            // co holds the caret offset restored after the foldings change. It stays at the
            // current caret unless a folding matches the caret test below.
            int co = functionEditor.CaretOffset;

            foreach (var f in foldingManager.AllFoldings)
            {
                // Each folding's state is flipped on its own, so folded regions open and open ones
                // close, rather than all moving to one state.
                f.IsFolded = !f.IsFolded;
                // When this caret test matches a folding, co moves to that folding's start, so the
                // caret is placed at the folding's first line. If several foldings match, the last
                // one in AllFoldings wins.
                if(functionEditor.CaretOffset >= f.StartOffset && APLTextEditor.CaretOffset <= f.EndOffset)
                        co = f.StartOffset;
                var line = functionEditor.Document.GetLineByOffset(f.StartOffset).LineNumber - avalonEditLineNumberBias;
                if (f.IsFolded)
                {
                    // The LineCollapsed flag on the folding's first function line is kept in step
                    // with the new IsFolded state. Flags is cast to FnStmtFlags so HasFlag can
                    // test it, and the bit is set or cleared only when it differs.
                    if (((BrideTo.Core.FnStmtFlags)aplFnInfo.FnLinesInfo[line].Flags).HasFlag(BrideTo.Core.FnStmtFlags.LineCollapsed) == false)
                        aplFnInfo.FnLinesInfo[line].Flags |= BrideTo.Core.FnStmtFlags.LineCollapsed;
                }
                else
                {
                    if (((BrideTo.Core.FnStmtFlags)aplFnInfo.FnLinesInfo[line].Flags).HasFlag(BrideTo.Core.FnStmtFlags.LineCollapsed) == true)
                        aplFnInfo.FnLinesInfo[line].Flags &= ~BrideTo.Core.FnStmtFlags.LineCollapsed;
                }
            }
            // UpdateOutlining runs once all flags are updated; the caret is then restored and its
            // line scrolled into view.
            UpdateOutlining();
            functionEditor.CaretOffset = co;
            functionEditor.ScrollToLine(functionEditor.Document.GetLineByOffset(functionEditor.CaretOffset).LineNumber);
            mainWindow?.FocusOnIntendedFocusTarget(prevfocuselem as UIElement);
        }

        /// Handles CanExecute event
        private void OutliningToggleCurrentRegionCommand_CanExecute(Object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = HasRegion();
        }

        /// Internal logic for command handler
        private void OutliningToggleCurrentRegionCommand_Executed(Object sender, ExecutedRoutedEventArgs e)
        {
            var prevfocuselem = Keyboard.FocusedElement;

            // Toggling only the section at the caret is handed to UpdateCurrentFoldingSection.
            UpdateCurrentFoldingSection(FoldingSectionTargetStates.toggled);

            mainWindow?.FocusOnIntendedFocusTarget(prevfocuselem as UIElement);
        }

        /// Handles CanExecute event
        private void OutliningCollapseAllRegionCommand_CanExecute(Object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = HasRegion();
        }

        /// Internal logic for command handler
        private void OutliningCollapseAllRegionCommand_Executed(Object sender, ExecutedRoutedEventArgs e)
        {
            var prevfocuselem = Keyboard.FocusedElement;

            int co = functionEditor.CaretOffset;

            foreach (var f in foldingManager.AllFoldings)
            {
                // Collapse-all forces every folding closed and sets LineCollapsed on each
                // folding's first line, using the same caret and line-index rules as toggle-all.
                f.IsFolded = true;
                if (functionEditor.CaretOffset >= f.StartOffset && APLTextEditor.CaretOffset <= f.EndOffset)
                        co = f.StartOffset; 
                var line = functionEditor.Document.GetLineByOffset(f.StartOffset).LineNumber - avalonEditLineNumberBias;
                if (((BrideTo.Core.FnStmtFlags)aplFnInfo.FnLinesInfo[line].Flags).HasFlag(BrideTo.Core.FnStmtFlags.LineCollapsed) == false)
                   aplFnInfo.FnLinesInfo[line].Flags |= BrideTo.Core.FnStmtFlags.LineCollapsed;
            }
            UpdateOutlining();
            functionEditor.CaretOffset = co;
            functionEditor.ScrollToLine(functionEditor.Document.GetLineByOffset(APLTextEditor.CaretOffset).LineNumber);
            mainWindow?.FocusOnIntendedFocusTarget(prevfocuselem as UIElement);
        }

        /// Handles CanExecute event
        private void OutliningCollapseCurrentRegionCommand_CanExecute(Object sender, CanExecuteRoutedEventArgs e)
        {
            // Gated by HasRegion, like the other outlining commands.
            e.CanExecute = HasRegion();
        }
    }
}
