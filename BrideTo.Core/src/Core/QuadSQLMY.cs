/*
 * Implements ⎕SQLMY and the ⎕SQLMYSELF setting for apl.sqlMyObject, along with the ⎕SQLSELF getter
 * and setter for apl.sqlObject. SQLMY handles a help request first, returning the documentation
 * summary for '?' or 'help' in any case. It then picks the connection text from the left argument
 * or the stored SqlMySelf default. It reduces the right argument to an upper-cased command plus,
 * for a nested vector, an action clause. The trimmed connection text, the command, the '#'
 * destination flag and the clause are passed to QdSqlMy. Each SELF pair reads its stored text as a
 * character vector and writes it from any argument that reads as text.
 */
using BrideTo.Data;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        [DevStatus(Q.SQLMY, "CodeBy: Alex")]
        internal static Aval SQLMY(Apl apl, Aval avLeft, Aval avRight)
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
                return apl.sqlMyObject.GetSqlMyDocSummary();

            // When the left argument is omitted, SqlMySelf stands in for it. An empty default is a
            // valence error, not an empty connection.
            if (avLeft == null)
            {
                if (string.IsNullOrEmpty(apl.sqlMyObject.SqlMySelf))
                    throw new ValenceError("No ⎕SQLMY left argument and ⎕SqlMySelf is empty");
                avLeft = new Aval(apl.sqlMyObject.SqlMySelf);
            }

            string connString = avLeft.GetString();

            // The check runs on the untrimmed text, so only '#' with no blanks around it marks the
            // destination.
            bool dest = connString.Equals("#");

            string cmd = string.Empty;
            Aval actionClause = null;

            switch (avRight.Type)
            {
                case DT.Zc:
                case DT.Char:

                    // Character commands may be scalars or vectors; a matrix raises a rank error.
                    if (avRight.Rank > 1)
                        throw new RankError("⎕SQLMY: Right argument");
                    cmd = avRight.GetString();

                    break;
                case DT.String:
                    // A String command must be one scalar string.
                    if (avRight.Rank != 0)
                        throw new RankError("⎕SQLMY: Right argument");
                    cmd = avRight.GetString();
                    break;

                case DT.Aval:

                    switch (avRight.Rank)
                    {
                        case 0:
                            // A nested scalar gives the command text directly; the action clause
                            // stays null.
                            cmd = avRight.GetString();
                            break;
                        case 1:
                            // The items after the first are forwarded as the action clause.
                            actionClause = Prim.Take(apl, new Aval(1), avRight, false);
                            // The first item must be a character scalar or vector or a String
                            // scalar. It supplies the command, and any other type is a domain
                            // error naming the first element.
                            switch (avRight.Pick(0).Type)
                            {
                                case DT.Zc:
                                case DT.Char:
                                    if (avRight.Pick(0).Rank > 1)
                                        throw new RankError("⎕SQLMy: Right argument: 1st element: Action");
                                    cmd = avRight.Pick(0).GetString();
                                    break;
                                case DT.String:
                                    if (avRight.Pick(0).Rank != 0)
                                        throw new RankError("⎕SQLMY: Right argument: 1st element: Action");
                                    cmd = avRight.Pick(0).GetString();
                                    break;
                                default:
                                    throw new DomainError("⎕SQLMY: Right argument: 1st element: Action");
                            }
                            break;
                        default:
                            throw new RankError("⎕SQLMY: Right argument");
                    }

                    break;
                default:
                    throw new DomainError("⎕SQLMY: Right argument");
            }

            connString = connString.Trim();
            // The command is trimmed and upper-cased with the invariant culture, so differences in
            // case or padding do not reach QdSqlMy.
            cmd = cmd.Trim().ToUpperInvariant();

            return apl.sqlMyObject.QdSqlMy(apl, connString, cmd, dest, actionClause);
        }

        [DevStatus(Q.SQLMYSELF, "CodeBy: Alex", "Done")]
        internal static Aval SQLMYSELF(Apl apl)
        {
            return Aval.MakeChars(apl.sqlMyObject.SqlMySelf);
        }
        internal static void SQLMYSELF(Apl apl, Aval av)
        {
            try
            {
                // This text is what SQLMY uses when called without a left argument. Any failure to
                // read the argument as text becomes a domain error with an empty message.
                apl.sqlMyObject.SqlMySelf = av.GetString();
            }
            catch
            {
                throw new DomainError("");
            }
        }

        [DevStatus(Q.SQLSELF, "CodeBy: Alex", "Done")]
        internal static Aval SQLSELF(Apl apl)
        {
            // Returns the stored SqlSelf text of apl.sqlObject as a character vector, in the same
            // way as the other SELF getters.
            return Aval.MakeChars(apl.sqlObject.SqlSelf);
        }
        internal static void SQLSELF(Apl apl, Aval av)
        {
            try
            {
                // A value that cannot be read as text is reported as a domain error with an empty
                // message.
                apl.sqlObject.SqlSelf = av.GetString();
            }
            catch
            {
                throw new DomainError("");
            }
        }
    }
}
