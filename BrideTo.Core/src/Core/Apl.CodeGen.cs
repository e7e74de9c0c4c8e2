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

    /// <summary>
    /// N-wise reduce by a primitive scalar function: along the axis on the stack (first null), the first axis (true) or the last (false).
    /// The left argument n is on top of the right one (the axis above both); the window of |n| items
    /// at each position along the axis is reduced from the right, in reverse order for a negative n.
    /// </summary>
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
            {
                // No items in a window: each of the m results is the identity of the function.
                int[] shape = (int[])x.Shape.Clone();
                shape[axis] = m;
                Replace(BrideTo.Core.Scex.Scex.Identity(dsf, shape));
                return;
            }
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

    /// <summary>
    /// Generalised n-wise reduce: start along the axis on the stack (first null), the first axis (true) or the last (false).
    /// The left argument n is on top of the right one x (the axis above both); z, the loop state and
    /// the accumulator go on the stack above x, as for a generalised scan.
    /// </summary>
    internal void XNWREDGI(bool? first)
    {
        Aval axisArg = first == null ? PopKeep() : null;
        Aval left = PopKeep();
        try
        {
            Aval x = Peek();
            if (x.Rank == 0)
                Replace(x = Prim.Ravel(this, x));
            if (left.Nelm != 1)
                throw new LengthError();
            var s = new Scex.Scex.xnwredgstruct { n = left.Pick(0).GetInt(), zs = -1, j = -1 };
            int axis = Prim.FetchAxis(x, axisArg, first, QuadIO);
            Code.reddim(x, axis, out _, out s.n1, out s.n2);
            s.m = s.n1 - Math.Abs(s.n) + 1;
            if (s.m < 0)
                throw new DomainError();
            if (s.n == 0)
                throw new NonceError();
            if (s.m == 0 || x.Nelm == 0)
            {
                // No window or no item: the empty result, and the loop is skipped.
                Replace(Prim.TakeAxis(this, new Aval(s.m), x, new Aval(axis + QuadIO), true));
                CurrCode = NextCode.JumpTarget;
                return;
            }
            int[] shape = (int[])x.Shape.Clone();
            shape[axis] = s.m;
            Push(new Aval(DT.Aval, shape));
            PushOther(s);
            PushNull();
        }
        finally
        {
            left?.ReleaseRef();
            axisArg?.ReleaseRef();
        }
    }

    /// <summary>
    /// One step of a generalised n-wise reduce; when all is done, goes on past the loop.
    /// Item zs of z is its window folded from the right: each step puts the window's next item on
    /// top of the accumulator for f; when the window is used up the accumulator is item zs of z.
    /// </summary>
    internal void XNWREDGL()
    {
        int top = StackIndex;
        var s = (Scex.Scex.xnwredgstruct)Peek(top - 1).Values;
        Aval z = Peek(top - 2), x = Peek(top - 3);
        if (s.j < 0)
        {
            if (s.zs >= 0)
                z.UnPick(s.zs, Peek(top) ?? throw new ValueError());
            if (++s.zs == z.Nelm)
            {
                PopFree();
                PopFree();
                z = PopKeep();
                Replace(Aval.Demote(z));
                z.ReleaseRef();
                CurrCode = CurrCode.JumpTarget;
                return;
            }
            s.j = Math.Abs(s.n) - 1;
            Replace(top, NwiseItem(s, x));
            if (s.j < 0)
            {
                XNWREDGL();
                return;
            }
        }
        Push(NwiseItem(s, x));
    }

    /// <summary>Item j of the window of result item zs (counted from its end for a negative n); j moves down.</summary>
    private static Aval NwiseItem(Scex.Scex.xnwredgstruct s, Aval x)
    {
        int t = s.n > 0 ? s.j-- : -s.n - 1 - s.j--;
        int i2 = s.zs % s.n2, p = s.zs / s.n2 % s.m, i0 = s.zs / s.n2 / s.m;
        return x.Pick((i0 * s.n1 + p + t) * s.n2 + i2);
    }

    /// <summary>
    /// Generalised scan: start along the given axis.
    /// A scalar, or an axis of fewer than two items, is its own scan: the loop (the next code) is
    /// skipped. Else the result z, the loop state and the accumulator (the first item, the scan of
    /// the first prefix) go on the stack above the argument.
    /// </summary>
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

    /// <summary>
    /// One step of a generalised scan; when all is done, goes on at loop.
    /// Item jj of z is x[0] f x[1] f … f x[jj], folded from the right: each step puts x[j] on top of
    /// the accumulator for f; when j has passed 0 the accumulator is item jj of z.
    /// </summary>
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

    /// <summary>
    /// Joins the strand's values on the stack, the mask telling which are items; demote simplifies the result.
    /// A multi-number constant gives its numbers as items of their own (1 2 (3 4) has three items);
    /// any other constituent is one item.
    /// </summary>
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

    /// <summary>
    /// The end of the last statement of a function run by ⍎ (FNEX).
    /// The statement gives ⍎ no value: the frame ends as a ⍎ without a result does (XStmtEndExpr).
    /// </summary>
    internal void XEOSEN()
    {
        PopSi();
        PushNull();
        lafvek();
    }

    /// <summary>
    /// The end of a statement whose value x is shown.
    /// When the task's caller wants the value of the session line, the value is kept for it instead.
    /// </summary>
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
    internal void xnude()
    {
        if (Si.Type == SiType.FNDEF || !ResumeFromSession(null))
            BranchToStmt(Si.Block.HeadStmt, EsAllow.denyPushES);
    }

    /// <summary>Leaves a :Try block.</summary>
    internal void xcstryleave()
    {
        Si.CheckFrameType("XCSTRYLEAVE", typeof(SiFrameTry));
        Si.PopFrame();
    }

    // Selective specification: the Loc forms record where the selected items lie (eil is the
    // first of the instruction's entries), the Inv forms put the new values there.
    // The function runs on its arguments as they are (leaving them below for the inverse) and again
    // with the located value replaced by the positions of its items (1, 2, …; 0 where the function
    // filled): those positions are kept, innermost last, for the inverse that puts the new items
    // back there. Mix reaches inside the items: it runs on the positions of the items' own items
    // (¯1, ¯2, …), and the inverse puts each new item at the place of the item its position names.
    internal void xssApdLoc(char pfn, int eil) => XssLoc(new Code.XAPD(pfn), 2);

    internal void xssApdaLoc(char pfn, int eil) => XssLoc(new Code.XAPDA(pfn), 3);

    internal void xssApmLoc(char pfn, int eil) => XssLoc(new Code.XAPM(pfn), 1, pfn == '⊃' || pfn == '↑' && EvolOld());

    internal void xssApmaLoc(char pfn, int eil) => XssLoc(new Code.XAPMA(pfn), 2);

    /// <summary>Enlist: the simple scalars of the located value, at any depth, are selected.</summary>
    internal void xssEnlistLoc(int eil) => Push(Quad.Enlist(this, null, Peek()));

    /// <summary>The inverse of enlist: the new items on top replace the simple scalars in order.</summary>
    internal void xssEnlistInv(int eil)
    {
        Aval n = PopKeep();
        try
        {
            int k = 0;
            Replace(XssEnlistPut(Peek(), n, ref k));
        }
        finally
        {
            n.ReleaseRef();
        }
    }

    /// <summary>The first item (↑ or ⊃ by evolution level) is selected whole.</summary>
    internal void xssFirstLoc(int eil)
    {
        Aval x = Peek();
        if (x.Nelm == 0)
            throw new LengthError();
        xssLocs.Push(null);
        Push(x.Pick(0));
    }

    internal void xssFirstInv(int eil) => xssInv(1);

    /// <summary>Pick: the item at the path on top (one index per level) is selected whole.</summary>
    internal void xssPickLoc(int eil)
    {
        Aval path = Peek();
        Push(Prim.Pick(this, path, PeekRight()));
        xssLocs.Push(new[] { path.AddRef() });
    }

    internal void xssPickInv(int eil) => xssInv(2);

    /// <summary>Indexing: the n indices on top (the first on top) select from the located value below them.</summary>
    internal void xssSubtLoc(int n, int m, int eil)
    {
        Aval x = Peek(StackIndex - n);
        xssLocs.Push(IndexFns.Index(this, XssPositions(x), StackIndex, n, QuadIO).AddRef());
        Push(IndexFns.Index(this, x, StackIndex, n, QuadIO));
    }

    internal void xssSubtInv(int n, int m) => xssInv(n + 1);

    /// <summary>The inverse: the new items on top go down nPop levels into the located value, whose selection they replace.</summary>
    internal void xssInv(int nPop)
    {
        Aval n = PopKeep();
        object at = xssLocs.Pop();
        try
        {
            for (int i = 1; i < nPop; i++)
                PopFree();
            Replace(XssPut(Peek(), at, n, 0));
        }
        finally
        {
            n.ReleaseRef();
            (at is Aval[] path ? path[0] : at as Aval)?.ReleaseRef();
        }
    }

    /// <summary>The value (offset values below the top) replaces the whole selection on top.</summary>
    internal void xssconfw(int offset) => Replace(Peek(StackIndex - offset));

    /// <summary>The value (offset values below the top) must have the shape of the selection on top, or one item for all of it.</summary>
    internal void xssconfs(int offset, int eil)
    {
        Aval v = Peek(StackIndex - offset), s = Peek();
        if (v.Nelm == 1)
            v = Prim.Reshape(this, new Aval(s.Shape), v);
        else if (v.Rank != s.Rank)
            throw new RankError();
        else if (!Aval.IsSameShape(v, s))
            throw new LengthError();
        Replace(v);
    }

    /// <summary>The new value of the name, made by the inverses, is assigned.</summary>
    internal void xssgets(Sym sym)
    {
        sym.SetAval(this, Peek());
        PopFree();
    }

    /// <summary>
    /// The positions of the selections of the running selective assignment, innermost on top.
    /// (Aval: the positions; Aval[]: the path of a pick; null: the first item.)
    /// </summary>
    private readonly Stack<object> xssLocs = new();

    private void XssLoc(Code f, int n, bool mix = false)
    {
        Aval[] args = new Aval[n];
        for (int i = 0; i < n; i++)
            args[i] = Peek(StackIndex - n + 1 + i);
        Aval at = mix && args[0].Nelm > 0 ? XssMixPositions(args[0]) : XssPositions(args[0]);
        for (int pass = 0; pass < 2; pass++)
        {
            Push(pass == 0 ? at : args[0]);
            for (int i = 1; i < n; i++)
                Push(args[i]);
            f.Exec(this);
            if (pass == 0)
                xssLocs.Push(PopKeep());
        }
    }

    /// <summary>The positions of x's items, 1, 2, … in x's shape.</summary>
    private static Aval XssPositions(Aval x)
    {
        Aval at = new Aval(DT.Int, (int[])x.Shape.Clone());
        for (int i = 0; i < at.Nelm; i++)
            at.IntValues[i] = i + 1;
        return at;
    }

    /// <summary>For mix: the positions of the items of x's items, ¯1, ¯2, … nested like x.</summary>
    private static Aval XssMixPositions(Aval x)
    {
        Aval at = new Aval(DT.Aval, (int[])x.Shape.Clone());
        for (int i = 0, k = 0; i < x.Nelm; i++)
        {
            Aval item = new Aval(DT.Int, (int[])x.Pick(i).Shape.Clone());
            for (int j = 0; j < item.Nelm; j++)
                item.IntValues[j] = --k;
            at.UnPick(i, item);
        }
        return Aval.Demote(at);
    }

    /// <summary>x with its simple scalars, in enlist's order, replaced by the items of n from the k-th on.</summary>
    private static Aval XssEnlistPut(Aval x, Aval n, ref int k)
    {
        if (x.Nelm == 0)
            return x;    // nothing selected
        Aval z = new Aval(DT.Aval, (int[])x.Shape.Clone());
        for (int i = 0; i < x.Nelm; i++)
        {
            Aval item = x.Pick(i);
            z.UnPick(i, item.Rank == 0 && item.IsSimple ? n.Pick(k++) : XssEnlistPut(item, n, ref k));
        }
        return Aval.Demote(z);
    }

    /// <summary>
    /// x with the new items n put where they were selected: at the positions (0: none; ¯p, for mix:
    /// the p-th item of x's items), at the item a pick's path leads to from its level k, or (null)
    /// as x's first item.
    /// </summary>
    private Aval XssPut(Aval x, object at, Aval n, int k)
    {
        if (at is Aval[] whole && whole[0].Nelm == 0)
            return n;    // an empty path: x itself was picked
        if (x.Nelm == 0)
            return x;    // nothing selected
        Aval z = new Aval(DT.Aval, (int[])x.Shape.Clone());
        for (int i = 0; i < x.Nelm; i++)
            z.UnPick(i, x.Pick(i));
        if (at == null)
            z.UnPick(0, n);
        else if (at is Aval[] path)
        {
            Aval index = path[0].Pick(path[0].Rank == 0 ? 0 : k);
            int p = 0;
            for (int d = 0; d < x.Rank; d++)
                p = p * x.Shape[d] + index.Pick(d).GetInt() - QuadIO;
            z.UnPick(p, k + 1 < path[0].Nelm ? XssPut(x.Pick(p), at, n, k + 1) : n);
        }
        else
        {
            int[] positions = ((Aval)at).IntValues, from = new int[positions.Length + 1];
            bool mix = Array.Exists(positions, q => q < 0);
            for (int i = 0; i < positions.Length; i++)
                if (positions[i] > 0)
                    z.UnPick(positions[i] - 1, n.Pick(i));
                else if (mix)
                    from[-positions[i]] = i;    // mix: n's item for each position of the items' items
            for (int i = 0, p = 1; mix && i < x.Nelm; i++)
            {
                Aval item = x.Pick(i).Clone();
                for (int j = 0; j < item.Nelm; j++)
                    item.UnPick(j, n.Pick(from[p++]));
                z.UnPick(i, Aval.Demote(item));
            }
        }
        return Aval.Demote(z);
    }

    // The monitor (⎕MF): a new statement of the monitored function, and the calls it makes.
    // A line's time runs from its start to the next line's start (or the function's end); the time
    // of a call made on it (⎕NA, or a monitored function) is added to the line's total only, and its
    // start moved on by it, so that its local time leaves the call out. Entry 0 is the whole function.
    internal void mfnewstmt(int line)
    {
        MonEntry[] entries = Si.Block.MonEntries;
        if (entries == null)
            return;
        long now = MfGetTime();
        MonRec rec = Si.MonCurr;
        if (rec == null)
        {
            Si.MonCurr = rec = new MonRec(now);
            entries[0].count++;
        }
        else
            MfLineEnd(entries, rec, now);
        rec.line_number = line;
        rec.line_timestamp = now;
        entries[line].count++;
    }

    internal void mfsubcall()
    {
        if (Si.MonCurr is MonRec rec)
            rec.sub_timestamp = MfGetTime();
    }

    internal void mfsubrtn()
    {
        if (Si.MonCurr is MonRec rec)
            MfCallTime(Si.Block.MonEntries, rec, MfGetTime() - rec.sub_timestamp);
    }

    /// <summary>The end of a monitored function's frame: its last line and its whole time are counted, and the call is timed in its caller.</summary>
    internal void mfreturn(Si si)
    {
        MonEntry[] entries = si.Block.MonEntries;
        long now = MfGetTime();
        if (entries != null)
        {
            MfLineEnd(entries, si.MonCurr, now);
            entries[0].totalcpu += now - si.MonCurr.function_timestamp;
            entries[0].localcpu = entries.Skip(1).Sum(e => e.localcpu);
        }
        if (si.PrevSi?.MonCurr is MonRec caller)
            MfCallTime(si.PrevSi.Block.MonEntries, caller, now - si.MonCurr.function_timestamp);
        si.MonCurr = null;
    }

    private static void MfLineEnd(MonEntry[] entries, MonRec rec, long now)
    {
        entries[rec.line_number].totalcpu += now - rec.line_timestamp;
        entries[rec.line_number].localcpu += now - rec.line_timestamp;
    }

    private static void MfCallTime(MonEntry[] entries, MonRec rec, long time)
    {
        if (entries != null)
            entries[rec.line_number].totalcpu += time;
        rec.line_timestamp += time;
    }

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
