/*
 * Implements ⎕SSCAT, which joins two delimited texts; each text names its delimiter with its first
 * character. The right text has every occurrence of its own delimiter replaced by the left's
 * delimiter and is appended to the left text unchanged. The result takes the left argument's kind:
 * a String scalar if the left is a String, otherwise a character vector.
 */
using System;
using System.Text;
using BrideTo.Data;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        [DevStatus(Q.SSCAT, "CodeBy: Alex", "Done", "TestBy: Alex", "CheckBy: Alex", "Need to do documentation")]
        internal static Aval SSCAT(Apl apl, Aval avLeft, Aval avRight)
        {
            // A missing, empty-left or empty-right argument returns the other argument as it is,
            // without any conversion.
            if (avLeft == null) return avRight;
            string leftDelims, rightString, delim, adjustedRightString;
            StringBuilder ret;

            switch (avLeft.Type)
            {
                case DT.Char:
                case DT.Zc:
                    if (avLeft.Rank > 1) throw new RankError("⎕SSCAT: Left Arg (Char/Zc): Rank > 1");
                    leftDelims = avLeft.GetString();
                    break;
                case DT.String:
                    if (avLeft.Rank > 0) throw new RankError("⎕SSCAT: Left Arg (String): Rank > 0");
                    leftDelims = avLeft.StringValues[0];
                    break;
                default:
                    throw new DomainError("⎕SSCAT: Left Arg: Type not supported");
            }

            // An empty left text has no delimiter to join with, so the right argument is returned
            // unchanged.
            if (leftDelims.Length == 0) return avRight;

            switch (avRight.Type)
            {
                case DT.Char:
                case DT.Zc:
                    if (avRight.Rank > 1) throw new RankError("⎕SSCAT: Right Arg (Char/Zc): Rank > 1");
                    rightString = avRight.GetString();
                    break;
                case DT.String:
                    rightString = avRight.GetString();
                    break;
                default:
                    throw new DomainError("⎕SSCAT: Right Arg: Type not supported");
            }

            if (rightString.Length == 0) return avLeft;

            delim = leftDelims.Substring(0, 1);
            adjustedRightString = rightString.Substring(0, 1);

            ret = new StringBuilder(leftDelims);

            // Every occurrence of the right's first character is replaced, including the leading
            // one. For example, left '/a/b' and right ',c,d' give '/a/b/c/d'.
            ret.Append(rightString.Replace(adjustedRightString, delim));

            // The result's kind follows the left argument even when the right is a String.
            return avLeft.Type == DT.String ?
                new Aval(ret.ToString()) :
                Aval.MakeChars(ret.ToString());
        }
    }
}
