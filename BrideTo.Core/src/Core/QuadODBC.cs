/*
 * Parses the arguments of ⎕ODBC into a connection name, an upper-cased action and optional extra
 * arguments, then hands them to apl.odbcObject.QdOdbc, which produces the result. A right argument
 * of ? or HELP instead returns the object's documentation summary. Without a left argument, the
 * name stored through ⎕ODBCSELF is used, so that name has to be set first. A name of # is flagged
 * to QdOdbc as a self call or command.
 */
using System;
using BrideTo.Data;

namespace BrideTo.Core {
    partial class Quad {

        [DevStatus(Q.ODBC, "CodeBy: Sam", null, null, null, null, null, null, null, null, 10)]
        internal static Aval ODBC(Apl apl, Aval avLeft, Aval avRight) {
            // The help test compares the untrimmed text. '?' must match exactly, while HELP
            // matches in any letter case, so 'help' and 'Help' both qualify. Nested right
            // arguments never take this path.
            if ((avRight.Type == DT.Zc || avRight.Type == DT.Char || avRight.Type == DT.String) && (avRight.GetString().Equals("?") || avRight.GetString().ToUpper().Equals("HELP")))
            {
                return apl.odbcObject.GetOdbcDocSummary();
            } else {
                // With no left argument, OdbcSelf must be non-empty or a ValenceError is raised.
                // Otherwise the stored name is wrapped as an Aval, so both paths read the name
                // through GetString.
                if (avLeft == null) {
                    if (string.IsNullOrEmpty(apl.odbcObject.OdbcSelf))
                        throw new ValenceError("No ⎕ODBC left argument and ⎕OdbcSelf is empty");
                    avLeft = new Aval(apl.odbcObject.OdbcSelf);
                }
                string selfName = avLeft.GetString();
                bool isSelfCallOrCmd = selfName.Equals("#");

                string cmd = string.Empty;
                // extraArgs stays null for every right-argument form except the nested vector.
                Aval extraArgs = null;
                // Right argument forms: a char vector or scalar, a scalar string, or a nested
                // vector whose first item is the action and whose items after the first pass on
                // as extra arguments.
                switch (avRight.Type) {
                    // A char scalar or vector is the whole action; a char matrix or higher rank is
                    // a RankError.
                    case DT.Zc:
                    case DT.Char:
                        if (avRight.Rank > 1)
                            throw new RankError("⎕ODBC: Right argument");
                        cmd = avRight.GetString();
                        break;
                    // A strong string must be a scalar holding one whole string.
                    case DT.String:
                        if (avRight.Rank != 0)
                            throw new RankError("⎕ODBC: Right argument");
                        cmd = avRight.GetString();
                        break;
                    case DT.Aval:
                        switch (avRight.Rank) {
                            case 0:
                                cmd = avRight.GetString();
                                break;
                            case 1:
                                // Drop (Take with false) removes the action, so extraArgs
                                // for a three-item vector holds the last two items.
                                extraArgs = Prim.Take(apl, new Aval(1), avRight, false);
                                // The action item follows the same type and rank rules as an
                                // unnested right argument, and any other type is a DomainError.
                                switch (avRight.Pick(0).Type) {
                                    case DT.Zc:
                                    case DT.Char:
                                        if (avRight.Pick(0).Rank > 1)
                                            throw new RankError("⎕ODBC: Right argument: 1st element: Action");
                                        cmd = avRight.Pick(0).GetString();
                                        break;
                                    case DT.String:
                                        if (avRight.Pick(0).Rank != 0)
                                            throw new RankError("⎕ODBC: Right argument: 1st element: Action");
                                        cmd = avRight.Pick(0).GetString();
                                        break;
                                    default:
                                        throw new DomainError("⎕ODBC: Right argument: 1st element: Action");
                                }
                                break;
                            default:
                                throw new RankError("⎕ODBC: Right argument");
                        }
                        break;
                    default:
                        throw new DomainError("⎕ODBC: Right argument");
                }
                selfName = selfName.Trim();
                // Only the action is upper-cased, with the invariant culture, so 'select' and
                // 'SELECT' both reach QdOdbc as SELECT; the name keeps its case.
                cmd = cmd.Trim().ToUpperInvariant();
                return apl.odbcObject.QdOdbc(apl, selfName, cmd, isSelfCallOrCmd, extraArgs);
            }
        }
    }
}
