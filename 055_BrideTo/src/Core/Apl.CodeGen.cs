using System;
using System.Collections.Generic;
using BrideTo.Data;

namespace BrideTo.Core;

using DSF = Prim.DSF;

/// <summary>
/// The working state of the code generator and the run-time helpers that the VM instructions
/// (Code.X*) call: reductions, scans, each, selective specification, the end of a statement, and
/// the monitor (⎕MF).
/// </summary>
public partial class Apl
{
    /// <summary>The parser's working counters, shared by every parse of this interpreter.</summary>
    internal PTW ptw = new PTW();

    // Working index structures, overwritten by every partition (Prim.Partition) and by every
    // axis-specified selective append (XASPDA).
    internal SixStruct sixZCell = new SixStruct();
    internal SixStruct sixRCell = new SixStruct();
    internal SixStruct sixZFrame = new SixStruct();
    internal SixStruct sixRFrame = new SixStruct();
    internal SixStruct sixZ = new SixStruct();
    internal SixStruct sixR = new SixStruct();
    internal SixStruct sixGreater = new SixStruct();
    internal SixStruct sixGCell = new SixStruct();
    internal SixStruct sixGFrame = new SixStruct();

    /// <summary>The mover ⎕SPLIT sets up for each item it builds.</summary>
    internal MoveCs MoveCsSplit { get; } = new MoveCs(null, null);

    /// <summary>N-wise reduce by a primitive scalar function: along the axis on the stack (first null), the first axis (true) or the last (false).</summary>
    internal void XDREDP(DSF dsf, bool? first) => throw new NotImplementedException("Apl.XDREDP: issue 7");

    /// <summary>Generalised n-wise reduce: start along the axis on the stack (first null), the first axis (true) or the last (false).</summary>
    internal void XNWREDGI(bool? first) => throw new NotImplementedException("Apl.XNWREDGI: issue 7");

    internal void XNWREDGL() => throw new NotImplementedException("Apl.XNWREDGL: issue 7");

    /// <summary>Generalised scan: start along the given axis.</summary>
    internal void XSCNGI(int axis) => throw new NotImplementedException("Apl.XSCNGI: issue 7");

    /// <summary>Generalised scan: start along the axis on the stack.</summary>
    internal void XSCNGIA() => throw new NotImplementedException("Apl.XSCNGIA: issue 7");

    /// <summary>One step of a generalised scan; goes back to loop while items remain.</summary>
    internal void XSCNGL(Code loop) => throw new NotImplementedException("Apl.XSCNGL: issue 7");

    /// <summary>Joins the strand's values on the stack, the mask telling which are items; demote simplifies the result.</summary>
    internal void XJNS(bool demote, bool[] mask) => throw new NotImplementedException("Apl.XJNS: issue 7");

    /// <summary>The end of the last statement of a function run by ⍎ (FNEX).</summary>
    internal void XEOSEN() => throw new NotImplementedException("Apl.XEOSEN: issue 7");

    /// <summary>The end of a statement whose value x is shown.</summary>
    internal void xeosdGuts(Aval x) => throw new NotImplementedException("Apl.xeosdGuts: issue 7");

    internal void xeosecom() => throw new NotImplementedException("Apl.xeosecom: issue 7");

    internal void xeosq() => throw new NotImplementedException("Apl.xeosq: issue 7");

    /// <summary>Ends the running function (a niladic end, XNUDE).</summary>
    internal void xnude() => throw new NotImplementedException("Apl.xnude: issue 7");

    /// <summary>Leaves a :Try block.</summary>
    internal void xcstryleave() => throw new NotImplementedException("Apl.xcstryleave: issue 7");

    // Selective specification: the Loc forms record where the selected items lie (eil is the
    // first of the instruction's entries), the Inv forms put the new values there.
    internal void xssApdLoc(char pfn, int eil) => throw new NotImplementedException("Apl.xssApdLoc: issue 7");

    internal void xssApdaLoc(char pfn, int eil) => throw new NotImplementedException("Apl.xssApdaLoc: issue 7");

    internal void xssApmLoc(char pfn, int eil) => throw new NotImplementedException("Apl.xssApmLoc: issue 7");

