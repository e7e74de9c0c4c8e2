namespace BrideTo.Core
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;

    using BrideTo.Data;

    internal partial class Quad
    {
        [DevStatus(Q.TRACE, "CodeBy: Chris",
                            "Done",
                            "TestBy: Robin")]
        internal static Aval TRACE(Apl apl, Aval avLeft, Aval avRight)
        {
            Sym sym = apl.ParseName(avRight, ParseNameFlags.Throw);
            SymDef defn = sym.Def;
            CodeBlock cb;
            try
            {
                // A TypeCheckError from GetCodeBlock is reported as a DomainError.
                cb = defn.GetCodeBlock();
            }
            catch (TypeCheckError)
            {
                throw new DomainError();
            }

            Code.XStmt[] stmts = cb.Stmts;

            int nStmts = stmts.Length;

            List<int> lineNos = new List<int>(nStmts);
            bool add0 = false;
            for (int i = 0; i < nStmts; i++)
            {
                Code.XStmt stmt = stmts[i];
                int lineNo = stmt.LineNo;
                // Statements with negative line numbers are skipped here, although the update loop
                // below matches them by their absolute value.
                if (lineNo >= 0)
                {
                    // Only the leading run of prefix entries is scanned, and the first XTRACE
                    // found ends the scan for that statement.
                    for (Code entry = stmt.NextCode;
                            entry != null && entry.IsPrefix;
                            entry = entry.NextCode)
                    {
                        if (entry.X == X.XTRACE)
                        {
                            // line contains trace
                            if (!lineNos.Contains(lineNo))
                            {
                                if (lineNo == 0)
                                    add0 = true;
                                else
                                {
                                    lineNos.Add(lineNo);
                                }
                            }
                            break;      // go to next
                        }
                    }
                }
            }
            if (add0)
                lineNos.Add(-1);

            Aval result = new Aval(lineNos);

            if (avLeft != null)
            {
                // lineNos is cleared and reused to hold the requested lines only after result has
                // been built from it.
                lineNos.Clear();
                if (avLeft.Rank > 1)
                {
                    throw new RankError();
                }

                int n = avLeft.Nelm;
                for (int i = 0; i < n; ++i)
                {
                    int ii = avLeft.PickInt(i);
                    if (ii > 0)
                    {
                        lineNos.Add(ii);
                    }
                    else if (ii == -1)
                    {
                        lineNos.Add(0);
                    } 
                    else if (ii != 0)
                    {
                        throw new DomainError();
                    }

                }

                // A locked function can still have all tracing cleared, because this error needs
                // at least one requested line.
                if (cb.IsLocked && (lineNos.Count > 0))
                {
                    throw new LockedFunctionError("Cannot set ⎕TRACE on locked function " + cb.BlockName.Name);
                }

                for (int i = 0; i < nStmts; ++i)
                {
                    Code.XStmt stmt = stmts[i];
                    int lineNo = stmt.LineNo;
                    if (lineNo < 0)
                    {
                        // A negative line number is compared by its magnitude, so it matches the
                        // same requested line as its positive form.
                        lineNo = -lineNo;
                    }

                    if (lineNos.Contains(lineNo))
                    {
                        cb.ModifyPrefix(i, X.XTRACE, true);
                        stmts[i].Flags |= FnStmtFlags.Trace;
                    }
                    else
                    {
                        // Clearing keeps only the listed stop and debug flags, so Trace and any
                        // other unlisted flag are dropped from the statement.
                        cb.ModifyPrefix(i, X.XTRACE, false);
                        stmts[i].Flags
                            &= (FnStmtFlags.Stop
                                    | FnStmtFlags.NoStop
                                    | FnStmtFlags.RegClosed
                                    | FnStmtFlags.Debug_Susp
                                    | FnStmtFlags.Debug_Run
                                    | FnStmtFlags.Debug_Pend
                                    | FnStmtFlags.Debug_Exit);
                    }
                }

                cb.ReflowStopTrace();
            }

            return result;
        }
    }
}
