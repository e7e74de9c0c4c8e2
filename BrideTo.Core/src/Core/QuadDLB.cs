/*
 * Removes leading delimiters, blanks by default, from a character scalar, vector, matrix or string
 * scalar. Prepare_DxB_LeftArgument first converts the left argument to the right argument's
 * element type. ScanDLB then finds how many leading columns are delimiters in every row. CopyRows
 * copies the remaining columns of each row into a new array, so matrix rows keep their alignment.
 * Char results go through DemoteCharToZc before being returned.
 */
using System;
using static BrideTo.Core.Prim;
using BrideTo.Data;

namespace BrideTo.Core
{
  internal partial class Quad
  {
    /// <summary>
    /// ⎕DLB:  Delete (deblank) leading blanks
    ///  e.g.     ⎕DLB '  ABC  DEF  ' ⍝  Result: 'ABC  DEF  '
    /// </summary>
    [DevStatus(Q.DLB, "CodeBy: Sam", "Done", "TestBy: Sam", "CheckBy: Sam")]
    internal static Aval DLB(Apl apl, Aval avLeft, Aval avRight)
    {
      if (avRight == null)
        return avRight;

      avLeft = Prepare_DxB_LeftArgument(avLeft, avRight);
      // An empty delimiter list means there is nothing to strip, so the right argument comes back
      // as it is.
      if (avLeft.Nelm == 0)
        return avRight;

      int start, end;
      Aval o1 = null;
      switch (avRight.Type)
      {
        case DT.Zc:
          {
            ReadOnlySpan<byte> inData = avRight.ZcValues;
            byte[] delims = avLeft.ZcValues;
            switch (avRight.Rank)
            {
              case 0:
              case 1:
                {
                  // Scalars and vectors are treated as one row spanning the whole length; end here
                  // is the kept width, not an index.
                  int nCols = inData.Length;
                  (start, end) = delims.Length == 1
                    ? ScanDLB(inData, 1, nCols, delims[0])
                    : ScanDLB(inData, 1, nCols, delims);
                  o1 = new Aval(DT.Zc, end);
                  CopyRows(o1.ZcValues, 1, nCols, start, end, inData);
                }
                break;

              case 2:
                {
                  int nRows = avRight.Shape[0];
                  int nCols = avRight.Shape[1];
                  (start, end) = delims.Length == 1
                    ? ScanDLB(inData, nRows, nCols, delims[0])
                    : ScanDLB(inData, nRows, nCols, delims);
                  // Every row loses the same start columns, so the result keeps all nRows rows and
                  // has end columns.
                  o1 = new Aval(DT.Zc, [nRows, end]);
                  CopyRows(o1.ZcValues, nRows, nCols, start, end, inData);
                }
                break;

              default: throw new RankError();
            }
          }
          break;

        case DT.Char:
          {
            ReadOnlySpan<char> inData = avRight.CharValues;
            char[] delims = avLeft.CharValues;
            switch (avRight.Rank)
            {
              case 0:
              case 1:
                {
                  int nCols = inData.Length;
                  (start, end) = delims.Length == 1
                    ? ScanDLB(inData, 1, nCols, delims[0])
                    : ScanDLB(inData, 1, nCols, delims);
                  o1 = new Aval(DT.Char, end);
                  CopyRows(o1.CharValues, 1, nCols, start, end, inData);
                }
                break;
              case 2:
                {
                  int nRows = avRight.Shape[0];
                  int nCols = avRight.Shape[1];
                  (start, end) = delims.Length == 1
                    ? ScanDLB(inData, nRows, nCols, delims[0])
                    : ScanDLB(inData, nRows, nCols, delims);
                  o1 = new Aval(DT.Char, [nRows, end]);
                  CopyRows(o1.CharValues, nRows, nCols, start, end, inData);
                }
                break;
              default:
                throw new RankError();
            }
            o1 = o1.DemoteCharToZc();
          }
          break;
        case DT.String:
          if (avRight.Rank > 0)
            throw new RankError("⎕DLB: Right argument: Type String: Rank > 0");
          // A string scalar is trimmed directly with TrimStart, using the characters of the
          // converted left argument.
          o1 = new Aval(avRight.StringValues[0].TrimStart(avLeft.CharValues));
          break;

        default:
          throw new DomainError();                                // Throw the rational for it not being allowed
      }
      return o1;
    }

    /// <summary>
    /// Returns the column where kept text starts and the kept width. Rows made only of delimiters
    /// are skipped so they cannot force start up to nCols; if every row is all delimiters, start
    /// stays nCols and the width is 0. Example: rows '  AB' and ' CD ' have first non-blank indexes
    /// 2 and 1, so start is 1 and width 3, leaving ' AB' and 'CD '.
    /// </summary>
    internal static (int start, int cols) ScanDLB<T>(ReadOnlySpan<T> data, int nRows, int nCols, T delim) where T : IEquatable<T>
    {
      // Find the minimum number of leading delimiters
      int start = nCols;
      for (int cStart = nRows * nCols, offset = 0; offset < cStart; offset += nCols)
      {
        ReadOnlySpan<T> row = data.Slice(offset, nCols);
        int indexNonDelim = row.IndexOfAnyExcept(delim);
        if (indexNonDelim < 0)
        {
          continue;
        }
        start = Math.Min(start, indexNonDelim);
      }
      return (start, nCols - start);
    }
    /// <summary>
    /// Same scan with a set of delimiters; used when the left argument has more than one element.
    /// </summary>
    internal static (int start, int cols) ScanDLB<T>(ReadOnlySpan<T> data, int nRows, int nCols, ReadOnlySpan<T> delims) where T : IEquatable<T>
    {
      // Find the minimum number of leading delimiters
      int start = nCols;
      for (int cStart = nRows * nCols, offset = 0; offset < cStart; offset += nCols)
      {
        ReadOnlySpan<T> row = data.Slice(offset, nCols);
        int indexNonDelim = row.IndexOfAnyExcept(delims);
        if (indexNonDelim < 0)
        {
          continue;
        }
        start = Math.Min(start, indexNonDelim);
      }
      return (start, nCols - start);
    }

  }
}
