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
    /// The left argument n is on top of the right one (the axis above both); the window of |n| items
    /// at each position along the axis is reduced from the right, in reverse order for a negative n.
    internal void XDREDP(DSF dsf, bool? first)
    {
        Aval axisArg = first == null ? PopKeep() : null;
        Aval left = PopKeep();
        try
        {
            Aval x = Peek();
            if (x.Rank == 0)
                x = Prim.Ravel(this, x);
            if (left.Nelm != 1)
                throw new LengthError();
            int n = left.Pick(0).GetInt(), k = Math.Abs(n);
            int axis = Prim.FetchAxis(x, axisArg, first, QuadIO);
            int m = x.Shape[axis] - k + 1;
            if (m < 0)
                throw new DomainError();
            if (n == 0)
                throw new NonceError();
            Aval ax = new Aval(axis + QuadIO), count = new Aval(m);
            Aval Slice(int t) => Prim.TakeAxis(this, count, Prim.TakeAxis(this, new Aval(t), x, ax, false), ax, true);
            Aval z = Slice(n > 0 ? k - 1 : 0);
            for (int i = 1; i < k; i++)
                z = Prim.Dyadic(this, dsf, Slice(n > 0 ? k - 1 - i : i), z);
            Replace(z);
        }
        finally
        {
            left?.ReleaseRef();
            axisArg?.ReleaseRef();
        }
    }

    /// <summary>Generalised n-wise reduce: start along the axis on the stack (first null), the first axis (true) or the last (false).</summary>
    internal void XNWREDGI(bool? first) => throw new NotImplementedException("Apl.XNWREDGI: issue 7");

    internal void XNWREDGL() => throw new NotImplementedException("Apl.XNWREDGL: issue 7");

    /// <summary>Generalised scan: start along the given axis.</summary>
    /// A scalar, or an axis of fewer than two items, is its own scan: the loop (the next code) is
    /// skipped. Else the result z, the loop state and the accumulator (the first item, the scan of
    /// the first prefix) go on the stack above the argument.
    internal void XSCNGI(int axis)
    {
        Aval x = Peek();
        Code.ScanState s = new Code.ScanState();
        if (x.Rank > 0)
            Code.reddim(x, axis, out s.n0, out s.n1, out s.n2);
        if (x.Rank == 0 || s.n1 < 2 || x.Nelm == 0)
        {
            CurrCode = NextCode.JumpTarget;
            return;
        }
        s.j = -1;
        Push(new Aval(DT.Aval, (int[])x.Shape.Clone()));
        PushOther(s);
        Push(x.Pick(0));
    }

    /// <summary>Generalised scan: start along the axis on the stack.</summary>
    internal void XSCNGIA()
    {
        Aval axis = PopKeep();
        try
        {
            XSCNGI(Prim.FetchAxis(Peek(), axis, null, QuadIO));
        }
        finally
        {
            axis?.ReleaseRef();
        }
    }

    /// <summary>One step of a generalised scan; when all is done, goes on at loop.</summary>
    /// Item jj of z is x[0] f x[1] f … f x[jj], folded from the right: each step puts x[j] on top of
    /// the accumulator for f; when j has passed 0 the accumulator is item jj of z.
    internal void XSCNGL(Code loop)
    {
        int top = StackIndex;
        Code.ScanState s = (Code.ScanState)Peek(top - 1).Values;
        Aval z = Peek(top - 2), x = Peek(top - 3);
        if (s.j < 0)
        {
            z.UnPick(s.zs, Peek(top) ?? throw new ValueError());
            if (++s.jj == s.n1)
            {
                s.jj = 0;
                if (++s.k == s.n2)
                {
                    s.k = 0;
                    if (++s.i == s.n0)
                    {
                        PopFree();
                        PopFree();
                        z = PopKeep();
                        Replace(Aval.Demote(z));
                        z.ReleaseRef();
                        CurrCode = loop;
                        return;
                    }
                }
            }
            s.zs = (s.i * s.n1 + s.jj) * s.n2 + s.k;
            Replace(top, x.Pick(s.zs));
            s.j = s.jj - 1;
            if (s.j < 0)
            {
                XSCNGL(loop);
                return;
            }
        }
        s.xs = (s.i * s.n1 + s.j--) * s.n2 + s.k;
        Push(x.Pick(s.xs));
    }

    /// <summary>Joins the strand's values on the stack, the mask telling which are items; demote simplifies the result.</summary>
    /// A multi-number constant gives its numbers as items of their own (1 2 (3 4) has three items);
    /// any other constituent is one item.
    internal void XJNS(bool demote, bool[] mask)
    {
        Aval[] values = PopKeep(mask.Length);
        try
        {
            List<Aval> items = [];
            for (int i = 0; i < values.Length; i++)
            {
                Aval v = values[i] ?? throw new ValueError();
                if (mask[i] && v.Rank == 1 && v.Nelm > 1 && v.IsNum())
                    for (int j = 0; j < v.Nelm; j++)
                        items.Add(v.Pick(j));
                else
                    items.Add(v);
            }
            Aval z = new Aval(DT.Aval, items.Count);
            for (int i = 0; i < items.Count; i++)
                z.AvalValues[i] = items[i];
            if (demote)
                z.IpDemote();
            Push(z);
        }
        finally
        {
            foreach (Aval v in values)
                v?.ReleaseRef();
        }
    }

    /// <summary>The end of the last statement of a function run by ⍎ (FNEX).</summary>
    /// The statement gives ⍎ no value: the frame ends as a ⍎ without a result does (XStmtEndExpr).
    internal void XEOSEN()
    {
        PopSi();
        PushNull();
        lafvek();
    }

    /// <summary>The end of a statement whose value x is shown.</summary>
    /// When the task's caller wants the value of the session line, the value is kept for it instead.
    internal void xeosdGuts(Aval x)
    {
        if (WantResultButNotError && Si.Type == SiType.FNIMM)
        {
            Aval.Replace(ref Executor.ActiveTask.Value, x);
            return;
        }
        Aval.Replace(ref PrevOut, x);
        OnOutput(x);
    }

    /// <summary>The end of the last statement of ⍎ (or of ⎕ input): its value is the caller's.</summary>
    internal void xeosecom()
    {
        Aval x = StackIndex > Si.PrevVs ? PopKeep() : null;
        try
        {
            PopSi();
        }
        catch
        {
            x?.ReleaseRef();
            throw;
        }
        PushNoRef(x);
    }

    internal void xeosq()
    {
        xeosecom();
        lafvek();
    }

    /// <summary>Ends the running function (a niladic end, XNUDE).</summary>
    internal void xnude() => BranchToStmt(Si.Block.HeadStmt, EsAllow.denyPushES);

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
