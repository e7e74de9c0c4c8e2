/*
 * Static helpers that edit an AvalonEdit TextEditor the way a code editor handles Tab, adding a
 * prefix and removing a prefix, plus one helper that previews the text a keystroke would produce.
 * Each editing helper takes the editor by ref. When the editor is null it does nothing and returns
 * false. Otherwise it branches on whether the selection is empty, spans lines or is made of
 * several segments. Edits that touch many offsets are either done in an order that keeps the
 * offsets still to be used valid, or built in a scratch TextEditor and written back with one
 * Replace. The preview helper only reads the document, and it reports the caret position within
 * the string it returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Dynamic;
using ICSharpCode.AvalonEdit;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Rendering;
using System.Windows.Threading;
using System.Windows.Shapes;
using AlbeTix.EnumLib;
using BrideTo.Core;
using ICSharpCode.AvalonEdit.Editing;
namespace AlbeTix.APL64WpfSession
{
    public class AvalonEditTools
    {
        /// <returns>true is tab processed, false if not processed - probably due to shift is true</returns>
        public static bool ProcessTabIntoTextEditor(ref TextEditor te, bool ShiftFlagged, bool ExpandTabsToSpaces, int NumberOfSpacesInTab, bool preserveSelection = false)
        {
            int caretIndexToInsert;
            string stringToInsert;
            // b stays false only when te is null; a flagged Shift returns false directly, and
            // every selection branch below sets b to true.
            bool b = false;
            if (te != null)
            {
                // A flagged Shift is reported back as not processed, so the caller keeps the key.
                if (ShiftFlagged)
                {
                    return false;
                }
                if (te.SelectionLength == 0)
                {
                    int caretOffset = te.CaretOffset;
                    DocumentLine documentLine = te.Document.GetLineByOffset(caretOffset);
                    if (ExpandTabsToSpaces)
                    {
                        // This counts the spaces needed to reach the next tab stop from the line
                        // start; NumberOfSpacesInTab must be positive or the modulo throws. With
                        // 4-space tabs and the caret 6 characters into the line, 6 % 4 = 2, so 4 -
                        // 2 = 2 spaces are inserted and the caret lands 8 characters in. At 8
                        // characters the remainder is 0 and a full 4 spaces are inserted.
                        int caretColumn = (caretOffset - documentLine.Offset) % NumberOfSpacesInTab;
                        caretColumn = caretColumn == 0 ? NumberOfSpacesInTab : NumberOfSpacesInTab - caretColumn;
                        caretIndexToInsert = caretColumn;
                        stringToInsert = new String(' ', caretColumn);
                    }
                    else
                    {
                        caretIndexToInsert = 1;
                        stringToInsert = "\t";
                    }
                    // BeginUpdate and EndUpdate make the insert and the selection change one undo
                    // step and one batch of change events.
                    te.Document.BeginUpdate();
                    te.Document.Insert(caretOffset, stringToInsert);
                    if (!preserveSelection)
                    {
                        te.SelectionLength = 0;
                    }
                    te.Document.EndUpdate();
                    b = true;
                }
                else if (te.TextArea.Selection.Segments.Count() == 1 && !te.TextArea.Selection.IsMultiline)
                {
                    int caretOffset = te.SelectionStart;
                    DocumentLine documentLine = te.Document.GetLineByOffset(caretOffset);
                    if (ExpandTabsToSpaces)
                    {
                        int caretColumn = (caretOffset - documentLine.Offset) % NumberOfSpacesInTab;
                        caretColumn = caretColumn == 0 ? NumberOfSpacesInTab : NumberOfSpacesInTab - caretColumn;
                        caretIndexToInsert = caretColumn;
                        stringToInsert = new String(' ', caretColumn);
                    }
                    else
                    {
                        caretIndexToInsert = 1;
                        stringToInsert = "\t";
                    }
                    te.Document.Insert(caretOffset, stringToInsert);
                    b = true;
                }
                else if (te.TextArea.Selection.Segments.Count() == 1 && te.TextArea.Selection.IsMultiline)
                {
                    int startTextStreamIndex = te.SelectionStart;
                    int selectLength = te.SelectionLength;
                    int lineNumberStart = te.Document.GetLineByOffset(startTextStreamIndex).LineNumber;
                    int lineNumberEnd = te.Document.GetLineByOffset((startTextStreamIndex + selectLength)).LineNumber;
                    if (lineNumberEnd > lineNumberStart && te.Document.GetLineByNumber(lineNumberEnd).Offset == startTextStreamIndex + selectLength)
                    {
                        lineNumberEnd--;
                    }
                    if (ExpandTabsToSpaces)
                    {
                        stringToInsert = new String(' ', NumberOfSpacesInTab);
                    }
                    else
                    {
                        stringToInsert = "\t";
                    }
                    te.Document.BeginUpdate();
                    // Working from the last line up, each insert only shifts text below the lines
                    // still to be done.
                    for (int i = lineNumberEnd; i >= lineNumberStart; i--)
                    {
                        DocumentLine documentLine = te.Document.GetLineByNumber(i);
                        te.Document.Insert(documentLine.Offset, stringToInsert);
                    }
                    if (preserveSelection)
                    {
                        // Only the first line's prefix lies before the selection start, so the
                        // start moves by one prefix. The length grows by one prefix for each
                        // further line: three lines with a 4-space prefix give start + 4 and
                        // length + 8.
                        te.SelectionStart = startTextStreamIndex + stringToInsert.Length;
                        te.SelectionLength = selectLength + ((lineNumberEnd - lineNumberStart) * stringToInsert.Length);
                    }
                    te.Document.EndUpdate();
                    b = true;
                }
                else
                {
                    // Several segments, as in a rectangular selection: the tab goes on every
                    // covered line at the column where the first segment starts.
                    int selectStart = te.SelectionStart;
                    DocumentLine documentLine = te.Document.GetLineByOffset(selectStart);
                    DocumentLine documentLine2 = te.Document.GetLineByOffset(selectStart + te.SelectionLength);
                    if (ExpandTabsToSpaces)
                    {
                        // The padding is computed once from the first line's column and reused for
                        // every line.
                        int caretColumn = (selectStart - documentLine.Offset) % NumberOfSpacesInTab;
                        caretColumn = caretColumn == 0 ? NumberOfSpacesInTab : NumberOfSpacesInTab - caretColumn;
                        caretIndexToInsert = caretColumn;
                        stringToInsert = new String(' ', caretColumn);
                    }
                    else
                    {
                        caretIndexToInsert = 1;
                        stringToInsert = "\t";
                    }
                    List<SelectionSegment> selectSegs = te.TextArea.Selection.Segments.ToList();
                    List<int> insertPoints = new List<int>();
                    // leftMostIndex keeps the first segment's length, which later serves as the
                    // width of the restored rectangle.
                    int leftMostIndex = 0;
                    for (int i = 0; i < selectSegs.Count(); i++)
                    {
                        SelectionSegment seg = selectSegs[i];
                        if (i == 0)
                        {
                            leftMostIndex = seg.Length;
                        }
                        DocumentLine firstLineRect = te.Document.GetLineByOffset(seg.StartOffset);
                        DocumentLine lastLineRect = te.Document.GetLineByOffset(seg.EndOffset);
                        int startLine = seg.StartOffset;
                        int lineNum;
                        int lineNumMin = Math.Min(firstLineRect.LineNumber, lastLineRect.LineNumber);
                        int lineNumMax = Math.Max(firstLineRect.LineNumber, lastLineRect.LineNumber);
                        for (lineNum = lineNumMin; lineNum <= lineNumMax; lineNum++)
                        {
                            DocumentLine dl = te.Document.GetLineByNumber(lineNum);
                            // The first line's column offset is applied to this line and clamped
                            // to its end, so a short line gets the text at its end rather than
                            // running into the next line.
                            insertPoints.Add(Math.Min(dl.Offset + selectStart - documentLine.Offset, dl.EndOffset));
                        }
                    }
                    int deltaIndex = 0;
                    te.Document.BeginUpdate();
                    te.SelectionLength = 0;
                    // This relies on insertPoints being in ascending order. Each earlier insert
                    // pushes the later points right by one string length, which deltaIndex adds
                    // back. Points 10, 30 and 50 with a 2-character string are used as 10, 32 and
                    // 54.
                    foreach (int ip in insertPoints)
                    {
                        te.Document.Insert(ip + deltaIndex, stringToInsert);
                        deltaIndex = deltaIndex + stringToInsert.Length;
                    }
                    if (preserveSelection)
                    {
                        // The rectangle is rebuilt from the caret's line and column, with one row
                        // per original segment and leftMostIndex columns wide, and the saved caret
                        // offset is then restored.
                        int caretOffset = te.CaretOffset;
                        int caretLine = te.Document.GetLineByOffset(caretOffset).LineNumber;
                        int caretCol = te.Document.GetLocation(caretOffset).Column;
                        int lastLine = caretLine + selectSegs.Count - 1;
                        te.TextArea.Selection = new RectangleSelection(te.TextArea, new TextViewPosition(caretLine, caretCol), new TextViewPosition(lastLine, caretCol + leftMostIndex));
                        te.CaretOffset = caretOffset;
                    }
                    te.Document.EndUpdate();
                    b = true;
                }
            }
            return b;
        }

        public static bool InsertStringIntoTextEditor(ref TextEditor te, String stringToInsert, bool preserveSelection = false, bool insertStringIntoStartTextEditorLine = false, bool fullLineSelection = false, bool setcaretpos = true, bool insertEndOfSelection = false)
        {
            // Inserts stringToInsert either at the start of every selected line, when
            // insertStringIntoStartTextEditorLine is set, or at the caret or each selection
            // segment. It returns true whenever te is not null.
            bool b = false;
            if (te != null)
            {
                // The caret offset and column are captured before any edit, because both are used
                // to restore or adjust the caret afterwards.
                int caretOffset = te.CaretOffset;
                int caretColumn = te.TextArea.Caret.Column;
                if (insertStringIntoStartTextEditorLine)
                {
                    if (te.TextArea.Selection.IsEmpty == true)
                    {
                        // With no selection, the string goes at the start of the caret's line.
                        int caretLineIndex = te.Document.GetLineByOffset(caretOffset).Offset;
                        te.Document.Insert(caretLineIndex, stringToInsert);
                        if (setcaretpos)
                        {
                            // Setting the saved column number again keeps the caret at the column
                            // it reported before the insert.
                            te.TextArea.Caret.Column = caretColumn;
                        }
                    }
                    else
                    {
                        TextViewPosition begPos = te.TextArea.Selection.StartPosition;
                        TextViewPosition endPos = te.TextArea.Selection.EndPosition;
                        int minLine = Math.Min(begPos.Line, endPos.Line);
                        int maxLine = Math.Max(begPos.Line, endPos.Line);
                        int offsetAdjust = 0;
                        // A selection that ends at column 1 of a lower line, whichever way it was
                        // dragged, leaves that line out. offsetAdjust records that the later
                        // reselection must stretch past the newline to the start of that line
                        // again.
                        if ((endPos.Column == 1 && (begPos.Line < endPos.Line)) ||
                            (begPos.Column == 1 && (begPos.Line > endPos.Line)))
                        {
                            maxLine = maxLine - 1;
                            offsetAdjust = 1;
                        }
                        int numSelectedLines = 1 + maxLine - minLine;
                        // A scratch TextEditor holds a copy of the selected lines. The prefixes
                        // are added there, and the block is written back with one Replace, so the
                        // document sees a single change.
                        TextEditor ted = new TextEditor();
                        DocumentLine dlSel = te.Document.GetLineByNumber(minLine);
                        int startTextIndex = dlSel.Offset;
                        dlSel = te.Document.GetLineByNumber(maxLine);
                        int endTextIndex = dlSel.EndOffset;
                        int deltaIndex = 0;
                        int selectTxtLength = endTextIndex - startTextIndex;
                        ted.Text = te.Document.GetText(startTextIndex, selectTxtLength);
                        bool caretAdjusted = false;
                        for (int i = 0; i < numSelectedLines; i++)
                        {
                            int curLineStartIndex = ted.Document.GetLineByNumber(1 + i).Offset;
                            ted.Document.Insert(curLineStartIndex, stringToInsert);
                            deltaIndex = deltaIndex + stringToInsert.Length;
                            // If the caret is on the first selected line, only that line's prefix
                            // counts as lying before it; otherwise the caret moves by every
                            // prefix. With 3 lines and a 1-character string, the caret moves by 1
                            // or by 3.
                            if (i == 0 && te.TextArea.Caret.Line == minLine)
                            {
                                caretOffset = caretOffset + stringToInsert.Length;
                                caretAdjusted = true;
                            }
                        }
                        if (!caretAdjusted)
                        {
                            caretOffset = caretOffset + deltaIndex;
                        }
                        te.TextArea.Document.Replace(startTextIndex, selectTxtLength, ted.Text);

                        if (!preserveSelection)
                        {
                            te.SelectionLength = 0;
                        }
                        else if (fullLineSelection)
                        {
                            te.TextArea.ClearSelection();
                            // Reselects whole lines from the start of minLine to the end of
                            // maxLine. When offsetAdjust is 1 it adds Environment.NewLine.Length,
                            // so the selection again ends at the start of the line that was left
                            // out.
                            te.Select(te.Document.GetLineByNumber(minLine).Offset,
                                     (offsetAdjust * Environment.NewLine.Length) + te.Document.GetLineByNumber(maxLine).EndOffset -
                                     te.Document.GetLineByNumber(minLine).Offset);
                        }
                        if (setcaretpos)
                        {
                            te.CaretOffset = caretOffset;
                        }
                    }
                }
                else
                {
                    // Without line-start mode, the text goes at the caret, or at the start or end
                    // of each selection segment.
                    TextArea ta = te.TextArea;
                    if (te.TextArea.Selection.IsEmpty == true)
                    {
                        te.Document.Insert(caretOffset, stringToInsert);
                        // The caret is placed right after the inserted text.
                        te.CaretOffset = caretOffset + stringToInsert.Length;
                    }
                    else
                    {
                        // Only a multi-line selection with more than one segment is restored as a
                        // rectangle.
                        bool isRectSel = te.TextArea.Selection.IsMultiline && te.TextArea.Selection.Segments.Count() > 1;
                        int savedSelStart = te.SelectionStart;
                        int savedSelLen = te.SelectionLength;
                        List<int> savedInsertIndcsR2L = new List<int>();
                        int col, colStart, colEnd;
                        // Get mutltiple selections from the text editor
                        var selections = te.TextArea.Selection.Segments.ToArray();
                        // Segments are handled from last to first, so each insert leaves the
                        // offsets of the segments still to be done unchanged.
                        int[] selIndices = new int[selections.Length];

                        // Loop through selections in reverse order
                        for (int i = selections.Length - 1; i >= 0; i--)
                        {
                            // Get the starting index of the selection
                            selIndices[i] = selections[i].StartOffset;
                            int len = selections[i].Length;

                            // Insert text into the text editor at the start or end of the selection
                            if (insertEndOfSelection)
                            {
                                te.Document.Insert(selections[i].EndOffset, stringToInsert);
                            }
                            else
                            {
                                te.Document.Insert(selections[i].StartOffset, stringToInsert);
                            }
                        }
                        // Line numbers and visual columns are read from the selection as it stands
                        // after the inserts, before the next line clears it.
                        var docLine1 = te.Document.GetLocation(te.TextArea.Selection.Segments.First().StartOffset).Line;
                        var docLine2 = te.Document.GetLocation(te.TextArea.Selection.Segments.Last().StartOffset).Line;
                        colStart = te.TextArea.Selection.Segments.First().StartVisualColumn;
                        colEnd = te.TextArea.Selection.Segments.First().EndVisualColumn;
                        te.SelectionLength = 0;
                        if (preserveSelection)
                        {
                            if (isRectSel)
                            {
                                if (insertEndOfSelection)
                                {
                                    // Visual columns are zero-based and TextViewPosition columns
                                    // are one-based. After inserting at segment ends, the
                                    // rectangle keeps its columns plus 1; after inserting at
                                    // segment starts, it moves right by the string length.
                                    te.TextArea.Selection = new RectangleSelection(te.TextArea, new TextViewPosition(docLine1, (colStart) + 1), new TextViewPosition(docLine2, (colEnd) + 1));
                                }
                                else
                                {
                                    te.TextArea.Selection = new RectangleSelection(te.TextArea, new TextViewPosition(docLine1, colStart + stringToInsert.Length), new TextViewPosition(docLine2, colEnd + stringToInsert.Length));
                                }
                            }
                            else if (insertEndOfSelection)
                            {
                                te.Select(savedSelStart, savedSelLen);
                            }
                            else
                            {
                                // A plain selection is reselected from the saved range, moved
                                // right by the string length when the text went in front of it. A
                                // selection at 10 of length 5 with "ab" inserted before it becomes
                                // 12 of length 5 and still covers the same text.
                                te.Select(savedSelStart + stringToInsert.Length, savedSelLen);
                            }
                            if (te.SelectionLength > 0)
                            {
                                // The caret is placed at the end of the restored selection.
                                te.CaretOffset = te.Document.GetOffset(te.TextArea.Selection.EndPosition.Location);
                            }
                        }
                    }
                }
                b = true;
            }
            return b;
        }

        public static bool DeleteStringFromTextEditor(ref TextEditor te, String stringToDelete, bool preserveSelection = false, bool deleteStringFromStartTextEditorLine = false, bool fullLineSelection = false, bool setcaretpos = true)
        {
            // Mirrors InsertStringIntoTextEditor. It removes stringToDelete from line starts, or
            // the nearest occurrence before the caret or before each segment. It returns true
            // whenever te is not null.
            bool b = false;
            if (te != null)
            {
                int caretOffset = te.CaretOffset;
                int caretColumn = te.TextArea.Caret.Column;
                if (deleteStringFromStartTextEditorLine)
                {
                    if (te.TextArea.Selection.IsEmpty == true)
                    {
                        DocumentLine dl = te.Document.GetLineByOffset(caretOffset);
                        int caretLineIndex = dl.Offset;
                        if (dl.Length >= stringToDelete.Length) // string won't be on line if line is shorter with just curly braces and empty space for example
                        {
                            // The text is removed only when the line begins with exactly
                            // stringToDelete; otherwise the line is left as it is.
                            if (te.Document.GetText(caretLineIndex, stringToDelete.Length) == stringToDelete)
                            {
                                te.Document.Remove(caretLineIndex, stringToDelete.Length);
                            }
                        }
                        if (setcaretpos)
                        {
                            te.TextArea.Caret.Column = caretColumn;
                        }
                    }
                    else
                    {
                        TextViewPosition begPos = te.TextArea.Selection.StartPosition;
                        TextViewPosition endPos = te.TextArea.Selection.EndPosition;
                        int minLine = Math.Min(begPos.Line, endPos.Line);
                        int maxLine = Math.Max(begPos.Line, endPos.Line);
                        int offsetAdjust = 0;
                        // The same line-range rule as the insert helper applies: a selection
                        // ending at column 1 of a later line leaves that line out.
                        if ((endPos.Column == 1 && (begPos.Line < endPos.Line)) ||
                            (begPos.Column == 1 && (begPos.Line > endPos.Line)))
                        {
                            maxLine = maxLine - 1;
                            offsetAdjust = 1;
                        }
                        int numSelectedLines = 1 + maxLine - minLine;
                        // The lines are copied to a scratch editor, stripped there, and written
                        // back with one Replace.
                        TextEditor ted = new TextEditor();
                        DocumentLine dlSel = te.Document.GetLineByNumber(minLine);
                        int startTextIndex = dlSel.Offset;
                        dlSel = te.Document.GetLineByNumber(maxLine);
                        int endTextIndex = dlSel.EndOffset;
                        ted.Text = te.Document.GetText(startTextIndex, endTextIndex - startTextIndex);
                        int deltaIndex = 0;
                        bool caretAdjusted = false;
                        for (int i = 0; i < numSelectedLines; i++)
                        {
                            DocumentLine lineToDeleteStr = ted.Document.GetLineByNumber(1 + i);
                            int curStartLineIndex = lineToDeleteStr.Offset;

                            // Lines shorter than the string, or not starting with it, are skipped,
                            // so deltaIndex counts only the characters actually removed. Deleting
                            // a 2-character prefix from 2 of 3 lines gives 4.
                            bool stringToDeleteIsOnLine = (stringToDelete.Length <= lineToDeleteStr.Length);
                            if (stringToDeleteIsOnLine)
                            {
                                if (ted.Document.GetText(curStartLineIndex, stringToDelete.Length) == stringToDelete)
                                {
                                    ted.Document.Remove(curStartLineIndex, stringToDelete.Length);
                                    deltaIndex = deltaIndex + stringToDelete.Length;
                                    // A caret on the first selected line moves back by one string
                                    // length when that line was stripped. In every other case it
                                    // moves back by the total removed.
                                    if (i == 0 && te.TextArea.Caret.Line == minLine)
                                    {
                                        caretOffset = caretOffset - stringToDelete.Length;
                                        caretAdjusted = true;
                                    }
                                }
                            }
                        }
                        if (!caretAdjusted)
                        {
                            caretOffset = caretOffset - deltaIndex;
                        }
                        te.Document.Replace(startTextIndex, endTextIndex - startTextIndex, ted.Text);

                        if (!preserveSelection)
                        {
                            te.TextArea.ClearSelection();
                        }
                        else if (fullLineSelection)
                        {
                            te.TextArea.ClearSelection();
                            te.Select(te.Document.GetLineByNumber(minLine).Offset,
                                     (offsetAdjust * Environment.NewLine.Length) + te.Document.GetLineByNumber(maxLine).EndOffset -
                                     te.Document.GetLineByNumber(minLine).Offset);
                        }
                        if (setcaretpos)
                        {
                            // The clamp keeps the caret inside the document, because the
                            // subtraction can go below 0 or past the new end.
                            te.CaretOffset = Math.Max(0, Math.Min(te.Document.TextLength, caretOffset));
                        }
                    }
                }
                else
                {
                    if (te.TextArea.Selection.IsEmpty == true)
                    {
                        // With no selection, the last occurrence lying wholly before the caret is
                        // removed, however far back it is. With "abXcdX" before the caret and "X",
                        // the X at index 5 goes. Nothing happens when there is no occurrence.
                        int newTextLength = te.Document.GetText(0, te.CaretOffset).LastIndexOf(stringToDelete);
                        if (newTextLength != -1)
                        {
                            te.Document.Remove(newTextLength, stringToDelete.Length);
                        }
                    }
                    else
                    {
                        List<int> deleteIndcs = new List<int>();
                        foreach (SelectionSegment seg in te.TextArea.Selection.Segments)
                        {
                            int start = seg.StartOffset;
                            // Each segment looks back from its own start for the last occurrence.
                            // An index that does not start at or after the end of the previously
                            // recorded one is skipped, so two segments that find the same
                            // occurrence delete it only once.
                            int i = te.Document.GetText(0, start).LastIndexOf(stringToDelete);
                            if (i != -1 && (deleteIndcs.Count == 0 || i >= deleteIndcs[deleteIndcs.Count - 1] + stringToDelete.Length))
                            {
                                deleteIndcs.Add(i);
                            }
                        }

                        int deltaIndex = 0;
                        // Indices are removed in the order found, which must be ascending. With a
                        // 2-character string at 4 and 20, the removals happen at 4 and then at 18.
                        foreach (int di in deleteIndcs)
                        {
                            // deltaIndex counts the characters already removed before this offset.
                            te.Document.Remove(di - deltaIndex, stringToDelete.Length);
                            deltaIndex = deltaIndex + stringToDelete.Length;
                        }

                        if (!preserveSelection)
                        {
                            te.SelectionLength = 0;
                        }
                    }
                }
                b = true;
            }
            return b;
        }
        /// <summary>
        /// Builds, without editing the document, the text that typing stringToInsert would produce,
        /// and returns the caret index within that text through caretIndexInTxt; te must not be
        /// null.
        /// </summary>
        public static String CreateStringFromTextEditorWithInsert(TextEditor te, String stringToInsert, out int caretIndexInTxt, bool deleteKeyPressed = false)
        {
            String s = String.Empty;
            int caretOffset = te.CaretOffset;
            caretIndexInTxt = 0;
            // With no selection, the result is the caret's line with stringToInsert put at the
            // caret. When deleteKeyPressed is set, the character at the caret is dropped first.
            // Line "abcd" with the caret at 2, "X" and delete gives "abXd" with the caret at 3.
            if (te.TextArea.Selection.IsEmpty == true)
            {
                DocumentLine dl = te.Document.GetLineByOffset(caretOffset);
                s = te.Document.GetText(dl);
                caretIndexInTxt = caretOffset - dl.Offset;
                if (deleteKeyPressed && caretIndexInTxt < s.Length)
                {
                    s = s.Remove(caretIndexInTxt, 1);
                    caretIndexInTxt = Math.Min(caretIndexInTxt, s.Length);
                }
                s = s.Insert(caretIndexInTxt, stringToInsert);
                caretIndexInTxt = caretIndexInTxt + stringToInsert.Length;
            }
            else
            {
                StringBuilder contTxt = new StringBuilder();
                caretIndexInTxt = 0;
                int startDL;
                int selectLenDelta = 0;
                foreach (SelectionSegment seg in te.TextArea.Selection.Segments)
                {
                    DocumentLine firstLineRect = te.Document.GetLineByOffset(seg.StartOffset);
                    DocumentLine lastLineRect = te.Document.GetLineByOffset(seg.EndOffset);
                    // Segments that start at a line start and end at a line end are skipped and
                    // add nothing to the result.
                    if (seg.StartOffset != firstLineRect.Offset || seg.EndOffset != lastLineRect.EndOffset)
                    {
                        StringBuilder linetxt = new StringBuilder();
                        for (int lineindex = firstLineRect.LineNumber; lineindex <= lastLineRect.LineNumber; lineindex++)
                        {
                            // Lines is zero-based while LineNumber starts at 1. AppendLine puts
                            // Environment.NewLine after every line.
                            DocumentLine line = te.Document.Lines[lineindex - 1];
                            string lt = te.Document.GetText(line.Offset, line.Length);
                            linetxt.AppendLine(lt);
                        }
                        startDL = firstLineRect.Offset;
                        // The segment's text is replaced by stringToInsert, using offsets relative
                        // to the first line's start.
                        linetxt.Remove(seg.StartOffset - startDL, seg.Length);
                        linetxt.Insert(seg.StartOffset - startDL, stringToInsert);
                        selectLenDelta = stringToInsert.Length - seg.Length; // account for the fact that some or all of the selection length was replaced by the inserted string
                        // selectLenDelta is the inserted length minus the replaced length, which
                        // makes this the index just after the inserted string in the combined
                        // text. For "hello world" with "world" selected (6 to 11) and "X" typed,
                        // the delta is 1 - 5 = -4 and the caret is 0 - 4 + 11 = 7, right after the
                        // X in "hello X".
                        caretIndexInTxt = contTxt.Length + selectLenDelta + seg.EndOffset - startDL; //fix index of caret for next time around
                        contTxt.Append(linetxt.ToString());
                    }
                }
                s = contTxt.ToString();
                //A single selection segment is flattened onto one line
                if (1 == te.TextArea.Selection.Segments.Count())
                {
                    // Turning CR into LF and then removing LF strips every CR and LF, including
                    // the ones AppendLine added.
                    s = s.Replace("\r", "\n").Replace("\n", "");
                }
                else
                {
                    // With several segments, only trailing CR and LF are trimmed, and inner line
                    // breaks stay.
                    s = contTxt.ToString().TrimEnd(new char[] { '\r', '\n' });
                }
                // The caret is clamped to the text. When nothing is inserted and delete is not
                // pressed, the upper bound is one less than the length.
                caretIndexInTxt = Math.Max(0, Math.Min(s.Length - ((deleteKeyPressed || stringToInsert.Length > 0) ? 0 : 1), caretIndexInTxt));
            }
            return s;
        }
    }
}
