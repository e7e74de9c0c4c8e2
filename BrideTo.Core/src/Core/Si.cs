/*
 * Models one frame of the interpreter's state-indicator stack. Each frame links to the frame below
 * through PrevSi, down to a bottom FNEOS frame built by the two-argument constructor. At push it
 * records the depth, value-stack index and Snark count, and it holds the frame's localized symbol
 * definitions and a chain of SiFrame block frames. The top frame keeps its code position in
 * Apl.CurrCode, and lower frames keep theirs in PendCurrCode. Two serialization paths save the
 * same fields. After a load, Fixup or Patch rebinds the frame to an Apl, and StoreSaveProxy turns
 * the saved position back into a Code.
 */
namespace BrideTo.Core;

using Extensions;

using BrideTo.Data;

using AlbeTix.Cse;

using System.Data;

using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

/// <summary>
/// Offers two serialization paths that use the same field names: the .NET ISerializable pair and
/// the Ser-based constructor and GetObjectData.
/// </summary>
[Ser(12)]
[Serializable]
internal class Si : ISerializable
{
    /// <summary>What redefining a function would do to this frame; None means no conflict.</summary>
    internal enum REDEF_TYPE { None, Sidam }

    /// <summary>
    /// The task owned by this frame, if any; the Task property falls back to lower frames when this
    /// is null.
    /// </summary>
    internal AplExecTask? SiTask;
    /// <summary>
    /// Holds either a finished string or a SiReasonFunc that DisplayAs evaluates once and then
    /// replaces with its result.
    /// </summary>
    internal object? Reason;
    /// <summary>
    /// Both non-serialization constructors set this to -1.
    /// </summary>
    internal int StoppedAt;
    internal MonRec? MonCurr;
    internal Aval? debugargsptr;
    /// <summary>
    /// Zero for the FNEOS bottom frame and one more than the previous top frame for every pushed
    /// frame.
    /// </summary>
    internal int Depth;

    internal Si(
        Apl apl,
        SiType type,
        SiFlags flags = SiFlags.SFNORM)
    {
        // The current top frame becomes this frame's PrevSi, so the constructor pushes onto the
        // chain rooted at apl.Si.
        Si si = apl.Si;
        Depth = si.Depth + 1;
        // With SiLimit L = 50: depths below 50 pass, depth 50 passes only for FNELX, depths 51
        // through 150 pass for any type, and 151 or more throws StackFull.
        if (Depth >= apl.SiLimit)
        {
            if (Depth > apl.SiLimit + 100)
                StackFull.Throw();

            if (Depth == apl.SiLimit && type != SiType.FNELX)
                StackFull.Throw();
        }
        Apl = apl;
        Type = type;
        Flags = flags;
        PrevSi = si;
        // Records the value-stack index and Snark count at push time so they can be restored when
        // the frame is left or an error is caught.
        PrevVs = apl.StackIndex;
        PrevSnark = apl.Snark;
        StoppedAt = -1;
    }

    /// <summary>
    /// Builds the bottom-of-stack frame. It has no predecessor, Depth 0 and PrevVs -1, and loops
    /// that walk PrevSi stop when they reach its FNEOS type.
    /// </summary>
    internal Si(SiType eos, Apl apl)
    {
        if (eos != SiType.FNEOS)
            throw new SystemError("Si EOS constructor type must be SiType.FNEOS");
        Depth = 0;
        this.Apl = apl;
        Type = eos;
        Flags = SiFlags.SFNORM;
        PrevSi = null;
        PrevVs = -1;
        StoppedAt = -1;
    }