    internal void xssApmaLoc(char pfn, int eil) => throw new NotImplementedException("Apl.xssApmaLoc: issue 7");

    internal void xssEnlistLoc(int eil) => throw new NotImplementedException("Apl.xssEnlistLoc: issue 7");

    internal void xssEnlistInv(int eil) => throw new NotImplementedException("Apl.xssEnlistInv: issue 7");

    internal void xssFirstLoc(int eil) => throw new NotImplementedException("Apl.xssFirstLoc: issue 7");

    internal void xssFirstInv(int eil) => throw new NotImplementedException("Apl.xssFirstInv: issue 7");

    internal void xssPickLoc(int eil) => throw new NotImplementedException("Apl.xssPickLoc: issue 7");

    internal void xssPickInv(int eil) => throw new NotImplementedException("Apl.xssPickInv: issue 7");

    internal void xssSubtLoc(int n, int m, int eil) => throw new NotImplementedException("Apl.xssSubtLoc: issue 7");

    internal void xssSubtInv(int n, int m) => throw new NotImplementedException("Apl.xssSubtInv: issue 7");

    internal void xssInv(int nPop) => throw new NotImplementedException("Apl.xssInv: issue 7");

    internal void xssconfw(int offset) => throw new NotImplementedException("Apl.xssconfw: issue 7");

    internal void xssconfs(int offset, int eil) => throw new NotImplementedException("Apl.xssconfs: issue 7");

    internal void xssgets(Sym sym) => throw new NotImplementedException("Apl.xssgets: issue 7");

    // The monitor (⎕MF): a new statement of the monitored function, and the calls it makes.
    internal void mfnewstmt(int line) => throw new NotImplementedException("Apl.mfnewstmt: issue 7");

    internal void mfsubcall() => throw new NotImplementedException("Apl.mfsubcall: issue 7");

    internal void mfsubrtn() => throw new NotImplementedException("Apl.mfsubrtn: issue 7");

    // Redefining a function that is on the state indicator: the frames that run it, whether the
    // new definition can replace it there, and the replacement.
    internal List<Si> fnsndof_loc(Sym name)
    {
        List<Si> sis = [];
        for (Si si = Si; si.Type != SiType.FNEOS; si = si.PrevSi)
            if (si.Type == SiType.FNDEF && si.Block?.BlockName == name)
                sis.Add(si);
        return sis;
    }

    // The new definition damages the frame when the frame's statement is not in it, or sits there
    // in other control structures than the frame's.
    internal Si.REDEF_TYPE cs_check_redef(Si si, CodeBlock newBlock)
    {
        Code code = si.CurrCode;
        if (code == null)
            return Si.REDEF_TYPE.None;
        if (code.StmtIndex >= newBlock.Stmts.Length)
            return Si.REDEF_TYPE.Sidam;
        if (newBlock.Nodes == null)
            return si.FrameDepth == 0 ? Si.REDEF_TYPE.None : Si.REDEF_TYPE.Sidam;
        CodeBlock block = si.Block;
        si.Block = newBlock;
        try
        {
            return si.IsFrameDepthOk(code.StmtIndex) ? Si.REDEF_TYPE.None : Si.REDEF_TYPE.Sidam;
        }
        finally
        {
            si.Block = block;
        }
    }

    // The frame goes on in the new definition at the same point of its statement (as a reloaded
    // frame does); where that point is not found the frame is damaged and goes on at the
    // statement's start, and where the statement is gone, at the end of the function.
    internal void fnsndof(Si si, CodeBlock newBlock)
    {
        Code.XSaveProxy proxy = si.GetSaveProxy();
        si.Block = newBlock;
        if (proxy?.NextCodes == null)
            si.CurrCode = null;
        else if (proxy.NextStmt < newBlock.Stmts.Length)
            si.CurrCode = si.VerifyCodes(proxy.NextStmt, proxy.NextOffset, proxy.NextCodes).Leader;
        else
        {
            si.Flags |= SiFlags.SFDAM;
            si.CurrCode = newBlock.Stmts[newBlock.HeadStmt].Leader;
        }
    }
}
