/*
 * Implements ⎕DTB, which removes trailing delimiter columns from a text vector or matrix. It keeps
 * every column up to the rightmost one that holds a non-delimiter in any row.
 * Prepare_DxB_LeftArgument supplies the delimiter table. ScanDTB measures the width to keep, and
 * CopyRows copies that leading slice of each row into a new array. A scalar or vector is handled
 * as a single row, and a String scalar is trimmed with string.TrimEnd instead.
 */
using BrideTo.Data;
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace BrideTo.Core
{
    partial class Quad
    {
        [DevStatus(Q.DTB, "CodeBy: Sam", "Done", "TestBy: Sam", "CheckBy: Sam")]
        [SuppressMessage("Style", "IDE0010:Add missing cases", Justification = "<Pending>", Scope = "member", Target = "~M:BrideTo.Core.Quad.DTB(Apl,BrideTo.Data.Aval,BrideTo.Data.Aval)")]
        internal static Aval DTB(Apl apl, Aval avLeft, Aval avRight)
        {
            var arg = avRight;

            if (arg is null)
                return arg;

            var table = Prepare_DxB_LeftArgument(avLeft, avRight);
            // An empty delimiter table leaves nothing to strip, so the argument is returned
            // unchanged.
            if (table.Nelm == 0)
                return arg;

            int nRows;          // Size of first dimension
            int nCols;          // Size of last dimension
            int indent, width;

            switch (arg.Type)
            {
                case DT.Zc:
                    ReadOnlySpan<byte> src = arg.ZcValues;
                    var delims = table.ZcValues;
                    Aval result;
                    switch (arg.Rank)
                    {
                        case 0:
                        case 1:
                            // A scalar or vector is scanned as one row of nCols elements. The
                            // single-delimiter overload is used when the table holds exactly one
                            // item.
                            nCols = src.Length;
                            (indent, width) = delims.Length == 1
                                ? ScanDTB<byte>(src, 1, nCols, delims[0])
                                : ScanDTB<byte>(src, 1, nCols, delims);
                            result = new Aval(DT.Zc, width);
                            CopyRows<byte>(result.ZcValues, 1, nCols, indent, width, src);
                            return result;
                        case 2:
                            nRows = arg.Shape[0];
                            nCols = arg.Shape[1];
                            (indent, width) = delims.Length == 1
                                ? ScanDTB<byte>(src, nRows, nCols, delims[0])
                                : ScanDTB<byte>(src, nRows, nCols, delims);
                            // Each row is shortened to width, while the row count stays the same.
                            result = new Aval(DT.Zc, new[] { nRows, width });
                            CopyRows<byte>(result.ZcValues, nRows, nCols, indent, width, src);
                            return result;
                        default:
                            throw new RankError();
                    }
                case DT.Char:
                    ReadOnlySpan<char> srcText = arg.CharValues;
                    var delimsText = table.CharValues;
                    Aval textResult;
                    switch (arg.Rank)
                    {
                        case 0:
                        case 1:
                            nCols = srcText.Length;
                            (indent, width) = delimsText.Length == 1
                                ? ScanDTB<char>(srcText, 1, nCols, delimsText[0])
                                : ScanDTB<char>(srcText, 1, nCols, delimsText);
                            textResult = new Aval(DT.Char, new[] { width });
                            CopyRows<char>(textResult.CharValues, 1, nCols, indent, width, srcText);
                            break;
                        case 2:
                            nRows = arg.Shape[0];
                            nCols = arg.Shape[1];
                            (indent, width) = delimsText.Length == 1
                                ? ScanDTB<char>(srcText, nRows, nCols, delimsText[0])
                                : ScanDTB<char>(srcText, nRows, nCols, delimsText);
                            textResult = new Aval(DT.Char, new[] { nRows, width });
                            CopyRows<char>(textResult.CharValues, nRows, nCols, indent, width, srcText);
                            break;
                        default:
                            throw new RankError();
                    }
                    // The trimmed Char result is passed through DemoteCharToZc before it is
                    // returned.
                    return textResult.DemoteCharToZc();
                case DT.String:
                    if (arg.Rank > 0)
                        throw new RankError("⎕DLB: Right argument: Type String: Rank > 0");
                    // TrimEnd removes every trailing character that matches any item of the
                    // delimiter table.
                    return new Aval(arg.StringValues[0].TrimEnd(table.CharValues));
                default:
                    throw new DomainError();
            }
        }

        /// <summary>
        /// Determine the width that remains once trailing delimiters common to all rows are removed.
        /// </summary>
        internal static (int, int) ScanDTB<T>(ReadOnlySpan<T> data, int nRows, int nCols, T delim)
            where T : IEquatable<T>
        {
            // Rows made only of delimiters are skipped. Because minIndent starts at nCols, width
            // becomes 0 when every row is like that, as in an all-blank matrix.
            int minIndent = nCols;

            for (int start = 0, nElements = nRows * nCols; start < nElements; start += nCols)
            {
                ReadOnlySpan<T> row = (data).Slice(start, nCols);
                // LastIndexOfAnyExcept gives the index of the last non-delimiter, or -1 when the
                // whole row is delimiters.
                int indent = row.LastIndexOfAnyExcept(delim);
                if (indent < 0)
                    continue;

                // Example with blank as the delimiter and nCols 4. Row "ab  " has last index 1, so
                // it ends in 2 delimiters. Row "abc " has last index 2, so it ends in 1. The
                // minimum is 1, and width becomes 3.
                indent = nCols - indent - 1;   // Switch to "LeftTrim" counting
                minIndent = Math.Min(minIndent, indent);
            }


            int width = nCols - minIndent;
            // The first item is the start offset within each row, and it is always 0 here.
            // CopyRows takes it as its indent.
            return (0, width);
        }

        /// <summary>
        /// Same scan as the single-delimiter overload, except that a position counts as a delimiter
        /// when it matches any item of delims.
        /// </summary>
        internal static (int, int) ScanDTB<T>(ReadOnlySpan<T> data, int nRows, int nCols, ReadOnlySpan<T> delims)
            where T : IEquatable<T>
        {
            int minIndent = nCols;

            for (int start = 0, nElements = nRows * nCols; start < nElements; start += nCols)
            {
                ReadOnlySpan<T> row = (data).Slice(start, nCols);
                int indent = row.LastIndexOfAnyExcept(delims);
                if (indent < 0)
                    continue;

                indent = nCols - indent - 1;   // Switch to "LeftTrim" counting
                minIndent = Math.Min(minIndent, indent);
            }


            int width = nCols - minIndent;
            return (0, width);
        }

        /// <summary>
        /// Copies width elements from each row of src, starting indent elements into the row, into
        /// consecutive rows of dest. The asserts require src to hold nRows×nCols elements and dest
        /// to hold nRows×width.
        /// </summary>
        internal static void CopyRows<T>(Span<T> dest, int nRows, int nCols, int indent, int width, ReadOnlySpan<T> src)
        {
            int srcStart = indent;
            int destStart = 0;
            int nElements = nRows * nCols;

            Debug.Assert(src.Length == nRows * nCols);
            Debug.Assert(dest.Length == nRows * width);

            // The loop steps through source rows by nCols and destination rows by width. With zero
            // rows, nothing is copied.
            while (srcStart < nElements)
            {
                ReadOnlySpan<T> row = src.Slice(srcStart, width);
                Span<T> dstRow = dest.Slice(destStart, width);
                row.CopyTo(dstRow);
                srcStart += nCols;
                destStart += width;
            }
        }
    }
}
