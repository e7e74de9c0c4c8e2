using BrideTo.Data;
using BrideTo.Data.Extensions;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        /// <summary>
        /// [x] ⎕DEB y : deletes extra occurrences of the character x (blank by default) from y.
        /// </summary>
        /// <param name="apl"></param>
        /// <param name="avLeft"></param>
        /// <param name="avRight"></param>
        [DevStatus(Q.DEB, "CodeBy: Casey", "Done")]
        internal static Aval DEB(Apl apl, Aval avLeft, Aval avRight)
        {
            // An empty char vector names no char to delete, so the right argument comes back as is.
            if (avLeft is { Rank: 1, Nelm: 0 } && avLeft.IsChar())
                return avRight;
            // This runs before the type switch, so a bad left argument fails even when the right
            // argument is passed back unchanged.
            char xsChar = DebGetXsChar(avLeft);  // throws on errors based on left arg type.
            
            switch (avRight.Type)
            {
                case DT.String:   // returns STR
                    Aval ret = new Aval(DT.String, avRight.Shape);
                    for (int i = 0; i < avRight.StringValues.Length; i++)
                    {
                        string s = avRight.StringValues[i];
                        if (String.IsNullOrEmpty(s))
                            ret.StringValues[i] = s;  // just default to s.
                        else
                            ret.StringValues[i] = new string(DebCharVector(xsChar, s.ToCharArray()));
                    }
                    return ret;
                case DT.Zc: 
                    // A ZC array holds only single-byte chars, so a delete char above 255 can
                    // never match; the argument is returned as is.
                    if(xsChar > 255)
                        return avRight;  
                    else
                    {
                        // Only scalars, vectors and matrices are handled; higher ranks raise a
                        // rank error, and a scalar has nothing to squeeze.
                        if(avRight.Rank > 2)
                            RankError.Throw();
                        // Optimizing directly on underlying byte array rather than using BitSet for readability.
                        if (avRight.Rank == 0)
                            return avRight;
                        if (avRight.Rank == 1)
                            return new Aval(DebZcVector((byte)xsChar, avRight.ZcValues)); //vector returned as ZC
                        else
                        {
                            //matrix returned as ZC
                            if (avRight.Shape[1] == 1)
                                return avRight;
                            // Columns are removed for the whole matrix, so all rows keep the same
                            // length.
                            var (newCols, zcMat) = DebZcRank2Mat((byte)xsChar, avRight.ZcValues, avRight.Shape[0], avRight.Shape[1]);
                            return new Aval(DT.Zc, new int[] { avRight.Shape[0], newCols }, zcMat);
                        }
                    }
                case DT.Char:
                    if (avRight.Rank > 2)
                        RankError.Throw();
                    // Optimizing directly on underlying char array rather than using BitSet for readability.
                    if (avRight.Rank == 0)
                        return avRight;
                    if (avRight.Rank == 1)
                    {
                        //vector returned as Char, demoted to Zc where possible.
                        Aval ra = new Aval(DebCharVector(xsChar, avRight.CharValues));
                        // The result may shrink to ZC when every char left fits in a byte.
                        return Aval.DemoteCharToZc(ra);
                    }
                    else
                    {
                        // matrix returned as Char, demoted to Zc where possible.
                        if (avRight.Shape[1] == 1)
                            return avRight;
                        var (newCols, charMat) = DebCharRank2Mat(xsChar, avRight.CharValues, avRight.Shape[0], avRight.Shape[1]);
                        Aval ra = new Aval(DT.Char, new int[] { avRight.Shape[0], newCols }, charMat);
                        return Aval.DemoteCharToZc(ra);
                    }                
                case DT.Aval:
                    Aval nested = new Aval(DT.Aval, avRight.Shape);
                    for (int i = 0; i < avRight.AvalValues.Length; i++)
                        nested.AvalValues[i] = DEB(apl, avLeft, avRight.AvalValues[i]);                    
                    return nested;                
                case DT.Ucs:
                default:
                    // Other types, prototypes included, are returned unchanged.
                    return avRight; //fn wise returns right arg
            }
        }

        /// <summary>
        /// Get the character to delete from the left arg; ' ' if the left arg is omitted.
        /// </summary>
        /// <param name="avLeft"></param>
        /// <exception cref="RankError">left arg rank too high</exception>
        /// <exception cref="LengthError">left arg element count > 1</exception>
        /// <exception cref="DomainError">left arg is not char, zc or string</exception>
        private static char DebGetXsChar(Aval avLeft)
        {
            if (avLeft is null)
                return ' ';
            switch (avLeft.Type)
            {
                case DT.Char or DT.Zc:
                {
                    if (avLeft.Rank > 1)
                        throw new RankError("⎕DEB: Left Arg (Char/Zc): Rank > 1");
                    // An empty char vector never gets here (DEB returns first); an empty matrix
                    // fails the rank check.
                    var c = avLeft.AsChar();
                    if(c.Length > 1)
                        throw new LengthError("⎕DEB: Left Arg: #Elts > 1");
                    return c[0];
                }
                case DT.String:
                {
                    if (avLeft.Rank > 0)
                        throw new RankError("⎕DEB: Left Arg (String): Rank > 0");
                    var s = avLeft.StringValues;
                    if (s.Length > 1)
                        throw new LengthError("⎕DEB: Left Arg: #Elts > 1");
                    // Only the first char of the string is used.
                    return s[0].ToCharArray()[0];                        
                }
                default:
                    throw new DomainError("⎕DEB: Left Arg: Type not supported.");
            }        
        }

        /// <summary>
        /// Marks a column for removal when, in every row, it holds the delete char and so does the
        /// next column; the leading columns and the last only need to hold the char. Example with
        /// blank as the delete char: rows "a  b " and "c  d " drop columns 1 and 4, giving "a b"
        /// and "c d".
        /// </summary>
        private static (int cols, char[] mat) DebCharRank2Mat(char xsChar, ReadOnlySpan<char> chars, int nRows, int nCols)
        {
            bool[] excludable = new bool[nCols];
            int cols = 0, lead = 0;
            for (int j = 0; j < nCols; j++)
            {
                bool result = true;
                for (int i = 0; i < nRows; i++)
                {
                    // The data is row-major, so element (i,j) is at j + i*nCols.
                    int idx = j + i * nCols;
                    if (j == lead || j == nCols - 1)
                    {
                        result &= xsChar == chars[idx];
                    }
                    else
                    {
                        var val1 = chars[idx];
                        var val2 = chars[idx + 1];
                        result &= val1 == xsChar && val2 == xsChar;
                    }
                }
                excludable[j] = result;
                if (result && j == lead) lead++;
            }
            for (int j = 0; j < nCols; j++)
                if (!excludable[j]) cols++;

            char[] mat = new char[nRows * cols];
            int k = 0;
            for (int i = 0; i < nRows; i++)
            {
                int rowBase = i * nCols;
                for (int j = 0; j < nCols; j++)
                {
                    if (!excludable[j])
                        mat[k++] = chars[rowBase + j];
                }
            }
            return (cols, mat);
        }

        /// <summary>
        /// Byte version of DebCharRank2Mat for ZC data; the column rule is the same.
        /// </summary>
        private static (int cols, byte[] mat) DebZcRank2Mat(byte xsByte, ReadOnlySpan<byte> bytes, int nRows, int nCols)
        {
            bool[] excludable = new bool[nCols];
            int cols = 0, lead = 0;
            for (int j = 0; j < nCols; j++)
            {
                bool result = true;
                for (int i = 0; i < nRows; i++)
                {
                    int idx = j + i * nCols;
                    if (j == lead || j == nCols - 1)
                    {
                        result &= xsByte == bytes[idx];
                    }
                    else
                    {
                        var val1 = bytes[idx];
                        var val2 = bytes[idx + 1];
                        result &= val1 == xsByte && val2 == xsByte;
                    }
                }
                excludable[j] = result;
                if (result && j == lead) lead++;
            }
            for (int j = 0; j < nCols; j++)
                if (!excludable[j]) cols++;

            byte[] mat = new byte[nRows * cols];
            int k = 0;
            for (int i = 0; i < nRows; i++)
            {
                int rowBase = i * nCols;
                for (int j = 0; j < nCols; j++)
                {
                    if (!excludable[j])
                        mat[k++] = bytes[rowBase + j];
                }
            }
            return (cols, mat);
        }
    }
}
