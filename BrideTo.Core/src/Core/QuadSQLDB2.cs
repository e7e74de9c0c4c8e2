/*
 * Implements the ⎕SQLDB2 system function and its ⎕SQLDB2SELF setting by checking the APL arguments
 * and passing them on to apl.sqlDb2Object. SQLDB2 first answers a help request. It then takes the
 * connection text from the left argument, or from the SqlDb2Self text stored by the SQLDB2SELF
 * setter when there is no left argument. The right argument gives a command and, for a nested
 * vector, an action clause. The connection text and command are trimmed, the command is
 * upper-cased, and both go to QdSqlDb2 together with a '#' destination flag.
 */
using BrideTo.Data;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        [DevStatus(Q.SQLDB2, "CodeBy: Alex")]
        internal static Aval SQLDB2(Apl apl, Aval avLeft, Aval avRight)
        {
            // Here we are checking for a request for help.
            if (
                (
                    avRight.Type == DT.Char
                    || avRight.Type == DT.String
                    || avRight.Type == DT.Zc
                )
                && (avRight.GetString().Equals("?") || avRight.GetString().ToUpper().Equals("HELP"))
            )
                return apl.sqlDb2Object.GetSqlDb2DocSummary();

            // A monadic call falls back to the stored default connection. If none is set, the call
            // fails with a valence error before the right argument is examined.
            if (avLeft == null)
            {
                if (string.IsNullOrEmpty(apl.sqlDb2Object.SqlDb2Self))
                    throw new ValenceError("No ⎕SQLDB2 left argument and ⎕SQLDB2Self is empty");
                avLeft = new Aval(apl.sqlDb2Object.SqlDb2Self);
            }

            string connString = avLeft.GetString();

            // This comparison happens before the trim below, so only the exact text '#' sets the
            // destination flag; ' # ' does not.
            bool dest = connString.Equals("#");

            string cmd = string.Empty;
            Aval actionClause = null;

            switch (avRight.Type)
            {
                case DT.Zc:
                case DT.Char:

                    // A character scalar or vector is accepted; a character matrix is a rank
                    // error.
                    if (avRight.Rank > 1)
                        throw new RankError("⎕SQLDB2: Right argument");
                    cmd = avRight.GetString();

                    break;
                case DT.String:
                    // A String value must be a scalar, meaning one whole string.
                    if (avRight.Rank != 0)
                        throw new RankError("⎕SQLDB2: Right argument");
                    cmd = avRight.GetString();
                    break;

                case DT.Aval:

                    switch (avRight.Rank)
                    {
                        case 0:
                            // A nested scalar is read directly as text and leaves the action
                            // clause null.
                            cmd = avRight.GetString();
                            break;
                        case 1:
                            // The items after the first go on as the action clause, with the first
                            // item as the command.
                            actionClause = Prim.Take(apl, new Aval(1), avRight, false);
                            // The command comes from the first item. It must be a character scalar
                            // or vector or a String scalar; any other type is a domain error.
                            switch (avRight.Pick(0).Type)
                            {
                                case DT.Zc:
                                case DT.Char:
                                    if (avRight.Pick(0).Rank > 1)
                                        throw new RankError("⎕SQLDB2: Right argument: 1st element: Action");
                                    cmd = avRight.Pick(0).GetString();
                                    break;
                                case DT.String:
                                    if (avRight.Pick(0).Rank != 0)
                                        throw new RankError("⎕SQLDB2: Right argument: 1st element: Action");
                                    cmd = avRight.Pick(0).GetString();
                                    break;
                                default:
                                    throw new DomainError("⎕SQLDB2: Right argument: 1st element: Action");
                            }
                            break;
                        default:
                            throw new RankError("⎕SQLDB2: Right argument");
                    }

                    break;
                default:
                    throw new DomainError("⎕SQLDB2: Right argument");
            }

            connString = connString.Trim();
            // Invariant upper-casing means 'select' and 'SELECT' reach QdSqlDb2 as the same
            // command text.
            cmd = cmd.Trim().ToUpperInvariant();

            return apl.sqlDb2Object.QdSqlDb2(apl, connString, cmd, dest, actionClause);
        }

        [DevStatus(Q.SQLDB2SELF, "CodeBy: Alex")]
        internal static Aval SQLDB2SELF(Apl apl)
        {
            return Aval.MakeChars(apl.sqlDb2Object.SqlDb2Self);
        }
        internal static void SQLDB2SELF(Apl apl, Aval av)
        {
            try
            {
                // Any failure to read the argument as text becomes a domain error with an empty
                // message. The stored text is what a monadic SQLDB2 call later uses.
                apl.sqlDb2Object.SqlDb2Self = av.GetString();
            }
            catch
            {
                throw new DomainError("");
            }
        }
    }
}