    // ----- ser -------------------------------------------------------
    protected Si(SerializationInfo info, StreamingContext context)
    {
        SerVersion ver = context.SerVersion();
        Type = (SiType)info.GetValue("Type", typeof(SiType))!;
        SiTask = (AplExecTask)info.GetValue("SiTask", typeof(AplExecTask))!;
        Flags = (SiFlags)info.GetValue("Flags", typeof(SiFlags))!;
        Block = (CodeBlock?)info.GetValue("Block", typeof(CodeBlock));
        // Streams older than S_Ver8 stored locals as SymLoc[]. Each entry is converted to a
        // SymDef, and null entries stay null so that Fixup can report them.
        if (ver >= SerVersion.S_Ver8)
        {
            Locs = (SymDef[])info.GetValue("Locs", typeof(SymDef[]))!;
        }
        else
        {
            SymLoc[] symlocs = (SymLoc[])info.GetValue("Locs", typeof(SymLoc[]))!;
            if (symlocs is not null)
            {
                Locs = new SymDef[symlocs.Length];
                for (int i = 0; i < Locs.Length; i++)
                {
                    Locs[i] = symlocs[i]?.ConvertSymLocToSymDef();
                }
            }
        }
        EventStop = (EsType)info.GetValue("EventStop", typeof(EsType))!;
        PrevVs = info.GetInt32("PrevVs")!;
        DisplayAs = info.GetString("DisplayAs");
        StoppedAt = info.GetInt32("StoppedAt")!;
        IsSuspended = info.GetBoolean("IsSuspended")!;
        // Stores the saved XSaveProxy in PendCurrCode for now; StoreSaveProxy replaces it with a
        // real Code once the block is available.
        PendCurrCode = (Code.XSaveProxy?)info.GetValue("SaveProxy", typeof(Code.XSaveProxy));
        PrevSi = (Si?)info.GetValue("PrevSi", typeof(Si));
        // SiFrame exists only in S_Ver105 and later streams; older loads leave the block-frame
        // chain empty.
        if (ver >= SerVersion.S_Ver105)
            SiFrame = (SiFrame?)info.GetValue("SiFrame", typeof(SiFrame));
    }

    // this is the msft standard serialization object ...
    void ISerializable.GetObjectData(
        SerializationInfo info,
        StreamingContext context)
    {
        info.AddValue("Type", Type);
        info.AddValue("SiTask", SiTask);
        info.AddValue("Flags", Flags);
        info.AddValue("Block", Block);
        info.AddValue("Locs", Locs);
        info.AddValue("EventStop", EventStop);
        info.AddValue("PrevVs", PrevVs);
        info.AddValue("DisplayAs", DisplayAs);
        info.AddValue("StoppedAt", StoppedAt);
        info.AddValue("IsSuspended", IsSuspended);
        // Saves the position as the next code's statement and opcode sequence instead of the Code
        // object, so it can be checked against re-parsed code on load.
        info.AddValue("SaveProxy", GetSaveProxy());
        // The chain is not written past the root frame: a frame directly above Apl.SiRoot writes
        // null for PrevSi.
        if (PrevSi != Apl.SiRoot)
            info.AddValue("PrevSi", PrevSi);
        else
            info.AddValue("PrevSi", null);
        info.AddValue("SiFrame", SiFrame);
    }

    // this is the APL serialization object ...
    internal Si(Ser ser)
    {
        SerVersion ver = ser.SerVersion;
        Type = (SiType)ser.GetInt32("Type");
        SiTask = (AplExecTask?)ser.GetValue("SiTask", typeof(AplExecTask));
        Flags = (SiFlags)ser.GetInt32("Flags");
        Block = (CodeBlock?)ser.GetValue("Block", typeof(CodeBlock));
        if (ver >= SerVersion.S_Ver8)
        {
            Locs = (SymDef[])ser.GetValue("Locs", typeof(SymDef[]))!;
        }
        else
        {
            SymLoc[] symlocs = (SymLoc[])ser.GetValue("Locs", typeof(SymLoc[]))!;
            if (symlocs is not null)
            {
                Locs = new SymDef[symlocs.Length];
                for (int i = 0; i < Locs.Length; i++)
                {
                    Locs[i] = symlocs[i]?.ConvertSymLocToSymDef();
                }
            }
        }
        EventStop = (EsType)ser.GetInt32("EventStop");
        PrevVs = ser.GetInt32("PrevVs");
        DisplayAs = ser.GetString("DisplayAs");
        StoppedAt = ser.GetInt32("StoppedAt");
        IsSuspended = ser.GetBoolean("IsSuspended");
        PendCurrCode = (Code.XSaveProxy?)ser.GetValue("SaveProxy", typeof(Code.XSaveProxy));
        PrevSi = (Si?)ser.GetValue("PrevSi", typeof(Si));
        if (ver >= SerVersion.S_Ver105)
            this.SiFrame = (SiFrame?)ser.GetValue("SiFrame", typeof(SiFrame));
    }

