// Stand-in for the AvalonEdit text-editor library (not served), written from its callers: the text document with its
// lines, offsets and change events, on which the code-compare bookkeeping rests.
using System;
using System.Collections.Generic;

namespace ICSharpCode.AvalonEdit.Document
{
    /// <summary>
    /// A text and its lines. Every change goes through Replace, which raises Changing before and Changed after it. Line
    /// objects before and after the changed range stay (renumbered and moved); those inside it are marked deleted.
    /// </summary>
    public sealed class TextDocument
    {
        private string text = "";
        private List<DocumentLine> lines = new List<DocumentLine> { new DocumentLine { LineNumber = 1 } };

        public event EventHandler<DocumentChangeEventArgs> Changing;
        public event EventHandler<DocumentChangeEventArgs> Changed;

        public UndoStack UndoStack { get; } = new UndoStack();

        public IList<DocumentLine> Lines => lines.AsReadOnly();

        public int LineCount => lines.Count;

        public string Text
        {
            get => text;
            set => Replace(0, text.Length, value);
        }

        public string GetText(int offset, int length) => text.Substring(offset, length);

        public void Insert(int offset, string insertedText) => Replace(offset, 0, insertedText);

        public void Remove(int offset, int length) => Replace(offset, length, "");

        public void Replace(int offset, int length, string insertedText)
        {
            if (offset < 0 || length < 0 || offset + length > text.Length)
                throw new ArgumentOutOfRangeException(nameof(offset));
            DocumentChangeEventArgs e = new DocumentChangeEventArgs(offset, text.Substring(offset, length), insertedText ?? "");
            Changing?.Invoke(this, e);
            int first = GetLineByOffset(offset).LineNumber - 1;
            int last = GetLineByOffset(offset + length).LineNumber - 1;
            text = text.Remove(offset, length).Insert(offset, e.InsertedText.Text);
            UpdateLines(first, last);
            Changed?.Invoke(this, e);
        }

        /// <summary>
        /// Lines first..last (zero-based, before the change) held the changed range: line first stays, the rest go, and
        /// the lines the new text needs in their place are new. A CR LF pair joined by the change eats into the kept ones.
        /// </summary>
        private void UpdateLines(int first, int last)
        {
            List<(int offset, int length, int delimiter)> spans = new List<(int, int, int)>();
            int start = 0;
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] != '\r' && text[i] != '\n')
                    continue;
                int delimiter = text[i] == '\r' && i + 1 < text.Length && text[i + 1] == '\n' ? 2 : 1;
                spans.Add((start, i - start, delimiter));
                i += delimiter - 1;
                start = i + 1;
            }
            spans.Add((start, text.Length - start, 0));

            int head = Math.Min(first + 1, spans.Count);
            int tail = Math.Min(lines.Count - last - 1, spans.Count - head);
            List<DocumentLine> next = lines.GetRange(0, head);
            while (next.Count < spans.Count - tail)
                next.Add(new DocumentLine());
            next.AddRange(lines.GetRange(lines.Count - tail, tail));
            for (int i = head; i < lines.Count - tail; i++)
                lines[i].IsDeleted = true;
            for (int i = 0; i < next.Count; i++)
            {
                next[i].IsDeleted = false;
                next[i].LineNumber = i + 1;
                (next[i].Offset, next[i].Length, next[i].DelimiterLength) = spans[i];
            }
            lines = next;
        }

        /// <summary>
        /// Line numbers start at 1.
        /// </summary>
        public DocumentLine GetLineByNumber(int number)
        {
            if (number < 1 || number > lines.Count)
                throw new ArgumentOutOfRangeException(nameof(number));
            return lines[number - 1];
        }

        /// <summary>
        /// An offset on a line's delimiter belongs to that line; the text's end belongs to the last line.
        /// </summary>
        public DocumentLine GetLineByOffset(int offset)
        {
            if (offset < 0 || offset > text.Length)
                throw new ArgumentOutOfRangeException(nameof(offset));
            int lo = 0, hi = lines.Count - 1;
            while (lo < hi)
            {
                int mid = (lo + hi + 1) / 2;
                if (lines[mid].Offset <= offset)
                    lo = mid;
                else
                    hi = mid - 1;
            }
            return lines[lo];
        }
    }

    /// <summary>
    /// One line of a TextDocument; the document keeps its numbers and offsets up to date.
    /// </summary>
    public sealed class DocumentLine
    {
        internal DocumentLine() { }

        public int LineNumber { get; internal set; }
        public int Offset { get; internal set; }
        /// <summary>
        /// Without the line delimiter.
        /// </summary>
        public int Length { get; internal set; }
        internal int DelimiterLength { get; set; }
        public int TotalLength => Length + DelimiterLength;
        public int EndOffset => Offset + Length;
        /// <summary>
        /// Set once a change has removed the line from its document.
        /// </summary>
        public bool IsDeleted { get; internal set; }
    }

    public interface ITextSource
    {
        string Text { get; }
    }

    internal sealed class StringTextSource : ITextSource
    {
        public StringTextSource(string text) { Text = text; }

        public string Text { get; }
    }

    /// <summary>
    /// One change: at Offset the removed text was replaced by the inserted text.
    /// </summary>
    public class DocumentChangeEventArgs : EventArgs
    {
        public DocumentChangeEventArgs(int offset, string removedText, string insertedText)
        {
            Offset = offset;
            RemovedText = new StringTextSource(removedText);
            InsertedText = new StringTextSource(insertedText);
        }

        public int Offset { get; }
        public ITextSource RemovedText { get; }
        public ITextSource InsertedText { get; }
        public int RemovalLength => RemovedText.Text.Length;
        public int InsertionLength => InsertedText.Text.Length;
    }

    /// <summary>
    /// Undo history of a document. AcceptChanges is false only while an undo or redo replays changes; the stand-in
    /// gains Undo and Redo with their callers, so until then it replays nothing.
    /// </summary>
    public sealed class UndoStack
    {
        public bool AcceptChanges { get; internal set; } = true;
    }

    public static class TextUtilities
    {
        /// <summary>
        /// True for a whole line delimiter: CR LF, LF or CR.
        /// </summary>
        public static bool IsNewLine(string newLine) => newLine == "\r\n" || newLine == "\n" || newLine == "\r";
    }
}
