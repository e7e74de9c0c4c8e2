/*
 * Holds one classified span of source text: its type, position, length, flags and optional error
 * message. Nodes are built by clamping against a source, by slicing another node, or from bare
 * text, and SetError keeps the Error flag and the message in step. ToString and FmtNodes turn a
 * node list into aligned, escaped one-line descriptions. XmlText and XmlError carry Text and Error
 * through XML serialization, escaping control, space and markup characters as \xNN so they survive
 * a round trip.
 */
using System;
using System.Xml.Serialization;

using Microsoft.Extensions.Logging;

namespace BrideTo.Core
{
    /// <summary>
    /// Represents the byte offset position within a given source text,
    /// and details about the node at that location.
    /// </summary>
    public class SynNode
    {
        public Data.SynType Type { get; set; }
        [XmlIgnore]
        public string Text { get; set; }
        public int Position { get; set; }
        public int Length { get; set; }
        public SynFlags Flags { get; set; }

        [XmlIgnore]
        public int End => Position + Length;
        public void SetEnd(Data.Chars source, int end)
        {
            Length = end - Position;
            Text = source.Substring(Position,Length);
        }
        [XmlIgnore]
        public string FmtText => Text.Replace("\\","\\\\").Replace("\"","\\\"").Replace("\t","\\t").Replace("\r","\\r").Replace("\n","\\n").Replace("\0","\\0");
        [XmlIgnore]
        public bool HasError => Flags.HasFlag(SynFlags.Error);
        /// <summary>
        /// True for any set flag, including Error.
        /// </summary>
        [XmlIgnore]
        public bool IsFlagged => (uint)Flags != 0;
        [XmlIgnore]
        public string? Error { get; set; }

        /// <summary>
        /// Clamps position and end to the source length and keeps position no greater than end. For
        /// example, with a source of length 10, position 12 and end 15 both become 10, giving an
        /// empty node.
        /// </summary>
        internal SynNode(Data.SynType type, Data.Chars source, int position, int end, string? error = null)
        {
            int max = source.Length;
            if (position > max) position = max;
            if (end > max) end = max;
            if (position > end) position = end;
            Type = type;
            Position = position;
            Length = end - Position;
            Text = source.Substring(Position,Length);
            if (error is not null) SetError(error);
        }
        /// <summary>
        /// Slices an existing node, with offset relative to that node's start. With copyFlags false
        /// the slice has no flags and no error, which is how Recolor builds the recolored piece.
        /// </summary>
        internal SynNode(SynNode node, int offset, int length, bool copyFlags = true)
        {
            Type = node.Type;
            Position = node.Position + offset;
            Length = length;
            Text = node.Text.Substring(offset,length);
            if (copyFlags)
            {
                Flags = node.Flags;
                if (node.Error is not null) SetError(node.Error);
            }
        }
        /// <summary>
        /// Standalone node that always starts at position 0 and spans the whole text.
        /// </summary>
        internal SynNode (Data.SynType type, string text)
        {
            Type = type;
            Position = 0;
            Length = text.Length;
            Text = text;
        }

        /// <summary>
        /// Always sets the Error flag. Null or empty input yields "Syntax error", and an uppercase
        /// prefix is stripped, so "SYNTAX ERROR: bad token" becomes "bad token".
        /// </summary>
        internal void SetError(string error = null)
        {
            Flags |= SynFlags.Error;
            if (string.IsNullOrEmpty(error))
            {
                Error = "Syntax error";
            } else
            {
                if (error.Contains("SYNTAX ERROR"))
                    error = error.Replace("SYNTAX ERROR: ","").Replace("SYNTAX ERROR","Syntax error");
                Error = error;
            }
        }

        public override string ToString() => ToString(0);

        public string ToString(int align)
        {
            SynFlags flags = Flags;
            string error = string.Empty;
            if (Error != null)
            {
                // The flag is dropped only from this local copy; Flags itself is unchanged.
                flags &= ~SynFlags.Error; // drop Error because full message is on the critical node
                error = " Error={" + Error + "}";
            }
            if ((uint)flags != 0)
            {
                error = " Flags={" + flags.ToString().Replace(" ","") + "}" + error;
            }
            // A positive align pads the escaped text so the error and flag columns line up; align
            // 0 gives an unpadded form with raw Text, such as "Type 3@5 {abc}".
            if (align > 0)
            {
                if (error.Length > 0)
                {
                    string text = ("{" + FmtText + "}").PadRight(align+2);
                    return $"{Type,-7} {$"{Length}@{Position}",-5} {text}{error}";
                }
                else
                {
                    return $"{Type,-7} {$"{Length}@{Position}",-5} {{{FmtText}}}";
                }
            }
            return $"{Type} {Length}@{Position} {{{Text}}}{error}";
        }