    // this is the APL serialization out method
    internal void GetObjectData(Ser ser)
    {
        // Enums are written as Int32 in this format and cast back by the Ser constructor.
        ser.AddInt32("Type", (int)Type);
        ser.AddValue("SiTask", SiTask);
        ser.AddInt32("Flags", (int)Flags);
        ser.AddValue("Block", Block);
        ser.AddValue("Locs", Locs);
        ser.AddInt32("EventStop", (int)EventStop);
        ser.AddValue("PrevVs", PrevVs);
        ser.AddValue("DisplayAs", DisplayAs);
        ser.AddInt32("StoppedAt", StoppedAt);
        ser.AddValue("IsSuspended", IsSuspended);
        ser.AddValue("SaveProxy", GetSaveProxy());
        if (PrevSi != Apl.SiRoot)
            ser.AddValue("PrevSi", PrevSi);
        else
            ser.AddValue("PrevSi", (string?)null);
        ser.AddValue("SiFrame", SiFrame);
    }

    /// <summary>
    /// Run after a load. A null local is recorded as the damaged name "?". A damaged local releases
    /// its reference, is replaced by its owner's NoValue definition and is recorded under the
    /// owner's name.
    /// </summary>
    internal void Fixup(Apl apl)
    {
        Apl = apl;
        if (Locs is not null)
        {
            for (int i = 0; i < Locs.Length; i++)
            {
                SymDef? symdef = Locs[i];
                if (symdef is null)
                {
                    apl.AddDamagedName("?");
                }
                else
                if (symdef.IsDamaged)
                {
                    // Released before the slot is overwritten, because afterwards the array no
                    // longer refers to it.
                    symdef.ReleaseRef();
                    Locs[i] = symdef.Owner.NoValue;
                    apl.AddDamagedName(symdef.Owner.Name);
                }
            }
        }
    }

    internal void Patch(Apl apl)
    {
        // Does nothing when the frame is already bound to this Apl; otherwise it rebinds the task
        // and every non-null local.
        if (Apl != apl)
        {
            Apl = apl;
            SiTask?.Patch(apl);
            if (Locs is not null)
            {
                foreach (SymDef? symdef in Locs)
                {
                    if (symdef is null)
                        continue;
                    symdef.Patch(apl);
                }
            }
        }
    }

    /// <summary>
    /// Returns null when there is no block or no next code. Otherwise it returns the next code's
    /// statement index, offset and opcode run from the statement head.
    /// </summary>
    internal Code.XSaveProxy? GetSaveProxy()
    {
        if (Block is null) return null;
        Code? codesave = NextCode;
        if (codesave is null) return null;
        Code.XSaveProxy sp = new();
        sp.NextCodes = GetSaveCodes(codesave, ref sp.NextStmt, ref sp.NextOffset);
        return sp;
    }

    internal void StoreSaveProxy()
    {
        // Acts only when PendCurrCode still holds a deserialized proxy. Clearing it first means a
        // proxy with null NextCodes (end of line) leaves no pending code.
        if (Block is not null && PendCurrCode is Code.XSaveProxy sp)
        {
            PendCurrCode = null;
            // if NextCodes is null then we're looking at EOL ...
            if (sp.NextCodes is not null)
            {
                // The code found at the saved position is resolved to its Leader, which then
                // becomes the pending code.
                PendCurrCode = this.VerifyCodes(sp.NextStmt, sp.NextOffset, sp.NextCodes)?.Leader;
            }
        }
    }

