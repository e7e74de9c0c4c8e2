/*
 * Removes leading and trailing delimiters, blanks by default, from character scalars, vectors,
 * matrices and string scalars, as DLB does but at both ends. Prepare_DxB_LeftArgument turns the
 * optional left argument into delimiters of the right argument's element type. ScanDLTB finds the
 * column range that contains a non-delimiter in at least one row, and CopyRows copies that range
 * out of every row. Char results pass through DemoteCharToZc, and string scalars use String.Trim.
 */
using System;
using static BrideTo.Core.Prim;
using BrideTo.Data;
using System.Security.Cryptography;
using System.Runtime.CompilerServices;
using System.Linq;

namespace BrideTo.Core
{
  internal partial class Quad
  {
    /// <summary>
    ///x⎕DLTB y:      ⍝ Delete leading and trailing blanks
    ///
    ///The DLTB function removes all leading and trailing blanks (spaces) in the right argument and returns 
    ///the result.
    ///
    ///For example, 
    ///
    ///⎕DLTB '  ABC  DEF  '
    ///
    ///returns
    ///
    ///'ABC  DEF'
    /// </summary>
    [DevStatus(Q.DLTB, "CodeBy: Sam", "Done", "Need to do documentation", "TestBy: Sam", "CheckBy: Sam")]
    internal static Aval DLTB(Apl apl, Aval avLeft, Aval avRight)
    {
      if (avRight == null)
        return avRight;

      avLeft = Prepare_DxB_LeftArgument(avLeft, avRight);
      // An empty delimiter list leaves the right argument unchanged.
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
                  int nCols = inData.Length;
                  (start, end) = delims.Length == 1
                    ? ScanDLTB(inData, 1, nCols, delims[0])
                    : ScanDLTB(inData, 1, nCols, delims);
                  o1 = new Aval(DT.Zc, end);
                  CopyRows(o1.ZcValues, 1, nCols, start, end, inData);
                }
                break;

              case 2:
                {
                  int nRows = avRight.Shape[0];
                  int nCols = avRight.Shape[1];
                  (start, end) = delims.Length == 1
                    ? ScanDLTB(inData, nRows, nCols, delims[0])
                    : ScanDLTB(inData, nRows, nCols, delims);
                  // The matrix result keeps every row and narrows the columns to the common kept
                  // width.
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
                    ? ScanDLTB(inData, 1, nCols, delims[0])
                    : ScanDLTB(inData, 1, nCols, delims);
                  o1 = new Aval(DT.Char, [end]);
                  CopyRows(o1.CharValues, 1, nCols, start, end, inData);
                }
                break;

              case 2:
                {
                  int nRows = avRight.Shape[0];
                  int nCols = avRight.Shape[1];
                  (start, end) = delims.Length == 1
                    ? ScanDLTB(inData, nRows, nCols, delims[0])
                    : ScanDLTB(inData, nRows, nCols, delims);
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
          // Trim removes any of the left argument's characters from both ends of the single
          // string.
          o1 = new Aval(avRight.StringValues[0].Trim(avLeft.CharValues));
          break;

        default:
          throw new DomainError(); // Unexpected #Type
      }
      return o1;
    }
    /// <summary>
    /// Supplies or converts the delimiter list so its element type matches the right argument. A
    /// missing left argument gets a default chosen by the right argument's type. A Zc right
    /// argument needs Zc delimiters, and Char or String right arguments get Char delimiters.
    /// </summary>
    private static Aval Prepare_DxB_LeftArgument(Aval left, Aval right)
    {
      if (left == null)  // Omitted LeftArg, fill in defaults...
      {
        switch (right.Type) // Right arg type dependant when not given
        {
          case DT.Zc: return Default_DxB_LeftArgumentZc;          // Space
          case DT.Char: case DT.String: return Default_DxB_LeftArgumentCC;      //  char default is space
          default: throw new DomainError();
        }
      }
      switch (right.Type)
      {
        case DT.Zc:
          ReadOnlySpan<char> data;
          // : User provided LeftArg: Must be Zc
          switch (left.Type)
          {
            case DT.Zc: return left;                           // If Rarg == Zc type then Larg MUST be Zc as well.
            case DT.Char: data = left.CharValues; break;
            case DT.String:
              // A string left argument must hold exactly one string, whose characters become the
              // delimiters.
              if (left.Nelm != 1) throw new LengthError();
              data = left.StringValues[0]; break;
            default: throw new DomainError();
          }
          byte[] newData = new byte[data.Length];
          int nLen = 0;
          // Characters for which Chars.IsZc is false cannot match Zc data and are dropped. The
          // array is shortened only when something was dropped.
          foreach (var c in data)
          {
            if (Chars.IsZc(c))
            {
              newData[nLen++] = Chars.ToZc(c);
            }
          }
          if (nLen == data.Length) return new Aval(newData);
          return new Aval(newData.AsSpan(0, nLen).ToArray());

        case DT.Char:
        case DT.String:
          left = left.ConvertToChar();
          return left;
        default: throw new DomainError();
      }
    }


