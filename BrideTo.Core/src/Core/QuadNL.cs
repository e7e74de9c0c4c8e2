/*
 * Lists names from the symbol table as a sorted character matrix. A numeric left argument sets the
 * scope and is then dropped, while a character one is kept and passed to ChkLarg to filter names;
 * any empty vector left argument returns MC.ACV_4 at once. NlGuts turns each right-argument code
 * 1, 2 or 3 into the vars, cmds or defs flag for SymTab.NameList, and any other code is a
 * DomainError.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Quad {

    [DevStatus(Q.NL, "CodeBy: Chris", "Done")]
    internal static Aval NL(Apl apl, Aval avLeft, Aval avRight) {
        int scope = 0;
        if (avLeft != null) {
            if (avLeft.Rank > 1)
                throw new RankError();
            if (avLeft.Rank == 1 && avLeft.Nelm == 0) {
                return Aval.Const(MC.ACV_4);
            }
            switch (avLeft.Type) {
            case DT.Zc:
            case DT.Char:
            case DT.String:
                break;
            default:
                scope = ParseScope(apl, avLeft);
                avLeft = null;
                break;
            } // end switch
        }
        if (avRight.Rank > 1)
            throw new RankError();
        string[] all = NlGuts(apl, avLeft, avRight, scope);
        IEnumerable<string> sortList = all.ToList();
        // ToList always yields a List, so the ordinal sort always runs in place before the
        // filtering.
        if (sortList is List<string> sortThis) {
            sortThis.Sort(StringComparer.Ordinal);
        }
        return Aval.MakeCharMat((from name in sortList where ChkLarg(avLeft, name, 0) select name).ToArray());
    } // end NL

    internal static string[] NlGuts(Apl apl, Aval avLeft, Aval avRight, int scope = 0) {
        int[] rightArgs = avRight.AsInt();
        bool cmds = false;
        bool defs = false;
        bool vars = false;
        foreach (int arg in rightArgs) {
            switch (arg) {
            case 1:
                vars = true;
                break;
            case 2:
                cmds = true;
                break;
            case 3:
                defs = true;
                break;
            default:
                throw new DomainError();
            }
        }
        return apl.SymTab.NameList(defs, cmds, vars, scope);
    } // end NlGuts
}
