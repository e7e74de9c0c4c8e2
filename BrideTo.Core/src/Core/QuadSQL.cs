/*
 * Front end for ⎕SQL. It returns the documentation summary for "?" or "HELP". Otherwise it takes
 * the self name from the left argument or from ⎕SQLSELF, extracts the action name and optional
 * parameters from the right argument, and passes them to apl.sqlObject.QdSql.
 */
using System.Linq;
using BrideTo.Data;

namespace BrideTo.Core
{
    internal partial class Quad
    {
	[DevStatus(Q.SQL, "CodeBy: Sam")]

	internal static Aval SQL(Apl apl, Aval avLeft, Aval avRight)
        {
            // Quad SQL right argument: 
            // - just '?' character for documentation
            // - just 'HELP' characters for documentation
            if ((avRight.Type == DT.Char || avRight.Type == DT.Ucs || avRight.Type == DT.Zc) &&
                (avRight.GetString().Equals("?") || avRight.GetString().ToUpper().Equals("HELP")))
                return apl.sqlObject.GetSqlDocSummary();

            else
            {
                // Quad SQL left argument self name.
                // - left argument is mandatory and must be provided unless ⎕SQLSELF is set
                if (avLeft == null)
                {
                    // Only a null or empty SqlSelf fails. The stored name is wrapped as an Aval so
                    // the code below treats it like a supplied left argument.
                    if (string.IsNullOrEmpty(apl.sqlObject.SqlSelf))
                        throw new ValenceError("No ⎕SQL left argument and ⎕SqlSelf is empty");
                    avLeft = new Aval(apl.sqlObject.SqlSelf);
                }

                var self = avLeft.GetString();
                // Verbose mode requires a self name of exactly "#", compared before trimming, so "
                // #" is not verbose.
                var verbose = self.Equals("#");
                var operation = string.Empty;
                Aval parms = null;

                switch (avRight.Type)
                {
                    case DT.Char:
                        // A simple Char argument must be a scalar single character, whereas Zc and
                        // Ucs strings may be scalars or vectors.
                        if (avRight.Rank != 0)
                            throw new RankError("⎕SQL: Right argument");
                        operation = avRight.GetString();
                        break;

                    case DT.Zc: case DT.Ucs:
                        if (avRight.Rank > 1)
                            throw new RankError("⎕SQL: Right argument");
                        operation = avRight.GetString();
                        break;

                    case DT.Aval:
                        switch (avRight.Rank)
                        {
                            case 0:
                                operation = avRight.GetString();
                                break;

                            case 1:
                                // A nested vector passes all items after the first as parms; the
                                // first item must name the action.
                                parms = Prim.Take(apl, new Aval(1), avRight, false);
                                // The first item follows the same type and rank rules as an
                                // unnested argument. Any other type, including a further nested
                                // item, is a DomainError.
                                switch (avRight.Pick(0).Type)
                                {
                                    case DT.Zc: case DT.Ucs:
                                        if (avRight.Pick(0).Rank > 1)
                                            throw new RankError("⎕SQL: Right argument: 1st element: Action");
                                        operation = avRight.Pick(0).GetString();
                                        break;

                                    case DT.Char:
                                        if (avRight.Pick(0).Rank != 0)
                                            throw new RankError("⎕SQL: Right argument: 1st element: Action");
                                        operation = avRight.Pick(0).GetString();
                                        break;

                                    default:
                                        throw new DomainError("⎕SQL: Right argument: 1st element: Action");
                                }
                                break;

                            // Nested arguments of rank 2 or more are rejected.
                            default:
                                throw new RankError("⎕SQL: Right argument");
                        }
                        break;

                    default:
                        throw new DomainError("⎕SQL: Right argument");
                }

                // The self name is trimmed, and the action is trimmed and upper-cased, so " select
                // " reaches QdSql as "SELECT". parms stays null unless a nested vector was given.
                self = self.Trim();
                operation = operation.Trim().ToUpperInvariant();

                return apl.sqlObject.QdSql(apl, self, operation, verbose, parms);
            }
        }
    }
}