        public static string FmtNodes(SynNodes nodes, string[]? got = null)
        {
            System.Text.StringBuilder sb = new();
            FmtNodes(sb,nodes,got);
            return sb.ToString();
        }
        /// <summary>
        /// Alignment is the longest escaped text, at least 1 and capped at 50. When got is given it
        /// must hold at least one slot per node, and it receives each unquoted description in
        /// order.
        /// </summary>
        public static void FmtNodes(System.Text.StringBuilder sb, SynNodes nodes, string[]? got = null)
        {
            int align = 1;
            foreach (var node in nodes)
            {
                align = Math.Min(50,Math.Max(align,node.FmtText.Length));
            }
            int p = 0;
            foreach (var node in nodes)
            {
                string fmt = node.ToString(align+1);
                if (got is not null) got[p++] = fmt;
                sb.AppendLine($"            , \"{fmt}\"");
            }
        }

        public SynNode() { }

        public string XmlText
        {
            get => StringToXml(Text);
            set => Text = XmlToString(value);
        }
        public string? XmlError
        {
            get => StringToXml(Error);
            set => Error = XmlToString(value);
        }
        /// <summary>
        /// Characters written as a backslash, x and two uppercase hex digits by StringToXml, for
        /// example '&lt;' as \x3C.
        /// </summary>
        private static char[]SpecialChars = new char[] { '\0', '\u0001', '\u0002', '\u0003', '\u0004', '\u0005', '\u0006', '\a', '\b', '\t', '\n', '\v', '\f', '\r', '\u000e', '\u000f', '\u0010', '\u0011', '\u0012', '\u0013', '\u0014', '\u0015', '\u0016', '\u0017', '\u0018', '\u0019', '\u001a', '\u001b', '\u001c', '\u001d', '\u001e', '\u001f', ' ', '<', '>', '&', '\\', '"', '\'' };
        public static string HexChars = "0123456789ABCDEF";
        public static string BoolChars = "01";
        private static string? StringToXml(string? str)
        {
            if (str == null) return null;
            int i = str.IndexOfAny(SpecialChars);
            if (i < 0) return str;
            var sb = new System.Text.StringBuilder();
            int j = 0;
            int len = str.Length;
            // Copies the text between special characters unchanged, so "a<b" becomes "a\x3Cb".
            while (i < len && (i = str.IndexOfAny(SpecialChars,j)) >= 0)
            {
                if (i > j)
                    sb.Append(str.Substring(j,i-j));
                sb.Append($@"\x{(int)str[i]:X2}");
                j = i+1;
            }
            if (j < len)
                sb.Append(str.Substring(j));
            return sb.ToString();
        }

        /// <summary>
        /// Reverses StringToXml, turning each backslash-x-NN sequence back into one character; only
        /// uppercase hex digits are recognized because HexChars holds only those.
        /// </summary>
        private static string? XmlToString(string? xml)
        {
            if (xml == null) return null;
            int i = xml.IndexOf('\\');
            if (i < 0) return xml;
            var sb = new System.Text.StringBuilder();
            int j = 0;
            int len = xml.Length;
            while (i < len && (i = xml.IndexOf('\\',j)) >= 0)
            {
                if (i > j)
                    sb.Append(xml.Substring(j,i-j));
                j = i = i + 1;
                if (i+3 > len)
                {
                    sb.Append('\\');
                    continue;
                }
                if (xml[i] == 'x')
                {   // convert \x-NN
                    int n1 = HexChars.IndexOf(xml[i+1]);
                    int n2 = HexChars.IndexOf(xml[i+2]);
                    if (n1 >= 0 && n2 >= 0)
                    {
                        sb.Append((char)((n1<<4)+n2));
                        j = i + 3;
                    }
                }
            }
            if (j < len)
                sb.Append(xml.Substring(j));
            return sb.ToString();
        }
    }
}
