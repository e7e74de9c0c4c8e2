/*
 * Parses the arguments of ⎕SKD and passes a self name, an upper-cased operation, a verbose flag
 * and optional parameters to the interpreter's Skd object. A character right argument of "?" or
 * "HELP" returns the documentation summary before the left argument is examined. Otherwise the
 * left argument, or the stored SkdSelf when it is absent, becomes the self name after type and
 * rank checks. The right argument, either a string or a nested vector whose first item is the
 * action, supplies the operation.
 */
using System;
using BrideTo.Data;

namespace BrideTo.Core
{
    internal partial class Quad
    {
	[DevStatus(Q.SKD, "CodeBy: Sam", "Done")]

	internal static Aval
        SKD(Apl apl, Aval avLeft, Aval avRight)
        {
            // Quad SKD right argument: 
            // - just '?' character for documentation
            // - just 'HELP' characters for documentation
            if ((avRight.Type == DT.Char || avRight.Type == DT.Ucs || avRight.Type == DT.Zc) &&
                (avRight.GetString().Equals("?") || avRight.GetString().ToUpper().Equals("HELP")))
                return apl.SkdObject.GetSkdDocSummary();

            else
            {
                // Quad SKD left argument self name.
                // - left argument is mandatory and must be provided unless ⎕SKDSELF is set
                if (avLeft == null)
                {
                    // Falling back needs a non-empty stored self name. When both are missing, the
                    // call is a valence error, not a domain error.
                    if (string.IsNullOrEmpty(apl.SkdObject.SkdSelf))
                        throw new ValenceError("No ⎕SKD left argument and ⎕SkdSelf is empty");
                    // The stored name is wrapped as a character array so it goes through the same
                    // type switch as a supplied argument.
                    avLeft = Aval.MakeChars(apl.SkdObject.SkdSelf);
                }

                var self = string.Empty;
                switch (avLeft.Type)
                {
                    // Zc and Ucs strings may be scalars or vectors. Rank 2 or more, such as a
                    // character matrix, is rejected.
                    case DT.Zc: case DT.Ucs:
                        if (avLeft.Rank > 1)
                            throw new RankError("⎕SKD: Left argument");
                        self = avLeft.GetString();
                        break;

                    // Char is accepted only as a scalar, and its text comes from PickString(0)
                    // rather than GetString.
                    case DT.Char:
                        if (avLeft.Rank != 0)
                            throw new RankError("⎕SKD: Left argument");
                        self = avLeft.PickString(0);
                        break;

                    // Any non-character left argument, such as a number, is a domain error.
                    default:
                        throw new DomainError("⎕SKD: Left argument");
                }

                // A left argument of "#" turns on verbose output; this is checked before trimming,
                // so " #" does not.
                var verbose = self.Equals("#");
                var operation = string.Empty;
                Aval parms = null;

                // The rules mirror the left argument: Char must be scalar, Zc and Ucs may be at
                // most rank 1, and a nested array must be a scalar or a vector.
                switch (avRight.Type)
                {
                    case DT.Char:
                        if (avRight.Rank != 0)
                            throw new RankError("⎕SKD: Right argument");
                        operation = avRight.GetString();
                        break;

                    case DT.Zc: case DT.Ucs:
                        if (avRight.Rank > 1)
                            throw new RankError("⎕SKD: Right argument");
                        operation = avRight.GetString();
                        break;

                    case DT.Aval:
                        switch (avRight.Rank)
                        {
                            // A nested scalar is read whole with GetString, which leaves parms
                            // null.
                            case 0:
                                operation = avRight.GetString();
                                break;

                            case 1:
                                // A nested vector passes all but its first item as parms; the first item
                                // names the action.
                                parms = Prim.Take(apl, new Aval(1), avRight, false);
                                // The action item follows the same type and rank rules as a plain
                                // string right argument. Any other type, such as a number, is a
                                // domain error.
                                switch (avRight.Pick(0).Type)
                                {
                                    case DT.Zc: case DT.Ucs:
                                        if (avRight.Pick(0).Rank > 1)
                                            throw new RankError("⎕SKD: Right argument: 1st element: Action");
                                        operation = avRight.Pick(0).GetString();
                                        break;

                                    case DT.Char:
                                        if (avRight.Pick(0).Rank != 0)
                                            throw new RankError("⎕SKD: Right argument: 1st element: Action");
                                        operation = avRight.Pick(0).GetString();
                                        break;

                                    default:
                                        throw new DomainError("⎕SKD: Right argument: 1st element: Action");
                                }
                                break;

                            // Nested arrays of rank 2 or more, such as a matrix of strings, are
                            // rank errors.
                            default:
                                throw new RankError("⎕SKD: Right argument");
                        }
                        break;

                    default:
                        throw new DomainError("⎕SKD: Right argument");
                }

                // Self is trimmed but keeps its case; the operation is trimmed and upper-cased
                // before dispatch.
                self = self.Trim();
                // ToUpperInvariant keeps dispatch independent of the current culture, so a
                // lower-case operation name matches its upper-case form.
                operation = operation.Trim().ToUpperInvariant();

                // Every parsing error is raised before this call, so QdSkd receives only arguments
                // that passed the checks above.
                return apl.SkdObject.QdSkd(apl, self, operation, verbose, parms);
            }
        }
    }
}
