using System;
using System.Collections.Generic;

namespace BrideTo.Core
{
    /// <summary>
    /// A linked collection of source lines built from syntax nodes,
    /// with a cached position for fast lookup by offset.
    /// </summary>
    public class SynLines
    {
        /// <summary>
        /// Lines form a doubly linked list; CurrLine and CurrOffset cache the last lookup so nearby
        /// offsets are found by walking from there instead of from Head.
        /// </summary>
        SynLine Head { get; set; }
        SynLine Tail { get; set; }
        SynLine CurrLine { get; set; }
        int CurrOffset { get; set; }

        /// <summary>
        /// Returns the complete document that the lines were created from
        /// </summary>
        public string Text
        {
            get
            {
                var sb = new System.Text.StringBuilder();
                for (var line = Head; line != null; line = line.Next)
                {
                    sb.Append(line.Text);
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// Returns the number of SynLine objects in the collection.
        /// </summary>
        public int Count
        {
            get
            {
                int count = 0;
                for (var line = Head; line != null; line = line.Next)
                {
                    count++;
                }
                return count;
            }
        }

        /// <summary>
        /// Gets the line containing the specified offset in the document.
        /// </summary>
        /// <param name="offset">Offset to retrieve the line for.</param>
        /// <returns>The specified line</returns>
        public SynLine GetLine(int offset)
        {
            // Returns the line whose text contains the offset, or which starts exactly at it; the
            // cursor is left on that line.
            if (offset < CurrOffset)
            {
                // An offset of zero or below resets straight to Head rather than walking back.
                if (offset > 0)
                {
                    while (offset < CurrOffset && CurrLine.Prev != null)
                    {
                        CurrLine = CurrLine.Prev;
                        CurrOffset -= CurrLine.Text.Length;
                    }
                }
                else
                {
                    CurrOffset = 0;
                    CurrLine = Head;
                }
            } else if (offset > CurrOffset)
            {
                // Walking forward stops at the last line, so an offset past the end of the text
                // returns null with the cursor left on Tail.
                while (CurrLine.Next != null && offset >= CurrOffset + CurrLine.Text.Length)
                {
                    CurrOffset += CurrLine.Text.Length;
                    CurrLine = CurrLine.Next;
                }
            }
            if (offset == CurrOffset || (offset > CurrOffset && offset < CurrOffset + CurrLine.Text.Length)) return CurrLine;
            return null;
        }

        /// <summary>
        /// Initializes a new instance of the SynLines class
        /// </summary>
        internal SynLines(SynNodes nodes)
        {
            Head = Tail = null;
            bool newLine = false;
            var lines = new List<SynLine>();
            var lineNodes = new List<SynNode>();
            var lineText = new System.Text.StringBuilder();
            foreach (var node in nodes)
            {
                // The newline node is appended before the line is closed, so each line's Text ends
                // with its own newline and the lines concatenate back to the full document.
                lineText.Append(node.Text);
                lineNodes.Add(node);
                if (node.Type == Data.SynType.NEWLINE)
                {
                    AppendLine();
                    lineText.Length = 0;
                    lineNodes.Clear();
                    newLine = true;
                }
            }
            // After a trailing newline this adds a final line holding whatever followed it, which
            // may be empty; text with no newline at all becomes one line.
            if (newLine)
            {
                AppendLine();
            } else if (lines.Count == 0)
            {
                AppendLine();
            }

            // The lookup cursor starts at the first line, offset 0, which GetLine relies on.
            CurrLine = Head;
            CurrOffset = 0;

            // Local function captures lineText and lineNodes, so it must run before they are
            // cleared.
            void AppendLine()
            {
                var synLine = new SynLine
                {
                    Text = lineText.ToString(),
                    Nodes = lineNodes.ToArray(),
                    Prev = Tail
                };
                if (Tail != null) Tail.Next = synLine;
                Tail = synLine;
                if (Head == null) Head = synLine;
                lines.Add(synLine);
            }
        }
    }

} // namespace BrideTo.Core
