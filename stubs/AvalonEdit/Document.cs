// Stand-in for the AvalonEdit text-editor library (not served), written from its callers: the text document with its
// lines, offsets, locations, anchored segments, undo history and change events, on which the editors' bookkeeping rests.
using System;
using System.Collections.Generic;

namespace ICSharpCode.AvalonEdit.Document
{
    /// <summary>
    /// A text and its lines. Every change goes through Replace, which raises Changing before and Changed after it. Line
    /// objects before and after the changed range stay (renumbered and moved); those inside it are marked deleted.
    /// </summary>
    public sealed class TextDocument : IDocument
    {
        private string text = "";
        private List<DocumentLine> lines = new List<DocumentLine> { new DocumentLine { LineNumber = 1 } };
        private int updateDepth;
        private bool changedInUpdate;

        public TextDocument() { UndoStack = new UndoStack(this); }

        public event EventHandler<DocumentChangeEventArgs> Changing;
        public event EventHandler<DocumentChangeEventArgs> Changed;
        /// <summary>
        /// Raised after a change, or once at the end of the outermost update that held changes.
        /// </summary>
        internal event EventHandler TextChanged;

        public UndoStack UndoStack { get; }

        public IList<DocumentLine> Lines => lines.AsReadOnly();

        public int LineCount => lines.Count;

        public int TextLength => text.Length;

        public string Text
        {
            get => text;
            set => Replace(0, text.Length, value);
        }

        public string GetText(int offset, int length) => text.Substring(offset, length);

        public string GetText(ISegment segment) => GetText(segment.Offset, segment.Length);

        /// <summary>
        /// The first occurrence of searchText lying wholly within count characters from startIndex, or -1.
        /// </summary>
        public int IndexOf(string searchText, int startIndex, int count) => text.IndexOf(searchText, startIndex, count, StringComparison.Ordinal);

        /// <summary>
        /// The last occurrence of searchText lying wholly within count characters from startIndex, or -1.
        /// </summary>
        public int LastIndexOf(string searchText, int startIndex, int count) => text.LastIndexOf(searchText, startIndex + count - 1, count, StringComparison.Ordinal);

        public int IndexOf(char c, int startIndex, int count) => text.IndexOf(c, startIndex, count);

        public int LastIndexOf(char c, int startIndex, int count) => text.LastIndexOf(c, startIndex + count - 1, count);

        public void Insert(int offset, string insertedText) => Replace(offset, 0, insertedText);

        public void Remove(int offset, int length) => Replace(offset, length, "");

        public void Replace(ISegment segment, string insertedText) => Replace(segment.Offset, segment.Length, insertedText);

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
            UndoStack.Push(e);
            Changed?.Invoke(this, e);
            if (updateDepth == 0)
                TextChanged?.Invoke(this, EventArgs.Empty);
            else
                changedInUpdate = true;
        }

        /// <summary>
        /// Groups the changes up to the matching EndUpdate into one undo step and one TextChanged.
        /// </summary>
        public void BeginUpdate()
        {
            updateDepth++;
            UndoStack.StartUndoGroup();
        }

        public void EndUpdate()
        {
            if (updateDepth == 0)
                throw new InvalidOperationException("EndUpdate without BeginUpdate.");
            UndoStack.EndUndoGroup();
            if (--updateDepth == 0 && changedInUpdate)
            {
                changedInUpdate = false;
                TextChanged?.Invoke(this, EventArgs.Empty);
            }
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

        IDocumentLine IDocument.GetLineByNumber(int number) => GetLineByNumber(number);

        IDocumentLine IDocument.GetLineByOffset(int offset) => GetLineByOffset(offset);

        /// <summary>
        /// Line and column (both from 1) of an offset.
        /// </summary>
        public TextLocation GetLocation(int offset)
        {
            DocumentLine line = GetLineByOffset(offset);
            return new TextLocation(line.LineNumber, offset - line.Offset + 1);
        }

        /// <summary>
        /// The offset of a line and column; a column before the line's start or past its end is taken to that end.
        /// </summary>
        public int GetOffset(TextLocation location)
        {
            DocumentLine line = GetLineByNumber(location.Line);
            return line.Offset + Math.Clamp(location.Column - 1, 0, line.Length);
        }
    }

    /// <summary>
    /// One line of a TextDocument; the document keeps its numbers and offsets up to date.
    /// </summary>
    public sealed class DocumentLine : IDocumentLine
    {
        internal DocumentLine() { }

        public int LineNumber { get; internal set; }
        public int Offset { get; internal set; }
        /// <summary>
        /// Without the line delimiter.
        /// </summary>
        public int Length { get; internal set; }
        public int DelimiterLength { get; internal set; }
        public int TotalLength => Length + DelimiterLength;
        public int EndOffset => Offset + Length;
        /// <summary>
        /// Set once a change has removed the line from its document.
        /// </summary>
        public bool IsDeleted { get; internal set; }
    }

    public interface ISegment
    {
        int Offset { get; }
        int Length { get; }
        int EndOffset { get; }
    }

    public interface IDocumentLine : ISegment
    {
        int LineNumber { get; }
    }

    public interface ITextSource
    {
        string Text { get; }
        string GetText(int offset, int length);
    }

    /// <summary>
    /// The document as the senders of its change events are seen.
    /// </summary>
    public interface IDocument : ITextSource
    {
        int TextLength { get; }
        int LineCount { get; }
        IDocumentLine GetLineByNumber(int number);
        IDocumentLine GetLineByOffset(int offset);
        TextLocation GetLocation(int offset);
    }

    internal sealed class StringTextSource : ITextSource
    {
        public StringTextSource(string text) { Text = text; }