    // Dyadic method with a single delimiter
    internal static (int start, int cols) ScanDLTB<T>(ReadOnlySpan<T> data, int nRows, int nCols, T delim) where T : IEquatable<T>
    {
      // Find the minimum number of leading and ending delimiters
      int start = nCols;
      int end = nCols;
      // start becomes the smallest leading-delimiter count and end the smallest trailing-delimiter
      // count over rows that contain a non-delimiter. Both begin at nCols, so an all-delimiter
      // input leaves them there.
      for (int cStart = nRows * nCols, offset = 0; offset < cStart; offset += nCols)
      {
        ReadOnlySpan<T> row = data.Slice(offset, nCols);
        int indexNonDelim = row.IndexOfAnyExcept(delim);
        if (indexNonDelim >= 0)
        {
          // Look for leading delimiters
          start = Math.Min(start, indexNonDelim);
        }
        indexNonDelim = row.LastIndexOfAnyExcept(delim);

        if (indexNonDelim >= 0)
        {       // Look for trailing delimiters
          // In a 5-column row, a last non-delimiter at index 4 gives a trailing count of 0, and
          // one at index 2 gives 2.
          indexNonDelim = nCols - indexNonDelim - 1;  // Number of delimiters at the end
          end = Math.Min(end, indexNonDelim);
        }
      }
      // Example: rows ' AB  ' and '  C D' give leading counts 1 and 2 and trailing counts 2 and 0,
      // so start is 1, end is 0 and width is 4. Math.Max covers all-delimiter input, where nCols -
      // nCols - nCols would be negative.
      return (start, Math.Max(0, nCols - start - end));
    }

    internal static (int start, int cols) ScanDLTB<T>(ReadOnlySpan<T> data, int nRows, int nCols, ReadOnlySpan<T> delims) where T : IEquatable<T>
    {
      // Find the minimum number of leading and ending delimiters
      int start = nCols;
      // Same scan with several delimiters.
      int end = nCols;
      for (int cStart = nRows * nCols, offset = 0; offset < cStart; offset += nCols)
      {
        ReadOnlySpan<T> row = data.Slice(offset, nCols);
        int indexNonDelim = row.IndexOfAnyExcept(delims);
        if (indexNonDelim >= 0)
        {
          // Look for leading delimiters
          start = Math.Min(start, indexNonDelim);
        }
        indexNonDelim = row.LastIndexOfAnyExcept(delims);
        if (indexNonDelim >= 0)
        {       // Look for trailing delimiters
          indexNonDelim = nCols - indexNonDelim - 1;  // Number of delimiters at the end
          end = Math.Min(end, indexNonDelim);
        }
      }
      return (start, Math.Max(0, nCols - start - end));
    }
  }
}