    /// <summary>
    /// Walks the target's statement from its first code and collects each opcode up to and
    /// including the target. For codes A, B, C with target C it returns [A.X, B.X, C.X] with offset
    /// 2. If the target is not found on its statement it returns null and leaves stmt and offset
    /// untouched.
    /// </summary>
    internal X[]? GetSaveCodes(Code target, ref int stmt, ref int offset)
    {
        if (Block is null || target is null) return null;
        int iStmt = target.StmtIndex;
        int iOffset = 0;
        Code? code = Block.Stmts[iStmt];
        List<X> codes = [];
        while (code is not null)
        {
            if (code.StmtIndex != iStmt) break;
            codes.Add(code.X);
            if (code == target)
            {
                stmt = iStmt;
                offset = iOffset;
                return codes.ToArray();
            }
            else
                iOffset++;
            code = code.NextCode;
        }
        return null;
    }

    /// <summary>
    /// Checks that the statement's opcodes still match xs up to offset, and if so returns the code
    /// at offset.
    /// </summary>
    internal Code VerifyCodes(int iStmt, int offset, X[] xs)
    {
        try
        {
            Code code = Block.Stmts[iStmt];
            if (code is not null)
            {
                int index = 0;
                while (code is not null)
                {
                    if (code.StmtIndex != iStmt) break;
                    if (code.X != xs[index]) break;
                    if (index == offset)
                        return code;
                    index += 1;
                    code = code.NextCode;
                }
            }
            // On a mismatch past the first code, the statement is re-parsed and the comparison is
            // repeated on the fresh code. With offset 0 there is no re-parse, so the repeat
            // compares the same code again.
            if (offset > 0)
                Apl.ParseAndEmit(false, iStmt);
            code = Block.Stmts[iStmt];
            if (code is not null)
            {
                int index = 0;
                while (code is not null)
                {
                    if (code.StmtIndex != iStmt) break;
                    if (code.X != xs[index]) break;
                    if (index == offset)
                        return code;
                    index += 1;
                    code = code.NextCode;
                }
            }
        }
        catch { }
        // If no match is found, the frame is marked SFDAM and resumes at the start of the
        // statement.
        Flags |= SiFlags.SFDAM;
        return Block.Stmts[iStmt];
    }

    internal Apl Apl
    { get; private set; }

    internal Si? PrevSi
    { get; set; }

    internal int PrevVs
    { get; }

    /// <summary>The fill count (Apl.Snark) when the frame was pushed; a caught error goes back to it.</summary>
    internal int PrevSnark
    { get; }

    /// <summary>
    /// Derived from PendCurrCode, so it is meaningful only for a frame that is not on top.
    /// </summary>
    internal Code? PendNextCode
    { get => PendCurrCode?.NextCode; }

    internal Code? PendCurrCode
    { get; set; }

    internal Sym? SymTab
    { get; }

    internal CodeBlock? Block
    { get; set; }

    internal SymDef[]? Locs
    { get; set; }

    internal SiFrame? SiFrame
    {
        get; set;
    }

    /// <summary>
    /// Counts the SiFrame chain link by link on each call, so the cost grows with the nesting
    /// depth.
    /// </summary>
    internal int FrameDepth
    {
        get
        {
            int depth = 0;
            for (SiFrame? frame = SiFrame; frame is not null; frame = frame.PrevFrame)
            {
                depth++;
            }
            return depth;
        }
    }

    private static SymDef[] NoLocs = new SymDef[0];

    internal SiType Type
    { get; set; }

    internal AplExecTask? Task
    {
        get
        {
            if (SiTask is not null)
            {
                return SiTask;
            }
            else
            {
                // Looks down the chain for the nearest frame that owns a task. The walk stops
                // before the FNEOS frame, so every frame between here and the bottom must have a
                // non-null PrevSi.
                for (Si si = this.PrevSi!; si.Type != SiType.FNEOS; si = si.PrevSi!)
                {
                    if (si.SiTask is not null)
                    {
                        return si.SiTask;
                    }
                }
                return null;
            }
        }

    }

    internal EsType EventStop
    { get; set; }

    internal SiFlags Flags
    { get; set; }

    internal bool IsLocked
    { get => Block?.IsLocked ?? false; }

