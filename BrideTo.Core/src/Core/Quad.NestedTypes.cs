/*
 * Holds the helper types nested in Quad. CharRepr's two NextRow overloads write one source row of
 * characters into a result that is set up elsewhere. The rows come either from a flat char or Zc
 * buffer or, one element at a time, from an array of scalar Avals. The output is a fixed-width
 * matrix, rows joined by linebreakChars in one vector or string, or one nested element per row.
 * Both overloads advance the shared cursor indexWrite and set the emitLinebreak and trimmed flags,
 * and GetShape folds any rank into rows by columns. The Htl types round-trip their fields as a
 * positional Aval serialized to XML, and the comparer classes order int vectors, lists of them and
 * string lists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

using BrideTo.Data;

namespace BrideTo.Core {
    internal partial class Quad
    {
        internal partial class CharRepr
        {
            /// <summary>
            /// Chooses the output layout for NextRow: fixed-width rows in one matrix, rows joined
            /// by a separator in one vector or string, or one nested element per row.
            /// </summary>
            private enum Mode { CharMatrix, CharVector, NestedCharVector, CharString }

            /// <summary>
            /// Copies characters start..end of charsArg into the result at indexWrite. Zc data goes
            /// through ZcsData, while Char and Ucs both go through CharData.
            /// </summary>
            private void NextRow(int start, int end, int offset)
            {
                //  did we have wrapping?
                if (offset != -1)
                {
                    // Any offset other than -1 cuts the row short and records the cut in trimmed,
                    // e.g. start 10, end 30, offset 18 copies 8 characters.
                    end = offset;
                    trimmed = true;
                }

                int inLen = end - start;                    // length of incoming row
                int outpos = NextRow(inLen);                // position of next outgoing row and false on trim; -1 for negative index
                // A negative position means this row is not written, and neither the cursor nor
                // emitLinebreak changes.
                if (outpos < 0) return;

                if (mode == Mode.CharMatrix)
                {
                    switch (type)
                    {
                        case DT.Zc:
                            Array.Copy(charsArg.ZcsData, start, avRes.ZcValues, indexWrite, end - start);
                            // Advancing by nCols rather than by the copied length keeps every row
                            // at its own column offset, so a 3-char row in a 5-column matrix
                            // leaves its last 2 slots untouched.
                            indexWrite += nCols;
                            break;
                        case DT.Char:
                        case DT.Ucs:
                            Array.Copy(charsArg.CharData, start, avRes.CharValues, indexWrite, end - start);
                            indexWrite += nCols;
                            break;
                    }
                }
                else if (mode == Mode.CharVector || mode == Mode.CharString)
                {
                    // The separator goes before every row except the first one seen while
                    // emitLinebreak is false, so n rows get n-1 separators; e.g. rows "ab" and
                    // "cd" with a 1-char break take 5 slots.
                    if (emitLinebreak)
                    {
                        switch (type)
                        {
                            case DT.Zc:
                                Array.Copy(linebreakChars.ZcsData, 0, zcRes, indexWrite, linebreakLen);
                                indexWrite += linebreakLen;
                                break;
                            case DT.Char:
                            case DT.Ucs:
                                Array.Copy(linebreakChars.CharData, 0, charRes, indexWrite, linebreakLen);
                                indexWrite += linebreakLen;
                                break;
                        }
                    }
                    else
                    {
                        emitLinebreak = true;
                    }

                    switch (type)
                    {
                        case DT.Zc:
                            Array.Copy(charsArg.ZcsData, start, zcRes, indexWrite, end - start);
                            indexWrite += end - start;
                            break;
                        case DT.Char:
                        case DT.Ucs:
                            Array.Copy(charsArg.CharData, start, charRes, indexWrite, end - start);
                            indexWrite += end - start;
                            break;
                    }
                }
                else            // Mode.NestedCharVector
                {
                    switch (type)
                    {
                        case DT.Zc:
                            // In nested mode indexWrite counts result elements, not characters,
                            // and each row fills its pre-allocated element from index 0.
                            Aval avRow = avRes.AvalValues[indexWrite++];
                            Array.Copy(charsArg.ZcsData, start, avRow.ZcValues, 0, end - start);
                            break;
                        case DT.Char:
                        case DT.Ucs:
                            Aval aRow = avRes.AvalValues[indexWrite++];
                            Array.Copy(charsArg.CharData, start, aRow.CharValues, 0, end - start);
                            break;
                    }
                }
            }

            /// <summary>
            /// Produces the same layouts as the buffer overload, but reads each character from a
            /// separate scalar Aval in avs and converts it with GetZc or GetChar.
            /// </summary>
            private void NextRow(AvalArray avs, int start, int end, int offset)
            {
                //  did we have wrapping?
                if (offset != -1)
                {
                    end = offset;
                    trimmed = true;
                }

                int inLen = end - start;                    // length of incoming row
                int outpos = NextRow(inLen);                // position of next outgoing row and false on trim; -1 for negative index
                if (outpos < 0) return;

                if (mode == Mode.CharVector || mode == Mode.CharString)
                {
                    if (emitLinebreak)
                    {
                        switch (type)
                        {
                            case DT.Zc:
                                Array.Copy(linebreakChars.ZcsData, 0, zcRes, indexWrite, linebreakLen);
                                indexWrite += linebreakLen;
                                break;
                            case DT.Char:
                            case DT.Ucs:
                                Array.Copy(linebreakChars.CharData, 0, charRes, indexWrite, linebreakLen);
                                indexWrite += linebreakLen;
                                break;
                        }
                    }
                    else
                    {
                        emitLinebreak = true;
                    }
                }

                // j is the column within the current nested row and is only used in
                // NestedCharVector mode.
                int j = 0;
                while (start < end)
                {
                    Aval av = avs[start];
                    // Rejects an element that is neither a simple scalar nor one of the char
                    // types.
                    if ((!av.IsSimple || !av.IsSimpleScalar) && av.Type is not (DT.Zc or DT.Char or DT.Ucs))
                        throw new SystemError("This should only be called for sequence of het chars");

                    if (mode == Mode.CharMatrix)
                    {
                        switch (type)
                        {
                            case DT.Zc:
                                // Unlike the buffer overload, matrix mode here moves the cursor
                                // one character at a time, and any padding is added after the
                                // loop.
                                avRes.ZcValues[indexWrite++] = avs[start].GetZc();
                                break;
                            case DT.Char:
                            case DT.Ucs:
                                avRes.CharValues[indexWrite++] = avs[start].GetChar();
                                break;
                        }
                    }
                    else if (mode == Mode.CharVector || mode == Mode.CharString)
                    {
                        switch (type)
                        {
                            case DT.Zc:
                                zcRes[indexWrite++] = avs[start].GetZc();
                                break;
                            case DT.Char:
                            case DT.Ucs:
                                charRes[indexWrite++] = avs[start].GetChar();
                                break;
                        }
                    }
                    else            // Mode.NestedCharVector
                    {
                        switch (type)
                        {
                            case DT.Zc:
                                Aval avZcRow = avRes.AvalValues[indexWrite];
                                avZcRow.ZcValues[j++] = avs[start].GetZc();
                                break;
                            case DT.Char:
                            case DT.Ucs:
                                Aval avCharRow = avRes.AvalValues[indexWrite];
                                avCharRow.CharValues[j++] = avs[start].GetChar();
                                break;
                        }
                    }

                    start++;
                }

                if (mode == Mode.CharMatrix)
                {
                    // Pads a short matrix row by skipping its leftover slots, e.g. inLen 3 and
                    // outpos 5 move indexWrite 2 further, leaving those slots as they were.
                    if (inLen < outpos)
                    {
                        indexWrite += outpos - inLen;
                    }
                }
                if (mode == Mode.NestedCharVector)
                {
                    // Each char type steps to the next nested element once per line here.
                    if (type == DT.Zc || type == DT.Char || type == DT.Ucs) indexWrite++;
                }
            }

            /// <summary>
            /// Reduces any rank to a rows by cols view, where cols is the last axis and rows is the
            /// product of the other axes, and returns the element count; e.g. shape 2 3 4 gives
            /// rows 6, cols 4 and returns 24.
            /// </summary>
            private int GetShape(Aval av, ref int rows, ref int cols)
            {
                int len = av.Nelm;
                switch (av.Rank)
                {
                    // A scalar counts as a 1-by-1 grid.
                    case 0: rows = cols = 1; return len;
                    case 1: rows = 1; cols = len; return cols;
                    case 2: rows = av.Shape[0]; cols = av.Shape[1]; return len;
                    default:
                        int lastDim =  av.Rank - 1;
                        cols = av.Shape[lastDim];
                        // With a zero last axis len is 0, so len / cols would divide by zero; rows
                        // is instead built from the leading axes, e.g. shape 2 3 0 gives rows 6,
                        // cols 0.
                        if (cols > 0)
                        {
                            rows = len / cols;
                        }
                        else
                        {
                            rows = 1;
                            for (int i = 0; i < lastDim; i++)
                            {
                                rows *= av.Shape[i];
                            }
                        }
                        return len;
                }
            }
        }

        /// <summary>
        /// Because this is a struct, assigning it copies the three ints, but Res is still a
        /// reference to the same Aval.
        /// </summary>
        internal struct SavedState
        {
            internal SavedState(Aval res, int cur, int len, int end)
            {
                Res = res;
                Cur = cur;
                Len = len;
                End = end;
            }

            internal Aval Res;
            internal int Cur;
            internal int Len;
            internal int End;
        }

        /// <summary>
        /// HTLS >>>
        /// </summary>
        internal class HtlUrlInfo
        {
            public string? Url { get; set; }
            public string? ClientId { get; set; }
            // Same URL whatever the case and a trailing '/' (LISTEN adds one, PAUSE/RESUME may not).
            internal static bool AreUrlsEquivalent(string? a, string? b) => string.Equals(a?.TrimEnd('/'), b?.TrimEnd('/'), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// There be dragons...
        /// 
        /// Data passed from APL to BrideTo for input to middle (C#) layer, passed to AlbeTix,
        /// and output.
        /// 
        /// DO NOT MODIFY WITHOUT SPECIFIC INSTRUCTIONS
        /// 
        /// Designed for simplicity of implementation.
        /// </summary>
        internal class HtlInputData
        {
            public HtlInputData() { }

            public string? htlClientId { get; set; }
            public string? htlAction { get; set; }
            public Aval? htlActionArgs { get; set; }

            /// <summary>
            /// Puts client id, action and args into slots 0, 1 and 2 of a 4-slot Aval and writes it
            /// as XML. DeSerializeFromXML reads the same positions, so the order must change in
            /// both places together. A null client id becomes an empty string, while htlAction is
            /// passed as it is.
            /// </summary>
            public static string SerializeToXML(HtlInputData HtlInputData)
            {
                Aval nh = new(DT.Aval, 4);
                nh.AvalValues[0] = new Aval(HtlInputData.htlClientId ?? string.Empty);
                nh.AvalValues[1] = new Aval(HtlInputData.htlAction);
                nh.AvalValues[2] = HtlInputData.htlActionArgs!;

                MemoryStream memoryStream = new();
                Aval.ToXml(memoryStream, nh);

                //Convert from stream to string
                memoryStream.Seek(0, SeekOrigin.Begin);
                // Reading starts at the rewound position; without the Seek, ReadToEnd would start
                // wherever ToXml left the stream.
                StreamReader reader = new(memoryStream, Encoding.UTF8);
                string r = reader.ReadToEnd();
                reader.Close();
                memoryStream.Close();

                return r;
            }

            /// <summary>
            /// Reverses SerializeToXML by turning the UTF-8 bytes of xml into an Aval and reading
            /// slots 0, 1 and 2 by position, so xml must hold a nested Aval with at least three
            /// elements.
            /// </summary>
            public static HtlInputData DeSerializeFromXML(string xml)
            {
                UTF8Encoding encoding = new UTF8Encoding();
                MemoryStream memoryStream = new(encoding.GetBytes(xml));
                Aval nh = Aval.FromXml(memoryStream);
                memoryStream.Close();

                var htlInputData = new HtlInputData()
                {
                    htlClientId = nh.AvalValues[0].GetString(),
                    htlAction = nh.AvalValues[1].GetString(),   // APL converts to char ...
                    htlActionArgs = nh.AvalValues[2],
                };

                return htlInputData;
            }

        }

        /// <summary>
        /// The output... ok nothing much to see here, facilitates more orderly processing...
        /// </summary>
        internal class HtlOutputData
        {
            public HtlOutputData() { }

            public bool htlHasError { get; set; }
            public string? htlErrMsg { get; set; }
            public Aval? htlResult { get; set; }

            /// <summary>
            /// Uses the same positional layout as the input side: the error flag in slot 0, the
            /// message in slot 1 and the result in slot 2.
            /// </summary>
            public static string SerializeToXML(HtlOutputData HtlOutputData)
            {
                Aval nh = new(DT.Aval, 4);

                nh.AvalValues[0] = new Aval(HtlOutputData.htlHasError);
                nh.AvalValues[1] = new Aval(HtlOutputData.htlErrMsg);
                nh.AvalValues[2] = HtlOutputData.htlResult!;

                MemoryStream memoryStream = new();
                Aval.ToXml(memoryStream, nh);

                //Convert from stream to string
                memoryStream.Seek(0, SeekOrigin.Begin);
                StreamReader reader = new(memoryStream, Encoding.UTF8);
                string r = reader.ReadToEnd();
                reader.Close();
                memoryStream.Close();

                return r;
            }

            /// <summary>
            /// Reads the flag from slot 0 with PickBool, matching the Aval(bool) written by
            /// SerializeToXML.
            /// </summary>
            public static HtlOutputData DeSerializeFromXML(string xml)
            {
                UTF8Encoding encoding = new();
                MemoryStream memoryStream = new MemoryStream(encoding.GetBytes(xml));
                Aval nh = Aval.FromXml(memoryStream);
                memoryStream.Close();

                var htlInputData = new HtlOutputData()
                {
                    htlHasError = nh.PickBool(0),
                    htlErrMsg = nh.AvalValues[1].GetString(),
                    htlResult = nh.AvalValues[2]
                };

                return htlInputData;
            }

            /// <summary>
            /// Converts htlOutputData to a map Aval; the result element is left out when htlResult is null.
            /// </summary>
            /// <param name="htlOutputData"></param>
            /// <returns></returns>
            public static Aval HtlOutputDataToAval(HtlOutputData htlOutputData)
            {
                Aval output;
                // The result element is added only when present, so callers get 2 or 3 elements
                // and must check the count before reading index 2.
                if (htlOutputData.htlResult is null)
                {
                    output = new Aval(DT.Aval, 2);
                    output.AvalValues[0] = new Aval(htlOutputData.htlHasError);
                    output.AvalValues[1] = Aval.MakeChars(htlOutputData.htlErrMsg!);
                }
                else
                {
                    output = new Aval(DT.Aval, 3);
                    output.AvalValues[0] = new Aval(htlOutputData.htlHasError);
                    output.AvalValues[1] = Aval.MakeChars(htlOutputData.htlErrMsg!);
                    output.AvalValues[2] = htlOutputData.htlResult;
                }

                return output;
            }
        }
        /// <summary>
        /// <<< HTLS
        /// </summary>

        internal class ItImpl
        {
            /// <summary>
            /// Bundles visibility, the handler, its doc lines and optional names; Names stays null
            /// when the argument is left out.
            /// </summary>
            internal ItImpl(bool visible, OnIT handler, string[] doc, string[] names = null)
            {
                Visible = visible;
                Handler = handler;
                Doc = doc;
                Names = names;
            }

            internal bool Visible { get; }
            internal OnIT Handler { get; }
            internal string[] Doc { get; }
            internal string[] Names { get; }
        }

        /// <summary>
        /// Orders int vectors lexicographically, and the chosen direction also decides where a
        /// vector falls against a longer vector it is a prefix of.
        /// </summary>
        private class IntVectComparer : IComparer<int[]>
        {
            private bool Ascending = true;
            public IntVectComparer(bool ascending)
            {
                Ascending = ascending;
            }

            public int Compare(int[] x, int[] y)
            {
                if (Ascending)
                {
                    // Ascending: the first differing element decides. If y runs out first, x sorts
                    // before it, so [1,2,3] comes before [1,2]; a shorter matching x returns 1,
                    // and equal vectors return 0.
                    for (int i = 0; i < x.Length; i++)
                    {
                        if (i == y.Length)
                            return -1;
                        if (x[i] < y[i])
                            return -1;
                        if (x[i] > y[i])
                            return 1;
                    }
                    return x.Length < y.Length ? 1 : 0;
                }

                // Descending swaps the roles, so larger elements come first and a shorter x that
                // matches y's start returns -1, placing [1,2] before [1,2,3].
                for (int i = 0; i < y.Length; i++)
                {
                    if (i == x.Length)
                        return -1;
                    if (y[i] < x[i])
                        return -1;
                    if (y[i] > x[i])
                        return 1;
                }
                return x.Length > y.Length ? 1 : 0;
            }
        }

        /// <summary>
        /// Compares lists of int vectors item by item with an IntVectComparer of the same
        /// direction, and the first nonzero result wins.
        /// </summary>
        private class ListIntVectComparer : IComparer<List<int[]>>
        {
            private IntVectComparer intVectComparer;
            private bool Ascending = true;
            public ListIntVectComparer(bool ascending)
            {
                Ascending = ascending;
                intVectComparer = new IntVectComparer(Ascending);
            }

            public int Compare(List<int[]> x, List<int[]> y)
            {
                for (int i = 0; i < x.Count; i++)
                {
                    // When y runs out first, x sorts before it, while a shorter x whose items all
                    // match returns 0.
                    if (i == y.Count) return -1;
                    int c = intVectComparer.Compare(x[i], y[i]);
                    if (c != 0) return c;
                }
                return 0;
            }
        }

        /// <summary>
        /// Compares string lists pairwise over x's length, so both order and direction come from
        /// stringComparer. y must have at least as many items as x, and matching leading items give
        /// 0.
        /// </summary>
        private class StringListComparer : IComparer<List<string>>
        {
            private readonly IComparer<string> stringComparer;
            private bool Ascending = true;
            public StringListComparer(IComparer<string> _stringComparer, bool ascending)
            {
                stringComparer = _stringComparer;
                Ascending = ascending;
            }

            public int Compare(List<string> x, List<string> y)
            {
                for (int i = 0; i < x.Count; i++)
                {
                    int c = stringComparer.Compare(x[i], y[i]);
                    if (c != 0) return c;
                }
                return 0;
            }
        }

        private class StringComparerWithSelectedComparer : IComparer<string>
        {
            private readonly IComparer<string> _baseComparer;
            private bool Ascending = true;

            /// <summary>
            /// Constructor to specify the base comparer and sorting direction.
            /// </summary>
            /// <param name="baseComparer">Base comparer to wrap.</param>
            /// <param name="ascending">True for ascending order, false for descending.</param>
            public StringComparerWithSelectedComparer(IComparer<string> baseComparer, bool ascending = true)
            {
                _baseComparer = baseComparer;
                Ascending = ascending;
            }
            /// <summary>
            /// Compares two strings based on the sorting direction.
            /// </summary>
            /// <param name="x">First string to compare.</param>
            /// <param name="y">Second string to compare.</param>
            /// <returns>An integer indicating the relative order of x and y.</returns>
            public int Compare(string x, string y)
            {
                // Swapping the arguments instead of negating the result also works for a base
                // comparer that returns int.MinValue, which has no positive counterpart.
                if (Ascending)
                    return _baseComparer.Compare(x, y);  // Standard comparison for ascending order
                else
                    return _baseComparer.Compare(y, x);  // Reverse comparison for descending order
            }
        }
    }
}
