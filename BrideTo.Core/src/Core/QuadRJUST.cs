/*
 * Right-justifies text values by moving trailing blanks to the front while keeping inner blanks
 * where they are. RJUST dispatches on the element type. Strings are justified one by one into a
 * new array of the same shape. Character and Zc vectors and matrices are edited row by row in
 * place through span helpers. Nested arrays are handled by recursion. Every helper does the same
 * scan: find the last nonblank, shift the kept prefix right by the number of trailing blanks, then
 * fill the front with blanks.
 */
using System;
using System.Buffers;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        /// <summary>
        /// Right-justifies each row of text by moving trailing blanks to the front; nested items
        /// are handled recursively and other types come back as a clone.
        /// </summary>
        internal static Aval RJUST(Apl apl, Aval avLeft, Aval avRight)
        {
            // The clone is the result for scalars and untouched types, and it supplies the buffers
            // that the char and Zc cases edit.
            Aval    avRetn = avRight.Clone();
            int[]   rgDims = avRight.Shape;

            switch (avRight.Type)
            {
                case DT.String:
                    // A fresh array of the same shape replaces the clone, and the loop sets every
                    // item, either to a justified string or to the original returned unchanged by
                    // RjustString.
                    avRetn = new Aval(DT.String, rgDims);
                    for (int i = 0; i < avRetn.StringValues!.Length; ++i)
                        avRetn.StringValues[i] = RjustString(avRight.StringValues![i]);
                    break;

                case DT.Char:
                {
                    switch (avRight.Rank)
                    {
                        case 0:
                            break;

                        case 1:
                        {
                            // The span below is a view on this array, so the helper edits it in
                            // place, and the array is then stored back into the result.
                            char[] charData = avRetn.CharValues;
                            RjustCharSpan(charData.AsSpan(0, rgDims[0]));
                            avRetn.CharValues = charData;
                            break;
                        }

                        case 2:
                        {
                            int rows = rgDims[0];
                            int cols = rgDims[1];
                            char[] charData = avRetn.CharValues;
                            // Each row of a matrix is justified on its own within its column
                            // width.
                            for (int i = 0; i < rows; ++i)
                                RjustCharSpan(charData.AsSpan(i * cols, cols));
                            avRetn.CharValues = charData;
                            break;
                        }

                        default:
                            // Only character vectors and matrices are justified; higher ranks
                            // raise RankError.
                            throw new RankError("");
                    }
                    break;
                }

                case DT.Zc:
                {
                    switch (avRight.Rank)
                    {
                        case 0:
                            break;

                        case 1:
                        {
                            byte[] byteData = avRetn.ZcValues;
                            // Zc data is justified the same way as characters, with byte 32 as the
                            // blank.
                            RjustByteSpan(byteData.AsSpan(0, rgDims[0]));
                            avRetn.ZcValues = byteData;
                            break;
                        }

                        case 2:
                        {
                            int rows = rgDims[0];
                            int cols = rgDims[1];
                            byte[] byteData = avRetn.ZcValues;
                            for (int i = 0; i < rows; ++i)
                                RjustByteSpan(byteData.AsSpan(i * cols, cols));
                            avRetn.ZcValues = byteData;
                            break;
                        }

                        default:
                            throw new RankError("");
                    }
                    break;
                }

                case DT.Aval:
                    // Each nested item is replaced by its own justified result, and avLeft passes
                    // down unchanged.
                    for (int i = 0; i < avRetn.AvalValues!.Length; ++i)
                        avRetn.AvalValues[i] = RJUST(apl, avLeft, avRetn.AvalValues[i]);
                    break;

                default:
                    // Numbers and any other types come back as the clone.
                    break;
            }

            return avRetn;
        }

        /// <summary>
        /// Returns the input itself when nothing needs moving: under two characters, no trailing
        /// blank, or all blanks.
        /// </summary>
        private static string RjustString(string s)
        {
            int length = s.Length;
            // The early exit covers empty and one-character strings and any string that does not
            // end in a blank, and it returns the same string instance.
            if (length < 2 || s[length - 1] != ' ')
                return s;

            int lastNonSpace = length - 1;
            // The scan goes back from the end; lastNonSpace ends at -1 when every character is
            // blank.
            while (lastNonSpace >= 0 && s[lastNonSpace] == ' ')
                --lastNonSpace;

            if (lastNonSpace == length - 1 || lastNonSpace < 0)
                return s;

            // Despite its name this counts the characters kept, up to the last nonblank; e.g. "ab
            // " keeps 2 and gains 2 leading blanks.
            int trailingSpaceCount = lastNonSpace + 1;

            // string.Create builds the result in one allocation, and the static lambda reads s and
            // the kept count through the state tuple rather than a closure.
            return string.Create(
                length,
                (sCapture: s, trailingSpaceCount),
                static (span, state) =>
                    {
                        // For example, "a b  " has length 5 and keeps 3, so 2 blanks followed by
                        // "a b" give "  a b"; the inner blank stays.
                        int leadingSpaces = span.Length - state.trailingSpaceCount;
                        if (leadingSpaces > 0)
                            span.Slice(0, leadingSpaces).Fill(' ');
                        state.sCapture.AsSpan(0, state.trailingSpaceCount).CopyTo(span.Slice(leadingSpaces));
                    });
        }

        /// <summary>
        /// Works in place on the given array and returns that same array, whether or not anything
        /// moved.
        /// </summary>
        private static char[] RjustCharArray(char[] s)
        {
            int length = s.Length;
            if (length < 2 || s[length - 1] != ' ')
                return s;

            int lastNonSpace = length - 1;
            while (lastNonSpace >= 0 && s[lastNonSpace] == ' ')
                --lastNonSpace;

            if (lastNonSpace == length - 1 || lastNonSpace < 0)
                return s;

            // The shift equals the trailing blank count; for "ab  ", lastNonSpace is 1 and the
            // shift is 2, so "ab" moves to indexes 2 and 3, then indexes 0 and 1 are blanked,
            // giving "  ab".
            int shiftAmount = length - (lastNonSpace + 1);
            // Array.Copy handles an overlapping source and destination in the same array, so
            // moving right does not overwrite data not yet copied.
            Array.Copy(s, 0, s, shiftAmount, lastNonSpace + 1);
            Array.Fill(s, ' ', 0, shiftAmount);

            return s;
        }

        /// <summary>
        /// Edits the caller's memory through the span and returns nothing; a matrix row is only its
        /// own slice, so one row never spills into the next.
        /// </summary>
        private static void RjustCharSpan(Span<char> s)
        {
            int length = s.Length;
            if (length < 2 || s[length - 1] != ' ')
                return;

            int lastNonSpace = length - 1;
            while (lastNonSpace >= 0 && s[lastNonSpace] == ' ')
                --lastNonSpace;

            if (lastNonSpace == length - 1 || lastNonSpace < 0)
                return;

            int shiftAmount = length - (lastNonSpace + 1);
            // Span CopyTo handles overlap, so the right shift needs no temporary buffer.
            s.Slice(0, lastNonSpace + 1).CopyTo(s.Slice(shiftAmount));
            s.Slice(0, shiftAmount).Fill(' ');
        }

        private static byte[] RjustByteArray(byte[] b)
        {
            int length = b.Length;
            // Byte 32 is the blank, and the logic mirrors the char version.
            if (length < 2 || b[length - 1] != 32)
                return b;

            int lastNonSpace = length - 1;
            while (lastNonSpace >= 0 && b[lastNonSpace] == 32)
                --lastNonSpace;

            if (lastNonSpace == length - 1 || lastNonSpace < 0)
                return b;

            int shiftAmount = length - (lastNonSpace + 1);
            // For a byte array the BlockCopy byte count equals the element count.
            Buffer.BlockCopy(b, 0, b, shiftAmount, lastNonSpace + 1);
            Array.Fill(b, (byte)32, 0, shiftAmount);

            return b;
        }

        /// <summary>
        /// Does what RjustCharSpan does, for byte data, editing the span in place.
        /// </summary>
        private static void RjustByteSpan(Span<byte> b)
        {
            int length = b.Length;
            if (length < 2 || b[length - 1] != 32)
                return;

            int lastNonSpace = length - 1;
            while (lastNonSpace >= 0 && b[lastNonSpace] == 32)
                --lastNonSpace;

            if (lastNonSpace == length - 1 || lastNonSpace < 0)
                return;

            int shiftAmount = length - (lastNonSpace + 1);
            b.Slice(0, lastNonSpace + 1).CopyTo(b.Slice(shiftAmount));
            b.Slice(0, shiftAmount).Fill(32);
        }
    }
}