    internal string? DisplayAs
    {
        get
        {
            if (Reason is null) return null;
            if (Reason is string text) return text;
            // The delegate runs only on the first read; its string is cached back into Reason.
            if (Reason is SiReasonFunc func)
            {
                Reason = text = func(this);
                return text;
            }
            // Reason accepts only a string or a SiReasonFunc; anything else is treated as an
            // internal error.
            throw new SystemError($"Si.DisplayAs encountered unexpected Reason type={Reason.GetType()}");
        }
        set
        {
            Reason = value;
        }
    }

    internal bool IsSuspended
    {
        get; set;
    }

    internal bool IsDamLoad
    {
        get
        {
            Si si;
            // True only when this frame is marked damaged and this frame or a lower one, excluding
            // FNEOS, has a task with IsLoaded set.
            if (this.Flags.HasFlag(SiFlags.SFDAM))
            {
                for (si = this; si.Type != SiType.FNEOS; si = si.PrevSi!)
                {
                    if (si.SiTask?.IsLoaded == true)
                        return true;
                }
            }
            return false;
        }
    }

    internal bool IsTraced
    {
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        get
        {
            // Fast exit: once the flag is cleared, later calls cost one test.
            if ((Flags & SiFlags.SFTRACE) == 0) return false;

            CodeBlock block = Block;
            // Reads the statement from Apl.CurrCode, so the result refers to the interpreter's
            // current statement.
            int stmtindex = Apl.CurrCode.StmtIndex;
            var stmt = block.Stmts[stmtindex];
            // Scans the prefix codes that follow the statement's first code. If no XTRACE is
            // found, SFTRACE is cleared so that later checks take the fast exit.
            for (Code? code = stmt.NextCode; code is not null && code.StmtIndex == stmtindex && code.IsPrefix; code = code.NextCode)
            {
                if (code.X == X.XTRACE)
                    return true;
            }
            Flags &= ~SiFlags.SFTRACE;
            return false;
        }
    }

    internal Code? CurrCode
    {
        get
        {
            // for performance reasons, if the top Si we're looking at has the Apl.CurrCode inline
            if (this == Apl.Si)
            {
                return Apl.CurrCode;
            }
            else
            {
                return PendCurrCode;
            }
        }
        set
        {
            // for performance reasons, if the top Si we're looking at has the Apl.CurrCode inline
            if (this == Apl.Si)
                Apl.CurrCode = value!;
            else
                PendCurrCode = value;
        }
    }

    // were figuing out NextCode eventho CurrCode is abt to be assigned ... 
    internal Code? NextCode
    {
        get
        {
            // for performance reasons, if the top Si we're looking at has the Apl.CurrCode inline
            if (this == Apl.Si)
            {
                return Apl.NextCode;
            }
            else
            {
                return PendNextCode;
            }
        }
    }

    internal int CurrStmt
    { get => CurrCode.StmtIndex; }

