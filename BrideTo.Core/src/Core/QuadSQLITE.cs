/*
 * Implements ⎕SQLITE and its ⎕SQLITESELF setting as a front end to apl.sqliteObject. A right
 * argument of '?' or 'help' in any case returns the documentation summary, even when no connection
 * is known. Otherwise the connection text comes from the left argument or from the SqliteSelf
 * default stored by the SQLITESELF setter. The right argument is checked by type and rank to
 * extract a command and an optional action clause. The trimmed connection text, the upper-cased
 * command, the '#' destination flag and the clause are then passed to QdSqlite.
 */
using System;
using BrideTo.Data;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        [DevStatus(Q.SQLITE, "CodeBy: Alex")]
        internal static Aval SQLITE(Apl apl, Aval avLeft, Aval avRight)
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
                return apl.sqliteObject.GetSqliteDocSummary();

            // Without a left argument, the default connection set through SQLITESELF is used. An
            // empty default is a valence error.
            if (avLeft == null)
            {
                if (string.IsNullOrEmpty(apl.sqliteObject.SqliteSelf))
                    throw new ValenceError("No ⎕SQLITE left argument and ⎕SqliteSelf is empty");
                avLeft = new Aval(apl.sqliteObject.SqliteSelf);
            }

            string connString = avLeft.GetString();

            // The flag is taken from the untrimmed text, so surrounding blanks stop '#' from
            // counting as the destination marker.
            bool dest = connString.Equals("#");

            string cmd = string.Empty;
            Aval actionClause = null;

            switch (avRight.Type)
            {
                case DT.Zc:
                case DT.Char:

                    // Only scalars and vectors of characters are commands; higher ranks raise a
                    // rank error.
                    if (avRight.Rank > 1)
                        throw new RankError("⎕SQLITE: Right argument");
                    cmd = avRight.GetString();

                    break;
                case DT.String:
                    // A String argument must be a single scalar string; any String array raises a
                    // rank error.
                    if (avRight.Rank != 0)
                        throw new RankError("⎕SQLITE: Right argument");
                    cmd = avRight.GetString();
                    break;

                case DT.Aval:

                    switch (avRight.Rank)
                    {
                        case 0:
                            // A nested scalar yields its text as the command, with no action
                            // clause.
                            cmd = avRight.GetString();
                            break;
                        case 1:
                            // The action clause holds the items after the first and is handed
                            // over with the command.
                            actionClause = Prim.Take(apl, new Aval(1), avRight, false);
                            // The first item of a nested vector is the command and follows the
                            // same type and rank rules as a plain right argument, but errors name
                            // the first element.
                            switch (avRight.Pick(0).Type)
                            {
                                case DT.Zc:
                                case DT.Char:
                                    if (avRight.Pick(0).Rank > 1)
                                        throw new RankError("⎕SQLITE: Right argument: 1st element: Action");
                                    cmd = avRight.Pick(0).GetString();
                                    break;
                                case DT.String:
                                    if (avRight.Pick(0).Rank != 0)
                                        throw new RankError("⎕SQLITE: Right argument: 1st element: Action");
                                    cmd = avRight.Pick(0).GetString();
                                    break;
                                default:
                                    throw new DomainError("⎕SQLITE: Right argument: 1st element: Action");
                            }
                            break;
                        default:
                            throw new RankError("⎕SQLITE: Right argument");
                    }

                    break;
                default:
                    throw new DomainError("⎕SQLITE: Right argument");
            }

            connString = connString.Trim();
            // Trimming and upper-casing with the invariant culture give QdSqlite the same command
            // text regardless of case or padding.
            cmd = cmd.Trim().ToUpperInvariant();

            return apl.sqliteObject.QdSqlite(apl, connString, cmd, dest, actionClause);
        }

        [DevStatus(Q.SQLITESELF, "CodeBy: Alex", "Done")]
        internal static Aval SQLITESELF(Apl apl)
        {
            return Aval.MakeChars(apl.sqliteObject.SqliteSelf);
        }
        internal static void SQLITESELF(Apl apl, Aval av)
        {
            try
            {
                // The stored default is the one read when SQLITE is called without a left
                // argument. An argument that cannot be read as text raises a domain error with an
                // empty message.
                apl.sqliteObject.SqliteSelf = av.GetString();
            }
            catch
            {
                throw new DomainError("");
            }
        }
    }
}
