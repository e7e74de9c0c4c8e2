/*
 * Implements ⎕SSCOMPRESS, which keeps the items of a delimited text where a boolean left argument
 * is 1. The right text's first character is its delimiter, and the remainder is split into items
 * on it. A one-element left argument acts like a scalar. Otherwise each left boolean lines up with
 * one item, and each kept item is written back after the delimiter. The result keeps the right
 * argument's kind: String or character vector.
 */
using System;
using System.Text;
using BrideTo.Data;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        [DevStatus(Q.SSCOMPRESS, "CodeBy: Alex", "Done", "TestBy: Alex", "CheckBy: Alex", "Need to do documentation")]
        internal static Aval SSCOMPRESS(Apl apl, Aval avLeft, Aval avRight)
        {
            if (avLeft == null) throw new ValueError("⎕SSCOMPRESS: Left Arg");

            BoolArray leftBool = avLeft.AsBool();
            // A single boolean keeps all or nothing. 1 returns the right argument unchanged, and 0
            // returns an empty text of the same kind without checking the right argument's type or
            // rank.
            if (leftBool.Length == 1)
            {
                if (leftBool[0]) return avRight;
                return avRight.Type == DT.String ? new Aval("") : Aval.MakeChars("");
            }

            string rightString, delim;
            string[] rStrings;
            StringBuilder ret;

            switch (avRight.Type)
            {
                case DT.Char:
                case DT.Zc:
                    if (avRight.Rank > 1) throw new RankError("⎕SSCOMPRESS: Right Arg (Char/Zc): Rank > 1");
                    rightString = avRight.GetString();
                    break;
                case DT.String:
                    rightString = avRight.GetString();
                    break;
                default:
                    throw new DomainError("⎕SSCOMPRESS: Right Arg: Type not supported");
            }

            // An empty right argument has no delimiter and no items. Otherwise the number of items
            // must equal the number of booleans.
            delim = rightString.Length > 0 ? rightString.Substring(0, 1) : "";
            // For example, '/a/b/c' has delimiter '/' and items a, b, c. An empty right text has
            // no items, so it only matches an empty left argument, which then yields an empty
            // result.
            rStrings = rightString.Length > 0 ? rightString.Substring(1).Split(delim) : [];
            if (rStrings.Length != leftBool.Length) throw new LengthError("⎕SSCOMPRESS: #Elts in Left Arg ≠ 3Elts in Right Arg");

            ret = new StringBuilder();
            for (int i = 0; i < leftBool.Length; i++)
            {
                if (leftBool[i])
                {
                    // Each kept item is prefixed by the delimiter, so left 1 0 1 with '/a/b/c'
                    // gives '/a/c'. All zeros give an empty text with no delimiter at all.
                    ret.Append(delim);
                    ret.Append(rStrings[i]);
                }
            }

            return avRight.Type == DT.String ?
                new Aval(ret.ToString()) :
                Aval.MakeChars(ret.ToString());
        }
    }
}
