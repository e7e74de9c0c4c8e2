/*
 * Implements ⎕DTBR. It drops trailing blank rows from a character matrix, or trailing blank items
 * from a String vector, where blank means empty or all whitespace. Rows are tested from the last
 * one upward, and the scan stops at the first non-blank row. The leading rows are then kept with
 * Prim.Reshape. Character scalars and vectors, and String scalars, come back unchanged.
 */
using BrideTo.Data;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Text;

namespace BrideTo.Core
{
    partial class Quad
    {
        [DevStatus(Q.DTBR, "CodeBy: Sam", "Done", "Need to do documentation", "TestBy: Sam", "CheckBy: Sam")]
        [SuppressMessage("Style", "CA1860:Prefer IsEmpty over Length", Justification = "<Pending>")]
        [SuppressMessage("Style", "IDE0010:Add missing cases", Justification = "<Pending>", Scope = "member", Target = "~M:BrideTo.Core.Quad.DTBR(Apl,BrideTo.Data.Aval,BrideTo.Data.Aval)")]
        internal static Aval DTBR(Apl apl, Aval avLeft, Aval avRight)
        {
            switch (avRight.Type)
            {
                case DT.Zc:
                case DT.Char:
                    switch (avRight.Rank)
                    {
                        case 0:
                        case 1:
                            return avRight;
                        case 2:
                            // Converting to Char lets a Zc matrix be read through CharValues as
                            // well.
                            avRight = avRight.ConvertToChar();
                            var end = avRight.Shape[0];
                            for (var i = avRight.Shape[0] - 1; i >= 0; i--)
                            {
                                var row = new StringBuilder();
                                for (var j = 0; j < avRight.Shape[1]; j++)
                                {
                                    row.Append(avRight.CharValues[j + i * avRight.Shape[1]]);
                                }

                                // A row is blank when it is all whitespace; the first non-blank
                                // row from the bottom ends the scan.
                                if (!string.IsNullOrWhiteSpace(row.ToString().Trim()))
                                {
                                    break;
                                }

                                // end becomes the index of the topmost trailing blank row, which
                                // equals the number of rows to keep. Example: 4 rows with rows 2
                                // and 3 blank give end 2, and all rows blank give end 0.
                                end = Math.Min(end, i);
                            }

                            // Reshaping to end rows takes the leading end×columns elements, which
                            // are exactly the kept rows. IpDemote is then called on the result.
                            var result = Prim.Reshape(apl, new Aval(new[] { end, avRight.Shape[1] }), avRight);
                            result.IpDemote();
                            return result;
                        default:
                            throw new DomainError("⎕DTBR: Right Arg (String): Rank > 2");
                    }
                case DT.String:
                    switch (avRight.Rank)
                    {
                        case 0: return avRight;
                        case 1:
                            // Same backward scan as the matrix case, but over the String items.
                            var end = avRight.Shape[0];
                            for (var i = avRight.Shape[0] - 1; i >= 0; i--)
                            {
                                if (!string.IsNullOrWhiteSpace(avRight.StringValues[i].Trim()))
                                {
                                    break;
                                }

                                end = Math.Min(end, i);
                            }

                            return Prim.Reshape(apl, new Aval(new[] { (int) end }), avRight);
                        default:
                            throw new DomainError("⎕DTBR: Right Arg (String): Rank > 1");
                    }
                default:
                    throw new DomainError("⎕DTBR: Right Arg: Type not supported");
            }

        }
    }
}
