/*
 * Lays out a list of strings in columns that fit a target width, filling down each column before
 * moving right. The result is a character matrix demoted to the Zc type. The items come from a
 * string vector or from the rows of a character matrix.
 */
namespace BrideTo.Core
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using BrideTo.Data;

    internal partial class Quad
    {
        [DevStatus(Q.TELPRINT, "CodeBy: Alex",
                               "CodeBy: Sam",
                               "Done",
                               "CheckBy: Alex",
                               "TestBy: Alex")]
        internal static Aval TELPRINT(Apl apl, Aval avLeft, Aval avRight)
        {
            // The width defaults to ⎕PW when no left argument is given.
            int vW = (avLeft == null) ? apl.QuadPW : avLeft.GetInt();
            string[] vals = [];
            List<char> vs = [];
            int maxLength = 0;

            switch (avRight.Type)
            {
                case DT.String:
                    if (avRight.Rank != 1)
                        throw new RankError("⎕TELPRINT: Right Arg: String: Rank ≠ 1");

                    vals = avRight.StringValues;
                    maxLength = vals.Select(l => l.Length).DefaultIfEmpty(0).Max();
                    break;

                case DT.Zc:
                case DT.Char:
                case DT.Ucs:
                    if (avRight.Rank != 2)
                        throw new RankError("⎕TELPRINT: Right Arg: Char: Rank ≠ 2");

                    // Each matrix row becomes one item read row-major, so every item has length
                    // Shape[1], which then becomes maxLength.
                    Aval avCH = avRight.ConvertToChar();
                    vals = new string[avRight.Shape[0]];
                    for (int r0 = 0; r0 < avRight.Shape[0]; r0++)
                    {
                        vs = [];
                        for (int r1 = 0; r1 < avRight.Shape[1]; r1++)
                        {
                            vs.Add(avCH.CharValues[r1 + avRight.Shape[1] * r0]);
                        }
                        vals[r0] = new string(vs.ToArray());
                    }
                    maxLength = avRight.Shape[1];
                    break;

                default:
                    throw new DomainError("⎕TELPRINT: Right Arg: Must be char (matrix) or string (vector)");
            }

            // The width is raised to the longest item so that at least one column always fits.
            vW = Math.Max(vW, maxLength);
            // Each column after the first costs two separator spaces, hence the +2 on both sides.
            // For example, five items of length 3 at width 12 give nC = floor(14/5) = 2 and nR =
            // ceil(5/2) = 3.
            int nC = (int)Math.Floor((vW + 2) / (double)(maxLength + 2)); // Number of columns
            int nR = (int)Math.Ceiling(vals.Length / (double)nC); // Number of rows
            int maxLen = 0;
            string[] vsn = new string[nR];
            // Item r + c*nR lands in row r, column c. In that example the rows hold items 0 3,
            // then 1 4, then 2 alone, and the short row is padded to maxLen below. An empty input
            // gives nR 0 and a 0 by 0 result.
            for (int r = 0; r < nR; r++)
            {
                for (int c = 0; c < nC; c++)
                {
                    if (c == 0)
                        vsn[r] = vals[r].PadRight(maxLength);
                    else if (vals.Length > r + c * nR)
                        vsn[r] = vsn[r] + "  " + vals[r + c * nR].PadRight(maxLength);
                }
                maxLen = Math.Max(maxLen, vsn[r].Length);
            }
            // The rows are concatenated row-major into the flat buffer the matrix constructor
            // expects.
            vs = [];
            for (int r = 0; r < nR; r++)
            {
                vs.AddRange((vsn[r].Length < maxLen) ? vsn[r].PadRight(maxLen).ToCharArray() : vsn[r].ToCharArray());
            }
            Aval avOut = new(DT.Char, [nR, maxLen], Aval.EnPool(vs));
            return avOut.DemoteCharToZc();
        }
    }
}
