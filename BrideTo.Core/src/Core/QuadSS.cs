/*
 * Implements ⎕SS, which marks each position in the left text where the right text occurs as a
 * substring, returning a boolean vector as long as the left text. SS routes a Zc left argument
 * with a Zc or empty right argument to SSZc, and every other combination to SSExtended. Both paths
 * validate rank, allocate the boolean result filled with the answer for an empty pattern, and
 * return early when no match is possible. Otherwise they pass spans of the underlying characters,
 * with the result's marks wrapped in a marks struct by ref, to a helper chosen by the left and
 * right types.
 */
using System;
using System.Diagnostics.Contracts;
using System.Runtime.CompilerServices;
using BrideTo.Data;

namespace BrideTo.Core
{
    using zb = Byte;
    using cc = Char;
    using zi = Int32;

    internal partial class Quad
    {
        [DevStatus(Q.SS, "CodeBy: Sam", "Done", "CodeBy: Alex")]
        internal static Aval SS(Apl apl, Aval left, Aval right)
        {
            // An empty right argument of any type goes to SSZc when the left is Zc, because SSZc
            // returns before it reads the right argument's Zc values.
            if (left.Type == DT.Zc)
            {
                if (right.Type == DT.Zc || right.Nelm == 0)
                    return SSZc(apl, left, right);
                else
                    return SSExtended(apl, left, right);
            }
            else
            {
                return SSExtended(apl, left, right);
            }
        }

        /// <summary>
        /// Handles any mix of Zc, Char and single String arguments.
        /// </summary>
        internal static Aval SSExtended(Apl apl, Aval left, Aval right)
        {
            #region Control

            int ln = left.Nelm;

            DT dt = left.Type;
            switch (dt)
            {
                case DT.Zc:
                case DT.Char:
                    // A text of one element is accepted at any rank. Otherwise only scalars and
                    // vectors pass; for example, a 2×3 character matrix raises a rank error.
                    if (left.Rank > 1 && ln != 1)
                        throw new RankError();
                    break;
                case DT.String:
                    // A String argument must be a scalar or a one-item array. Its length in
                    // characters, not its element count, becomes the result length.
                    if (left.Rank > 0 && ln != 1)
                        throw new RankError();
                    // For example, a scalar string 'hello' has Nelm 1, but ln becomes 5.
                    ln = left.StringValues[0].Length;
                    break;
                default:
                    throw new DomainError();
            }

            int rn = right.Nelm;

            dt = right.Type;
            switch (dt)
            {
                case DT.Zc:
                case DT.Char:
                    if (right.Rank > 1 && rn != 1)
                        throw new RankError();
                    break;
                case DT.String:
                    if (right.Rank > 0 && rn != 1)
                        throw new RankError();
                    rn = right.StringValues[0].Length;
                    break;
                default:
                    // A non-text right argument is only allowed when empty; it then returns the
                    // all-true result below and never reaches the type switch.
                    if (rn > 0)
                        throw new DomainError();
                    break;
            }

            // The result has one boolean per left character.
            Aval result = new Aval(DT.Bool, ln);
            var zvals = new SsMarks { zvals = result.BoolValues };
            // An empty pattern matches at every position, so the result starts all true. For any
            // other pattern it starts all false and only the helpers set bits.
            zvals.zvals.Fill(rn == 0);

            // If the pattern is longer than the text, nothing can match. For example, left 'abc'
            // and right 'abcd' give ln 3 < rn 4, so 0 0 0 is returned.
            if (ln == 0 || rn == 0 || ln < rn)
                return result;

            #endregion

            switch (left.Type)
            {
                #region zc

                // Each left and right type pair maps to a helper with spans over the raw
                // characters. A String side always uses its first string, which the checks above
                // restrict to a single item.
                case DT.Zc:
                    switch (right.Type)
                    {
                        case DT.Zc:
                            MarkMatchesZc(left.ZcValues.AsSpan(), right.ZcValues.AsSpan(), ref zvals);
                            break;
                        case DT.Char:
                            MarkCharMatchesInZc(left.ZcValues.AsSpan(), right.CharValues.AsSpan(), ref zvals);
                            break;
                        case DT.String:
                            MarkCharMatchesInZc(left.ZcValues.AsSpan(), right.StringValues[0].AsSpan(), ref zvals);
                            break;
                        default:
                            throw new DomainError();
                    }
                    break;

                #endregion
                #region cc

                case DT.Char:
                    switch (right.Type)
                    {
                        case DT.Zc:
                            MarkZcMatchesInChars(left.CharValues.AsSpan(), right.ZcValues.AsSpan(), ref zvals);
                            break;
                        case DT.Char:
                            MarkMatches(left.CharValues.AsSpan(), right.CharValues.AsSpan(), ref zvals);
                            break;
                        case DT.String:
                            MarkMatches(left.CharValues.AsSpan(), right.StringValues[0].AsSpan(), ref zvals);
                            break;
                        default:
                            throw new DomainError();
                    }
                    break;

                #endregion
                #region Is

                case DT.String:
                    switch (right.Type)
                    {
                        case DT.Zc:
                            MarkZcMatchesInChars(left.StringValues[0].AsSpan(), right.ZcValues.AsSpan(), ref zvals);
                            break;
                        case DT.Char:
                            MarkMatches(left.StringValues[0].AsSpan(), right.CharValues.AsSpan(), ref zvals);
                            break;
                        case DT.String:
                            MarkMatches(left.StringValues[0].AsSpan(), right.StringValues[0].AsSpan(), ref zvals);
                            break;
                        default:
                            throw new DomainError();
                    }
                    break;

                #endregion
                default:
                    throw new DomainError();
            }

            return result;
        }

        /// <summary>
        /// A narrower path used only when the left is Zc. The right is either Zc or empty, as SS
        /// routes it.
        /// </summary>
        internal static Aval SSZc(Apl apl, Aval left, Aval right)
        {
            #region Control

            int ln = left.Nelm;
            int rn = right.Nelm;

            // Either side may be a scalar or vector, or a single element of any rank; anything
            // else is a rank error.
            if ((left.Rank > 1 && ln != 1) || (right.Rank > 1 && rn != 1))
                throw new RankError();

            Aval result = new Aval(DT.Bool, ln);
            var zvals = new SsZcMarks { zvals = result.BoolValues };
            zvals.zvals.Fill(rn == 0);

            // The same early exits as SSExtended. An empty right gives all true, and a right
            // longer than the left gives all false.
            if (ln == 0 || rn == 0 || ln < rn)
                return result;

            #endregion

            // From here both sides are known to be Zc, so their Zc values are read directly.
            MarkMatchesZcOnly(left.ZcValues.AsSpan(), right.ZcValues.AsSpan(), ref zvals);

            return result;
        }
    }
}