        public string Text { get; }

        public string GetText(int offset, int length) => Text.Substring(offset, length);
    }

    /// <summary>
    /// A position by line and column, both counted from 1; the default (0, 0) is the empty location.
    /// </summary>
    public readonly record struct TextLocation(int Line, int Column)
    {
        public bool IsEmpty => Line == 0 && Column == 0;
    }

    /// <summary>
    /// A fixed range of offsets; Invalid stands for no range.
    /// </summary>
    public readonly record struct SimpleSegment(int Offset, int Length) : ISegment
    {
        public static readonly SimpleSegment Invalid = new SimpleSegment(-1, -1);

        public int EndOffset => Offset + Length;
    }

    /// <summary>
    /// A range whose ends follow the document's later changes, like the caret does.
    /// </summary>
    public sealed class AnchorSegment : ISegment
    {
        public AnchorSegment(TextDocument document, int offset, int length)
        {
            Offset = offset;
            EndOffset = offset + length;
            document.Changed += (sender, e) => (Offset, EndOffset) = (e.GetNewOffset(Offset), Math.Max(e.GetNewOffset(Offset), e.GetNewOffset(EndOffset)));
        }

        public int Offset { get; private set; }
        public int EndOffset { get; private set; }
        public int Length => EndOffset - Offset;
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

        /// <summary>
        /// Where an offset of the text before the change lies after it: a position in or at the ends of the replaced
        /// range moves past the inserted text (or stays before it when beforeInsertion), one past the range shifts.
        /// </summary>
        internal int GetNewOffset(int offset, bool beforeInsertion = false)
        {
            if (offset < Offset)
                return offset;
            if (offset > Offset + RemovalLength)
                return offset + InsertionLength - RemovalLength;
            return beforeInsertion ? Offset : Offset + InsertionLength;
        }
    }

    /// <summary>
    /// Undo history of a document: each step is the changes made in one undo group (or one change outside groups), at
    /// most SizeLimit steps. AcceptChanges is false only while an undo or redo replays changes, which are not recorded.
    /// </summary>
    public sealed class UndoStack
    {
        private readonly TextDocument document;
        private readonly List<List<DocumentChangeEventArgs>> undo = new List<List<DocumentChangeEventArgs>>();
        private readonly List<List<DocumentChangeEventArgs>> redo = new List<List<DocumentChangeEventArgs>>();
        private List<DocumentChangeEventArgs> group;
        private int groupDepth;
        private int sizeLimit = int.MaxValue;

        internal UndoStack(TextDocument document) { this.document = document; }

        public bool AcceptChanges { get; private set; } = true;
        internal bool CanUndo => undo.Count > 0;
        internal bool CanRedo => redo.Count > 0;

        /// <summary>
        /// 0 keeps no history; lowering the limit drops the oldest steps.
        /// </summary>
        public int SizeLimit
        {
            get => sizeLimit;
            set
            {
                ArgumentOutOfRangeException.ThrowIfNegative(value);
                sizeLimit = value;
                if (undo.Count > sizeLimit)
                    undo.RemoveRange(0, undo.Count - sizeLimit);
            }
        }

        public void StartUndoGroup()
        {
            if (groupDepth++ == 0)
                group = null;
        }

        public void EndUndoGroup()
        {
            if (groupDepth == 0)
                throw new InvalidOperationException("EndUndoGroup without StartUndoGroup.");
            if (--groupDepth == 0)
                group = null;
        }

        public void ClearAll()
        {
            undo.Clear();
            redo.Clear();
            group = null;
        }

        internal void Push(DocumentChangeEventArgs e)
        {
            if (!AcceptChanges)
                return;
            redo.Clear();
            if (group == null)
            {
                group = new List<DocumentChangeEventArgs>();
                undo.Add(group);
                if (undo.Count > sizeLimit)
                    undo.RemoveAt(0);
            }
            group.Add(e);
            if (groupDepth == 0)
                group = null;
        }

        /// <summary>
        /// Takes back the last step, newest change first; false when there is none.
        /// </summary>
        internal bool Undo() => Replay(undo, redo, true);

        internal bool Redo() => Replay(redo, undo, false);

        private bool Replay(List<List<DocumentChangeEventArgs>> from, List<List<DocumentChangeEventArgs>> to, bool back)
        {
            if (from.Count == 0 || groupDepth > 0)
                return false;
            List<DocumentChangeEventArgs> step = from[^1];
            from.RemoveAt(from.Count - 1);
            AcceptChanges = false;
            document.BeginUpdate();
            try
            {
                for (int i = 0; i < step.Count; i++)
                {
                    DocumentChangeEventArgs e = step[back ? step.Count - 1 - i : i];
                    if (back)
                        document.Replace(e.Offset, e.InsertionLength, e.RemovedText.Text);
                    else
                        document.Replace(e.Offset, e.RemovalLength, e.InsertedText.Text);
                }
            }
            finally
            {
                document.EndUpdate();
                AcceptChanges = true;
            }
            to.Add(step);
            return true;
        }
    }

    public static class TextUtilities
    {
        /// <summary>
        /// True for a whole line delimiter: CR LF, LF or CR.
        /// </summary>
        public static bool IsNewLine(string newLine) => newLine == "\r\n" || newLine == "\n" || newLine == "\r";

        /// <summary>
        /// Every CR LF, LF and CR of the input replaced by newLine.
        /// </summary>
        public static string NormalizeNewLines(string input, string newLine) =>
            input?.Replace("\r\n", "\n").Replace('\r', '\n').Replace("\n", newLine);
    }
}
