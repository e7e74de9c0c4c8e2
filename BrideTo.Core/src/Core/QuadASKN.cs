/*
 * Builds a request from a message, an optional path and a list of numbers, and passes it to
 * apl.OnAskN. The left argument gives either the message alone or a two-item vector holding path
 * and then message. The right argument must be a numeric scalar or vector and is formatted into
 * one blank-separated text. The callback's result goes through FI and then Aval.Demote before it
 * is returned.
 */
using BrideTo.Data;
using aMC = BrideTo.Data.MC;
using System.Globalization;
using System.Text;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        [DevStatus(Q.ASKN, "CodeBy: Alex",
            null, null, null, null, null, null, null, null, 11)]
        internal static Aval ASKN(Apl apl, Aval left, Aval right)
        {
            if ( apl.IsRunTime )
                throw new DomainError("Available only APL64 Developer version");

            // This rejects non-numeric right arguments before the left argument is examined. A
            // type that passes IsNum but is not Boolean, Int32 or Double is still rejected later
            // by the type switch.
            if ( !Aval.IsNum(right) )
                throw new DomainError("");

            string processPath = "";
            string userMessage = "";
            string numbersString = ""; // blank separated set of numbers

            switch ( left.Type )
            {
                // A character argument of any rank is taken as the whole message, with no path.
                case DT.Zc:
                case DT.Char:
                    userMessage = left.GetString();
                    break;

                case DT.String:
                    switch ( left.Rank )
                    {
                        case 0:
                            userMessage = left.GetString();
                            break;

                        // A two-item vector gives the path first and the message second, and later
                        // items are ignored.
                        case 1:
                            processPath = left.PickString(0);
                            userMessage = left.PickString(1);
                            break;

                        default:
                            throw new RankError("⎕ASKN: Left argument rank > 1");
                    }

                    break;

                case DT.Aval:
                    switch ( left.Rank )
                    {
                        case 0:
                            userMessage = left.GetString();
                            break;

                        case 1:
                            processPath = left.Pick(0).GetString();
                            userMessage = left.Pick(1).GetString();
                            break;

                        default:
                            throw new RankError("⎕ASKN: Left argument rank > 1");
                    }

                    break;

                default:
                    throw new DomainError("⎕ASKN: Left argument data type");
            }

            switch ( right.Rank )
            {
                case 0:
                case 1:
                {
                    // Every element, the first included, is preceded by a blank. So Int32 4 ¯7
                    // becomes " 4 -7" before the replacements below, and an empty vector gives an
                    // empty string.
                    var sb = new StringBuilder();
                    switch ( right.Type )
                    {
                        case DT.Bool:
                            for ( int i = 0; i < right.Nelm; i++ )
                            {
                                sb.Append(' ');
                                sb.Append((right.Pick(i).GetBool() ? 1 : 0).ToString());
                            }
                            break;

                        case DT.Int:
                            for ( int i = 0; i < right.Nelm; i++ )
                            {
                                sb.Append(' ');
                                sb.Append(right.PickInt(i).ToString());
                            }
                            break;

                        case DT.Double:
                            for ( int i = 0; i < right.Nelm; i++ )
                            {
                                sb.Append(' ');
                                // Invariant culture keeps the decimal separator a period whatever
                                // the current locale, so 2.5 stays 2.5.
                                sb.Append(right.PickDouble(i).ToString(CultureInfo.InvariantCulture));
                            }
                            break;

                        default:
                            throw new DomainError("⎕ASKN: Right argument data type must be Boolean, Int32 or Double");
                    }

                    // Turns .NET number text into APL notation: every minus becomes the high minus
                    // ¯ and the exponent plus is dropped. For example, 1E+20 becomes 1E20 and
                    // 1E-05 becomes 1E¯05.
                    numbersString = sb.ToString().Replace("-", "¯").Replace("E+", "E");
                    break;
                }

                default:
                    throw new RankError("⎕ASKN: Right argument rank must be 0 or 1");
            }

            Aval aVRes = apl.OnAskN(processPath, userMessage, numbersString);
            Aval res = FI(apl, null, aVRes);
            res = Aval.Demote(res);

            return res;
        }
    }
}