    /// <summary>
    /// Converts the current statement index to a source line through the block, so it needs both
    /// CurrCode and Block to be set.
    /// </summary>
    internal int CurrLine
    { get => Block.StmtToLine(CurrStmt); }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal void Localize(Sym[]? locals)
    {
        // Allocates one slot per local, each filled by that Sym's Localize. A null list leaves
        // Locs unchanged.
        if (locals is not null)
        {
            Locs = new SymDef[locals.Length];
            Apl apl = Apl;
            for (int i = 0; i < locals.Length; i++)
            {
                Locs[i] = locals[i].Localize(apl);
            }
        }
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal void UnLocAndFreeFrames()
    {
        // Each non-null local is unlocalized first, then every block frame is popped so that each
        // one's OnPop runs.
        SymDef[]? locs = Locs;
        if (locs is not null)
        {
            Apl apl = Apl;
            foreach (SymDef? symdef in locs)
            {
                if (symdef is null)
                    continue;
                symdef.UnLocalize(apl);
            }
        }
        while (this.SiFrame is not null)
        {
            this.PopFrame();
        }
    }
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal void PushFrame(SiFrame frame)
    {
        // Pushes onto a singly linked stack; SiFrame is always the innermost frame.
        frame.PrevFrame = this.SiFrame;
        this.SiFrame = frame;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal void PopFrame()
    {
        // OnPop runs while the frame is still linked, before it is removed. Calling this with no
        // frame throws.
        this.SiFrame!.OnPop(this.Apl);
        this.SiFrame = this.SiFrame.PrevFrame;
    }
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal void PopFrames(int popCount)
    {
        // Pops popCount frames; zero or a negative count pops none.
        while (popCount-- > 0)
            this.PopFrame();
    }

    /// <summary>
    /// Compiled out of non-DEBUG builds. It asserts that FrameDepth equals the current statement's
    /// node depth plus adjust, so node depth 2 with adjust -1 expects 1.
    /// </summary>
    [Conditional("DEBUG")]
    internal void CheckFrameDepth(string xcode, int adjust = 0)
    {
        int dstdepth = this.Block.Nodes[this.Block.Stmts[this.CurrCode.StmtIndex].NodeIndex].Depth;
        if (adjust == 0)
        {
            bool ok = this.FrameDepth == dstdepth;
            Debug.Assert(ok, $"CheckFrameDepth({xcode}) expected FrameDepth({this.FrameDepth}) == node.Depth({dstdepth})");
        }
        else if (adjust < 0)
        {
            bool ok = this.FrameDepth == dstdepth + adjust;
            Debug.Assert(ok, $"CheckFrameDepth({xcode}) expected FrameDepth({this.FrameDepth}) == node.Depth({dstdepth}) - adjust({adjust})");
        }
        else
        {
            bool ok = this.FrameDepth == dstdepth + adjust;
            Debug.Assert(ok, $"CheckFrameDepth({xcode}) expected FrameDepth({this.FrameDepth}) == node.Depth({dstdepth}) + adjust({adjust})");
        }
    }

    // this is called to 
    // a) . validate unhandled errors ARE NOT from poorly implemented select...return, iffy, etc
    // b) . validate tat execution can resume correctly
    // c) . see guard in juSelFrame.OnBegScan
    internal bool IsFrameDepthOk(int StmtIndex)
    {
        // The expected depth comes from the node that owns the statement.
        FnNode node = Block.Nodes[Block.Stmts[StmtIndex].NodeIndex];
        int nodedepth = node.Depth;
        if (node.FirstStmt == StmtIndex)
        {
            // guard case (c) above. If we are on the first statement of these blocks 
            // the FrameDepth ain't adjusted yet as its the body (vebs XGUARD,XBODY vs XIN, etc.)
            // that establishes the frame ... so we take into account here. 
            switch (node.Flags & FnNodeFlags.nfTypeMask)
            {
                case FnNodeFlags.ntFor:
                case FnNodeFlags.ntTry:
                case FnNodeFlags.ntFinal:
                case FnNodeFlags.ntSel:
                    // Example: a :For node of depth 2 on its first statement expects FrameDepth 1,
                    // because the body has not pushed its frame yet.
                    nodedepth--;
                    break;
            }
        }
        if (FrameDepth == nodedepth)
            return true;
        // this is for cases like  
        //    :For d :In x
        //        Charlie#.doIt d
        //    :EndFor
        // where 'Charlie#.doIt d' is queued for execution and is on a node
        // of depth 0

        if (this.Type == SiType.FNES && FrameDepth == 1)
            return true;
        return false;
    }

    [Conditional("DEBUG")]
    internal void CheckFrameType(string xcode, Type type)
    {
        // IsInstanceOfType is false for a null frame, so this also asserts that a frame is
        // present.
        bool ok = type.IsInstanceOfType(this.SiFrame);
        Debug.Assert(ok, $"CheckFrameType({xcode}) expected frame type {type}");
    }
    internal void SwapLocalDefs(bool relocal)
    {
        if (Locs is not null)
        {
            for (int i = 0; i < Locs.Length; i++)
            {
                // Passes the array slot by reference, so SwapDef can replace the entry in Locs;
                // relocal is passed through unchanged.
                Locs[i]?.Owner.SwapDef(Apl, ref Locs[i], relocal);
            }
        }
    }
}
